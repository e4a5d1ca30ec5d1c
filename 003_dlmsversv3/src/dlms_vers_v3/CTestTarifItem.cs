/*
 * Builds a configuration item with three editable tables from the DLMS activity calendar (class
 * 20, 0.0.13.0.0.255): day profiles, seasons and weeks. Each table row is wired to handlers that
 * read the table from the meter or write one entry back. The constructor stores tarificationNumb
 * before adding the groups, because every Add*Group method reads it to pick the handlers. Zero
 * gives read-write rows with only the active-calendar readers; any other value gives read-only
 * rows with the passive-calendar readers and the writers. Each group registers its editors once
 * and reuses their indexes on every row, one editor per column, in column order.
 */
using Zaltetra;

namespace dlms_vers_v3
{
    using dlms_vers;
    using static dlms_vers.Prot;
    using dlms_vers_v1;
    using Zaltetra.Config;

    internal partial class CTestTarifItem : ConfigItem
    {
        private int tarificationNumb;

        public CTestTarifItem(int ID, int tarificationNumb, int captionID = 0x393)
        {
            try
            {
                base.Init(ID, captionID, true);
                this.tarificationNumb = tarificationNumb;
                this.AddGrfGroup();
                this.AddSesSheduleGroup();
                this.AddWeekSheduleGroup();
            }
            catch
            {
                // If any group fails to build, the partly built item is disposed before the
                // exception is rethrown to the caller.
                base.Dispose(true);
                throw;
            }
        }

        private int CreateEditorTimeDaylySwitch()
        {
            return base.AddEditor(new DateTimeEditor("HH:mm"));
        }

        private int CreateEditorTarifDaylySwitch()
        {
            ListEditor editor = new ListEditor();
            // Nine entries: value i is shown with caption i + 700, so value 3 appears under
            // caption 703.
            for (int i = 0; i < 9; i++)
            {
                editor.AddItem(i + 700, i);
            }
            return base.AddEditor(editor);
        }

        private int CreateEditorNameDaylySwitch()
        {
            return base.AddEditor(new IntegerEditor(0L, 120L));
        }

        private int CreateEditorStartSeson()
        {
            return base.AddEditor(new DateTimeEditor("dd.MM"));
        }

        private int CreateEditorUsePriznak()
        {
            return base.AddEditor(new CheckEditor());
        }

        private int CreateEditorWeekName()
        {
            return base.AddEditor(new IntegerEditor(0L, 20L));
        }

        private int CreateEditorGrf()
        {
            ListEditor editor = new ListEditor();
            editor.AddItem(700, 0L);
            // Value 0 takes caption 700, then captions 310 to 341 map to values 1 to 32 (310 gives
            // 1, 341 gives 32), one value per day-profile row built in AddGrfGroup.
            for (int i = 310; i < 342; i++)
            {
                editor.AddItem(i, i - 309);
            }
            return base.AddEditor(editor);
        }

