using System;

using System.Windows.Forms;

namespace SupportClassLibrary 
{
	/// <summary>
	/// Класс функций по преобразованию дат
	/// </summary>
	public static class CDate_Time
	{		
		#region Private members
			/// <summary>
			/// Year offset 1 is 2001, the first day of the count.
			/// </summary>
			private static ST_DATE_TIME cDefaultDateTime = new ST_DATE_TIME(1, 1, 1, 1, 0, 0, 0);

			//------------------------------------------------------------------------------
			//------------------------------------------------------------------------------
			private static byte[,] DaysInMonth = {{31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31},
			{31,29,31,30,31,30,31,31,30,31,30,31}};

			//------------------------------------------------------------------------------
			/// <summary>
			/// Вычисление количества дней в году по номеру года
			/// </summary>
			/// <param name="Year"></param>
			/// <returns></returns>
			//------------------------------------------------------------------------------
			private static uint YEAR_DAYS(int Year)
			{
				// Offsets below 2000 are read as years after 2000, so both offsets and full years
				// are accepted. Offset 4 becomes 2004.
				if (Year < 2000) Year += 2000;

				// The day-of-year of 31 December is the length of the year, either 365 or 366.
				DateTime d = new DateTime(Year, 12, 31, 1, 0, 0);
				return Convert.ToUInt32(d.DayOfYear);
			}
		
			//------------------------------------------------------------------------------
			/// <summary>
			/// Вычисляет високосный ли год
			/// </summary>
			/// <param name="Year"></param>
			/// <returns></returns>
			//------------------------------------------------------------------------------
			private static bool IS_YEAR_LEAP(int Year)
			{

				if (Year < 2000) Year += 2000;

				return DateTime.IsLeapYear(Year);
			}

			//------------------------------------------------------------------------------
			/// <summary>
			/// Convert bool to int
			/// </summary>
			/// <param name="b"></param>
			/// <returns>0 - false, 1 - true</returns>
			//------------------------------------------------------------------------------
			private static int iBoolCode(bool b)
			{ 
				if(b) return 1;
				return (0);
			}
		#endregion

		#region public members
			public static int SEC_IN_MIN = 60;
			public static int SEC_IN_HOUR = 3600;
			public static int SEC_IN_HALFHOUR = 1800;
			public const int SEC_IN_DAY = 86400;

			public static int MIN_IN_HOUR = 60;
			public const int MIN_IN_DAY = 1440;

			public static int HOUR_IN_DAY = 24;

			public static int SECONDS_IN_MINUTE = 60;
			public static int MINUTES_IN_HOUR = 60;
			public static int HOURS_IN_DAY = 24;
			
			public static int SECONDS_IN_HOUR = SECONDS_IN_MINUTE * MINUTES_IN_HOUR;
			public static int MINUTES_IN_DAY = MINUTES_IN_HOUR * HOURS_IN_DAY;
			public static int SECONDS_IN_DAY = SECONDS_IN_HOUR * HOURS_IN_DAY;
			public static int SECONDS_IN_YEAR = SECONDS_IN_DAY * 365;
			/// <summary>
			/// One leap day is counted in every four years: 1461 days, or 126230400 seconds.
			/// </summary>
			public static int SECONDS_IN_4_YEARS = SECONDS_IN_YEAR * 4 + SECONDS_IN_DAY;
			public static int DAYS_IN_YEAR = 365;
			public static int DAYS_IN_4_YEARS = 4 * DAYS_IN_YEAR + 1;
			public static int MONTHS_IN_YEAR = 12;
			/// <summary>
			/// Преобразовать дату и время в количество секунд
			/// </summary>
			/// <param name="dt"></param>
			/// <returns></returns>
			//------------------------------------------------------------------------------
			public static uint DateTimeToSeconds(ST_DATE_TIME dt)
			{
				uint days = 0;
				UInt16 i = 0;
				bool leapYear = false;

				// Year is an offset from 2000, so any offset below 1 means a date before 2001,
				// which lies before day zero of the count and is reported through ThrowWar.
				if(dt.Year < 1) {
					AdminTools.Common.ThrowWar(AdminTools.cConst.ERR_YEAR_OUGHT_TO_BE_MORE_THEN_2001, "_APPLICATION WARNING EXCEPTION_");
				}

				days = 0;

				//основное - число дней в прошедших годах.
				for(i = 1; i < dt.Year; i++) 
				{
					// Only the whole years before dt.Year are summed, so Year 1 (2001) adds
					// nothing and day zero is 1 January 2001.
					days += (UInt16)YEAR_DAYS(i);
				}

				//определим високосный ли год
				leapYear = IS_YEAR_LEAP(dt.Year);

				//дополнительно - число дней в прошедших текущему месяцах текущего года
				for(i = 0; i < (dt.Mon - 1); i++) 
				{
					// iBoolCode picks the row of DaysInMonth: row 0 for common years, row 1 for
					// leap years.
					days += DaysInMonth[iBoolCode(leapYear), i];
				}

				//дополнительно - число прошедших дней текущего месяца
				days += Convert.ToUInt16(dt.Day - 1);
			
				//перевод в секунды с учётом времени суток
				return Convert.ToUInt32(((days * HOURS_IN_DAY + dt.Hour) * MINUTES_IN_HOUR + dt.Min) * SECONDS_IN_MINUTE + dt.Sec);
			}

