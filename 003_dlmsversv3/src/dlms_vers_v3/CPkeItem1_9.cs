using System.Runtime.InteropServices;
using Zaltetra.Config;

namespace dlms_vers_v3
{
    /// <summary>
    /// The voltage quality (PKE) page of the 1.9 meters: the matched supply voltage (data
    /// 0.0.96.30.0.255, volts) and the thresholds, in percent of it, of a voltage dip
    /// (1.0.12.31.0.255), an overvoltage (1.0.12.35.0.255) and an interruption (1.0.12.39.0.255),
    /// registers read and written with their scaler (the overvoltage's above 100 %). Captions: the
    /// item and its group 20040 (the PKE caption of the meters' state page), the parameters
    /// 20044..20047.
    /// </summary>
    partial class CPkeItem1_9 : ConfigItem
    {
        public unsafe CPkeItem1_9(int idItem, [MarshalAs(UnmanagedType.U1)] bool visible = true)
        {
            bool error = false;
            try
            {
                Init(idItem, 20040, visible);
                int voltage = AddEditor(new IntegerEditor(0, 65535));
                int percent = AddEditor(new NumericEditor(0, 100, "F1"));
                int over = AddEditor(new NumericEditor(100, 200, "F1"));
                ConfigGroup group = new ConfigGroup(20040);
                AddGroup(group);
                group.AddValue(6002);
                ConfigParametr param = new ConfigParametr(20044, ParameterAccessType.ReadWrite, -1, CeX07_Obises.CeX07.MATCHED_SUPPLY_VOLTAGE.Obis.ToString());
                param.OnRead += IC1Unsigned16Parametr.ReadValue;
                param.OnWrite += IC1Unsigned16Parametr.WriteValue;
                param.AddEditor(voltage);
                group.AddParametr(param);
                string[] thresholds = { "1.0.12.31.0.255", "1.0.12.35.0.255", "1.0.12.39.0.255" };
                for (int i = 0; i < thresholds.Length; i++)
                {
                    param = new ConfigParametr(20045 + i, ParameterAccessType.ReadWrite, -1, thresholds[i]);
                    param.OnRead += IC3Parametr.ReadValue;
                    param.OnWrite += IC3Parametr.WriteValue;
                    param.AddEditor(i == 1 ? over : percent);
                    group.AddParametr(param);
                }
                error = true;
            }
            finally
            {
                if (!error)
                    Dispose(true);
            }
        }
    }
}
