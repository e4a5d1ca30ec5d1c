/*
 * Builds a command item with a single value, caption 20153. That value is edited through a date
 * editor listing sixteen caption ids, each added with the value 1. The editor is registered on the
 * item before the value object is created, and the value is then attached to that same item.
 */
using Zaltetra.Command;
using Zaltetra.Config;

namespace dlms_vers_v3
{
  class CClearLogsCommandItem: CommandItem
  {
    public static CommandItem CreateItem(int id, int captionID, bool visible)
    {
      ConfigDate configEnums = new ConfigDate();
      configEnums.AddItem(10000, 1);
      configEnums.AddItem(10001, 1);
      configEnums.AddItem(10002, 1);
      configEnums.AddItem(10004, 1);
      configEnums.AddItem(10005, 1);
      configEnums.AddItem(10006, 1);
      configEnums.AddItem(10008, 1);
      configEnums.AddItem(10009, 1);
      configEnums.AddItem(10010, 1);
      configEnums.AddItem(20000, 1);
      configEnums.AddItem(20001, 1);
      configEnums.AddItem(20002, 1);
      configEnums.AddItem(20059, 1);
      configEnums.AddItem(20187, 1);
      configEnums.AddItem(20189, 1);
      configEnums.AddItem(20191, 1);

      CommandItem result = new CommandItem(id, captionID, visible);
      CClearLogsCommandValue val = new CClearLogsCommandValue(20153, result.AddEditor(configEnums));
      result.AddValue(val);
      return result;
    }

  }
}
