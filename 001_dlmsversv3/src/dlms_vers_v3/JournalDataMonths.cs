/*
 * Builds a journal of 13 numeric values and one text value, and answers event date and code
 * requests from the event list held in _list.
 */
using System.Windows.Forms;
using Zaltetra;
using Zaltetra.Server;
using Zaltetra.State;
using Zaltetra.Journal;
using Zaltetra.Convertor;

namespace dlms_vers_v3
{
    partial class JournalDataMonths : JSource
    {
        protected JournalEventList _list;
        protected string _obis;
        public static JJournal CreateJournal(int idItem)
        {

            int u_i;
            JJournal ji = new JJournal(idItem, 20114, true);
            for (u_i = 0; u_i < 13; u_i++)
            {
                // IDs 20100 to 20112, each shown with three decimals in a double text box.
                ji.AddJEventValue(new JEventValue(u_i + 20100, "F3", JEventValue.ViewerTypes.DoubleTextBox));
            }
            ji.AddJEventValue(new JEventValue(20113, "", JEventValue.ViewerTypes.StringTextBox));


            ji.AddJSource(new JournalDataMonths(20114, 0));
            return ji;
        }

        /// <summary>
        /// Copies the date of the event found in _list into the caller's buffer and sets the code
        /// to SourceID shifted left by 8 bits. For example, SourceID 3 gives 768.
        /// </summary>
        public override unsafe  void GetJournalEventCode(int EventID, DATETIME* pEventDT, long* pCode)
        {
            JournalEvent je;
            je = _list.GetEvent(EventID);
            Zaltetra.Tools.SetDateToBuffer(pEventDT, je.DT);

            *pCode = SourceID << 8;
        }

        string SecToDT(long sec)
        {
            long ds;
            // Example: 3725 seconds formats as "1:02:05".
            ds = sec / 3600;
            return string.Format("{0}:{1:D2}:{2:D2}", (ulong)ds, (ulong)((sec - ds * 3600) / 60), (ulong)(sec - ((sec / 60) * 60)));
        }

    }
}
