/*
 * Describes the SMP variant by filling a ZALTETRA_Meter that the constructor creates. The sections
 * add info entries, two state items, one relay-load command, data items from three reader objects,
 * a TimeIecDlms time object and one journal, and the configuration section adds nothing. As in
 * Ce208Dlmsv1, each section writes through the Meter property, and the reader fields are assigned
 * only in CreateDataSection.
 */
using Zaltetra;
using Zaltetra.Config;
using Zaltetra.Data;
using Zaltetra.Command;
using Zaltetra.State;
using dlms_vers_v1;
using dlms_vers_v3;
namespace dlms_vers_v2
{
    class ce208smpC2 : IMeter
    {
        private ReadDataSMPQual readDataQual;
        private ReadDataSMPCurrent readCurrData;
        private ReadDataSMPArchiv readArchivData;

        private ZALTETRA_Meter _meter;

        public ce208smpC2()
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
            string strN;

            // The same local is passed as both the name and the last argument of the first two
            // entries.
            strN = "";
            Meter.Info.AddInfoItem(new InfoSnumb(2501, strN, "0,0,96,1,0,255", strN, false));
            strN = "";

            Meter.Info.AddInfoItem(new InfoItemSimple(8101, strN, "0,0,96,1,2,255", strN));
            // Like the InfoMODEL entry in Ce208Dlmsv1, this model entry uses the 96.1.3 logical
            // name, written here with commas.
            Meter.Info.AddInfoItem(new InfoItemDlmsModel(8102, "0,0,96,1,3,255"));
              Meter.Info.AddInfoItem(new InfoSnumb(2502, "SNUMB()", "0,0,96,1,0,255", true));
        }

        public void CreateStateSection()
        {
            Meter.AddItem(StateItemSMPRele.GetItem(75));
            Meter.AddItem(dlms_vers_v3.CurrentStateItemSpds.GetItem208SmpC2(10000));
        }

        public void CreateConfigSection()
        {
        }

        public void CreateCommandSection()
        {
            // The command value is built with the handle that AddEditor returns, so the editor has
            // to be attached before the value is created. The command is then added at the top
            // level with no tree argument.
            CommandItem item = new CommandItem(9, 0xc20, true);
            ListEditor editor = new ListEditor();
            editor.AddItem(0x1FAA, 0L);
            editor.AddItem(0x1fa9, 1L);
            RelayLoadSMPCommandValue relayLoadSMPCommandValue1 = new RelayLoadSMPCommandValue(0x0c3e, item.AddEditor(editor));
            item.AddValue(relayLoadSMPCommandValue1);
            Meter.AddItem(item);
        }

        public void CreateDataSection()
        {
            // Creates three top-level data nodes. Items below are placed with literals: the
            // current and archive items under 0, the profile under 1 and quality under 2.
            Meter.AddTreeItem(1310, true, -1, SectionType.DATA);
            Meter.AddTreeItem(1311, true, -1, SectionType.DATA);
            Meter.AddTreeItem(1312, true, -1, SectionType.DATA);

            readDataQual = new ReadDataSMPQual();
            readCurrData = new ReadDataSMPCurrent();
            readArchivData = new ReadDataSMPArchiv();

            Meter.AddItem(readCurrData.CreateItemSummChanel(5, 0x2205), 0);
            Meter.AddItem(readCurrData.CreateItemAplus(0x32, 0x2206), 0);

            // All four archive items and the profile item come from one reader instance.
            Meter.AddItem(readArchivData.CreateItemMonth208smp(0x0c, 0x220f), 0);
            Meter.AddItem(readArchivData.CreateItemAplusMonth208smp(0x0d, 0x2210), 0);
            Meter.AddItem(readArchivData.CreateItemDay208smp(0x0a, 0x2211), 0);
            Meter.AddItem(readArchivData.CreateItemAplusDay208smp(0x0b, 0x2212), 0);

            Meter.AddItem(readArchivData.CreateItemPrf208smp(25, 7910), 1);
            Meter.AddItem(readDataQual.CreateItem(0x14), 2);
        }

        public void CreateFuncSection()
        {
        }
        public void CreateTimeSection()
        {
            Meter.Time = new TimeIecDlms();
        }
        public void CreateJournalSection()
        {

              // 00 is the integer 0, the same argument Ce208Dlmsv1 passes to its journal factory.
              Meter.AddItem(JJournals308SMP.CreateJournalSmp(00));//Журнал отклонений напряжения

           
        }
    }
}
