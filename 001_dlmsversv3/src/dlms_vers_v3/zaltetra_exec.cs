/*
 * Describes one meter model to the host by filling the Meter object section by section: info,
 * state, configuration, commands, data, time and journals, plus an empty function section. Every
 * Create method adds to the object returned by Meter, so a different meter must be assigned before
 * these calls; replacing it afterwards leaves the earlier additions on the old object. Most items
 * come from factories and classes elsewhere in the program and are only placed and captioned here.
 * COffLimTarifCommandItem at the end provides the tariff limit commands.
 */
using Zaltetra;
using Zaltetra.Config;
using Zaltetra.Command;
using Zaltetra.State;
using ZALTETRA_Config = Zaltetra.Config;
using ZALTETRA_Command = Zaltetra.Command;

namespace dlms_vers_v3
{
    class Ce308Cuba : Zaltetra.IMeter
    {


        /// <summary>
        /// A meter exists from construction, so the Create methods work even if the setter is never
        /// used.
        /// </summary>
        ZALTETRA_Meter _meter = new ZALTETRA_Meter();

        public virtual ZALTETRA_Meter Meter
        {
            set { _meter = value;            }
            get { return _meter; }            
        }

        public virtual void CreateInfoSection()
        {            
            // Each entry pairs a caption number with an OBIS code, a number and a display type;
            // the software version and CRC entries have no OBIS code.
            Meter.Info.AddInfoItem(new InfoSpodes(9000, "0,0,96,1,0,255", 1, InfoDateType.INT));
            Meter.Info.AddInfoItem(new InfoSpodes(9001, "0.0.96.1.1.255", 1, InfoDateType.DEC));
            Meter.Info.AddInfoItem(new InfoSpodes(9002, "0.0.96.1.2.255", 1, InfoDateType.DEC));
            Meter.Info.AddInfoItem(new InfoSpodes(9003, "0.0.96.1.3.255", 1, InfoDateType.DEC));
            Meter.Info.AddInfoItem(new InfoSpodes(9004, "0.0.96.1.4.255", 1, InfoDateType.FWAdd));
            Meter.Info.AddInfoItem(new InfoSpodes(9016, "0.0.96.1.5.255", 1, InfoDateType.FWAdd));
            Meter.Info.AddInfoItem(new InfoSpodes(4001, "", 1, InfoDateType.SOFT_VER));            
            Meter.Info.AddInfoItem(new InfoSpodes(9005, "", 1, InfoDateType.CRC));
            Meter.Info.AddInfoItem(new InfoSpodes(9006, "1.0.0.4.2.255", 1, InfoDateType.DEC));
            Meter.Info.AddInfoItem(new InfoSpodes(9007, "1.0.0.4.3.255", 1, InfoDateType.DEC));            
            Meter.Info.AddInfoItem(new InfoSpodes(9008, "0.0.96.1.10.255", 1, InfoDateType.DEC));
            Meter.Info.AddInfoItem(new InfoSpodes(9009, "1.0.0.6.0.255", 3, InfoDateType.DEC));
            Meter.Info.AddInfoItem(new InfoSpodes(9010, "1.0.0.6.1.255", 3, InfoDateType.DEC));
            Meter.Info.AddInfoItem(new InfoSpodes(9011, "1.0.0.6.2.255", 3, InfoDateType.DEC));
            Meter.Info.AddInfoItem(new InfoSpodes(9012, "1.0.0.6.3.255", 3, InfoDateType.DEC));
            Meter.Info.AddInfoItem(new InfoSpodes(9013, "1.0.0.6.4.255", 3, InfoDateType.DEC));            
            Meter.Info.AddInfoItem(new InfoSpodes(9014, "1.0.0.3.3.255", 1, InfoDateType.DEC));
            Meter.Info.AddInfoItem(new InfoSpodes(9015, "1.0.0.3.4.255", 1, InfoDateType.DEC));
            // Caption 2502 reads the same code as caption 9000 but shows it as BCD16 rather than
            // INT.
            Meter.Info.AddInfoItem(new InfoSpodes(2502, "0,0,96,1,0,255", 1, InfoDateType.BCD16));
        }

