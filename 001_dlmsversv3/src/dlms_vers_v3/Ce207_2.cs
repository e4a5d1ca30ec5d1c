/*
 * Builds the item tree of one meter model for the Zaltetra framework: as an IMeter it holds a
 * ZALTETRA_Meter and fills its info, state, config, command, data, function, time and journal
 * sections through the Create* methods. Each method adds factory-made items with AddItem,
 * AddInfoItem or AddFuncItem, and groups them under folders made by AddTreeItem or
 * AddFUncSectTreeItem, whose returned int is passed as the parent argument of later calls. The
 * function section refers back to items of the state, command and config sections by the first
 * number they were created with, so those numbers tie the sections together. Every method writes
 * through the virtual Meter property, so whatever object it returns at call time receives the
 * items.
 */
using Zaltetra;
using Zaltetra.Config;

namespace dlms_vers_v3
{
    class Ce207_2:IMeter
    {
        

        /// <summary>
        /// Created together with the instance, so the Create* methods can run straight after
        /// construction; replacing it through the setter means later Create* calls fill the new
        /// object instead.
        /// </summary>
        private ZALTETRA_Meter _meter = new ZALTETRA_Meter();
        
        public Ce207_2()
        { }
        #region IMeter Members

        /// <summary>
        /// Virtual, and no Create* method touches _meter directly, so a subclass override redirects
        /// every section build to whatever object it returns.
        /// </summary>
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

        /// <summary>
        /// Appends entries to Meter.Info rather than to the tree, in a fixed order, each built from
        /// a number and, in most cases, a CeX07_Obises.CeX07 constant.
        /// </summary>
        public virtual void CreateInfoSection()
        {
            //секция "информация"
            Meter.Info.AddInfoItem(new dlms_vers_x07.InfoSpodesx07(9003, CeX07_Obises.CeX07.MANUFACTURER_NAME));
            Meter.Info.AddInfoItem(new dlms_vers_x07.Infox07_SerialNumber(9000, CeX07_Obises.CeX07.SERIAL_NUMBER));
            // Reads the same SERIAL_NUMBER object as the entry above, but through a different item
            // class and under its own number.
            Meter.Info.AddInfoItem(new dlms_vers_x07.Infox07_FullSerialNumber(2502, CeX07_Obises.CeX07.SERIAL_NUMBER));

            Meter.Info.AddInfoItem(new dlms_vers_x07.InfoSpodesx07(9001, CeX07_Obises.CeX07.METER_TYPE));
            // The one entry built as a generic InfoSpodes with an InfoDateType option rather than
            // with a dlms_vers_x07 class.
            Meter.Info.AddInfoItem(new InfoSpodes(9018, "", 1, InfoDateType.Skip6Devisor));
            Meter.Info.AddInfoItem(new dlms_vers_x07.InfoSpodesx07(9002, CeX07_Obises.CeX07.METROLOGY_SOFTWARE_VERSION));
            Meter.Info.AddInfoItem(new dlms_vers_x07.Infox07_Date(9004, CeX07_Obises.CeX07.RELEASE_DATE));
            // Uses the same RELEASE_DATE object as the entry above, with an extra argument of 16.
            Meter.Info.AddInfoItem(new dlms_vers_x07.Infox07_DateNext(9016, CeX07_Obises.CeX07.RELEASE_DATE, 16));
            // Built from a number alone, with no OBIS constant.
            Meter.Info.AddInfoItem(new dlms_vers_x07.Infox07_Cssd(9017));
            Meter.Info.AddInfoItem(new dlms_vers_x07.Infox07_Hex(20183, CeX07_Obises.CeX07.CRC_NON_METROLOGICAL_PART));

            Meter.Info.AddInfoItem(new dlms_vers_x07.InfoSpodesx07(9006, CeX07_Obises.CeX07.CURRENT_TRANSFORMATION_RATIO));
            Meter.Info.AddInfoItem(new dlms_vers_x07.InfoSpodesx07(9007, CeX07_Obises.CeX07.VOLTAGE_TRANSFORMATION_RATIO));

            Meter.Info.AddInfoItem(new dlms_vers_x07.InfoSpodesx07(9012, CeX07_Obises.CeX07.MAXIMUM_CURRENT));
            Meter.Info.AddInfoItem(new dlms_vers_x07.InfoSpodesx07(9010, CeX07_Obises.CeX07.RATED_BASE_CURRENT));
            Meter.Info.AddInfoItem(new dlms_vers_x07.InfoSpodesx07(9009, CeX07_Obises.CeX07.RATED_VOLTAGE));
            Meter.Info.AddInfoItem(new dlms_vers_x07.InfoSpodesx07(9014, CeX07_Obises.CeX07.CONSTANT_FOR_ACTIVE_ENERGY));
            Meter.Info.AddInfoItem(new dlms_vers_x07.InfoSpodesx07(9015, CeX07_Obises.CeX07.CONSTANT_FOR_REACTIVE_ENERGY));
        }

