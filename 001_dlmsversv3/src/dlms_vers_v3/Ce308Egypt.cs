/*
 * Describes one meter model to the framework through IMeter. Each Create*Section method registers
 * items on the ZALTETRA_Meter held in _meter. An item goes either at top level (parent -1) or
 * under a tree node whose ID AddTreeItem returned. The info section lists readable values by OBIS
 * name, and the state, config, command, data and journal sections add items built by factories and
 * classes defined elsewhere. The time section installs a TimeSPODES object. All members are
 * virtual and reach the meter only through the Meter property, so a subclass can swap the meter or
 * override any section.
 */
using Zaltetra;
using Zaltetra.Config;
using Zaltetra.Command;

namespace dlms_vers_v3
{   
    internal class Ce308Egypt : IMeter
    {
        /// <summary>
        /// Created with the object; the setter can replace it, and every section method then acts
        /// on whatever instance Meter returns at call time.
        /// </summary>
        ZALTETRA_Meter _meter = new ZALTETRA_Meter();

        #region IMeter Members

        public virtual ZALTETRA_Meter Meter
        {
            get
            {
                return _meter;

            }
            set
            {
                _meter = value;
            }
        }

        public virtual void CreateInfoSection()
        {
            // Each entry pairs a numeric caption ID with an OBIS-style name and a count of 1 or 3.
            // Where a fourth argument is given, it tags the entry with an InfoDateType.
            Meter.Info.AddInfoItem(new InfoSpodes(20851, "0.0.42.0.0.255", 1));
            Meter.Info.AddInfoItem(new InfoSpodes(9000, "0,0,96,1,0,255", 1, InfoDateType.DateBuild));
            Meter.Info.AddInfoItem(new InfoSpodes(9001, "0.0.96.1.1.255", 1));
            Meter.Info.AddInfoItem(new InfoSpodes(9003, "0.0.96.1.3.255", 1));
            Meter.Info.AddInfoItem(new InfoSpodes(9002, "0.0.96.1.2.255", 1));
            Meter.Info.AddInfoItem(new InfoSpodes(9017, "", 1, InfoDateType.Vers));
            Meter.Info.AddInfoItem(new InfoSpodes(20183, "0.0.96.1.128.255", 1, InfoDateType.Prot));
            Meter.Info.AddInfoItem(new InfoSpodes(4006, "2.0", 1, InfoDateType.Date));
            Meter.Info.AddInfoItem(new InfoSpodes(9018, "", 1, InfoDateType.CRC_CS));
            Meter.Info.AddInfoItem(new InfoSpodes(9006, "1.0.0.4.2.255", 1));
            Meter.Info.AddInfoItem(new InfoSpodes(9007, "1.0.0.4.3.255", 1));
            Meter.Info.AddInfoItem(new InfoSpodes(9009, "1.0.0.6.0.255", 3));
            Meter.Info.AddInfoItem(new InfoSpodes(9011, "1.0.0.6.2.255", 3));
            Meter.Info.AddInfoItem(new InfoSpodes(9010, "1.0.0.6.1.255", 3));
            Meter.Info.AddInfoItem(new InfoSpodes(9012, "1.0.0.6.3.255", 3));
            Meter.Info.AddInfoItem(new InfoSpodes(9013, "1.0.0.6.4.255", 3));
            Meter.Info.AddInfoItem(new InfoSpodes(9014, "1.0.0.3.3.255", 1));
            Meter.Info.AddInfoItem(new InfoSpodes(9015, "1.0.0.3.4.255", 1));
            Meter.Info.AddInfoItem(new InfoSpodes(9004, "0.0.96.1.4.255", 1, InfoDateType.CycleDays));
            Meter.Info.AddInfoItem(new InfoSpodes(9008, "0.0.96.1.10.255", 1));
        }