        public virtual void CreateStateSection()
        {
            StateItem sItem = StateGeneral.GetItem(0);

            // All state items pass -1 as the second argument, unlike the data section, whose items
            // pass 0 to 3.
            Meter.AddItem(sItem, -1);
            Meter.AddItem(StateItemSpodesRele.GetItem(75), -1);
            Meter.AddItem(ConfigDatesStateItem.GetItem(9808, 9050, true), -1);
            Meter.AddItem(StateOpenCover.GetItem(9806, 9070, true), -1);
            Meter.AddItem(StatePke.GetItem(9807, 20040, true), -1);
            Meter.AddItem(PushStateItem.GetItem(9803, 20152, true), -1);     
            Meter.AddItem(StateItemVect.GetItem(10001, true), -1);
            Meter.AddItem(CurrentStateItemSpds.GetItemSpds(10000, true), -1);            
        }

        public virtual void CreateConfigSection()
        {
            // The limits page here is the base CLimUItem with id 44 and caption 10655, not
            // CLimUItem_V10.
            Meter.AddItem(new СAccountingItem(109), -1);
            Meter.AddItem(new CLimUItem(44, 10655, true), -1);            
            Meter.AddItem(new CReleItem(42), -1);            
            Meter.AddItem(new CPkeItem(30), -1);
            Meter.AddItem(new CCommItem(50, 8180), -1);
        }

        public virtual void CreateCommandSection()
        {
            ZALTETRA_Command.CommandItem cItem;
            ZALTETRA_Config.EditorYesNo edYesNo;
            int commandsEditor;
            ZALTETRA_Command.CommandItem cItem2;
            ZALTETRA_Config.EditorCheckBoxs chkb;
            CntResetCommandValue tResetCmd;
            cItem = new ZALTETRA_Command.CommandItem(1092, 3104, true);
            edYesNo = new ZALTETRA_Config.EditorYesNo();
            // The relay command's editor offers 8106 as 0 and 8105 as 1; the command value finds
            // it through the index returned by AddEditor.
            edYesNo.AddItem(8106, 0U);
            edYesNo.AddItem(8105, 1U);
            commandsEditor = cItem.AddEditor(edYesNo);
            RelayLoadCommandValue value = new RelayLoadCommandValue(3134, commandsEditor);
            cItem.AddValue(value);
            Meter.AddItem(cItem, -1);
            cItem2 = new ZALTETRA_Command.CommandItem(1090, 20041, true);
            chkb = new ZALTETRA_Config.EditorCheckBoxs();
            // The counter reset command shows two checkboxes, captions 20043 and 20039, both with
            // value 1.
            chkb.AddItem(20043, 1U);
            chkb.AddItem(20039, 1U);            
            tResetCmd = new CntResetCommandValue(20042, cItem2.AddEditor(chkb));
            cItem2.AddValue(tResetCmd);
            Meter.AddItem(cItem2, -1);            
            // Adds the tariff limit off command with id 94 and caption 20170.
            Meter.AddItem(COffLimTarifCommandItem.CreateItem(94 , 20170), -1);
        }

        public virtual void CreateDataSection()
        {
            SpodesDataArchiv arch;
            ReadDataCurrent newCurr;
            SpodesDataQual cq = new SpodesDataQual();
            newCurr = new ReadDataCurrent();
            arch = new SpodesDataArchiv();            
            // The indices 0 to 3 passed to AddItem below follow the order of these four entries.
            // Current readings and the month, day and maximum archives use 0, and the profile uses
            // 1. The quality data uses 2, and the last profile and the mean and maximum power use
            // 3.
            Meter.AddTreeItem(1310, true, -1, SectionType.DATA);
            Meter.AddTreeItem(1311, true, -1, SectionType.DATA);            
            Meter.AddTreeItem(1312, true, -1, SectionType.DATA);
            Meter.AddTreeItem(1313, true, -1, SectionType.DATA);
            Meter.AddItem(newCurr.CreateItemCuba(5, 8709), 0);
            Meter.AddItem(cq.CreateItem(20), 2);
            Meter.AddItem(arch.CreateItemMonth(12, 8719), 0);
            Meter.AddItem(arch.CreateItemDay(10, 8721), 0);
            Meter.AddItem(arch.CreateItemPrf(25, 7910), 1);
            Meter.AddItem(arch.CreateItemPrfLast(26, 10680), 3);
            Meter.AddItem(arch.CreateItemMidPowep(27, 10683), 3);
            Meter.AddItem(arch.CreateItemMaxPowep(28, 10684), 3);
            Meter.AddItem(arch.CreateItemMax(16, 1306), 0);
        }

