using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// The power quality settings: nominal voltage in volts, allowed deviation in percent and
    /// averaging interval in minutes, the fields 0, 1 and 2 of PKEPR.
    /// </summary>
    unsafe class CPKEItemSpds : ConfigItem
    {
        const string Name = "PKEPR";

        public CPKEItemSpds(int ID)
        {
            bool success = false;
            try
            {
                Init(ID, 4567, true);
                ConfigGroup group = new ConfigGroup(4568);
                group.AddValue(6002);
                ConfigEditor[] editors = { new NumericEditor(0, 400, "F1"), new NumericEditor(0, 20, "F1"), new o(1, 60) };
                for (int i = 0; i < editors.Length; i++)
                {
                    ConfigParametr parametr = new ConfigParametr(4569 + i, 2, -1, Name, -1);
                    parametr.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValue);
                    parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValue);
                    parametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CDoubleDeConfigParametr.GetToReadParam);
                    parametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(SetReadValue);
                    parametr.AddEditor(AddEditor(editors[i]));
                    group.AddParametr(parametr);
                }
                AddGroup(group);
                success = true;
            }
            finally
            {
                if (!success)
                    Dispose(true);
            }
        }

        static void ReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ParamValue.Read(sender, Session, configRequest, pProcessCallBack);
        }

        static void SetReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ParamValue.SetField(configRequest.GetValue(0), Name, configRequest.ParameterID);
        }

        static void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* value = configRequest.GetValue(0);
            ParamValue.WriteField(value, Name, configRequest.ParameterID, ParamValue.GetText(value));
        }
    }
}
