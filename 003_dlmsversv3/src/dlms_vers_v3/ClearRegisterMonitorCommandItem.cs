/*
 * Builds the clear-registers monitoring command: a CommandItem with one ClearRegisterMonitorValue
 * whose id is the caption id and whose editor accepts only 0.
 */
using Zaltetra.Command;
using Zaltetra.Config;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace dlms_vers_v3
{
    //команда "очистка регистров- мониторинг"
    class ClearRegisterMonitorCommandItem : CommandItem
    {
        public static CommandItem CreateItem(int id, int captionID)
        {
            // Visible by default.
            return CreateItem(id, captionID, true);
        }

        public static CommandItem CreateItem(int id, int captionID, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            //информация - сообщение
            CommandItem res = new CommandItem(id, captionID, visible); 
            // IntegerEditor(0, 0) admits 0 as its only value; its id comes from AddEditor on the
            // command item.
            ClearRegisterMonitorValue RegisterMonitorValue = new ClearRegisterMonitorValue(captionID,
               res.AddEditor(new Zaltetra.Config.IntegerEditor(0, 0)));
            res.AddValue(RegisterMonitorValue);
            return res;
        }
    }
}
