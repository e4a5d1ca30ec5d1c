/*
 * Describes one meter model as a tree of sections on a ZALTETRA_Meter; nothing here talks to a
 * device. Each Create...Section method adds info entries, state, config, command, data and journal
 * items, a time handler, or function groups. Items are placed by parent index: AddTreeItem returns
 * the index of a new node, and -1 puts an item at the top level. The function section cross-links
 * items by the IDs the other sections gave them, and SupportMeters.InitMeter calls it last, once
 * per device.
 */
using System;
using Zaltetra;
using Zaltetra.Config;
using Zaltetra.State;
using dlms_vers_v1;
using dlms_vers_v2;
using dlms_vers_v3;

namespace dlms_vers_v3
{
    /// <summary>
    /// Meter model setup that fills one ZALTETRA_Meter with its info fields, states, settings, commands,
    /// data reads, function groups, time handler and journals.
    /// </summary>
    class Ce208Spds1_9 : IMeter
    {
        /// <summary>
        /// Created with the object, so every Create method has a target even if Meter is never set.
        /// </summary>
        ZALTETRA_Meter _meter = new ZALTETRA_Meter();

        /// <summary>
        /// Builds nothing. Sections appear only when the Create methods run, which
        /// SupportMeters.GetMeter does on the first request for this device ID.
        /// </summary>
        public Ce208Spds1_9()
        {
        }

        #region IMeter Members

        /// <summary>
        /// Virtual, and every Create method reaches the meter through this property rather than
        /// through _meter. An override or a set here therefore changes where all sections are
        /// built.
        /// </summary>
        public virtual ZALTETRA_Meter Meter
        {
            get { return _meter; }
            set { _meter = value; }
        }

        /// <summary>
        /// Adds to Meter.Info rather than to the section tree, so these entries take no parent
        /// index.
        /// </summary>
        public virtual void CreateInfoSection()
        {
            Meter.Info.AddInfoItem(new InfoSpodes(20851, "0.0.42.0.0.255", 1, InfoDateType.String));// адрес в сети

            Meter.Info.AddInfoItem(new InfoSpodes(9000, "0,0,96,1,0,255", 1, InfoDateType.SerialNumber));// серийный номер

            Meter.Info.AddInfoItem(new InfoSpodes(9001, "0.0.96.1.1.255", 1, InfoDateType.String));// Идентификатор счетчика

            Meter.Info.AddInfoItem(new InfoSpodes(9002, "0.0.96.1.2.255", 1, InfoDateType.String));// внешний идентификатор счетчика

            Meter.Info.AddInfoItem(new InfoSpodes(9003, "0.0.96.1.3.255", 1, InfoDateType.String));// имя прибора учета

            Meter.Info.AddInfoItem(new InfoSpodes(9004, "0.0.96.1.4.255", 1, InfoDateType.ProgramVersion));// версия ПО счетчика


            Meter.Info.AddInfoItem(new InfoSpodes(9017, "", 1, InfoDateType.datetime));// Текущее время прибора
            Meter.Info.AddInfoItem(new InfoSpodes(20183, "0.0.96.1.128.255", 1, InfoDateType.Manufacture_date));// дата производства счетчика

            Meter.Info.AddInfoItem(new InfoSpodes(4006, "2.0", 1, InfoDateType.EClassAndYear));// класс точности и год

            Meter.Info.AddInfoItem(new InfoSpodes(9018, "", 1, InfoDateType.Sost));// Cостояние

            Meter.Info.AddInfoItem(new InfoSpodes(9006, "1.0.0.4.2.255", 1, InfoDateType.String));// Профиль A(avg interval)
            Meter.Info.AddInfoItem(new InfoSpodes(9007, "1.0.0.4.3.255", 1, InfoDateType.String));// профиль B(avg interval)
            Meter.Info.AddInfoItem(new InfoSpodes(9008, "0.0.96.1.10.255", 1, InfoDateType.String));// версия ПО основной программы
            Meter.Info.AddInfoItem(new InfoSpodes(9009, "1.0.0.6.0.255", 3, InfoDateType.String));// - версия базы данных (А +)
            Meter.Info.AddInfoItem(new InfoSpodes(9011, "1.0.0.6.2.255", 3, InfoDateType.String));// - версия базы данных (А -)
            Meter.Info.AddInfoItem(new InfoSpodes(9010, "1.0.0.6.1.255", 3, InfoDateType.String));// - версия базы данных (R +)
            Meter.Info.AddInfoItem(new InfoSpodes(9012, "1.0.0.6.3.255", 3, InfoDateType.String));// - версия базы данных (R -)
            Meter.Info.AddInfoItem(new InfoSpodes(9013, "1.0.0.6.4.255", 3, InfoDateType.String));// - версия базы данных (общая)
            Meter.Info.AddInfoItem(new InfoSpodes(9014, "1.0.0.3.3.255", 1, InfoDateType.String));// Версия HHU (оптопорт)
            Meter.Info.AddInfoItem(new InfoSpodes(9015, "1.0.0.3.4.255", 1, InfoDateType.String));// Версия HHU (радиоблок)
        }

