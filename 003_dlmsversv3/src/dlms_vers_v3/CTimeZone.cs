/*
 * Builds a one-parameter page that reads and writes the time zone of the meter's clock object. The
 * parameter carries the clock's OBIS code, which the handlers take from sender, and a lookup
 * editor of whole-hour offsets in minutes. The read copies attribute 3 into value 0, and the write
 * sends value 0 back as a DLMS long.
 */
using Zaltetra;
using System;
using System.Runtime.InteropServices;
using static Zaltetra.Tools;
using Zaltetra.Config;

namespace dlms_vers_v3
{
    partial class CTimeZone : ConfigItem
    {
        public unsafe CTimeZone(Int32 idItem, Int32 captionID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
        {
            bool bDispose = false;
            try
            {                
                this.Init(idItem, captionID, visible);
                ConfigParametr tmpParam;
                ConfigGroup tmpGroup = new ConfigGroup(23900);
                this.AddGroup(tmpGroup);
                tmpGroup.AddValue(6002);
                Int32 idLookupTable = CreateEditorTimeZone();
                tmpParam = new ConfigParametr(23929, ParameterAccessType.ReadWrite, -1, "0.0.1.0.0.255");
                tmpParam.OnRead += this.TimeZoneReadValue;
                tmpParam.OnWrite += this.TimeZoneWriteValue;
                tmpParam.AddEditor(idLookupTable);
                tmpGroup.AddParametr(tmpParam);
                bDispose = true;
            }
            finally
            {
                if (!bDispose)
                    this.Dispose(true);
            }
        }

        private int CreateEditorTimeZone()
        {
            Int32 offset;
            Int32 caption;
            ConfigEditorLookupTable editorLookupTable = new ConfigEditorLookupTable();
            caption = -12;
            // Offsets run from 720 down to -720 in steps of 60, giving 25 items; the caption id
            // rises as the offset falls, so 720 gets 23901 and -720 gets 23925.
            offset = 12 * 60;
            do {
                editorLookupTable.AddItem(caption + 23913, offset);
                ++caption;
                offset -= 60;
            } while (offset >= -720);

            return this.AddEditor(editorLookupTable);
        }

        /// <summary>
        /// The clock's time zone (attribute 3, minutes), stored as the editor's offset.
        /// </summary>
        private unsafe void TimeZoneReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // A meter value that is not one of the table's whole-hour offsets has no caption in
            // the editor.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 8, 3).IntValue);
        }

        private unsafe void TimeZoneWriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.Write(Session, sender.ObisCode, 8, 3, dlms_vers.DLMS_TYPE.Long, CfgValue.GetLong(configRequest.GetValue(0)));
        }
    }
}
