using Zaltetra.Journal;

namespace v1
{
    /// <summary>
    /// A write journal whose text names the bits 0–5 of hex8 by the captions from capt_V0.
    /// </summary>
    class Journal_WriteWithBitCaptions : Journal_ElPL
    {
        private int capt_V0;

        public Journal_WriteWithBitCaptions(int CaptionID, int SourceID, int logNumber, int capt_V0, bool isWriteJournal, int maxCount)
            : base(CaptionID, SourceID, logNumber, isWriteJournal, maxCount)
        {
            this.capt_V0 = capt_V0;
        }

        protected override string GetText(JournalEvent ev)
        {
            return Module1.FormatFlags((byte)(ev.Gethex8() & 0x3F), ev.Gethex32(), capt_V0, 100);
        }
    }
}
