/*
 * Bundles the config, group and parameter indexes with the host's value dictionary for a parameter
 * handler, and finds value pointers through ConfigSection.GetValueFomDict.
 */
using System;
using System.Collections.Generic;

namespace Zaltetra.Config
{
    public class ConfigRequest
    {
        public int ConfigID;
        public int GroupID;
        public int ParameterID;
        public Dictionary<string, IntPtr> ValueList;

        public ConfigRequest()
        {
        }
        public ConfigRequest(int configID, int groupID, int parameterID, Dictionary<string, IntPtr> cValueList)
        {
            this.ConfigID = configID;
            this.GroupID = groupID;
            this.ParameterID = parameterID;
            this.ValueList = cValueList;
        }

        /// <summary>
        /// Looks up a value of another parameter in the same config and group. The one-argument
        /// form uses this request's own ParameterID.
        /// </summary>
        public unsafe VALUE* GetValue(int parametrID, int valueID)
        {
            return ConfigSection.GetValueFomDict(ValueList, ConfigID, GroupID, parametrID, valueID) ;
        }
        public unsafe VALUE* GetValue(int valueID)
        {
            return ConfigSection.GetValueFomDict(ValueList, ConfigID, GroupID, ParameterID, valueID);
        }
    }
}