        /// <summary>
        /// The GetItem factories take the item's own number first; the ints returned by AddTreeItem
        /// group the relay and parameter entries, while -1 is passed for the rest.
        /// </summary>
        public virtual void CreateStateSection()
        {
            //секция "состояние"
            Meter.AddItem(CurrentStateItemSpds.GetItem207New(9801, true), -1);
            Meter.AddItem(CurrentStateItemSpds.GetItemSpds(10000, false), -1);
            Meter.AddItem(StateOpenCover.GetItem(9806, 23108, true), -1);
            Meter.AddItem(ConfigDatesStateItem.GetItem(9808, 9050, true), -1);
            

            //реле
            int rele = Meter.AddTreeItem(20965, true, -1, SectionType.STATE);
            Meter.AddItem(StateItemSpodesRele1_9.GetItem(9802, 20917, true), rele);
            // The four StateItemReleyEgypt entries take indexes 0 to 3; their numbers 9809 to 9812
            // are what CreateFuncSection pairs with relay commands 1101 to 1104 and config items
            // 133 to 136.
            Meter.AddItem(StateItemReleyEgypt.GetItem(9809, 20961, 0, true), rele);
            Meter.AddItem(StateItemReleyEgypt.GetItem(9810, 20962, 1, true), rele);
            Meter.AddItem(StateItemReleyEgypt.GetItem(9811, 20963, 2, true), rele);
            Meter.AddItem(StateItemReleyEgypt.GetItem(9812, 20964, 3, true), rele);


            //контроль параметров
            int param = Meter.AddTreeItem(20991, true, -1, SectionType.STATE);
            Meter.AddItem(StateItemLoad_1_9.GetItem(9805, 20710, true), param);
            Meter.AddItem(StateItemQual_1_9.GetItem208(9804, true), param);
            Meter.AddItem(StatePke.GetItem(9807, 20040, true), param);

            // 9803 is grouped in CreateFuncSection with config item 103 and command 1093.
            Meter.AddItem(PushStateItem.GetItem(9803, 20152, true), -1);
            
        }

