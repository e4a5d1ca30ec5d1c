using Zaltetra;
using Zaltetra.Journal;

namespace dlms_vers_v2
{
    /// <summary>
    /// The event journal of the DLMS v1 SMP meters (JJournalsDlmsV1SMP): the meter's voltage event
    /// log (0.0.99.98.0.255) read as Journal_308SMP reads it, each entry (time, event code, value,
    /// working time in seconds) shown in three fields: the reason, the value, the working time.
    /// </summary>
    class Journal_SMP : Journal_308SMP
    {
        public Journal_SMP(int CaptionID, int SourceID) : base(CaptionID, SourceID)
        {
        }

        public unsafe override void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            base.GetJournalEventDesc(EventID, pEventDT, pValue, Count);
            JournalEvent ev = list.GetEvent(EventID);
            Tools.StrToWchar(ev.Values[1].ToString(), pValue[1].s);
            Tools.StrToWchar(SecToDT(ev.Values[2]), pValue[2].s);
        }
    }
}
