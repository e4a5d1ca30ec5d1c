using Zaltetra;

namespace dlms_vers_v3
{
    /// <summary>
    /// Describes this meter model. Each Create*Section method registers its items with Meter, and
    /// the ID numbers passed in link items to captions and read handlers.
    /// </summary>
    class Ce208Teltavan : IMeter
    {
        private ZALTETRA_Meter _meter = new ZALTETRA_Meter();

        public Ce208Teltavan() { }

        public virtual ZALTETRA_Meter Meter
        {
            get { return _meter; }
            set { _meter = value; }
        }
        public virtual void CreateInfoSection()
        {
            //серийный номер
            Meter.Info.AddInfoItem(new InfoSpodes(9000, "0,0,96,1,0,255", 1, InfoDateType.HEX));

            Meter.Info.AddInfoItem(new InfoSpodes(9001, "0.0.96.1.1.255", 1, InfoDateType.ASCII));
            Meter.Info.AddInfoItem(new InfoSpodes(9002, "0.0.96.1.2.255", 1, InfoDateType.ASCII));
            Meter.Info.AddInfoItem(new InfoSpodes(9019, "0.0.96.1.3.255", 1, InfoDateType.ASCII));
            Meter.Info.AddInfoItem(new InfoSpodes(9004, "0.0.96.1.4.255", 1, InfoDateType.HEXVERS));
            // This logical name string ends with a trailing space.
            Meter.Info.AddInfoItem(new InfoSpodes(4001, "0.0.96.1.6.255 ", 1, InfoDateType.ASCII));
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
        public virtual void CreateStateSection()
        {
            //Генеральное состояние
            State.StateItem item_general = StateGeneral.GetItem(0);
            // The general state is added first, ahead of the relay, reset, cover, terminal-block,
            // push and battery indicators.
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
        public virtual void CreateConfigSection()
        {

            Meter.AddItem(new CReleItem((int)ConfigIDEnum.RELE_LOAD));
        }
        public virtual void CreateCommandSection()
        {
        }
        public virtual void CreateDataSection()
        {
            SpodesDataQual dataQ = new SpodesDataQual();
            ReadDataCurrent dataCurrent = new ReadDataCurrent();
            SpodesDataArchiv archiv = new SpodesDataArchiv();


            // Tree nodes are added before the data items. The second argument of AddItem below (0
            // to 3) places each item under one of these groups.
            Meter.AddTreeItem(1310, true);
            Meter.AddTreeItem(1311, true);
            Meter.AddTreeItem(1312, true);
            Meter.AddTreeItem(1313, true);

            Meter.AddItem(dataCurrent.CreateItem(5, 8709), 0);

            // The power-quality item uses the model-specific CreateItem208 variant.
            Meter.AddItem(dataQ.CreateItem208(20), 2);


            
            Meter.AddItem(archiv.CreateItemMonth(12, 8719), 0);
            Meter.AddItem(archiv.CreateItemMonthByTarifs(13, 8720), 0);
            Meter.AddItem(archiv.CreateItemDay(10, 8721), 0);
            Meter.AddItem(archiv.CreateItemDayByTarifs(11, 8722), 0);

            // The load profile goes to group 1; the last-profile value and the mean and maximum
            // power items go to group 3.
            Meter.AddItem(archiv.CreateItemPrf(25, 7910), 1);


            Meter.AddItem(archiv.CreateItemPrfLast(26, 10680), 3);
            Meter.AddItem(archiv.CreateItemMidPowep(27, 10683), 3);
            Meter.AddItem(archiv.CreateItemMaxPowep(28, 10684), 3);

            Meter.AddItem(archiv.CreateItemMax(16, 1306), 0);
        }
        public virtual void CreateFuncSection()
        {
        }
        public virtual void CreateTimeSection()
        {
            // Time is read and set through the TimeSPODES implementation.
            Meter.Time = new TimeSPODES();
        }
        public virtual void CreateJournalSection()
        {
            // Each journal gets its own ID and caption ID; the final true argument is passed
            // through to the Module1 factory.
            Meter.AddItem(Module1.CreateVoltageJournal(2020, 10000, true));
            Meter.AddItem(Module1.CreateSpodesJournal1(2021, 10001, true));
            Meter.AddItem(Module1.CreateSpodesJournal2(2014, 10002, true));
            Meter.AddItem(Module1.CreateSpodesJournal4(2008, 10004, true));
            Meter.AddItem(Module1.CreateSpodesJournal7(2025, 20947, true));
            Meter.AddItem(Module1.CreateWriteJournal(2011, 20934, true));
            Meter.AddItem(Module1.CreateCommEventsJournal5(2015, 10005, true));
            Meter.AddItem(Module1.CreateCommEventsJournal6(2016, 10006, true));
            Meter.AddItem(Module1.CreateTanLimitJournal(2022, 10007, true));
            Meter.AddItem(Module1.qy(2027, 20944, true));
            Meter.AddItem(Module1.qz(2028, 10009, true));
            Meter.AddItem(JournalQual.CreateJournal(2002));
            Meter.AddItem(Module1.CreateSpodesJournal8(2023, 20945, true));
            Meter.AddItem(Module1.CreateInOutEventsJournal(2026, 10010, true));
            // The voltage-difference journal uses the _208 variant, and the other quality journals
            // come from the same factory.
            Meter.AddItem(JournalsQualityNewGost.CreateJournalDiffU_208(2003, 20000, true));
            Meter.AddItem(JournalsQualityNewGost.CreateJournalUpU(2004, 20001, true));
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakU(2005, 20002, true));
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakCounts(2006, 20037, true));
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakTimes(2007, 20036, true));

