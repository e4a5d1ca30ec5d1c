/*
 * Builds the description of one meter variant by filling a ZALTETRA_Meter, which the constructor
 * creates, through separate Create*Section calls. The calls add info entries, three state items, a
 * configuration tree with tariff schedule and profile nodes, a group of relay commands and a group
 * of button commands, data items from four reader objects, a time object and one journal. Every
 * section method writes through the Meter property, so the meter that property holds when a
 * section runs receives that section's items. The reader fields stay null until CreateDataSection
 * runs.
 */
using Zaltetra;
using Zaltetra.Config;
using Zaltetra.Data;
using Zaltetra.Command;
using Zaltetra.State;


namespace dlms_vers_v1
{
    /// <summary>
    /// Setup for the first protocol variant; each Create*Section method fills one part of the
    /// shared ZALTETRA_Meter.
    /// </summary>
    class Ce208Dlmsv1 : IMeter
    {
        /// <summary>
        /// These reader objects are created in CreateDataSection, and each one supplies the
        /// DataItem instances that are added to the meter.
        /// </summary>
        private ReadDataQual readDataQual;
        private ReadDataCurrent208 readCurrData;
        private ReadDataArhiv readDataArhiv;
        private ReadDataPrf readDataPrf;

        /// <summary>
        /// Backing store for Meter. The constructor sets it, so it is non-null unless a caller
        /// assigns null through the setter.
        /// </summary>
        private ZALTETRA_Meter _meter;

        public Ce208Dlmsv1()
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
            // Entries 2501 and 2502 are both InfoSnumb with the same logical name and differ in id
            // and final flag. The logical names mix comma and dot separators and are passed as
            // written.
            Meter.Info.AddInfoItem(new InfoSnumb(2501, "SNUMB()", "0,0,96,1,0,255", "", false));
            Meter.Info.AddInfoItem(new InfoItemSimple(2500, "FWDAT()", "1.0.0.2.0.255", ""));
            Meter.Info.AddInfoItem(new InfoItemSimple(4000, "ID_FW()", "0.0.96.1.2.255"));
              Meter.Info.AddInfoItem(new InfoSnumb(2502, "SNUMB()", "0,0,96,1,0,255", true));
              Meter.Info.AddInfoItem(new InfoMODEL(7949, "MODEL()", "0.0.96.1.3.255"));
        }

        public void CreateStateSection()
        {
            // The CurrentStateItemSpds class in dlms_vers_v3 is reached by full name because this
            // file imports only Zaltetra namespaces.
            Meter.AddItem(StateItemDlmsV1Tarif.GetItem(60));
            Meter.AddItem(StateItemDlmsV1ImpPered.GetItem(58));
            Meter.AddItem(dlms_vers_v3.CurrentStateItemSpds.GetItemDlms(10000));
        }

        public void CreateConfigSection()
        {
            // The handle returned here is the parent argument of the two schedule nodes below, so
            // this node has to be created first. The value -1 is passed where a node has no
            // parent.
            int treeConfigItem = Meter.AddTreeItem(885, true, -1, SectionType.CONFIG);
            Meter.AddItem(new CActivateTarifItem(94, false), treeConfigItem);

            int treeGrfA = Meter.AddTreeItem(887, true, treeConfigItem, SectionType.CONFIG);
            int treeGrfR = Meter.AddTreeItem(888, true, treeConfigItem, SectionType.CONFIG);

            Meter.AddItem(new CGrfItem(95, 0), treeGrfA);
            Meter.AddItem(new CSesonsItem(96, 0, false), treeGrfA);

            Meter.AddItem(new CGrfItem(98, 1), treeGrfR);
            Meter.AddItem(new CSesonsItem(99, 1, false), treeGrfR);
            //Prf
            int treePrf = Meter.AddTreeItem(4516, true, -1, SectionType.CONFIG);
            // Both profile items go under their own top-level node, which is created separately
            // from the tariff tree.
            Meter.AddItem(CPrfItem.CreateActiveItem(887, 14), treePrf);
            Meter.AddItem(CPrfItem.CreatePassiveItem(888, 24), treePrf);
            // This item is added with no tree argument, unlike the other configuration items.
            Meter.AddItem(new CProtItem(50));
        }

        public void CreateCommandSection()
        {
            int treeRele = Meter.AddTreeItem(3134, true, -1, SectionType.COMMAND);
            int treeBtn = Meter.AddTreeItem(3115, true, -1, SectionType.COMMAND);
            // Builds four relay commands for i = 1..4. The first two constructor values are i + 6
            // and i + 3100, so i = 1 gives (7, 3101) and i = 4 gives (10, 3104). Each command gets
            // a new two-entry editor, and the value receives the handle returned by AddEditor plus
            // the channel number i.
            for (int i = 1; i <= 4; i++)
            {
                CommandItem command3 = new CommandItem(i + 6, i + 6 + 3094, true);
                ListEditor anEditor = new ListEditor();
                anEditor.AddItem(3107, 0L);
                anEditor.AddItem(3108, 1L);
                RelayCommandValue value5 = new RelayCommandValue(3134, command3.AddEditor(anEditor), i);
                command3.AddValue(value5);
                Meter.AddItem(command3, treeRele);
            }


            // One editor instance is shared by all four button commands, whereas the relay loop
            // builds a new editor for each command.
            ListEditor bEditor = new ListEditor();
            bEditor.AddItem(3117, 0L);
            bEditor.AddItem(3118, 1L);

            for (int i = 1; i <= 4; i++)
            {
                // The values i + 20 and i + 3100 give (21, 3101) for i = 1 through (24, 3104) for
                // i = 4, so the second values match those of the relay commands.
                CommandItem command = new CommandItem(i + 20, i + 20 + 3080, true);
                ReleBtnCommandValue value2 = new ReleBtnCommandValue(3116, command.AddEditor(bEditor), i);
                command.AddValue(value2);
                Meter.AddItem(command, treeBtn);
            }
        }
        public void CreateDataSection()
        {
            //Создание объектов данных.
            readDataQual = new ReadDataQual();
            readCurrData = new ReadDataCurrent208();
            readDataArhiv = new ReadDataArhiv();
            readDataPrf = new ReadDataPrf();
            // Creates three top-level data nodes in order. Their returned values are not kept, and
            // the items below are placed with the literals 0, 1 and 2 instead.
            Meter.AddTreeItem(1310, true, -1, SectionType.DATA);
            Meter.AddTreeItem(1311, true, -1, SectionType.DATA);
            Meter.AddTreeItem(1312, true, -1, SectionType.DATA);

            Meter.AddItem(readDataQual.CreateItem208(20), 2);
            Meter.AddItem(readCurrData.CreateItem(5, 1307), 0);
            Meter.AddItem(readDataArhiv.CreateItem(12, 1300, 4, 4), 0);
            Meter.AddItem(readDataArhiv.CreateItem(13, 1302, 5, 4), 0);
            Meter.AddItem(readDataPrf.CreateItem(25, 7910), 1);
        }

        public void CreateFuncSection()
        {
        }
        public void CreateTimeSection()
        {
            Meter.Time = new TimeDLMSv1();
        }
        public void CreateJournalSection()
        {
            // The journal factory is in dlms_vers_v2 and is reached by full name for the same
            // reason as the state item above.
            Meter.AddItem(dlms_vers_v2.JJournalsDlmsV1SMP.CreateJournalSmp(0));
        }
    }
}
