/*
 * Writes SourceID shifted left eight bits as the event code, leaving the low byte zero, and copies
 * the Dt of the _list event with the given ID into the date buffer.
 */
namespace dlms_vers_v3
{
    class JournalYearBreak : Zaltetra.Journal.JSource
    {
        protected int _id;
        protected string _obis;
        protected Zaltetra.Journal.JournalEventYearBreakList _list;

        public override unsafe void GetJournalEventCode(int EventID, DATETIME* pEventDT, long* pCode)
        {
            *pCode = SourceID << 8;
            Zaltetra.Tools.SetDateToBuffer(pEventDT, _list.GetEvent(EventID).Dt);
        }
    }
}
