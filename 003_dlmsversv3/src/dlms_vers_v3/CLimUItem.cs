/*
 * Builds limit pages on class 71 limiters and class 3 registers. LimPParam holds handlers that
 * reach a limiter through the parameter's ObisCode: its normal threshold as a number or as text,
 * and its over and under times as two values of one parameter. CLimUItem registers editors and
 * three groups: power and voltage limits, time thresholds, and a tan limit. CLimUItem_spds2 builds
 * a wider set from the same handlers, adding frequency and fixed power limits. Each constructor
 * disposes the item if group creation throws.
 */
using Zaltetra;
using System.Runtime.InteropServices;
using Zaltetra.Config;

namespace dlms_vers_v3
{
    /// <summary>
    /// The handlers of a limiter (class 71) bound by the parameter's ObisCode: its normal
    /// threshold (attribute 4) as the meter holds it, and the least times over and under the
    /// threshold (attributes 6 and 7, seconds) as the two values of one parameter.
    /// </summary>
    partial class LimPParam
    {
        public LimPParam()
        { }

        public static unsafe void ReadNormalValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // The IntValue of attribute 4 as read, with no scaling.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 71, 4).IntValue);
        }

        public static unsafe void ReadNormalValueString(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Display(false) gives the threshold as text, for the read-only rows.
            CfgValue.SetText(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 71, 4).Display(false));
        }

        public static unsafe void WriteNormalValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Writes the editor's integer to attribute 4 through WriteSameType.
            CfgValue.WriteSameType(Session, sender.ObisCode, 71, 4, CfgValue.GetLong(configRequest.GetValue(0)));
        }

        public static unsafe void ReadThresholdValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Two separate reads of the same limiter; the value indexes match the two editors that
            // each time parameter receives.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 71, 6).IntValue);
            CfgValue.SetLong(configRequest.GetValue(1), CfgValue.Read(Session, sender.ObisCode, 71, 7).IntValue);
        }

        public static unsafe void WriteThresholdValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // i = 0 writes attribute 6 and i = 1 attribute 7 as double-long-unsigned. A null value
            // leaves its attribute untouched, so one time can be changed alone.
            for (int i = 0; i < 2; i++)
                if (configRequest.GetValue(i) != null)
                    CfgValue.Write(Session, sender.ObisCode, 71, (byte)(6 + i), dlms_vers.DLMS_TYPE.DoubleLongUnsigned, CfgValue.GetLong(configRequest.GetValue(i)));
        }
    }
   
    partial class CLimUItem : ConfigItem 
    {
        /// <summary>
        /// Does nothing; CLimUItem_spds2 chains to it implicitly and calls Init itself.
        /// </summary>
        public CLimUItem()
        {
        }
        public CLimUItem(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            // Becomes true only after all three groups are built; otherwise finally disposes the
            // item.
            bool error = false;
            try
            {
                Init(idItem, captID, visible);
                CreateLimGroup();
                CreateTimeGroup();
                CreateTanGroup();                              
                error = true;
            }
            finally
            {
                if (!error)
                    Dispose(true);
            }
        }
        /// <summary>
        /// Создать группу для пределов мощности, напряжения, тока U-. 
        /// </summary>
        public unsafe void CreateLimGroup()
        {
            // Editors are registered before the group, so their ids can be given to the
            // parameters.
            NumericEditor sMidCo = new NumericEditor(0, 1000, "F3");
            int sMidCoID = this.AddEditor(sMidCo);

            IntegerEditor sCo = new IntegerEditor(0, 255);
            int sCoID = this.AddEditor(sCo);

            IntegerEditor sMid = new IntegerEditor(0, 20);
            int sMidID = this.AddEditor(sMid);

            ConfigGroup grp = new ConfigGroup(10641);
            this.AddGroup(grp);
            grp.AddValue(6002);
            string[] d = new string[] { "0.0.17.0.0.255","0.0.17.0.5.255",
                "0.0.17.0.1.255","0.0.17.0.2.255"};

            // i runs from 0 to 3 for ids 10642 to 10645; the first two rows are writable and the
            // last two read-only. Row 0 is the power limit in kilowatts (0 to 1000, three
            // decimals) and row 1 the raw normal threshold (0 to 255). Rows 2 and 3 show the
            // threshold as text and have no write handler.
            for (int i = 0; i < 4; i++)
            {
                ConfigParametr edit;
                if (i <= 1)
                {
                    edit = new ConfigParametr(i + 10642, ParameterAccessType.Write, -1, d[i]);
                }
                else
                {
                    edit = new ConfigParametr(i + 10642, ParameterAccessType.Read, -1, d[i]);
                }
                //управление
                if (i < 1)
                {
                    edit.AddEditor(sMidCoID);
                    edit.OnRead += ReadLimP;
                    edit.OnWrite += WriteLimP;
                }
                else if (i == 1)
                {
                    edit.AddEditor(sCoID);
                    edit.OnRead += LimPParam.ReadNormalValue;
                    edit.OnWrite += LimPParam.WriteNormalValue;
                   
                }
                else
                {
                    edit.OnRead += LimPParam.ReadNormalValueString;
                    edit.AddEditor(sMidID);
                }
                grp.AddParametr(edit);
            }
        }
        /// <summary>
        /// Создать группу для установок порогов по времени 10646 10647
        /// </summary>
        public unsafe void CreateTimeGroup()
        {            
            // Six limiters, one time-threshold parameter for each.
            string[] d = new string[] {
                "0.0.17.0.0.255",
                "0.0.17.0.1.255",
                "0.0.17.0.2.255",
                "0.0.17.0.3.255",
                "0.0.17.0.4.255",
                "0.0.17.0.5.255"};
            IntegerEditor t = new IntegerEditor(0, 1000000);
            int tID = this.AddEditor(t);

            ConfigGroup grp = new ConfigGroup(10646);
            this.AddGroup(grp);
            grp.AddValue(10647);
            grp.AddValue(10648);
            // Ids 10720 to 10725. Each parameter takes tID twice, one editor per value, matching
            // the two values of ReadThresholdValue and the group values 10647 and 10648.
            for (int i = 0; i < 6; i++)
            {
                ConfigParametr edit = new ConfigParametr(i + 10720, ParameterAccessType.Write, -1, d[i]);
                edit.OnRead += LimPParam.ReadThresholdValue;
                edit.OnWrite += LimPParam.WriteThresholdValue;
                edit.AddEditor(tID);
                edit.AddEditor(tID);
                grp.AddParametr(edit);
            }
        }
        /// <summary>
        /// Создать группу для пределов tan. 
        /// </summary>
        public unsafe void CreateTanGroup()
        {
            // 0 to 10000 with one decimal, for a class 3 register handled through IC3Parametr.
            NumericEditor Tan = new NumericEditor(0, 10000, "F1");
            int TanID = this.AddEditor(Tan);

            ConfigGroup grp = new ConfigGroup(23117);
            this.AddGroup(grp);
            grp.AddValue(6002);
            ConfigParametr Zone = new ConfigParametr(23117, ParameterAccessType.Write, -1, "1.0.131.35.0.255");
            Zone.OnRead += ReadValueTan;
            Zone.OnWrite += WriteValueTan;
            Zone.AddEditor(TanID);
            grp.AddParametr(Zone);
        }
        
        /// <summary>
        /// The power limit: the limiter's normal threshold in watts shown in kilowatts.
        /// </summary>
        protected static unsafe void ReadLimP(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Watts divided by 1000: 15000 reads as 15.000.
            CfgValue.SetDouble(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 71, 4).DoubleValue / 1000);
        }

        protected static unsafe void WriteLimP(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // 12.3456 times 1000 is 12345.6, which rounds to 12346; Math.Round's default sends a
            // .5 midpoint to the even neighbour.
            CfgValue.WriteSameType(Session, sender.ObisCode, 71, 4, (long)System.Math.Round(CfgValue.GetDouble(configRequest.GetValue(0)) * 1000));
        }

        /// <summary>
        /// The limits held in registers (class 3), with their scaler.
        /// </summary>
        protected static unsafe void ReadValueTan(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            IC3Parametr.ReadValue(sender, Session, configRequest, pProcessCallBack);
        }

        protected static unsafe void WriteValueTan(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            IC3Parametr.WriteValue(sender, Session, configRequest, pProcessCallBack);
        }

        /// <summary>
        /// Unlike the handlers of the same name in СAccountingItem1_9, these always go to
        /// IC3Parametr, with no check on the ObisCode.
        /// </summary>
        protected static unsafe void FictReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            IC3Parametr.ReadValue(sender, Session, configRequest, pProcessCallBack);
        }

        protected static unsafe void FictWriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            IC3Parametr.WriteValue(sender, Session, configRequest, pProcessCallBack);
        }

        /// <summary>
        /// Class 3 register read and written with its scaler through IC3Parametr.
        /// </summary>
        protected static unsafe void ReadValueUI(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            IC3Parametr.ReadValue(sender, Session, configRequest, pProcessCallBack);
        }

        protected static unsafe void WriteValueUI(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            IC3Parametr.WriteValue(sender, Session, configRequest, pProcessCallBack);
        }

        /// <summary>
        /// The limiter's normal threshold as a number.
        /// </summary>
        protected static unsafe void ReaValueUILim(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // The threshold's DoubleValue as stored, with no division.
            CfgValue.SetDouble(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 71, 4).DoubleValue);
        }
    }
    partial class CLimUItem_spds2 : CLimUItem
    {
        /// <summary>
        /// The limits page of the SPODES 2 meters: power, voltage and current limits, the times
        /// over and under them, tan, frequency and the fixed power limits.
        /// </summary>
        public CLimUItem_spds2(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            // The implicit CLimUItem() call adds nothing, so all groups come from the calls below,
            // with CreateLimGroup2 in place of CreateLimGroup.
            bool error = false;
            try
            {
                Init(idItem, captID, visible);
                CreateLimGroup2();
                CreateTimeGroup();
                CreateTanGroup();
                CreateFrequGroup();
                CreateFixMaxPowep();
                error = true;
            }
            finally
            {
                if (!error)
                    Dispose(true);
            }
        }

        /// <summary>
        /// Visible defaults to true.
        /// </summary>
        public CLimUItem_spds2(int idItem, int captID) : this(idItem, captID, true)
        {
        }

        /// <summary>
        /// Создать группу набора порогов по частоте
        /// </summary>
        public unsafe void CreateFrequGroup()
        {
            // 0 to 2.5 with one decimal.
            Zaltetra.Config.NumericEditor Frequ = new Zaltetra.Config.NumericEditor(0, 2.5, "F1");
            int ZoneID = this.AddEditor(Frequ);

            ConfigGroup grp = new ConfigGroup(22590);
            grp.AddValue(6002);
            this.AddGroup(grp);
            ConfigParametr p = new ConfigParametr(22591, ParameterAccessType.Write, 1, "1.0.145.35.0.255");
            p.OnRead += IC3Parametr.ReadValue;
            p.OnWrite += IC3Parametr.WriteValue;
            p.AddEditor(ZoneID);
            grp.AddParametr(p);
        }
        /// <summary>
        /// Создать группу ограничений мощности.
        /// </summary>
        public unsafe void CreateFixMaxPowep()
        {
            // One editor, 0 to 500000 with three decimals, serves both fixed power parameters.
            NumericEditor CommonRes = new NumericEditor(0, 500000, "F3");
            int CommonResID = this.AddEditor(CommonRes);                        

            ConfigGroup grp = new ConfigGroup(24193);
            this.AddGroup(grp);
            grp.AddValue(6002);
            ConfigParametr p_FC_1 = new ConfigParametr(22802, ParameterAccessType.Write, -1, "1.0.15.35.128.255");
            // FictReadValue and FictWriteValue resolve to CLimUItem's versions, which pass
            // straight to IC3Parametr.
            p_FC_1.OnRead += FictReadValue;
            p_FC_1.OnWrite += FictWriteValue;
            p_FC_1.AddEditor(CommonResID);
            grp.AddParametr(p_FC_1);
            ConfigParametr p_FC_2 = new ConfigParametr(22803, ParameterAccessType.Write, -1, "1.0.15.35.130.255");           
            p_FC_2.OnRead += FictReadValue;
            p_FC_2.OnWrite += FictWriteValue;
            p_FC_2.AddEditor(CommonResID);
            grp.AddParametr(p_FC_2);
        }
        /// <summary>
        /// Создать группу для пределов мощности, напряжения, тока U- 10641 группа.
        /// </summary>
        public unsafe void CreateLimGroup2()
        {
            ConfigGroup grp;
            ConfigParametr edit_3, edit_4, edit_5, edit_6, edit_7, edit_8;

            // The same first three editors as in CreateLimGroup.
            NumericEditor sMidCo = new NumericEditor(0, 1000, "F3");
            int sMidCoID = this.AddEditor(sMidCo);
            IntegerEditor sCo = new IntegerEditor(0, 255);
            int sCoID = this.AddEditor(sCo);
            IntegerEditor sMid = new IntegerEditor(0, 20);
            int sMidID = this.AddEditor(sMid);
            grp = new ConfigGroup(10641);
            this.AddGroup(grp);
            grp.AddValue(6002);

            NumericEditor MidCo = new NumericEditor(0, 500000, "F3");
            int MidCoID = this.AddEditor(MidCo);
            // The upper bound 4294967295 is the largest 32-bit unsigned value, shown with one
            // decimal.
            NumericEditor Summ = new NumericEditor(0, 4294967295, "F1");
            int SummID = this.AddEditor(Summ);

            // edit_3 and edit_4 repeat CreateLimGroup's first two rows, with the same ids and
            // handlers.
            edit_3 = new ConfigParametr(10642, ParameterAccessType.Write, -1, "0.0.17.0.0.255");                        
            edit_3.AddEditor(sMidCoID);
            edit_3.OnRead += ReadLimP;
            edit_3.OnWrite += WriteLimP;           
            grp.AddParametr(edit_3);

            edit_4 = new ConfigParametr(10643, ParameterAccessType.Write, -1, "0.0.17.0.5.255");                       
            edit_4.AddEditor(sCoID);
            edit_4.OnRead += LimPParam.ReadNormalValue;
            edit_4.OnWrite += LimPParam.WriteNormalValue;
            grp.AddParametr(edit_4);

            // Two class 3 registers read and written with their scaler through IC3Parametr, each
            // with the 0 to 255 editor.
            edit_5 = new ConfigParametr(23950, ParameterAccessType.Write, -1, "1.0.11.134.0.255");          
            edit_5.AddEditor(sCoID);
            edit_5.OnRead += ReadValueUI;
            edit_5.OnWrite += WriteValueUI;
            grp.AddParametr(edit_5);

            edit_6 = new ConfigParametr(23951, ParameterAccessType.Write, -1, "1.0.12.134.0.255");         
            edit_6.AddEditor(sCoID);
            edit_6.OnRead += ReadValueUI;
            edit_6.OnWrite += WriteValueUI;
            grp.AddParametr(edit_6);

            // Read-only rows where ReaValueUILim shows the threshold as a number; CreateLimGroup
            // shows text for the same OBIS codes.
            edit_7 = new ConfigParametr(23952, ParameterAccessType.Read, -1, "0.0.17.0.1.255");                        
            edit_7.OnRead += ReaValueUILim;
            edit_7.AddEditor(SummID);
            grp.AddParametr(edit_7);

            edit_8 = new ConfigParametr(23953, ParameterAccessType.Read, -1, "0.0.17.0.2.255");           
            edit_8.OnRead += ReaValueUILim;
            edit_8.AddEditor(SummID);
            grp.AddParametr(edit_8);

        }
    }
}