        public virtual void CreateConfigSection()
        {
            //секция "конфигурация"
            int t;
            // This overload takes one more leading number than the four-argument form used
            // elsewhere; the returned int becomes the parent of the two time items below.
            int time = Meter.AddTreeItem(115, 20930, true, -1, SectionType.CONFIG);
            
            Meter.AddItem(new CItem_x07_TimeSwitch(0), time);
            Meter.AddItem(new CTimeZone(148, 23900), time);

        
            // Added through an overload with no parent argument, unlike the other items in this
            // method.
            Meter.AddItem(new СAccountingItem1_9(109,10730, false,false));

            Meter.AddItem(new CItem_x07_PrfSettings(126, 4364),-1);


            // dt holds the billing-date item, the two tariff folders t and t2, the exdays item and
            // both hours items.
            int dt = Meter.AddTreeItem(1, 920, true, -1, SectionType.CONFIG);
        
            Meter.AddItem(new CItem_x07_BilingDate(110), dt);//номер месяца начала расчетного года
            //сезоны и тарифы
            t = Meter.AddTreeItem(2, 887, true, dt, SectionType.CONFIG);
            int t2 = Meter.AddTreeItem(3, 888, true, dt, SectionType.CONFIG);
        
            
            Meter.AddItem(new dlms_vers_v1.CGrfItem(95, 0), t);//расписание тарифов
            Meter.AddItem(new dlms_vers_v1.CSesonsItem(96, 0), t);//сезоны
            
            // t2 mirrors t, giving CGrfItem and CSesonsItem a second argument of 1 instead of 0,
            // and also holds the CActivateTarifItem.
            Meter.AddItem(new dlms_vers_v1.CActivateTarifItem(94), t2);
            Meter.AddItem(new dlms_vers_v1.CGrfItem(98, 1), t2);
            
            Meter.AddItem(new dlms_vers_v1.CSesonsItem(99, 1), t2);

            Meter.AddItem(new CExdaysItemSPODES(97), dt);
            
            Meter.AddItem(new CItem_x07_HoursBig(111), dt);
            Meter.AddItem(new CItem_x07_HoursMorningEvning(112), dt);


            Meter.AddItem(new CLimUItem_spds2(44, 10655),-1);

            // The relay folder holds a nested folder for the four indexed relays, plus the
            // RELE_LOAD relay and the relay event item placed directly in it.
            int relay = Meter.AddTreeItem(23390, true, -1, SectionType.CONFIG);
            int o20924 = Meter.AddTreeItem(20924, true, relay, SectionType.CONFIG);
            // RELE1 to RELE4 use numbers 133 to 136, which CreateFuncSection matches with state
            // items 9809 to 9812 and direct commands 1101 to 1104.
            Meter.AddItem(new CItem_x07_Relay(133, 3110, true, RELAY_INDEXES.RELE1), o20924);

           
            Meter.AddItem(new CItem_x07_Relay(134, 3111, true, RELAY_INDEXES.RELE2), o20924);
            Meter.AddItem(new CItem_x07_Relay(135, 3112, true, RELAY_INDEXES.RELE3), o20924);
            Meter.AddItem(new CItem_x07_Relay(136, 3114, true, RELAY_INDEXES.RELE4), o20924);

            // 114 is grouped in CreateFuncSection with state item 9802 and command 1092.
            Meter.AddItem(new CItem_x07_Relay(114, 3113, true, RELAY_INDEXES.RELE_LOAD), relay);
            
            Meter.AddItem(ConfigItemReleyEvent.CreateItem(144, 23226,true,false), relay);

            Meter.AddItem(new CPkeItem1_9(30),-1);
                    
            int network = Meter.AddTreeItem(4100, true, -1, SectionType.CONFIG);

            // The three communication items differ only in their numbers and in the index 0, 1 or
            // 2.
            Meter.AddItem(CCommItemEgypt.CreateItem(140, 4110, 0, true), network);
            Meter.AddItem(CCommItemEgypt.CreateItem(141, 4111, 1, true), network);
            Meter.AddItem(CCommItemEgypt.CreateItem(142, 4112, 2, true), network);

            Meter.AddItem(new CItem_x07_BlePsw(119, 20937), network);

            Meter.AddItem(new СAccessItemPsw(130, 23156), network);//пароли
            Meter.AddItem(new СAccessItemKeys(131, 23157),network);//ключи
            Meter.AddItem(new CItem_x07_Dstp(128,23155),network);
            
            int lcdtreeitem = Meter.AddTreeItem(22597, true, -1, SectionType.CONFIG);
            Meter.AddItem(new ConfigItem307Lcd(122, 22581, true), lcdtreeitem);
            Meter.AddItem(new ConfigItem307LcdBat(123, 22527, true), lcdtreeitem);
            Meter.AddItem(new CItem_x07_LcdGen(124,5720), lcdtreeitem);
            
            Meter.AddItem(new CFixStopCadr(107, 20448), -1);
            // Same class as the line above, with its own numbers and an extra false argument.
            Meter.AddItem(new CFixStopCadr(150, 20452, false), -1);
            
            Meter.AddItem(new CPushItemSpds2(103, 20349), -1);

            Meter.AddItem(new СUserPointItem(127, 10690),-1);
            

         
        }


