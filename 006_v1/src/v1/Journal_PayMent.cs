using Zaltetra.Journal;

namespace v1
{
    /// <summary>
    /// The payment journal: the text is the sum paid (hex32), in hundredths where inHundredths.
    /// </summary>
    class Journal_PayMent : Journal_ElPL
    {
        private bool inHundredths;

        public Journal_PayMent(int CaptionID, int SourceID, int logNumber, bool isWriteJournal, int maxCount, bool inHundredths)
            : base(CaptionID, SourceID, logNumber, isWriteJournal, maxCount)
        {
            this.inHundredths = inHundredths;
        }

        protected override string GetText(JournalEvent ev)
        {
            int sum = Zaltetra.Tools.HexParse(ev.Gethex32());
            return inHundredths ? (sum / 100d).ToString("F2") : sum.ToString();
        }
    }
}
