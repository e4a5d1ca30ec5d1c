/*
 * Builds the layout of a meter by filling a ZALTETRA_Meter section by section. The info section
 * adds identity and parameter items keyed by numeric ids and dotted code strings. The state,
 * config, data, time and journal sections add items made by factory classes, and the data section
 * places its items under tree nodes it creates first. Every Create method writes through the
 * virtual Meter property, so replacing that property or its value changes which meter object all
 * sections fill. The command and function sections add nothing.
 */
using Zaltetra;
using State = Zaltetra.State;

namespace dlms_vers_v3
{
    class Ce208Teltavan : IMeter
    {
        /// <summary>
        /// Starts as a fresh empty meter, so the Create methods can run without a setter call.
        /// </summary>
        private ZALTETRA_Meter _meter = new ZALTETRA_Meter();

        public Ce208Teltavan() { }

        /// <summary>
        /// Virtual so a subclass can redirect where all sections are written; the setter swaps the
        /// target for later Create calls, while items already added stay on the previous object.
        /// </summary>
        public virtual ZALTETRA_Meter Meter
        {
            get { return _meter; }
            set { _meter = value; }
        }
        /// <summary>
        /// Each info item pairs an id with a code string, a count argument and the way the read
        /// value is decoded: HEX, ASCII, HEXVERS or DEC.
        /// </summary>
        public virtual void CreateInfoSection()
        {
            //серийный номер
            Meter.Info.AddInfoItem(new InfoSpodes(9000, "0,0,96,1,0,255", 1, InfoDateType.HEX));

            Meter.Info.AddInfoItem(new InfoSpodes(9001, "0.0.96.1.1.255", 1, InfoDateType.ASCII));
            Meter.Info.AddInfoItem(new InfoSpodes(9002, "0.0.96.1.2.255", 1, InfoDateType.ASCII));
            Meter.Info.AddInfoItem(new InfoSpodes(9019, "0.0.96.1.3.255", 1, InfoDateType.ASCII));
            Meter.Info.AddInfoItem(new InfoSpodes(9004, "0.0.96.1.4.255", 1, InfoDateType.HEXVERS));
            Meter.Info.AddInfoItem(new InfoSpodes(4001, "0.0.96.1.6.255 ", 1, InfoDateType.ASCII));
            // The items from here to the end of the method are decoded as decimal numbers; ids
            // 9009 to 9013 pass 3 as the count argument where the identity items above pass 1.
            Meter.Info.AddInfoItem(new InfoSpodes(9006, "1.0.0.4.2.255", 1, InfoDateType.DEC));
            Meter.Info.AddInfoItem(new InfoSpodes(9007, "1.0.0.4.3.255", 1, InfoDateType.DEC));
            Meter.Info.AddInfoItem(new InfoSpodes(9008, "0.0.96.1.10.255", 1, InfoDateType.ASCII));
            //параметры
            Meter.Info.AddInfoItem(new InfoSpodes(9009, "1.0.0.6.0.255", 3, InfoDateType.DEC));
            Meter.Info.AddInfoItem(new InfoSpodes(9010, "1.0.0.6.1.255", 3, InfoDateType.DEC));
            Meter.Info.AddInfoItem(new InfoSpodes(9011, "1.0.0.6.2.255", 3, InfoDateType.DEC));
            Meter.Info.AddInfoItem(new InfoSpodes(9012, "1.0.0.6.3.255", 3, InfoDateType.DEC));
            Meter.Info.AddInfoItem(new InfoSpodes(9013, "1.0.0.6.4.255", 3, InfoDateType.DEC));
            Meter.Info.AddInfoItem(new InfoSpodes(9014, "1.0.0.3.3.255", 1, InfoDateType.DEC));
            Meter.Info.AddInfoItem(new InfoSpodes(9015, "1.0.0.3.4.255", 1, InfoDateType.DEC));
        }
        /// <summary>
        /// Items that carry an event date pair a StateGroupIDEnum group with a ReadDataEnum id and
        /// pass true; the general state and relay state items take a single id.
        /// </summary>
        public virtual void CreateStateSection()
        {
            //Генеральное состояние
            State.StateItem item_general = StateGeneral.GetItem(0);
            // The general state item comes from index 0 and is added before all the group items.
            Meter.AddItem(item_general);
            //Состояния реле
            Meter.AddItem(StateItemSpodesRele.GetItem((int)StateGroupIDEnum.RELE_STATE));  //Состояние реле
            // // сброс показаний
            Meter.AddItem(ConfigDatesStateItem.GetItem((int)StateGroupIDEnum.sbrosPok, (int)ReadDataEnum.dateConfig, true));  //сброс показаний
                                                                                                                              //открытие крышки
            Meter.AddItem(StateOpenCover.GetItem((int)StateGroupIDEnum.COVER_STATE, (int)ReadDataEnum.COVER_STATE_DATETIME, true)); //открытие крышки
                                                                                                                              //открытие колодки
            Meter.AddItem(StatePke.GetItem((int)StateGroupIDEnum.PKE_STATE, (int)ReadDataEnum.PKE_STATE_DATETIME, true)); //открытие колодки
            // информирующее сообщение
            Meter.AddItem(PushStateItem.GetItem((int)StateGroupIDEnum.ERROR_STATE, (int)ReadDataEnum.ERROR_STATE_DATETIME, true)); //информирующее сообщение
            //заряд батареи
            Meter.AddItem(CurrentStateItemSpds.GetItemSpds((int)StateGroupIDEnum.battBuilt, true));
        }
        /// <summary>
        /// The only config item is the relay load control.
        /// </summary>
        public virtual void CreateConfigSection()
        {

            Meter.AddItem(new CReleItem((int)ConfigIDEnum.RELE_LOAD));
        }
        /// <summary>
        /// Adds nothing, so this meter gets no command items.
        /// </summary>
        public virtual void CreateCommandSection()
        {
        }
        public virtual void CreateDataSection()
        {
            // Each builder is created once and reused for several items below.
            SpodesDataQual dataQ = new SpodesDataQual();
            ReadDataCurrent dataCurrent = new ReadDataCurrent();
            SpodesDataArchiv archiv = new SpodesDataArchiv();


            // Four tree nodes are added before any data item; the AddItem calls that follow pass a
            // second argument from 0 to 3, the same count as these nodes.
            Meter.AddTreeItem(1310, true, -1, SectionType.DATA);
            Meter.AddTreeItem(1311, true, -1, SectionType.DATA);
            Meter.AddTreeItem(1312, true, -1, SectionType.DATA);
            Meter.AddTreeItem(1313, true, -1, SectionType.DATA);

            Meter.AddItem(dataCurrent.CreateItem(5, 8709), 0);

            // The quality item goes to slot 2 and is the only item there.
            Meter.AddItem(dataQ.CreateItem208(20), 2);


            
            // Monthly and daily archives are each added twice, once plain and once split by
            // tariffs, all in slot 0.
            Meter.AddItem(archiv.CreateItemMonth(12, 8719), 0);
            Meter.AddItem(archiv.CreateItemMonthByTarifs(13, 8720), 0);
            Meter.AddItem(archiv.CreateItemDay(10, 8721), 0);
            Meter.AddItem(archiv.CreateItemDayByTarifs(11, 8722), 0);

            // The load profile is the only item in slot 1.
            Meter.AddItem(archiv.CreateItemPrf(25, 7910), 1);


            // Slot 3 gathers the last profile together with the mean and maximum power items.
            Meter.AddItem(archiv.CreateItemPrfLast(26, 10680), 3);
            Meter.AddItem(archiv.CreateItemMidPowep(27, 10683), 3);
            Meter.AddItem(archiv.CreateItemMaxPowep(28, 10684), 3);

            Meter.AddItem(archiv.CreateItemMax(16, 1306), 0);
        }
        public virtual void CreateFuncSection()
        {
        }
        /// <summary>
        /// Assigning a new TimeSPODES replaces any time handler already set on the meter.
        /// </summary>
        public virtual void CreateTimeSection()
        {
            Meter.Time = new TimeSPODES();
        }
        /// <summary>
        /// Most journals come from factory methods that take two numeric ids and true; JournalQual
        /// and JournalDataMonths take a single argument.
        /// </summary>
        public virtual void CreateJournalSection()
        {
            Meter.AddItem(Module1.CreateVoltageJournal(2020, 10000, true));
            Meter.AddItem(Module1.CreateSpodesJournal1(2021, 10001, true));
            Meter.AddItem(Module1.CreateSpodesJournal2(2014, 10002, true));
            Meter.AddItem(Module1.CreateSpodesJournal4(2008, 10004, true));
            Meter.AddItem(Module1.CreateSpodesJournal7(2025, 20947, true));
            Meter.AddItem(Module1.CreateWriteJournal(2011, 20934, true));
            Meter.AddItem(Module1.CreateCommEventsJournal5(2015, 10005, true));
            Meter.AddItem(Module1.CreateCommEventsJournal6(2016, 10006, true));
            Meter.AddItem(Module1.CreateTanLimitJournal(2022, 10007, true));
            Meter.AddItem(Module1.CreateCe207DirectionJournal(2027, 20944, true));
            Meter.AddItem(Module1.CreateCe207VoltageUpJournal(2028, 10009, true));
            Meter.AddItem(JournalQual.CreateJournal(2002));
            Meter.AddItem(Module1.CreateSpodesJournal8(2023, 20945, true));
            Meter.AddItem(Module1.CreateInOutEventsJournal(2026, 10010, true));
            Meter.AddItem(JournalsQualityNewGost.CreateJournalDiffU_208(2003, 20000, true));
            Meter.AddItem(JournalsQualityNewGost.CreateJournalUpU(2004, 20001, true));
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakU(2005, 20002, true));
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakCounts(2006, 20037, true));
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakTimes(2007, 20036, true));

            // Passes 16, the same first argument given to CreateItemMax in the data section.
            Meter.AddItem(JournalDataMonths.CreateJournal(16));
        }



        #region IMeter Members


        #endregion
    }
}
