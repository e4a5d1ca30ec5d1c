/*
 * Reports a journal event through raw pointers. The code is SourceID shifted left eight bits, so
 * SourceID 3 gives 768, and the date is the StartDT of the event looked up in _list.
 */
namespace dlms_vers_v3
{
    class JournalDifU : Zaltetra.Journal.JSource
    {
        protected Zaltetra.Journal.JournalEventDiffList _list;    

        public override unsafe void GetJournalEventCode(int EventID, DATETIME* pEventDT, long* pCode)
        {
            *pCode = SourceID << 8;
            var diffEvent = _list.GetEvent(EventID) as Zaltetra.Journal.JournalEventDifU;
            Zaltetra.Tools.SetDateToBuffer(pEventDT, diffEvent.StartDT);
        }
    }
}
