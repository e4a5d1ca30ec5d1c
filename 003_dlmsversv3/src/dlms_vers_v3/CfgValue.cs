/*
 * Converts between the host's VALUE buffers and numbers, text and dates, and between meter
 * attributes and the VarValue trees that Prot.dll reads and writes. The Get and Set methods switch
 * on VType, and a setter hands a value of the wrong kind to the matching setter. Text on a numeric
 * buffer is therefore parsed, and every successful set marks HaveValue. Bytes, Items and Copy take
 * unmanaged memory through Alloc into a list supplied by the caller. The Write overload that takes
 * that list frees it after the write. The bit, item and same-type helpers read an attribute,
 * change it and write it back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using Zaltetra;
using dlms_vers;
using static dlms_vers.Prot;

namespace dlms_vers_v3
{
    /// <summary>
    /// The configuration pages' values: a VALUE buffer in the editor's format (VType 0 an integer
    /// as a long, 1 a double, 2 a DATETIME, 3 UTF-16 text of VSize bytes, 4 one byte per flag)
    /// and the COSEM attributes behind it, read and written through Prot.dll.
    /// </summary>
    internal static unsafe class CfgValue
    {
        public static long GetLong(VALUE* value)
        {
            // Any buffer can be read as a long. A double is rounded to even (2.5 gives 2). Text is
            // parsed with the invariant culture. Flags become a bit mask. Any other type reads the
            // first eight bytes as a long.
            switch (value->VType)
            {
                case 1:
                    return (long)Math.Round(*(double*)value->VBuffer);
                case 3:
                    return long.Parse(GetText(value), CultureInfo.InvariantCulture);
                case 4:
                    long mask = 0;
                    // Flag i being non-zero sets bit i, and only the first 64 flags count: flags
                    // {1,0,1} give 5.
                    for (int i = 0; i < value->VSize && i < 64; i++)
                        if (((byte*)value->VBuffer)[i] != 0)
                            mask |= 1L << i;
                    return mask;
                default:
                    return *(long*)value->VBuffer;
            }
        }

        public static void SetLong(VALUE* value, long number)
        {
            // A null buffer is ignored.
            if (value == null)
                return;
            switch (value->VType)
            {
                case 1:
                    *(double*)value->VBuffer = number;
                    break;
                case 3:
                    SetText(value, number.ToString(CultureInfo.InvariantCulture));
                    // Text returns early because SetText has already marked HaveValue.
                    return;
                case 4:
                    // This is the inverse of the mask read: 5 written into three flags gives 1, 0,
                    // 1.
                    for (int i = 0; i < value->VSize && i < 64; i++)
                        ((byte*)value->VBuffer)[i] = (byte)((number >> i) & 1);
                    break;
                default:
                    *(long*)value->VBuffer = number;
                    break;
            }
            value->HaveValue = 1;
        }

        public static double GetDouble(VALUE* value)
        {
            // Only a double buffer is read directly; every other type goes through GetLong, so a
            // flag buffer gives its mask as a double.
            return value->VType == 1 ? *(double*)value->VBuffer : GetLong(value);
        }

        public static void SetDouble(VALUE* value, double number)
        {
            if (value == null)
                return;
            if (value->VType != 1)
            {
                // On a non-double buffer the number is rounded first, so 2.6 stores 3.
                SetLong(value, (long)Math.Round(number));
                return;
            }
            *(double*)value->VBuffer = number;
            value->HaveValue = 1;
        }

        public static string GetText(VALUE* value)
        {
            if (value->VType == 1)
                return GetDouble(value).ToString(CultureInfo.InvariantCulture);
            if (value->VType != 3)
                return GetLong(value).ToString(CultureInfo.InvariantCulture);
            // VSize counts bytes, so half of it is the number of characters. The trailing NULs
            // that SetText pads with are dropped.
            return new string((char*)value->VBuffer, 0, (int)value->VSize / 2).TrimEnd('\0');
        }

        public static void SetText(VALUE* value, string text)
        {
            if (value == null)
                return;
            if (value->VType == 1)
            {
                SetDouble(value, double.Parse(text, CultureInfo.InvariantCulture));
                return;
            }
            if (value->VType != 3)
            {
                SetLong(value, long.Parse(text, CultureInfo.InvariantCulture));
                return;
            }
            // The text is cut to the buffer's length and the rest is padded with NUL: "ab" in a
            // four-char buffer gives a, b, \0, \0.
            int length = (int)value->VSize / 2;
            char* chars = (char*)value->VBuffer;
            for (int i = 0; i < length; i++)
                chars[i] = i < text.Length ? text[i] : '\0';
            value->HaveValue = 1;
        }

        public static DateTime GetDate(VALUE* value)
        {
            return Tools.ToDateTime(*(DATETIME*)value->VBuffer);
        }

        public static void SetDate(VALUE* value, DateTime date)
        {
            if (value == null)
                return;
            Tools.SetDateToBuffer((DATETIME*)value->VBuffer, date);
            value->HaveValue = 1;
        }

        /// <summary>
        /// The attribute as the meter gives it.
        /// </summary>
        public static VARVALUE_CS Read(SESSION Session, string obis, byte ic, byte attr)
        {
            return new VARVALUE_CS(dll.dlms_GetData(Session, obis, ic, attr)->VarValue);
        }

        /// <summary>
        /// A COSEM date-time (12 bytes) as a time; a field the meter leaves open (0xFF) counts as
        /// its lowest value.
        /// </summary>
        public static DateTime ToDate(byte[] b)
        {
            // Bytes 0..1 hold the year, big-endian, so 0x07, 0xE5 give 0x07E5. Byte 2 is the
            // month, byte 3 the day, and bytes 5..7 the hour, minute and second. The weekday and
            // the trailing bytes are ignored. A month above 12 or a day above 31 becomes 1, and an
            // hour, minute or second out of range becomes 0.
            int year = b[0] << 8 | b[1];
            return new DateTime(year == 0xFFFF ? 2000 : year, b[2] > 12 ? 1 : b[2], b[3] > 31 ? 1 : b[3], b[5] > 23 ? 0 : b[5], b[6] > 59 ? 0 : b[6], b[7] > 59 ? 0 : b[7]);
        }

        public static byte[] FromDate(DateTime t)
        {
            // COSEM counts Monday as 1 and Sunday as 7, while DayOfWeek gives Sunday as 0.
            int dow = t.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)t.DayOfWeek;
            // Hundredths are left open as 0xFF, the deviation 0x80, 0x00 is 0x8000 (not
            // specified), and the clock status is 0.
            return new byte[] { (byte)(t.Year >> 8), (byte)t.Year, (byte)t.Month, (byte)t.Day, (byte)dow, (byte)t.Hour, (byte)t.Minute, (byte)t.Second, 0xFF, 0x80, 0x00, 0x00 };
        }

        public static VarValue Num(DLMS_TYPE type, long number)
        {
            VarValue v = new VarValue();
            v.type = (byte)type;
            v.llVal = number;
            return v;
        }

        public static VarValue Bytes(DLMS_TYPE type, byte[] bytes, List<IntPtr> memory)
        {
            VarValue v = new VarValue();
            v.type = (byte)type;
            v.count = (uint)bytes.Length;
            // The bytes are copied into unmanaged memory recorded in the list, and the caller has
            // to free it; the Write overload that takes the list does so.
            v.bytes = (byte*)Alloc(bytes.Length, memory);
            Marshal.Copy(bytes, 0, (IntPtr)v.bytes, bytes.Length);
            return v;
        }

        public static VarValue Text(string text, List<IntPtr> memory)
        {
            // The text is ASCII-encoded, so any other character becomes '?'.
            return Bytes(DLMS_TYPE.OctetString, Encoding.ASCII.GetBytes(text), memory);
        }

        /// <summary>
        /// A structure (or, with type Array, an array) of the items.
        /// </summary>
        public static VarValue Items(DLMS_TYPE type, VarValue[] items, List<IntPtr> memory)
        {
            VarValue v = new VarValue();
            v.type = (byte)type;
            v.count = (uint)items.Length;
            // The items are copied into one block, but nested items keep their own pointers, so
            // every block must stay in the list until the write is done.
            v.items = (VarValue*)Alloc(sizeof(VarValue) * items.Length, memory);
            for (int i = 0; i < items.Length; i++)
                v.items[i] = items[i];
            return v;
        }

        /// <summary>
        /// The value as a VarValue tree of the same types, to write back changed.
        /// </summary>
        public static VarValue Copy(VARVALUE_CS value, List<IntPtr> memory)
        {
            // Arrays and structures are copied recursively and byte strings copy their bytes.
            // Floats keep their fraction, and everything else goes through IntValue.
            if (value.Items != null)
                return Items(value.Type, Array.ConvertAll(value.Items, i => Copy(i, memory)), memory);
            if (value.Bytes != null)
                return Bytes(value.Type, value.Bytes, memory);
            if (value.Type == DLMS_TYPE.Float32 || value.Type == DLMS_TYPE.Float64)
            {
                VarValue v = Num(value.Type, 0);
                if (value.Type == DLMS_TYPE.Float32)
                    v.fltVal = (float)value.DoubleValue;
                else
                    v.dblVal = value.DoubleValue;
                return v;
            }
            return Num(value.Type, value.IntValue);
        }

        static IntPtr Alloc(int size, List<IntPtr> memory)
        {
            // At least one byte is taken, so an empty array still gets a pointer that can be
            // freed.
            IntPtr p = Marshal.AllocHGlobal(Math.Max(size, 1));
            memory.Add(p);
            return p;
        }

        public static void Write(SESSION Session, string obis, byte ic, byte attr, VarValue value)
        {
            DLMSClasses dlms = new DLMSClasses();
            dlms.VarValue = value;
            dll.dlms_Write(Session, obis, ic, attr, &dlms);
        }

        public static void Write(SESSION Session, string obis, byte ic, byte attr, DLMS_TYPE type, long number)
        {
            Write(Session, obis, ic, attr, Num(type, number));
        }

        /// <summary>
        /// Writes the value, freeing the memory its items took.
        /// </summary>
        public static void Write(SESSION Session, string obis, byte ic, byte attr, VarValue value, List<IntPtr> memory)
        {
            try
            {
                Write(Session, obis, ic, attr, value);
            }
            finally
            {
                // This runs even when the write throws. The list is cleared so it can be reused.
                foreach (IntPtr p in memory)
                    Marshal.FreeHGlobal(p);
                memory.Clear();
            }
        }

        /// <summary>
        /// One bit of a number the meter holds, and the number written back with that bit
        /// changed.
        /// </summary>
        public static long ReadBit(SESSION Session, string obis, byte ic, byte attr, int bit)
        {
            // Shift binds tighter than &, so 6 at bit 1 gives 1.
            return Read(Session, obis, ic, attr).IntValue >> bit & 1;
        }

        public static void WriteBit(SESSION Session, string obis, byte ic, byte attr, int bit, long value)
        {
            // The bit is cleared, then the low bit of value is ORed in: 6 with bit 2 set to 0
            // writes 2.
            long number = Read(Session, obis, ic, attr).IntValue & ~(1L << bit);
            WriteSameType(Session, obis, ic, attr, number | (value & 1) << bit);
        }

        /// <summary>
        /// Item n of an array of numbers a data object holds (0 past its end), and the array
        /// written back with that item changed (lengthened with zeros where it is shorter).
        /// </summary>
        public static long ReadItem(SESSION Session, string obis, int n)
        {
            VARVALUE_CS[] items = Read(Session, obis, 1, 2).Items;
            // An index past the end of the array reads 0.
            return n < items.Length ? items[n].IntValue : 0;
        }

        public static void WriteItem(SESSION Session, string obis, int n, long value)
        {
            List<IntPtr> memory = new List<IntPtr>();
            List<VarValue> items = new List<VarValue>();
            foreach (VARVALUE_CS item in Read(Session, obis, 1, 2).Items)
                items.Add(Copy(item, memory));
            // New items take the first item's type, or Unsigned for an empty array. For example, n
            // = 3 on a two-item array appends zeros at indexes 2 and 3, then sets item 3.
            DLMS_TYPE type = items.Count > 0 ? (DLMS_TYPE)items[0].type : DLMS_TYPE.Unsigned;
            while (items.Count <= n)
                items.Add(Num(type, 0));
            items[n] = Num(type, value);
            // The items are written as an Array, and the list holding every copy is freed after
            // the write.
            Write(Session, obis, 1, 2, Items(DLMS_TYPE.Array, items.ToArray(), memory), memory);
        }

        /// <summary>
        /// Writes a number into the attribute, keeping the type the meter gives it.
        /// </summary>
        public static void WriteSameType(SESSION Session, string obis, byte ic, byte attr, long number)
        {
            // The read is used only for the attribute's type; its old value is discarded before
            // the number is written.
            Write(Session, obis, ic, attr, Read(Session, obis, ic, attr).Type, number);
        }
    }
}
