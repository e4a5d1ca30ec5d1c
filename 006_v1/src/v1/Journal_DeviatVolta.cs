using Zaltetra.Journal;

namespace v1
{
    /// <summary>
    /// The voltage deviation journal: the state of each line (2-bit fields of hex8).
    /// </summary>
    class Journal_DeviatVolta : Journal_ElPL
    {
        public Journal_DeviatVolta(int CaptionID, int SourceID, int logNumber, bool isWriteJournal, int maxCount)
            : base(CaptionID, SourceID, logNumber, isWriteJournal, maxCount)
        {
        }

        protected override string GetText(JournalEvent ev)
        {
            return Module1.FormatLineStates((byte)ev.Gethex8());
        }
    }
}
