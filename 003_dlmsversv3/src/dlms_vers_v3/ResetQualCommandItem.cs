using System.Runtime.InteropServices;
using Zaltetra;
using Zaltetra.Command;
using Zaltetra.Config;

namespace dlms_vers_v3
{
    /// <summary>
    /// The command "reset the voltage quality statistics": resets (profile reset, method 1) the
    /// yearly table of voltage interruptions and their times, 0.0.99.98.28.255, that the break
    /// count and break time journals read (the quality journals themselves are cleared by
    /// CClearLogsCommandItem).
    /// </summary>
    class ResetQualCommandItem : CommandItem
    {
        public static CommandItem CreateItem(int id, int captionID, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            CommandItem item = new CommandItem(id, captionID, visible);
            item.AddValue(new ResetQualCommandValue(captionID, item.AddEditor(new IntegerEditor(0, 0))));
            return item;
        }
    }

    internal class ResetQualCommandValue : CommandValue
    {
        public ResetQualCommandValue(int CaptionID, int EditorID) : base(CaptionID, EditorID)
        {
        }

        public override unsafe int Execute(SESSION Session, COMMAND_VALUE* pValue)
        {
            return DlmsCommand.Run(Session, delegate { DlmsCommand.Action(Session, "0.0.99.98.28.255", 7, 1); });
        }
    }
}
