/*
 * Static helpers that imitate C memory routines on managed arrays and raw pointers, plus small
 * conversions used elsewhere. The conversions cover marshaling structures to and from byte arrays,
 * BCD and integer packing, trimming and padding digit strings, setting up DataTable columns and
 * filtering typed characters. ComFunc has no fields, so every method works only on its arguments.
 * Most copy, fill and compare helpers index without bounds checks of their own, so the caller must
 * size the arrays; an index past an array's end throws. DtColumn is a separate holder for one
 * column's field name, type name, caption, tooltip and tag.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;

namespace ModemTools 
{
    internal class ComFunc
    {
        /// <summary>
        /// Copies len bytes inside data from indexFrom to indexTo through a temporary buffer, so
        /// overlapping ranges copy correctly. It returns silently when len is zero or negative,
        /// when the indices are equal, or when the destination would run past the end of data.
        /// </summary>
        public static void Memmove(ref byte[] data, int indexTo, int indexFrom, int len)
        {
            if (len <= 0)
                return;

            if (indexTo == indexFrom)
                return;

            if (data.Length < indexTo + len)
                return;

            byte[] rbuf = new byte[len];

            Memcpy(ref rbuf, 0, data, (uint)indexFrom, len);

            for (int i = 0; i < len; i++)
                data[i + indexTo] = rbuf[i];

            rbuf = null;
        }

        /// <summary>
        /// Index of subString within the first len characters, or -1 when absent.
        /// </summary>
        public static int Substring(char[] data, int len, string subString)
        {
            string s = new string(data, 0, len);

            return s.IndexOf(subString); 
        }

        /// <summary>
        /// Searches only from startIndex up to len but returns the index counted from the start of
        /// data, e.g. a hit 3 characters after startIndex 5 returns 8. A startIndex at or past len
        /// gives -1.
        /// </summary>
        public static int Substring(char[] data, int startIndex, int len, string subString)
        {
            if (startIndex >= len)
                return -1;

            string s = new string(data, startIndex, len - startIndex);

            int t = s.IndexOf(subString);

            if (t < 0)
                return t;

            t += startIndex;

            return t;
        }

        /// <summary>
        /// Copies len elements from array2 at offset2 to array1 at offset1. array2 is cloned first,
        /// so source and destination may be the same array even with overlapping ranges.
        /// </summary>
        public static void Memcpy(ref byte[] array1, uint offset1, byte[] array2, uint offset2, int len)
        {
            byte[] arr2 = new byte[array2.Length];

            array2.CopyTo(arr2, 0);

            for (uint i = 0; i < len; i++)
                array1[offset1++] = arr2[offset2++];
        }

        /// <summary>
        /// Each byte is widened to the char with the same code, 0..255.
        /// </summary>
        public static void Memcpy(ref char[] array1, uint offset1, byte[] array2, uint offset2, int len)
        {
            byte[] arr2 = new byte[array2.Length];

            array2.CopyTo(arr2, 0);

            for (uint i = 0; i < len; i++)
                array1[offset1++] = (char)arr2[offset2++];
        }

        public static unsafe  void Memcpy(byte* array1, uint offset1, byte[] array2, uint offset2, int len)
        {
            byte[] arr2 = new byte[array2.Length];

            array2.CopyTo(arr2, 0);

            for (uint i = 0; i < len; i++)
                array1[offset1++] = arr2[offset2++];
        }

        public static void Memcpy(ref char[] array1, uint offset1, char[] array2, uint offset2, int len)
        {
            char[] arr2 = new char[array2.Length];

            array2.CopyTo(arr2, 0);

            for (uint i = 0; i < len; i++)
                array1[offset1++] = arr2[offset2++];
        }

        /// <summary>
        /// The offset-free overloads copy elements 0..len-1 straight across with no temporary copy.
        /// Convert.ToByte on a char above code 255 throws OverflowException.
        /// </summary>
        public static void Memcpy(ref byte[] array1,  char[] array2, int len)
        {
            for (uint i = 0; i < len; i++)
                array1[i] =Convert.ToByte( array2[i]);
        }

        public static void Memcpy(ref char[] array1, byte[] array2, int len)
        {
            for (uint i = 0; i < len; i++)
                array1[i] = (char)array2[i];
        }

        public static void Memcpy(ref char[] array1, char[] array2, int len)
        {
            for (uint i = 0; i < len; i++)
                array1[i] = array2[i];
        }

        public static void Memcpy(ref byte[] array1, byte[] array2, int len)
        {
            for (uint i = 0; i < len; i++)
                array1[i] = array2[i];
        }

        public static unsafe void Memcpy(byte* array1, byte[] array2, int len)
        {
            for (uint i = 0; i < len; i++)
                array1[i] = array2[i];
        }

        public static unsafe void Memcpy(ref byte[] array1, byte* array2, int len)
        {
            for (uint i = 0; i < len; i++)
                array1[i] = array2[i];
        }

        public static unsafe void Memcpy(byte* array1, byte* array2, int len)
        {
            for (uint i = 0; i < len; i++)
                array1[i] = array2[i];
        }

        /// <summary>
        /// Copies the whole of array2, so array1 must be at least as long.
        /// </summary>
        public static void Memcpy(ref byte[] array1, byte[] array2)
        {
            for (uint i = 0; i < array2.Length; i++)
                array1[i] = array2[i];
        }

        public static void Memcpy(ref byte[] array1, char[] array2)
        {
            for (uint i = 0; i < array2.Length; i++)
                array1[i] = Convert.ToByte(array2[i]) ;
        }

        /// <summary>
        /// len is the end index, not a count: the loop fills offset..len-1, so Memset(ref a, 2, v,
        /// 5) sets three elements.
        /// </summary>
        public static void Memset(ref byte[] array1, int offset, byte val, int len)
        {
            for (int i = offset; i < len; i++)
                array1[i] = val;
        }

        public static void Memset(ref char[] array1, int offset, char val, int len)
        {
            for (int i = offset; i < len; i++)
                array1[i] = val;
        }

        /// <summary>
        /// Starting at 0, the end index equals the count, so the first len elements are filled.
        /// </summary>
        public static void Memset(ref byte[] array1, byte val, int len)
        {
            ComFunc.Memset(ref array1, 0, val, len);
        }

        public static void Memset(ref char[] array1, char val, int len)
        {
            ComFunc.Memset(ref array1, 0, val, len);
        }

        /// <summary>
        /// Turns up to len characters of s into values by subtracting 48, the code of '0', so "305"
        /// gives {3, 0, 5}. The count is the smaller of len and s.Length.
        /// </summary>
        public static void StringToByteArray(ref byte[] array, string s, int len)
        {
            int j;
            if (len > s.Length)
                j = s.Length;
            else
                j = len;
            
            for (int i = 0; i < j; i++)
                array[i] = (byte)(Convert.ToByte(s[i]) - 48);
        }

        /// <summary>
        /// Compares each byte with the number parsed from the matching character of s as a
        /// one-character decimal string. It returns 1 or -1 at the first difference and 0 when all
        /// len match. A non-digit character makes Convert.ToByte throw FormatException.
        /// </summary>
        public static unsafe int Memcmp(byte* array, string s, int len)
        {
            for (int i = 0; i < len; i++)
            {
                if (array[i] != Convert.ToByte(s[i].ToString(), 10))
                {
                    if (array[i] > Convert.ToByte(s[i].ToString(), 10))
                        return 1;
                    else
                        return -1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Unsigned byte comparison that returns 1 or -1 at the first differing byte and 0 when the
        /// first len bytes match.
        /// </summary>
        public static unsafe int Memcmp(byte* array, byte[] s, int len)
        {
            for (int i = 0; i < len; i++)
            {
                if (array[i] != s[i])
                {
                    if (array[i] > s[i])
                        return 1;
                    else
                        return -1;
                }
            }
            return 0;
        }

        public static unsafe int Memcmp(byte* array, byte* s, int len)
        {
            for (int i = 0; i < len; i++)
            {
                if (array[i] != s[i])
                {
                    if (array[i] > s[i])
                        return 1;
                    else
                        return -1;
                }
            }
            return 0;
        }

        //поотрудному сериализация
        public static byte[] WriteStructure(object anything)
        {
            return WriteStructure(anything, 0);
        }

        /// <summary>
        /// Marshals anything into a new array of its marshaled size plus addBytesLen trailing
        /// bytes, which stay zero. The array is pinned only while StructureToPtr writes into it.
        /// </summary>
        public static byte[] WriteStructure(object anything, int addBytesLen )
        {
            byte[] arr;
            arr = new byte[Marshal.SizeOf(anything) + addBytesLen];
            GCHandle h2 = GCHandle.Alloc(arr, GCHandleType.Pinned);
            Marshal.StructureToPtr(anything, h2.AddrOfPinnedObject(), false);
            h2.Free();
            return arr;
        }

        //поотрудному десериализация
        public static bool ReadStruct<T>(byte[] block, ref T obj)
        {
            // Returns false without touching obj when block is empty or shorter than the marshaled
            // size of T. Otherwise the leading bytes are read into a new T, and any extra bytes
            // are ignored.
            if (block.Length == 0)
                return false;

            if (block.Length < Marshal.SizeOf(typeof(T)))
                return false;

            GCHandle h = GCHandle.Alloc(block, GCHandleType.Pinned);
            T local = (T)Marshal.PtrToStructure(h.AddrOfPinnedObject(), typeof(T));
            h.Free();
            obj = local;

            return true;
        }

        public static DataColumn AddColumnToTable(DataTable table, string dataType, string columnName, string caption,
            bool readOnly = false, bool unique = false, bool autoIncrement = false, bool primaryKey=false)
        {
            // Type.GetType resolves dataType, so it needs a full name such as "System.String".
            DataColumn column = new DataColumn
            {
                DataType = Type.GetType(dataType),
                ColumnName = columnName,
                Caption = caption,
                ReadOnly = readOnly,
                Unique = unique,
                AutoIncrement = autoIncrement                
            };
            table.Columns.Add(column);

            // Setting primaryKey replaces the table's existing primary key with this single
            // column.
            if (primaryKey)
            {
                DataColumn[] PrimaryKeyColumns = new DataColumn[1] { column };
                table.PrimaryKey = PrimaryKeyColumns;
            }
            return column;
        }

        /// <summary>
        /// Cuts inputStr at its first NUL character and keeps the whole string when there is none.
        /// </summary>
        public static void CorrectString(ref string inputStr)
        {
            string s = "";
            for (int i=0; i<inputStr.Length; i++)
            {
                if (inputStr[i] == 0)
                    break;
                s += inputStr[i].ToString();
            }
            inputStr = s;
        }

        /// <summary>
        /// Accepts text only if each character is a digit, '.', '$', '#', code 8 (backspace) or a
        /// code CopyPastKeys allows; an empty string passes.
        /// </summary>
        public static bool TextCheckOnlyNum(string text)
        {
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] < '0' || text[i] > '9')
                {
                    if (text[i] != '.' && text[i] != '$' && text[i] != '#' && text[i] != (char)8)
                    {
                        if (!ComFunc.CopyPastKeys(text[i]))
                            return false;
                    }
                }                
            }
            return true;
        }

        public static bool CopyPastKeys(Char sym)
        {
            // Codes 3 and 22 are the control characters produced by Ctrl+C and Ctrl+V.
            const char COPY = (char)3;
            const char PAST = (char)22;            
            return sym == COPY || sym == PAST; ;
        }

        /// <summary>
        /// Reverses the first len bytes in place and also returns them reversed as a new array, so
        /// {1, 2, 3} becomes {3, 2, 1} in both.
        /// </summary>
        public static unsafe byte[] RevertBytesOrder(byte* arr, int len)
        {
            int i, j;
            byte[] tmp = new byte[len];
            for (j = len - 1, i = 0; i < len; i++, j--)            
                tmp[i] = arr[j];            

            for (i = 0; i < len; i++)            
                arr[i] = tmp[i];

            return tmp;
        }

        public static byte[] RevertBytesOrder( ref byte[] arr, int len)
        {
            int i, j;
            byte[] tmp = new byte[len];
            for (j = len - 1, i = 0; i < len; i++, j--)
                tmp[i] = arr[j];

            for (i = 0; i < len; i++)
                arr[i] = tmp[i];

            return tmp;
        }

        /// <summary>
        /// Part of s1 before the first symbol, or all of s1 when symbol does not occur.
        /// </summary>
        public static string GetStringPart(string s1, char symbol)
        {
            string s="";
            for (int i=0; i<s1.Length; i++)
            {
                if (s1[i] == symbol)
                    break;
                s += s1[i].ToString();
            }
            return s;
        }


        public static unsafe byte[] GetBytes(byte* ar1, int len)
        {
            byte[] ar = new byte[len];
            ComFunc.Memcpy(ref ar, ar1, len);
            return ar;
        }

        /// <summary>
        /// Left-pads s with '0' up to needLen, writes the result back through ref and returns it;
        /// "42" with needLen 5 gives "00042". A string already at or above needLen is returned
        /// unchanged.
        /// </summary>
        public static string AddPrefixNull(ref string s, int needLen)
        {
            if (s.Length >= needLen)
                return s;

            string sBufer = "";
            for (int i = 0; i < needLen - s.Length; i++)
                sBufer += "0";
            sBufer += s;
            s = sBufer;

            return s;
        }

        public static byte BCD_TO_BIN(byte x)
        {
            return (byte)(((x) & 0x0F) + ((x) >> 4) * 10);
        }

        public static byte BIN_TO_BCD(byte x)
        {
            return (byte)(((x / 10) << 4) + x % 10);
        }
       
        /// <summary>
        /// Copies count bytes from buf right-aligned into a 4-byte array and converts it with
        /// BitConverter, which follows the host's byte order. On a little-endian host, bytes {0x12,
        /// 0x34} read as 0x34120000, or as 0x1234 with reverseFl set. A count above 4 returns 0
        /// without reading.
        /// </summary>
        public static uint GetUint32FromArray(byte[] buf, int index, int count, bool reverseFl = false)
        {            
            if (count > 4) return 0;
            byte[] arr = new byte[4];
            Memset(ref arr, (byte)0, 4);
            int j = 4 - count; //index in arr
            for (int  i = index; i< index + count; i++)            
                arr[j++] = buf[i];            

            if (reverseFl) Array.Reverse(arr);

            BitConverter.ToUInt32(arr, 0);
            return BitConverter.ToUInt32(arr, 0);
        }

        /// <summary>
        /// Same right-aligned layout in 2 bytes: on a little-endian host {0x12} reads as 0x1200, or
        /// 0x0012 with reverseFl. A count above 2 returns 0.
        /// </summary>
        public static UInt16 GetUint16FromArray(byte[] buf, int index, int count, bool reverseFl=false)
        {            
            if (count > 2) return 0;
            byte[] arr = new byte[2];
            Memset(ref arr, (byte)0, 2);
            int j = 2 - count; //index in arr
            for (int i = index; i < index + count; i++)
                arr[j++] = buf[i];

            if (reverseFl == true) 
                Array.Reverse(arr);
            
            return BitConverter.ToUInt16(arr, 0);
        }
        
        public static void SetU16ToBuf(byte[] outBuf, int index, string val, bool reverseFl = false)
        {
            UInt16 u16;
            // A value that fails to parse leaves u16 at 0, so zero is written.
            UInt16.TryParse(val, out u16);
            ComFunc.SetU16ToBuf(outBuf, index, u16, reverseFl);
        }

        /// <summary>
        /// Writes two bytes at index in BitConverter's host order, swapped when reverseFl is set.
        /// </summary>
        public static void SetU16ToBuf(byte[] outBuf, int index, UInt16 u16, bool reverseFl = false)
        {
            byte[] arr = BitConverter.GetBytes(u16);  
            if (reverseFl == true) Array.Reverse(arr);

            ComFunc.Memcpy(ref outBuf, (uint)index, arr, 0, 2);            
        }


        public static Int32 Max(Int32 a, Int32 b)
        {
            if (a > b)
                return a;
            return b;
        }

        public static Int32 Min(Int32 a, Int32 b)
        {
            if (a < b)
                return a;
            return b;
        }

        /// <summary>
        /// Strips leading '0' characters but turns an all-zero input into "0": "00120" gives "120",
        /// "000" gives "0" and "" stays "".
        /// </summary>
        public static string RemoveNullPrefix(string str)
        {
            string sOut = "";
            bool trueFl = false;
            bool zeroPrFl = false;
            for (int i=0; i < str.Length; i++)
            {
                if (str[i] == '0' && trueFl==false)
                {
                    zeroPrFl = true;
                    continue;
                }
                else
                {
                    sOut += str[i].ToString();
                    trueFl = true;
                }
            }
            
            if (sOut == "" && zeroPrFl )
                sOut = "0";

            return sOut;
        }

        public ComFunc()
        {
 
        }
    }

    /// <summary>
    /// Column description holder; Set fills every field, and an empty toolTip falls back to the
    /// caption.
    /// </summary>
    public class DtColumn
    {
        public string Field, DataType, Caption, ToolTip;
        public bool ClearableFl;
        public Object Tag;        
        public DtColumn(string fieldName, string dataType, string cap = "", string toolTip = "", Object tag = null, bool clearableFl = true)
        {
            this.Set(fieldName, dataType, cap, toolTip, tag, clearableFl);
        }
        public void Set(string fieldName, string dataType, string cap, string toolTip, Object tag = null, bool clearableFl = true)
        {
            this.Field = fieldName;
            this.DataType = dataType;
            this.Caption = cap;            
            if (toolTip == "") this.ToolTip = cap;
            else this.ToolTip = toolTip;
            this.Tag = tag;
            this.ClearableFl = clearableFl;            
        }
    }
}