			//------------------------------------------------------------------------------
			/// <summary>
			/// Преобразовать дату и время .NET в количество секунд
			/// </summary>
			/// <param name="NET_dateTime">Дата, для которой нужно вычислить количество секунд</param>
			/// <returns>Количество секунд</returns>
			//------------------------------------------------------------------------------
			public static uint DateTimeToSeconds(DateTime NET_dateTime)
			{
				return DateTimeToSeconds(new ST_DATE_TIME(NET_dateTime));
			}

			//------------------------------------------------------------------------------
			/// <summary>
			/// Преобразование даты и времени в число секунд
			/// </summary>
			/// <param name="year"></param>
			/// <param name="month"></param>
			/// <param name="day"></param>
			/// <param name="hour"></param>
			/// <param name="minute"></param>
			/// <param name="second"></param>
			/// <returns></returns>
			//------------------------------------------------------------------------------
			public static uint DateTimeToSeconds(int year, int month, int day,
				int hour, int minute, int second) 
			{
				// Отобразить дату как тип данных .NET
				DateTime date = new DateTime(year, month, day, hour, minute, second);
	
				return DateTimeToSeconds(new ST_DATE_TIME(date));
			}
		
			//------------------------------------------------------------------------------
			/// <summary>
			/// Convert DateTime to Days
			/// </summary>
			/// <param name="dateTime"></param>
			/// <returns></returns>
			//------------------------------------------------------------------------------
			public static uint DateTimeToDays(DateTime dateTime)
			{
				UInt16 i = 0;
				uint dYear = 0;
				bool leapYear = false;
				ST_DATE_TIME dt = new ST_DATE_TIME(dateTime);

				// As in DateTimeToSeconds, dates before 2001 are reported.
				if(dt.Year < 1)
				{
					AdminTools.Common.ThrowWar(AdminTools.cConst.ERR_YEAR_OUGHT_TO_BE_MORE_THEN_2001, "_APPLICATION WARNING EXCEPTION_");
				}

				//основное - число дней в прошедших годах
				dYear = 0;
				for(i = 1; i < dt.Year; i++) 
				{
					dYear += YEAR_DAYS(i);
				}

				//определим високосный ли год
				leapYear = IS_YEAR_LEAP(dt.Year);
			
				//дополнительно - число дней в прошедших текущему месяцах текущего года
                for (i = 0; i < (dt.Mon - 1); i++)
                {
                    dYear += (uint)(DaysInMonth[iBoolCode(leapYear), i]);
				}

				//дополнительно - число дней в прошедших сегодня днях
				dYear += Convert.ToUInt16(dt.Day - 1);

				return dYear;
			}

