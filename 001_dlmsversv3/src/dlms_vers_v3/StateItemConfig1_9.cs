/*
 * Builds the access configuration items: a mechanism selector, a security policy list and
 * write-only password or key parameters. Each key parameter gets a CCommsParametr write handler
 * and a matching before-execute hook, and all 16-digit keys of an item share one hex editor id.
 * СAccessItemKeys reuses the policy and mechanism handlers of СAccessItem48 by calling them
 * through the type name. Each constructor disposes its partly built item in a finally block if any
 * step throws.
 */
using Zaltetra.Config;

namespace dlms_vers_v3
{
    partial class СAccessItem48 : ConfigItem
    {
        /// <summary>
        /// Builds the mechanism group first and the general key groups second, so the groups are
        /// registered in that order.
        /// </summary>
        public СAccessItem48(int idItem, int captionID, bool visible)
            : base()
        {
            bool created = false;
            try
            {
                Init(idItem, 4119, visible);
                InitMehGroup();
                InitGeneral();
                created = true;
            }
            finally
            {
                if (!created)
                    Dispose(true);
            }
        }

        /// <summary>
        /// Registers the group with caption 20258 first (key 4109), then the policy group 20260,
        /// then the group 20259 with keys 4114, 4115 and 4122. All four keys use the same 16-by-16
        /// hex editor.
        /// </summary>
        private void InitGeneral()
        {
            ConfigGroup cgroup_2;
            ConfigParametr cparam_3, cparam_2, cparam_5, cparam_4;
            EdHex edHex = new EdHex(16, 16);
            int ePsw48_ID = AddEditor(edHex);
            ConfigGroup cgroup_ = new ConfigGroup(20258);
            cgroup_.AddValue(6002);
            AddGroup(cgroup_);
            // Write access only, so just OnWrite and the before-execute hook are attached.
            cparam_4 = new ConfigParametr(4109, ParameterAccessType.Write, -1);
            cparam_4.OnWrite += new ConfigParametr.ExecuteValueHandler(CCommsParametr.WritePsw48Value);
            cparam_4.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(CCommsParametr.BeforeWritePasswConfig);
            cparam_4.AddEditor(ePsw48_ID);
            cgroup_.AddParametr(cparam_4);
            
            // Four choices with values 0, 0x24, 0x48 and 0x6c. The policy parameter reads, checks
            // before write, and writes through the three local Policy handlers.
            EdIDCollection edPolicy = new EdIDCollection();
            edPolicy.AddItem(20264, 0);
            edPolicy.AddItem(20261, 0x24);
            edPolicy.AddItem(20262, 0x48);
            edPolicy.AddItem(20263, 0x6c);
            int ePolicy_ID = AddEditor(edPolicy);
            ConfigGroup cgroup_20260;
            cgroup_20260 = new ConfigGroup(20260);
            cgroup_20260.AddValue(6002);
            AddGroup(cgroup_20260);
            cparam_2 = new ConfigParametr(20260, ParameterAccessType.ReadWrite, -1);
            cparam_2.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(BeforeWritePolicyValue);
            cparam_2.OnWrite += new ConfigParametr.ExecuteValueHandler(WritePolicyValue);
            cparam_2.OnRead += new ConfigParametr.ExecuteValueHandler(ReadPolicyValue);
            cparam_2.AddEditor(ePolicy_ID);
            cgroup_20260.AddParametr(cparam_2);
            // Unlike the first two groups, this one is filled before it is registered at the end
            // of the method.
            cgroup_2 = new ConfigGroup(20259);
            cgroup_2.AddValue(6002);
            cparam_3 = new ConfigParametr(4114, ParameterAccessType.Write, -1);
            cparam_3.OnWrite += new ConfigParametr.ExecuteValueHandler(CCommsParametr.WritePsw64AuthValue);
            cparam_3.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(CCommsParametr.BeforeWritePasswAuth);
            cparam_3.AddEditor(ePsw48_ID);
            cgroup_2.AddParametr(cparam_3);
            cparam_2 = new ConfigParametr(4115, ParameterAccessType.Write, -1);
            cparam_2.OnWrite += new ConfigParametr.ExecuteValueHandler(CCommsParametr.WritePsw64ShifrValue);
            cparam_2.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(CCommsParametr.BeforeWritePasswShifr);
            cparam_2.AddEditor(ePsw48_ID);
            cgroup_2.AddParametr(cparam_2);
            cparam_5 = new ConfigParametr(4122, ParameterAccessType.Write, -1);
            cparam_5.OnWrite += new ConfigParametr.ExecuteValueHandler(CCommsParametr.WritePsw64KekValue);
            cparam_5.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(CCommsParametr.BeforeWritePasswKek);
            cparam_5.AddEditor(ePsw48_ID);
            cgroup_2.AddParametr(cparam_5);
            AddGroup(cgroup_2);
        }

