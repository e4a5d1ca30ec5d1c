/*
 * Builds the configuration page for the fix-stop frame schedule, a class 22 object at
 * 0.0.15.0.128.255. One parameter switches the schedule on or off through attribute 2, the script
 * selector. Another edits the date and time of the first entry of attribute 4 through five
 * editors: day of month, weekday, month, year and hour:minute. Reads copy bytes of the stored date
 * and time into the values. Writes first pass a check that rejects a day the chosen month does not
 * have, then read the attribute, change only the bytes whose values are present and write it back.
 */
using Zaltetra;
using Zaltetra.Config;
using System.Runtime.InteropServices;

namespace dlms_vers_v3
{
    partial class CFixStopCadr : Zaltetra.Config.ConfigItem
    {      
        public unsafe CFixStopCadr(int idItem, int captionId, [MarshalAs(UnmanagedType.U1)] bool visible = true)
        {
            // Set true only at the end of the try; any exception before that leaves it false, and
            // finally disposes the item.
            bool error = false;
            try
            {
                Init(idItem, captionId, visible);
                ConfigGroup cg;
                Zaltetra.Config.ListEditor month;
                Zaltetra.Config.ListEditor day1;
                Zaltetra.Config.ListEditor weekday;
                Zaltetra.Config.ConfigParametr edit_time;
                uint x;
                int i;
                uint z;
                int k;
                uint h;
                int g;
                ListEditor Dayweekday;
                uint ii;
                int j;

                ConfigGroup cg4 = new ConfigGroup(20449);
                this.AddGroup(cg4);
                cg4.AddValue(6002);
                Zaltetra.Config.ListEditor on_off = new ListEditor();
                on_off.AddItem(20450, 0);
                on_off.AddItem(20451, 1);
                int idedit_on_off = this.AddEditor(on_off);
                // The on/off value 0 or 1 becomes the script selector in attribute 2 of the
                // schedule. This parameter's ObisCode is the script object named there, while the
                // handlers address ScheduleObis directly.
                ConfigParametr on_off_edit = new ConfigParametr(20449, ParameterAccessType.Write, -1, "0.0.10.0.128.255");
                on_off_edit.OnRead += ReadValuOn;
                on_off_edit.OnWrite += WriteValueOff;
                on_off_edit.AddEditor(idedit_on_off);
                cg4.AddParametr(on_off_edit);

                // Five values are added, matching the five editors that edit_time receives below.
                cg = new ConfigGroup(20452);
                AddGroup(cg);
               cg.AddValue(20453);
               cg.AddValue(20456);
               cg.AddValue(20454);
               cg.AddValue(20455);
               cg.AddValue(20457);

               month = new ListEditor();
               month.AddItem(20468,255 ); //any
               // Adds captions 40001 to 40031 with values 1 to 31 (40001 - 40000 = 1), between 255
               // and the 254 and 253 entries.
               for (i = 40001, x = 31; x > 0; i++, x--)
                  month.AddItem(i, i - 40000);
               month.AddItem(20458, 254); //odd
               month.AddItem(20459, 253); //even
               int MonthID = this.AddEditor(month);

               day1 = new ListEditor();
               // 255 comes first; captions 20460 to 20466 then give values 1 to 7 (20460 - 20459 =
               // 1).
               day1.AddItem(20467, 255);
               for (k = 20460, h = 7; h > 0; k++, h--)
                   day1.AddItem(k, k - 20459);
                int dayID = this.AddEditor(day1);

               weekday = new ListEditor();
               // Month list: 0 first, then captions 1640 to 1651 with values 1 to 12, then 255
               // last.
               weekday.AddItem(4276,0);
               for (g = 1640, z = 12; z > 0; g++, z--)
                  weekday.AddItem(g, g - 1639);
               weekday.AddItem(20469, 255);
               int weekDayID = this.AddEditor(weekday);

               Dayweekday = new ListEditor();
               // Year list: 2000 and 0xFFFF first. The loop further down adds captions 42001 to
               // 42098 with values 2001 to 2098 (42001 - 40000), after this editor's id has been
               // taken.
               Dayweekday.AddItem(4276, 2000);
               Dayweekday.AddItem(4272, 0xFFFF);
               int dayweekDayID = this.AddEditor(Dayweekday);
          
               for (j = 42001, ii = 98; ii > 0; j++, ii--)
                    Dayweekday.AddItem(j, j - 40000);

               // Hours and minutes only; the write handler stores seconds as 0.
               DateTimeEditor weektimeID = new DateTimeEditor("HH:mm");
               int timeid = this.AddEditor(weektimeID);

               // The order in which editors are added fixes the value indexes the handlers use: 0
               // day of month, 1 weekday, 2 month, 3 year, 4 time.
               edit_time = new ConfigParametr(20452, ParameterAccessType.Write, -1, "0.0.15.0.128.255");
               edit_time.OnRead += ReadValuCFixStopCadr;              
               edit_time.OnBeforeExecute += BeforeWriteValueCFixStopCadr;
               edit_time.OnWrite += WriteValueCFixStopCadr;
               edit_time.AddEditor(MonthID);
               edit_time.AddEditor(dayID);
               edit_time.AddEditor(weekDayID);
               edit_time.AddEditor(dayweekDayID);
               edit_time.AddEditor(timeid);
               cg.AddParametr(edit_time);
               error = true;
            }
            finally
            {
                if (!error)
                    Dispose(true);
            }
        }

