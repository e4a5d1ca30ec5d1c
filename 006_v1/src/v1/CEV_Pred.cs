using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// The dates of the reactive energy events (captions 2809..2811): the fields of EVPRD, one
    /// date "dd.MM.yy HH:mm:ss" for each parameter in the order of the group.
    /// </summary>
    unsafe class CEV_Pred
    {
        const string Name = "EVPRD";

        public static List<string> GetToReadParam(ConfigParametr sender, SESSION Session, int ConfigID, int GroupID, int ParameterID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {
            return ParamValue.ToRead(cValueList, ConfigID, GroupID, ParameterID, Name);
        }

        public static void ReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ParamValue.Read(sender, Session, configRequest, pProcessCallBack);
        }

        public static void SetReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ParamValue.SetField(configRequest.GetValue(0), Name, configRequest.ParameterID);
        }

        public static void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* value = configRequest.GetValue(0);
            ParamValue.WriteField(value, Name, configRequest.ParameterID, ParamValue.GetText(value));
        }
    }
}
