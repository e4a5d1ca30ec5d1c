/*
 * Reads and writes a parameter held as one hex number. The read request is built from the
 * parameter's name. SetHex parses field 0 of the answer into the value, and WriteHex formats the
 * value back as NAME(hex).
 */
using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// A parameter the meter holds as one hexadecimal number, "NAME(hex)"; a flag value holds its
    /// flags as the bits of that number.
    /// </summary>
    unsafe class CHexParametr
    {
        public static List<string> GetToReadParam(ConfigParametr sender, SESSION Session, int ConfigID, int GroupID, int ParameterID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {
            return ParamValue.ToRead(cValueList, ConfigID, GroupID, ParameterID, sender.paramName);
        }

        public static void ReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ParamValue.Read(sender, Session, configRequest, pProcessCallBack);
        }

        public static void SetReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            SetHex(configRequest.GetValue(0), sender.paramName);
        }

        public static void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            WriteHex(configRequest.GetValue(0), sender.paramName);
        }

        internal static void SetHex(VALUE* value, string name)
        {
            // When ParamValue.Fields gives null for the name, the value is left untouched.
            string[] fields = ParamValue.Fields(name);
            if (fields != null)
                ParamValue.SetNumber(value, Convert.ToInt64(fields[0], 16));
        }

        internal static void WriteHex(VALUE* value, string name)
        {
            // X2 pads to at least two uppercase hex digits, so a number 10 is written as NAME(0A)
            // and 300 as NAME(12C).
            ParamValue.Write(value, string.Format("{0}({1:X2})", name, ParamValue.GetNumber(value)));
        }
    }
}
