/*
 * Provides three pieces: a state item listing the times of the six latest data correction journal
 * entries, a configuration item with 48 exception-day entries, and a helper that formats seconds
 * as hours:minutes:seconds. The state item fills its six text values only when its group is read,
 * through GetPeredEventExecute. The exception-day item only builds editors and parameters; reading
 * and writing go through CExdayFixedParameter handlers.
 */
using System;
using System.Runtime.InteropServices;
using Config = Zaltetra.Config;
using State = Zaltetra.State;
using Zaltetra;

namespace dlms_vers_v3
{
    partial class ConfigDatesStateItem
    {
        /// <summary>
        /// Six parameters, 0x235b to 0x2360, each refer to viewer 0.
        /// </summary>
        public static unsafe State.StateItem GetItem(Int32 idItem, Int32 captId, [MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool visible = true)
        {
            Int32 num = 0;
            State.StateItem item = new State.StateItem(idItem, captId, visible);
            State.StateGroup group = new State.StateGroup(0x2361);
            group.AddValue(0x1772);
            group.OnGetGroupValue += new State.StateGroup.GetGroupValueExecute(GetPeredEventExecute);
            Config.IntegerEditor ev = new Config.IntegerEditor(0L, 50L);
            item.AddViewer(ev);
            num = 0;
            do
            {
                State.StateParametr parametr = new State.StateParametr(num + 0x235b, -1);
                parametr.AddViewer(0);
                group.AddParametr(parametr);
                num++;
            }
            while (num < 6);

            item.AddGroup(group);
            return item;
        }

        /// <summary>
        /// The times of the last six entries of the meter's data correction journal
        /// (0.0.99.98.3.255, class 7; an entry's first column is its time), the latest first.
        /// </summary>
        static unsafe void GetPeredEventExecute(object sender, SESSION Session, System.Collections.Generic.List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes)
        {
            StateValue.Open(Session, IsOpenSes);
            dlms_vers.VARVALUE_CS journal = StateValue.Read(Session, new CosemConst.CosemObjectM(7, new CosemConst.ObisCodeM(0, 0, 99, 98, 3, 255), 0));
            // A null journal is treated as empty, so no value gets text.
            dlms_vers.VARVALUE_CS[] rows = journal == null ? new dlms_vers.VARVALUE_CS[0] : journal.Items;
            foreach (IntPtr p in values)
            {
                // Parameter index n counts back from the newest row: with 10 rows, n 0 reads row 9
                // and n 5 reads row 4. An index past the row count leaves its value unset.
                int n = StateValue.Parametr(p);
                if (n < rows.Length)
                    StateValue.SetText(p, CfgValue.ToDate(rows[rows.Length - 1 - n].Items[0].Bytes).ToString("dd.MM.yyyy HH:mm:ss"));
            }
        }
    }

