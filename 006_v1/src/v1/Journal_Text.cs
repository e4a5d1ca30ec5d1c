using Zaltetra.Journal;

namespace v1
{
    /// <summary>
    /// A voltage limit journal: capt_kind names the event, the text gives capt_event with its
    /// phases and, after capt_duration, how long it lasted.
    /// </summary>
    class Journal_Text : Journal_ElPL
    {
        protected int capt_kind;

        protected int capt_duration;

        protected int capt_event;

        public Journal_Text(int CaptionID, int SourceID, int logNumber, int capt_kind, int capt_duration, int capt_event, bool isWriteJournal, int maxCount)
            : base(CaptionID, SourceID, logNumber, isWriteJournal, maxCount)
        {
            this.capt_kind = capt_kind;
            this.capt_duration = capt_duration;
            this.capt_event = capt_event;
        }

        protected override string GetKindText(JournalEvent ev)
        {
            return Zaltetra.Tools.GetCaption(capt_kind);
        }

        protected override string GetText(JournalEvent ev)
        {
            return Module1.FormatLimitDuration((byte)ev.Gethex8(), ev.Gethex32(), capt_duration, capt_event);
        }
    }
}
