using Zaltetra.Journal;

namespace v1
{
    /// <summary>
    /// An event journal whose hex8 is the number of its event among the captions from capt_V0.
    /// </summary>
    class Journal_EvNum : Journal_ElPL
    {
        private int capt_V0;

        public Journal_EvNum(int CaptionID, int SourceID, int logNumber, int capt_V0, bool isWriteJournal, int maxCount)
            : base(CaptionID, SourceID, logNumber, isWriteJournal, maxCount)
        {
            this.capt_V0 = capt_V0;
        }

        protected override string GetText(JournalEvent ev)
        {
            return Module1.FormatCaption((byte)ev.Gethex8(), ev.Gethex32(), capt_V0);
        }
    }
}
