namespace dlms_vers_v3
{
    using dlms_vers;
    using dlms_vers.Prot;
    using dlms_vers_v1;
    using Zaltetra.Config;

    internal partial class CTestTarifItem : ConfigItem
    {
        /// <summary>
        /// Nonzero selects the passive (writable) tables; zero selects the active tables, which are
        /// read-only here.
        /// </summary>
        private int tarificationNumb;

        public CTestTarifItem(int ID, int tarificationNumb)
        {
            // If any group setup throws, the partly built item is disposed before the exception
            // goes on.
            try
            {
                base.Init(ID, 0x393, true);
                this.tarificationNumb = tarificationNumb;
                this.AddGrfGroup();
                this.AddSesSheduleGroup();
                this.AddWeekSheduleGroup();
            }
            catch
            {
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
            aa editor = new aa();
            // Nine choices, captions 700 to 708, stored as values 0 to 8.
            for (int i = 0; i < 9; i++)
            {
                editor.AddItem(i + 700, i);
            }
            return base.AddEditor(editor);
        }

        private int CreateEditorNameDaylySwitch()
        {
            // Class r is used with the range 0 to 120 here; AddGrfGroup builds the same editor
            // inline instead of calling this method.
            return base.AddEditor(new r(0L, 120L));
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
            return base.AddEditor(new v(0L, 20L));
        }

        private int CreateEditorGrf()
        {
            aa editor = new aa();
            editor.AddItem(700, 0L);
            // Captions 310 to 341 map to values 1 to 32, one per daily table; caption 700 maps to
            // value 0.
            for (int i = 310; i < 342; i++)
            {
                editor.AddItem(i, i - 309);
            }
            return base.AddEditor(editor);
        }

        private void AddGrfGroup()
        {
            int timeEditor = this.CreateEditorTimeDaylySwitch();
            int tarifEditor = this.CreateEditorTarifDaylySwitch();
            int nameEditor = base.AddEditor(new r(0L, 120L));
            ConfigGroup group = new ConfigGroup(0x373);
            base.AddGroup(group);
            group.AddValue(0x394);
            // Sixteen pairs of column captions: each pair is i minus 0x15 (0x320 to 0x32F)
            // followed by i (0x335 to 0x344).
            for (int i = 0x335; i < 0x345; i++)
            {
                group.AddValue(i - 0x15);
                group.AddValue(i);
            }
            // 32 daily switch tables, matching the 32 values offered by the week editor's table
            // selector.
            for (uint j = 0x20; j > 0; j--)
            {
                ParameterAccessType accessType;
                if (this.tarificationNumb != 0)
                {
                    accessType = ParameterAccessType.totalread;
                }
                else
                {
                    accessType = ParameterAccessType.@internal;
                }
                // Every parameter is created with the same first argument and a third argument of
                // 0; the season and week groups pass 1.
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
                // The editor order (name, then 16 time/tariff pairs) has to line up with the
                // column captions added above.
                parametr.AddEditor(nameEditor);
                for (uint k = 0x10; k > 0; k--)
                {
                    parametr.AddEditor(timeEditor);
                    parametr.AddEditor(tarifEditor);
                }
                group.AddParametr(parametr);
            }
        }

        private void AddSesSheduleGroup()
        {
            int checkEditor = base.AddEditor(new CheckEditor());
            int dateEditor = base.AddEditor(new DateTimeEditor("dd.MM"));
            int nameEditor = base.AddEditor(new v(0L, 20L));
            ConfigGroup group = new ConfigGroup(0x374);
            base.AddGroup(group);
            group.AddValue(0x1773);
            group.AddValue(600);
            group.AddValue(0x397);
            // Twelve season rows, which matches the twelve entries the season readers walk
            // through.
            for (uint i = 12; i > 0; i--)
            {
                ParameterAccessType accessType;
                if (this.tarificationNumb != 0)
                {
                    accessType = ParameterAccessType.totalread;
                }
                else
                {
                    accessType = ParameterAccessType.@internal;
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
                // Editor order is flag, start date, name, and it must follow the three column
                // captions added above.
                parametr.AddEditor(checkEditor);
                parametr.AddEditor(dateEditor);
                parametr.AddEditor(nameEditor);
                group.AddParametr(parametr);
            }
        }

        private void AddWeekSheduleGroup()
        {
            int checkEditor = base.AddEditor(new CheckEditor());
            int nameEditor = base.AddEditor(new v(0L, 20L));
            int grfEditor = this.CreateEditorGrf();
            ConfigGroup group = new ConfigGroup(0x396);
            base.AddGroup(group);
            group.AddValue(0x1773);
            group.AddValue(0x397);
            // Seven day columns, captions 0x259 to 0x25F.
            for (int i = 0; i < 7; i++)
            {
                group.AddValue(i + 0x259);
            }
            for (uint j = 12; j > 0; j--)
            {
                ParameterAccessType accessType;
                if (this.tarificationNumb != 0)
                {
                    accessType = ParameterAccessType.totalread;
                }
                else
                {
                    accessType = ParameterAccessType.@internal;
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
                // One daily table selector for each of the seven days.
                for (uint k = 7; k > 0; k--)
                {
                    parametr.AddEditor(grfEditor);
                }
                group.AddParametr(parametr);
            }
        }

        private static unsafe void ReadPasiveSesValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // The whole table is read once, when ParameterID is zero or less, and fills all twelve
            // rows; calls for other ParameterID values do nothing.
            if (configRequest.ParameterID <= 0)
            {
                // Attribute 7 of the activity calendar object is the passive season profile.
                DLMSClasses* classPtr = dlms_vers.Prot.dll.dlms_GetData(Session, "0.0.13.0.0.255", 20, 7);
                int idx = 0;
                do
                {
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
                // Attribute 3 is the active season profile.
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
                // Attribute 4 is the active week profile.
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
                // Attribute 8 is the passive week profile.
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
    }
}