        public virtual void CreateStateSection()
        {
            int idGroup;

            // The general state item sits at top level. The relay items that follow go under a new
            // STATE node, whose returned ID is kept in idGroup.
            var ss11 = StateGeneral1_9.GetItem(0);
            Meter.AddItem(ss11, -1);
            idGroup = Meter.AddTreeItem(20965, true, -1, SectionType.STATE);
            Meter.AddItem(StateItemSpodesRele1_9.GetItem(9802, 20917, true), idGroup);
            // These four relay state items differ only in their caption pair and in the index 0 to
            // 3 they pass.
            Meter.AddItem(StateItemReleyEgypt.GetItem(9809, 20961, 0, true), idGroup);
            Meter.AddItem(StateItemReleyEgypt.GetItem(9810, 20962, 1, true), idGroup);
            Meter.AddItem(StateItemReleyEgypt.GetItem(9811, 20963, 2, true), idGroup);
            Meter.AddItem(StateItemReleyEgypt.GetItem(9812, 20964, 3, true), idGroup);
            Meter.AddItem(StateItemQual_1_9.GetItem308(9804, true), -1);
            Meter.AddItem(StateItemLoad_1_9.GetItem(9805, 20710, true), -1);
            Meter.AddItem(ConfigDatesStateItem.GetItem(9808, 9050, true), -1);
            Meter.AddItem(StateOpenCover.GetItemEgypt(9806, 9070, true), -1);
            Meter.AddItem(StatePke.GetItem(9807, 20040, true), -1);
            Meter.AddItem(PushStateItem.GetItem(9803, 20152, true), -1);
            Meter.AddItem(StateItemVect.GetItem(10001, true), -1);
            Meter.AddItem(CurrentStateItemSpds.GetItemSpds(10000, true), -1);
            Meter.AddItem(StateItemFixCadrEgypt.GetItem308(9800, 20599, true), -1);
        }

        public virtual void CreateConfigSection()
        {
            int idGroup;
            int idCom;
            int idConf;

            Meter.AddItem(new CItem_x07_TimeSwitch(0), -1, true);
            Meter.AddItem(new СAccountingItem1_9(109, 10730, true, true), -1, true);
            Meter.AddItem(new CItem_x07_PrfSettings(126, 4364, true), -1);

            //тариф ф3
            idGroup = Meter.AddTreeItem(1, 920, true, -1, SectionType.CONFIG);
            Meter.AddItem(new CItem_x07_BilingDate(110), idGroup, true);

            int idGroup1;
            int idGroup2;
            idGroup1 = Meter.AddTreeItem(887, true, idGroup, SectionType.CONFIG);
            idGroup2 = Meter.AddTreeItem(888, true, idGroup, SectionType.CONFIG);
            Meter.AddItem(new dlms_vers_v1.CGrfItem(95, 0), idGroup1);
            Meter.AddItem(new dlms_vers_v1.CSesonsItem(96, 0, true), idGroup1);
            Meter.AddItem(new dlms_vers_v1.CActivateTarifItem(94, true), idGroup2, true);
            Meter.AddItem(new dlms_vers_v1.CGrfItem(98, 1), idGroup2);
            Meter.AddItem(new dlms_vers_v1.CSesonsItem(99, 1, true), idGroup2);
            Meter.AddItem(new CExdaysItemSPODES(97), idGroup);
            Meter.AddItem(new CItem_x07_HoursBig(111), idGroup, true);
            Meter.AddItem(new CItem_x07_HoursMorningEvning(112), idGroup, true);
            Meter.AddItem(new CLimUItem_spds2(44, 10655, true), -1);
            Meter.AddItem(new CPkeItem1_9(30, true), -1);

            //интерфейсы
            idCom = Meter.AddTreeItem(4100, true, -1, SectionType.CONFIG);
            Meter.AddItem(CCommItemEgypt.CreateItem(140, 4110, 0, true), idCom);
            Meter.AddItem(CCommItemEgypt.CreateItem(141, 4111, 1, true), idCom);
            Meter.AddItem(CCommItemEgypt.CreateItem(142, 4112, 2, true), idCom);
            Meter.AddItem(CCommItemEgypt.CreateItem(143, 4113, 3, true), idCom);
            //ключи доступа
            int idGroupacc;
            // Passing idCom as the parent nests the access-key group inside the interfaces node
            // rather than at top level.
            idGroupacc = Meter.AddTreeItem(4101, true, idCom, SectionType.CONFIG);
            Meter.AddItem(new СAccessItemPsw(130, 23156, true), idGroupacc);
            Meter.AddItem(new СAccessItemKeys(131, 23157, true), idGroupacc);
            Meter.AddItem(new CItem_x07_BlePsw(119, 20937, true), idGroupacc);

            //конфигурация
            idConf = Meter.AddTreeItem(23390, true, -1, SectionType.CONFIG);
            int idGroupReleConf;
            //реле
            idGroupReleConf = Meter.AddTreeItem(20924, true, idConf, SectionType.CONFIG);
            Meter.AddItem(new CItem_x07_Relay(133, 23220, true, RELAY_INDEXES.RELAY_MANAGEMENT_LOAD_DISCONNECTION_A_PHASE), idGroupReleConf);
            Meter.AddItem(new CItem_x07_Relay(134, 23221, true, RELAY_INDEXES.RELAY_MANAGEMENT_LOAD_DISCONNECTION_B_PHASE), idGroupReleConf);
            Meter.AddItem(new CItem_x07_Relay(135, 23222, true, RELAY_INDEXES.RELAY_MANAGEMENT_LOAD_DISCONNECTION_C_PHASE), idGroupReleConf);
            Meter.AddItem(new CItem_x07_Relay(136, 23223, true, RELAY_INDEXES.RELAY_MANAGMENT_EVENT_ALARM), idGroupReleConf);
            Meter.AddItem(new CItem_x07_Relay(114, 23224, true, RELAY_INDEXES.RELAY_MANAGMENT_RELEASE), idConf);
            //связь реле и событий
            Meter.AddItem(ConfigItemReleyEvent.CreateItem(144, 23226, true, true), idConf);

            //конфтгурация проф. расч.
            Meter.AddItem(CPushItemSpds2.CreateItemEgypt(103, 20349, true), -1);
            //останов накопления
            Meter.AddItem(new CFixStopCadr(107, 20599, true), -1);
        }

