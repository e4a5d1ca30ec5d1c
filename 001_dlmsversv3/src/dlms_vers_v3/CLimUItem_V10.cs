/*
 * Builds a meter configuration page of limit settings as a set of groups, each holding parameters
 * bound to an OBIS code, an editor and read and write handlers. The constructor calls Init and
 * then six Create methods. Each Create method registers its editors with AddEditor, keeps the
 * returned index and attaches it to a parameter, so an editor must be added before any parameter
 * that refers to it. Most handlers forward to helpers of the base class, IC3Parametr or LimPParam,
 * where the meter exchange itself happens. The small static wrappers below only adapt those
 * helpers to the handler delegate.
 */
using ZALTETRA_Config = Zaltetra.Config;

namespace dlms_vers_v3
{
    partial class CLimUItem_V10:CLimUItem
    {
        /// <summary>
        /// The limits page of the 1.9 meters: power, voltage, current and unbalance limits, the
        /// times over them, tan, differential current, frequency and the fixed power limits.
        /// </summary>
        public CLimUItem_V10(int idItem, int captID, bool visible)
        {
            // The flag turns true only after every group has been built. If Init or any Create
            // call throws, the finally block disposes the half-built item and the exception still
            // propagates to the caller.
            bool error = false;
            try
            {
                // Init must come first, since the Create calls below add editors and groups to the
                // item it sets up; the groups are added in this order.
                Init(idItem, captID, visible);
                CreateLimGroup_V10();
                CreateTimeGroup();
                CreateTanGroup_V10();
                CreateIDiffGroup();
                CreateFrequGroup();
                CreateFixMaxPowep_V10();
                error = true;
            }
            finally
            {
                if (!error)
                    Dispose(true);
            }
        }

        /// <summary>
        /// The times and the unbalance limit are registers with their scaler; the older limits
        /// are the limiters' normal thresholds, read only.
        /// </summary>
        static unsafe void ReadValueTime(ZALTETRA_Config.ConfigParametr sender, Zaltetra.SESSION Session, ZALTETRA_Config.ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Forwards unchanged to IC3Parametr; the tan and differential current groups use it
            // for their time parameters.
            IC3Parametr.ReadValue(sender, Session, configRequest, pProcessCallBack);
        }

        static unsafe void WriteValueTime(ZALTETRA_Config.ConfigParametr sender, Zaltetra.SESSION Session, ZALTETRA_Config.ConfigRequest configRequest, void* pProcessCallBack)
        {
            IC3Parametr.WriteValue(sender, Session, configRequest, pProcessCallBack);
        }

        static unsafe void UnbalansReadValue(ZALTETRA_Config.ConfigParametr sender, Zaltetra.SESSION Session, ZALTETRA_Config.ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Reads through LimPParam's normal-value helper, which the parameter at 0.0.17.0.5.255
            // binds directly; the parameter at 0.0.17.0.4.255 reaches it through this wrapper.
            LimPParam.ReadNormalValue(sender, Session, configRequest, pProcessCallBack);
        }

        static unsafe void UnbalansWriteValue(ZALTETRA_Config.ConfigParametr sender, Zaltetra.SESSION Session, ZALTETRA_Config.ConfigRequest configRequest, void* pProcessCallBack)
        {
            LimPParam.WriteNormalValue(sender, Session, configRequest, pProcessCallBack);
        }

        static unsafe void ReadValueUI_OLD(ZALTETRA_Config.ConfigParametr sender, Zaltetra.SESSION Session, ZALTETRA_Config.ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Routes the read-only limits at 0.0.17.0.1.255 and 0.0.17.0.2.255 through
            // ReaValueUILim; there is no write wrapper, matching their Read access.
            ReaValueUILim(sender, Session, configRequest, pProcessCallBack);
        }

        public unsafe void CreateFrequGroup()
        {
            int idx;
            ZALTETRA_Config.ConfigGroup cG;
            ZALTETRA_Config.ConfigParametr cP;
            // Frequency editor: values from 0 to 2.5, shown with one decimal.
            idx = AddEditor(new ZALTETRA_Config.EditorIntNum(0.0, 2.5, "F1"));
            cG = new ZALTETRA_Config.ConfigGroup(22590);
            cG.AddValue(6002);
            AddGroup(cG);
            // Unlike the other parameters in this file, this one passes 1 rather than -1 as its
            // third argument. It also binds IC3Parametr directly instead of going through the time
            // wrappers.
            cP = new ZALTETRA_Config.ConfigParametr(22591, ZALTETRA_Config.ParameterAccessType.ReadWrite, 1, "1.0.145.35.0.255");            
            cP.OnRead += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(IC3Parametr.ReadValue);
            cP.OnWrite += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(IC3Parametr.WriteValue);            
            cP.AddEditor(idx);
            cG.AddParametr(cP);
        }

