/*
 * Describes the SPODES variant, the largest of the meter setups here, by filling a ZALTETRA_Meter
 * that the constructor creates. The info section registers 19 InfoSpodes entries, each tagged with
 * an InfoDateType, and the state section adds seven items. Configuration builds the same tariff
 * tree as Ce208Dlmsv1 with its flags set to true, attaches a CExdaysItemSPODES node and adds
 * several top-level items. Commands add relay load, counter reset and push; data builds four
 * top-level nodes filled from three readers; and the journal section adds a long list of
 * factory-built journals.
 */
using Zaltetra;
using Zaltetra.Config;
using Zaltetra.Data;
using Zaltetra.Command;
using Zaltetra.State;
using dlms_vers_v1;
using dlms_vers_v2;

namespace dlms_vers_v3
{
    class Ce208Spodes : IMeter
    {
        /// <summary>
        /// Non-null after construction unless it is replaced through the Meter setter. Every
        /// section method writes into whatever instance this holds.
        /// </summary>
        private ZALTETRA_Meter _meter;

        public Ce208Spodes()
        {
            _meter = new ZALTETRA_Meter();
        }
        public ZALTETRA_Meter Meter
        {
            get { return _meter; }
            set { _meter = value; }
        }

        public void CreateInfoSection()
        {
            // Entries 9000 and 2502 read the same logical name with different InfoDateType values.
            // The middle argument is 1 for most entries and 3 for 9009 through 9013.
            Meter.Info.AddInfoItem(new InfoSpodes(9000, "0,0,96,1,0,255", 1, InfoDateType.INFO_DATE_RELEASE_POV));
            Meter.Info.AddInfoItem(new InfoSpodes(9001, "0.0.96.1.1.255", 1, InfoDateType.INFO_DATE_FW));
            Meter.Info.AddInfoItem(new InfoSpodes(9002, "0.0.96.1.2.255", 1, InfoDateType.INFO_DATE_FW));
            Meter.Info.AddInfoItem(new InfoSpodes(9003, "0.0.96.1.3.255", 1, InfoDateType.INFO_DATE_FW));
            Meter.Info.AddInfoItem(new InfoSpodes(9004, "0.0.96.1.4.255", 1, InfoDateType.INFO_DATE_CREATE));
            Meter.Info.AddInfoItem(new InfoSpodes(9016, "0.0.96.1.5.255", 1, InfoDateType.INFO_DATE_CREATE));
            Meter.Info.AddInfoItem(new InfoSpodes(4001, "", 1, InfoDateType.INFO_TIME));
            Meter.Info.AddInfoItem(new InfoSpodes(9005, "", 1, InfoDateType.INFO_DATE_MAN));
            Meter.Info.AddInfoItem(new InfoSpodes(9006, "1.0.0.4.2.255", 1, InfoDateType.INFO_DATE_FW));
            Meter.Info.AddInfoItem(new InfoSpodes(9007, "1.0.0.4.3.255", 1, InfoDateType.INFO_DATE_FW));
            Meter.Info.AddInfoItem(new InfoSpodes(9008, "0.0.96.1.10.255", 1, InfoDateType.INFO_DATE_FW));
            Meter.Info.AddInfoItem(new InfoSpodes(9009, "1.0.0.6.0.255", 3, InfoDateType.INFO_DATE_FW));
            Meter.Info.AddInfoItem(new InfoSpodes(9010, "1.0.0.6.1.255", 3, InfoDateType.INFO_DATE_FW));
            Meter.Info.AddInfoItem(new InfoSpodes(9011, "1.0.0.6.2.255", 3, InfoDateType.INFO_DATE_FW));
            Meter.Info.AddInfoItem(new InfoSpodes(9012, "1.0.0.6.3.255", 3, InfoDateType.INFO_DATE_FW));
            Meter.Info.AddInfoItem(new InfoSpodes(9013, "1.0.0.6.4.255", 3, InfoDateType.INFO_DATE_FW));
            Meter.Info.AddInfoItem(new InfoSpodes(9014, "1.0.0.3.3.255", 1, InfoDateType.INFO_DATE_FW));
            Meter.Info.AddInfoItem(new InfoSpodes(9015, "1.0.0.3.4.255", 1, InfoDateType.INFO_DATE_FW));
            Meter.Info.AddInfoItem(new InfoSpodes(2502, "0,0,96,1,0,255", 1, InfoDateType.INFO_SNUMB));
           
        }

