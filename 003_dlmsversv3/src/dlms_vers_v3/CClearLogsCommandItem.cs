/*
 * Builds the clear-logs command. One FlagsEditor lists 16 captioned flags, each with value 1, and
 * becomes the only value of a new CommandItem through CClearLogsCommandValue with id 20153.
 */
using Zaltetra.Command;
using System.Runtime.InteropServices;
using Zaltetra.Config;

namespace dlms_vers_v3
{
    class CClearLogsCommandItem : CommandItem
    {
        public static CommandItem CreateItem(int id, int captionID, [MarshalAs(UnmanagedType.U1)]  bool visible)
        {
            // Every flag carries the same value 1; the flags differ only in their caption ids.
            FlagsEditor z = new FlagsEditor();
            z.AddItem(10000, 1);
            z.AddItem(10001, 1);
            z.AddItem(10002, 1);
            z.AddItem(10004, 1);
            z.AddItem(10005, 1);
            z.AddItem(10006, 1);
            z.AddItem(10008, 1);
            z.AddItem(10009, 1);
            z.AddItem(10010, 1);
            z.AddItem(20000, 1);
            z.AddItem(20001, 1);
            z.AddItem(20002, 1);
            z.AddItem(20059, 1);
            z.AddItem(20187, 1);
            z.AddItem(20189, 1);
            z.AddItem(20191, 1);
            CommandItem item = new CommandItem(id, captionID, visible);
            // AddEditor on the command item returns the editor id that CClearLogsCommandValue
            // receives.
            CClearLogsCommandValue c = new CClearLogsCommandValue(20153, item.AddEditor(z));
            item.AddValue(c);
            return item;
        }
    }
}
