/*
 * Builds the event journal that Ce308Smp adds to its meter: one JJournal with two text-box event
 * values and a single Journal_308SMP source, which gets the same 8158 as the journal.
 */
using Zaltetra.Journal;

namespace dlms_vers_v2
{
    class JJournals308SMP
    {
        public static JJournal CreateJournalSmp(int idItem)
        {
            JJournal j = new JJournal(idItem, 8158, true);
            JEventValue ev;

            JEventValue evInt8 = new JEventValue(8159, "", JEventValue.ViewerTypes.StringTextBox);
            ev = new JEventValue(8161, "", JEventValue.ViewerTypes.StringTextBox);
            j.AddJEventValue(evInt8);
            j.AddJEventValue(ev);

            j.AddJSource(new Journal_308SMP(8158, 56));
            return j;
        }
    }
}
