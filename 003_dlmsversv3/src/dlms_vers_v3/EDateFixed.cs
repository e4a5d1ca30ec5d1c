using System.Windows.Forms;
using System.Runtime.InteropServices;
using Zaltetra;
using Zaltetra.Config;

namespace dlms_vers_v3
{
    /// <summary>
    /// Класс DateFixdEditor объявляет дату.
    /// </summary>
    class ExDateFixed
    {
        /// <summary>
        /// День ExDateFixed.
        /// </summary>
        public int dd;
        /// <summary>
        /// Месяц.
        /// </summary>
        public int mm;
        /// <summary>
        /// Год.
        /// </summary>
        public int yy;
        /// <summary>
        /// Достоверность даты: 0-не достоверна, 1-достоверна.
        /// </summary>
        public int gr;
        /// <summary>
        /// Конструктор для класса DateFixdEditor.
        /// </summary>
        /// <param name="week">неделя ExDateFixed.</param>
        /// <param name="dd">ExDateFixed день.</param>
        /// <param name="mm">Месяц.</param>
        /// <param name="yy">год.</param>
        /// <param name="gr">Достоверность.</param>
        public ExDateFixed(int week, int dd, int mm, int yy, int gr)
        {
            // The week argument is accepted but not stored.
            this.dd = dd;
            this.yy = yy;
            this.mm = mm;
            this.gr = gr;
        }
        /// <summary>
        /// Конструктор для класса DateFixdEditor.
        /// </summary>
        public ExDateFixed()
        {
        }
        /// <summary>
        /// Задать одно из неопределенных состояний ExDateFixed(00-00-2000) либо (00-00-0xFFFF).
        /// </summary>
        public void SetNull()
        {
            dd = 0;
            mm = 0;
            // SetNull always writes year 2000. IsNull also accepts year 0 and 0xFFFF as null
            // states.
            yy = 2000;
            gr = 0;
        }
        /// <summary>
        /// Метод возвращает true если ExdateFixed==SetNull else false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsNull()
        {
            // The date counts as null only when day, month and validity are all 0 and the year is
            // 0, 0xFFFF or 2000.
            return (((dd == 0) && (mm == 0)) &&
              ((yy == 0) || (yy == 0xFFFF) ||
               (yy == 2000))
            && (gr == 0));
        }
        /// <summary>
        /// Метод возвращает true если ошибка неверный день else false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool isError()
        {
            // A null date is never reported as an error. Otherwise a validity flag of 0 is an
            // error.
            if (IsNull())
                return false;
            return gr == 0;
        }
        /// <summary>
        /// Метод возвращает true если ошибка неверный день и месяц else false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool isDateError()
        {
            if (IsNull())
                return false;
            // 05-03 with year 2000 or 0 gives true, while 05-03-2024 gives false. Any non-null
            // date with a zero day or month gives true.
            if ((dd != 0) && (mm != 0))
            {
                switch (yy)
                {
                    case 0:
                    case 2000:
                        return true;
                }
                return false;
            }
            return true;
        }

    }


    /// <summary>
    /// Класс CExdayFixedParameter - Фиксация значения параметра.
    /// </summary>
    class CExdayFixedParameter
    {
        /// <summary>
        /// Конструктор класса CExdayFixedParameter.
        /// </summary>        
        public CExdayFixedParameter()
        {
        }
        /// <summary>
        /// Счетчик значений для ExdayFixed Daily profiles.
        /// </summary>
        public static int firstIndex = 1;

        /// <summary>
        /// The special days table (class 11, attribute 2: index, date of 5 bytes, day profile);
        /// row p is entry p. Values: in use, day, month, year (0xFFFF every year), day profile.
        /// </summary>
        const string SpecialDaysObis = "0.0.11.0.0.255";

        static unsafe ExDateFixed Take(ConfigRequest configRequest)
        {
            long[] v = new long[5];
            for (int i = 0; i < 5; i++)
                v[i] = configRequest.GetValue(i) == null ? 0 : dlms_vers_v3.CfgValue.GetLong(configRequest.GetValue(i));
            return new ExDateFixed(0, (int)v[1], (int)v[2], (int)v[3], (int)v[0]);
        }

        public static unsafe void ReadValueSPODES(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            dlms_vers.VARVALUE_CS[] days = CfgValue.Read(Session, SpecialDaysObis, 11, 2).Items;
            int p = configRequest.ParameterID;
            CfgValue.SetLong(configRequest.GetValue(0), p < days.Length ? 1 : 0);
            if (p >= days.Length)
                return;
            byte[] d = days[p].Items[1].Bytes;
            CfgValue.SetLong(configRequest.GetValue(1), d[3]);
            CfgValue.SetLong(configRequest.GetValue(2), d[2]);
            CfgValue.SetLong(configRequest.GetValue(3), d[0] << 8 | d[1]);
            CfgValue.SetLong(configRequest.GetValue(4), days[p].Items[2].IntValue);
        }

        /// <summary>
        /// A day in use needs a day, a month and a year (or every year).
        /// </summary>
        public static unsafe void BeforeWrite(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ExDateFixed date = Take(configRequest);
            if (date.gr != 0 && date.isDateError())
                throw new System.Exception(string.Format("Особый день {0}: неверная дата", configRequest.ParameterID + 1));
        }

        public static unsafe void WriteValueSPODES(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ExDateFixed date = Take(configRequest);
            int p = configRequest.ParameterID;
            System.Collections.Generic.List<System.IntPtr> memory = new System.Collections.Generic.List<System.IntPtr>();
            System.Collections.Generic.List<VarValue> days = new System.Collections.Generic.List<VarValue>();
            foreach (dlms_vers.VARVALUE_CS day in CfgValue.Read(Session, SpecialDaysObis, 11, 2).Items)
                days.Add(CfgValue.Copy(day, memory));
            if (p < days.Count)
                days.RemoveAt(p);
            if (date.gr != 0)
            {
                byte[] d = { (byte)(date.yy >> 8), (byte)date.yy, (byte)date.mm, (byte)date.dd, 0xFF };
                long profile = dlms_vers_v3.CfgValue.GetLong(configRequest.GetValue(4));
                days.Insert(System.Math.Min(p, days.Count), CfgValue.Items(dlms_vers.DLMS_TYPE.Structure, new VarValue[] { CfgValue.Num(dlms_vers.DLMS_TYPE.LongUnsigned, p + 1), CfgValue.Bytes(dlms_vers.DLMS_TYPE.OctetString, d, memory), CfgValue.Num(dlms_vers.DLMS_TYPE.Unsigned, profile) }, memory));
            }
            CfgValue.Write(Session, SpecialDaysObis, 11, 2, CfgValue.Items(dlms_vers.DLMS_TYPE.Array, days.ToArray(), memory), memory);
        }
    }
}//namespace