        /// <summary>
        /// The fix-stop frame's schedule (class 22): attribute 2 names the script it runs, selector
        /// 0 for none; attribute 4 holds when, as month day, weekday, month, year and time.
        /// </summary>
        const string ScheduleObis = "0.0.15.0.128.255";

        private static unsafe void ReadValuOn(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Items[1] of the script structure is the selector; any nonzero selector shows as 1.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, ScheduleObis, 22, 2).Items[1].IntValue != 0 ? 1 : 0);
        }

        private static unsafe void WriteValueOff(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            System.Collections.Generic.List<System.IntPtr> memory = new System.Collections.Generic.List<System.IntPtr>();
            // The structure holds the six bytes of the on/off parameter's OBIS code and the
            // selector taken from the value. It goes into CfgValue.Write together with the memory
            // list.
            VarValue script = CfgValue.Items(dlms_vers.DLMS_TYPE.Structure, new VarValue[] { CfgValue.Bytes(dlms_vers.DLMS_TYPE.OctetString, new byte[] { 0, 0, 10, 0, 128, 255 }, memory), CfgValue.Num(dlms_vers.DLMS_TYPE.LongUnsigned, CfgValue.GetLong(configRequest.GetValue(0))) }, memory);
            CfgValue.Write(Session, ScheduleObis, 22, 2, script, memory);
        }

        private static unsafe void ReadValuCFixStopCadr(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Only the first entry of attribute 4 is shown. Its Items[0] holds the time bytes
            // (hour, minute, ...) and Items[1] the date bytes: year high, year low, month, day of
            // month, weekday.
            dlms_vers.VARVALUE_CS entry = CfgValue.Read(Session, ScheduleObis, 22, 4).Items[0];
            byte[] t = entry.Items[0].Bytes, d = entry.Items[1].Bytes;
            CfgValue.SetLong(configRequest.GetValue(0), d[3]);
            CfgValue.SetLong(configRequest.GetValue(1), d[4]);
            CfgValue.SetLong(configRequest.GetValue(2), d[2]);
            // The year is built from two bytes: 0x07 and 0xE8 give 2024.
            CfgValue.SetLong(configRequest.GetValue(3), d[0] << 8 | d[1]);
            // An hour over 23 or a minute over 59, such as a not-specified byte, shows as 0; the
            // date 2000-01-01 only carries the time.
            CfgValue.SetDate(configRequest.GetValue(4), new System.DateTime(2000, 1, 1, t[0] > 23 ? 0 : t[0], t[1] > 59 ? 0 : t[1], 0));
        }

        /// <summary>
        /// A day of a month given by number must exist in that month.
        /// </summary>
        private static unsafe void BeforeWriteValueCFixStopCadr(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* day = configRequest.GetValue(0), month = configRequest.GetValue(2);
            // The check applies only when the month is 1 to 12 and the day at most 31, so list
            // values such as 255, 254 or 253 pass. Year 2000 is a leap year, so 29 February is
            // allowed.
            if (day != null && month != null && CfgValue.GetLong(month) >= 1 && CfgValue.GetLong(month) <= 12
                && CfgValue.GetLong(day) <= 31 && CfgValue.GetLong(day) > System.DateTime.DaysInMonth(2000, (int)CfgValue.GetLong(month)))
            {
                // Example: day 31 with month 4 exceeds April's 30 days and stops the write.
                throw new System.Exception("Такого дня нет в выбранном месяце");
            }
        }

        private static unsafe void WriteValueCFixStopCadr(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // The current attribute 4 is read first, so any field the request leaves null keeps
            // its stored byte.
            dlms_vers.VARVALUE_CS schedule = CfgValue.Read(Session, ScheduleObis, 22, 4);
            byte[] t = schedule.Items[0].Items[0].Bytes, d = schedule.Items[0].Items[1].Bytes;
            VALUE* value;
            // Same byte mapping as the read: value 0 to d[3], value 1 to d[4], value 2 to d[2].
            if ((value = configRequest.GetValue(0)) != null) d[3] = (byte)CfgValue.GetLong(value);
            if ((value = configRequest.GetValue(1)) != null) d[4] = (byte)CfgValue.GetLong(value);
            if ((value = configRequest.GetValue(2)) != null) d[2] = (byte)CfgValue.GetLong(value);
            if ((value = configRequest.GetValue(3)) != null)
            {
                // Year 2024 splits into high byte 0x07 and low byte 0xE8.
                d[0] = (byte)(CfgValue.GetLong(value) >> 8);
                d[1] = (byte)CfgValue.GetLong(value);
            }
            if ((value = configRequest.GetValue(4)) != null)
            {
                t[0] = (byte)CfgValue.GetDate(value).Hour;
                t[1] = (byte)CfgValue.GetDate(value).Minute;
                // Seconds are cleared; any bytes after t[2] stay as read.
                t[2] = 0;
            }
            System.Collections.Generic.List<System.IntPtr> memory = new System.Collections.Generic.List<System.IntPtr>();
            // The changed schedule is copied into a value for the write, with the memory list
            // passed alongside it.
            CfgValue.Write(Session, ScheduleObis, 22, 4, CfgValue.Copy(schedule, memory), memory);
        }
    }
}
