using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// One DLMS value as the protocol library hands it over: the data type tag (DLMS_TYPE) and its
/// content. Numbers are in the eight bytes at the start; a string points at its bytes and an array
/// or structure at its elements, with their count.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
public unsafe struct VarValue
{
    [FieldOffset(0)] public long llVal;
    [FieldOffset(0)] public ulong ullVal;
    [FieldOffset(0)] public double dblVal;
    [FieldOffset(0)] public float fltVal;
    [FieldOffset(0)] public byte* bytes;
    [FieldOffset(0)] public VarValue* items;
    [FieldOffset(8)] public uint count;
    [FieldOffset(12)] public byte type;
}

/// <summary>
/// The answer to one attribute read: the attribute's value, and the class's reading of it under
/// the names the callers use (the integer of the value for a state, a count or a period; the
/// scaler and unit that the library takes from a register's scaler_unit structure).
/// </summary>
[StructLayout(LayoutKind.Explicit)]
public unsafe struct DLMSClasses
{
    [FieldOffset(0)] public VarValue VarValue;
    [FieldOffset(0)] public VarValue value;
    [FieldOffset(0)] public VarValue* val;
    [FieldOffset(0)] public VarValue* Value;
    [FieldOffset(8)] public uint countValue;
    [FieldOffset(8)] public uint ValuesCount;
    /// <summary>Class 7 attribute 7.</summary>
    [FieldOffset(0)] public uint Prof_EntriesInUse;
    /// <summary>Class 5 attribute 8 (period, seconds).</summary>
    [FieldOffset(0)] public uint Status;
    /// <summary>Class 70: attribute 2 (output_state) or 3 (control_state), whichever was read.</summary>
    [FieldOffset(0)] public DisconnectControl Disconnect;
    /// <summary>Classes 3 and 4 attribute 3, class 5 attribute 4.</summary>
    [FieldOffset(16)] public DLMS_UN dlms_un;

    [StructLayout(LayoutKind.Explicit)]
    public struct DisconnectControl
    {
        [FieldOffset(0)] public byte OutputState;
        [FieldOffset(0)] public byte ControlState;
    }

    public struct DLMS_UN
    {
        public DLMS_VALUE dlms_value;
    }

    public struct DLMS_VALUE
    {
        public SCALER_UNIT scalerunits;
    }

    public struct SCALER_UNIT
    {
        public sbyte scaler;
        public byte unit;
    }
}

namespace dlms_vers
{
    /// <summary>
    /// The DLMS data type tags a VarValue carries.
    /// </summary>
    public enum DLMS_TYPE : byte
    {
        NullData = 0, Array = 1, Structure = 2, Boolean = 3, BitString = 4, DoubleLong = 5,
        DoubleLongUnsigned = 6, OctetString = 9, VisibleString = 10, Utf8String = 12, Integer = 15,
        Long = 16, Unsigned = 17, LongUnsigned = 18, Long64 = 20, Long64Unsigned = 21, Enum = 22,
        Float32 = 23, Float64 = 24
    }

    /// <summary>
    /// A managed copy of a VarValue, taken when it is made, so it stays valid after the library
    /// reuses its answer.
    /// </summary>
    public class VARVALUE_CS
    {
        public DLMS_TYPE Type;
        public long IntValue;
        public double DoubleValue;
        public byte[] Bytes;
        public VARVALUE_CS[] Items;

        public float FloatValue { get { return (float)DoubleValue; } }

        public unsafe VARVALUE_CS(VarValue v)
        {
            Type = (DLMS_TYPE)v.type;
            switch (Type)
            {
                case DLMS_TYPE.Float32: DoubleValue = v.fltVal; IntValue = (long)v.fltVal; break;
                case DLMS_TYPE.Float64: DoubleValue = v.dblVal; IntValue = (long)v.dblVal; break;
                case DLMS_TYPE.OctetString:
                case DLMS_TYPE.VisibleString:
                case DLMS_TYPE.Utf8String:
                case DLMS_TYPE.BitString:
                    Bytes = new byte[v.count];
                    if (v.count > 0) Marshal.Copy((IntPtr)v.bytes, Bytes, 0, (int)v.count);
                    // a bit string's integer is its bits, the first one the highest
                    foreach (byte b in Type == DLMS_TYPE.BitString ? Bytes : new byte[0]) IntValue = (IntValue << 8) | b;
                    break;
                case DLMS_TYPE.Array:
                case DLMS_TYPE.Structure:
                    Items = new VARVALUE_CS[v.count];
                    for (int i = 0; i < v.count; i++) Items[i] = new VARVALUE_CS(v.items[i]);
                    break;
                default:
                    IntValue = Type == DLMS_TYPE.Long64Unsigned ? (long)v.ullVal : v.llVal;
                    DoubleValue = Type == DLMS_TYPE.Long64Unsigned ? (double)v.ullVal : v.llVal;
                    break;
            }
        }

        /// <summary>
        /// The value as text: numbers in decimal, strings as their characters (an octet string as
        /// hex bytes unless asText), arrays and structures as their items between commas.
        /// </summary>
        public string Display(bool asText)
        {
            switch (Type)
            {
                case DLMS_TYPE.NullData: return "";
                case DLMS_TYPE.Float32:
                case DLMS_TYPE.Float64: return DoubleValue.ToString(CultureInfo.InvariantCulture);
                case DLMS_TYPE.VisibleString:
                case DLMS_TYPE.Utf8String: return Encoding.UTF8.GetString(Bytes).TrimEnd('\0');
                case DLMS_TYPE.OctetString:
                    return asText ? Encoding.ASCII.GetString(Bytes).TrimEnd('\0') : BitConverter.ToString(Bytes).Replace("-", " ");
                case DLMS_TYPE.BitString: return BitConverter.ToString(Bytes).Replace("-", " ");
                case DLMS_TYPE.Array:
                case DLMS_TYPE.Structure: return string.Join(",", Array.ConvertAll(Items, i => i.Display(asText)));
                default: return IntValue.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToString()
        {
            return Display(true);
        }
    }

    /// <summary>
    /// The meter's type and firmware fields ("0,0,2085,0,1,0": V2 the model, V4 the version); a
    /// field that is not a number, or that the text lacks, is 0.
    /// </summary>
    public class CSSD
    {
        public int V0 { get; set; }
        public int V1 { get; set; }
        public int V2 { get; set; }
        public int V3 { get; set; }
        public int V4 { get; set; }

        public CSSD()
        {
        }

        public CSSD(string value)
        {
            int[] v = new int[5];
            string[] fields = value.Split('.', ',');
            for (int i = 0; i < fields.Length && i < v.Length; i++)
            {
                int.TryParse(fields[i].Trim(), out v[i]);
            }
            V0 = v[0]; V1 = v[1]; V2 = v[2]; V3 = v[3]; V4 = v[4];
        }

        public override string ToString()
        {
            return string.Format("{0},{1},{2},{3},{4}", V0, V1, V2, V3, V4);
        }
    }

    /// <summary>
    /// What the module has read about the meter it talks to.
    /// </summary>
    public class MeterInfo
    {
        public CSSD Skop;
    }
}
