/*
 * Builds the accounting configuration page of a meter: groups for balance settings, billing day,
 * Taver, maximum power control and a point string. The constructor creates each editor first and
 * passes its index to the group builders that attach it, and the Taver editor is shared by two
 * groups. Most handlers come from СAccountingItem1_9 through delegate fields, while the
 * maximum-control handlers are defined here.
 */
using Zaltetra;
using Zaltetra.Config;
using System.Windows.Forms;

namespace dlms_vers_v3
{
    unsafe partial class СAccountingItem : ConfigItem
    {
        /// <summary>
        /// The same settings as the accounting page of СAccountingItem1_9, by its handlers.
        /// </summary>
        ConfigParametr.ExecuteValueHandler ReadTaverValue = СAccountingItem1_9.ReadTaverValue;
        ConfigParametr.ExecuteValueHandler WriteTaverValue = СAccountingItem1_9.WriteTaverValue;
        ConfigParametr.ExecuteValueHandler ReadMidValue = СAccountingItem1_9.ReadMidValue;
        ConfigParametr.ExecuteValueHandler WriteMidValue = СAccountingItem1_9.WriteMidValue;
        ConfigParametr.ExecuteValueHandler ReadBalansValue = СAccountingItem1_9.ReadBalansValue;
        ConfigParametr.ExecuteValueHandler WriteBalansValue = СAccountingItem1_9.WriteBalansValue;
        ConfigParametr.ExecuteValueHandler ReadConnectionValue = СAccountingItem1_9.ReadConnectionValue;
        ConfigParametr.ExecuteValueHandler WriteConnectionValue = СAccountingItem1_9.WriteConnectionValue;

        int CreateTaverEditor()
        {
            // Integer editor accepting 1 to 60. Its index serves both the Taver parameter and
            // parameter 10688 in AddGroupMaxPower.
            return base.AddEditor(new IntegerEditor(1, 60));
        }

        /// <summary>
        /// Whether the meter controls the maximum power (a data object, 0 or 1).
        /// </summary>
        void ReadValueMaxCatrl(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Reads the object at the parameter's OBIS code with arguments 1 and 2, then stores
            // its integer value as a long in the request's first value slot.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 1, 2).IntValue);
        }

        void WriteValueMaxCatrl(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Writes the long from the first value slot with the same 1 and 2 arguments as the
            // read, so both address the same value.
            CfgValue.WriteSameType(Session, sender.ObisCode, 1, 2, CfgValue.GetLong(configRequest.GetValue(0)));
        }

