/*
 * Builds a page with one group of two text parameters on the activity calendar (attributes 2 and
 * 6), each parameter keeping its attribute number in Tag. Both parameters share static handlers:
 * one reads the attribute's bytes as ASCII text, the other writes the edited text back, so one
 * handler pair serves either name.
 */
using Zaltetra;
using Zaltetra.Config;

namespace dlms_vers_v3
{
    /// <summary>
    /// The tariff page beside the calendar's tables: the names of the active (attribute 2, read
    /// only) and passive (attribute 6) calendars of the activity calendar 0.0.13.0.0.255
    /// (class 20).
    /// </summary>
    internal class ConfigItemTarifOther : ConfigItem
    {
        const string CalendarObis = "0.0.13.0.0.255";

        public ConfigItemTarifOther(int idItem, int captionID, bool visible)
        {
            bool initSucceeded = false;
            try
            {
                Init(idItem, captionID, visible);
                // One text editor is registered once, and both name parameters share its index.
                int editor = AddEditor(new ConfigCustomEditorText(0, 32));
                ConfigGroup group = new ConfigGroup(captionID);
                group.AddValue(6002);
                AddGroup(group);
                AddName(group, captionID + 1, ParameterAccessType.Read, 2, editor);
                AddName(group, captionID + 2, ParameterAccessType.ReadWrite, 6, editor);
                initSucceeded = true;
            }
            finally
            {
                // The flag is still false here only when a step above threw; the partly built item
                // is then disposed before the exception leaves the constructor.
                if (!initSucceeded)
                    Dispose(true);
            }
        }

        unsafe void AddName(ConfigGroup group, int captionID, ParameterAccessType access, int attr, int editor)
        {
            ConfigParametr name = new ConfigParametr(captionID, access, -1, CalendarObis);
            // The handlers are static and take the attribute from Tag, so this line is where each
            // parameter's choice of attribute 2 or 6 is made.
            name.Tag = attr;
            name.OnRead += ReadName;
            name.OnWrite += WriteName;
            name.AddEditor(editor);
            group.AddParametr(name);
        }

        static unsafe void ReadName(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.SetText(configRequest.GetValue(0), System.Text.Encoding.ASCII.GetString(CfgValue.Read(Session, CalendarObis, 20, (byte)sender.Tag).Bytes));
        }

        static unsafe void WriteName(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            System.Collections.Generic.List<System.IntPtr> memory = new System.Collections.Generic.List<System.IntPtr>();
            CfgValue.Write(Session, CalendarObis, 20, (byte)sender.Tag, CfgValue.Text(CfgValue.GetText(configRequest.GetValue(0)), memory), memory);
        }
    }
}
