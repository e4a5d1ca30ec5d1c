/*
 * Returns one read command made of the parameter's paramName and empty parentheses, so CDWIN gives
 * CDWIN(), or an empty list when the first stored value for this config, group and parameter has
 * State 1.
 */
using System;
using System.Collections.Generic;
using Zaltetra;

namespace v1
{
    unsafe class CDWIN_Sync_Parametr
    {
        static public unsafe List<string> GetToReadParam(Zaltetra.Config.ConfigParametr sender, SESSION Session, int ConfigID, int GroupID, int ParameterID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {
            List<string> strCmdAll = new List<string>();

            if (Zaltetra.Config.ConfigSection.GetValueFomDict(cValueList, ConfigID, GroupID, ParameterID, 0)->State == 1)
                return strCmdAll;
            strCmdAll.Add(String.Format("{0}()", sender.paramName));
            return strCmdAll;
        }
    }
}