        public СAccountingItem(int idItem) : base()
        {
            try
            {

                int zoneID;

                this.Init(idItem, 10730, true);

                // The balance group creates its own three list editors. The other editors are
                // created here because their indices are passed into the group builders below.
                this.AddGroupBalans208();
                int dayEditorr_ID = this.CreateBillingDayEditor();

                int eTAVER_ID = CreateTaverEditor();
                int ePoinrt_ID = CreatePointEditor();
                this.AddGroupBilingDate(dayEditorr_ID);

                this.AddGroupTaver(eTAVER_ID);

                zoneID = CreateZoneEditor();

                // zoneID backs the maximum-control flag, and eTAVER_ID is reused for parameter
                // 10688.
                this.AddGroupMaxPower(zoneID, eTAVER_ID);
                this.AddGroupPoint(ePoinrt_ID);                
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        #region создание конфигурации
        public int CreateBillingDayEditor()
        {
            uint u_idx;
            int param_ID;
            ListEditor ie = new ListEditor();
            // Value 254 comes first, under ID 2082, ahead of the numbered entries.
            ie.AddItem(2082, 254);

            param_ID = 40002;
            u_idx = 27;
            // The do-while runs 27 times, with u_idx going from 27 down to 1, adding IDs 40002 to
            // 40028 with values 2 to 28. For example, ID 40010 gets value 10.
            do
            {
                ie.AddItem(param_ID, param_ID - 40000);
                param_ID++;
            }
            while (--u_idx > 0);

            return AddEditor(ie);
        }

        public int CreatePointEditor()
        {
            StringEditor eia = new StringEditor(0, 32);

            return AddEditor(eia);
        }
        public int CreateFCEditor()
        {
            IntegerEditor zfe = new IntegerEditor(1, 10000);
            return this.AddEditor(zfe);
        }

        public int CreateZoneEditor()
        {
            ListEditor ie = new ListEditor();
            ie.AddItem(4398, 1);
            ie.AddItem(4399, 0);
            return this.AddEditor(ie);
        }

        public void AddGroupBilingDate(int dayEditorr_ID)
        {
            ConfigGroup cg = new ConfigGroup(10716);

            // Unlike the other groups on this page, this one declares value 10717 rather than
            // 6002.
            cg.AddValue(10717);

            ConfigParametr cp = new ConfigParametr(10694, ParameterAccessType.ReadWrite, -1, "0.0.15.0.0.255");

            // The single parameter is read and written by the IC22DateParametr handlers and edited
            // through the billing day list.
            cp.OnRead += IC22DateParametr.ReadValue;
            cp.OnWrite += IC22DateParametr.WriteValue;

            cp.AddEditor(dayEditorr_ID);

            cg.AddParametr(cp);

            base.AddGroup(cg);
        }

        public void AddGroupTaver(int eTAVER_ID)
        {

            ConfigGroup cg = new ConfigGroup(4520);
            cg.AddValue(6002);
            this.AddGroup(cg);

            ConfigParametr cp = new ConfigParametr(4520, ParameterAccessType.ReadWrite, -1, "1.0.0.8.4.255");

            cp.OnRead += ReadTaverValue;
            cp.OnWrite += WriteTaverValue;

            cp.AddEditor(eTAVER_ID);

            cg.AddParametr(cp);
        }

        /// <summary>
        /// Builds group 4504 with parameters 9006 and 9007 on "1.0.0.4.2.255" and "1.0.0.4.3.255".
        /// Both use the unsigned 16-bit handlers and the editor whose index is passed in. The group
        /// is registered only after its parameters are added.
        /// </summary>
        public void AddGroupFC(int eFC_ID)
        {
            ConfigGroup cg = new ConfigGroup(4504);
            cg.AddValue(6002);
            

            string[] mnemo={"1.0.0.4.2.255","1.0.0.4.3.255"};

            for (int i=0;i<2;i++)
            {
                ConfigParametr cp = new ConfigParametr(9006+i, ParameterAccessType.ReadWrite, -1, mnemo[i]);

                cp.OnRead += IC1Unsigned16Parametr.ReadValue;
                cp.OnWrite += IC1Unsigned16Parametr.WriteValue;

                cp.AddEditor(eFC_ID);

                cg.AddParametr(cp);

            }
            AddGroup(cg);
        }
        public void AddGroupMaxPower(int eZone_ID, int eTAVER_ID)
        {
            
            ConfigParametr cp;
            ConfigGroup cg = new ConfigGroup(4396);
            cg.AddValue(6002);
            AddGroup(cg);
            cp = new ConfigParametr(4397, ParameterAccessType.ReadWrite, -1, "0.0.135.180.1.255");
            cp.OnRead += ReadValueMaxCatrl;
            cp.OnWrite += WriteValueMaxCatrl;
            // The zone list maps ID 4398 to 1 and ID 4399 to 0, the two values of the
            // maximum-control flag.
            cp.AddEditor(eZone_ID);
            cg.AddParametr(cp);

            cp = new ConfigParametr(10688,    ParameterAccessType.ReadWrite, -1, "1.0.1.4.0.255");
            cp.OnRead += ReadMidValue;
            cp.OnWrite += WriteMidValue;

            cp.AddEditor(eTAVER_ID);

            cg.AddParametr(cp);

      
        }

        public void AddGroupPoint(int ePoinr_ID)
        {

            ConfigGroup cg = new ConfigGroup(10690);
            cg.AddValue(6002);
            AddGroup(cg);
            ConfigParametr cp = new ConfigParametr(10690, ParameterAccessType.ReadWrite, -1, "0.0.96.1.10.255");

            cp.OnRead += IC1StringParametr.ReadValue;
            cp.OnWrite += IC1StringParametr.WriteValue;
            // This is the only parameter on this page with an OnBeforeExecute hook,
            // CCommsParametr.BeforeWriteIdpas, in addition to the string read/write handlers.
            cp.OnBeforeExecute += CCommsParametr.BeforeWriteIdpas;

            cp.AddEditor(ePoinr_ID);

            cg.AddParametr(cp);

        }

        public void AddGroupBalans208()
        {
            ConfigGroup cg;
            ConfigParametr cp,cp2,cp3;
            string ons;

            // The editors are created first so their indices exist before the parameters attach
            // them.
            int eBalansPokazV_ID = CreateBalansCtrlEditor();
            int eBalansAV_ID = CreateBalansDirectionEditor();
            int eBalansSD_ID = CreateBalansSettEditor();

            cg = new ConfigGroup(5910);
            cg.AddValue(6002);
            AddGroup(cg);

            ons = "0.0.135.180.2.255";

            // All three parameters address the same OBIS code, pass 0 as the third argument and
            // use the same balance handlers. Only their IDs (5913, 5914, 3409) and list editors
            // differ.
            cp3 = new ConfigParametr(5913, ParameterAccessType.ReadWrite, 0, ons);
            cp3.OnRead += ReadBalansValue;
            cp3.OnWrite += WriteBalansValue;
            cp3.AddEditor(eBalansPokazV_ID);
            cg.AddParametr(cp3);
            cp2 = new ConfigParametr(5914, ParameterAccessType.ReadWrite, 0, ons);
            cp2.OnRead += ReadBalansValue;
            cp2.OnWrite += WriteBalansValue;
            cp2.AddEditor(eBalansSD_ID);
            cg.AddParametr(cp2);
            cp = new ConfigParametr(3409, ParameterAccessType.ReadWrite, 0, ons);
            cp.OnRead += ReadBalansValue;
            cp.OnWrite += WriteBalansValue;
            cp.AddEditor(eBalansAV_ID);
            cg.AddParametr(cp);
        }

        public void AddGroupСonnection()
        {

            ConfigParametr cp;
            ConfigGroup cg = new ConfigGroup(960);
            cg.AddValue(6002);
            AddGroup(cg);
            cp = new ConfigParametr(5918, ParameterAccessType.ReadWrite, -1, "0.0.135.180.3.255");

            cp.OnRead += ReadConnectionValue;
            cp.OnWrite += WriteConnectionValue;

            // The editor is created inline, so each call to this method registers a new list
            // editor on the item.
            cp.AddEditor(CreateСonnectionEditor());

            cg.AddParametr(cp);
        }

        public int CreateСonnectionEditor()
        {
            ListEditor ie = new ListEditor();
            // Each two-entry list editor below pairs one ID with value 0 and another with value 1.
            // Here 5919 gives 0 and 5920 gives 1.
            ie.AddItem(5919, 0);
            ie.AddItem(5920, 1);
            return this.AddEditor(ie);
        }

        public int CreateBalansCtrlEditor()
        {
            ListEditor ie = new ListEditor();
            // The IDs run in reverse here: 5912 maps to 0 and 5911 to 1.
            ie.AddItem(5912, 0);
            ie.AddItem(5911, 1);
            return this.AddEditor(ie);
        }

        public int CreateBalansDirectionEditor()
        {
            ListEditor ie = new ListEditor();
            ie.AddItem(3444, 0);
            ie.AddItem(3445, 1);
            return this.AddEditor(ie);
        }

        public int CreateBalansSettEditor()
        {

            ListEditor ie = new ListEditor();
            ie.AddItem(5915, 0);
            ie.AddItem(5916, 1);
            return this.AddEditor(ie);
        }


        #endregion
    }
}
