/*
 * Describes one meter model to the Zaltetra framework by filling the ZALTETRA_Meter behind Meter
 * with info entries, state, config, command, data, function, time and journal items. Items are
 * attached either to a tree node whose handle an AddTreeItem call has just returned, or to -1 in
 * place of such a handle. CreateFuncSection builds function nodes that refer back to state,
 * command and config items by the first number given to their factories, so those numbers have to
 * stay in step across the methods. CreateTimeSection adds no item; it replaces Meter.Time.
 */
using System;

namespace dlms_vers_v3
{
    class Ce308Spds1_9 : Zaltetra.IMeter
    {

        /// <summary>
        /// Every instance starts with its own empty ZALTETRA_Meter, which the Meter setter can replace.
        /// </summary>
        Zaltetra.ZALTETRA_Meter _meter = new Zaltetra.ZALTETRA_Meter();

        /// <summary>
        /// Every Create method reaches the meter through this property on each call, so a meter
        /// assigned here before they run is the one they fill, and anything added after a
        /// replacement lands in the new instance only.
        /// </summary>
        public Zaltetra.ZALTETRA_Meter Meter {
            get
            {
                return _meter;
            }
            set
            {
                _meter = value;
            }
        }

        /// <summary>
        /// Registers twenty info entries from an ID, an address string, a third number and an
        /// InfoDateType; entry 9000 uses the three-argument constructor with no type. The MDT_NAME
        /// and SPACE_LINE entries pass an empty address string, and the third number is 3 only for
        /// the 1.0.0.6.x addresses.
        /// </summary>
        public void CreateInfoSection()
        {
            Meter.Info.AddInfoItem(new InfoSpodes(20851, "0.0.42.0.0.255", 1, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(9000, "0,0,96,1,0,255", 1));
            Meter.Info.AddInfoItem(new InfoSpodes(9001, "0.0.96.1.1.255", 1, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(9003, "0.0.96.1.3.255", 1, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(9002, "0.0.96.1.2.255", 1, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(9017, "", 1, InfoDateType.MDT_NAME));
            Meter.Info.AddInfoItem(new InfoSpodes(20183, "0.0.96.1.128.255", 1, InfoDateType.MDT_SOFT));
            Meter.Info.AddInfoItem(new InfoSpodes(4006, "2.0", 1, InfoDateType.MDT_HARD));
            Meter.Info.AddInfoItem(new InfoSpodes(9018, "", 1, InfoDateType.SPACE_LINE));
            Meter.Info.AddInfoItem(new InfoSpodes(9006, "1.0.0.4.2.255", 1, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(9007, "1.0.0.4.3.255", 1, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(9009, "1.0.0.6.0.255", 3, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(9011, "1.0.0.6.2.255", 3, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(9010, "1.0.0.6.1.255", 3, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(9012, "1.0.0.6.3.255", 3, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(9013, "1.0.0.6.4.255", 3, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(9014, "1.0.0.3.3.255", 1, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(9015, "1.0.0.3.4.255", 1, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(9004, "0.0.96.1.4.255", 1, InfoDateType.MDT_RELEASE));
            Meter.Info.AddInfoItem(new InfoSpodes(9008, "0.0.96.1.10.255", 1, InfoDateType.CHAR));
        }

        /// <summary>
        /// Builds the state tree: a general item and several standalone items at -1, plus two
        /// nodes, one for relays and one grouping quality, load and PKE items.
        /// </summary>
        public void CreateStateSection()
        {
            Zaltetra.State.StateItem generalState = StateGeneral1_9.GetItem(0);
            Meter.AddItem(generalState, -1);
            
            // The returned handle is the parent for the next five items: the common relay state
            // and four StateItemReleyEgypt items that differ only in index 0 to 3 and IDs 9809 to
            // 9812. CreateFuncSection links those IDs to its four per-relay nodes.
            int relayNode = Meter.AddTreeItem(20965, true, -1, Zaltetra.SectionType.STATE);
            Meter.AddItem(StateItemSpodesRele1_9.GetItem(9802, 20917, true), relayNode);
            Meter.AddItem(StateItemReleyEgypt.GetItem(9809, 20961,0, true), relayNode);
            Meter.AddItem(StateItemReleyEgypt.GetItem(9810, 20962,1, true), relayNode);
            Meter.AddItem(StateItemReleyEgypt.GetItem(9811, 20963,2, true), relayNode);
            Meter.AddItem(StateItemReleyEgypt.GetItem(9812, 20964,3, true), relayNode);

            int qualityNode = Meter.AddTreeItem(20991, true, -1, Zaltetra.SectionType.STATE);
            Meter.AddItem(StateItemQual_1_9.GetItem308(9804, true), qualityNode);
            Meter.AddItem(StateItemLoad_1_9.GetItem(9805,20710, true), qualityNode);

            Meter.AddItem(ConfigDatesStateItem.GetItem(9808, 9050, true), -1);   
            Meter.AddItem(StateOpenCover_V10.GetItem(9806, 9070, true), -1);
            // Goes under the quality node, not at -1 like the items around it; the parent argument
            // decides placement, not the position in this list.
            Meter.AddItem(StatePke.GetItem(9807, 20040, true), qualityNode);
            // ID 9803 is the state member of the push group that CreateFuncSection builds.
            Meter.AddItem(PushStateItem.GetItem(9803, 20152, true), -1);  
            Meter.AddItem(StateItemPhaseCtrl.GetItem(9814, 24168, true), -1);

            Meter.AddItem(StateItemVect.GetItemSpds2(10001, true), -1);
            Meter.AddItem(CurrentStateItemSpds.GetItemSpds(10000, true), -1);    
        }

        /// <summary>
        /// Builds the configuration tree: a counter node, a date/time/tariff node with nested
        /// tariff schedules, a relay node, a communication node and an LCD node, with further items
        /// at -1 between and after them. IDs 44, 103, 114, 133 to 136 and 144 given here are looked
        /// up again in CreateFuncSection, so they must not change on one side only.
        /// </summary>
        public void CreateConfigSection()
        {
             // Конфигурация счетчика -->
            int aa = Meter.AddTreeItem(115, 20930, true, -1, Zaltetra.SectionType.CONFIG);
            //  КЛАСС ТС
            Meter.AddItem(new CItem_x07_TimeSwitch(0), aa, true);
            //  Часовой пояс
            Meter.AddItem(new CTimeZone(148, 23900, true), aa);
            //  Открытие накоплении по входу
            Meter.AddItem(new CAccountingItem2(109, 10730, true, false), -1, true);
            //  Профиль нагрузки
            Meter.AddItem(new CItem_x07_PrfSettings(126, 4364, true), -1);

            // [ Дата/Время/Тариф
            int c2 =Meter.AddTreeItem(1, 920, true, -1, Zaltetra.SectionType.CONFIG);
            //        Суточные снимки
            Meter.AddItem(new CItem_x07_BilingDate(110), c2, true);
               // Тариф
                int t1 = Meter.AddTreeItem(24187, true, c2, Zaltetra.SectionType.CONFIG); 
                Meter.AddItem(new ConfigItemTarifOther(158, 3501, true), t1);
                    
                // The tariff node t1 holds two schedule nodes with the same item kinds. The second
                // constructor argument, 0 under xxx and 1 under ccc, separates the two sets, and
                // only ccc also holds the tariff activation item.
                int xxx = Meter.AddTreeItem(887, true, t1, Zaltetra.SectionType.CONFIG);
                int ccc = Meter.AddTreeItem(888, true, t1, Zaltetra.SectionType.CONFIG);
                Meter.AddItem(new dlms_vers_v1.CGrfItem(95,0), xxx);
                Meter.AddItem(new dlms_vers_v1.CSesonsItem(96, 0, true), xxx);
                Meter.AddItem(new dlms_vers_v1.CActivateTarifItem(94, true), ccc, true);
                Meter.AddItem(new dlms_vers_v1.CGrfItem(98, 1), ccc);
                Meter.AddItem(new dlms_vers_v1.CSesonsItem(99, 1, true), ccc);
                // тариф 
                Meter.AddItem(new CExdaysItemSPODES(97), t1);
            //   Параметры отображения расширенном режиме ЖКИ
            Meter.AddItem(new CItem_x07_HoursBig(111), c2, true);
            //   Параметры отображения в краткие окна ЖКИ
            Meter.AddItem(new CItem_x07_HoursMorningEvning(112), c2, true);
            //   Лимитная мощность
            Meter.AddItem(new CLimUItem_V10(44, 10655, true), -1);
            // реле
            int c4 = Meter.AddTreeItem(23390, true, -1, Zaltetra.SectionType.CONFIG);
            // Relay node c4 gets a general relay item, then a group of four relay items selected
            // by RI_1 to RI_4, then the RI_EXTERNAL relay and the relay-event item attached to c4
            // itself rather than to the group.
            Meter.AddItem(CReleyGeneral.CreateItem(146,3500, true), c4);
            int relayGroup = Meter.AddTreeItem(20924, true, c4, Zaltetra.SectionType.CONFIG);
            Meter.AddItem(new CItem_x07_Relay(133, 23220, true, RELAY_INDEXES.RI_1), relayGroup);
            Meter.AddItem(new CItem_x07_Relay(134, 23221, true, RELAY_INDEXES.RI_2), relayGroup);
            Meter.AddItem(new CItem_x07_Relay(135, 23222, true, RELAY_INDEXES.RI_3), relayGroup);
            Meter.AddItem(new CItem_x07_Relay(136, 23223, true, RELAY_INDEXES.RI_4), relayGroup);
            // CreateFuncSection reuses this item's 114 and 23224 for its external-relay node.
            Meter.AddItem(new CItem_x07_Relay(114, 23224, true, RELAY_INDEXES.RI_EXTERNAL), c4);
            Meter.AddItem(ConfigItemReleyEvent.CreateItem(144, 23226, true, false), c4);
            // первый энергетический порог прогр потреб
            Meter.AddItem(new CPkeItem1_9(30, true), -1);


            //  Канал связи
            int c1= Meter.AddTreeItem(4100, true, -1, Zaltetra.SectionType.CONFIG);
                // Four communication channel items from one factory, differing only in index 0 to
                // 3 and in their IDs, 140 to 143 with 4110 to 4113.
                Meter.AddItem(CCommItemEgypt.CreateItem( 140,4110,0 , true), c1);
                Meter.AddItem(CCommItemEgypt.CreateItem( 141,4111,1 , true), c1);
                Meter.AddItem(CCommItemEgypt.CreateItem( 142,4112,2 , true), c1);
                Meter.AddItem(CCommItemEgypt.CreateItem( 143,4113,3 , true), c1);

                //пароль BLE
                Meter.AddItem(new CItem_x07_BlePsw(119, 20937, true), c1);
                // пароль и  ключи доступа
                Meter.AddItem(new СAccessItemPsw(130, 23156, true), c1);
                Meter.AddItem(new СAccessItemKeys(131, 23157, true), c1);
            
                Meter.AddItem(new CItem_x07_Dstp(128, 23155, true), c1);
                Meter.AddItem(CEnergyOutSettings.CreateItem(154, 24125, true), c1);
            //  Настройка ЖКИ
            int c3 = Meter.AddTreeItem(22597, true, -1, Zaltetra.SectionType.CONFIG);
            Meter.AddItem(new CLcdGenItem_V10(124, 5720, true), c3);
            Meter.AddItem(new ConfigItemLcdBat_V10(123, 24114, true), c3);
            // The LCD node c3 has two subnodes receiving parallel auto and manual items. Both
            // pairs pass 23967 and 23968 as their second argument, while their first arguments
            // differ, 156 and 157 here versus 152 and 153 below.
            int somelcdconfig = Meter.AddTreeItem(24120, true, c3, Zaltetra.SectionType.CONFIG);
            
            Meter.AddItem(new ConfigItemLcdAuto(156, 23967, true), somelcdconfig);
            Meter.AddItem(new ConfigItemLcdGroupHand(157,23968, true), somelcdconfig);

            int someLcdConfigSpds = Meter.AddTreeItem(24121, true, c3, Zaltetra.SectionType.CONFIG);
            Meter.AddItem(CItemLcdSpds.CreateItemAuto(152,23967, true), someLcdConfigSpds);
            Meter.AddItem(CItemLcdSpds.CreateItemHand(153,23968, true), someLcdConfigSpds);
            // ]
            // Пуши
            Meter.AddItem(new CPushItemSpds2(103, 20349, true), -1);
            // Фиксированный кадр
            Meter.AddItem(new CFixStopCadr(107, 20599, true), -1);

            // The remaining config items sit at -1 after all nodes have been filled.
            Meter.AddItem(new CSelfLogSettings(147, 23453, true), -1);
            Meter.AddItem(CItemTmprCtrl.CreateItem(155, 24129, true), -1);      
            Meter.AddItem(new СUserPointItem(127, 10690, true), -1);
        }

        /// <summary>
        /// Builds the command tree: a relay command root holding a relay-control node, an
        /// arbitrator-reset node and the display-reset item, then standalone commands and two more
        /// nodes. CreateFuncSection refers to IDs 96, 1092, 1093 and 1101 to 1109 defined here.
        /// </summary>
        public void CreateCommandSection()
        {
            // реле команды
            int relayRoot = Meter.AddTreeItem(151, 23390, true, -1, Zaltetra.SectionType.COMMAND);
            // реле 
            int b2 = Meter.AddTreeItem(138, 3134, true, relayRoot, Zaltetra.SectionType.COMMAND);
            // b2 holds the load command plus four direct relay commands selected by index 0 to 3,
            // with IDs 1101 to 1104.
            Meter.AddItem(CommandItemRelayLoadCommand.CreateItem(1092, 3139, true), b2);
            Meter.AddItem(CommandItemRelayDirect.CreateItem(1101, 23290, 0, true), b2);
            Meter.AddItem(CommandItemRelayDirect.CreateItem(1102, 23291, 1, true), b2);
            Meter.AddItem(CommandItemRelayDirect.CreateItem(1103, 23292, 2, true), b2);
            Meter.AddItem(CommandItemRelayDirect.CreateItem(1104, 23293, 3, true), b2);


            int rarb = Meter.AddTreeItem(23408, true, relayRoot, Zaltetra.SectionType.COMMAND);
            // Each reset item receives a ResetArbitratorType value cast to UInt16 for the
            // factory's parameter. IDs 1105 to 1109 cover Ext, R1, R2, R3 and All, with All first
            // in the list but numbered last.
            Meter.AddItem(ResetArbitratorCommandItem.CreateItem(1109, 23409, (UInt16)Zaltetra.Command.ResetArbitratorType.All, true), rarb);
            Meter.AddItem(ResetArbitratorCommandItem.CreateItem(1105, 23410, (UInt16)Zaltetra.Command.ResetArbitratorType.Ext, true), rarb);
            Meter.AddItem(ResetArbitratorCommandItem.CreateItem(1106, 23411, (UInt16)Zaltetra.Command.ResetArbitratorType.R1, true), rarb);
            Meter.AddItem(ResetArbitratorCommandItem.CreateItem(1107, 23412, (UInt16)Zaltetra.Command.ResetArbitratorType.R2, true), rarb);
            Meter.AddItem(ResetArbitratorCommandItem.CreateItem(1108, 23413, (UInt16)Zaltetra.Command.ResetArbitratorType.R3, true), rarb);

            
            // Сброс индикации
            Meter.AddItem(ClearRegisterMonitorCommandItem.CreateItem(96, 23304, true), relayRoot);
            // обнуление
            Meter.AddItem(CommandItemCounterReset.CreateItem(1090, 20041, true), -1);

            // ID 1093 is the command member of the push group in CreateFuncSection.
            Meter.AddItem(PushCommandItem.CreateItem(1093, 20153, true), -1);
            // очистка журналов
            Meter.AddItem(CClearLogsCommandItem.CreateItem(95, 20850, false), -1);

            Meter.AddItem(FixStopCadrCommandItem.CreateItem(1001, 20921, true), -1);
                // очистка аварии
                int el=  Meter.AddTreeItem(1112, 24166, true, -1, Zaltetra.SectionType.COMMAND);   
                // Both items go under the node el returned by the five-argument AddTreeItem just
                // above.
                Meter.AddItem(CommandItemElPlFIx.CreateItem(1113, 24159, true), el);   
                Meter.AddItem(CommandItemLongElPlFIx.CreateItem(1114, 24150, true), el);
            Meter.AddItem(CommandItemClearMagn.CreateItem(1111, 24142, true), -1);
            // стирание тарифных регистров
            Meter.AddItem(CommandItemLcdTarifClear.CreateItem(1115, 24179, true), -1);

            // clearPr groups commands 1117 and 1118 under a node created with the five-argument
            // AddTreeItem.
            int clearPr = Meter.AddTreeItem(1116, 24194, true, -1, Zaltetra.SectionType.COMMAND);
            Meter.AddItem(CommandItemMeterClearClose.CreateItem(1117, 24195, true), clearPr);
            Meter.AddItem(CommandItemMeterClearStart.CreateItem(1118, 24196, true), clearPr);
            
        }

        /// <summary>
        /// Creates four factory objects, then four DATA nodes, then data items each placed under
        /// one of those nodes. The parents below are the literals 0 to 3, not the discarded results
        /// of these AddTreeItem calls. Adding, removing or reordering the calls therefore means
        /// checking those literals against how AddTreeItem numbers its nodes.
        /// </summary>
        public void CreateDataSection()
        {
            // item is used only for the first two data items; the rest go straight into AddItem.
            Zaltetra.Data.DataItem item;

            SpodesDataQual1_9 qual = new SpodesDataQual1_9();
            
            ReadDataCurrent1_9 current = new ReadDataCurrent1_9();
            SpodesDataArchiv1_9 archive = new SpodesDataArchiv1_9();
            // The profile item comes from DataPrfSpds2, while the last-profile and power items
            // come from the archive factory.
            DataPrfSpds2 prf = new DataPrfSpds2();

            Meter.AddTreeItem(1310, true, -1, Zaltetra.SectionType.DATA);
            Meter.AddTreeItem(1311, true, -1, Zaltetra.SectionType.DATA);
            Meter.AddTreeItem(1312, true, -1, Zaltetra.SectionType.DATA);
            Meter.AddTreeItem(1313, true, -1, Zaltetra.SectionType.DATA);
            item = qual.CreateItem(410, 8708, true);
            Meter.AddItem(item, 2);
            item = current.CreateItem(409, 8709, true);
            Meter.AddItem(item, 0);
            Meter.AddItem(archive.CreateItemMonthByTarifs(414, 8719, true), 0);
            Meter.AddItem(archive.CreateItemDayByTarifs(412, 8721, true), 0);
            Meter.AddItem(prf.CreateItemPrf(421, 7910, true), 1);
            Meter.AddItem(archive.CreateItemPrfLast(422,10680, true), 3);
            Meter.AddItem(archive.CreateItemMidPowep(423, 10683, true), 3);
            Meter.AddItem(archive.CreateItemMaxPowep(424, 10684, true), 3);
            
            
            Meter.AddItem(archive.CreateItemMax(418, 1306, true), 0);

            
            Meter.AddItem(archive.CreateItemMonthOther(426, 20700, true), 0);
            Meter.AddItem(qual.CreateItemStrangeEgypt(419, 20740, true), 2);
            // The fixed-frame data item goes to -1 instead of one of the four DATA nodes.
            Meter.AddItem(qual.CreateItemFixCadr(433, 20599, true), -1);
        }

        /// <summary>
        /// Builds the function tree from nodes made by AddFUncSectTreeItem, linking into them items
        /// defined elsewhere, each named by its section type and ID. The relay root v0 holds an
        /// external-relay node o1 and a group v5 with one node per relay. Each relay node gathers a
        /// state item, a direct or load command, a config item and an arbitrator-reset command. A
        /// separate pushes node joins the push config, state and command.
        /// </summary>
        public void CreateFuncSection()
        {
            int v0 = Meter.AddFUncSectTreeItem(138, 23390, true, -1, Zaltetra.SectionType.FUNCTION);
            int v3, v2, v1, v4,v5;
            // o1 reuses 114 and 23224, the pair given to the RI_EXTERNAL relay config item. It
            // links state 9802, load command 1092, config 114 and the reset-all command 1109.
            int o1 = Meter.AddFUncSectTreeItem(114, 23224, true, v0, Zaltetra.SectionType.FUNCTION);
            Meter.AddFuncItem(Zaltetra.SectionType.STATE, 9802, o1);
            Meter.AddFuncItem(Zaltetra.SectionType.COMMAND, 1092, o1);
            Meter.AddFuncItem(Zaltetra.SectionType.CONFIG, 114, o1);
            Meter.AddFuncItem(Zaltetra.SectionType.COMMAND, 1109, o1);

            v5 = Meter.AddFUncSectTreeItem(145, 20924, true, v0, Zaltetra.SectionType.FUNCTION);
            // v4, v3, v2 and v1 repeat config IDs 133 to 136 with texts 23220 to 23223. For
            // example, v4 links state 9809 (index 0), direct command 1101 (index 0), config 133
            // (RI_1) and reset command 1105.
            v4 = Meter.AddFUncSectTreeItem(133, 23220, true, v5, Zaltetra.SectionType.FUNCTION);
            Meter.AddFuncItem(Zaltetra.SectionType.STATE, 9809, v4);
            Meter.AddFuncItem(Zaltetra.SectionType.COMMAND, 1101, v4);
            Meter.AddFuncItem(Zaltetra.SectionType.CONFIG, 133, v4);
            Meter.AddFuncItem(Zaltetra.SectionType.COMMAND, 1105, v4);

            v3 = Meter.AddFUncSectTreeItem(134, 23221, true, v5, Zaltetra.SectionType.FUNCTION);
            Meter.AddFuncItem(Zaltetra.SectionType.STATE, 9810, v3);
            Meter.AddFuncItem(Zaltetra.SectionType.COMMAND, 1102, v3);
            Meter.AddFuncItem(Zaltetra.SectionType.CONFIG, 134, v3);
            Meter.AddFuncItem(Zaltetra.SectionType.COMMAND, 1106, v3);

            v2 = Meter.AddFUncSectTreeItem(135, 23222, true, v5, Zaltetra.SectionType.FUNCTION);
            Meter.AddFuncItem(Zaltetra.SectionType.STATE, 9811, v2);
            Meter.AddFuncItem(Zaltetra.SectionType.COMMAND, 1103, v2);
            Meter.AddFuncItem(Zaltetra.SectionType.CONFIG, 135, v2);
            Meter.AddFuncItem(Zaltetra.SectionType.COMMAND, 1107, v2);

            v1 = Meter.AddFUncSectTreeItem(136, 23223, true, v5, Zaltetra.SectionType.FUNCTION);
            Meter.AddFuncItem(Zaltetra.SectionType.STATE, 9812, v1);
            Meter.AddFuncItem(Zaltetra.SectionType.COMMAND, 1104, v1);
            Meter.AddFuncItem(Zaltetra.SectionType.CONFIG, 136, v1);
            Meter.AddFuncItem(Zaltetra.SectionType.COMMAND, 1108, v1);

            // Relay-event config 144, limit config 44 and display-reset command 96 attach to the
            // root v0 itself.
            Meter.AddFuncItem(Zaltetra.SectionType.CONFIG, 144, v0);
            Meter.AddFuncItem(Zaltetra.SectionType.CONFIG, 44, v0);
            Meter.AddFuncItem(Zaltetra.SectionType.COMMAND, 96, v0);

            // Links CPushItemSpds2 (103), PushStateItem (9803) and PushCommandItem (1093) under
            // one node.
            int pushes = Meter.AddFUncSectTreeItem(118, 20115, true, -1, Zaltetra.SectionType.FUNCTION);
            Meter.AddFuncItem(Zaltetra.SectionType.CONFIG, 103, pushes);
            Meter.AddFuncItem(Zaltetra.SectionType.STATE, 9803, pushes);
            Meter.AddFuncItem(Zaltetra.SectionType.COMMAND, 1093, pushes);

        }

        /// <summary>
        /// Each call swaps in a new TimeSPODES instance, dropping the previous one.
        /// </summary>
        public void CreateTimeSection()
        {
            Meter.Time = new TimeSPODES();
        }

        /// <summary>
        /// Adds 23 journals at -1, mostly from Module1 factories, with first arguments between 2002
        /// and 2041. The quality journal uses the CreateJournal_1_9 variant with an explicit second
        /// number.
        /// </summary>
        public void CreateJournalSection()
        {
            Meter.AddItem(Module1.CreateVoltageJournal(2020, 10000, true), -1);
            Meter.AddItem(Module1.CreateSpodesJournal1(2021, 10001, true), -1);
            Meter.AddItem(Module1.CreateSpodesJournal2(2014, 10002, true), -1);
            Meter.AddItem(Module1.CreateSpodesJournal4(2008, 10004, true), -1);
            Meter.AddItem(Module1.CreateSpodesJournal7(2025, 20947, true), -1);
            Meter.AddItem(Module1.CreateWriteJournal(2011, 20934, true), -1);
            Meter.AddItem(Module1.CreateCommEventsJournal5(2015, 10005, true), -1);
            Meter.AddItem(Module1.CreateCommEventsJournal6(2016, 10006, true), -1);
            Meter.AddItem(JournalQual.CreateJournal_1_9(2002,20919, true), -1);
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
            Meter.AddItem(Module1.CreateIndexedJournal17(2032, 20949, true), -1);
            Meter.AddItem(Module1.CreateIndexedJournal18(2040, 20957, true), -1);
            Meter.AddItem(Module1.CreateEventBitsJournal(2036, 23113, true), -1);
            Meter.AddItem(Module1.CreateCe308IndexedJournal19(2041, 24104, true), -1);
        }
    }
}
