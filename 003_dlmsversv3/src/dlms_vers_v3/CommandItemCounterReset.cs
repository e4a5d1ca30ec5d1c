/*
 * Builds a command item holding one CntResetCommandValue1_9 value. Its two-flag editor is
 * registered on the item first so that the value can receive the editor's index. The overload
 * without visible makes the item visible.
 */
using System.Runtime.InteropServices;
using Zaltetra.Command;
using Zaltetra.Config;

namespace dlms_vers_v3
{
    class CommandItemCounterReset : CommandItem
    {
        public static CommandItem CreateItem(int id, int captionID)
        {
            return CreateItem(id, captionID, true);
        }

        public static CommandItem CreateItem(int id, int captionID, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            CommandItem commandItem = new CommandItem(id, captionID, visible);
            FlagsEditor editorData = new FlagsEditor();
            editorData.AddItem(20043, 1);
            editorData.AddItem(20039, 1);
            CntResetCommandValue1_9 commandValue = new CntResetCommandValue1_9(20042, commandItem.AddEditor(editorData));
            commandItem.AddValue(commandValue);
            return commandItem;
        }
    }
}
