/*
 * Maps a relay's protection times onto the meter name RTPnn, where the parameter's caption picks
 * the field. Two parameters can share one RTPnn, and each reads and writes only its own field
 * through SetReadValue and WriteValue. Before that, GetToReadParam registers the name and
 * ReadValue fetches it.
 */
using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// An output relay's protection times: the fields of RTPnn (nn the relay, from 01); 0xc98 is
    /// the second, the others the first.
    /// </summary>
    unsafe class CRTPParametr
    {
        static string Name(ConfigParametr sender)
        {
            // The meter counts relays from 1, so index 0 gives RTP01 and index 1 gives RTP02.
            return string.Format("RTP{0:D2}", sender.paramIndex0 + 1);
        }

        static int Field(ConfigParametr sender)
        {
            // A parameter captioned 0xc98 takes field 1; any other caption takes field 0.
            return (ParamValue.Caption(sender) == 0xc98) ? 1 : 0;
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
            // Only the field chosen by the caption is written, taken from the value's text.
            ParamValue.WriteField(value, Name(sender), Field(sender), ParamValue.GetText(value));
        }
    }
}
