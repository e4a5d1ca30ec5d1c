/*
 * Builds the configuration item for accounting settings: the Balans group, the billing date and
 * Taver groups, the max power group and a group with a minimum current limit parameter. Each
 * Create*Editor method registers an editor with AddEditor and returns its id. Each AddGroup*
 * method creates a ConfigGroup, attaches ConfigParametr objects and registers the group. A
 * parameter carries a logical-name string, read and write handlers and one of those editor ids.
 * The constructor creates editors before the groups that take their ids, and the egypt flag only
 * decides whether the billing date and Taver groups are added.
 */
using Zaltetra.Config;

namespace dlms_vers_v3
{
    internal partial class СAccountingItem1_9 : ConfigItem
    {
        /// <summary>
        /// Groups are added in a fixed order: Balans first, then billing date and Taver (skipped
        /// when egypt is true), then max power, then group 23118. The day and Taver editors are
        /// registered even when egypt is true, because the max power group still takes the Taver
        /// editor id.
        /// </summary>
        public СAccountingItem1_9(int idItem, int captID, bool visible, bool egypt)
            : base()
        {
            // Stays false until every step has run. If any call throws, the finally block disposes
            // the partly built item before the exception propagates.
            bool created = false;
            try
            {
                Init(idItem, captID, visible);
                AddGroupBalans208();               
                {
                    // Both editor ids are fetched before the egypt check, so the editors exist
                    // whichever branch runs.
                    int t = CreateBillingDayEditor();
                    int eTAVER_ID = CreateTaverEditor();
                    if (!egypt)
                    {
                        AddGroupBilingDate(t);
                        AddGroupTaver(eTAVER_ID);
                    }

                    int eZone_ID = CreateZoneEditor();
                    // The parameter in the max power group is bound to the Taver editor id.
                    AddGroupMaxPower(eZone_ID, eTAVER_ID);
                    // Range 0 to 255 for parameter 20411, which is read and written through the
                    // LimIMin handlers below.
                    EdNumeric edit = new EdNumeric(0, 255);
                    int eLineRes_ID = AddEditor(edit);                    
                    // Registered before its parameter is attached, the same order AddGroupTaver
                    // and AddGroupMaxPower use.
                    ConfigGroup cgroup_2 = new ConfigGroup(23118);
                    cgroup_2.AddValue(6002);
                    AddGroup(cgroup_2);
                    ConfigParametr configParametr = new ConfigParametr(20411, ParameterAccessType.ReadWrite, 1, "1.0.141.35.0.255");
                    configParametr.OnRead += new ConfigParametr.ExecuteValueHandler(LimIMinReadValue);
                    configParametr.OnWrite += new ConfigParametr.ExecuteValueHandler(LimIMinWriteValue);
                    configParametr.AddEditor(eLineRes_ID);
                    cgroup_2.AddParametr(configParametr);
                }
                created = true;
            }
            finally
            {
                if (!created) Dispose(true);
            }
        }

        /// <summary>
        /// Two choices mapped to values 0 and 1. Every call registers a new editor, so
        /// AddGroupBalans208 and AddGroupСonnection each get their own editor id.
        /// </summary>
        public int CreateDirectionEditor()
        {
            EdIDCollection edDir = new EdIDCollection();
            edDir.AddItem(28001, 0);
            edDir.AddItem(28002, 1);
            return AddEditor(edDir);
        }

        /// <summary>
        /// The first entry maps caption 2082 to value 254, ahead of the day entries the loop adds.
        /// </summary>
        public int CreateBillingDayEditor()
        {
            EdIDCollection edDir = new EdIDCollection();
            edDir.AddItem(2082, 254);
            {
                // Trace: id starts at 40002 and index at 27, and each pass adds (id, id - 40000).
                // The 27 passes give 40002→2, 40003→3, up to 40028→28. The do-while runs at least
                // once, and the unsigned index stops the loop when it reaches 0.
                int id = 40000 + 2;
                uint index = 27;
                do
                {
                    edDir.AddItem(id, id - 40000);
                    ++id;
                    --index;
                } while (index > 0u);
            }
            return AddEditor(edDir);
        }

