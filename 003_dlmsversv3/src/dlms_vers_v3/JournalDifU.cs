/*
 * Reports a difference-journal event by its start time, with code SourceID << 8 whichever event it
 * is.
 */
using Zaltetra;
using Zaltetra.Journal;

namespace dlms_vers_v3
{
    partial class JournalDifU : JSource
    {   
        protected JournalEventDiffList _list;

        public unsafe override void GetJournalEventCode(int EventID, DATETIME* pEventDT, long* pCode)
        {
            *pCode = SourceID << 8;

            JournalEventDifU _list = (JournalEventDifU)this._list.GetEvent(EventID);
            Zaltetra.Tools.SetDateToBuffer(pEventDT, _list.StartDT);
        }           
    }
}
