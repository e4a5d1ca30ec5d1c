/*
 * Builds limit-related configuration groups for a meter item, binding each parameter to an OBIS
 * code, an editor and read/write handlers. Editors are registered on the item with AddEditor, and
 * parameters attach the returned index, so one editor can serve several parameters. The CLimUItem
 * constructor builds the limit, time and tan groups in that order. CLimUItem_spds2 adds builders
 * for frequency, fixed maximum power and a second layout of limit group 10641.
 */
using Zaltetra;
using Zaltetra.Config;
using Zaltetra.Server;

namespace dlms_vers_v3
{
    partial class CLimUItem : ConfigItem
    {
        public CLimUItem() : base() 
        {
        }

        public CLimUItem(int idItem, int captID, bool visible) 
        {
            try
            {
                Init(idItem, captID, visible);
                CreateLimGroup();
                CreateTimeGroup();
                CreateTanGroup();
            }
            catch
            {
                // If Init or any group builder throws, the partly built item is disposed before
                // the exception is rethrown, so the caller never receives it.
                base.Dispose(true);
                throw;
            }
        }


        #region создание конфигурации

        /// <summary>
        /// Builds group 10641 with parameters 10642 to 10645, one per mnem entry. The loop index
        /// picks access, editor and handlers, so mnem and the branches below must stay in step.
        /// </summary>
        public void CreateLimGroup()
        {
            ConfigParametr        cp;

            string[] mnem = { "0.0.17.0.0.255", "0.0.17.0.5.255", "0.0.17.0.1.255", "0.0.17.0.2.255" };

            ZFloatEditor fe = new ZFloatEditor(0, 1000, "F3");
            int fl = AddEditor(fe);
            IntegerEditor eia = new IntegerEditor(0, 255);

            int idia = AddEditor(eia);

            StringEditor je = new StringEditor(0, 20);

            int idje = AddEditor(je);

            ConfigGroup cg = new ConfigGroup(10641);
            AddGroup(cg);

            cg.AddValue(6002);


            for (int i = 0; i < 4; i++)
            {
                ParameterAccessType eat = ((i <= 1) ? ParameterAccessType.ReadWrite : ParameterAccessType.Read);
                cp = new ConfigParametr(i + 10642, eat, -1, mnem[i]);
                // Example: i = 0 gives writable 10642 on "0.0.17.0.0.255" with the 0 to 1000 float
                // editor and ReadLimP/WriteLimP. i = 1 gives writable 10643 on "0.0.17.0.5.255"
                // with the 0 to 255 integer editor.
                if (i < 1)
                {
                    cp.AddEditor(fl);

                    cp.OnRead += ReadLimP;
                    cp.OnWrite += WriteLimP;
                }
                else if (i == 1)
                {
                    cp.AddEditor(idia);
                    cp.OnRead += LimPParam.ReadNormalValue;
                    cp.OnWrite += LimPParam.WriteNormalValue;
                }
                else
                {
                    // i = 2 and i = 3 are read-only and read as strings, with no OnWrite handler,
                    // and they use the 0 to 20 character string editor.
                    cp.OnRead += LimPParam.ReadNormalValueString;
                    cp.AddEditor(idje);
                }


                cg.AddParametr(cp);

            }
        }


        /// <summary>
        /// Builds group 10646 with six writable threshold parameters, IDs 10720 to 10725, all
        /// sharing one integer editor limited to 0 to 1,000,000.
        /// </summary>
        public void CreateTimeGroup()
        {
            string[] mnem = { "0.0.17.0.0.255", "0.0.17.0.1.255", "0.0.17.0.2.255", "0.0.17.0.3.255", "0.0.17.0.4.255", "0.0.17.0.5.255" };


            ConfigParametr cp;
            IntegerEditor ee = new IntegerEditor(0, 1000000);
            int ei = AddEditor(ee);

            ConfigGroup cg = new ConfigGroup(10646);
            AddGroup(cg);

            cg.AddValue(10647);
            cg.AddValue(10648);

            for (int i = 0; i < 6; i++)
            {
                cp = new ConfigParametr(i + 10720, ParameterAccessType.ReadWrite, -1, mnem[i]);

                cp.OnRead += LimPParam.ReadThresholdValue;
                cp.OnWrite += LimPParam.WriteThresholdValue;

                // Each parameter attaches the editor index twice, and the group declares two
                // values, 10647 and 10648.
                cp.AddEditor(ei);
                cp.AddEditor(ei);

                cg.AddParametr(cp);
            }
        }

        /// <summary>
        /// Builds group 23117 with a single writable parameter of the same ID, edited as a float
        /// from 0 to 10000 with one decimal.
        /// </summary>
        public void CreateTanGroup()
        {

            ConfigParametr cp;
            ZFloatEditor fe = new ZFloatEditor(0, 10000, "F1");
            int fl = AddEditor(fe);

            ConfigGroup cg = new ConfigGroup(23117);
            AddGroup(cg);

            cg.AddValue(6002);

            cp = new ConfigParametr(23117, ParameterAccessType.ReadWrite, -1, "1.0.131.35.0.255");
            cp.OnRead += ReadValueTan;
            cp.OnWrite += WriteValueTan;

            cp.AddEditor(fl);

            cg.AddParametr(cp);
        }
        #endregion
    }


    partial class CLimUItem_spds2 : CLimUItem
    {