        public void CreateStateSection()
        {
            // StateGeneral.GetItem takes no arguments. The other state factories receive explicit
            // ids, and five of them also pass true.
            StateItem item = StateGeneral.GetItem();
          
            Meter.AddItem(item);
            Meter.AddItem(StateItemSpodesRele.GetItem(75));
            Meter.AddItem(ConfigDatesStateItem.GetItem(9808, 9050, true));
            Meter.AddItem(StateOpenCover.GetItem(9806, 9070, true));
            Meter.AddItem(StatePke.GetItem(9807, 20040, true)); //pke
            Meter.AddItem(PushStateItem.GetItem(9803, 20152, true));
            Meter.AddItem(CurrentStateItemSpds.GetItemSpds(10000, true));
        }

        public void CreateConfigSection()
        {
            // These two items are added at the top level, before any configuration tree node
            // exists.
            Meter.AddItem(new СAccountingItem(0x2b));
            Meter.AddItem(new CTimeItem(0));//ok


            // Builds the same tree as Ce208Dlmsv1: the root node's handle is the parent of the two
            // schedule nodes, so it must be created first. Here CActivateTarifItem and both
            // CSesonsItem entries get true where Ce208Dlmsv1 passes false.
            int treeConfigItem = Meter.AddTreeItem(885, true, -1, SectionType.CONFIG);
            Meter.AddItem(new CActivateTarifItem(94, true), treeConfigItem);

            int treeGrfA = Meter.AddTreeItem(887, true, treeConfigItem, SectionType.CONFIG);
            int treeGrfR = Meter.AddTreeItem(888, true, treeConfigItem, SectionType.CONFIG);

            Meter.AddItem(new CGrfItem(95, 0), treeGrfA);
            Meter.AddItem(new CSesonsItem(96, 0, true), treeGrfA);

            Meter.AddItem(new CGrfItem(98, 1), treeGrfR);
            Meter.AddItem(new CSesonsItem(99, 1, true), treeGrfR);

            // Attached directly to the root configuration node, after both schedule subtrees.
            Meter.AddItem(new CExdaysItemSPODES(97), treeConfigItem);

            //Добавление недостающих элементов
            Meter.AddItem(new CLimUItem(44, 0x299f, true));//done

            Meter.AddItem(new CReleItem(42));
            Meter.AddItem(new CPkeItem1_9(0x1e));//ok
            Meter.AddItem(new CCommItem(0x32, 0x1ff4));//ок
            Meter.AddItem(new CPushItem(0x67, 0x4e93, true));//ок
        }

        public void CreateCommandSection()
        {
            // Uses the same editor entries and value arguments as the command in ce208smpC2, but
            // with id 1092 and RelayLoadCommandValue. The AddEditor handle is passed into the
            // value, so the editor is attached first.
            CommandItem item = new CommandItem(1092, 0x0c20, true);
            ListEditor editor = new ListEditor();
            editor.AddItem(0x1faa, 0L);
            editor.AddItem(0x1fa9, 1L);
            RelayLoadCommandValue relayLoadCommandValue = new RelayLoadCommandValue(0x0c3e, item.AddEditor(editor));
            item.AddValue(relayLoadCommandValue);
            Meter.AddItem(item);
            //очистка счетчиков

            CommandItem item2 = new CommandItem(1090, 0x4e49, true);
            // Both editor entries map to 1, so either choice yields the same value.
            ListEditor resetEditor = new ListEditor();
            resetEditor.AddItem(0x4e4b, 1L);
            resetEditor.AddItem(0x4e47, 1L);
            CntResetCommandValue resetCommandValue = new CntResetCommandValue(0x4e4a, item2.AddEditor(resetEditor));
            item2.AddValue(resetCommandValue);
            Meter.AddItem(item2);
            

            // The push command comes ready-made from a factory, with no editor built here.
            Meter.AddItem(PushCommandItem.CreateItemV1(1093, 0x4eb9, true));
        }