        /// <summary>
        /// State tree: a general item at the top level; a relay node with the common relay item and
        /// four indexed relay items (0–3); a node with quality, load and PKE items; then single
        /// top-level items. Parent indexes come from the AddTreeItem call just before each group.
        /// </summary>
        public virtual void CreateStateSection()
        {
            StateItem generalItem = StateGeneral1_9.GetItem(0);
            Meter.AddItem(generalItem, -1);

            int ReleyIdx;
            ReleyIdx = Meter.AddTreeItem(20965, true, -1, SectionType.STATE);
            // State 9802 is the common relay item, and 9809 to 9812 are the relay items with
            // indexes 0 to 3. CreateFuncSection groups these IDs with the matching relay commands
            // and settings.
            Meter.AddItem(StateItemSpodesRele1_9.GetItem(9802, 20917, true), ReleyIdx);
            Meter.AddItem(StateItemReleyEgypt.GetItem(9809, 20961, 0, true), ReleyIdx);
            Meter.AddItem(StateItemReleyEgypt.GetItem(9810, 20962, 1, true), ReleyIdx);
            Meter.AddItem(StateItemReleyEgypt.GetItem(9811, 20963, 2, true), ReleyIdx);
            Meter.AddItem(StateItemReleyEgypt.GetItem(9812, 20964, 3, true), ReleyIdx);

            int StateParentIdx;
            StateParentIdx = Meter.AddTreeItem(20991, true, -1, SectionType.STATE);
            Meter.AddItem(StateItemQual_1_9.GetItem208(9804, true), StateParentIdx);
            Meter.AddItem(StateItemLoad_1_9.GetItem(9805, 20710, true), StateParentIdx);
            Meter.AddItem(StatePke.GetItem(9807, 20040, true), StateParentIdx);

            Meter.AddItem(ConfigDatesStateItem.GetItem(9808, 9050, true), -1);
            Meter.AddItem(StateOpenCover_V10.GetItem(9806, 9070, true), -1);
            Meter.AddItem(PushStateItem.GetItem(9803, 20152, true), -1);



            Meter.AddItem(CurrentStateItemSpds.GetItemSpds(10000, true), -1);

        }

