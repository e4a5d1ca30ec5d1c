using System;
using System.Globalization;

namespace v1
{
    /// <summary>
    /// The billing date as the meter holds it: day of the month and hour, "DDHH"; the date shown
    /// is that day and hour of the current month.
    /// </summary>
    class BilingDateOperation
    {
        public virtual DateTime ToDate(string value)
        {
            DateTime now = DateTime.Now;
            return new DateTime(now.Year, now.Month, int.Parse(value.Substring(0, 2)), int.Parse(value.Substring(2, 2)), 0, 0);
        }

        public virtual string ToMeter(DateTime date)
        {
            return date.ToString("ddHH", CultureInfo.InvariantCulture);
        }
    }
}
