using System;
using Zaltetra;
using CeX07 = CeX07_Obises.CeX07;

namespace dlms_vers_v3
{
    /// <summary>
    /// The meter's clock (class 8, 0.0.1.0.0.255) for the host's time requests: the local time
    /// (attribute 2), its time zone (attribute 3, minutes from UTC) and the daylight saving flag of
    /// the time's clock status; setting writes the local time, correction shifts the clock by the
    /// difference to the computer's time (method 6).
    /// </summary>
    class TimeSPODES : ITPO_Time
    {
        public unsafe void GetDateTime(SESSION Session, ref DT pGMT, ref DT pLocal, out byte pZone, out byte pDst)
        {
            dlms_vers.Prot.dll.dlms_OpenSession(Session);
            try
            {
                string clock = CeX07.CLOCK.Obis.ToString();
                byte[] time = new dlms_vers.VARVALUE_CS(dlms_vers.Prot.dll.dlms_GetData(Session, clock, 8, 2)->VarValue).Bytes;
                DateTime local = new DateTime(time[0] << 8 | time[1], time[2], time[3], time[5], time[6], time[7]);
                DLMSClasses* zone = dlms_vers.Prot.dll.dlms_GetDataWithoutErrOnNullData(Session, clock, 8, 3);
                int minutes = zone == null ? 0 : (int)new dlms_vers.VARVALUE_CS(zone->VarValue).IntValue;
                pDst = (byte)(time[11] != 0xFF && (time[11] & 0x80) != 0 ? 1 : 0);
                pZone = (byte)(minutes / 60);
                pLocal = ToDT(local);
                pGMT = ToDT(local.AddMinutes(-minutes - 60 * pDst));
            }
            finally
            {
                dlms_vers.Prot.dll.dlms_CloseSession(Session);
            }
        }

        public unsafe void SetDateTime(SESSION Session, DATETIME GMT, DATETIME Local)
        {
            DateTime local = new DateTime(Local.Year, Local.Month, Local.Day, Local.Hour, Local.Min, Local.Sec);
            int dow = local.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)local.DayOfWeek;
            // deviation not specified (0x8000), clock status not specified (0xFF)
            byte* time = stackalloc byte[12] { (byte)(local.Year >> 8), (byte)local.Year, (byte)local.Month, (byte)local.Day, (byte)dow, (byte)local.Hour, (byte)local.Minute, (byte)local.Second, 0xFF, 0x80, 0x00, 0xFF };
            DLMSClasses value = new DLMSClasses();
            value.VarValue.type = (byte)dlms_vers.DLMS_TYPE.OctetString;
            value.VarValue.bytes = time;
            value.VarValue.count = 12;
            dlms_vers.Prot.dll.dlms_OpenSession(Session);
            try
            {
                dlms_vers.Prot.dll.dlms_Write(Session, CeX07.CLOCK.Obis.ToString(), 8, 2, &value);
            }
            finally
            {
                dlms_vers.Prot.dll.dlms_CloseSession(Session);
            }
        }

        /// <summary>
        /// Correction.DT gets the meter's time before the correction and Difference the seconds
        /// the clock was shifted by.
        /// </summary>
        public unsafe void TimeCorrection(SESSION Session, ref CORRECTION Сorrection)
        {
            dlms_vers.Prot.dll.dlms_OpenSession(Session);
            try
            {
                string clock = CeX07.CLOCK.Obis.ToString();
                DateTime meterTime = dlms_vers.Prot.dll.dlms_ReaIC8(Session, clock);
                int difference = (int)Math.Round((DateTime.Now - meterTime).TotalSeconds);
                VarValue shift = new VarValue { llVal = difference, type = (byte)dlms_vers.DLMS_TYPE.Long };
                dlms_vers.Prot.dll.dlms_ExecuteAction(Session, clock, 8, 6, &shift);
                Сorrection.DT = new DATETIME { Year = (ushort)meterTime.Year, Month = (ushort)meterTime.Month, Day = (ushort)meterTime.Day, Hour = (ushort)meterTime.Hour, Min = (ushort)meterTime.Minute, Sec = (ushort)meterTime.Second };
                Сorrection.Difference = difference;
            }
            finally
            {
                dlms_vers.Prot.dll.dlms_CloseSession(Session);
            }
        }

        static DT ToDT(DateTime t)
        {
            return new DT { Year = (ushort)t.Year, Month = (ushort)t.Month, Day = (ushort)t.Day, Hour = (ushort)t.Hour, Min = (ushort)t.Minute, Sec = (ushort)t.Second, DayOfWeek = (ushort)t.DayOfWeek };
        }
    }
}
