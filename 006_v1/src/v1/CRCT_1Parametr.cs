/*
 * Maps a relay's power-on state onto the meter name RCTnn and its first field. GetToReadParam
 * registers the name to read and ReadValue fetches it. SetReadValue puts field 0 into the host
 * value, and WriteValue writes that field back from the value's text.
 */
using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// The state an output relay takes at power-on, RCTnn (nn the relay, from 01).
    /// </summary>
    unsafe class CRCT_1Parametr
    {
        static string Name(ConfigParametr sender)
        {
            // paramIndex0 counts from 0 while the meter names count from 1, so index 0 gives RCT01
            // and index 11 gives RCT12.
            return string.Format("RCT{0:D2}", sender.paramIndex0 + 1);
        }

        static int Field(ConfigParametr sender)
        {
            // Every relay uses field 0, and both SetReadValue and WriteValue go through this.
            return 0;
        }

        public static List<string> GetToReadParam(ConfigParametr sender, SESSION Session, int ConfigID, int GroupID, int ParameterID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {
            return ParamValue.ToRead(cValueList, ConfigID, GroupID, ParameterID, Name(sender));
        }

        public static void ReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ParamValue.Read(sender, Session, configRequest, pProcessCallBack);
        }

        public static void SetReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ParamValue.SetField(configRequest.GetValue(0), Name(sender), Field(sender));
        }

        public static void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* value = configRequest.GetValue(0);
            ParamValue.WriteField(value, Name(sender), Field(sender), ParamValue.GetText(value));
        }
    }
}