			//------------------------------------------------------------------------------
			/// <summary>
			/// Преобразование числа секунд в дату и время
			/// </summary>
			/// <param name="sec"></param>
			/// <returns></returns>
			//------------------------------------------------------------------------------
			public static ST_DATE_TIME SecondsToDateTime(uint sec)
			{
				bool leapYear = false;
				// WeekDay stays 1 as set here, because nothing below derives it from sec.
				ST_DATE_TIME dt = new ST_DATE_TIME(1, 1, 1, 1, 0, 0, 0);
				uint countSec = 0, countDays = 0;

				// The remainder within the day gives the time of day. For example, 90061 s is 1
				// day plus 3661 s, which is 01:01:01 on 2 January 2001.
				countSec = (uint)(sec % SECONDS_IN_DAY);	//секунд в текущих сутках
				dt.Hour	= (byte)(countSec / SECONDS_IN_HOUR);	//сколько часов
				dt.Min	= (byte)(countSec % SECONDS_IN_HOUR / 60);//сколько минут
				dt.Sec    = (byte)(countSec % 60);			//сколько секунд

				countDays = (uint)(sec / SECONDS_IN_DAY);
			
				// This loop always ends, because countDays is finite and every year takes away at
				// least 365 days. The largest uint, 4294967295, is 49710 days, about 136 years.
				for(UInt16 i = 1; ; i++)
				{
					if (countDays < YEAR_DAYS(i)) //если в остатке меньше, чем осталось дней в годах
					{
						// The cast to byte keeps only the low 8 bits, so the year offset is right
						// only up to 255.
						dt.Year = (byte)i; //то всё
						leapYear = IS_YEAR_LEAP(i); //определим високосный ли год
						break;
					}
					countDays -= YEAR_DAYS(i); //если в остатке больше или == осталось дней в годах, то вычесть из остатка дни года и перейти к след. году
				}

				// After the year loop, countDays is less than the length of that year, so a month
				// is always found within the 12 entries.
				for(UInt16 i = 0; ; i++) 
				{
					if(countDays < DaysInMonth[iBoolCode(leapYear), i]) 
					{
						dt.Mon = (byte)(i + 1);
						break;
					}
					else
					{
						countDays -= DaysInMonth[iBoolCode(leapYear), i];
					}
				}
			
				// countDays is the number of whole days already passed in the month, so the day
				// number is one more.
				dt.Day = (byte)(countDays + 1);
				return dt;
			}//secToDate


			//------------------------------------------------------------------------------
			/// <summary>
			/// Преобразовать число секунд в дату и время .NET
			/// </summary>
			/// <param name="sec">Число секунд</param>
			/// <returns>Дата и время .NET</returns>
			//------------------------------------------------------------------------------
			public static DateTime SecondsToNETDateTime(uint sec)
			{
				ST_DATE_TIME date = SecondsToDateTime(sec);

				// The year offset is turned back into a full year, because DateTime needs years
				// from 1 to 9999.
				if(date.Year < 2000) date.Year = date.Year + 2000;

				// Отобразить дату как тип данных .NET
				return (new DateTime(date.Year, date.Mon, date.Day,
					date.Hour, date.Min, date.Sec));
			}

			//------------------------------------------------------------------------------
			/// <summary>
			/// Сравнить две даты типа .NET
			/// </summary>
			/// <param name="dt1">Первая дата</param>
			/// <param name="dt2">Вторая дата</param>
			/// <returns>
			/// <para>0 - даты равны</para>
			/// <para>положительное число - первая дата больше второй</para>
			/// <para>отрицательное число - первая дата меньше второй</para>		
			/// </returns>
			//------------------------------------------------------------------------------
			public static long CompareDateTime(DateTime dt1, DateTime dt2)
			{
				// Only -1, 0 or 1 is returned. Milliseconds are dropped by the conversion, so
				// dates that differ by less than a second compare as equal.
				long result;
				uint sec1 = DateTimeToSeconds(dt1);
				uint sec2 = DateTimeToSeconds(dt2);

				// Вычислить результат
				if(sec1 == sec2) result = 0;
				else
					if(sec1 < sec2) result = -1;
					else result = 1;
			
				// Вернуть результат
				return (result);
			}
		#endregion
	}//Class

	//------------------------------------------------------------------------------
	//ST_DATE_TIME - структура, аналогичная по назначению стандартной структуре SYSTEMTIME
	//------------------------------------------------------------------------------
	/// <summary>
	/// Структура данных для хранения даты и времени
	/// (альтернатива типу данных .NET DateTime)
	/// </summary>
	//------------------------------------------------------------------------------
	public struct ST_DATE_TIME
	{
		/// <summary>
		/// Year holds the offset from 2000, so 1 means 2001. The other fields are plain calendar
		/// values.
		/// </summary>
		public int Year;
		public int Mon;
		public int Day;
		/// <summary>
		/// WeekDay uses 0 for Sunday through 6 for Saturday, and 255 when the day is unknown.
		/// </summary>
		public int WeekDay;
		public int Hour;
		public int Min;
		public int Sec;

