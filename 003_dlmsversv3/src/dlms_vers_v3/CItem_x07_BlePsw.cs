/*
 * Sets up a configuration item with one group that holds a single read-write parameter for the
 * object 0.0.164.11.0.255. The constructor calls Init, registers a ConfigCustomEditorHourDay(6, 6)
 * editor and passes its id to AddGroupBlePsw, which binds that editor and the read, write and
 * before-execute handlers to the parameter. Reads and writes go through IC1StringParametr. Before
 * a write runs, BeforeWriteBlePsw rejects any text that is not six characters long or that fails
 * CCommsParametr.IsUTF7String.
 */
using Zaltetra;
using Zaltetra.Config;


using dlms_vers;
using static dlms_vers.Prot;

namespace dlms_vers_v3
{
    partial class CItem_x07_BlePsw : ConfigItem
    {
        public CItem_x07_BlePsw(int idItem, int captId, bool visible = true) : base()
        {
            // bCreate becomes true only after every step succeeds. If Init, AddEditor or
            // AddGroupBlePsw throws, the finally block disposes the base item and the exception
            // still propagates.
            bool bCreate = false;
            try
            {
                Init(idItem, captId, visible);
                
                ConfigCustomEditorHourDay cDay = new ConfigCustomEditorHourDay(6, 6);
                // AddEditor returns the id the parameter refers to, so the editor must be
                // registered before AddGroupBlePsw runs.
                int dayEditor = AddEditor(cDay);

                AddGroupBlePsw(dayEditor);

                bCreate = true;
            }
            finally
            {
                if (bCreate == false)
                    base.Dispose(true);
            }
        }

        private int CreateBlePswEditor()
        {
            ConfigCustomEditorHourDay cDay = new ConfigCustomEditorHourDay(6, 6);
            return AddEditor(cDay);
        }
        /// <summary>
        /// The BLE access code: six characters of a data object (class 1, attribute 2).
        /// </summary>
        private static unsafe void ReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            IC1StringParametr.ReadValue(sender, Session, configRequest, pProcessCallBack);
        }

        private static unsafe void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            IC1StringParametr.WriteValue(sender, Session, configRequest, pProcessCallBack);
        }

        /// <summary>
        /// The code must have six characters of those a password may hold.
        /// </summary>
        private static unsafe void BeforeWriteBlePsw(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* value = configRequest.GetValue(0);
            // A null value skips the check. Example: "12345" has length 5 and throws; six
            // characters still throw if IsUTF7String rejects them.
            if (value != null && (CfgValue.GetText(value).Length != 6 || !CCommsParametr.IsUTF7String(CfgValue.GetText(value))))
            {
                throw new System.Exception("Пароль BLE должен содержать 6 символов");
            }
        }

        private unsafe void AddGroupBlePsw(int dayEditorr_ID)
        {
            ConfigParametr confPar_ENERGY_P_PLUS;
            ConfigGroup confGr_ENERGY = new ConfigGroup(20937);
            confGr_ENERGY.AddValue(6002);

            confPar_ENERGY_P_PLUS = new ConfigParametr(20937, ParameterAccessType.ReadWrite, -1, "0.0.164.11.0.255");
            confPar_ENERGY_P_PLUS.OnRead += ReadValue;
            confPar_ENERGY_P_PLUS.OnWrite += WriteValue;
            confPar_ENERGY_P_PLUS.OnBeforeExecute += BeforeWriteBlePsw;
            confPar_ENERGY_P_PLUS.AddEditor(dayEditorr_ID);
            confGr_ENERGY.AddParametr(confPar_ENERGY_P_PLUS);

            AddGroup(confGr_ENERGY);
        }
    }
}
