using Zaltetra.Journal;

namespace v1
{
    /// <summary>
    /// A journal of actions done (clearing, switching): each event is the one caption 5342.
    /// </summary>
    class Journal_EventsDo : Journal_ElPL
    {
        private int capt_V0;

        public Journal_EventsDo(int CaptionID, int SourceID, int logNumber, int capt_V0, bool isWriteJournal, int maxCount)
            : base(CaptionID, SourceID, logNumber, isWriteJournal, maxCount)
        {
            this.capt_V0 = capt_V0;
        }

        protected override string GetText(JournalEvent ev)
        {
            return Zaltetra.Tools.GetCaption(5342);
        }
    }
}
