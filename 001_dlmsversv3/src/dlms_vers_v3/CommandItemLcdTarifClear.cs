/*
 * Factories for three commands, each a plain CommandItem holding one value whose editor is a
 * ConfigEditorDateFormat with limits 0 and 0. The editor is registered on the command first, and
 * the index that AddEditor returns is passed to the value's constructor. Ce208Spds1_9 adds these
 * commands under IDs 1115, 1117 and 1118.
 */
using Zaltetra.Config;
using Zaltetra.Command;

namespace dlms_vers_v3
{
    class CommandItemLcdTarifClear : CommandItem
    {
        public static CommandItem CreateItem(int id, int captionID, bool visible)
        {
            CommandItem  comm_LCD1 = new CommandItem(id, captionID, visible);
            LcdTarifClearCommandValue lcdClessVal;
            // The value caption is fixed at 24180 here, while the two clear commands below reuse
            // the command's own captionID for their value.
            lcdClessVal = new LcdTarifClearCommandValue(24180, comm_LCD1.AddEditor(new ConfigEditorDateFormat(0, 0)));
            comm_LCD1.AddValue(lcdClessVal);
            return comm_LCD1;
        }
    }

    class CommandItemMeterClearStart : CommandItem
    {
        public static CommandItem CreateItem(int id, int captionID, bool visible)
        {

            CommandItem comm_ClearStart = new CommandItem(id, captionID, visible);
            MeterClearStartCommandValue revCalCmdValue;
            revCalCmdValue = new MeterClearStartCommandValue(captionID, comm_ClearStart.AddEditor(new ConfigEditorDateFormat(0, 0)));
            comm_ClearStart.AddValue(revCalCmdValue);
            return comm_ClearStart;
        }
    }
    
    class CommandItemMeterClearClose : CommandItem
    {
        public static CommandItem CreateItem(int id, int captionID, bool visible)
        {

            CommandItem comm_ClearClose = new CommandItem(id, captionID, visible);
            MeterClearCloseCommandValue revCalCmdValue;
            revCalCmdValue = new MeterClearCloseCommandValue(captionID, comm_ClearClose.AddEditor(new ConfigEditorDateFormat(0, 0)));
            comm_ClearClose.AddValue(revCalCmdValue);
            return comm_ClearClose;
        }
    }
}