        public virtual void CreateConfigSection()
        {
            int LogParent = Meter.AddTreeItem(115, 20930, true, -1, SectionType.CONFIG);

            Meter.AddItem(new CItem_x07_TimeSwitch(0), LogParent, true);
            Meter.AddItem(new CTimeZone(148, 23900, true), LogParent);
            Meter.AddItem(new CAccountingItem2(109, 10730, true, false), -1);
            Meter.AddItem(new CItem_x07_PrfSettings(126, 4364, true), -1); //какие профили выводить в отчет

            // Billing settings get their own subtree. The tariff table nested inside it holds two
            // season nodes, and each nested parent is the index returned by the AddTreeItem call
            // that made it.
            int parentBilingSettings = Meter.AddTreeItem(1, 920, true, -1, SectionType.CONFIG);
            Meter.AddItem(new CItem_x07_BilingDate(110), parentBilingSettings, true);

            int parentTarifTable;
            parentTarifTable = Meter.AddTreeItem(24187, true, parentBilingSettings, SectionType.CONFIG);
            Meter.AddItem(new ConfigItemTarifOther(158, 3501, true), parentTarifTable);
            int parentSeasons = Meter.AddTreeItem(887, true, parentTarifTable, SectionType.CONFIG);
            int parentSeasonsActivated = Meter.AddTreeItem(888, true, parentTarifTable, SectionType.CONFIG);
            // The 0 and 1 given to CGrfItem and CSesonsItem match the node each pair sits under: 0
            // for the node captioned 887, and 1 for the one captioned 888, next to the activation
            // item.
            Meter.AddItem(new CGrfItem(95, 0), parentSeasons);
            Meter.AddItem(new CSesonsItem(96, 0, true), parentSeasons);
            Meter.AddItem(new CActivateTarifItem(94, true), parentSeasonsActivated, true);
            Meter.AddItem(new CGrfItem(98, 1), parentSeasonsActivated);
            Meter.AddItem(new CSesonsItem(99, 1, true), parentSeasonsActivated);

            Meter.AddItem(new CExdaysItemSPODES(97), parentTarifTable);



            Meter.AddItem(new CItem_x07_HoursBig(111), parentBilingSettings, true);
            Meter.AddItem(new CItem_x07_HoursMorningEvning(112), parentBilingSettings, true);

            Meter.AddItem(new CLimUItem_V10(44, 10655, true), -1);

            int parentLimKW = Meter.AddTreeItem(23390, true, -1, SectionType.CONFIG);
            // The common relay settings (114) and relay event settings (144) sit directly under
            // the power-limit node, and the four numbered relays (133–136) sit under a child node.
            // CreateFuncSection reuses these IDs.
            Meter.AddItem(CReleyGeneral.CreateItem(146, 3500, true), parentLimKW);

            int ParentRelayIdx;
            ParentRelayIdx = Meter.AddTreeItem(20924, true, parentLimKW, SectionType.CONFIG);
            Meter.AddItem(new CItem_x07_Relay(133, 23220, true, RELAY_INDEXES.Relay_1_Index), ParentRelayIdx);
            Meter.AddItem(new CItem_x07_Relay(134, 23221, true, RELAY_INDEXES.Relay_2_Index), ParentRelayIdx);
            Meter.AddItem(new CItem_x07_Relay(135, 23222, true, RELAY_INDEXES.Relay_3_Index), ParentRelayIdx);
            Meter.AddItem(new CItem_x07_Relay(136, 23223, true, RELAY_INDEXES.Relay_4_Index), ParentRelayIdx);

            Meter.AddItem(new CItem_x07_Relay(114, 23224, true, RELAY_INDEXES.Relay_Common_Index), parentLimKW);
            Meter.AddItem(ConfigItemReleyEvent.CreateItem(144, 23226, true, false), parentLimKW);

            Meter.AddItem(new CPkeItem1_9(30, true), -1);// контроль параметров качества напряжения

            int parentCommParams;
            parentCommParams = Meter.AddTreeItem(4100, true, -1, SectionType.CONFIG);
            // The third argument, 0 to 3, is what sets the four CCommItemEgypt entries apart
            // beyond their IDs and captions.
            Meter.AddItem(CCommItemEgypt.CreateItem(140, 4110, 0, true), parentCommParams);
            Meter.AddItem(CCommItemEgypt.CreateItem(141, 4111, 1, true), parentCommParams);
            Meter.AddItem(CCommItemEgypt.CreateItem(142, 4112, 2, true), parentCommParams);
            Meter.AddItem(CCommItemEgypt.CreateItem(143, 4113, 3, true), parentCommParams);


            Meter.AddItem(new CItem_x07_BlePsw(119, 20937, true), parentCommParams);
            Meter.AddItem(new СAccessItemPsw(130, 23156, true), parentCommParams);
            Meter.AddItem(new СAccessItemKeys(131, 23157, true), parentCommParams);

            Meter.AddItem(new CItem_x07_Dstp(128, 23155, true), parentCommParams);

            Meter.AddItem(CEnergyOutSettings.CreateItem(154, 24125, true), parentCommParams);

            int ParentLCDIdx;
            ParentLCDIdx = Meter.AddTreeItem(22597, true, -1, SectionType.CONFIG);
            Meter.AddItem(new CLcdGenItem_V10(124, 5720, true), ParentLCDIdx);

            Meter.AddItem(new ConfigItemLcdBat_V10(123, 24114, true), ParentLCDIdx);

            int parentIndication = Meter.AddTreeItem(24120, true, ParentLCDIdx, SectionType.CONFIG);
            Meter.AddItem(new ConfigItemLcdAuto(156, 23967, true), parentIndication);
            Meter.AddItem(new ConfigItemLcdGroupHand(157, 23968, true), parentIndication);

            // Both LCD subtrees reuse captions 23967 and 23968 for their Auto and Hand items. Only
            // IDs 156/157 and 152/153 tell them apart.
            int parentSpds2Indication = Meter.AddTreeItem(24121, true, ParentLCDIdx, SectionType.CONFIG);

            Meter.AddItem(CItemLcdSpds.CreateItemAuto(152, 23967, true), parentSpds2Indication);
            Meter.AddItem(CItemLcdSpds.CreateItemHand(153, 23968, true), parentSpds2Indication);

            Meter.AddItem(new CPushItemSpds2(103, 20349, true), -1);

            Meter.AddItem(new CFixStopCadr(107, 20599, true), -1);

            Meter.AddItem(new CSelfLogSettings(147, 23453, true), -1);

            // CItemTmprCtrl.CreateItem builds its own group and parameters. If that fails, the
            // item is disposed and the exception leaves this method, so the items after it are not
            // added.
            Meter.AddItem(CItemTmprCtrl.CreateItem(155, 24129, true), -1);

            Meter.AddItem(new СUserPointItem(127, 10690, true), -1);
        }
        /// <summary>
        /// Command tree: a power-limit node with relay commands, arbitrator resets and a monitor
        /// clear; single top-level commands; and two nodes, one for the alarm fix commands and one
        /// for the meter-clear pair.
        /// </summary>
        public virtual void CreateCommandSection()
        {
            int LimitsKWIdx = Meter.AddTreeItem(151, 23390, true, -1, SectionType.COMMAND);

            int ReleyIdx;
            ReleyIdx = Meter.AddTreeItem(138, 3134, true, LimitsKWIdx, SectionType.COMMAND);
            Meter.AddItem(CommandItemRelayLoadCommand.CreateItem(1092, 3139, true), ReleyIdx);
            Meter.AddItem(CommandItemRelayDirect.CreateItem(1101, 23290, 0, true), ReleyIdx);
            Meter.AddItem(CommandItemRelayDirect.CreateItem(1102, 23291, 1, true), ReleyIdx);
            Meter.AddItem(CommandItemRelayDirect.CreateItem(1103, 23292, 2, true), ReleyIdx);
            Meter.AddItem(CommandItemRelayDirect.CreateItem(1104, 23293, 3, true), ReleyIdx);

            int ArbitratorResetParent;
            ArbitratorResetParent = Meter.AddTreeItem(23408, true, LimitsKWIdx, SectionType.COMMAND);
            // The last argument of the reset commands runs from 0 to 4. 0 (ID 1109) is grouped
            // with the common relay in CreateFuncSection, and 1 to 4 (IDs 1105 to 1108) with
            // relays 1 to 4. For the same relay, this index is therefore one above that of
            // CommandItemRelayDirect.
            Meter.AddItem(ResetArbitratorCommandItem.CreateItem(1109, 23409, 0, true), ArbitratorResetParent);
            Meter.AddItem(ResetArbitratorCommandItem.CreateItem(1105, 23410, 1, true), ArbitratorResetParent);
            Meter.AddItem(ResetArbitratorCommandItem.CreateItem(1106, 23411, 2, true), ArbitratorResetParent);
            Meter.AddItem(ResetArbitratorCommandItem.CreateItem(1107, 23412, 3, true), ArbitratorResetParent);
            Meter.AddItem(ResetArbitratorCommandItem.CreateItem(1108, 23413, 4, true), ArbitratorResetParent);

            Meter.AddItem(ClearRegisterMonitorCommandItem.CreateItem(96, 23304, true), LimitsKWIdx);

            Meter.AddItem(CommandItemCounterReset.CreateItem(1090, 20041, true), -1);
            Meter.AddItem(PushCommandItem.CreateItem(1093, 20153, true), -1);
            Meter.AddItem(FixStopCadrCommandItem.CreateItem(1001, 20921, true), -1);

            int ElectAlarmParent;
            ElectAlarmParent = Meter.AddTreeItem(1112, 24166, true, -1, SectionType.COMMAND);
            Meter.AddItem(CommandItemElPlFIx.CreateItem(1113, 24159, true), ElectAlarmParent);
            Meter.AddItem(CommandItemLongElPlFIx.CreateItem(1114, 24150, true), ElectAlarmParent);
            Meter.AddItem(CommandItemClearMagn.CreateItem(1111, 24142, true), -1);
            Meter.AddItem(CommandItemLcdTarifClear.CreateItem(1115, 24179, true), -1);

            int ParentClear;
            ParentClear = Meter.AddTreeItem(1116, 24194, true, -1, SectionType.COMMAND);

            Meter.AddItem(CommandItemMeterClearClose.CreateItem(1117, 24195, true), ParentClear);
            Meter.AddItem(CommandItemMeterClearStart.CreateItem(1118, 24196, true), ParentClear);
        }
        public virtual void CreateDataSection()
        {
            SpodesDataQual1_9 DataQualiy = new SpodesDataQual1_9();
            SpodesDataArchiv1_9 DataArchiv = new SpodesDataArchiv1_9();
            ReadDataCurrent1_9 DataCurrent = new ReadDataCurrent1_9();
            DataPrfSpds2 DataPrf = new DataPrfSpds2();

            // The returned indexes are not stored. The AddItem calls below give the literals 0 to
            // 3 as parents, so these four calls and their order are what those numbers refer to.
            Meter.AddTreeItem(1310, true, -1, SectionType.DATA);
            Meter.AddTreeItem(1311, true, -1, SectionType.DATA);
            Meter.AddTreeItem(1312, true, -1, SectionType.DATA);
            Meter.AddTreeItem(1313, true, -1, SectionType.DATA);

            Meter.AddItem(DataCurrent.CreateItem(409, 8709, true), 0);
            Meter.AddItem(DataQualiy.CreateItem208(410, 8708, true), 2);
            Meter.AddItem(DataArchiv.CreateItemMonthByTarifs(413, 8719, true), 0);
            Meter.AddItem(DataArchiv.CreateItemDayByTarifs(411, 8721, true), 0);
            // Profile reads go under parent 1, quality reads under 2, and last-profile and power
            // reads under 3. Current and archive totals go under 0, and the fixed-frame item at -1
            // stays at the top level.
            Meter.AddItem(DataPrf.CreateItemPrf(421, 7910, true), 1);
            Meter.AddItem(DataArchiv.CreateItemPrfLast(422, 10680, true), 3);
            Meter.AddItem(DataArchiv.CreateItemMidPowep(423, 10683, true), 3);
            Meter.AddItem(DataArchiv.CreateItemMaxPowep(424, 10684, true), 3);
            Meter.AddItem(DataArchiv.CreateItemMax(418, 1306, true), 0);
            Meter.AddItem(DataArchiv.CreateItemMonthOther(426, 20700, true), 0);
            Meter.AddItem(DataQualiy.CreateItemStrange(419, 20740, true), 2);
            Meter.AddItem(DataQualiy.CreateItemFixCadr207(433, 20599, true), -1);
        }
        /// <summary>
        /// Function groups link items from the other sections by section type and ID without
        /// creating new items. Each relay group holds its state item, direct command, setting and
        /// arbitrator reset. SupportMeters.InitMeter calls this after the sections whose IDs it
        /// names.
        /// </summary>
        public virtual void CreateFuncSection()
        {
            int LimitsKWIdx = Meter.AddFUncSectTreeItem(138, 23390, true, -1, SectionType.FUNCTION);

            int RelayCommonIdx;
            RelayCommonIdx = Meter.AddFUncSectTreeItem(114, 23224, true, LimitsKWIdx, SectionType.FUNCTION);
            Meter.AddFuncItem(SectionType.STATE, 9802, RelayCommonIdx);
            Meter.AddFuncItem(SectionType.COMMAND, 1092, RelayCommonIdx);
            Meter.AddFuncItem(SectionType.CONFIG, 114, RelayCommonIdx);
            Meter.AddFuncItem(SectionType.COMMAND, 1109, RelayCommonIdx);

            int RelayEgyptIdx;
            RelayEgyptIdx = Meter.AddFUncSectTreeItem(145, 20924, true, LimitsKWIdx, SectionType.FUNCTION);

            int Rel1_Idx;
            Rel1_Idx = Meter.AddFUncSectTreeItem(133, 23220, true, RelayEgyptIdx, SectionType.FUNCTION);
            // Relay 1 group: state 9809 (relay index 0), direct command 1101 (index 0), setting
            // 133 (Relay_1_Index) and arbitrator reset 1105 (index 1).
            Meter.AddFuncItem(SectionType.STATE, 9809, Rel1_Idx);
            Meter.AddFuncItem(SectionType.COMMAND, 1101, Rel1_Idx);
            Meter.AddFuncItem(SectionType.CONFIG, 133, Rel1_Idx);
            Meter.AddFuncItem(SectionType.COMMAND, 1105, Rel1_Idx);

            int Rel2_Idx;
            Rel2_Idx = Meter.AddFUncSectTreeItem(134, 23221, true, RelayEgyptIdx, SectionType.FUNCTION);
            Meter.AddFuncItem(SectionType.STATE, 9810, Rel2_Idx);
            Meter.AddFuncItem(SectionType.COMMAND, 1102, Rel2_Idx);
            Meter.AddFuncItem(SectionType.CONFIG, 134, Rel2_Idx);
            Meter.AddFuncItem(SectionType.COMMAND, 1106, Rel2_Idx);

            int Rel3_Idx;
            Rel3_Idx = Meter.AddFUncSectTreeItem(135, 23222, true, RelayEgyptIdx, SectionType.FUNCTION);
            Meter.AddFuncItem(SectionType.STATE, 9811, Rel3_Idx);
            Meter.AddFuncItem(SectionType.COMMAND, 1103, Rel3_Idx);
            Meter.AddFuncItem(SectionType.CONFIG, 135, Rel3_Idx);
            Meter.AddFuncItem(SectionType.COMMAND, 1107, Rel3_Idx);
            int Rel4_Idx;
            Rel4_Idx = Meter.AddFUncSectTreeItem(136, 23223, true, RelayEgyptIdx, SectionType.FUNCTION);
            Meter.AddFuncItem(SectionType.STATE, 9812, Rel4_Idx);
            Meter.AddFuncItem(SectionType.COMMAND, 1104, Rel4_Idx);
            Meter.AddFuncItem(SectionType.CONFIG, 136, Rel4_Idx);
            Meter.AddFuncItem(SectionType.COMMAND, 1108, Rel4_Idx);
            // Relay event settings (144), limit settings (44) and the monitor clear command (96)
            // attach to the power-limit node itself, not to any relay.
            Meter.AddFuncItem(SectionType.CONFIG, 144, LimitsKWIdx);

            Meter.AddFuncItem(SectionType.CONFIG, 44, LimitsKWIdx);
            Meter.AddFuncItem(SectionType.COMMAND, 96, LimitsKWIdx);

            // The push group ties together the push settings (103), the push state (9803) and the
            // push command (1093).
            int InitFunctPush = Meter.AddFUncSectTreeItem(118, 20115, true, -1, SectionType.FUNCTION);
            Meter.AddFuncItem(SectionType.CONFIG, 103, InitFunctPush);
            Meter.AddFuncItem(SectionType.STATE, 9803, InitFunctPush);
            Meter.AddFuncItem(SectionType.COMMAND, 1093, InitFunctPush);

        }
        public virtual void CreateTimeSection()
        {
            // Replaces Meter.Time with a new TimeSPODES, so a second call swaps in another handler
            // object.
            Meter.Time = new TimeSPODES();
        }
        /// <summary>
        /// Every journal goes at the top level. Most come from Module1 factories, and the quality
        /// journals come from JournalQual and JournalsQualityNewGost.
        /// </summary>
        public virtual void CreateJournalSection()
        {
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
            Meter.AddItem(JournalsQualityNewGost.CreateJournalDiffU_208(2003, 20000, true), -1);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalUpU(2004, 20001, true), -1);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakU(2005, 20002, true), -1);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakCounts(2006, 20037, true), -1);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakTimes(2007, 20036, true), -1);
            Meter.AddItem(Module1.CreateTanLimitJournal(2022, 20946, true), -1);
            Meter.AddItem(Module1.CreateTimeCorrectionJournal(2010, 20189, true), -1);
            Meter.AddItem(Module1.CreateBeginYearJournal(2019, 20191, true), -1);
            Meter.AddItem(Module1.CreateIndexedJournal17(2032, 20949, true), -1);
            Meter.AddItem(Module1.CreateIndexedJournal18(2040, 20957, true), -1);

            Meter.AddItem(Module1.CreateEventBitsJournal(2036, 23113, true), -1);
            Meter.AddItem(Module1.CreateIndexedJournal19(2041, 24104, true), -1);
        }
        #endregion
    }
}