            Meter.AddItem(JournalDataMonths.CreateJournal(16));
        }



        #region IMeter Members


        #endregion
    }


    partial class StateItemSpodesRele
    {
        /// <summary>
        /// Builds the relay state with two groups. Both read value 6002; one handles switching and
        /// the other the block state.
        /// </summary>
        public static State.StateItem GetItem(int idItem)
        {
            State.StateItem item = new State.StateItem(idItem, (int)CaptionStateEnum.STATE_RELE, true);// Состояние реле 
            //------------------------------------------------
            Config.Viewer viewerStateItem1 = new Config.Viewer();
            // The first viewer is added to the item before any group exists. The switch parameters
            // below refer to it as viewer 0.
            viewerStateItem1.AddItem(10751, 1);
            viewerStateItem1.AddItem(10752, 1);
            viewerStateItem1.AddItem(10753, 1);
            item.AddViewer(viewerStateItem1);

            Config.Viewer viewerStateItem = new Config.Viewer();
            viewerStateItem.AddItem((int)ConfigIDEnum.RELE_TIMEOUT, 1);
            viewerStateItem.AddItem((int)ConfigIDEnum.RELE_LOGIC, 1);
            viewerStateItem.AddItem((int)ConfigIDEnum.RELE_DELAY, 1);
            viewerStateItem.AddItem((int)ConfigIDEnum.RELE_PASSW, 1);
            viewerStateItem.AddItem((int)ConfigIDEnum.RELE_GLASS, 1);
            item.AddViewer(viewerStateItem);

            State.StateGroup stateGroup1 = new State.StateGroup(3853);
            stateGroup1.AddValue(6002);// (int)ReadDataEnum.RELAY1_INFO

            State.StateParametr State1Parametr1 = new State.StateParametr((int)CaptionStateEnum.STATE_PARAMETR1_RELE_1, 0);// "ВКЛЮЧИТЬ",
            // Viewer index 0 refers to the first viewer added to this item.
            State1Parametr1.AddViewer(0);
            stateGroup1.AddParametr(State1Parametr1);

            State.StateParametr State1Parametr2 = new State.StateParametr((int)CaptionStateEnum.STATE_PARAMETR1_RELE_2, 0);// "ВЫКЛЮЧИТЬ",
            // Index 1 refers to the relay configuration viewer (timeout, logic, delay, password,
            // glass).
            State1Parametr2.AddViewer(1);
            stateGroup1.AddParametr(State1Parametr2);


            stateGroup1.OnGetGroupValue += new State.StateGroup.GetGroupValueExecute(GetReleState_EventExecute);
            item.AddGroup(stateGroup1);
            //------------------------------------------------
            Config.Viewer viewer = new Config.Viewer();
            viewer.AddItem((int)ConfigIDEnum.RELE1_TIMEOUT, 1);
            viewer.AddItem((int)ConfigIDEnum.RELE1_LOGIC, 1);
            viewer.AddItem((int)ConfigIDEnum.RELE1_DELAY, 1);
            viewer.AddItem((int)ConfigIDEnum.RELE1_PASSW, 1);

            // The index returned by AddViewer is kept, so the block parameter points at this
            // viewer without relying on a fixed position.
            int id = item.AddViewer(viewer);
            State.StateGroup stateGroup2 = new State.StateGroup((int)StateGroupIDEnum.RELE_STATE_BLOCK6_18);
            stateGroup2.AddValue(6002);// (int)ReadDataEnum.RELAY1_INFO


            State.StateParametr State2Parametr1 = new State.StateParametr((int)CaptionStateEnum.STATE_PARAMETR6_18_RELE_STATE, 0);// "ВКЛЮЧИТЬ",
            State2Parametr1.AddViewer(id);
            stateGroup2.AddParametr(State2Parametr1);


            stateGroup2.OnGetGroupValue += new State.StateGroup.GetGroupValueExecute(GetReleStateBlock6_18_EventExecute);
            item.AddGroup(stateGroup2);

            return item;
        }
    }
    #region комманды
    class CommandItemRelayLoadCommand : Command.CommandItem
    {
        /// <summary>
        /// Builds the relay on/off command. Its parameter value is read from the editor registered
        /// here.
        /// </summary>
        public static Command.CommandItem CreateItem(int id, int captionID, bool visible)
        {
            Command.CommandItem item = new Command.CommandItem(id, captionID, visible);
            Config.Editor editor = new Config.Editor();
            // The second argument gives the row order: relay 1 first, then relay 2.
            editor.AddItem(8106, 0);//#Реле1#
            editor.AddItem(8105, 1);//Реле2

            // Registering the editor returns its ID, and the command value uses that ID to find
            // which configuration supplies the parameter.
            RelayLoadCommandValue value = new RelayLoadCommandValue((int)CommandEnum.RELE_ON_OFF, item.AddEditor(editor));//RELE1_SWITCH - параметр команды задавания включения , //editorID - id конфигурации, из которой считывается значение параметра
            item.AddValue(value);
            return item;
        }

    }
    #endregion
}