        /// <summary>
        /// Values 1 to 10000, the editor that AddGroupFC expects for its two counter parameters.
        /// </summary>
        public int CreateFCEditor()
        {
            EdNumeric edFC = new EdNumeric(1, 10000);
            return AddEditor(edFC);
        }

        public int CreateZoneEditor()
        {
            EdIDCollection edZone = new EdIDCollection();
            edZone.AddItem(4398, 1);
            edZone.AddItem(4399, 0);
            return AddEditor(edZone);
        }

        /// <summary>
        /// Doubles from 0.0 to 10000.0, shown with three decimals by the "F3" format.
        /// </summary>
        public int CreateLineResEditor()
        {
            return AddEditor(new EdDouble(0.0, 10000.0, "F3"));
        }

        /// <summary>
        /// Parameter 10694 is read and written through the static IC22DateParametr handlers and
        /// edited with the day list, whose values are 254 and 2 to 28.
        /// </summary>
        public void AddGroupBilingDate(int dayEditorr_ID)
        {
            ConfigParametr cparam;
            ConfigGroup cgroup_10 = new ConfigGroup(10716);
            cgroup_10.AddValue(10717);
            cparam = new ConfigParametr(10694, ParameterAccessType.ReadWrite, -1, "0.0.15.0.0.255");
            cparam.OnRead += new ConfigParametr.ExecuteValueHandler(IC22DateParametr.ReadValue);
            cparam.OnWrite += new ConfigParametr.ExecuteValueHandler(IC22DateParametr.WriteValue);
            cparam.AddEditor(dayEditorr_ID);
            cgroup_10.AddParametr(cparam);
            AddGroup(cgroup_10);
        }

        public void AddGroupTaver(int eTAVER_ID)
        {
            ConfigParametr configParametr;
            ConfigGroup cgroup_4520 = new ConfigGroup(4520);
            cgroup_4520.AddValue(6002);
            AddGroup(cgroup_4520);
            configParametr = new ConfigParametr(4520, ParameterAccessType.ReadWrite, -1, "1.0.0.8.4.255");
            configParametr.OnRead += new ConfigParametr.ExecuteValueHandler(ReadTaverValue);
            configParametr.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteTaverValue);
            configParametr.AddEditor(eTAVER_ID);
            cgroup_4520.AddParametr(configParametr);
        }

