/*
 * Describes a journal of fourteen columns, thirteen numbers shown with three decimals plus one
 * text column, served by a JournalDataMonths source. Events held in _list are reported by their
 * date with a fixed code.
 */
using Zaltetra;
using Zaltetra.Journal;

namespace dlms_vers_v3
{
    partial class JournalDataMonths : JSource
    {
        protected JournalEventList _list;
        protected string _obis;

        public static JJournal CreateJournal(int idItem)
        {
            JJournal journal = new JJournal(idItem, 20114, true);
            for (int i = 0; i < 13; i++)
            {
                journal.AddJEventValue(new JEventValue(20100 + i, "F3", JEventValue.ViewerTypes.DoubleTextBox));
            }
            journal.AddJEventValue(new JEventValue(20113, "Код события", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new JournalDataMonths(20114, 0));
            return journal;
        }

        public unsafe override void GetJournalEventCode(int EventID, DATETIME* pEventDT, long* pCode)
        {
            // Every event of this source gets code SourceID << 8 with a zero low byte; SourceID 3
            // gives 768.
            JournalEvent _list = (JournalEvent)this._list.GetEvent(EventID);
            Zaltetra.Tools.SetDateToBuffer(pEventDT, _list.DT);
            *pCode = SourceID << 8;
        }

        private string SecToDT(long sec) 
        {
            long hour = sec / 3600;
            // Hours are not wrapped at 24: 3725 seconds gives "1:02:05".
            string value = string.Format("{0}:{1:D2}:{2:D2}", hour, (sec - hour * 3600) / 60, sec - sec / 60 * 60);
            return value;
        }        
    }
}
