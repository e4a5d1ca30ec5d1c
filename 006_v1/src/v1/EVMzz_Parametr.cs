/*
 * Reads and writes the first three fields of an event's EVMnn. SetReadValue copies fields 0..2
 * into the request's values 0..2. WriteValue rereads the current fields and replaces those three
 * with the host's texts. It keeps the rest, such as the relay mask in field 3, and writes the
 * whole list back.
 */
using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// An event's settings, EVMnn(flags,param,param1,relays): the hexadecimal mask of the event's
    /// flags and its two parameters are the parameter's values 0, 1 and 2; the mask of the relays
    /// the event switches follows (EVMzz_RELE_ParametrSPODES).
    /// </summary>
    unsafe class EVMzz_Parametr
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
            // Value i takes field i, for i = 0, 1 and 2.
            for (int i = 0; i < 3; i++)
                ParamValue.SetField(configRequest.GetValue(i), sender.paramName, i);
        }

        public static void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Reading first keeps the fields this parameter does not set, so a write leaves the
            // relay mask as it was.
            List<string> fields = new List<string>(ParamValue.ReadFields(sender.paramName));
            for (int i = 0; i < 3; i++)
            {
                VALUE* value = configRequest.GetValue(i);
                // A value the request lacks leaves its field as read.
                if (value == null)
                    continue;
                // Pads short replies with "0": with two fields read and i = 2, one "0" is added
                // before field 2 is set.
                while (fields.Count <= i)
                    fields.Add("0");
                fields[i] = ParamValue.GetText(value);
            }
            // All fields go out as one request: fields 1F, 10, 0, 3 for EVM05 send
            // "EVM05(1F,10,0,3)".
            ParamValue.Write(null, string.Format("{0}({1})", sender.paramName, string.Join(",", fields.ToArray())));
            // The values were not passed to Write, so each one present is marked here with State
            // 1.
            for (int i = 0; i < 3; i++)
                if (configRequest.GetValue(i) != null)
                    configRequest.GetValue(i)->State = 1;
        }
    }
}
