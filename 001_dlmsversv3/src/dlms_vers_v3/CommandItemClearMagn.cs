/*
 * Three factories each build a visible command item holding a single command value with a fixed
 * caption number, bound to an empty select editor created on that item. CreateItem returns a plain
 * CommandItem rather than an instance of the declaring class, so the command's behaviour lies in
 * the value class it adds.
 */
using ZALTETRA_Config = Zaltetra.Config;
using ZALTETRA_Command = Zaltetra.Command;

namespace dlms_vers_v3
{
    class CommandItemClearMagn : ZALTETRA_Command.CommandItem
    {
        public static ZALTETRA_Command.CommandItem CreateItem(int id, int captionID, bool visible)
        {
            ZALTETRA_Command.CommandItem ci;
            ClearMagnValue clear;
            ci = new ZALTETRA_Command.CommandItem(id, captionID, visible);
            // AddEditor returns the index the value uses to find its editor, so the editor is
            // added to ci before the value is built.
            clear = new ClearMagnValue(24143, ci.AddEditor(new ZALTETRA_Config.EditorSelectItems(0U, 0U)));
            ci.AddValue(clear);
            return ci;
        }
    }

    class CommandItemElPlFIx : ZALTETRA_Command.CommandItem
    {
        public static ZALTETRA_Command.CommandItem CreateItem(int id, int captionID, bool visible)
        {
            ZALTETRA_Command.CommandItem ci;
            ElPlFixValue fix;
            ci = new ZALTETRA_Command.CommandItem(id, captionID, visible);
            fix = new ElPlFixValue(24159, ci.AddEditor(new ZALTETRA_Config.EditorSelectItems(0U, 0U)));
            ci.AddValue(fix);
            return ci;
        }
    }

    class CommandItemLongElPlFIx : ZALTETRA_Command.CommandItem
    {
        public static ZALTETRA_Command.CommandItem CreateItem(int id, int captionID, bool visible)
        {
            ZALTETRA_Command.CommandItem ci;
            ElPlLongFixValue fix;
            ci = new ZALTETRA_Command.CommandItem(id, captionID, visible);
            fix = new ElPlLongFixValue(24150, ci.AddEditor(new ZALTETRA_Config.EditorSelectItems(0U, 0U)));
            ci.AddValue(fix);
            return ci;
        }
    }
}
