using Zaltetra;
using Zaltetra.Config;

namespace dlms_vers_v3
{
    partial class CLcdGenItem_V10 : CLcdGenItem
    {
        /// <summary>
        /// Backlight switch, a two-choice list bound to 0.0.96.4.1.255.
        /// </summary>
        private void AddLigthGroup()
        {
            ae ae = new ae();
            ae.AddItem(0x5e86, (long)0);
            ae.AddItem(0x5e87, (long)1);
            int editor_id = base.AddEditor(ae);
            ConfigGroup group = new ConfigGroup(0x5e85);
            group.AddValue(0x1772);
            ConfigParametr parametr = new ConfigParametr(0x5e85, ParameterAccessType.ReadWrite, 0, "0.0.96.4.1.255");
            parametr.OnRead += new ConfigParametr.ExecuteValueHandler(this.ReadValueLigth);
            parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WriteValueLigth);
            parametr.AddEditor(editor_id);
            group.AddParametr(parametr);
            base.AddGroup(group);
        }
    }
}
