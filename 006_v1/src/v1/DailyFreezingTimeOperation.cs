using System;
using System.Globalization;

namespace v1
{
    /// <summary>
    /// The time of the daily freezing as the meter holds it, "HHMM"; the date shown is today at
    /// that time.
    /// </summary>
    class DailyFreezingTimeOperation : BilingDateOperation
    {
        public override DateTime ToDate(string value)
        {
            return DateTime.Today.AddHours(int.Parse(value.Substring(0, 2))).AddMinutes(int.Parse(value.Substring(2, 2)));
        }

        public override string ToMeter(DateTime date)
        {
            return date.ToString("HHmm", CultureInfo.InvariantCulture);
        }
    }
}
