/*
 * Builds the general display settings page. The three-argument constructor adds the season-change
 * group, the window-time group and the tariff-display group, in that order, each binding
 * parameters to read and write handlers. The season switch is read and written at the clock
 * object. The window times and tariff flags are single elements of the arrays at
 * ConfigItemLcdGroups.TimesObis and TariffsObis, picked by configRequest.ParameterID. The tariff
 * flags are a bit mask on the meter and one byte per flag in the editor buffer, and ShowBufferWTR
 * and GetBufferWTR convert between the two.
 */
using System.Runtime.InteropServices;
using Zaltetra;
using Zaltetra.Config;

namespace dlms_vers_v3
{
    partial class CLcdGenItem : ConfigItem
    {
        
        /// <summary>
        /// Adds no groups; CLcdGenItem_V10 uses the three-argument constructor instead.
        /// </summary>
        public CLcdGenItem()
        {
        }

        public CLcdGenItem(int idItem, int captId, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            bool mblnSuccess = false;
            try
            {
                base.Init(idItem, captId, visible);
                this.AddCDWinGr();
                this.AddWTIGroup();
                this.AddWTRGroup();
                mblnSuccess = true;
            }
            finally
            {
                if (!mblnSuccess)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// The season change: whether the meter changes to summer and winter time (the clock's
        /// daylight saving switch, attribute 8), 0 no or 1 yes.
        /// </summary>
        protected unsafe void AddCDWinGr()
        {
            // Integer editor with two named entries: 0 under 0x1692 and 1 under 0x1693.
            IntegerEditor editor = new IntegerEditor();
            editor.AddItem(0x1692, 0L);
            editor.AddItem(0x1693, 1L);
            ConfigGroup group = new ConfigGroup(0x1690);
            group.AddValue(0x1772);
            ConfigParametr parametr = new ConfigParametr(0x1691, ParameterAccessType.ReadWrite, -1, "0.0.1.0.0.255");
            parametr.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueCDWin);
            parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueCDWin);
            parametr.AddEditor(base.AddEditor(editor));
            group.AddParametr(parametr);
            base.AddGroup(group);
        }

