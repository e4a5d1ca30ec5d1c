/*
 * Builds configuration items for the x07 meters' clock and tariff settings: daylight saving
 * (switch plus begin and end), the billing day, and power-hour windows. Each read handler fetches
 * a COSEM attribute and copies selected bytes or structure items into the request's values. Each
 * write handler reads the same attribute again, replaces only the parts with a non-null value, and
 * writes the whole value back, so fields without an editor keep the meter's contents. Editors are
 * registered on the item first, and their indices are then attached to parameters. Constructors
 * dispose the item when a build step throws.
 */
using System;
using Zaltetra;
using Config = Zaltetra.Config;

namespace dlms_vers_v3
{
    partial class CItem_x07_TimeSwitch : Config.ConfigItem
    {
        public CItem_x07_TimeSwitch(Int32 idItem)
        {
            bool flag = false;
            try
            {
                // Caption 0xe25 is used both for the item and for its group in CreateTRSUMGroup.
                Init(idItem, 0xe25, true);


                Config.ListEditor aa4 = new Config.ListEditor();
                // Month list: captions 0x668..0x673 give values 1..12.
                uint num = 0x668;
                uint num2 = 12;
                do
                {
                    aa4.AddItem((int)num, (num - 1639));
                    num = (uint)(num + 1);
                    num2 = (uint)(num2 - 1);
                }
                while (num2 > 0);
                Int32 prof = base.AddEditor(aa4);


                Config.ListEditor aa5 = new Config.ListEditor();
                // Day list: values 0..31 with captions 0x802..0x821.
                int day = 0;
                do
                {
                    aa5.AddItem((day + 0x802), day);
                    day++;
                }
                while (day < 32);
                Int32 eRas = base.AddEditor(aa5);

                Config.ListEditor aa3 = new Config.ListEditor();
                // The hour list starts at 1: values 1..23 with captions 0x835..0x84b, and 0 has no
                // entry.
                int hour = 1;
                do
                {
                    aa3.AddItem((hour + 0x834), hour);
                    hour++;
                }
                while (hour < 0x18);
                Int32 eHours = base.AddEditor(aa3);

                Config.ListEditor aa2 = new Config.ListEditor();
                // Two choices, 0 and 1, with captions 0x674 and 0x675.
                int tz = 0;
                do
                {
                    aa2.AddItem((tz + 0x674), tz);
                    tz++;
                }
                while (tz < 2);
                Int32 eTZ = base.AddEditor(aa2);


                base.AddGroup(CreateTRSUMGroup(eTZ, eHours, eRas, prof));
                
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Enables the sending parameter only when the value read at offset 28 of value 0 is zero.
        /// Parameter ID 0 leaves Enable unchanged.
        /// </summary>
        /// <summary>
        /// The clock's daylight saving (class 8): switched on (attribute 8), its begin (5) and
        /// end (6) as month, day and hour; the dates can be edited while it is off.
        /// </summary>
        const string ClockObis = "0.0.1.0.0.255";

        internal static unsafe Config.ConfigGroup CreateTRSUMGroup(Int32 eTZ, Int32 eHours, Int32 eRas, Int32 prof)
        {
            Config.ConfigGroup group = new Config.ConfigGroup(0xe25);
            group.AddValue(0x10b2);
            group.AddValue(0x10b1);
            group.AddValue(0x4ffc);
            // Three parameters, 0xe25..0xe27, all on ClockObis. The handlers treat ParameterID 0
            // as the switch, and 1 and 2 as the begin and end dates.
            for (int i = 0; i < 3; i++)
            {
                Config.ConfigParametr parametr = new Config.ConfigParametr(0xe25 + i, Config.ParameterAccessType.ReadWrite, -1, ClockObis);
                parametr.OnRead += new Config.ConfigParametr.ExecuteValueHandler(ReadValue);
                parametr.OnWrite += new Config.ConfigParametr.ExecuteValueHandler(WriteValue);
                parametr.OnValuesStateUpdated += new Config.ConfigParametr.ValuesStateUpdatedHandler(ValuesStateUpdated);
                // The switch gets one editor. Each date gets month, day and hour editors in that
                // order, matching value indices 0..2 in the handlers.
                if (i == 0)
                {
                    parametr.AddEditor(eTZ);
                }
                else
                {
                    parametr.AddEditor(prof);
                    parametr.AddEditor(eRas);
                    parametr.AddEditor(eHours);
                }
                group.AddParametr(parametr);
            }
            return group;
        }

        private static unsafe void ReadValue(Config.ConfigParametr sender, SESSION Session, Config.ConfigRequest configRequest, void* pProcessCallBack)
        {
            if (configRequest.ParameterID == 0)
            {
                // Attribute 8 is read as an integer for the switch.
                CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, ClockObis, 8, 8).IntValue);
                return;
            }
            // ParameterID 1 reads attribute 5 and ParameterID 2 reads attribute 6. In the COSEM
            // date-time octet string, byte 2 is the month, byte 3 the day of month and byte 5 the
            // hour.
            byte[] t = CfgValue.Read(Session, ClockObis, 8, (byte)(4 + configRequest.ParameterID)).Bytes;
            CfgValue.SetLong(configRequest.GetValue(0), t[2]);
            CfgValue.SetLong(configRequest.GetValue(1), t[3]);
            CfgValue.SetLong(configRequest.GetValue(2), t[5]);
        }

