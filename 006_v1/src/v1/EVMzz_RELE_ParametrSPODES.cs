/*
 * Presents one bit of an event's relay mask as a 0 or 1 value; the mask is field 3 of EVMnn, read
 * as hexadecimal, and paramIndex3 picks the bit. SetReadValue extracts the bit from the fields
 * already read. WriteValue rereads the fields, sets or clears the bit and writes field 3 back in
 * hexadecimal.
 */
using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// Whether an event switches a relay: bit paramIndex3 (the relay) of the relay mask, field 3
    /// of the event's EVMnn; 1 switches, 0 not.
    /// </summary>
    unsafe class EVMzz_RELE_ParametrSPODES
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
            string[] fields = ParamValue.Fields(sender.paramName);
            // With fewer than four fields, the value is left unset.
            if (fields != null && fields.Length > 3)
                ParamValue.SetNumber(configRequest.GetValue(0), (Convert.ToInt64(fields[3], 16) >> sender.paramIndex3) & 1);
        }

        public static void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* value = configRequest.GetValue(0);
            string[] fields = ParamValue.ReadFields(sender.paramName);
            // Reading first keeps the other relays' bits; a reply without field 3 starts from an
            // empty mask.
            long mask = fields.Length > 3 ? Convert.ToInt64(fields[3], 16) : 0;
            // Any nonzero number sets the bit: mask 0xA with bit 0 set becomes 0xB, written as
            // "B".
            if (ParamValue.GetNumber(value) != 0)
                mask |= 1L << sender.paramIndex3;
            else
                mask &= ~(1L << sender.paramIndex3);
            // ToString("X") writes uppercase hexadecimal with no prefix or padding.
            ParamValue.WriteField(value, sender.paramName, 3, mask.ToString("X"));
        }
    }
}