        public virtual void CreateCommandSection()
        {
            int t;
            // commands holds the relay folder, the reset folder t and the register-monitor item;
            // the last four items of this method are added with -1 instead.
            int commands = Meter.AddTreeItem(151, 23390, true, -1, SectionType.COMMAND);
            int o3134 = Meter.AddTreeItem(138, 3134, true, commands, SectionType.COMMAND);

            Meter.AddItem(CommandItemRelayLoadCommand.CreateItem(1092, 3139), o3134);
            // Indexes 0 to 3 here line up with RELE1 to RELE4 in the config section and with the
            // state indexes 0 to 3.
            Meter.AddItem(CommandItemRelayDirect.CreateItem(1101, 23290, 0), o3134);
            Meter.AddItem(CommandItemRelayDirect.CreateItem(1102, 23291, 1), o3134);
            Meter.AddItem(CommandItemRelayDirect.CreateItem(1103, 23292, 2), o3134);
            Meter.AddItem(CommandItemRelayDirect.CreateItem(1104, 23293, 3), o3134);

            t = Meter.AddTreeItem(23408, true, commands,SectionType.COMMAND);
            
            // Index 0 goes with number 1109 and indexes 1 to 4 with 1105 to 1108, so the number
            // order and the index order differ.
            Meter.AddItem(ResetArbitratorCommandItem.CreateItem(1109, 23409, 0), t);
            Meter.AddItem(ResetArbitratorCommandItem.CreateItem(1105, 23410, 1), t);
            Meter.AddItem(ResetArbitratorCommandItem.CreateItem(1106, 23411, 2), t);
            Meter.AddItem(ResetArbitratorCommandItem.CreateItem(1107, 23412, 3), t);
            Meter.AddItem(ResetArbitratorCommandItem.CreateItem(1108, 23413, 4), t);
            
            Meter.AddItem(ClearRegisterMonitorCommandItem.CreateItem(96, 23304), commands);


            Meter.AddItem(PushCommandItem.CreateItem(1093,23158),-1);
            Meter.AddItem(CClearLogsCommandItem.CreateItem(95, 20850, false),-1);
            Meter.AddItem(FixStopCadrCommandItem.CreateItem(1001,20921), -1);

            Meter.AddItem(ResetQualCommandItem.CreateItem(1094,23121,false), -1);
        }


        public virtual void CreateDataSection()
        {
            //секция "данные"
            SpodesDataArchiv1_9 archiv;
            // Item208, archiv, itemc and Item act as factories: each CreateItem* call below
            // returns the item handed to AddItem.
            SpodesDataQual1_9 Item208 = new SpodesDataQual1_9();
            DataPrfSpds2 Item;
            ReadDataCurrent1_9 itemc = new ReadDataCurrent1_9();
            archiv = new SpodesDataArchiv1_9();
            Item = new DataPrfSpds2();

            	
            // The return values of these four calls are not kept; the AddItem calls below pass the
            // literal parents 0 to 3 instead, so where those items land depends on the numbers
            // these calls are given.
            Meter.AddTreeItem(1310, true, -1, SectionType.DATA);
            
            Meter.AddTreeItem(1311, true, -1, SectionType.DATA);
            
            

            Meter.AddTreeItem(20903, true, -1, SectionType.DATA);
            
            
            Meter.AddTreeItem(1313, true, -1, SectionType.DATA);
            
            
            
            
            Meter.AddItem(itemc.CreateItem(409, 8709),0);

            Meter.AddItem(Item208.CreateItem208(410, 8708), 2);
            
            Meter.AddItem(archiv.CreateItemMonthByTarifs(413,8719), 0);
            
            Meter.AddItem(archiv.CreateItemDayByTarifs(411, 8721), 0);
            
            Meter.AddItem(Item.CreateItemPrf(421,7910),1);
                        
            Meter.AddItem(archiv.CreateItemPrfLast(422, 10680), 3);
            Meter.AddItem(archiv.CreateItemMidPowep(423, 10683), 3);
            Meter.AddItem(archiv.CreateItemMaxPowep(424, 10684), 3);

            Meter.AddItem(archiv.CreateItemMax(418, 1306), 0);
            Meter.AddItem(archiv.CreateItemMonthOther(426, 20700), 0);
            // Added with -1, outside the four folders used above.
            Meter.AddItem(Item208.CreateItemFixCadr207(433, 20599), -1);
        }