        internal static unsafe void ReadValueCDWin(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 8, 8).IntValue);
        }

        internal static unsafe void WriteValueCDWin(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // The value is written with DLMS type Boolean; the read side takes the same attribute
            // back as an integer.
            CfgValue.Write(Session, sender.ObisCode, 8, 8, dlms_vers.DLMS_TYPE.Boolean, CfgValue.GetLong(configRequest.GetValue(0)));
        }

        /// <summary>
        /// The time a window is shown in list n (the parameter; seconds, items of
        /// ConfigItemLcdGroups.TimesObis) and the tariffs list n shows (WTR flags of
        /// ConfigItemLcdGroups.TariffsObis).
        /// </summary>
        protected unsafe void ReadValueWTI(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // The element index is configRequest.ParameterID, so each parameter of the window-time
            // group reads its own element.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.ReadItem(Session, ConfigItemLcdGroups.TimesObis, configRequest.ParameterID));
        }

        protected unsafe void WriteValueWTI(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.WriteItem(Session, ConfigItemLcdGroups.TimesObis, configRequest.ParameterID, CfgValue.GetLong(configRequest.GetValue(0)));
        }

        protected unsafe void ReadValueWTR(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* value = configRequest.GetValue(0);
            // Nothing is read when the request has no value buffer to fill.
            if (value != null)
                ShowBufferWTR((int)CfgValue.ReadItem(Session, ConfigItemLcdGroups.TariffsObis, configRequest.ParameterID), value);
        }

        protected unsafe void WriteValueWTR(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.WriteItem(Session, ConfigItemLcdGroups.TariffsObis, configRequest.ParameterID, GetBufferWTR(configRequest.GetValue(0)));
        }

        protected unsafe void AddWTIGroup()
        {
            ConfigGroup group = new ConfigGroup(0x0000169b);
            group.AddValue(0x1772);
            // One 5..30 editor serves both window-time parameters; their empty OBIS is not used,
            // since the handlers address TimesObis.
            IntegerEditor ew = new IntegerEditor(5L, 30L);
            int editorID = base.AddEditor(ew);
            ConfigParametr parametr2 = new ConfigParametr(0x169C, ParameterAccessType.ReadWrite, 0, "");
            parametr2.OnRead += new ConfigParametr.ExecuteValueHandler(this.ReadValueWTI);
            parametr2.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WriteValueWTI);
            parametr2.AddEditor(editorID);
            group.AddParametr(parametr2);

            ConfigParametr parametr = new ConfigParametr(0x169D, ParameterAccessType.ReadWrite, 0, "");
            parametr.OnRead += new ConfigParametr.ExecuteValueHandler(this.ReadValueWTI);
            parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WriteValueWTI);
            parametr.AddEditor(editorID);
            group.AddParametr(parametr);
            base.AddGroup(group);
        }

        protected unsafe void AddWTRGroup()
        {
            ConfigGroup group = new ConfigGroup(0x16f8);
            // Ten flag entries, each with value 1: eight IDs from 0x16F9 to 0x1700, then 0x1703
            // and 0x1708, as many entries as the bytes ShowBufferWTR fills.
            group.AddValue(0x1774);
            ListEditor ad = new ListEditor();
            int index = 0;
            do
            {
                ad.AddItem((index + 0x16f9), 1L);
                index++;
            }
            while (index < 8);
            ad.AddItem(0x1703, 1L);
            ad.AddItem(0x1708, 1L);
            int editorID = base.AddEditor(ad);
            ConfigParametr parametr2 = new ConfigParametr(0x16A6, ParameterAccessType.ReadWrite, 0, "");
            parametr2.OnRead += new ConfigParametr.ExecuteValueHandler(this.ReadValueWTR);
            parametr2.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WriteValueWTR);
            parametr2.AddEditor(editorID);
            group.AddParametr(parametr2);

            ConfigParametr parametr = new ConfigParametr(0x16A7, ParameterAccessType.ReadWrite, 0, "");
            parametr.OnRead += new ConfigParametr.ExecuteValueHandler(this.ReadValueWTR);
            parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WriteValueWTR);
            parametr.AddEditor(editorID);
            group.AddParametr(parametr);
            base.AddGroup(group);
        }

        protected static unsafe void ShowBufferWTR(int val, VALUE* valueAuto)
        {
            // Spreads the mask into ten 0/1 bytes: bits 0 to 7 go to bytes 0 to 7, bit 13 to byte
            // 8 and bit 14 to byte 9, and bits 8 to 12 and above 14 are dropped. For example,
            // 0x6005 gives the bytes 1,0,1,0,0,0,0,0,1,1.
            byte* buffer = (byte*)valueAuto->VBuffer;
            buffer[0] = (byte) (val & 1);
            buffer[1] = (byte) ((val >> 1) & 1);
            buffer[2] = (byte) ((val >> 2) & 1);
            buffer[3] = (byte) ((val >> 3) & 1);
            buffer[4] = (byte) ((val >> 4) & 1);
            buffer[5] = (byte) ((val >> 5) & 1);
            buffer[6] = (byte) ((val >> 6) & 1);
            buffer[7] = (byte) ((val >> 7) & 1);
            buffer[8] = (byte) ((val >> 13) & 1);
            buffer[9] = (byte) ((val >> 14) & 1);
            valueAuto->HaveValue = 1;
        }

        protected static unsafe int GetBufferWTR(VALUE* valueAuto)
        {
            byte* buffer = (byte*)valueAuto->VBuffer;
            // Rebuilds bits 0 to 7 from bytes 7 down to 0 by doubling; each byte must be 0 or 1,
            // or it spills into higher bits.
            int num = ((((((buffer[7] * 2 + buffer[6]) * 2 + buffer[5]) * 2 + buffer[4]) * 2 + buffer[3]) * 2 + buffer[2]) * 2 + buffer[1]) * 2 + buffer[0];
            // Bytes 8 and 9 go back to bits 13 and 14 (0x2000 is 1 << 13): the example bytes give
            // 5 + 3 * 0x2000 = 0x6005, while bits 8 to 12 come back as 0.
            return (buffer[9] * 2 + buffer[8]) * 0x2000 + num;
        }
    }
}
