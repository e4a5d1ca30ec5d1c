/*
 * Returns one fixed read command, TSUWI(), only for ParameterID 0 whose first stored value does
 * not have State 1; otherwise the list is empty. The stored value is looked up before the ID is
 * checked.
 */
using System;
using System.Collections.Generic;
using Zaltetra;

namespace v1
{
    unsafe class CDTParametr
    {
        static public unsafe List<string> GetToReadParam(Zaltetra.Config.ConfigParametr sender, SESSION Session, int ConfigID, int GroupID, int ParameterID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {
            List<string> strCmdAll = new List<string>();

            if (Zaltetra.Config.ConfigSection.GetValueFomDict(cValueList, ConfigID, GroupID, ParameterID, 0)->State == 1)
                return strCmdAll;
            if (ParameterID != 0)
                return strCmdAll;
            strCmdAll.Add(String.Format("{0}()", "TSUWI"));
            return strCmdAll;
        }
    }
}
