/*
 * Reads and writes one bit field inside a register that the meter answers as a single hexadecimal
 * field. ReadBits and WriteBits keep the register's other bits, so this setting and the pulse
 * output's can change independently.
 */
using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// How reactive energy is counted: bits 0 and 1 of the hexadecimal register that the
    /// parameter names (it holds the pulse output's setting too, ParametrImpOut).
    /// </summary>
    unsafe class ParametrReactEnergy
    {
        internal const int Shift = 0;
        internal const long Mask = 3;

        public static void ReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ReadBits(sender, configRequest, Shift, Mask);
        }

        public static void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            WriteBits(sender, configRequest, Shift, Mask);
        }

        internal static void ReadBits(ConfigParametr sender, ConfigRequest configRequest, int shift, long mask)
        {
            // Convert.ToInt64 with base 16 throws if the first field is not hexadecimal.
            long register = Convert.ToInt64(ParamValue.ReadFields(sender.paramName)[0], 16);
            ParamValue.SetNumber(configRequest.GetValue(0), (register >> shift) & mask);
        }

        internal static void WriteBits(ConfigParametr sender, ConfigRequest configRequest, int shift, long mask)
        {
            VALUE* value = configRequest.GetValue(0);
            long register = Convert.ToInt64(ParamValue.ReadFields(sender.paramName)[0], 16);
            // Clears the field, then inserts the new number cut to the mask: register 0x07, shift
            // 0, mask 3 and value 1 give (0x07 & ~3) | 1 = 0x05.
            register = (register & ~(mask << shift)) | ((ParamValue.GetNumber(value) & mask) << shift);
            // X2 pads to at least two hex digits, so 0x05 is written as name(05).
            ParamValue.Write(value, string.Format("{0}({1:X2})", sender.paramName, register));
        }
    }
}
