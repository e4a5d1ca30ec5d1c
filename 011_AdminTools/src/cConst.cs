using System;
using System.Windows.Forms;

namespace AdminTools
{
    [CLSCompliant(false)]
    public enum DeviceType : byte
    {
        METER,
        CONCENTRATOR,
        OTHER_DEVICE,
        /// <summary>
        /// Equals the number of members above, so it can serve as an array size.
        /// </summary>
        DeviceCount = 3
    }
    [CLSCompliant(false)]
    public enum ProtocolUse7E1Status : byte
    {
        NotDetected,
        True,
        False
    }

    public enum TaskShowMessagesType : byte
    {
        True,
        False,
        ShowMessagesCount
    }

    public enum LanguageiIds : uint
    {
        Russian = 1049, English = 1033, Spanish = 1034
    } 
}

namespace SupportClassLibrary
{
    public enum eWEEK_DAY
    {
        WD_SUN,
        WD_MON,
        WD_TUE,
        WD_WED,
        WD_THU,
        WD_FRI,
        WD_SAT,
        /// <summary>
        /// Sunday is 0, as in DayOfWeek, and WeekDayCount equals 7.
        /// </summary>
        WeekDayCount
    };
}
