/*
 * Describes a simpler variant of the meter to the Zaltetra framework by filling the ZALTETRA_Meter
 * behind Meter. Tree nodes appear only for the tariff settings and the four DATA groups, and
 * CreateFuncSection adds nothing. Two of the three command items are assembled by hand from
 * CommandItem, ListEditor and a value object, while the rest of the file uses factories.
 */
namespace dlms_vers_v3
{
    class Ce308Spodes : Zaltetra.IMeter
    {

        Zaltetra.ZALTETRA_Meter _meter = new Zaltetra.ZALTETRA_Meter();

        /// <summary>
        /// Create methods read the meter through this property on every call, so replacing it
        /// redirects all later additions.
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
        /// Eighteen info entries. The MANUF_INFO entry 2502 reuses the address string of entry
        /// 9000, and the MDT_NAME and SPACE_LINE entries pass an empty string.
        /// </summary>
        public void CreateInfoSection()
        {
            Meter.Info.AddInfoItem(new InfoSpodes(9000, "0,0,96,1,0,255", 1));
            Meter.Info.AddInfoItem(new InfoSpodes(9001, "0.0.96.1.1.255", 1, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(9002, "0.0.96.1.2.255", 1, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(9003, "0.0.96.1.3.255", 1, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(9004, "0.0.96.1.4.255", 1, InfoDateType.MDT_RELEASE));
            Meter.Info.AddInfoItem(new InfoSpodes(4001, "", 1, InfoDateType.MDT_NAME));
            Meter.Info.AddInfoItem(new InfoSpodes(9005, "", 1, InfoDateType.SPACE_LINE));
            Meter.Info.AddInfoItem(new InfoSpodes(9006, "1.0.0.4.2.255", 1, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(9007, "1.0.0.4.3.255", 1, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(9008, "0.0.96.1.10.255", 1, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(9009, "1.0.0.6.0.255", 3, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(9010, "1.0.0.6.1.255", 3, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(9011, "1.0.0.6.2.255", 3, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(9012, "1.0.0.6.3.255", 3, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(9013, "1.0.0.6.4.255", 3, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(9014, "1.0.0.3.3.255", 1, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(9015, "1.0.0.3.4.255", 1, InfoDateType.CHAR));
            Meter.Info.AddInfoItem(new InfoSpodes(2502, "0,0,96,1,0,255", 1, InfoDateType.MANUF_INFO));
           
        }

        /// <summary>
        /// All state items are added at -1. Relay state comes from StateItemSpodesRele with a
        /// single argument, and vectors come from StateItemVect.GetItem rather than GetItemSpds2.
        /// </summary>
        public void CreateStateSection()
        {
            Zaltetra.State.StateItem generalState = StateGeneral.GetItem(0);
            Meter.AddItem(generalState, -1);

            // реле
            Meter.AddItem(StateItemSpodesRele.GetItem(75), -1);

            
            Meter.AddItem(ConfigDatesStateItem.GetItem(9808, 9050, true), -1);   
            Meter.AddItem(StateOpenCover.GetItem(9806, 9070, true), -1);
            Meter.AddItem(StatePke.GetItem(9807, 20040, true), -1);
            Meter.AddItem(PushStateItem.GetItem(9803, 20152, true), -1);   
        
            Meter.AddItem(StateItemVect.GetItem(10001, true), -1);
            Meter.AddItem(CurrentStateItemSpds.GetItemSpds(10000, true), -1);    
        }

        public void CreateConfigSection()
        {
            // общие настройки
            Meter.AddItem(new СAccountingItem(43), -1);
                Meter.AddItem(new CTimeItem(0), -1);
            // aa1 holds the activation item directly, plus two schedule nodes, xxx and ccc, whose
            // items differ only by the 0 or 1 second argument.
            int aa1 = Meter.AddTreeItem(885, true, -1, Zaltetra.SectionType.CONFIG);
            Meter.AddItem(new dlms_vers_v1.CActivateTarifItem(94, true), aa1);
            int xxx = Meter.AddTreeItem(887, true, aa1, Zaltetra.SectionType.CONFIG);
            int ccc = Meter.AddTreeItem(888, true, aa1, Zaltetra.SectionType.CONFIG);

            Meter.AddItem(new dlms_vers_v1.CGrfItem(95, 0), xxx);
            Meter.AddItem(new dlms_vers_v1.CSesonsItem(96, 0, true), xxx);
            Meter.AddItem(new dlms_vers_v1.CGrfItem(98, 1), ccc);
            Meter.AddItem(new dlms_vers_v1.CSesonsItem(99, 1, true), ccc);
            Meter.AddItem(new CExdaysItemSPODES(97), aa1);

            Meter.AddItem(new CLimUItem(44, 10655, true), -1);
            

            Meter.AddItem(new CReleItem(42), -1);
    
            Meter.AddItem(new CPkeItem1_9(30), -1);
            Meter.AddItem(new CCommItem(50, 8180), -1);
            Meter.AddItem(new CPushItem(103, 20115, true), -1);      
        }

        /// <summary>
        /// Builds two commands by the same steps: create a CommandItem, fill a ListEditor with
        /// text-ID and value pairs, register the editor with AddEditor, pass its result into a
        /// value object, add that value, then add the command at -1.
        /// </summary>
        public void CreateCommandSection()
        {
            // реле 

            Zaltetra.Config.ListEditor resetEditor;
            Zaltetra.Command.CommandItem resetCommand;
            Zaltetra.Config.ListEditor relayEditor;
            // The relay list maps text 8106 to 0 and 8105 to 1. The result of AddEditor is what
            // RelayLoadCommandValue receives, so the editor must be registered before the value is
            // built.
            Zaltetra.Command.CommandItem relayCommand = new Zaltetra.Command.CommandItem(1092, 3104, true);
            relayEditor = new Zaltetra.Config.ListEditor();
                relayEditor.AddItem(8106, 0L);
                relayEditor.AddItem(8105, 1L);
                RelayLoadCommandValue relayValue = new RelayLoadCommandValue(3134, relayCommand.AddEditor(relayEditor));
                relayCommand.AddValue(relayValue);
            Meter.AddItem(relayCommand, -1);

            // обнуление
            resetCommand = new Zaltetra.Command.CommandItem(1090, 20041, true);
            // Both list entries here are given the value 1.
            resetEditor = new Zaltetra.Config.ListEditor();
                resetEditor.AddItem(20043, 1L);
                resetEditor.AddItem(20039, 1L);
                CntResetCommandValue resetValue = new CntResetCommandValue(20042, resetCommand.AddEditor(resetEditor));
                resetCommand.AddValue(resetValue);
            Meter.AddItem(resetCommand, -1);

            // Uses the CreateItemV1 factory; the other meter file uses CreateItem for the same ID
            // 1093.
            Meter.AddItem(PushCommandItem.CreateItemV1(1093, 20153, true), -1);     
        }

        /// <summary>
        /// As in the other meter file, the four DATA nodes are made first and the items below name
        /// their parents by the literals 0 to 3 rather than by returned handles, so the two must be
        /// kept consistent.
        /// </summary>
        public void CreateDataSection()
        {
            ReadDataCurrent current;
            SpodesDataArchiv archive;


            SpodesDataQual qual = new SpodesDataQual();

            current = new ReadDataCurrent();
            archive = new SpodesDataArchiv();

            Meter.AddTreeItem(1310, true, -1, Zaltetra.SectionType.DATA);
            Meter.AddTreeItem(1311, true, -1, Zaltetra.SectionType.DATA);
            Meter.AddTreeItem(1312, true, -1, Zaltetra.SectionType.DATA);
            Meter.AddTreeItem(1313, true, -1, Zaltetra.SectionType.DATA);

            // These factories take only an ID and a text number, with no trailing flag.
            Meter.AddItem(current.CreateItem(5, 8709), 0);
            Meter.AddItem(qual.CreateItem(20), 2);       
            Meter.AddItem(archive.CreateItemMonthByTarifsAllN(12, 8719), 0);
            Meter.AddItem(archive.CreateItemDayByTarifs_AllN(10, 8721), 0);
            Meter.AddItem(archive.CreateItemPrf(25, 7910), 1);
            Meter.AddItem(archive.CreateItemPrfLast(26, 10680), 3);
            Meter.AddItem(archive.CreateItemMidPowep(27, 10683), 3);
            Meter.AddItem(archive.CreateItemMaxPowep(28, 10684), 3);
            Meter.AddItem(archive.CreateItemMax(16, 1306), 0);
        }

        /// <summary>
        /// Left empty, so this model gets no function tree.
        /// </summary>
        public void CreateFuncSection()
        {          
        }

        public void CreateTimeSection()
        {
            Meter.Time = new TimeSPODES();
        }

        /// <summary>
        /// Journals at -1, mostly from the Ce308-specific Module1 factories.
        /// JournalQual.CreateJournal and JournalDataMonths.CreateJournal take only an ID.
        /// </summary>
        public void CreateJournalSection()
        {
            Meter.AddItem(Module1.CreateCe308VoltageJournal(2020, 10000, true), -1);
            Meter.AddItem(Module1.CreateSpodesJournal1(2021, 10001, true), -1);
            Meter.AddItem(Module1.CreateSpodesJournal2(2014, 10002, true), -1);
            Meter.AddItem(Module1.CreateSpodesJournal4(2008, 10004, true), -1);
            Meter.AddItem(Module1.CreateCe308SpodesJournal7(2025, 20947, true), -1);
            Meter.AddItem(Module1.CreateCe308WriteJournal(2011, 20934, true), -1);
            Meter.AddItem(Module1.CreateCe308CommEventsJournal5(2015, 10005, true), -1);
            Meter.AddItem(Module1.CreateCe308CommEventsJournal6(2016, 10006, true), -1);
            Meter.AddItem(JournalQual.CreateJournal(2002), -1);
            Meter.AddItem(Module1.CreateCe308SpodesJournal8(2023, 20945, true), -1);
            Meter.AddItem(Module1.CreateCe308InOutEventsJournal(2026, 10010, true), -1);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalDiffU_308(2003, 20000, true), -1);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalUpU(2004, 20001, true), -1);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakU(2005, 20002, true), -1);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakCounts(2006, 20037, true), -1);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakTimes(2007, 20036, true), -1);
            Meter.AddItem(JournalDataMonths.CreateJournal(16), -1);
        }
    }
}
