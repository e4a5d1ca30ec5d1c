/*
 * Builds a command item holding one RelayLoadCommandValue. Its editor offers two choices, values 0
 * and 1, and is registered on the item first so its index can be handed to the value. The overload
 * without visible makes the item visible.
 */
using System.Runtime.InteropServices;
using Zaltetra.Command;
using Zaltetra.Config;

namespace dlms_vers_v3
{
    class CommandItemRelayLoadCommand : CommandItem
    {
        public static CommandItem CreateItem(int id, int captionID)
        {
            return CreateItem(id, captionID, true);
        }

        public static CommandItem CreateItem(int id, int captionID, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            var commandItem = new CommandItem(id, captionID, visible);
            var editorData = new ListEditor();
            editorData.AddItem(8106, 0);
            editorData.AddItem(8105, 1);
            var editorIndex = commandItem.AddEditor(editorData);
            var commandValue = new RelayLoadCommandValue(3134, editorIndex);
            commandItem.AddValue(commandValue);
            return commandItem;
        }
    }
}
