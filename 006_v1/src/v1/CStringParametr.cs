/*
 * Handles a parameter the meter stores whole under its own name. GetToReadParam registers the
 * name, ReadValue fetches it, SetReadValue puts field 0 into the host value, and WriteValue sends
 * "NAME(text)". CreateGroup builds a one-parameter group with these four handlers bound to the
 * given caption, name and editor.
 */
using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// A parameter the meter holds as one value written as it is shown: a number in decimal, a
    /// real with a point, a text, "NAME(value)".
    /// </summary>
    unsafe class CStringParametr
    {
        public static List<string> GetToReadParam(ConfigParametr sender, SESSION Session, int ConfigID, int GroupID, int ParameterID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {
            // The meter name is paramName as it stands, with no index added.
            return ParamValue.ToRead(cValueList, ConfigID, GroupID, ParameterID, sender.paramName);
        }

        public static void ReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ParamValue.Read(sender, Session, configRequest, pProcessCallBack);
        }

        public static void SetReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // The whole value sits in field 0, so nothing is split out.
            ParamValue.SetField(configRequest.GetValue(0), sender.paramName, 0);
        }

        public static void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* value = configRequest.GetValue(0);
            // The request is rebuilt from the value's text: name "X" with text "5" sends "X(5)".
            ParamValue.Write(value, string.Format("{0}({1})", sender.paramName, ParamValue.GetText(value)));
        }

        /// <summary>
        /// A group of one such parameter, read and written.
        /// </summary>
        public static ConfigGroup CreateGroup(int groupCaptionID, int captionID, string name, int editorID)
        {
            ConfigGroup group = new ConfigGroup(groupCaptionID);
            // The group gets value 6002 before its parameter, as the season page groups do too.
            group.AddValue(6002);
            // GT_sparity (2) marks the parameter as read and write, per GroupType.
            ConfigParametr parametr = new ConfigParametr(captionID, (byte)GroupType.GT_sparity, -1, name, -1);
            parametr.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValue);
            parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValue);
            parametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(GetToReadParam);
            parametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(SetReadValue);
            parametr.AddEditor(editorID);
            group.AddParametr(parametr);
            return group;
        }
    }
}
