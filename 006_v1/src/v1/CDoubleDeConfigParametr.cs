/*
 * Produces a single read command paramName() for any parameter ID, so a parameter named X01 yields
 * X01(), and an empty list instead when the value at index 0 for this config, group and parameter
 * has State 1.
 */
using System;
using System.Collections.Generic;
using Zaltetra;

namespace v1
{
    unsafe class CDoubleDeConfigParametr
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