        public virtual void CreateCommandSection()
        {
            int idGroupRele;

            // The variants list (values 0 and 1) is registered on the command item itself. The
            // index it returns is given to RelayLoadCommandValue, which is then added as the
            // command's value.
            var cs = new CommandItem(1092, 3104, true);
            var cm = new CVariantsList();
            cm.AddItem(8106, 0);
            cm.AddItem(8105, 1);
            var v2 = new RelayLoadCommandValue(3134, cs.AddEditor(cm));
            cs.AddValue(v2);
            Meter.AddItem(cs, -1);

            //групп реле 
            idGroupRele = Meter.AddTreeItem(23233, true, -1, SectionType.COMMAND);
            // Four direct relay commands, one for each relay index 0 to 3, each with its own ID
            // and caption.
            Meter.AddItem(CommandItemRelayDirect.CreateItem(1101, 23290, 0, true), idGroupRele);
            Meter.AddItem(CommandItemRelayDirect.CreateItem(1102, 23291, 1, true), idGroupRele);
            Meter.AddItem(CommandItemRelayDirect.CreateItem(1103, 23292, 2, true), idGroupRele);
            Meter.AddItem(CommandItemRelayDirect.CreateItem(1104, 23293, 3, true), idGroupRele);

            //сброс диаграмы и часов Спсдс-1
            var cs1 = new CommandItem(1090, 20041, true);
            // A check list rather than a single-choice list. Both of its options carry the value
            // 1, and its editor index feeds CntResetCommandValue1_9.
            var cm1 = new CCheckVariantsList();
            cm1.AddItem(20043, 1);
            cm1.AddItem(20039, 1);
            var v21 = new CntResetCommandValue1_9(20042, cs1.AddEditor(cm1));
            cs1.AddValue(v21);
            Meter.AddItem(cs1, -1);

            //запись конфигурации профиля Ф3
            Meter.AddItem(PushCommandItemEgypt.CreateItem(1093, 20153, true), -1);
            //очистка журналов
            Meter.AddItem(CClearLogsCommandItem.CreateItem(95, 20850, true), -1);
            //очистка мониторинга регистров
            Meter.AddItem(ClearRegisterMonitorCommandItem.CreateItem(96, 23304, true), -1);

            //останов накопления
            Meter.AddItem(FixStopCadrCommandItem.CreateItem(1001, 20921, true), -1);

        }