        public unsafe void CreateTanGroup_V10()
        {
            int idx, idx2;
            ZALTETRA_Config.ConfigGroup cG;
            ZALTETRA_Config.ConfigParametr cP, cP2;
            // idx2 limits the tan value to 0 through 10000 with one decimal. idx is a 0 to 255
            // enum used for the time over the tan limit.
            idx2 = AddEditor(new ZALTETRA_Config.EditorIntNum(0, 10000, "F1"));
            idx = AddEditor(new ZALTETRA_Config.EditorEnum(0, 255));
            cG = new ZALTETRA_Config.ConfigGroup(24135);
            AddGroup(cG);
            cG.AddValue(6002);
            cP = new ZALTETRA_Config.ConfigParametr(24133, ZALTETRA_Config.ParameterAccessType.ReadWrite, -1, "1.0.131.35.0.255");
            cP.OnRead += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(CLimUItem.ReadValueTan);
            cP.OnWrite += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(CLimUItem.WriteValueTan);
            cP.AddEditor(idx2);
            cG.AddParametr(cP);
            // This parameter sits in the tan group but reads and writes as a time register through
            // ReadValueTime and WriteValueTime.
            cP2 = new ZALTETRA_Config.ConfigParametr(24134, ZALTETRA_Config.ParameterAccessType.ReadWrite, -1, "1.0.131.44.0.255");
            cP2.OnRead += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(ReadValueTime);
            cP2.OnWrite += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(WriteValueTime);
            cP2.AddEditor(idx);
            cG.AddParametr(cP2);
        }

        public unsafe void CreateIDiffGroup()
        {
            int idx;
            ZALTETRA_Config.ConfigGroup cG;
            ZALTETRA_Config.ConfigParametr cP;
            AddEditor(new ZALTETRA_Config.EditorIntNum(0, 4.29496729500E+9, "F1"));
            idx = AddEditor(new ZALTETRA_Config.EditorEnum(0, 255));            
            cG = new ZALTETRA_Config.ConfigGroup(24137);
            AddGroup(cG);
            cG.AddValue(6002);
            // The only parameter of the differential current group: a time register edited as a 0
            // to 255 enum.
            cP = new ZALTETRA_Config.ConfigParametr(24139, ZALTETRA_Config.ParameterAccessType.ReadWrite, -1, "1.0.91.44.132.255");
            cP.OnRead += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(ReadValueTime);
            cP.OnWrite += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(WriteValueTime);
            cP.AddEditor(idx);
            cG.AddParametr(cP);
        }

