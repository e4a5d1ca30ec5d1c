/*
 * Maps an output relay's parameters onto fields of its RCOnn answer. The name comes from
 * paramIndex0 and the field from the caption. All read, take-out and write steps go through
 * ParamValue with that name and field.
 */
using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// An output relay's mode, the event that switches it and its acknowledgement flags: the fields
    /// 0, 1 and 2 of RCOnn (nn the relay, from 01), told apart by the caption (0xc30..0xc32).
    /// </summary>
    unsafe class CRCOParametr
    {
        static string Name(ConfigParametr sender)
        {
            // Relays count from 1 in the name, so paramIndex0 0 gives RCO01.
            return string.Format("RCO{0:D2}", sender.paramIndex0 + 1);
        }

        static int Field(ConfigParametr sender)
        {
            // The field is the caption minus 0xc30, so 0xc30 gives field 0, 0xc31 field 1 and
            // 0xc32 field 2.
            return ParamValue.Caption(sender) - 0xc30;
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
            // The same value is the write's target and the source of its text, and only the chosen
            // field is replaced.
            VALUE* value = configRequest.GetValue(0);
            ParamValue.WriteField(value, Name(sender), Field(sender), ParamValue.GetText(value));
        }
    }
}
