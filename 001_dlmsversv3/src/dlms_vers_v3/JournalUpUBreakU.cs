/*
 * Writes SourceID shifted left eight bits as the event code and copies the StartDT of the _list
 * event with that ID, read as a JournalEventDifU, into the date buffer.
 */
namespace dlms_vers_v3
{
    class JournalUpUBreakU : Zaltetra.Journal.JSource
    {
        protected string _obis;
        protected Zaltetra.Journal.JournalEventDiffList _list;

        public override unsafe void GetJournalEventCode(int EventID, DATETIME* pEventDT, long* pCode)
        {
            *pCode = SourceID << 8;
            var diffEvent = _list.GetEvent(EventID) as Zaltetra.Journal.JournalEventDifU;
            Zaltetra.Tools.SetDateToBuffer(pEventDT, diffEvent.StartDT);
        }

    }
}
