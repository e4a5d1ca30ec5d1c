using Zaltetra.Journal;

namespace v1
{
    /// <summary>
    /// An event journal whose hex8 bits are named by the captions from capt_V0; no bit set gives
    /// capt_none (100 unless given).
    /// </summary>
    class Journal_Events : Journal_ElPL
    {
        private int capt_V0;

        private int capt_none;

        public Journal_Events(int CaptionID, int SourceID, int logNumber, int capt_V0, bool isWriteJournal, int maxCount)
            : this(CaptionID, SourceID, logNumber, capt_V0, isWriteJournal, 100, maxCount)
        {
        }

        public Journal_Events(int CaptionID, int SourceID, int logNumber, int capt_V0, bool isWriteJournal, int capt_none, int maxCount)
            : base(CaptionID, SourceID, logNumber, isWriteJournal, maxCount)
        {
            this.capt_V0 = capt_V0;
            this.capt_none = capt_none;
        }

        protected override string GetText(JournalEvent ev)
        {
            return Module1.FormatFlags((byte)ev.Gethex8(), ev.Gethex32(), capt_V0, capt_none);
        }
    }
}