        private static unsafe void WriteValue(Config.ConfigParametr sender, SESSION Session, Config.ConfigRequest configRequest, void* pProcessCallBack)
        {
            if (configRequest.ParameterID == 0)
            {
                // The switch is written as a DLMS Boolean from the long.
                CfgValue.Write(Session, ClockObis, 8, 8, dlms_vers.DLMS_TYPE.Boolean, CfgValue.GetLong(configRequest.GetValue(0)));
                return;
            }
            byte attr = (byte)(4 + configRequest.ParameterID);
            byte[] t = CfgValue.Read(Session, ClockObis, 8, attr).Bytes;
            // Value i goes to byte place[i]: month to 2, day to 3, hour to 5. A null value keeps
            // the byte read from the meter; for example, changing only the hour leaves the month
            // and day as they were.
            int[] place = { 2, 3, 5 };
            for (int i = 0; i < 3; i++)
                if (configRequest.GetValue(i) != null)
                    t[place[i]] = (byte)CfgValue.GetLong(configRequest.GetValue(i));
            System.Collections.Generic.List<IntPtr> memory = new System.Collections.Generic.List<IntPtr>();
            CfgValue.Write(Session, ClockObis, 8, attr, CfgValue.Bytes(dlms_vers.DLMS_TYPE.OctetString, t, memory), memory);
        }

        private static unsafe void ValuesStateUpdated(Config.ConfigParametr sender, Config.ConfigRequest configRequest, REFRESH_VIEW* pView)
        {
            sbyte* view = (sbyte*)pView;
            // The first two bytes of the view are set to 1 and 0 before the check.
            view[0] = 1;
            view[1] = 0x0;
            byte ret;
            // The long at value (0, 0) decides the date parameters (ParameterID above 0): zero
            // sets Enable to 1, any other value sets it to 0. Parameter 0 itself is never changed
            // here.
            long* valueL = (long*)configRequest.GetValue(0, 0)->VBuffer;
            if (configRequest.ParameterID > 0)
            {
                if (*valueL == 0L)
                {
                    ret = 1;
                }
                else
                {
                    ret = 0;
                }
                sender.Enable = ret;
            }
        }
    }