        /// <summary>
        /// A two-choice editor (values 0 and 1) for read-write parameter 20184, handled by
        /// ReadMehValue and WriteMehValue.
        /// </summary>
        private void InitMehGroup()
        {
            ConfigParametr configParametr;
            ConfigGroup cgroup_20184;
            int eMeh_ID = CreateMehEditor();
            cgroup_20184 = new ConfigGroup(20184);
            cgroup_20184.AddValue(6002);
            configParametr = new ConfigParametr(20184, ParameterAccessType.ReadWrite, -1);
            configParametr.OnRead += new ConfigParametr.ExecuteValueHandler(ReadMehValue);
            configParametr.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteMehValue);
            configParametr.AddEditor(eMeh_ID);
            cgroup_20184.AddParametr(configParametr);
            AddGroup(cgroup_20184);
        }

        private int CreateEditorPsw48()
        {
            EdHex edHex = new EdHex(16, 16);
            return AddEditor(edHex);
        }

        private int CreateMehEditor()
        {
            EdIDCollection edCollection_1 = new EdIDCollection();
            edCollection_1.AddItem(20185, 0);
            edCollection_1.AddItem(20186, 1);
            return AddEditor(edCollection_1);
        }
    }

    class СAccessItemPsw : ConfigItem
    {
        /// <summary>
        /// Registers two hex editors, an 8-by-8 one for the reader password 4107 and a 16-by-16 one
        /// for the configuration password 4109.
        /// </summary>
        public СAccessItemPsw(int idItem, int captionID, bool visible)
            : base()
        {
            bool created = false;
            try
            {
                Init(idItem, captionID, visible);
                ConfigParametr cparam_2, cparam_3;
                ConfigGroup cgroup_4107, cgroup_4109;
                EdHex edHex_1 = new EdHex(8, 8);
                int ePsw32_ID = AddEditor(edHex_1);
                EdHex edHex_2 = new EdHex(16, 16);
                int ePsw48_ID = AddEditor(edHex_2);
                cgroup_4107 = new ConfigGroup(4107);
                cgroup_4107.AddValue(6002);
                AddGroup(cgroup_4107);
                cparam_3 = new ConfigParametr(4107, ParameterAccessType.Write, -1);
                cparam_3.OnWrite += new ConfigParametr.ExecuteValueHandler(CCommsParametr.WritePsw32Value);
                cparam_3.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(CCommsParametr.BeforeWritePasswReader);
                cparam_3.AddEditor(ePsw32_ID);
                cgroup_4107.AddParametr(cparam_3);
                // Uses caption 20258, the same caption InitGeneral gives to parameter 4109.
                cgroup_4109 = new ConfigGroup(20258);
                cgroup_4109.AddValue(6002);
                AddGroup(cgroup_4109);
                cparam_2 = new ConfigParametr(4109, ParameterAccessType.Write, -1);
                cparam_2.OnWrite += new ConfigParametr.ExecuteValueHandler(CCommsParametr.WritePsw48Value);
                cparam_2.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(CCommsParametr.BeforeWritePasswConfig);
                cparam_2.AddEditor(ePsw48_ID);
                cgroup_4109.AddParametr(cparam_2);
                created = true;
            }
            finally
            {
                if (!created)
                    Dispose(true);
            }
        }

        private int CreateEditorPsw32()
        {
            EdHex edHex = new EdHex(8, 8);
            return AddEditor(edHex);
        }

        private int CreateEditorPsw48()
        {
            EdHex edHex = new EdHex(16, 16);
            return AddEditor(edHex);
        }
    }

    class СAccessItemKeys : ConfigItem
    {
        /// <summary>
        /// Same layout as СAccessItem48, except that the policy list has three entries and there is
        /// no separate key-4109 group.
        /// </summary>
        public СAccessItemKeys(int idItem, int captionID, bool visible)
            : base()
        {
            bool created = false;
            try
            {
                Init(idItem, captionID, visible);
                InitMehGroup();
                ConfigGroup cgroup_2;
                ConfigParametr cparam_3, cparam_2, cparam_5;
                EdHex edHex = new EdHex(16, 16);
                int ePsw48_ID = AddEditor(edHex);
                ConfigGroup cgroup_20258;
                cgroup_20258 = new ConfigGroup(20258);
                cgroup_20258.AddValue(6002);
                // Values 0, 0x24 and 0x6c. The 0x48 entry offered by СAccessItem48 is left out.
                EdIDCollection edPolicy = new EdIDCollection();
                edPolicy.AddItem(20264, 0);
                edPolicy.AddItem(20261, 0x24);
                edPolicy.AddItem(20263, 0x6c);
                int ePolicy_ID = AddEditor(edPolicy);
                ConfigGroup cgroup_20260;
                cgroup_20260 = new ConfigGroup(20260);
                cgroup_20260.AddValue(6002);
                AddGroup(cgroup_20260);
                cparam_2 = new ConfigParametr(20260, ParameterAccessType.ReadWrite, -1);
                // Called through the type name, so these СAccessItem48 handlers are static and are
                // shared by both items.
                cparam_2.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(СAccessItem48.BeforeWritePolicyValue);
                cparam_2.OnWrite += new ConfigParametr.ExecuteValueHandler(СAccessItem48.WritePolicyValue);
                cparam_2.OnRead += new ConfigParametr.ExecuteValueHandler(СAccessItem48.ReadPolicyValue);
                cparam_2.AddEditor(ePolicy_ID);
                cgroup_20260.AddParametr(cparam_2);
                cgroup_2 = new ConfigGroup(20259);
                cgroup_2.AddValue(6002);
                // The three keys in group 20259 all share the single 16-by-16 hex editor
                // registered above.
                cparam_3 = new ConfigParametr(4114, ParameterAccessType.Write, -1);
                cparam_3.OnWrite += new ConfigParametr.ExecuteValueHandler(CCommsParametr.WritePsw64AuthValue);
                cparam_3.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(CCommsParametr.BeforeWritePasswAuth);
                cparam_3.AddEditor(ePsw48_ID);
                cgroup_2.AddParametr(cparam_3);
                cparam_2 = new ConfigParametr(4115, ParameterAccessType.Write, -1);
                cparam_2.OnWrite += new ConfigParametr.ExecuteValueHandler(CCommsParametr.WritePsw64ShifrValue);
                cparam_2.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(CCommsParametr.BeforeWritePasswShifr);
                cparam_2.AddEditor(ePsw48_ID);
                cgroup_2.AddParametr(cparam_2);
                cparam_5 = new ConfigParametr(4122, ParameterAccessType.Write, -1);
                cparam_5.OnWrite += new ConfigParametr.ExecuteValueHandler(CCommsParametr.WritePsw64KekValue);
                cparam_5.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(CCommsParametr.BeforeWritePasswKek);
                cparam_5.AddEditor(ePsw48_ID);
                cgroup_2.AddParametr(cparam_5);
                AddGroup(cgroup_2);
                created = true;
            }
            finally
            {
                if (!created)
                    Dispose(true);
            }
        }

        private int CreateMehEditor()
        {
            EdIDCollection edCollection_1 = new EdIDCollection();
            edCollection_1.AddItem(20185, 0);
            edCollection_1.AddItem(20186, 1);
            return AddEditor(edCollection_1);
        }

        /// <summary>
        /// Same as СAccessItem48.InitMehGroup, but it calls that class's static read and write
        /// handlers instead of local ones.
        /// </summary>
        private void InitMehGroup()
        {
            ConfigParametr configParametr;
            ConfigGroup cgroup_20184;
            int eMeh_ID = CreateMehEditor();
            cgroup_20184 = new ConfigGroup(20184);
            cgroup_20184.AddValue(6002);
            configParametr = new ConfigParametr(20184, ParameterAccessType.ReadWrite, -1);
            configParametr.OnRead += new ConfigParametr.ExecuteValueHandler(СAccessItem48.ReadMehValue);
            configParametr.OnWrite += new ConfigParametr.ExecuteValueHandler(СAccessItem48.WriteMehValue);
            configParametr.AddEditor(eMeh_ID);
            cgroup_20184.AddParametr(configParametr);
            AddGroup(cgroup_20184);
        }

        private int CreateEditorPsw48()
        {
            EdHex edHex = new EdHex(16, 16);
            return AddEditor(edHex);
        }
    }
}