        public virtual void CreateDataSection()
        {
            // One factory object per data family; cret and dq1 each build several items below.
            var cret = new SpodesDataArchiv1_9();
            var dq1 = new SpodesDataQual1_9();
            var cc = new DataPrfSpds2();
            var itm = new ReadDataCurrent1_9();

            // The IDs of these four DATA nodes are not stored. The items below pass literal
            // parents 0 to 3, so they land under these nodes only if AddTreeItem numbers DATA
            // nodes from 0 in creation order.
            Meter.AddTreeItem(1310, true, -1, SectionType.DATA);
            Meter.AddTreeItem(1311, true, -1, SectionType.DATA);
            Meter.AddTreeItem(1312, true, -1, SectionType.DATA);
            Meter.AddTreeItem(1313, true, -1, SectionType.DATA);
            // Parent 0 gathers readings and tariff archives, 1 the profile, 2 quality data, and 3
            // the last profile and power values.
            Meter.AddItem(itm.CreateItem(409, 8709, true), 0); //показания на конец месяца
            Meter.AddItem(dq1.CreateItemEgypt(410, 8708, true), 2); //качество на конец месяца
            Meter.AddItem(cret.CreateItemMonthByTarifs(414, 8720, true), 0);
            Meter.AddItem(cret.CreateItemDayByTarifs(412, 8722, true), 0);
            Meter.AddItem(cc.CreateItemPrf(421, 7910, true), 1);
            Meter.AddItem(cret.CreateItemPrfLast(422, 10680, true), 3);
            Meter.AddItem(cret.CreateItemMidPowep(423, 10683, true), 3);
            Meter.AddItem(cret.CreateItemMaxPowep(424, 10684, true), 3);
            Meter.AddItem(cret.CreateItemMax(418, 1306, true), 0);
            Meter.AddItem(cret.CreateItemMonthOther(426, 20700, true), 0);
            Meter.AddItem(dq1.CreateItemStrangeEgypt(419, 20740, true), 2);
        }

        /// <summary>
        /// Adds nothing, so this meter has no function section items.
        /// </summary>
        public virtual void CreateFuncSection()
        {
        }
        public virtual void CreateTimeSection()
        {
            // Time is handled by assigning a TimeSPODES object rather than by adding tree items.
            Meter.Time = new TimeSPODES();
        }

        public virtual void CreateJournalSection()
        {
            // Every journal is added at top level. Each comes from a static factory in Module1,
            // JournalQual or JournalsQualityNewGost, called with two numeric IDs and the visible
            // flag true.
            Meter.AddItem(Module1.CreateVoltageJournal(2020, 10000, true), -1);
            Meter.AddItem(Module1.CreateSpodesJournal1(2021, 10001, true), -1);
            Meter.AddItem(Module1.CreateSpodesJournal2(2014, 10002, true), -1);
            Meter.AddItem(Module1.CreateSpodesJournal4(2008, 10004, true), -1);
            Meter.AddItem(Module1.CreateSpodesJournal7(2025, 20947, true), -1);
            Meter.AddItem(Module1.CreateWriteJournal(2011, 20934, true), -1);
            Meter.AddItem(Module1.CreateCommEventsJournal5(2015, 10005, true), -1);
            Meter.AddItem(Module1.CreateCommEventsJournal6(2016, 10006, true), -1);
            Meter.AddItem(JournalQual.CreateJournal_1_9(2002, 20919, true), -1);
            Meter.AddItem(Module1.CreateSpodesJournal8(2023, 20945, true), -1);
            Meter.AddItem(Module1.CreateInOutEventsJournal(2026, 10010, true), -1);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalDiffU_308(2003, 20000, true), -1);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalUpU(2004, 20001, true), -1);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakU(2005, 20002, true), -1);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakCounts(2006, 20037, true), -1);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakTimes(2007, 20036, true), -1);
            Meter.AddItem(Module1.CreateTanLimitJournal(2022, 20946, true), -1);
            Meter.AddItem(Module1.CreateTimeCorrectionJournal(2010, 20189, true), -1);
            Meter.AddItem(Module1.CreateBeginYearJournal(2019, 20191, true), -1);
        }
        #endregion
    }

    
}
