using Zaltetra;
using Zaltetra.Journal;

namespace v1
{
    /// <summary>
    /// The password journal: its one list shows who gave the password (hex8 >> 6).
    /// </summary>
    class Journal_PSW : Journal_ElPL
    {
        public Journal_PSW(int CaptionID, int SourceID, int logNumber, bool isWriteJournal, int maxCount)
            : base(CaptionID, SourceID, logNumber, isWriteJournal, maxCount)
        {
        }

        protected override unsafe void SetEventDesc(JournalEvent ev, EVENT_VALUE* pValue, uint Count)
        {
            SetItems(pValue[1], 6, ev.Gethex8() >> 6);
        }
    }
}