		//------------------------------------------------------------------------------
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="inYear"></param>
		/// <param name="inMon"></param>
		/// <param name="inDay"></param>
		/// <param name="inWeekDay"></param>
		/// <param name="inHour"></param>
		/// <param name="inMin"></param>
		/// <param name="inSec"></param>
		//------------------------------------------------------------------------------
		public ST_DATE_TIME(byte inYear, byte inMon, byte inDay, byte inWeekDay,
			byte inHour, byte inMin, byte inSec)
		{
			Year = inYear;
			Mon = inMon;
			Day = inDay;
			WeekDay = inWeekDay;
			Hour = inHour;
			Min = inMin;
			Sec = inSec;
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Конструктор; год больше 2000 приводится к смещению от 2000-го года
		/// </summary>
		/// <param name="inYear"></param>
		/// <param name="inMon"></param>
		/// <param name="inDay"></param>
		/// <param name="inWeekDay"></param>
		/// <param name="inHour"></param>
		/// <param name="inMin"></param>
		/// <param name="inSec"></param>
		//------------------------------------------------------------------------------
		public ST_DATE_TIME(int inYear, int inMon, int inDay, int inWeekDay,
			int inHour, int inMin, int inSec)
		{
			// Only years above 2000 are reduced. A value of 2000 itself, or any other value
			// outside 0..255, makes Convert.ToByte throw OverflowException.
			if(inYear > 2000) inYear -= 2000;

			Year = Convert.ToByte(inYear);
			Mon = Convert.ToByte(inMon);
			Day = Convert.ToByte(inDay);
			WeekDay = Convert.ToByte(inWeekDay);
			Hour = Convert.ToByte(inHour);
			Min = Convert.ToByte(inMin);
			Sec = Convert.ToByte(inSec);
		}

		//------------------------------------------------------------------------------
		public ST_DATE_TIME(DateTime NET_dt)
		{
			// Years before 2000 give a negative offset here, and Convert.ToByte throws
			// OverflowException for them.
			Year = Convert.ToByte((NET_dt.Year - 2000));
			Mon = Convert.ToByte(NET_dt.Month);
			Day = Convert.ToByte(NET_dt.Day);
            WeekDay = Convert.ToByte(m_GetDayOfWeekCode(NET_dt.DayOfWeek));
			Hour = Convert.ToByte(NET_dt.Hour);
			Min = Convert.ToByte(NET_dt.Minute);
			Sec = Convert.ToByte(NET_dt.Second);
		}
	
		//------------------------------------------------------------------------------
		/// <summary>
		/// Получить текущее местное время в виде ST_DATE_TIME
		/// </summary>
		/// <returns>Местное время в виде ST_DATE_TIME</returns>
		//------------------------------------------------------------------------------
		public static ST_DATE_TIME LockalSystemTime()
		{
			DateTime currentDate = System.DateTime.Now;

			// WeekDay keeps its default of 0 here, which reads as Sunday. No byte range check is
			// made, so years before 2000 give a negative Year.
			ST_DATE_TIME sdt = new ST_DATE_TIME();

			sdt.Year = Convert.ToInt32(currentDate.Year - 2000);
			sdt.Mon  = Convert.ToInt32(currentDate.Month);
			sdt.Day  = Convert.ToInt32(currentDate.Day);
			sdt.Hour = Convert.ToInt32(currentDate.Hour);
			sdt.Min  = Convert.ToInt32(currentDate.Minute);
			sdt.Sec  = Convert.ToInt32(currentDate.Second);

			return sdt;
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Преобразовать системную дату в ST_DATE_TIME
		/// </summary>
		/// <returns>ST_DATE_TIME</returns>
		//------------------------------------------------------------------------------
		public static ST_DATE_TIME ConvertNetDateTime(DateTime net_td)
		{
			// Just as in LockalSystemTime, WeekDay is left at 0 and Year is not range-checked.
			ST_DATE_TIME sdt = new ST_DATE_TIME();

			sdt.Year = Convert.ToInt32(net_td.Year - 2000);
			sdt.Mon  = Convert.ToInt32(net_td.Month);
			sdt.Day  = Convert.ToInt32(net_td.Day);
			sdt.Hour = Convert.ToInt32(net_td.Hour);
			sdt.Min  = Convert.ToInt32(net_td.Minute);
			sdt.Sec  = Convert.ToInt32(net_td.Second);

			return sdt;
		}

		//------------------------------------------------------------------------------
		/// <summary>
		/// Код дня недели (0 - воскресенье, 255 - неизвестный день)
		/// </summary>
		/// <param name="day"></param>
		/// <returns></returns>
		//------------------------------------------------------------------------------
		private static byte m_GetDayOfWeekCode(DayOfWeek day)
		{
			// These codes are the same as the numeric values of DayOfWeek. 255 is returned only
			// for values outside the enum.
			switch(day)
			{
				case DayOfWeek.Sunday: 
						return (0);
				case DayOfWeek.Monday: 
						return (1);
				case DayOfWeek.Tuesday:
					return (2);
				case DayOfWeek.Wednesday:
					return (3);
				case DayOfWeek.Thursday:
					return (4);
				case DayOfWeek.Friday:
					return (5);
				case DayOfWeek.Saturday:
					return (6);
			}
			return (255);
		}
	}//ST_DATE_TIME
}//namespace
