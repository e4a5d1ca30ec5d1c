/*
 * Builds the meter's access configuration items. СAccessItem48 covers the authentication mechanism
 * of the configurator association, the password written by WritePsw48Value, the security policy
 * and three key parameters. СAccessItemPsw covers two passwords, and СAccessItemKeys covers the
 * mechanism, a shorter policy list and the keys. Each constructor calls Init, registers editors by
 * index, wires handlers to parameters and adds groups; if any step throws, the finally block
 * disposes the partly built item and the exception still propagates. Policy and mechanism handlers
 * live in СAccessItem48 and are reused by СAccessItemKeys, while password and key writes go
 * through CCommsParametr handlers.
 */
using System;
using System.Runtime.InteropServices;

namespace dlms_vers_v3
{
    partial class СAccessItem48 : Zaltetra.Config.ConfigItem
    {
        /// <summary>
        /// Init receives the fixed caption 0x1017; the captionID argument is not passed on.
        /// </summary>
        public СAccessItem48(Int32 idItem, Int32 captionID, [MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool visible)
        {
            // flag becomes true only after every build step has run. A throw leaves it false, so
            // finally calls base.Dispose(true).
            bool flag = false;
            try
            {
                base.Init(idItem, 0x1017, visible);
                // Groups are added in this order: mechanism, password (0x4f22), policy (0x4f24),
                // keys (0x4f23).
                this.InitMehGroup();
                this.InitGeneral();
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }
        private unsafe void InitGeneral()
        {
            Zaltetra.Config.ConfigGroup group;
            Zaltetra.Config.ConfigParametr parametr2;
            // One editor from CreateEditorPsw48 is shared by the password parameter and all three
            // key parameters.
            Int32 pSW_ID = this.CreateEditorPsw48();
            Zaltetra.Config.ConfigGroup group2 = new Zaltetra.Config.ConfigGroup(0x4f22);
            // Every group in these items adds value 0x1772 before its parameters.
            group2.AddValue(0x1772);
            base.AddGroup(group2);
            // Write-only parameter: BeforeWritePasswConfig runs before execution and
            // WritePsw48Value performs the write, both in CCommsParametr.
            Zaltetra.Config.ConfigParametr value = new Zaltetra.Config.ConfigParametr(0x100d, Zaltetra.Config.ParameterAccessType.Write, -1);
            value.OnWrite += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(CCommsParametr.WritePsw48Value);
            value.OnBeforeExecute += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(CCommsParametr.BeforeWritePasswConfig);
            value.AddEditor(pSW_ID);
            group2.AddParametr(value);
            // Policy choices map captions to the stored values 0, 0x24, 0x48 and 0x6c, which is
            // 0x24 | 0x48. These are exactly the combinations BeforeWritePolicyValue accepts.
            Zaltetra.Config.ListEditor aa2 = new Zaltetra.Config.ListEditor();
            aa2.AddItem(0x4f28, 0L);
            aa2.AddItem(0x4f25, 0x24L);
            aa2.AddItem(0x4f26, 0x48L);
            aa2.AddItem(0x4f27, 0x6cL);
            Int32 ID = base.AddEditor(aa2);
            Zaltetra.Config.ConfigGroup group3 = new Zaltetra.Config.ConfigGroup(0x4f24);
            group3.AddValue(0x1772);
            base.AddGroup(group3);
            // Readable and writable: BeforeWritePolicyValue validates, WritePolicyValue writes,
            // and ReadPolicyValue fills the editor.
            Zaltetra.Config.ConfigParametr value2 = new Zaltetra.Config.ConfigParametr(0x4f24, Zaltetra.Config.ParameterAccessType.ReadWrite, -1);
            value2.OnBeforeExecute += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(BeforeWritePolicyValue);
            value2.OnWrite += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(WritePolicyValue);
            value2.OnRead += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(ReadPolicyValue);
            value2.AddEditor(ID);
            group3.AddParametr(value2);
            group = new Zaltetra.Config.ConfigGroup(0x4f23);
            group.AddValue(0x1772);
            // Three write-only key parameters (0x1012, 0x1013, 0x101a) share this group, each with
            // its own validation and write handler pair in CCommsParametr.
            Zaltetra.Config.ConfigParametr parametr = new Zaltetra.Config.ConfigParametr(0x1012, Zaltetra.Config.ParameterAccessType.Write, -1);
            parametr.OnWrite += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(CCommsParametr.WritePsw64AuthValue);
            parametr.OnBeforeExecute += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(CCommsParametr.BeforeWritePasswAuth);
            parametr.AddEditor(pSW_ID);
            group.AddParametr(parametr);
            parametr2 = new Zaltetra.Config.ConfigParametr(0x1013, Zaltetra.Config.ParameterAccessType.Write, -1);
            parametr2.OnWrite += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(CCommsParametr.WritePsw64ShifrValue);
            parametr2.OnBeforeExecute += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(CCommsParametr.BeforeWritePasswShifr);
            parametr2.AddEditor(pSW_ID);
            group.AddParametr(parametr2);
            Zaltetra.Config.ConfigParametr parametr3 = new Zaltetra.Config.ConfigParametr(0x101a, Zaltetra.Config.ParameterAccessType.Write, -1);
            parametr3.OnWrite += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(CCommsParametr.WritePsw64KekValue);
            parametr3.OnBeforeExecute += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(CCommsParametr.BeforeWritePasswKek);
            parametr3.AddEditor(pSW_ID);
            group.AddParametr(parametr3);
            base.AddGroup(group);
        }
        private unsafe void InitMehGroup()
        {
            Zaltetra.Config.ConfigParametr value = new Zaltetra.Config.ConfigParametr(0x4ed8, Zaltetra.Config.ParameterAccessType.ReadWrite, -1);
            value.OnRead += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(ReadMehValue);
            value.OnWrite += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(WriteMehValue);
            Int32 ID = this.CreateMehEditor();
            value.AddEditor(ID);
            Zaltetra.Config.ConfigGroup group = new Zaltetra.Config.ConfigGroup(0x4ed8);
            group.AddValue(0x1772);
            group.AddParametr(value);
            base.AddGroup(group);
        }
        /// <summary>
        /// Returns the index from AddEditor, which the parameters then reference.
        /// </summary>
        private int CreateEditorPsw48()
        {
            return base.AddEditor(new Zaltetra.Config.IntervalEditor(16L, 16L));
        }
        /// <summary>
        /// Two choices, 0 and 1, matching the 0/1 that ReadMehValue produces and WriteMehValue
        /// consumes.
        /// </summary>
        private int CreateMehEditor()
        {
            Zaltetra.Config.ListEditor aa2 = new Zaltetra.Config.ListEditor();
            aa2.AddItem(0x4ed9, 0L);
            aa2.AddItem(0x4eda, 1L);
            return base.AddEditor(aa2);
        }

        /// <summary>
        /// The security setup (class 64): its policy (attribute 2) and the keys it takes by its
        /// key transfer (method 2).
        /// </summary>
        internal const string SecuritySetupObis = "0.0.43.0.0.255";
        /// <summary>
        /// The configurator's association (class 15): its authentication mechanism (attribute 6,
        /// the last byte of the name: 1 low level, 0 in the editor; higher, 1 in the editor).
        /// </summary>
        internal const string ConfigAssociationObis = "0.0.40.0.3.255";

        internal static unsafe void ReadPolicyValue(Zaltetra.Config.ConfigParametr sender, Zaltetra.SESSION Session, Zaltetra.Config.ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Reads attribute 2 of class 64 on SecuritySetupObis and stores its integer value as
            // the parameter's long.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, SecuritySetupObis, 64, 2).IntValue);
        }

        internal static unsafe void WritePolicyValue(Zaltetra.Config.ConfigParametr sender, Zaltetra.SESSION Session, Zaltetra.Config.ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Writes the long back to the same attribute through WriteSameType.
            CfgValue.WriteSameType(Session, SecuritySetupObis, 64, 2, CfgValue.GetLong(configRequest.GetValue(0)));
        }

        /// <summary>
        /// A policy is a set of the authentication (0x24) and encryption (0x48) flags.
        /// </summary>
        internal static unsafe void BeforeWritePolicyValue(Zaltetra.Config.ConfigParametr sender, Zaltetra.SESSION Session, Zaltetra.Config.ConfigRequest configRequest, void* pProcessCallBack)
        {
            // A null value is let through; otherwise any bit outside 0x6c rejects the write.
            // Example: 0x24 and 0x6c pass, while 0x01 gives 0x01 & ~0x6c = 1 and throws.
            Zaltetra.VALUE* value = configRequest.GetValue(0);
            if (value != null && (CfgValue.GetLong(value) & ~0x6cL) != 0)
                throw new Exception("Недопустимая политика безопасности");
        }

        internal static unsafe void ReadMehValue(Zaltetra.Config.ConfigParametr sender, Zaltetra.SESSION Session, Zaltetra.Config.ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Only the last byte of the association's mechanism name (attribute 6) is used: a
            // value above 1 maps to 1, and 0 or 1 maps to 0.
            byte[] name = CfgValue.Read(Session, ConfigAssociationObis, 15, 6).Bytes;
            CfgValue.SetLong(configRequest.GetValue(0), name[name.Length - 1] > 1 ? 1 : 0);
        }

        internal static unsafe void WriteMehValue(Zaltetra.Config.ConfigParametr sender, Zaltetra.SESSION Session, Zaltetra.Config.ConfigRequest configRequest, void* pProcessCallBack)
        {
            byte[] name = CfgValue.Read(Session, ConfigAssociationObis, 15, 6).Bytes;
            // Read-modify-write: the name is read first, so every byte except the last is kept.
            // The last byte becomes 2 for a non-zero choice and 1 for zero. The same memory list
            // is passed to Bytes and Write.
            name[name.Length - 1] = (byte)(CfgValue.GetLong(configRequest.GetValue(0)) != 0 ? 2 : 1);
            System.Collections.Generic.List<IntPtr> memory = new System.Collections.Generic.List<IntPtr>();
            CfgValue.Write(Session, ConfigAssociationObis, 15, 6, CfgValue.Bytes(dlms_vers.DLMS_TYPE.OctetString, name, memory), memory);
        }
    }

    /// <summary>
    /// Two password groups: 0x100b, written by WritePsw32Value, and 0x4f22, written by
    /// WritePsw48Value. Unlike СAccessItem48, the captionID given is passed to Init.
    /// </summary>
    class СAccessItemPsw : Zaltetra.Config.ConfigItem
    {
        public unsafe СAccessItemPsw(Int32 idItem, Int32 captionID, [MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool visible = true)
        {
            bool flag = false;
            try
            {
                base.Init(idItem, captionID, visible);

                Zaltetra.Config.ConfigGroup group;
                // Each password parameter gets its own editor: IntervalEditor(8, 8) and
                // IntervalEditor(16, 16).
                int pSW_ID = CreateEditorPsw32();
                int ePsw_2 = CreateEditorPsw48();

                group = new Zaltetra.Config.ConfigGroup(0x100b);
                group.AddValue(0x1772);
                base.AddGroup(group);

                Zaltetra.Config.ConfigParametr value = new Zaltetra.Config.ConfigParametr(0x100b, Zaltetra.Config.ParameterAccessType.Write, -1);
                value.OnWrite += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(CCommsParametr.WritePsw32Value);
                value.OnBeforeExecute += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(CCommsParametr.BeforeWritePasswReader);
                value.AddEditor(pSW_ID);
                group.AddParametr(value);


                group = new Zaltetra.Config.ConfigGroup(0x4f22);
                group.AddValue(0x1772);
                base.AddGroup(group);

                Zaltetra.Config.ConfigParametr parametr2 = new Zaltetra.Config.ConfigParametr(0x100d, Zaltetra.Config.ParameterAccessType.Write, -1);
                parametr2.OnWrite += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(CCommsParametr.WritePsw48Value);
                parametr2.OnBeforeExecute += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(CCommsParametr.BeforeWritePasswConfig);
                parametr2.AddEditor(ePsw_2);
                group.AddParametr(parametr2);


                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        private int CreateEditorPsw32()
        {
            return base.AddEditor(new Zaltetra.Config.IntervalEditor(8L, 8L));
        }
        private int CreateEditorPsw48()
        {
            return base.AddEditor(new Zaltetra.Config.IntervalEditor(16L, 16L));
        }

    }

    /// <summary>
    /// Has the same mechanism and key parameters as СAccessItem48, without the password parameter,
    /// and uses the caption from captionID.
    /// </summary>
    class СAccessItemKeys : Zaltetra.Config.ConfigItem
    {
        public unsafe СAccessItemKeys(Int32 idItem, Int32 captionID, [MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool visible = true)
        {
            bool flag = false;
            try
            {
                base.Init(idItem, captionID, visible);

                this.InitMehGroup();

                // One editor from CreateEditorPsw48 is shared by all three key parameters.
                int ePsw_2 = this.CreateEditorPsw48();

                Zaltetra.Config.ConfigGroup group = new Zaltetra.Config.ConfigGroup(0x4f24);
                group.AddValue(0x1772);

                // The policy list has three entries: 0, 0x24 and 0x6c. The 0x48 entry offered by
                // СAccessItem48 is absent here, though BeforeWritePolicyValue itself would accept
                // it.
                Zaltetra.Config.ListEditor aa2 = new Zaltetra.Config.ListEditor();
                aa2.AddItem(0x4f28, 0L);
                aa2.AddItem(0x4f25, 0x24L);
                aa2.AddItem(0x4f27, 0x6cL);
                Int32 ID = base.AddEditor(aa2);
                base.AddGroup(group);
                Zaltetra.Config.ConfigParametr value2 = new Zaltetra.Config.ConfigParametr(0x4f24, Zaltetra.Config.ParameterAccessType.ReadWrite, -1);
                // Policy read, write and validation use the static handlers of СAccessItem48 on
                // the same security setup object.
                value2.OnBeforeExecute += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(СAccessItem48.BeforeWritePolicyValue);
                value2.OnWrite += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(СAccessItem48.WritePolicyValue);
                value2.OnRead += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(СAccessItem48.ReadPolicyValue);
                value2.AddEditor(ID);
                group.AddParametr(value2);

                group = new Zaltetra.Config.ConfigGroup(0x4f23);
                group.AddValue(0x1772);
                // Key parameters 0x1012, 0x1013 and 0x101a are wired exactly as in СAccessItem48.
                Zaltetra.Config.ConfigParametr parametr = new Zaltetra.Config.ConfigParametr(0x1012, Zaltetra.Config.ParameterAccessType.Write, -1);
                parametr.OnWrite += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(CCommsParametr.WritePsw64AuthValue);
                parametr.OnBeforeExecute += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(CCommsParametr.BeforeWritePasswAuth);
                parametr.AddEditor(ePsw_2);
                group.AddParametr(parametr);


                Zaltetra.Config.ConfigParametr parametr2 = new Zaltetra.Config.ConfigParametr(0x1013, Zaltetra.Config.ParameterAccessType.Write, -1);
                parametr2.OnWrite += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(CCommsParametr.WritePsw64ShifrValue);
                parametr2.OnBeforeExecute += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(CCommsParametr.BeforeWritePasswShifr);
                parametr2.AddEditor(ePsw_2);
                group.AddParametr(parametr2);
                Zaltetra.Config.ConfigParametr parametr3 = new Zaltetra.Config.ConfigParametr(0x101a, Zaltetra.Config.ParameterAccessType.Write, -1);
                parametr3.OnWrite += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(CCommsParametr.WritePsw64KekValue);
                parametr3.OnBeforeExecute += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(CCommsParametr.BeforeWritePasswKek);
                parametr3.AddEditor(ePsw_2);
                group.AddParametr(parametr3);
                base.AddGroup(group);

                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }
        private int CreateMehEditor()
        {
            Zaltetra.Config.ListEditor aa2 = new Zaltetra.Config.ListEditor();
            aa2.AddItem(0x4ed9, 0L);
            aa2.AddItem(0x4eda, 1L);
            return base.AddEditor(aa2);
        }
        /// <summary>
        /// Mirrors СAccessItem48.InitMehGroup, but registers the mechanism editor through this
        /// item's own AddEditor while reusing the СAccessItem48 handlers.
        /// </summary>
        private unsafe void InitMehGroup()
        {
            Zaltetra.Config.ConfigParametr value = new Zaltetra.Config.ConfigParametr(0x4ed8, Zaltetra.Config.ParameterAccessType.ReadWrite, -1);
            value.OnRead += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(СAccessItem48.ReadMehValue);
            value.OnWrite += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(СAccessItem48.WriteMehValue);
            Int32 ID = this.CreateMehEditor();
            value.AddEditor(ID);
            Zaltetra.Config.ConfigGroup group = new Zaltetra.Config.ConfigGroup(0x4ed8);
            group.AddValue(0x1772);
            group.AddParametr(value);
            base.AddGroup(group);
        }
        private int CreateEditorPsw48()
        {
            return base.AddEditor(new Zaltetra.Config.IntervalEditor(16L, 16L));
        }

    }
}
