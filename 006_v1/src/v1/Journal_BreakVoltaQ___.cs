using Zaltetra;

namespace v1
{
    /// <summary>
    /// The supply switch-off journal, LLQ12: records "index,time,end,duration" give the end
    /// (hex time) and the duration (hex seconds).
    /// </summary>
    class Journal_BreakVoltaQ___ : Journal_VOLTAPOW
    {
        public Journal_BreakVoltaQ___(int CaptionID, int SourceID)
            : base(CaptionID, SourceID)
        {
            this.name = "LLQ12";
        }

        protected override unsafe void SetFields(string[] fields, EVENT_VALUE* pValue, uint Count)
        {
            Tools.SetDateToBuffer((DATETIME*)pValue[1].VBuffer, Tools.ParseStp32hex(fields[2]));
            Tools.StrToWchar(Module1.FormatDuration((ulong)Tools.HexParse(fields[3])), pValue[2].s);
        }
    }
}
