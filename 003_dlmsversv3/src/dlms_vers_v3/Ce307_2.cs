/*
 * Builds the description of one meter model by filling a single ZALTETRA_Meter through the IMeter
 * section builders: info items, state, config, command, data, journal and function trees, plus a
 * time handler. Most sections first add tree nodes with AddTreeItem, then attach items under the
 * returned index. They pass -1 where a node or item sits at the top level. The function section
 * builds its own tree but fills it only with links, by section type and number, to state, command
 * and config items created by the other builders, so those numbers must stay in step. Every
 * builder writes through the Meter property, so it fills whichever object the property holds when
 * called.
 */
using dlms_vers;
using Zaltetra;
using dlms_vers_v1;
using dlms_vers_x07;
namespace dlms_vers_v3
{
    #region Ce307
    /// <summary>
    /// Describes one meter model to the configuration tool; each Create*Section call fills one
    /// section of the shared ZALTETRA_Meter.
    /// </summary>
    class Ce307_2 : IMeter
    {
        /// <summary>
        /// Created together with the instance, so the builders can run without the setter ever
        /// being called; every section is added to this one object.
        /// </summary>
        ZALTETRA_Meter _meter = new ZALTETRA_Meter();
        #region IMeter Members
        /// <summary>
        /// Replacing the object through the setter does not carry over items already added. Set it
        /// before the Create* calls if a different meter object is to be filled.
        /// </summary>
        public ZALTETRA_Meter Meter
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

