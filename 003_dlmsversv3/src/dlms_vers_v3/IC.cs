using System.Windows.Forms;
using Zaltetra;
using Zaltetra.Config;
using dlms_vers;
using static dlms_vers.Prot;
using Zaltetra.State;

namespace dlms_vers_v3
{
    /// <summary>
    /// The plain handlers of a parameter bound to one object by its ObisCode: a number of a data
    /// object (class 1), the first execution time of a single action schedule (class 22), a text
    /// of a data object, a register's value with its scaler (class 3).
    /// </summary>
    class IC1Unsigned16Parametr
    {
        public static unsafe void ReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 1, 2).IntValue);
        }

        public static unsafe void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.Write(Session, sender.ObisCode, 1, 2, DLMS_TYPE.LongUnsigned, CfgValue.GetLong(configRequest.GetValue(0)));
        }
    }

    class IC22DateParametr
    {
        /// <summary>
        /// The day and time of the first entry of execution_time (attribute 4: time 4 bytes, date
        /// 5 bytes); a field the meter leaves open (0xFF) reads as its lowest value.
        /// </summary>
        public static unsafe void ReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VARVALUE_CS entry = CfgValue.Read(Session, sender.ObisCode, 22, 4).Items[0];
            byte[] t = entry.Items[0].Bytes, d = entry.Items[1].Bytes;
            CfgValue.SetDate(configRequest.GetValue(0), CfgValue.ToDate(new byte[] { d[0], d[1], d[2], d[3], d[4], t[0], t[1], t[2] }));
        }

        /// <summary>
        /// Writes the day and time into the first entry, keeping the fields the meter leaves open.
        /// </summary>
        public static unsafe void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VARVALUE_CS schedule = CfgValue.Read(Session, sender.ObisCode, 22, 4);
            System.DateTime date = CfgValue.GetDate(configRequest.GetValue(0));
            byte[] t = schedule.Items[0].Items[0].Bytes, d = schedule.Items[0].Items[1].Bytes;
            byte[] n = CfgValue.FromDate(date);
            for (int i = 0; i < 3; i++)
                t[i] = t[i] == 0xFF ? t[i] : n[5 + i];
            for (int i = 0; i < 4; i++)
                d[i] = d[i] == 0xFF ? d[i] : n[i];
            System.Collections.Generic.List<System.IntPtr> memory = new System.Collections.Generic.List<System.IntPtr>();
            CfgValue.Write(Session, sender.ObisCode, 22, 4, CfgValue.Copy(schedule, memory), memory);
        }
    }

    class IC1StringParametr
    {
        public static unsafe void ReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.SetText(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 1, 2).Display(true));
        }

        public static unsafe void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            System.Collections.Generic.List<System.IntPtr> memory = new System.Collections.Generic.List<System.IntPtr>();
            CfgValue.Write(Session, sender.ObisCode, 1, 2, CfgValue.Text(CfgValue.GetText(configRequest.GetValue(0)), memory), memory);
        }
    }

    class IC3Parametr
    {
        public static unsafe void ReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.SetDouble(configRequest.GetValue(0), dll.dlms_ReaIC3WithScale(Session, sender.ObisCode));
        }

        /// <summary>
        /// The value divided by the register's scaler, in the register's own type.
        /// </summary>
        public static unsafe void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VARVALUE_CS scaler = CfgValue.Read(Session, sender.ObisCode, 3, 3).Items[0];
            long raw = (long)System.Math.Round(CfgValue.GetDouble(configRequest.GetValue(0)) / System.Math.Pow(10, scaler.IntValue));
            CfgValue.WriteSameType(Session, sender.ObisCode, 3, 2, raw);
        }
    }
}
