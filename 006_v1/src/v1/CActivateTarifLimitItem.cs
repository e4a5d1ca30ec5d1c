using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// Whether the tariff limits are active and the date they take effect from: the fields 0 and 1
    /// of LMACT.
    /// </summary>
    unsafe class CActivateTarifLimitItem : ConfigItem
    {
        const string Name = "LMACT";

        public CActivateTarifLimitItem(int ID)
        {
            bool success = false;
            try
            {
                Init(ID, 2171, true);
                ConfigGroup group = new ConfigGroup(2172);
                group.AddValue(6002);
                ConfigEditor[] editors = { new CheckEditor(), new DateTimeEditor("dd.MM.yy HH:mm") };
                for (int i = 0; i < editors.Length; i++)
                {
                    ConfigParametr parametr = new ConfigParametr(2173 + i, 2, -1, Name, -1);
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
