/*
 * Links the CMDDI parameters to the host's config callbacks. GetToReadParam asks ParamValue for
 * the name. ReadValue passes the request to ParamValue.Read. SetReadValue takes the parameter's
 * field out of the answer, and WriteValue writes the value's text into that same field.
 */
using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// The interface settings of CMDDI: its fields 0 and 1, told apart by the caption (0x101d,
    /// 0x101e).
    /// </summary>
    unsafe class CCMDDI_Parametr
    {
        /// <summary>
        /// The sender is ignored: every parameter of this class reads and writes the one name.
        /// </summary>
        static string Name(ConfigParametr sender)
        {
            return "CMDDI";
        }

        /// <summary>
        /// The field is the caption minus 0x101d, so caption 0x101d gives field 0 and 0x101e gives
        /// field 1.
        /// </summary>
        static int Field(ConfigParametr sender)
        {
            return ParamValue.Caption(sender) - 0x101d;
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
            // The value is fetched once and serves both as the target of the write and as the
            // source of its text.
            VALUE* value = configRequest.GetValue(0);
            ParamValue.WriteField(value, Name(sender), Field(sender), ParamValue.GetText(value));
        }
    }
}
