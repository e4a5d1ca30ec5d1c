using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// The dates of the change to summer and to winter time: the fields 0 and 1 of TSUWI, dates
    /// "dd.MM.yy HH:mm:ss"; the first parameter reads TSUWI for both (CDTParametr).
    /// </summary>
    unsafe class CDTItem : ConfigItem
    {
        const string Name = "TSUWI";

        public CDTItem(int ID, int captionID, bool visible)
        {
            bool success = false;
            try
            {
                Init(ID, captionID, visible);
                int dateEditor = AddEditor(new DateTimeEditor("dd.MM.yy HH:mm"));
                ConfigGroup group = new ConfigGroup(captionID + 1);
                group.AddValue(6002);
                for (int i = 0; i < 2; i++)
                {
                    ConfigParametr parametr = new ConfigParametr(captionID + 2 + i, 2, -1, Name, -1);
                    parametr.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValue);
                    parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValue);
                    parametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CDTParametr.GetToReadParam);
                    parametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(SetReadValue);
                    parametr.AddEditor(dateEditor);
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
