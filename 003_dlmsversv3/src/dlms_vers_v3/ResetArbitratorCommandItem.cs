/*
 * Builds a command item whose single value is a ResetArbitratorCommandValue carrying the caller's
 * relay number. The integer editor's range of 0 to 0 allows only the value 0. The overload without
 * visible makes the item visible.
 */
using System.Runtime.InteropServices;
using Zaltetra.Command;
using Zaltetra.Config;

namespace dlms_vers_v3
{
    class ResetArbitratorCommandItem : CommandItem
    {
        public static CommandItem CreateItem(int id, int captionID, int relayNumber)
        {
            return CreateItem(id, captionID, relayNumber, true);
        }

        public static CommandItem CreateItem(int id, int captionID, int relayNumber, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            IntegerEditor editorData = new IntegerEditor(0L, 0L);
            CommandItem commandItem = new CommandItem(id, captionID, visible);
            ResetArbitratorCommandValue commandValue = new ResetArbitratorCommandValue(23408, commandItem.AddEditor(editorData), relayNumber);
            commandItem.AddValue(commandValue);
            return commandItem;
        }
    }
}
