using System;
using Config = Zaltetra.Config;

namespace dlms_vers_v3
{
    partial class CItem_x07_TimeSwitch : Config.ConfigItem
    {
        /// <summary>
        /// Time-switch page. Its editors are a profile list (1..12), a day list (0..31), an hour
        /// list (1..23) and a two-value zone list (0..1).
        /// </summary>
        public CItem_x07_TimeSwitch(Int32 idItem)
        {
            bool flag = false;
            try
            {
                Init(idItem, 0xe25, true);


                Config.aa aa4 = new Config.aa();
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


                Config.aa aa5 = new Config.aa();
                int day = 0;
                do
                {
                    aa5.AddItem((day + 0x802), day);
                    day++;
                }
                while (day < 32);
                Int32 eRas = base.AddEditor(aa5);

                Config.aa aa3 = new Config.aa();
                // Hours start at 1 and stop before 24. Zero is not offered.
                int hour = 1;
                do
                {
                    aa3.AddItem((hour + 0x834), hour);
                    hour++;
                }
                while (hour < 0x18);
                Int32 eHours = base.AddEditor(aa3);

                Config.aa aa2 = new Config.aa();
                int tz = 0;
                do
                {
                    aa2.AddItem((tz + 0x674), tz);
                    tz++;
                }
                while (tz < 2);
                Int32 eTZ = base.AddEditor(aa2);


                // The editor IDs are passed in zone, hours, day, profile order. This must match
                // the parameters of CreateTRSUMGroup.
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
        private static unsafe void ValuesStateUpdated(Config.ConfigParametr sender, Config.ConfigRequest configRequest, REFRESH_VIEW* pView)
        {
            // The first byte set to 1 asks for a refresh, and the second byte is cleared.
            sbyte* view = (sbyte*)pView;
            view[0] = 1;
            view[1] = 0x0;
            byte ret;
            long* valueL = *(long**)((byte*)configRequest.GetValue(0, 0) + 28);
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

        private int CreateBillingDayEditor()
        {
            // The first entry has the value 0xfe, then captions 40002 to 40028 map to days 2..28.
            // Day 1 and days above 28 are not offered.
            Config.aa aa = new Config.aa();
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


        private void AddGroupBilingDate(Int32 dayEditorr_ID)
        {
            Config.ConfigParametr parametr;
            Config.ConfigGroup group = new Zaltetra.Config.ConfigGroup(0x29dc);
            group.AddValue(0x29dd);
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
        public CItem_x07_HoursBig(Int32 idItem)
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

                // Writes to OBIS 0.0.128.1.0.255. The editors give the control mode, the start
                // hour and the end hour, in that order.
                Config.ConfigParametr parametr = new Config.ConfigParametr(0x501c, Config.ParameterAccessType.ReadWrite, -1, "0.0.128.1.0.255");
                parametr.OnRead += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(TimePowerReadValue);
                parametr.OnWrite += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(TimePowerWriteValue);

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
        public static int AddHoursEditor(Config.ConfigItem item)
        {
            Config.aa aa = new Config.aa();
            int i = 0;
            do
            {
                aa.AddItem(i + 0x5003, i);
                i += 1;
            }
            while (i <= 0x17);
            return item.AddEditor(aa);
        }

        /// <summary>
        /// Control modes use the values 0, 1 and 2. The captions are not in value order.
        /// </summary>
        public static int AddCtrlEditor(Config.ConfigItem item)
        {
            Config.aa aa = new Config.aa();
            aa.AddItem(0x5000, 0L);
            aa.AddItem(0x4fff, 1L);
            aa.AddItem(0x5002, 2L);
            return item.AddEditor(aa);
        }
    }

    partial class CItem_x07_HoursMorningEvning : Config.ConfigItem
    {
        public CItem_x07_HoursMorningEvning(Int32 idItem)
        {
            bool flag = false;
            try
            {
                base.Init(idItem, 0x501d, true);
                // Both parameters write the same OBIS object with index 1. The read and write
                // handlers must tell them apart by parameter ID.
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
