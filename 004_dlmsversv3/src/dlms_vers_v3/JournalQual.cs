/*
 * Builds the parameter-quality journal definition. It holds one list-box column with eleven
 * captions and one text column, and it reads from object 0.0.99.98.9.255 with three values. The
 * two factory methods differ only in whether the caption id and visibility are fixed or passed in.
 */
using Zaltetra.Journal;
using Zaltetra;
using Zaltetra.UStruct;

namespace dlms_vers_v3
{
    class JournalQual : JournalSpodes
    {
        public JournalQual(int CaptionID, int SourceID, string obis, int valCnt)
        {
            Init(CaptionID, SourceID);
            list = new JournalEventList();
            list.ClearList();
            this.obis = obis;
            ValueCnt = valCnt;

        }

        /*!
        \brief Формирует описание журнала качества параметров.
        \param idItem - индекс карандаша журнала.
        \note Нумерация иднексов карандашей приведена в файле description.xm,
        который является элементом конфигурационной базы прибора.
        */
        public static JJournal CreateJournal(int idItem)
        {
            JJournal journal = new JJournal(idItem, 10009, true);
            JEventValue jEvent = new JEventValue(10200, "", JEventValue.ViewerTypes.ListBox);
            // List order is 10419 first and then 10400 to 10409, so the list's positions map to
            // those captions in that order.
            jEvent.AddItem(10419);
            for (int i = 0; i < 10; i++)
            {
                jEvent.AddItem(i + 10400);
            }

            JEventValue jEvent2 = new JEventValue(10204, "", JEventValue.ViewerTypes.StringTextBox);
            journal.AddJEventValue(jEvent);
            journal.AddJEventValue(jEvent2);
            // The source uses caption 10002, source id 0 and three values per event.
            journal.AddJSource(new JournalQual(10002, 0, "0.0.99.98.9.255", 3));
            return journal;
        }

        /// <summary>
        /// Same layout and source as CreateJournal, but the journal caption and visibility come
        /// from the caller instead of 10009 and true.
        /// </summary>
        public static JJournal CreateJournal_1_9(int idItem, int captID, bool visible)
        {
            JJournal journal = new JJournal(idItem, captID, visible);
            JEventValue jEvent = new JEventValue(10200, "", JEventValue.ViewerTypes.ListBox);
            jEvent.AddItem(10419);
            for (int i = 0; i < 10; i++)
            {
                jEvent.AddItem(i + 10400);
            }

            JEventValue jEvent2 = new JEventValue(10204, "", JEventValue.ViewerTypes.StringTextBox);
            journal.AddJEventValue(jEvent);
            journal.AddJEventValue(jEvent2);
            journal.AddJSource(new JournalQual(10002, 0, "0.0.99.98.9.255", 3));
            return journal;
        }
    }
}
