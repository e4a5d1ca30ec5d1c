using Zaltetra.Journal;

namespace v1
{
    /// <summary>
    /// A relay state journal: the text is the relay's state code (hex8), with hex32 after it where
    /// withValue.
    /// </summary>
    class Journal_StatReleAlrm : Journal_ElPL
    {
        private bool withValue;

        public Journal_StatReleAlrm(int CaptionID, int SourceID, int logNumber, bool isWriteJournal, int maxCount, bool withValue)
            : base(CaptionID, SourceID, logNumber, isWriteJournal, maxCount)
        {
            this.withValue = withValue;
        }

        protected override string GetText(JournalEvent ev)
        {
            string text = Module1.FormatStatusCode((byte)ev.Gethex8());
            if (withValue && ev.Gethex32() != "")
                text += "; " + ev.Gethex32();
            return text;
        }
    }
}
