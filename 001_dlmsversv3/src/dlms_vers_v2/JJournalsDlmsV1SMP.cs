/*
 * Builds a journal for the given item with three string-valued event fields shown in text boxes
 * and one Journal_SMP source, then returns it.
 */
namespace dlms_vers_v2
{
    class JJournalsDlmsV1SMP
    {
        public static Zaltetra.Journal.JJournal CreateJournalSmp(int idItem)
        {
            Zaltetra.Journal.JEventValue jVMa;
            Zaltetra.Journal.JEventValue jVMb;
            Zaltetra.Journal.JEventValue jVMp;

            // The value 8158 given here is also the first argument to Journal_SMP below, so both
            // uses should be changed together.
            Zaltetra.Journal.JJournal jF = new Zaltetra.Journal.JJournal(idItem, 8158, true);
            jVMa = new Zaltetra.Journal.JEventValue(8159, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
            jVMb = new Zaltetra.Journal.JEventValue(8160, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
            jVMp = new Zaltetra.Journal.JEventValue(8161, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
            jF.AddJEventValue(jVMa);
            jF.AddJEventValue(jVMb);
            jF.AddJEventValue(jVMp);
            jF.AddJSource(new Journal_SMP(8158, 56));
            return jF;
        }
    }
}
