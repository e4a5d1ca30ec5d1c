using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// The settings of one of the meter's ports (1 COM1, 2 COM2, 3 GPRS): its speed, a choice of
    /// the list, and its timeout in seconds, the fields 0 and 1 of SPDnn (nn the port).
    /// </summary>
    unsafe class CCommSpodesItem : ConfigItem
    {
        public CCommSpodesItem(int ID, int port, int captionID)
        {
            bool success = false;
            try
            {
                Init(ID, captionID, true);
                ComboBoxEditor speed = new ComboBoxEditor();
                int[] bauds = { 300, 600, 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 };
                for (int i = 0; i < bauds.Length; i++)
                    speed.AddItem(4130 + i, i);
                ConfigEditor[] editors = { speed, new o(1, 255) };
                ConfigGroup group = new ConfigGroup(4129);
                group.AddValue(6002);
                for (int i = 0; i < editors.Length; i++)
                {
                    ConfigParametr parametr = new ConfigParametr(4140 + i, 2, -1, string.Format("SPD{0:D2}", port), port);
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
            ParamValue.SetField(configRequest.GetValue(0), sender.paramName, configRequest.ParameterID);
        }

        static void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* value = configRequest.GetValue(0);
            ParamValue.WriteField(value, sender.paramName, configRequest.ParameterID, ParamValue.GetText(value));
        }
    }
}
