/*
 * Builds a command item that drives one relay directly. A two-choice list editor (values 1 and 2)
 * is registered on the item, and its ID goes with the relay number into a RelayDirectCommandValue
 * that becomes the item's value.
 */
namespace dlms_vers_v3
{
    using Zaltetra.Command;
    using Zaltetra.Config;
    using System.Runtime.InteropServices;

    internal class CommandItemRelayDirect : CommandItem
    {
        /// <summary>
        /// Shorthand for the full overload with visible set to true.
        /// </summary>
        public static CommandItem CreateItem(int id, int captionID, int realeyNumb)
        {
            return CreateItem(id, captionID, realeyNumb, true);
        }

        public static CommandItem CreateItem(int id, int captionID, int realeyNumb, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            var realeyCollection = new ListEditor();

            CommandItem item = new CommandItem(id, captionID, visible);

            realeyCollection.AddItem(23244, 1L);
            realeyCollection.AddItem(23245, 2L);

            var realeyControl = new RelayDirectCommandValue(captionID, item.AddEditor(realeyCollection), realeyNumb);
            item.AddValue(realeyControl);

            return item;
        }
    }

    
}
