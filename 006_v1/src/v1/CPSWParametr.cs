using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// The meter's passwords, PSW0(n,password) with n 1 for the administrator and 2 for the user
    /// (paramIndex0), and the checks before the access settings are written: the session must
    /// hold the password, and a new password is six digits at most.
    /// </summary>
    unsafe class CPSWParametr
    {
        public static void BeforeWriteIdpas(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ParamValue.CheckPassword(Session, sender.paramName);
        }

        public static void BeforeWritePassw(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ParamValue.CheckPassword(Session, sender.paramName);
            VALUE* value = configRequest.GetValue(0);
            long password;
            if (value != null && (!long.TryParse(ParamValue.GetText(value), out password) || password < 0 || password > 999999))
                throw new ArgumentException(string.Format("{0}: a password is six digits at most", sender.paramName));
        }

        public static void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* value = configRequest.GetValue(0);
            ParamValue.Write(value, string.Format("{0}({1},{2})", sender.paramName, sender.paramIndex0, ParamValue.GetText(value)));
        }
    }
}
