using System;
using System.Collections.Generic;
using System.Globalization;
using Zaltetra;
using Zaltetra.Config;
using static ce308.Prot;

namespace v1
{
    /// <summary>
    /// What the v1 parameter handlers share. A parameter is read by asking the meter, in one group
    /// read, for the names its GetToRead gives; its SetReadData then takes the answers
    /// ("NAME(f0,f1,...)"). A parameter that gives no names takes them from the group read before
    /// it (the first parameter of a group reads for the others). A value's buffer has the host's
    /// layout by VType: 0 integer (long), 1 real (double), 2 date (DATETIME), 3 text (UTF-16,
    /// VSize bytes), 4 one byte per flag. A value that is read or written is marked done (State 1).
    /// </summary>
    static unsafe class ParamValue
    {
        public static void Read(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            List<string> names = sender.GetToRead(Session, configRequest.ConfigID, configRequest.GroupID, configRequest.ParameterID, configRequest.ValueList, pProcessCallBack);
            if (names.Count > 0)
            {
                dll.groupValues.Clear();
                dll.ReadGroup(Session, string.Concat(names.ToArray()));
            }
            sender.SetReadData(Session, configRequest.ConfigID, configRequest.GroupID, configRequest.ParameterID, configRequest.ValueList, pProcessCallBack);
        }

        /// <summary>
        /// "name()" when the parameter's first value is asked for and not yet read.
        /// </summary>
        public static List<string> ToRead(Dictionary<string, IntPtr> cValueList, int ConfigID, int GroupID, int ParameterID, string name)
        {
            List<string> names = new List<string>();
            VALUE* value = ConfigSection.GetValueFomDict(cValueList, ConfigID, GroupID, ParameterID, 0);
            if (value != null && value->State != 1)
                names.Add(name + "()");
            return names;
        }

        /// <summary>
        /// The fields of the meter's answer to name in the last group read; null when there is
        /// none or it holds "ERR".
        /// </summary>
        public static string[] Fields(string name)
        {
            string[] values;
            if (!dll.groupValues.TryGetValue(name, out values) || values.Length == 0 || values[0].Contains("ERR"))
                return null;
            return values[0].Split(',');
        }

        /// <summary>
        /// Reads name alone and gives its fields; a meter that lacks it throws.
        /// </summary>
        public static string[] ReadFields(string name)
        {
            dll.Read(name + "()");
            return dll.valuesArr[0].Split(',');
        }

        /// <summary>
        /// Sets the value from field of the answer to name, if the answer has it.
        /// </summary>
        public static void SetField(VALUE* value, string name, int field)
        {
            string[] fields = Fields(name);
            if (fields != null && field < fields.Length)
                SetText(value, fields[field]);
        }

        /// <summary>
        /// Writes text as field of name, the other fields as the meter holds them.
        /// </summary>
        public static void WriteField(VALUE* value, string name, int field, string text)
        {
            List<string> fields = new List<string>(ReadFields(name));
            while (fields.Count <= field)
                fields.Add("0");
            fields[field] = text;
            Write(value, string.Format("{0}({1})", name, string.Join(",", fields.ToArray())));
        }

        public static void Write(VALUE* value, string request)
        {
            dll.Write(request);
            if (value != null)
                value->State = 1;
        }

        /// <summary>
        /// The parameter's caption, which tells the parameters of one meter name apart.
        /// </summary>
        public static int Caption(ConfigParametr sender)
        {
            PARAMETER_DESC desc;
            sender.GetParameterDesc(&desc);
            return desc.CaptionID;
        }

        /// <summary>
        /// Throws when the session was opened without the user's password: the meter takes no
        /// write then.
        /// </summary>
        public static void CheckPassword(SESSION Session, string name)
        {
            if (Session.UserPass == null || *Session.UserPass == '\0')
                throw new InvalidOperationException(string.Format("{0}: no password for writing", name));
        }

        public static long GetNumber(VALUE* value)
        {
            switch (value->VType)
            {
                case 1:
                    return (long)*(double*)value->VBuffer;
                case 3:
                    return long.Parse(GetText(value), CultureInfo.InvariantCulture);
                case 4:
                    long mask = 0;
                    for (int i = 0; i < value->VSize && i < 64; i++)
                        if (((byte*)value->VBuffer)[i] != 0)
                            mask |= 1L << i;
                    return mask;
                default:
                    return *(long*)value->VBuffer;
            }
        }

        public static void SetNumber(VALUE* value, long number)
        {
            if (value == null)
                return;
            switch (value->VType)
            {
                case 1:
                    *(double*)value->VBuffer = number;
                    break;
                case 3:
                    SetText(value, number.ToString(CultureInfo.InvariantCulture));
                    return;
                case 4:
                    for (int i = 0; i < value->VSize && i < 64; i++)
                        ((byte*)value->VBuffer)[i] = (byte)((number >> i) & 1);
                    break;
                default:
                    *(long*)value->VBuffer = number;
                    break;
            }
            value->State = 1;
        }

        /// <summary>
        /// The value as the meter writes it: a number in decimal, flags as a hexadecimal mask, a
        /// date as "dd.MM.yy HH:mm:ss".
        /// </summary>
        public static string GetText(VALUE* value)
        {
            switch (value->VType)
            {
                case 1:
                    return (*(double*)value->VBuffer).ToString(CultureInfo.InvariantCulture);
                case 2:
                    return GetDate(value).ToString("dd.MM.yy HH:mm:ss", CultureInfo.InvariantCulture);
                case 3:
                    return new string((char*)value->VBuffer, 0, (int)value->VSize / 2).TrimEnd('\0');
                case 4:
                    return GetNumber(value).ToString("X");
                default:
                    return GetNumber(value).ToString(CultureInfo.InvariantCulture);
            }
        }

        public static void SetText(VALUE* value, string text)
        {
            if (value == null)
                return;
            switch (value->VType)
            {
                case 1:
                    *(double*)value->VBuffer = double.Parse(text, CultureInfo.InvariantCulture);
                    break;
                case 2:
                    SetDate(value, DateTime.ParseExact(text, "dd.MM.yy HH:mm:ss", CultureInfo.InvariantCulture));
                    return;
                case 3:
                    int length = (int)value->VSize / 2;
                    char* chars = (char*)value->VBuffer;
                    for (int i = 0; i < length; i++)
                        chars[i] = i < text.Length ? text[i] : '\0';
                    break;
                case 4:
                    SetNumber(value, Convert.ToInt64(text, 16));
                    return;
                default:
                    *(long*)value->VBuffer = long.Parse(text, CultureInfo.InvariantCulture);
                    break;
            }
            value->State = 1;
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
            value->State = 1;
        }
    }
}
