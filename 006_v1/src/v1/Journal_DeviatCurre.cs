using Zaltetra.Journal;

namespace v1
{
    /// <summary>
    /// The current deviation journal: the state of each phase (2-bit fields of hex8).
    /// </summary>
    class Journal_DeviatCurre : Journal_ElPL
    {
        public Journal_DeviatCurre(int CaptionID, int SourceID, int logNumber, bool isWriteJournal, int maxCount)
            : base(CaptionID, SourceID, logNumber, isWriteJournal, maxCount)
        {
        }

        protected override string GetText(JournalEvent ev)
        {
            return Module1.FormatPhaseStates((byte)ev.Gethex8());
        }
    }
}