        /// <summary>
        /// Builds a second tree that reuses items from the other sections: AddFuncItem takes a
        /// section, the first number the item was created with there, and the folder to show it in.
        /// For example 9802, 1092 and 114 are the StateItemSpodesRele1_9 item, the load relay
        /// command and the RELE_LOAD config item, all grouped under relay.
        /// </summary>
        public virtual void CreateFuncSection()
        {
            int t,r,t1;
            //секция "функции"
            int commandfunc = Meter.AddFUncSectTreeItem(138, 23390, true, -1, SectionType.FUNCTION);

            
            int relay = Meter.AddFUncSectTreeItem(114, 23224, true, commandfunc, SectionType.FUNCTION);

            Meter.AddFuncItem(SectionType.STATE, 9802, relay);
            Meter.AddFuncItem(SectionType.COMMAND, 1092, relay);
            Meter.AddFuncItem(SectionType.CONFIG, 114, relay);

            // r holds one folder per relay; each gets the state, command and config numbers for
            // the same relay, such as 9809, 1101 and 133 for index 0 and RELE1.
            r = Meter.AddFUncSectTreeItem(145, 20924, true, commandfunc, SectionType.FUNCTION);

            t1 = Meter.AddFUncSectTreeItem(133, 23220, true, r, SectionType.FUNCTION);

            Meter.AddFuncItem(SectionType.STATE, 9809, t1);
            Meter.AddFuncItem(SectionType.COMMAND, 1101, t1);
            Meter.AddFuncItem(SectionType.CONFIG, 133, t1);

            t1 = Meter.AddFUncSectTreeItem(134, 23221, true, r, SectionType.FUNCTION);

            Meter.AddFuncItem(SectionType.STATE, 9810, t1);
            Meter.AddFuncItem(SectionType.COMMAND, 1102, t1);
            Meter.AddFuncItem(SectionType.CONFIG, 134, t1);

          

            t = Meter.AddFUncSectTreeItem(135, 23222, true, r, SectionType.FUNCTION);

            Meter.AddFuncItem(SectionType.STATE, 9811, t);
            Meter.AddFuncItem(SectionType.COMMAND, 1103, t);
            Meter.AddFuncItem(SectionType.CONFIG, 135, t);

            t1 = Meter.AddFUncSectTreeItem(136, 23223, true, r, SectionType.FUNCTION);

            Meter.AddFuncItem(SectionType.STATE, 9812, t1);
            Meter.AddFuncItem(SectionType.COMMAND, 1104, t1);
            Meter.AddFuncItem(SectionType.CONFIG, 136, t1);

            // 144 is the relay event config item and 44 the CLimUItem_spds2 item, both placed
            // straight under commandfunc.
            Meter.AddFuncItem(SectionType.CONFIG, 144,commandfunc);

            Meter.AddFuncItem(SectionType.CONFIG, 44,commandfunc);

            // A top-level folder that joins the push state, config and command items 9803, 103 and
            // 1093.
            t = Meter.AddFUncSectTreeItem(118, 20115, true, -1, SectionType.FUNCTION);

            Meter.AddFuncItem(SectionType.STATE, 9803, t);
            

            Meter.AddFuncItem(SectionType.CONFIG, 103, t);
            Meter.AddFuncItem(SectionType.COMMAND, 1093, t);
        }