    partial class CItem_x07_BilingDate : Config.ConfigItem
    {
        public CItem_x07_BilingDate(Int32 idItem)
        {
            bool flag = false;
            try
            {
                // The item uses caption 0x29c6 and has one parameter, also 0x29c6, on object
                // 0.0.15.0.0.255.
                base.Init(idItem, 0x29c6, true);

                Int32 lEditor = CreateBillingDayEditor();
                AddGroupBilingDate(lEditor);

                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// The day of the month (0xFE the last) of the billing schedule's first execution time
        /// (class 22, attribute 4), at midnight.
        /// </summary>
        private static unsafe void ReadValue(Config.ConfigParametr sender, SESSION Session, Config.ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Attribute 4 is an array whose first entry's second item is a date octet string; byte
            // 3 of that string is the day of month. Example: day 0xFE is returned as 254.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 22, 4).Items[0].Items[1].Bytes[3]);
        }

        private static unsafe void WriteValue(Config.ConfigParametr sender, SESSION Session, Config.ConfigRequest configRequest, void* pProcessCallBack)
        {
            dlms_vers.VARVALUE_CS schedule = CfgValue.Read(Session, sender.ObisCode, 22, 4);
            // The day is set in the first entry only; other schedule entries are copied back as
            // read.
            schedule.Items[0].Items[1].Bytes[3] = (byte)CfgValue.GetLong(configRequest.GetValue(0));
            // The first entry's time becomes four zero bytes, whatever it held before.
            schedule.Items[0].Items[0].Bytes = new byte[] { 0, 0, 0, 0 };
            System.Collections.Generic.List<IntPtr> memory = new System.Collections.Generic.List<IntPtr>();
            // The modified structure is copied into native memory, with its allocations tracked in
            // memory, and written whole.
            CfgValue.Write(Session, sender.ObisCode, 22, 4, CfgValue.Copy(schedule, memory), memory);
        }

        private int CreateBillingDayEditor()
        {
            Config.ListEditor aa = new Config.ListEditor();
            // The first choice is 0xFE under caption 0x822. Captions 40002..40028 then give days
            // 2..28 (27 entries), so day 1 has no entry here.
            aa.AddItem(0x822, 0xfeL);
            uint num = 0x9c42;
            uint num2 = 0x1b;
            do
            {
                aa.AddItem((int)num, (num - 40000));
                num = (uint)(num + 1);
                num2 = (uint)(num2 - 1);
            }
            while (num2 > 0);
            return base.AddEditor(aa);
        }


        private unsafe void AddGroupBilingDate(Int32 dayEditorr_ID)
        {
            Config.ConfigParametr parametr;
            Config.ConfigGroup group = new Zaltetra.Config.ConfigGroup(0x29dc);
            group.AddValue(0x29dd);
            // ReadValue and WriteValue take the object from sender.ObisCode, which this
            // constructor sets.
            parametr = new Config.ConfigParametr(0x29c6, Config.ParameterAccessType.ReadWrite, -1, "0.0.15.0.0.255");
            parametr.OnRead += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(ReadValue);
            parametr.OnWrite += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(WriteValue);
            parametr.AddEditor(dayEditorr_ID);
            group.AddParametr(parametr);
            base.AddGroup(group);

        }
    }

    partial class CItem_x07_HoursBig : Config.ConfigItem
    {
        public unsafe CItem_x07_HoursBig(Int32 idItem)
        {
            bool flag = false;
            try
            {
                base.Init(idItem, 0x501c, true);

                Config.ConfigGroup group = new Config.ConfigGroup(0x501c);
                group.AddValue(0x501e);
                group.AddValue(0x4ffc);
                group.AddValue(0x4ffd);
                base.AddGroup(group);

                // Uses attribute 2 of class 1 on 0.0.128.1.0.255. The editor order, control then
                // hour then hour, matches structure items 0..2.
                Config.ConfigParametr parametr = new Config.ConfigParametr(0x501c, Config.ParameterAccessType.ReadWrite, -1, "0.0.128.1.0.255");
                parametr.OnRead += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(TimePowerReadValue);
                parametr.OnWrite += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(TimePowerWriteValue);

                // Both hour values share one editor index.
                Int32 flag_HoursEditor = AddHoursEditor(this);
                Int32 flag_CtrlEditore = AddCtrlEditor(this);
               
                parametr.AddEditor(flag_CtrlEditore);
                parametr.AddEditor(flag_HoursEditor);
                parametr.AddEditor(flag_HoursEditor);
                group.AddParametr(parametr);

                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Hours run from 0 to 23, with captions 0x5003 to 0x501a.
        /// </summary>
        /// <summary>
        /// The power hours: a structure of the control (0 off, 1, 2) and the first and last hour.
        /// </summary>
        internal static unsafe void TimePowerReadValue(Config.ConfigParametr sender, SESSION Session, Config.ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Items 0..2 are the control, first hour and last hour, copied to request values 0..2.
            dlms_vers.VARVALUE_CS hours = CfgValue.Read(Session, sender.ObisCode, 1, 2);
            for (int i = 0; i < 3; i++)
                CfgValue.SetLong(configRequest.GetValue(i), hours.Items[i].IntValue);
        }

        internal static unsafe void TimePowerWriteValue(Config.ConfigParametr sender, SESSION Session, Config.ConfigRequest configRequest, void* pProcessCallBack)
        {
            dlms_vers.VARVALUE_CS hours = CfgValue.Read(Session, sender.ObisCode, 1, 2);
            // Only non-null values replace items; the rest keep the meter's values before the
            // whole structure is written.
            for (int i = 0; i < 3; i++)
                if (configRequest.GetValue(i) != null)
                    hours.Items[i].IntValue = CfgValue.GetLong(configRequest.GetValue(i));
            System.Collections.Generic.List<IntPtr> memory = new System.Collections.Generic.List<IntPtr>();
            CfgValue.Write(Session, sender.ObisCode, 1, 2, CfgValue.Copy(hours, memory), memory);
        }

        /// <summary>
        /// Static and takes the item, so CItem_x07_HoursMorningEvning can register the same list on
        /// its own item.
        /// </summary>
        public static int AddHoursEditor(Config.ConfigItem item)
        {
            Config.ListEditor aa = new Config.ListEditor();
            int i = 0;
            do
            {
                aa.AddItem(i + 0x5003, i);
                i += 1;
            }
            while (i <= 0x17);
            return item.AddEditor(aa);
        }

        public static int AddCtrlEditor(Config.ConfigItem item)
        {
            Config.ListEditor aa = new Config.ListEditor();
            // Control values 0, 1 and 2 with captions 0x5000, 0x4fff and 0x5002.
            aa.AddItem(0x5000, 0L);
            aa.AddItem(0x4fff, 1L);
            aa.AddItem(0x5002, 2L);
            return item.AddEditor(aa);
        }
    }

    partial class CItem_x07_HoursMorningEvning : Config.ConfigItem
    {
        /// <summary>
        /// The morning (parameter 0) and evening (1) power hours: a structure of two structures of
        /// the control and the first and last hour.
        /// </summary>
        private static unsafe void TimePowerMonEvReadValue(Config.ConfigParametr sender, SESSION Session, Config.ConfigRequest configRequest, void* pProcessCallBack)
        {
            // ParameterID selects the inner structure, whose items 0..2 then fill the control and
            // the two hours.
            dlms_vers.VARVALUE_CS hours = CfgValue.Read(Session, sender.ObisCode, 1, 2).Items[configRequest.ParameterID];
            for (int i = 0; i < 3; i++)
                CfgValue.SetLong(configRequest.GetValue(i), hours.Items[i].IntValue);
        }

        private static unsafe void TimePowerMonEvWriteValue(Config.ConfigParametr sender, SESSION Session, Config.ConfigRequest configRequest, void* pProcessCallBack)
        {
            dlms_vers.VARVALUE_CS hours = CfgValue.Read(Session, sender.ObisCode, 1, 2);
            // Only the selected inner structure changes; the other one is written back as read.
            for (int i = 0; i < 3; i++)
                if (configRequest.GetValue(i) != null)
                    hours.Items[configRequest.ParameterID].Items[i].IntValue = CfgValue.GetLong(configRequest.GetValue(i));
            System.Collections.Generic.List<IntPtr> memory = new System.Collections.Generic.List<IntPtr>();
            CfgValue.Write(Session, sender.ObisCode, 1, 2, CfgValue.Copy(hours, memory), memory);
        }

        /// <summary>
        /// Hours that are switched on must begin before they end.
        /// </summary>
        private static unsafe void TimePowerMonEvBeforeWriteValue(Config.ConfigParametr sender, SESSION Session, Config.ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* ctrl = configRequest.GetValue(0), from = configRequest.GetValue(1), to = configRequest.GetValue(2);
            // The check runs only when all three values are present and the control is non-zero,
            // and it rejects equal hours. Example: control 1, from 8, to 8 throws; from 7, to 9
            // passes; control 0 with from 9, to 7 passes.
            if (ctrl != null && from != null && to != null && CfgValue.GetLong(ctrl) != 0 && CfgValue.GetLong(from) >= CfgValue.GetLong(to))
                throw new Exception("Начало интервала должно быть раньше его конца");
        }

        public unsafe CItem_x07_HoursMorningEvning(Int32 idItem)
        {
            bool flag = false;
            try
            {
                base.Init(idItem, 0x501d, true);
                // Morning parameter 0x4ffa and evening parameter 0x4ffb share handlers, editors
                // and object 0.0.128.2.0.255; the handlers tell them apart by ParameterID.
                Config.ConfigParametr value = new Config.ConfigParametr(0x4ffa, Config.ParameterAccessType.ReadWrite, 1, "0.0.128.2.0.255");
                value.OnRead += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(TimePowerMonEvReadValue);
                value.OnWrite += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(TimePowerMonEvWriteValue);
                Int32 flag_HoursEditor = CItem_x07_HoursBig.AddHoursEditor(this);
                Int32 flag_CtrlEditor = CItem_x07_HoursBig.AddCtrlEditor(this);
                value.OnBeforeExecute += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(TimePowerMonEvBeforeWriteValue);
                value.AddEditor(flag_CtrlEditor);
                value.AddEditor(flag_HoursEditor);
                value.AddEditor(flag_HoursEditor);

                Config.ConfigParametr parametr = new Config.ConfigParametr(0x4ffb, Config.ParameterAccessType.ReadWrite, 1, "0.0.128.2.0.255");
                parametr.OnRead += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(TimePowerMonEvReadValue);
                parametr.OnWrite += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(TimePowerMonEvWriteValue);
                parametr.OnBeforeExecute += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(TimePowerMonEvBeforeWriteValue);
                parametr.AddEditor(flag_CtrlEditor);
                parametr.AddEditor(flag_HoursEditor);
                parametr.AddEditor(flag_HoursEditor);

                // The group shows the same three value columns as CItem_x07_HoursBig's group.
                Config.ConfigGroup group = new Config.ConfigGroup(0x501d);
                group.AddValue(0x501e);
                group.AddValue(0x4ffc);
                group.AddValue(0x4ffd);
                group.AddParametr(value);
                group.AddParametr(parametr);
                base.AddGroup(group);
                
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }
    }
}