        private unsafe void AddGrfGroup()
        {
            int timeEditor = this.CreateEditorTimeDaylySwitch();
            int tarifEditor = this.CreateEditorTarifDaylySwitch();
            int nameEditor = base.AddEditor(new IntegerEditor(0L, 120L));
            ConfigGroup group = new ConfigGroup(0x373);
            base.AddGroup(group);
            // The column layout must match the editors added to each row below, and this first
            // column pairs with nameEditor.
            group.AddValue(0x394);
            // Sixteen iterations (0x335 up to 0x344) each add two columns, caption i - 0x15 and
            // then i. With the first column that makes 33 columns.
            for (int i = 0x335; i < 0x345; i++)
            {
                group.AddValue(i - 0x15);
                group.AddValue(i);
            }
            // Counts down from 32 to 1, giving 32 day-profile rows; the counter itself is not used
            // inside the loop.
            for (uint j = 0x20; j > 0; j--)
            {
                ParameterAccessType accessType;
                if (this.tarificationNumb != 0)
                {
                    accessType = ParameterAccessType.Read;
                }
                else
                {
                    accessType = ParameterAccessType.ReadWrite;
                }
                ConfigParametr parametr = new ConfigParametr(100, accessType, 0);
                if (this.tarificationNumb == 0)
                {
                    parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CTestTarifItem.ReadActivGrfValue);
                }
                else
                {
                    parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CTestTarifItem.ReadPassiveGrfValue);
                    parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WriteGrfValue);
                }
                parametr.AddEditor(nameEditor);
                // Sixteen time and tariff editor pairs follow the name editor in the same order as
                // the column captions, giving 33 editors for 33 columns.
                for (uint k = 0x10; k > 0; k--)
                {
                    parametr.AddEditor(timeEditor);
                    parametr.AddEditor(tarifEditor);
                }
                group.AddParametr(parametr);
            }
        }

        private unsafe void AddSesSheduleGroup()
        {
            int checkEditor = base.AddEditor(new CheckEditor());
            int dateEditor = base.AddEditor(new DateTimeEditor("dd.MM"));
            int nameEditor = base.AddEditor(new IntegerEditor(0L, 20L));
            ConfigGroup group = new ConfigGroup(0x374);
            base.AddGroup(group);
            // Three columns, matching the check, date and name editors on each row and the column
            // indexes 0, 1 and 2 that ApplyReadSeson fills.
            group.AddValue(0x1773);
            group.AddValue(600);
            group.AddValue(0x397);
            // Twelve season rows, the same count that the season readers loop over.
            for (uint i = 12; i > 0; i--)
            {
                ParameterAccessType accessType;
                if (this.tarificationNumb != 0)
                {
                    accessType = ParameterAccessType.Read;
                }
                else
                {
                    accessType = ParameterAccessType.ReadWrite;
                }
                ConfigParametr parametr = new ConfigParametr(100, accessType, 1);
                if (this.tarificationNumb == 0)
                {
                    parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CTestTarifItem.ReadActiveSesValue);
                }
                else
                {
                    parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CTestTarifItem.ReadPasiveSesValue);
                    parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WriteSesValue);
                }
                parametr.AddEditor(checkEditor);
                parametr.AddEditor(dateEditor);
                parametr.AddEditor(nameEditor);
                group.AddParametr(parametr);
            }
        }

        private unsafe void AddWeekSheduleGroup()
        {
            int checkEditor = base.AddEditor(new CheckEditor());
            int nameEditor = base.AddEditor(new IntegerEditor(0L, 20L));
            int grfEditor = this.CreateEditorGrf();
            ConfigGroup group = new ConfigGroup(0x396);
            base.AddGroup(group);
            // Two columns for the in-use flag and the name, then seven more from the loop, nine in
            // total. This matches the nine editors on each row and the indexes that ApplyReadWeek
            // fills.
            group.AddValue(0x1773);
            group.AddValue(0x397);
            for (int i = 0; i < 7; i++)
            {
                group.AddValue(i + 0x259);
            }
            for (uint j = 12; j > 0; j--)
            {
                ParameterAccessType accessType;
                if (this.tarificationNumb != 0)
                {
                    accessType = ParameterAccessType.Read;
                }
                else
                {
                    accessType = ParameterAccessType.ReadWrite;
                }
                ConfigParametr parametr = new ConfigParametr(100, accessType, 1);
                if (this.tarificationNumb == 0)
                {
                    parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CTestTarifItem.ReadActiveWeekValue);
                }
                else
                {
                    parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CTestTarifItem.ReadPasiveWeekValue);
                    parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WriteWeekValue);
                }
                parametr.AddEditor(checkEditor);
                parametr.AddEditor(nameEditor);
                // All seven day columns share grfEditor, so each day picks a day-profile number
                // from 0 to 32.
                for (uint k = 7; k > 0; k--)
                {
                    parametr.AddEditor(grfEditor);
                }
                group.AddParametr(parametr);
            }
        }

        private static unsafe void ReadPasiveSesValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Only a request for row 0 or below does the work. One dlms_GetData call on attribute
            // 7, the passive season table, fills all 12 rows, and requests for later rows return
            // without touching the device.
            if (configRequest.ParameterID <= 0)
            {
                DLMSClasses* classPtr = dlms_vers.Prot.dll.dlms_GetData(Session, "0.0.13.0.0.255", 20, 7);
                int idx = 0;
                do
                {
                    // The true flag marks the data as the passive table; the active reader passes
                    // false.
                    SesonDlmsValue sesValueD = new SesonDlmsValue(classPtr, idx, true);
                    ApplyReadSeson(idx, sesValueD, configRequest, pProcessCallBack);
                    idx++;
                }
                while (idx < 12);
            }
        }

        private static unsafe void ReadActiveSesValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            if (configRequest.ParameterID <= 0)
            {
                // Same as ReadPasiveSesValue, but it reads attribute 3, the active season table,
                // and passes false as the flag.
                DLMSClasses* classPtr = dlms_vers.Prot.dll.dlms_GetData(Session, "0.0.13.0.0.255", 20, 3);
                int idx = 0;
                do
                {
                    SesonDlmsValue sesValueD = new SesonDlmsValue(classPtr, idx, false);
                    ApplyReadSeson(idx, sesValueD, configRequest, pProcessCallBack);
                    idx++;
                }
                while (idx < 12);
            }
        }

        private static unsafe void ReadActiveWeekValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            if (configRequest.ParameterID <= 0)
            {
                // Attribute 4 holds the active week table, and all 12 rows are filled from this
                // single read.
                DLMSClasses* classPtr = dlms_vers.Prot.dll.dlms_GetData(Session, "0.0.13.0.0.255", 20, 4);
                int idx = 0;
                do
                {
                    WeekSheduleValue wsVal = new WeekSheduleValue(classPtr, idx, false);
                    ApplyReadWeek(idx, wsVal, configRequest, pProcessCallBack);
                    idx++;
                }
                while (idx < 12);
            }
        }

        private static unsafe void ReadPasiveWeekValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            if (configRequest.ParameterID <= 0)
            {
                // Attribute 8, the passive week table, is read once for all 12 rows.
                DLMSClasses* classPtr = dlms_vers.Prot.dll.dlms_GetData(Session, "0.0.13.0.0.255", 20, 8);
                int idx = 0;
                do
                {
                    WeekSheduleValue wsVal = new WeekSheduleValue(classPtr, idx, true);
                    ApplyReadWeek(idx, wsVal, configRequest, pProcessCallBack);
                    idx++;
                }
                while (idx < 12);
            }
        }

        /// <summary>
        /// Season idx: in use, its start, the name of its week.
        /// </summary>
        private static unsafe void ApplyReadSeson(int idx, SesonDlmsValue seson, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Column 0 gets 1 for a present season and 0 for an empty one. For an empty season the
            // date and name columns are left as they were.
            CfgValue.SetLong(configRequest.GetValue(idx, 0), seson.IsNull ? 0 : 1);
            if (seson.IsNull)
                return;
            // The year 2000 only carries the day and month, since the editor shows dd.MM. Being a
            // leap year it lets 29 February build, while a month or day outside the calendar range
            // makes the DateTime constructor throw.
            CfgValue.SetDate(configRequest.GetValue(idx, 1), new System.DateTime(2000, seson.Month, seson.Day));
            CfgValue.SetText(configRequest.GetValue(idx, 2), seson.WeekName.ToString());
        }

        /// <summary>
        /// Week idx: in use, its name, the day profiles of Monday to Sunday.
        /// </summary>
        private static unsafe void ApplyReadWeek(int idx, WeekSheduleValue week, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Column 0 is 1 when the week exists; otherwise it is 0 and the remaining eight
            // columns are left unset.
            CfgValue.SetLong(configRequest.GetValue(idx, 0), week.IsNull() ? 0 : 1);
            if (week.IsNull())
                return;
            CfgValue.SetText(configRequest.GetValue(idx, 1), week.WeekName.ToString());
            // Day i goes to column i + 2, so Monday lands in column 2 and Sunday in column 8, each
            // holding a day-profile number.
            for (int i = 0; i < 7; i++)
                CfgValue.SetLong(configRequest.GetValue(idx, i + 2), week.DailyShedules[i]);
        }

        /// <summary>
        /// Day profile p: its number, then 16 time and tariff pairs.
        /// </summary>
        private static unsafe void ReadGrfValue(SESSION Session, ConfigRequest configRequest, byte attr)
        {
            // Calendar.Read loads the whole table named by attr, and p, the row asked for, selects
            // one entry. A row past the end gets day number 0: with 5 entries, row 7 shows 0.
            dlms_vers.VARVALUE_CS[] days = Calendar.Read(Session, attr);
            int p = configRequest.ParameterID;
            CfgValue.SetLong(configRequest.GetValue(0), p < days.Length ? days[p].Items[0].IntValue : 0);
            // Switch pairs start at column 1, after the day number in column 0.
            Calendar.ShowSwitches(Calendar.Switches(days, p), configRequest, p, 1);
        }

        private static unsafe void ReadActivGrfValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Attribute 5 is the active day-profile table of the calendar object.
            ReadGrfValue(Session, configRequest, 5);
        }

        private static unsafe void ReadPassiveGrfValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Attribute 9 is the passive day-profile table, the same one WriteGrfValue writes.
            ReadGrfValue(Session, configRequest, 9);
        }

        /// <summary>
        /// Day profile p into the passive calendar, under its number (p + 1 when none is given).
        /// </summary>
        private unsafe void WriteGrfValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            int p = configRequest.ParameterID;
            VALUE* number = configRequest.GetValue(0);
            // If no number is given, the row position plus one is used, so row 0 is written as day
            // 1.
            int dayId = number == null ? p + 1 : (int)CfgValue.GetLong(number);
            // The pairs are taken from column 1 onward and checked by CGrfParameter.CheckSwitches
            // before WriteEntry is called with them.
            System.Collections.Generic.List<GRAF> switches = Calendar.TakeSwitches(configRequest, 1);
            CGrfParameter.CheckSwitches(switches, p);
            // Calendar.Day receives dayId rather than p, so the stored day number can differ from
            // the row position.
            Calendar.WriteEntry(Session, 9, p, m => Calendar.Day(dayId, switches, m));
        }

        /// <summary>
        /// Season p into the passive calendar (removed when not in use).
        /// </summary>
        private unsafe void WriteSesValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            int p = configRequest.ParameterID;
            // A cleared in-use flag passes a null builder for row p of attribute 7, and the date
            // and name columns are not read.
            if (CfgValue.GetLong(configRequest.GetValue(0)) == 0)
            {
                Calendar.WriteEntry(Session, 7, p, null);
                return;
            }
            System.DateTime start = CfgValue.GetDate(configRequest.GetValue(1));
            // The week name is sent as ASCII bytes, and Encoding.ASCII turns any character outside
            // ASCII into '?'.
            byte[] week = System.Text.Encoding.ASCII.GetBytes(CfgValue.GetText(configRequest.GetValue(2)));
            // Season is given p as well as the start date and week name, so the entry it builds is
            // tied to row p.
            Calendar.WriteEntry(Session, 7, p, m => Calendar.Season(p, start, week, m));
        }

        /// <summary>
        /// Week p into the passive calendar (removed when not in use).
        /// </summary>
        private unsafe void WriteWeekValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            int p = configRequest.ParameterID;
            // A cleared in-use flag passes a null builder for row p of attribute 8 and skips the
            // other columns.
            if (CfgValue.GetLong(configRequest.GetValue(0)) == 0)
            {
                Calendar.WriteEntry(Session, 8, p, null);
                return;
            }
            // Same ASCII conversion as for seasons, so non-ASCII characters become '?'.
            byte[] name = System.Text.Encoding.ASCII.GetBytes(CfgValue.GetText(configRequest.GetValue(1)));
            int[] days = new int[7];
            // Columns 2 to 8 hold the seven day-profile numbers chosen in grfEditor, copied Monday
            // first into days[0] to days[6].
            for (int i = 0; i < 7; i++)
                days[i] = (int)CfgValue.GetLong(configRequest.GetValue(i + 2));
            Calendar.WriteEntry(Session, 8, p, m => Calendar.Week(name, days, m));
        }
    }
}