        public virtual void CreateTimeSection()
        {
            // Each call replaces Meter.Time with a new TimeSPODES.
            Meter.Time = new TimeSPODES();
        }


        /// <summary>
        /// Journals are grouped into five folders using the int returned by AddTreeItem; one
        /// journal, 2008, is added with -1 instead.
        /// </summary>
        public virtual void CreateJournalSection()
        {
            //секция "Журналы"
            int j1;
            // Five-argument overload, as in CreateConfigSection, so it has one more leading number
            // than the four-argument folders further down.
            int qmaindir = Meter.AddTreeItem(2001, 20918, true, -1, SectionType.JOURNAL);
            Meter.AddItem(JournalQual.CreateJournal_1_9( 2002, 20919),qmaindir);
            
            Meter.AddItem(JournalsQualityNewGost.CreateJournalDiffU_208( 2003, 23100),qmaindir);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalUpU( 2004, 23101),qmaindir);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakU( 2005, 23102),qmaindir);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakCounts( 2006, 23103),qmaindir);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakTimes(2007, 23104), qmaindir);
            Meter.AddItem(Module1.CreateCe207SpodesJournal4(2008, 10004),-1);
                        
            int jSystemsDir = Meter.AddTreeItem(2009, 20333, true, -1, SectionType.JOURNAL);
            Meter.AddItem(Module1.CreateCe207RelayJournal(2012, 20935), jSystemsDir);
            Meter.AddItem(Module1.CreateTimeCorrectionJournal(2010, 23106, true), jSystemsDir);
            Meter.AddItem(Module1.CreateWriteJournal(2011, 23107, true), jSystemsDir);
            Meter.AddItem(Module1.CreateCe207IndexedJournal18(2040, 20957), jSystemsDir);
            Meter.AddItem(Module1.CreatePhaseErrorJournal(2033, 23120, true), jSystemsDir);
            
            int jworktop = Meter.AddTreeItem(2017, 20936, true, -1, SectionType.JOURNAL);
           
            Meter.AddItem(Module1.CreateCommEventsJournal6(2016, 10006, true), jworktop);
            Meter.AddItem(Module1.CreateCommEventsJournal5(2015, 10005, true), jworktop);
           
            j1 = Meter.AddTreeItem(2018, 20938, true, -1, SectionType.JOURNAL);
            
            Meter.AddItem(Module1.CreateBeginYearJournal(2019, 23111, true), j1);

            

            Meter.AddItem(Module1.CreateCe207DirectionJournal(2027, 20940), j1);
            Meter.AddItem(Module1.CreateCe207VoltageUpJournal(2028, 20941), j1);

            Meter.AddItem(Module1.CreateCe207SpodesJournal8(2023, 20945), j1);
            Meter.AddItem(Module1.CreateTanLimitJournal(2022, 20946, true), j1);

            Meter.AddItem(Module1.CreateCe207SpodesJournal2(2014, 23112), j1);
           
            Meter.AddItem(Module1.CreateCe207EventBitsJournal(2036, 23113), j1);

            Meter.AddItem(Module1.CreateCe207RelayCurrentOffJournal(2031, 20944), j1);
            
            
            Meter.AddItem(Module1.CreateCe207VoltageJournal(2020, 10000), j1);
            Meter.AddItem(Module1.CreateCe207SpodesJournal1(2021, 10001), j1);
            

            int jpayment = Meter.AddTreeItem(2024, 20939, true, -1, SectionType.JOURNAL);
            

            Meter.AddItem(Module1.CreateCe207SpodesJournal7(2025, 20947), jpayment);
            Meter.AddItem(Module1.CreateCe207IndexedJournal17(2032, 20949), jpayment);
            Meter.AddItem(Module1.CreateInOutEventsJournal(2026, 23116, true), jpayment);
        }

        #endregion
    }
}
