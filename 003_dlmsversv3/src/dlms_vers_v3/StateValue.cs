using System;
using System.Collections.Generic;
using System.Globalization;
using CosemConst;
using Zaltetra;
using Zaltetra.State;

namespace dlms_vers_v3
{
    /// <summary>
    /// What the state pages' group handlers share: the session the state section closes at the
    /// end, the values the host asks for by parameter, the meter's objects read, and the viewer's
    /// format each value takes (CfgValue: 0 an integer, 1 a real, 2 a date, 3 text, 4 one byte per
    /// item of a list, the item shown set).
    /// </summary>
    internal static unsafe class StateValue
    {
        public static void Open(SESSION Session, bool* IsOpenSes)
        {
            if (!*IsOpenSes)
            {
                ModuleSession.Open(Session);
                *IsOpenSes = true;
            }
        }

        public static int Parametr(IntPtr value)
        {
            return StateSection.GetValue(value)->ParameterID;
        }

        public static int ValueID(IntPtr value)
        {
            return StateSection.GetValue(value)->ValueID;
        }

        /// <summary>
        /// The object's value (attribute 2), null when the meter does not hold it.
        /// </summary>
        public static dlms_vers.VARVALUE_CS Read(SESSION Session, CosemObjectM obj, byte attr = 2)
        {
            DLMSClasses* data = dlms_vers.Prot.dll.dlms_GetDataWithoutErrOnNullData(Session, obj.Obis.ToString(), (byte)obj.Ic, attr);
            return data == null ? null : new dlms_vers.VARVALUE_CS(data->VarValue);
        }

        /// <summary>
        /// A register's value with its scaler, or the value of a data object.
        /// </summary>
        public static double? ReadNumber(SESSION Session, CosemObjectM obj)
        {
            dlms_vers.VARVALUE_CS value = Read(Session, obj);
            if (value == null)
                return null;
            if (obj.Ic == 3 || obj.Ic == 4)
                return dlms_vers.Prot.dll.dlms_ReaIC3WithScale(Session, obj.Obis.ToString());
            return value.DoubleValue;
        }

        public static void SetNumber(IntPtr value, double? number)
        {
            if (number != null)
                CfgValue.SetDouble(StateSection.GetValue(value), number.Value);
        }

        /// <summary>
        /// A list value: the item of this index shown set.
        /// </summary>
        public static void SetItem(IntPtr value, long index)
        {
            VALUE* v = StateSection.GetValue(value);
            if (v->VType == 4)
                CfgValue.SetLong(v, index >= 0 && index < 64 ? 1L << (int)index : 0);
            else
                CfgValue.SetLong(v, index);
        }

        /// <summary>
        /// A text; shown as it is by a text viewer, as its number by a number viewer.
        /// </summary>
        public static void SetText(IntPtr value, string text)
        {
            VALUE* v = StateSection.GetValue(value);
            double number;
            if (v->VType == 3)
                CfgValue.SetText(v, text);
            else if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                CfgValue.SetDouble(v, number);
        }

        /// <summary>
        /// A date-time value of the meter (a 12-byte octet string); a date viewer takes the date,
        /// the others its text.
        /// </summary>
        public static void SetDate(IntPtr value, dlms_vers.VARVALUE_CS date)
        {
            if (date == null || date.Bytes == null || date.Bytes.Length < 8)
                return;
            VALUE* v = StateSection.GetValue(value);
            DateTime t = CfgValue.ToDate(date.Bytes);
            if (v->VType == 2)
                CfgValue.SetDate(v, t);
            else
                SetText(value, t.ToString("dd.MM.yyyy HH:mm:ss"));
        }

        /// <summary>
        /// Shows each object's value for the parameter of its index.
        /// </summary>
        public static void SetNumbers(SESSION Session, List<IntPtr> values, CosemObjectM[] objects)
        {
            foreach (IntPtr p in values)
            {
                int i = Parametr(p);
                if (i < objects.Length && objects[i] != null)
                    SetNumber(p, ReadNumber(Session, objects[i]));
            }
        }
    }
}