        public virtual void CreateFuncSection()
        {
        }

        public virtual void CreateTimeSection()
        {            
            // The time section is a single object assigned to Meter.Time rather than an added
            // item.
            Meter.Time = new TimeSPODES();
        }

        public virtual void CreateJournalSection()
        {
            // These constants are used only as caption numbers for the journals below, one journal
            // each.
            const int RUS_OR_ENG_TEXT = 10000;
            const int NUM_VERS = 10001;
            const int NUM_JOURNALS = 10002;
            const int VECT_ENERGY = 10004;
            const int CHECKSUM_DOC = 10005;
            const int STATE_NOW = 10006;
            const int ALARM_TIME = 10010;

            Meter.AddItem(Module1.CreateVoltageJournal(2020, RUS_OR_ENG_TEXT, true), -1); // 2020 10000 
            Meter.AddItem(Module1.CreateSpodesJournal1(2021, NUM_VERS, true), -1); // 2021 10001 
            Meter.AddItem(Module1.CreateSpodesJournal2(2014, NUM_JOURNALS, true), -1); // 2014 10002 
            Meter.AddItem(Module1.CreateSpodesJournal4(2008, VECT_ENERGY, true), -1); // 2008 10004 
            Meter.AddItem(Module1.CreateSpodesJournal7(2025, 20947, true), -1); // 2025 20947 
            Meter.AddItem(Module1.CreateWriteJournal(2011, 20934, true), -1); // 2011 20934 
            Meter.AddItem(Module1.CreateCommEventsJournal5(2015, CHECKSUM_DOC, true), -1); // 2015 10005 
            Meter.AddItem(Module1.CreateCommEventsJournal6(2016, STATE_NOW, true), -1); // 2016 10006
            // The quality journal and the month journal take only an id; the others pass an id, a
            // caption and visibility.
            Meter.AddItem(JournalQual.CreateJournal(2002), -1);
            Meter.AddItem(Module1.CreateSpodesJournal8(2023, 20945, true), -1); // 2023 20945 
            Meter.AddItem(Module1.CreateInOutEventsJournal(2026, ALARM_TIME, true), -1);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalDiffU_308(2003, 20000, true), -1);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalUpU(2004, 20001, true), -1);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakU(2005, 20002, true), -1);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakCounts(2006, 20037, true), -1);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakTimes(2007, 20036, true), -1);            
            Meter.AddItem(JournalDataMonths.CreateJournal(16), -1);
        }     
    }

    class COffLimTarifCommandItem : ZALTETRA_Command.CommandItem
    {
        public static ZALTETRA_Command.CommandItem CreateItem(int id, int captionID)
        {
            ZALTETRA_Command.CommandItem ci = new ZALTETRA_Command.CommandItem(id, captionID, true);
            // The command value's caption is fixed at 20170 whatever captionID is given; the item
            // itself uses captionID and is always visible.
            COffLimTarifCommandValue cmd = new COffLimTarifCommandValue(20170, ci.AddEditor(new EditorSelectItems(0U, 0U)));
            ci.AddValue(cmd);
            return ci;
        }

        public static ZALTETRA_Command.CommandItem CreateItemOn(int id, int captionID)
        {
            ZALTETRA_Command.CommandItem ci = new ZALTETRA_Command.CommandItem(id, captionID, true);
            // Same shape as CreateItem, but with COnLimTarifCommandValue and the fixed value
            // caption 20171.
            COnLimTarifCommandValue cmd = new COnLimTarifCommandValue(20171, ci.AddEditor(new EditorSelectItems(0U, 0U)));
            ci.AddValue(cmd);
            return ci;
        }
    }
}
