using System;
using System.Globalization;
using Zaltetra;
using static ce308.Prot;

namespace v1
{
    /// <summary>
    /// The meter's clock: local date DATE_() "dd.MM.yy" and time TIME_() "HH:mm:ss". The meter
    /// keeps no zone; the zone and daylight saving are the computer's. The caller opens the
    /// session.
    /// </summary>
    class TimeDLMSv1 : ITPO_Time
    {
        public static DateTime ReadMeterTime()
        {
            dll.Read("DATE_()");
            string date = dll.valuesArr[0];
            dll.Read("TIME_()");
            return DateTime.ParseExact(date + " " + dll.valuesArr[0], "dd.MM.yy HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static void WriteMeterTime(DateTime local)
        {
            dll.Write(local.ToString("'DATE_('dd.MM.yy')'", CultureInfo.InvariantCulture));
            dll.Write(local.ToString("'TIME_('HH:mm:ss')'", CultureInfo.InvariantCulture));
        }

        static DT ToDT(DateTime dt)
        {
            DT result = new DT();
            result.Year = (ushort)dt.Year;
            result.Month = (ushort)dt.Month;
            result.Day = (ushort)dt.Day;
            result.Hour = (ushort)dt.Hour;
            result.Min = (ushort)dt.Minute;
            result.Sec = (ushort)dt.Second;
            result.DayOfWeek = (ushort)dt.DayOfWeek;
            return result;
        }

        public void GetDateTime(SESSION Session, ref DT pGMT, ref DT pLocal, out byte pZone, out byte pDst)
        {
            DateTime local = ReadMeterTime();
            TimeSpan offset = TimeZone.CurrentTimeZone.GetUtcOffset(local);
            pLocal = ToDT(local);
            pGMT = ToDT(local - offset);
            pZone = (byte)offset.Hours;
            pDst = (byte)(TimeZone.CurrentTimeZone.IsDaylightSavingTime(local) ? 1 : 0);
        }

        public void SetDateTime(SESSION Session, DATETIME GMT, DATETIME Local)
        {
            WriteMeterTime(Tools.ToDateTime(Local));
        }

        /// <summary>
        /// Moves the meter's clock by the difference to the computer's time; Correction.DT gets
        /// the meter's time before the correction and Difference the seconds it was moved by.
        /// </summary>
        public unsafe void TimeCorrection(SESSION Session, ref CORRECTION Сorrection)
        {
            DateTime meterTime = ReadMeterTime();
            int difference = (int)Math.Round((DateTime.Now - meterTime).TotalSeconds);
            WriteMeterTime(meterTime.AddSeconds(difference));
            DATETIME before;
            Tools.SetDateToBuffer(&before, meterTime);
            Сorrection.DT = before;
            Сorrection.Difference = difference;
        }
    }
}
