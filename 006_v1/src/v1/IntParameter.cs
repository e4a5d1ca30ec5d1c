using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// A number the meter holds under the parameter's name, read and written alone:
    /// "NAME(decimal)".
    /// </summary>
    unsafe class IntParameter
    {
        public static void ReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ParamValue.SetText(configRequest.GetValue(0), ParamValue.ReadFields(sender.paramName)[0]);
        }

        public static void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* value = configRequest.GetValue(0);
            ParamValue.Write(value, string.Format("{0}({1})", sender.paramName, ParamValue.GetText(value)));
        }
    }
}