        /// <summary>
        /// Each info item pairs a number with the object it reads. The serial number is read by two
        /// items (9000 and 2502) and the release date by three (9001, 9004, 9016), each through a
        /// different item class.
        /// </summary>
        public void CreateInfoSection()
        {
            Meter.Info.AddInfoItem(new Infox07_SerialNumber(9000, CeX07_Obises.CeX07.SERIAL_NUMBER));
            Meter.Info.AddInfoItem(new Infox07_FullSerialNumber(2502, CeX07_Obises.CeX07.SERIAL_NUMBER));
            Meter.Info.AddInfoItem(new Infox07_TextType(9001, CeX07_Obises.CeX07.RELEASE_DATE));
            Meter.Info.AddInfoItem(new InfoSpodes(9018, "", 1, InfoDateType.Type_Time));
            Meter.Info.AddInfoItem(new InfoSpodesx07(9002, CeX07_Obises.CeX07.METROLOGY_SOFTWARE_VERSION));
            Meter.Info.AddInfoItem(new Infox07_Date(9004, CeX07_Obises.CeX07.RELEASE_DATE));
            Meter.Info.AddInfoItem(new Infox07_DateNext(9016, CeX07_Obises.CeX07.RELEASE_DATE, 16));
            Meter.Info.AddInfoItem(new Infox07_Cssd(9017));
            Meter.Info.AddInfoItem(new Infox07_Hex(20183, CeX07_Obises.CeX07.CRC_NON_METROLOGICAL_PART));
            Meter.Info.AddInfoItem(new InfoSpodesx07(9006, CeX07_Obises.CeX07.CURRENT_TRANSFORMATION_RATIO));
            Meter.Info.AddInfoItem(new InfoSpodesx07(9007, CeX07_Obises.CeX07.VOLTAGE_TRANSFORMATION_RATIO));
            Meter.Info.AddInfoItem(new InfoSpodesx07(9012, CeX07_Obises.CeX07.MAXIMUM_CURRENT));
            Meter.Info.AddInfoItem(new InfoSpodesx07(9010, CeX07_Obises.CeX07.RATED_BASE_CURRENT));
            Meter.Info.AddInfoItem(new InfoSpodesx07(9009, CeX07_Obises.CeX07.RATED_VOLTAGE));
            Meter.Info.AddInfoItem(new InfoSpodesx07(9014, CeX07_Obises.CeX07.CONSTANT_FOR_ACTIVE_ENERGY));
            Meter.Info.AddInfoItem(new InfoSpodesx07(9015, CeX07_Obises.CeX07.CONSTANT_FOR_REACTIVE_ENERGY));
            
        }
        /// <summary>
        /// State items go partly at the top level and partly under two nodes created here with
        /// parent -1, whose returned indexes are passed to AddItem.
        /// </summary>
        public void CreateStateSection()
        {
            Meter.AddItem(CurrentStateItemSpds.GetItem207New(9801));
            Meter.AddItem(StateItemVect.GetItemSpds2(10001));
            Meter.AddItem(CurrentStateItemSpds.GetItemSpds(10000, false));
            Meter.AddItem(StateOpenCover.GetItem(9806, 23108));
            Meter.AddItem(ConfigDatesStateItem.GetItem(9808, 9050));
            int treeIdx1 = Meter.AddTreeItem(20965, true, -1, SectionType.STATE);
            // The relay node holds 9802 and three items built with indexes 0, 1 and 2.
            // CreateFuncSection refers to 9802, 9809, 9810 and 9811 by number, so renumbering them
            // here breaks those links.
            Meter.AddItem(StateItemSpodesRele1_9.GetItem(9802,20917), treeIdx1);
            Meter.AddItem(StateItemReleyEgypt.GetItem(9809, 20961, 0), treeIdx1);
            Meter.AddItem(StateItemReleyEgypt.GetItem(9810, 20962, 1), treeIdx1);
            Meter.AddItem(StateItemReleyEgypt.GetItem(9811, 20963, 2), treeIdx1);

            // Second state node, holding the load, quality and PKE state items.
            int treeIdx = Meter.AddTreeItem(20991, true, -1, SectionType.STATE);
            Meter.AddItem(StateItemLoad_1_9.GetItem(9805, 20710), treeIdx);
            Meter.AddItem(StateItemQual_1_9.GetItem308(9804),treeIdx);
            Meter.AddItem(StatePke.GetItem(9807, 20040), treeIdx);
            // Given no parent, so it sits at the top level. Its number 9803 is linked from the
            // push node in CreateFuncSection.
            Meter.AddItem(PushStateItem.GetItem(9803,20152));

        }
        /// <summary>
        /// Config items are spread over a time node, a tariff tree, a nested relay tree, a
        /// communication node and a display node, with the remaining items at the top level.
        /// </summary>
        public void CreateConfigSection()
        {
            const bool isWritable = true;
            // This AddTreeItem overload takes one more leading number than the four-argument form;
            // its return value parents the time switch and time zone items.
            int time = Meter.AddTreeItem(0x73, 20930, isWritable, -1, SectionType.CONFIG);
            Meter.AddItem(new CItem_x07_TimeSwitch(0), time, true);
            Meter.AddItem(new CTimeZone(0x94, 23900, true), time);
            // Passes -1 explicitly so the third argument can be supplied while the item stays at
            // the top level.
            Meter.AddItem(new СAccountingItem1_9(109, 10730, false, false), -1, true);
            Meter.AddItem(new CItem_x07_PrfSettings(126, 4364, true));

            // The tariff tree has a shared node with two child nodes, idxTariff1 and idxTariff2,
            // both created with idxTariff1and2 as parent.
            int idxTariff1and2 = Meter.AddTreeItem(1, 920, isWritable, -1, SectionType.CONFIG);
            Meter.AddItem(new CItem_x07_BilingDate(110), idxTariff1and2, true);
            int idxTariff1 = Meter.AddTreeItem(2, 887, isWritable, idxTariff1and2, SectionType.CONFIG);
            int idxTariff2 = Meter.AddTreeItem(3, 888, isWritable, idxTariff1and2, SectionType.CONFIG);
            // The 0 or 1 argument of the schedule and season items matches the node they go under:
            // 0 with idxTariff1, 1 with idxTariff2. Only idxTariff2 also gets the activation item
            // 94.
            Meter.AddItem(new CGrfItem(95, 0), idxTariff1, true);
            Meter.AddItem(new CSesonsItem(96, 0, true), idxTariff1, true);
            Meter.AddItem(new CActivateTarifItem(94, true), idxTariff2, true);
            Meter.AddItem(new CGrfItem(98, 1), idxTariff2, true);
            Meter.AddItem(new CSesonsItem(99, 1, true), idxTariff2, true);

            // These three items hang directly on the shared tariff node, beside its two child
            // nodes.
            Meter.AddItem(new CExdaysItemSPODES(97), idxTariff1and2, true);
            Meter.AddItem(new CItem_x07_HoursBig(111), idxTariff1and2, true);
            Meter.AddItem(new CItem_x07_HoursMorningEvning(112), idxTariff1and2, true); 
            Meter.AddItem(new CLimUItem_spds2(44, 10655, true));
            // idxEgiptRele is created as a child of idxSPodesRele. Config numbers 133, 134, 135,
            // 114 and 144 placed in this tree are linked by number from CreateFuncSection.
            int idxSPodesRele = Meter.AddTreeItem(23390, true, -1, SectionType.CONFIG);
            int idxEgiptRele = Meter.AddTreeItem(20924, true, idxSPodesRele, SectionType.CONFIG);
            Meter.AddItem(new CItem_x07_Relay(133, 3110, true, RELAY_INDEXES.Relay1), idxEgiptRele);
            Meter.AddItem(new CItem_x07_Relay(134, 3111, true, RELAY_INDEXES.Relay2),  idxEgiptRele);
            Meter.AddItem(new CItem_x07_Relay(135, 3112, true, RELAY_INDEXES.Relay3), idxEgiptRele);
            Meter.AddItem(new CItem_x07_Relay(114, 3113, true, RELAY_INDEXES.Spodes), idxSPodesRele);
            Meter.AddItem(ConfigItemReleyEvent.CreateItem(144, 23226, true), idxSPodesRele);
            // Given no parent, so it is added at the top level between the relay tree and the
            // communication node.
            Meter.AddItem(new CPkeItem1_9(0x1E, true));
            // The three communication items differ only in number, second argument and the index
            // 0, 1 or 2. The password, access and last items share the same node.
            int commSettingsEgypt = Meter.AddTreeItem(4100, true, -1, SectionType.CONFIG);
            Meter.AddItem(CCommItemEgypt.CreateItem(140, 4110, 0, true), commSettingsEgypt);
            Meter.AddItem(CCommItemEgypt.CreateItem(141, 4111, 1, true), commSettingsEgypt);
            Meter.AddItem(CCommItemEgypt.CreateItem(142, 4112, 2, true), commSettingsEgypt);
            Meter.AddItem(new CItem_x07_BlePsw(119, 20937, true), commSettingsEgypt);
            Meter.AddItem(new СAccessItemPsw(130, 23156, true), commSettingsEgypt);
            Meter.AddItem(new СAccessItemKeys(131, 23157, true), commSettingsEgypt);
            Meter.AddItem(new CItem_x07_Dstp(128, 23155, true), commSettingsEgypt);

            // The display node groups the two LCD items and the general LCD item.
            int lcd = Meter.AddTreeItem(22597, true, -1, SectionType.CONFIG);
            Meter.AddItem(new ConfigItem307Lcd(122, 22581, true), lcd);
            Meter.AddItem(new ConfigItem307LcdBat(123, 22527, true), lcd);
          
            Meter.AddItem(new CItem_x07_LcdGen(124, 5720, true), lcd);

            // The remaining config items have no parent and are added at the top level. Numbers 44
            // and 103 from this section are linked in CreateFuncSection.
            Meter.AddItem(new CFixStopCadr(0x6B, 20448, true));
            Meter.AddItem(new CPushItemSpds2(103, 20349, true));
            //Журнал авточтения ЖЭСП
            Meter.AddItem(new CSelfLogSettings(147, 23453, true));
            //Начисление баллов
            Meter.AddItem(new СUserPointItem(0x7F, 10690, true));
         

        }
        /// <summary>
        /// The relay command tree has two child nodes. One holds the load command 1092 and direct
        /// commands 1101 to 1103 for indexes 0 to 2. The other holds four reset commands for
        /// indexes 0 to 3, where index 0 is numbered 1109 and indexes 1 to 3 use 1105 to 1107.
        /// </summary>
        public void CreateCommandSection()
        {
            const int idx = 151;
            int idxRele = Meter.AddTreeItem(idx, 23390, true, -1, SectionType.COMMAND);
            int config_idx = Meter.AddTreeItem(138, 3134, true, idxRele, SectionType.COMMAND);
            Meter.AddItem(CommandItemRelayLoadCommand.CreateItem(1092, 3139), config_idx);
            Meter.AddItem(CommandItemRelayDirect.CreateItem(1101, 23290, 0), config_idx);
            Meter.AddItem(CommandItemRelayDirect.CreateItem(1102, 23291, 1), config_idx);
            Meter.AddItem(CommandItemRelayDirect.CreateItem(1103, 23292, 2), config_idx);
            int reset = Meter.AddTreeItem(23408, true, idxRele, SectionType.COMMAND);
            Meter.AddItem(ResetArbitratorCommandItem.CreateItem(1109, 23409, 0), reset);
            Meter.AddItem(ResetArbitratorCommandItem.CreateItem(1105,23410,1), reset);
            Meter.AddItem(ResetArbitratorCommandItem.CreateItem(1106, 23411, 2), reset);
            Meter.AddItem(ResetArbitratorCommandItem.CreateItem(1107, 23412,3), reset);
            // Placed directly under the relay node rather than under either child node.
            Meter.AddItem(ClearRegisterMonitorCommandItem.CreateItem(0x60, 23304), idxRele);
            // These four commands have no parent and sit at the top level. 1093 is linked from the
            // push node of CreateFuncSection.
            Meter.AddItem(CommandItemCounterReset.CreateItem(1090,20041));
            Meter.AddItem(PushCommandItem.CreateItemV1(1093, 20153));
            Meter.AddItem(FixStopCadrCommandItem.CreateItem(0x3E9, 20921));
            Meter.AddItem(CClearLogsCommandItem.CreateItem(95, 20850, false));

            
        }
        /// <summary>
        /// Four reader objects create the data items; several items come from the same reader, such
        /// as the monthly archive reader, which yields seven of them.
        /// </summary>
        public void CreateDataSection()
        {
            SpodesDataQual1_9 SpodesDataQual = new SpodesDataQual1_9();
            ReadDataCurrent1_9 ReadCurrentItem = new ReadDataCurrent1_9();
            SpodesDataArchiv1_9 SpodesDataMonth = new SpodesDataArchiv1_9();
            DataPrfSpds2 ReadPrfItem = new DataPrfSpds2();
            
             
            // The return values are discarded here, unlike in the other sections, and the items
            // below pass literal parents 0 to 3 instead. Those literals rely on these four nodes
            // being numbered in the order they are added, so adding or reordering a node here
            // shifts where each item lands.
            Meter.AddTreeItem(1310, true, -1, SectionType.DATA);
            Meter.AddTreeItem(1311, true, -1, SectionType.DATA);
      
            Meter.AddTreeItem(20903, true, -1, SectionType.DATA);
            Meter.AddTreeItem(1313, true, -1, SectionType.DATA);
         
            Meter.AddItem(ReadCurrentItem.CreateItem(409, 8709), 0);
            ///////качество на текущие 
            Meter.AddItem(SpodesDataQual.CreateItem(410, 1400), 2);
            Meter.AddItem(SpodesDataMonth.CreateItemMonthByTarifs(414, 8719), 0);
            Meter.AddItem(SpodesDataMonth.CreateItemDayByTarifs(412, 8721), 0);
            Meter.AddItem(ReadPrfItem.CreateItemPrf(421, 7910), 1);
            
          
                // The three profile power items share parent 3, while the month, day, maximum and
                // monthly items share parent 0.
                Meter.AddItem(SpodesDataMonth.CreateItemPrfLast(422, 10680), 3);
                Meter.AddItem(SpodesDataMonth.CreateItemMidPowep(423, 10683), 3);
                Meter.AddItem(SpodesDataMonth.CreateItemMaxPowep(424, 10684), 3);
                Meter.AddItem(SpodesDataMonth.CreateItemMax(418, 1306), 0); 
                //Данные по месяцам за расчетный период
                Meter.AddItem(SpodesDataMonth.CreateItemMonthOther(426, 20700), 0);   
                  Meter.AddItem(ReadCurrentItem.CreateItemSpec(419, 20905), 0); 
                  // This is the only data item given no parent argument.
                  Meter.AddItem(SpodesDataQual.CreateItemFixCadr(433, 20599));
              
              Meter.AddItem(SpodesDataQual.CreateItemStrangeEgypt(434, 20740), 2);
            
        }
        /// <summary>
        /// Builds a tree of links, not new items. Each AddFuncItem names a section type and the
        /// number an item was given in another builder, and places that item under a function node.
        /// </summary>
        public void CreateFuncSection()
        {
            const int idx = 138; //идекс узла рабочие функции
            // AddFUncSectTreeItem is the tree method used for this section; its returned indexes
            // parent the links below.
            int idx_rele = Meter.AddFUncSectTreeItem(idx, 23390, true, -1, SectionType.FUNCTION);
            {
                
                    int idxEgiptRele = Meter.AddFUncSectTreeItem(114, 23224, true, idx_rele, SectionType.FUNCTION);
                    // State 9802, command 1092 and config 114 match the relay items created in
                    // CreateStateSection, CreateCommandSection and CreateConfigSection.
                    Meter.AddFuncItem(SectionType.STATE, 9802, idxEgiptRele); //Состояние реле 
                    Meter.AddFuncItem(SectionType.COMMAND, 1092, idxEgiptRele); //Включить-выключить реле
                    Meter.AddFuncItem(SectionType.CONFIG, 114, idxEgiptRele); //Настроить характеристики и входы/выходы реле

                    int idxRele = Meter.AddFUncSectTreeItem(145, 20924, true, idx_rele, SectionType.FUNCTION);
                   
                        // Relay 3 of the comments is built from the index-0 items: state 9809
                        // (index 0), command 1101 (index 0) and config 133 (RELAY_INDEXES.Relay1).
                        // Relays 4 and 5 follow with indexes 1 and 2.
                        int R3 = Meter.AddFUncSectTreeItem(133, 23220, true, idxRele, SectionType.FUNCTION);
                        Meter.AddFuncItem(SectionType.STATE, 9809, R3); //Состояние реле 3
                        Meter.AddFuncItem(SectionType.COMMAND, 1101, R3); //Включить-выключить реле 3
                        Meter.AddFuncItem(SectionType.CONFIG, 133, R3); //Настроить характеристики и входы/выходы реле 3

                        int R4 = Meter.AddFUncSectTreeItem(134, 23221, true, idxRele, SectionType.FUNCTION);
                        Meter.AddFuncItem(SectionType.STATE, 9810, R4); //Состояние реле 4
                        Meter.AddFuncItem(SectionType.COMMAND, 1102, R4); //Включить-выключить реле 4
                        Meter.AddFuncItem(SectionType.CONFIG, 134, R4); //Настроить характеристики и входы/выходы реле 4

                        int R5 = Meter.AddFUncSectTreeItem(135, 23222, true, idxRele, SectionType.FUNCTION);
                        Meter.AddFuncItem(SectionType.STATE, 9811,R5); //Состояние реле 5
                        Meter.AddFuncItem(SectionType.COMMAND, 1103, R5); //Включить-выключить реле 5
                        Meter.AddFuncItem(SectionType.CONFIG, 135, R5); //Настроить характеристики и входы/выходы реле 5

                    // The relay events config item 144 is linked at the top relay node, not under
                    // any single relay.
                    Meter.AddFuncItem(SectionType.CONFIG, 144, idx_rele);  //Настроить события реле
                    
                }

                // Comes after the bare brace block but still uses idx_rele, so the power limit
                // config item 44 also sits under the relay node.
                Meter.AddFuncItem(SectionType.CONFIG, 44, idx_rele); //Настроить параметры ограничения мощности

                // The push node is a top-level node that gathers config 103, state 9803 and
                // command 1093 from the other sections.
                int idxPush = Meter.AddFUncSectTreeItem(118, 20115, true, -1, SectionType.FUNCTION);
                Meter.AddFuncItem(SectionType.CONFIG, 103, idxPush); //Настроить передаваемые параметры
                Meter.AddFuncItem(SectionType.STATE, 9803, idxPush);
                Meter.AddFuncItem(SectionType.COMMAND, 1093, idxPush);
            
        }
        public void CreateTimeSection()
        {
            // Each call replaces the time handler with a new TimeSPODES.
            Meter.Time = new TimeSPODES();
        }
        public void CreateJournalSection()
        {
            // Journals are grouped under five top-level nodes; only journal 2008 is added without
            // a parent.
            int treeJounalsQual1_8 = Meter.AddTreeItem(2001, 20918, true, -1, SectionType.JOURNAL);
            Meter.AddItem(JournalQual.CreateJournal_1_9(2002, 20919), treeJounalsQual1_8);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalDiffU_308(2003, 23100), treeJounalsQual1_8);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalUpU(2004, 23101), treeJounalsQual1_8);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakU(2005, 23102), treeJounalsQual1_8);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakCounts(2006, 23103), treeJounalsQual1_8);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakTimes(2007, 23104), treeJounalsQual1_8);
            Meter.AddItem(Module1.CreateSpodesJournal4(2008, 10004, true)); //Журнал вскрытий

            // This node collects the relay, time correction, write, indexed and phase error
            // journals.
            int treeMagnetic = Meter.AddTreeItem(2009, 20333, true, -1, SectionType.JOURNAL);
            Meter.AddItem(Module1.CreateRelayJournal(2012, 20935, true), treeMagnetic);
            Meter.AddItem(Module1.CreateTimeCorrectionJournal(2010, 23106, true),treeMagnetic );
            Meter.AddItem(Module1.CreateWriteJournal(2011, 23107, true), treeMagnetic);
            
            Meter.AddItem(Module1.CreateIndexedJournal18(2040, 20957, true), treeMagnetic);
            Meter.AddItem(Module1.CreatePhaseErrorJournal(2033, 23120, true), treeMagnetic);

            // Two communication event journals, added in reverse of their numbering.
            int treeJournPures = Meter.AddTreeItem(2017, 20936, true, -1, SectionType.JOURNAL);
            Meter.AddItem(Module1.CreateCommEventsJournal6(2016, 10006, true), treeJournPures);
            Meter.AddItem(Module1.CreateCommEventsJournal5(2015, 10005, true), treeJournPures);

            // The largest journal node, with ten journals.
            int tree = Meter.AddTreeItem(2018, 20938, true, -1, SectionType.JOURNAL);
            Meter.AddItem(Module1.CreateBeginYearJournal(2019, 23111, true), tree);
            Meter.AddItem(Module1.CreateDirectionJournal(2027, 20940, true), tree);
            Meter.AddItem(Module1.CreateVoltageUpJournal(2028, 20941, true), tree);
            Meter.AddItem(Module1.CreateRelayCurrentOffJournal(2030, 20943, true), tree);
            Meter.AddItem(Module1.CreateSpodesJournal8(2023, 20945, true), tree);
            Meter.AddItem(Module1.CreateTanLimitJournal(2022, 20946, true), tree);
            Meter.AddItem(Module1.CreateSpodesJournal2(2014, 23112, true), tree);
            Meter.AddItem(Module1.CreateEventBitsJournal(2036, 23113, true), tree);
            Meter.AddItem(Module1.CreateVoltageJournal(2020, 10000, true), tree);
            Meter.AddItem(Module1.CreateSpodesJournal1(2021, 10001, true), tree);

            // Last journal node, holding three journals.
            int treeSection = Meter.AddTreeItem(2024, 20939, true, -1, SectionType.JOURNAL);
            Meter.AddItem(Module1.CreateSpodesJournal7(2025, 20947, true), treeSection);
            Meter.AddItem(Module1.CreateIndexedJournal17(2032, 20949, true), treeSection);
            Meter.AddItem(Module1.CreateInOutEventsJournal(2026, 23116, true), treeSection);

        }
        #endregion
    }
    #endregion
}
