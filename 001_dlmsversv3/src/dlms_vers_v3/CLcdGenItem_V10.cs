/*
 * Extends the general display page with a backlight group, added after the three groups of
 * CLcdGenItem. Its value is attribute 2 of the class 1 data object 0.0.96.4.1.255.
 */
using Zaltetra;
using Zaltetra.Config;

namespace dlms_vers_v3
{
    partial class CLcdGenItem_V10 : CLcdGenItem
    {
        /// <summary>
        /// The display page of the 1.9 meters: that of CLcdGenItem and the backlight.
        /// </summary>
        public CLcdGenItem_V10(int idItem, int captId, bool visible) : base(idItem, captId, visible)
        {
            AddLigthGroup();
        }

        private unsafe void ReadValueLigth(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Read as an integer; the list editor offers 0 (caption 0x5E86) and 1 (caption
            // 0x5E87).
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 1, 2).IntValue);
        }

        private unsafe void WriteValueLigth(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // WriteSameType takes only the number, unlike the Boolean and Enum writes elsewhere,
            // which name their DLMS type.
            CfgValue.WriteSameType(Session, sender.ObisCode, 1, 2, CfgValue.GetLong(configRequest.GetValue(0)));
        }

        private unsafe void AddLigthGroup()
        {
            ListEditor ae = new ListEditor();
            ae.AddItem(0x5e86, (long)0);
            ae.AddItem(0x5e87, (long)1);
            int editor_id = base.AddEditor(ae);
            ConfigGroup group = new ConfigGroup(0x5e85);
            group.AddValue(0x1772);
            // Third argument 0 and a fixed OBIS; the handlers use sender.ObisCode, so this OBIS is
            // the one read and written.
            ConfigParametr parametr = new ConfigParametr(0x5e85, ParameterAccessType.ReadWrite, 0, "0.0.96.4.1.255");
            parametr.OnRead += new ConfigParametr.ExecuteValueHandler(this.ReadValueLigth);
            parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WriteValueLigth);
            parametr.AddEditor(editor_id);
            group.AddParametr(parametr);
            base.AddGroup(group);
        }
    }
}