    class CExdaysItemSPODES : Config.ConfigItem
    {
        public unsafe CExdaysItemSPODES(Int32 ID)
        {
            bool flag = false;
            try
            {
                base.Init(ID, 0x37a, true);
                Zaltetra.Config.DateTimeEditor dateEditor = new Zaltetra.Config.DateTimeEditor("dd.MM");
                base.AddEditor(dateEditor);
                Zaltetra.Config.ListEditor aa2 = new Zaltetra.Config.ListEditor();
                aa2.AddItem(0x10b4, 0L);
                // Day list: caption 0x10b4 for 0, then captions 310..341 for values 1..32.
                uint num = 310;
                uint num2 = 0x20;
                do
                {
                    aa2.AddItem((int)num, (num - 309));
                    num = (uint)(num + 1);
                    num2 = (uint)(num2 - 1);
                }
                while (num2 > 0);
                Int32 chb = base.AddEditor(aa2);
                Zaltetra.Config.CheckEditor ch2 = new Zaltetra.Config.CheckEditor();
                Int32 IdCheck = base.AddEditor(ch2);
                Zaltetra.Config.ListEditor aa3 = new Zaltetra.Config.ListEditor();
                aa3.AddItem(0x10b4, 0L);
                // Caption 0x10b4 for 0, then captions 40001..40031 give values 1..31.
                uint num3 = 0x9c41;
                uint num4 = 0x1f;
                do
                {
                    aa3.AddItem((int)num3, (num3 - 40000));
                    num3 = (uint)(num3 + 1);
                    num4 = (uint)(num4 - 1);
                }
                while (num4 > 0);
                Int32 i = base.AddEditor(aa3);
                Zaltetra.Config.ListEditor aa4 = new Zaltetra.Config.ListEditor();
                aa4.AddItem(0x10b4, 0L);
                // Captions 0x668..0x673 (1640..1651) give values 1..12, after 0x10b4 for 0.
                uint num5 = 0x668;
                uint num6 = 12;
                do
                {
                    aa4.AddItem((int)num5, (num5 - 1639));
                    num5 = (uint)(num5 + 1);
                    num6 = (uint)(num6 - 1);
                }
                while (num6 > 0);
                Int32 prof = base.AddEditor(aa4);
                Zaltetra.Config.ListEditor aa5 = new Zaltetra.Config.ListEditor();
                // This list starts with 0x10b4 mapped to 0x7d0 (2000) and 0x10b0 mapped to 0xffff.
                // Captions 42001..42067 then give values 2001..2067; these items are added after
                // AddEditor has returned the list's index.
                aa5.AddItem(0x10b4, 0x7d0L);
                aa5.AddItem(0x10b0, 0xffffL);
                Int32 base_movetime = base.AddEditor(aa5);
                uint num7 = 0xa411;
                uint num8 = 0x43;
                do
                {
                    aa5.AddItem((int)num7, (num7 - 40000));
                    num7 = (uint)(num7 + 1);
                    num8 = (uint)(num8 - 1);
                }
                while (num8 > 0);
                Zaltetra.Config.ConfigGroup group = new Zaltetra.Config.ConfigGroup(0x37a);
                group.AddValue(0x1773);
                group.AddValue(0x10b1);
                group.AddValue(0x10b2);
                group.AddValue(0x10b3);
                group.AddValue(0x372);
                // Builds 48 identical parameters (ID 0x15a), each with editors in this order:
                // check, the 1..31 list, the 1..12 list, the 2000-based list, and the 1..32 list.
                uint num9 = 0x30;
                do
                {
                    Zaltetra.Config.ConfigParametr parametr = new Zaltetra.Config.ConfigParametr(0x15a, Zaltetra.Config.ParameterAccessType.ReadWrite, 0);
                    parametr.OnRead += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(CExdayFixedParameter.ReadValueSPODES);
                    parametr.OnWrite += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(CExdayFixedParameter.WriteValueSPODES);
                    parametr.OnBeforeExecute += new Zaltetra.Config.ConfigParametr.ExecuteValueHandler(CExdayFixedParameter.BeforeWrite);
                    parametr.AddEditor(IdCheck);
                    parametr.AddEditor(i);
                    parametr.AddEditor(prof);
                    parametr.AddEditor(base_movetime);
                    parametr.AddEditor(chb);
                    group.AddParametr(parametr);
                    num9 = (uint)(num9 - 1);
                }
                while (num9 > 0);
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

    partial class StatePke
    {
        /// <summary>
        /// minut holds whole hours and has no upper bound; minutes and seconds are zero-padded.
        /// Example: 3725 gives "1:02:05", and 90000 gives "25:00:00".
        /// </summary>
        static string SecToDT(ulong sec)
        {
            ulong minut = sec / 3600;
            return string.Format("{0}:{1:D2}:{2:D2}", minut, ((sec - (minut * 3600)) / 60), (sec - ((sec / 60) * 60)));
        }
    }//StatePke
}
