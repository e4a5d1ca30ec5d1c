/*
 * Returns the read commands for one parameter: empty when ParameterID is above zero or its first
 * stored value has State 1, otherwise one command from paramIndex0 padded to two digits, e.g. 5
 * gives CDP05().
 */
using System;
using System.Collections.Generic;
using Zaltetra;

namespace v1
{
    unsafe class CCDPParametr
    {
        static public unsafe List<string> GetToReadParam(Zaltetra.Config.ConfigParametr sender, SESSION Session, int ConfigID, int GroupID, int ParameterID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {
            List<string> strCmdAll = new List<string>();

            if (ParameterID > 0)
                return strCmdAll;
            if (Zaltetra.Config.ConfigSection.GetValueFomDict(cValueList, ConfigID, GroupID, ParameterID, 0)->State == 1)
                return strCmdAll;

            strCmdAll.Add(String.Format("CDP{0:D2}()", sender.paramIndex0));
            return strCmdAll;
        }
    }
}
