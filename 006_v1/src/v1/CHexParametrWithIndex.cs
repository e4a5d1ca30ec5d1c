/*
 * Works like CHexParametr, but with a name built per parameter from paramName and paramIndex0. The
 * hex parsing and formatting reuse CHexParametr.SetHex and WriteHex, so both classes share one
 * format.
 */
using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// A hexadecimal parameter of which the meter holds one per index: "NAMEnn(hex)" with nn the
    /// parameter's index, e.g. RTC02 for the second relay.
    /// </summary>
    unsafe class CHexParametrWithIndex
    {
        static string Name(ConfigParametr sender)
        {
            // The index is used as it stands, padded to two digits. Unlike the RCO classes no 1 is
            // added, so index 0 gives NAME00.
            return string.Format("{0}{1:D2}", sender.paramName, sender.paramIndex0);
        }

        public static List<string> GetToReadParam(ConfigParametr sender, SESSION Session, int ConfigID, int GroupID, int ParameterID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {
            return ParamValue.ToRead(cValueList, ConfigID, GroupID, ParameterID, Name(sender));
        }

        public static void ReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ParamValue.Read(sender, Session, configRequest, pProcessCallBack);
        }

        public static void SetReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Both the read request and the answer lookup use the indexed name, so they must stay
            // built by the same Name method.
            CHexParametr.SetHex(configRequest.GetValue(0), Name(sender));
        }

        public static void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CHexParametr.WriteHex(configRequest.GetValue(0), Name(sender));
        }
    }
}