        /// <summary>
        /// The loop runs twice. Index 0 gives parameter 9006 on "1.0.0.4.2.255" and index 1 gives
        /// 9007 on "1.0.0.4.3.255". Both are Read access and share the FC editor.
        /// </summary>
        public void AddGroupFC(int eFC_ID)
        {
            int index_1 = 0;
            ConfigParametr cparam_2, cparam_1;
            ConfigGroup cgroup_4504 = new ConfigGroup(4504);
            cgroup_4504.AddValue(6002);
            do
            {
                string strObis;
                if (index_1 == 0)
                {
                    strObis = "1.0.0.4.2.255";
                }
                else
                {
                    strObis = "1.0.0.4.3.255";
                }
                cparam_1 = new ConfigParametr(index_1 + 9006, ParameterAccessType.Read, -1, strObis);
                cparam_1.OnRead += new ConfigParametr.ExecuteValueHandler(IC1Unsigned16Parametr.ReadValue);
                cparam_1.OnWrite += new ConfigParametr.ExecuteValueHandler(IC1Unsigned16Parametr.WriteValue);
                cparam_1.AddEditor(eFC_ID);
                cgroup_4504.AddParametr(cparam_1);
                ++index_1;
            } while (index_1 < 2);
            // A two-entry list with values 0 and 1 for parameter 22596. That parameter uses the
            // same logical name as direction parameter 951 but has its own Transf handlers.
            EdIDCollection edCollection = new EdIDCollection();
            edCollection.AddItem(10615, 0);
            edCollection.AddItem(10616, 1);
            int eTransf_ID = AddEditor(edCollection);
            cparam_2 = new ConfigParametr(22596, ParameterAccessType.ReadWrite, -1, "0.0.135.220.0.255");
            cparam_2.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueTransf);
            cparam_2.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueTransf);
            cparam_2.AddEditor(eTransf_ID);
            cgroup_4504.AddParametr(cparam_2);
            // This group is registered only after all three parameters are attached.
            AddGroup(cgroup_4504);
        }

        public void AddGroupMaxPower(int eZone_ID, int eTAVER_ID)
        {
            ConfigParametr cparam;
            ConfigGroup cgroup_4396 = new ConfigGroup(4396);
            cgroup_4396.AddValue(6002);
            AddGroup(cgroup_4396);
            cparam = new ConfigParametr(10688, ParameterAccessType.ReadWrite, -1, "1.0.1.4.0.255");
            cparam.OnRead += new ConfigParametr.ExecuteValueHandler(ReadMidValue);
            cparam.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteMidValue);
            cparam.AddEditor(eTAVER_ID);
            cgroup_4396.AddParametr(cparam);
        }

        /// <summary>
        /// All three editors are registered up front, so their ids are fixed before the group is
        /// built.
        /// </summary>
        public void AddGroupBalans208()
        {
            ConfigGroup cgroup_5910;
            ConfigParametr cparam_2, cparam_3, cparam_1;
            string strObis;
            int eCtrlBalans = CreateBalansCtrlEditor();
            int eDirBalans = CreateBalansDirectionEditor();
            int eSettBalans = CreateBalansSettEditor();
            cgroup_5910 = new ConfigGroup(5910);
            cgroup_5910.AddValue(6002);
            AddGroup(cgroup_5910);
            strObis = "0.0.164.180.2.255";
            // Parameters 5913 and 3409 share the logical name "0.0.164.180.2.255" and the Balans
            // handlers, and differ only in parameter id and editor.
            cparam_1 = new ConfigParametr(5913, ParameterAccessType.ReadWrite, 0, strObis);
            cparam_1.OnRead += new ConfigParametr.ExecuteValueHandler(ReadBalansValue);
            cparam_1.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteBalansValue);
            cparam_1.AddEditor(eCtrlBalans);
            cgroup_5910.AddParametr(cparam_1);
            cparam_2 = new ConfigParametr(3409, ParameterAccessType.ReadWrite, 0, strObis);
            cparam_2.OnRead += new ConfigParametr.ExecuteValueHandler(ReadBalansValue);
            cparam_2.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteBalansValue);
            cparam_2.AddEditor(eDirBalans);
            cgroup_5910.AddParametr(cparam_2);
            cparam_3 = new ConfigParametr(951, ParameterAccessType.ReadWrite, -1, "0.0.135.220.0.255");
            cparam_3.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueDirection);
            cparam_3.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueDirection);
            // Creates a fresh direction editor inline for parameter 951.
            cparam_3.AddEditor(CreateDirectionEditor());
            cgroup_5910.AddParametr(cparam_3);
        }

        /// <summary>
        /// Parameter 20413 is handled by the LineRes read and write methods and takes whatever
        /// editor id the caller passes.
        /// </summary>
        public void AddGroupLineRes(int eLineRes_ID)
        {
            ConfigParametr configParametr;
            ConfigGroup cgroup_20413 = new ConfigGroup(20413);
            cgroup_20413.AddValue(6002);
            configParametr = new ConfigParametr(20413, ParameterAccessType.ReadWrite, -1, "1.0.0.10.2.255");
            configParametr.OnRead += new ConfigParametr.ExecuteValueHandler(ReadLineResValue);
            configParametr.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteLineResValue);
            configParametr.AddEditor(eLineRes_ID);
            cgroup_20413.AddParametr(configParametr);
            AddGroup(cgroup_20413);
        }

        /// <summary>
        /// The connection parameter 5918 comes first, then a direction parameter 951 set up exactly
        /// as in AddGroupBalans208, with its own new editor.
        /// </summary>
        public void AddGroupСonnection()
        {
            ConfigParametr configParametr, cparam_2;
            ConfigGroup cgroup_960 = new ConfigGroup(960);
            cgroup_960.AddValue(6002);
            AddGroup(cgroup_960);
            cparam_2 = new ConfigParametr(5918, ParameterAccessType.ReadWrite, -1, "0.0.164.180.3.255");
            cparam_2.OnRead += new ConfigParametr.ExecuteValueHandler(ReadConnectionValue);
            cparam_2.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteConnectionValue);
            cparam_2.AddEditor(CreateСonnectionEditor());
            cgroup_960.AddParametr(cparam_2);
            configParametr = new ConfigParametr(951, ParameterAccessType.ReadWrite, -1, "0.0.135.220.0.255");
            configParametr.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueDirection);
            configParametr.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueDirection);
            configParametr.AddEditor(CreateDirectionEditor());
            cgroup_960.AddParametr(configParametr);
        }

        /// <summary>
        /// One editor (0.0 to 500.0, three decimals) is shared by both parameters. 22802 has an
        /// empty logical name and 22803 has "1". Both read through FictReadValue, but 22803 writes
        /// through LimIMinWriteValue.
        /// </summary>
        public void AddGroupPowepCtrl()
        {
            ConfigParametr cparam_2, cparam_3;
            ConfigGroup cgroup_22801 = new ConfigGroup(22801);
            cgroup_22801.AddValue(6002);
            AddGroup(cgroup_22801);
            int ePwrCtrlTO_ID = AddEditor(new EdDouble(0.0, 500.0, "F3"));
            cparam_3 = new ConfigParametr(22802, ParameterAccessType.ReadWrite, -1, "");
            cparam_3.OnRead += new ConfigParametr.ExecuteValueHandler(FictReadValue);
            cparam_3.OnWrite += new ConfigParametr.ExecuteValueHandler(FictWriteValue);
            cparam_3.AddEditor(ePwrCtrlTO_ID);
            cgroup_22801.AddParametr(cparam_3);
            cparam_2 = new ConfigParametr(22803, ParameterAccessType.ReadWrite, -1, "1");
            cparam_2.OnRead += new ConfigParametr.ExecuteValueHandler(FictReadValue);
            cparam_2.OnWrite += new ConfigParametr.ExecuteValueHandler(LimIMinWriteValue);
            cparam_2.AddEditor(ePwrCtrlTO_ID);
            cgroup_22801.AddParametr(cparam_2);
        }

        public int CreateСonnectionEditor()
        {
            EdIDCollection edDir = new EdIDCollection();
            edDir.AddItem(5919, 0);
            edDir.AddItem(5920, 1);
            return AddEditor(edDir);
        }

        /// <summary>
        /// Note the order: caption 5912 maps to 0 and 5911 maps to 1.
        /// </summary>
        public int CreateBalansCtrlEditor()
        {
            EdIDCollection edColl = new EdIDCollection();
            edColl.AddItem(5912, 0);
            edColl.AddItem(5911, 1);
            return AddEditor(edColl);
        }

        public int CreateBalansDirectionEditor()
        {
            EdIDCollection edDir = new EdIDCollection();
            edDir.AddItem(3444, 0);
            edDir.AddItem(3445, 1);
            return AddEditor(edDir);
        }

        public int CreateBalansSettEditor()
        {
            EdIDCollection edDir = new EdIDCollection();
            edDir.AddItem(5915, 0);
            edDir.AddItem(5916, 1);
            return AddEditor(edDir);
        }
    }
}
