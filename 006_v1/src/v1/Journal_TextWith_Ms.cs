using Zaltetra.Journal;

namespace v1
{
    /// <summary>
    /// As Journal_Text, with the duration in hundredths of a second from V4 version 6.
    /// </summary>
    class Journal_TextWith_Ms : Journal_Text
    {
        public Journal_TextWith_Ms(int CaptionID, int SourceID, int logNumber, int capt_kind, int capt_duration, int capt_event, bool isWriteJournal, int maxCount)
            : base(CaptionID, SourceID, logNumber, capt_kind, capt_duration, capt_event, isWriteJournal, maxCount)
        {
            this.IsReadCssd = true;
        }

        protected override string GetText(JournalEvent ev)
        {
            return Module1.FormatLimitDurationV2(ev.Gethex8(), ev.Gethex32(), capt_duration, capt_event);
        }
    }
}
