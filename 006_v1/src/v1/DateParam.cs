using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// A date parameter the meter holds under the parameter's name in the form of its operation
    /// (BilingDateOperation, DailyFreezingTimeOperation).
    /// </summary>
    unsafe class DateParam
    {
        public static void ReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            BilingDateOperation operation = (BilingDateOperation)sender.operation;
            ParamValue.SetDate(configRequest.GetValue(0), operation.ToDate(ParamValue.ReadFields(sender.paramName)[0]));
        }

        public static void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            BilingDateOperation operation = (BilingDateOperation)sender.operation;
            VALUE* value = configRequest.GetValue(0);
            ParamValue.Write(value, string.Format("{0}({1})", sender.paramName, operation.ToMeter(ParamValue.GetDate(value))));
        }
    }
}