        public unsafe void CreateLimGroup_V10()
        {
            ZALTETRA_Config.ConfigGroup cG;
            ZALTETRA_Config.ConfigParametr cP, cP2, cP3, cP4, cP5, cP6, cP7;            
            int idx, idx2, idx3;            
            // idx3 (0 to 10,000,000, three decimals) serves the power limit. idx2 (a 0 to 255
            // enum) serves the voltage and current times and the last limit. idx (0 to
            // 4,294,967,295, the full unsigned 32-bit range, one decimal) serves the read-only
            // limits and the unbalance limit.
            idx3 = AddEditor(new ZALTETRA_Config.EditorIntNum(0, 10000000, "F3"));
            idx2 = AddEditor(new ZALTETRA_Config.EditorEnum(0, 255));
            AddEditor(new ZALTETRA_Config.EditorSelectItems(0, 20));
            cG = new ZALTETRA_Config.ConfigGroup(10641);
            AddGroup(cG);
            cG.AddValue(6002);
            AddEditor(new ZALTETRA_Config.EditorIntNum(0, 500000, "F3"));
            idx = AddEditor(new ZALTETRA_Config.EditorIntNum(0, 4.29496729500E+9, "F1"));
            // Parameters join the group in the order cP, cP2, cP4, cP3, cP5, cP6, cP7. The
            // read-only limit at 0.0.17.0.1.255 therefore comes right after 1.0.11.134.0.255, and
            // the one at 0.0.17.0.2.255 right after 1.0.12.134.0.255.
            cP = new ZALTETRA_Config.ConfigParametr(10642, ZALTETRA_Config.ParameterAccessType.ReadWrite, -1, "0.0.17.0.0.255");
            cP.AddEditor(idx3);
            cP.OnRead += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(CLimUItem.ReadLimP);
            cP.OnWrite += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(CLimUItem.WriteLimP);
            cG.AddParametr(cP);
            cP2 = new ZALTETRA_Config.ConfigParametr(23950, ZALTETRA_Config.ParameterAccessType.ReadWrite, -1, "1.0.11.134.0.255");
            cP2.AddEditor(idx2);
            cP2.OnRead += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(ReadValueUI);
            cP2.OnWrite += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(WriteValueUI);
            cG.AddParametr(cP2);
            cP4 = new ZALTETRA_Config.ConfigParametr(23952, ZALTETRA_Config.ParameterAccessType.Read, -1, "0.0.17.0.1.255");
            cP4.OnRead += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(ReadValueUI_OLD);
            cP4.AddEditor(idx);
            cG.AddParametr(cP4);
            cP3 = new ZALTETRA_Config.ConfigParametr(23951, ZALTETRA_Config.ParameterAccessType.ReadWrite, -1, "1.0.12.134.0.255");
            cP3.AddEditor(idx2);
            cP3.OnRead += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(ReadValueUI);
            cP3.OnWrite += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(WriteValueUI);
            cG.AddParametr(cP3);
            cP5 = new ZALTETRA_Config.ConfigParametr(23953, ZALTETRA_Config.ParameterAccessType.Read, -1, "0.0.17.0.2.255");
            cP5.OnRead += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(ReadValueUI_OLD);
            cP5.AddEditor(idx);
            cG.AddParametr(cP5);
            // Unbalance limit: it goes through the Unbalans wrappers and shares the wide idx
            // editor with the read-only limits.
            cP6 = new ZALTETRA_Config.ConfigParametr(24140, ZALTETRA_Config.ParameterAccessType.ReadWrite, -1, "0.0.17.0.4.255");
            cP6.OnRead += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(UnbalansReadValue);
            cP6.OnWrite += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(UnbalansWriteValue);
            cP6.AddEditor(idx);
            cG.AddParametr(cP6);
            cP7 = new ZALTETRA_Config.ConfigParametr(10643, ZALTETRA_Config.ParameterAccessType.ReadWrite, -1, "0.0.17.0.5.255");
            cP7.AddEditor(idx2);
            cP7.OnRead += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(LimPParam.ReadNormalValue);
            cP7.OnWrite += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(LimPParam.WriteNormalValue);
            cG.AddParametr(cP7);
        }

        public unsafe void CreateFixMaxPowep_V10()
        {            
            ZALTETRA_Config.ConfigGroup cG;
            ZALTETRA_Config.ConfigParametr cP, cP2;
            int idx2;            
            // Both fixed power parameters below use idx2, the 0 to 500000 editor with three
            // decimals.
            AddEditor(new ZALTETRA_Config.EditorIntNum(0.0, 1.0E+7, "F3"));
            AddEditor(new ZALTETRA_Config.EditorEnum(0, 255));
            AddEditor(new ZALTETRA_Config.EditorSelectItems(0, 20));
            cG = new ZALTETRA_Config.ConfigGroup(24193);
            AddGroup(cG);
            cG.AddValue(6002);
            idx2 = AddEditor(new ZALTETRA_Config.EditorIntNum(0.0, 500000.0, "F3"));
            AddEditor(new ZALTETRA_Config.EditorIntNum(0.0, 4.29496729500E+9, "F1"));            
            // The two parameters differ only in caption and OBIS code (ending 128.255 and
            // 130.255); reads and writes for both go through FictReadValue and FictWriteValue.
            cP = new ZALTETRA_Config.ConfigParametr(22802, ZALTETRA_Config.ParameterAccessType.ReadWrite, -1, "1.0.15.35.128.255");
            cP.OnRead += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(FictReadValue);
            cP.OnWrite += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(FictWriteValue);
            cP.AddEditor(idx2);
            cG.AddParametr(cP);
            cP2 = new ZALTETRA_Config.ConfigParametr(22803, ZALTETRA_Config.ParameterAccessType.ReadWrite, -1, "1.0.15.35.130.255");
            cP2.OnRead += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(FictReadValue);
            cP2.OnWrite += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(FictWriteValue);
            cP2.AddEditor(idx2);
            cG.AddParametr(cP2);
        }
    }
}