        /// <summary>
        /// Builds group 22590 with writable parameter 22591, a float from 0 to 2.5 with one
        /// decimal, served by the shared IC3Parametr handlers. Unlike the other builders here, it
        /// passes 1 rather than -1 as the third constructor argument.
        /// </summary>
        public void CreateFrequGroup()
        {
            ConfigParametr cp;

            ZFloatEditor fe = new ZFloatEditor(0, 2.5, "F1");
            int fl = AddEditor(fe);

            ConfigGroup cg = new ConfigGroup(22590);
            cg.AddValue(6002);
            AddGroup(cg);

            cp = new ConfigParametr(22591, ParameterAccessType.ReadWrite, 1, "1.0.145.35.0.255");

            cp.OnRead += IC3Parametr.ReadValue;
            cp.OnWrite += IC3Parametr.WriteValue;

            cp.AddEditor(fl);

            cg.AddParametr(cp);
        }

        /// <summary>
        /// Builds group 24193 with writable parameters 22802 and 22803, whose OBIS codes differ
        /// only in the fifth field. Both use FictReadValue/FictWriteValue and one 0 to 500000 float
        /// editor.
        /// </summary>
        public void CreateFixMaxPowep()
        {
            ConfigParametr cp, cp2;
            ZFloatEditor fe = new ZFloatEditor(0, 500000, "F3");
            int fl = AddEditor(fe);

            ConfigGroup cg = new ConfigGroup(24193);
            AddGroup(cg);

            cg.AddValue(6002);

            cp2 = new ConfigParametr(22802, ParameterAccessType.ReadWrite, -1, "1.0.15.35.128.255");
            cp2.OnRead += FictReadValue;
            cp2.OnWrite += FictWriteValue;

            cp2.AddEditor(fl);

            cg.AddParametr(cp2);

            cp = new ConfigParametr(22803, ParameterAccessType.ReadWrite, -1, "1.0.15.35.130.255");
            cp.OnRead += FictReadValue;
            cp.OnWrite += FictWriteValue;

            cp.AddEditor(fl);

            cg.AddParametr(cp);


        }

        /// <summary>
        /// Second layout of group 10641. It keeps 10642 and 10643 as CreateLimGroup builds them,
        /// moves "0.0.17.0.1.255" and "0.0.17.0.2.255" to read-only 23952 and 23953, and adds 5921,
        /// 23950 and 23951.
        /// </summary>
        public void CreateLimGroup2()
        {
            ConfigGroup cg;
            ConfigParametr cp, cp2, cp3, cp4, cp5, cp6, cp7;

            ZFloatEditor fe = new ZFloatEditor(0, 1000, "F3");
            int fl = AddEditor(fe);
            IntegerEditor eia = new IntegerEditor(0, 255);

            int idia = AddEditor(eia);

            StringEditor je = new StringEditor(0, 20);

            AddEditor(je);

            ZFloatEditor f2e = new ZFloatEditor(0, 500000, "F3");
            int freqEdt = AddEditor(f2e);
            // 4294967295 is the largest 32-bit unsigned value. This one-decimal editor serves
            // 5921, 23952 and 23953.
            ZFloatEditor fe3 = new ZFloatEditor(0, 4294967295, "F1");
            int fle = AddEditor(fe3);

            cg = new ConfigGroup(10641);
            AddGroup(cg);

            cg.AddValue(6002);

            cp = new ConfigParametr(10642, ParameterAccessType.ReadWrite, -1, "0.0.17.0.0.255");
            cp.AddEditor(fl);

            cp.OnRead += CLimUItem.ReadLimP;
            cp.OnWrite += CLimUItem.WriteLimP;

            cg.AddParametr(cp);

            cp4 = new ConfigParametr(5921, ParameterAccessType.ReadWrite, -1, "0.0.17.0.4.255");
            cp4.AddEditor(fle);
            cp4.OnRead += UnbalansReadValue;
            cp4.OnWrite += UnbalansWriteValue;

            cg.AddParametr(cp4);

            cp3 = new ConfigParametr(10643, ParameterAccessType.ReadWrite, -1, "0.0.17.0.5.255");

            cp3.AddEditor(idia);
            cp3.OnRead += LimPParam.ReadNormalValue;
            cp3.OnWrite += LimPParam.WriteNormalValue;

            cg.AddParametr(cp3);
            // 23950 and 23951 share ReadValueUI/WriteValueUI and the 0 to 255 integer editor, and
            // they differ only in their OBIS codes.
            cp2 = new ConfigParametr(23950, ParameterAccessType.ReadWrite, -1, "1.0.11.134.0.255");
            cp2.AddEditor(idia);
            cp2.OnRead += ReadValueUI;
            cp2.OnWrite += WriteValueUI;
            cg.AddParametr(cp2);

            cp = new ConfigParametr(23951, ParameterAccessType.ReadWrite, -1, "1.0.12.134.0.255");
            cp.AddEditor(idia);
            cp.OnRead += ReadValueUI;
            cp.OnWrite += WriteValueUI;
            cg.AddParametr(cp);

            cp5 = new ConfigParametr(23952, ParameterAccessType.Read, -1, "0.0.17.0.1.255");
            cp5.OnRead += ReaValueUILim;
            cp5.AddEditor(fle);
            cg.AddParametr(cp5);
            cp6 = new ConfigParametr(23953, ParameterAccessType.Read, -1, "0.0.17.0.2.255");
            cp6.OnRead += ReaValueUILim;
            cp6.AddEditor(fle);
            cg.AddParametr(cp6);
        }
    }
}
