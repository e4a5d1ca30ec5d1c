using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// The passwords of the general page, written as PSW0(n,password) with n the parameter's
    /// place in its group from 1.
    /// </summary>
    unsafe class PasswordParameter
    {
        public static void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* value = configRequest.GetValue(0);
            ParamValue.Write(value, string.Format("PSW0({0},{1})", configRequest.ParameterID + 1, ParamValue.GetText(value)));
        }
    }
}
