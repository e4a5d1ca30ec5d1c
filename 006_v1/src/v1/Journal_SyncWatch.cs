using Zaltetra.Journal;

namespace v1
{
    /// <summary>
    /// The clock synchronisation journal: the text is the time set (hex32).
    /// </summary>
    class Journal_SyncWatch : Journal_ElPL
    {
        public Journal_SyncWatch(int CaptionID, int SourceID, int logNumber, bool isWriteJournal, int maxCount)
            : base(CaptionID, SourceID, logNumber, isWriteJournal, maxCount)
        {
        }

        protected override string GetText(JournalEvent ev)
        {
            return Module1.FormatStartTime(ev.Gethex32());
        }
    }
}
