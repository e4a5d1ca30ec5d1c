using System.Windows.Forms;
using System.Runtime.InteropServices;
using Zaltetra;
using Zaltetra.Dll;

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
    }
}//namespace