        public void CreateDataSection()
        {
            // The readers are locals here, not fields as in the other two classes.
            SpodesDataArchiv dataArchiv = new SpodesDataArchiv();
            ReadDataCurrent readDataCurrent=new ReadDataCurrent();

            SpodesDataQual readDataQual = new SpodesDataQual();

            // Creates four top-level data nodes. The literals below put the current, month, day
            // and CreateItemMax items under 0, the profile under 1, quality under 2, and the items
            // created with 10680, 10683 and 10684 under 3.
            Meter.AddTreeItem(1310, true, -1, SectionType.DATA);
            Meter.AddTreeItem(1311, true, -1, SectionType.DATA);
            Meter.AddTreeItem(1312, true, -1, SectionType.DATA);
            Meter.AddTreeItem(1313, true, -1, SectionType.DATA);


            Meter.AddItem(readDataCurrent.CreateItem(5, 8709), 0);
            // Uses id 20 and slot 2, the same id and slot Ce208Dlmsv1 gives its quality item.
            Meter.AddItem(readDataQual.CreateItem208(20), 2);

            Meter.AddItem(dataArchiv.CreateItemMonthByTarifsAllN(12, 8719), 0);
            Meter.AddItem(dataArchiv.CreateItemDayByTarifs_AllN(10, 8721), 0);

            Meter.AddItem(dataArchiv.CreateItemPrf(25, 7910), 1);

            Meter.AddItem(dataArchiv.CreateItemPrfLast(26, 10680), 3);

            Meter.AddItem(dataArchiv.CreateItemMidPowep(27, 10683), 3);

            Meter.AddItem(dataArchiv.CreateItemMaxPowep(28, 10684), 3);

            // Added last, but placed under slot 0 with the current and archive items.
            Meter.AddItem(dataArchiv.CreateItemMax(16, 1306), 0);
        }

        public void CreateFuncSection()
        {
        }
        public void CreateTimeSection()
        {
            Meter.Time = new TimeSPODES();
        }
        public void CreateJournalSection()
        {

            // Each Module1 factory takes an id, a second number and true, whereas JournalQual and
            // JournalDataMonths take a single argument.
            Meter.AddItem(Module1.CreateVoltageJournal(2020, 10000, true));//Журнал пользователей
            Meter.AddItem(Module1.CreateSpodesJournal1(2021, 10001, true));//Журнал статусов прибора
            Meter.AddItem(Module1.CreateSpodesJournal2(2014, 10002, true));//Журнал ПКЭ
            Meter.AddItem(Module1.CreateSpodesJournal4(2008, 10004, true));//Журнал воздействий
            Meter.AddItem(Module1.CreateSpodesJournal7(2025, 20947, true));//Журнал токов нагрузки внешних подключений
            Meter.AddItem(Module1.CreateWriteJournal(2011, 20934, true));//Журнал открытия клеммной крышки
            Meter.AddItem(Module1.CreateCommEventsJournal5(2015, 10005, true));//Журнал отчетных периодов
            Meter.AddItem(Module1.CreateCommEventsJournal6(2016, 10006, true));//Журнал изменения даты/времени
            Meter.AddItem(JournalQual.CreateJournal(2002));//Журнал повышения / понижения напряжения
            Meter.AddItem(Module1.CreateSpodesJournal8(2023, 20945, true));//Журнал фазировки
            Meter.AddItem(Module1.CreateInOutEventsJournal(2026, 10010, true));//Журнал максимальной мощностти профиля

            // The five quality journals use the hex second arguments 0x4e20 to 0x4e22, 0x4e45 and
            // 0x4e44. Id 2003 uses the _208 variant of CreateJournalDiffU.
            Meter.AddItem(JournalsQualityNewGost.CreateJournalDiffU_208(2003, 0x4e20, true));//Журнал несимметрии напряжени
            Meter.AddItem(JournalsQualityNewGost.CreateJournalUpU(2004, 0x4e21, true));//Журнал отклонений напряжения
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakU(2005, 0x4e22, true));//Журнал несимметрии напряжени
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakCounts(2006, 0x4e45, true));//Журнал перерывов в и п
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakTimes(2007, 0x4e44, true));//Журнал длительности провалов


            // Added after all the quality journals, with the single argument 16.
            Meter.AddItem(JournalDataMonths.CreateJournal(16));
        }
    
}
}
