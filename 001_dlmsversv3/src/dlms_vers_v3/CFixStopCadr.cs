/*
 * Builds a configuration item with two groups, each holding one read-write DLMS parameter
 * addressed by an OBIS string and wired to read and write handlers defined elsewhere in the
 * partial class. The first group's parameter uses a two-entry enumeration. The second group's
 * parameter gets five editors: four enumerations followed by an HH:mm time editor. Every editor is
 * registered on the item through AddEditor before it is attached to a parameter, and each
 * parameter joins its group only after its handlers and editors are in place.
 */
using Zaltetra.Config;
using Phanteon;
using Zaltetra.State;
using Zaltetra.XmlReader;
using Zaltetra.UserOptions;
using Zaltetra.MultiVers;
using Zaltetra.Command;
using Zaltetra.Base;
using Zaltetra.Protocol;
using Zaltetra.State.Archive;

namespace dlms_vers_v3
{
  internal partial class CFixStopCadr : ConfigItem
  {
    public CFixStopCadr(int idItem, int captionId, bool visible)
    {
      Init(idItem, captionId, visible);

      var paramRemoteControl = new ConfigParametr(Items.B20449, ParameterAccessType.ReadWrite, -1, "0.0.10.0.128.255");
      paramRemoteControl.OnRead += ReadValuOn;
      paramRemoteControl.OnWrite += WriteValueOff;

      var groupExtendedInf = new ConfigGroup(20449);
      AddGroup(groupExtendedInf);
      groupExtendedInf.AddValue(Items.B6002);

      var configEnums = new ConfigEnums();
      configEnums.AddItem(20450, 0);
      configEnums.AddItem(20451, 1);
      var enableDisable = AddEditor(configEnums);
      paramRemoteControl.AddEditor(enableDisable);
      groupExtendedInf.AddParametr(paramRemoteControl);


      var group = new ConfigGroup(Items.B20452);
      AddGroup(group);

      group.AddValue(Items.B20453);
      group.AddValue(Items.B20456);
      group.AddValue(Items.B20454);
      group.AddValue(Items.B20455);
      group.AddValue(Items.B20457);


      var configEnums1 = new ConfigEnums();
      configEnums1.AddItem(20468, 255);
      // Captions 40001..40031 map to values 1..31 by subtracting 40000 (40015 gives 15), alongside
      // the fixed values 255, 254 and 253.
      for (int i = 40001; i <= 40031; i++)
      {
        configEnums1.AddItem(i, i - 40000);
      }
      configEnums1.AddItem(20458, 254);
      configEnums1.AddItem(20459, 253);
      var editor1 = AddEditor(configEnums1);

      var configEnums4 = new ConfigEnums();
      configEnums4.AddItem(20467, 255);
      // Captions 20460..20466 map to 1..7 (20460 - 20459 = 1), with 255 set aside for caption
      // 20467.
      for (int i = 20460; i <= 20466; i++)
      {
        configEnums4.AddItem(i, i - 20459);
      }
      var editor4 = AddEditor(configEnums4);

      var configEnums6 = new ConfigEnums();
      configEnums6.AddItem(4276, 0);
      // Captions 1640..1651 map to 1..12 after subtracting 1639, while caption 4276 takes 0 and
      // 20469 takes 255.
      for (int i = 1640; i <= 1651; i++)
      {
        configEnums6.AddItem(i, i - 1639);
      }
      configEnums6.AddItem(20469, 255);
      var editor6 = AddEditor(configEnums6);

      var configEnums3 = new ConfigEnums();
      configEnums3.AddItem(4276, 2000);
      configEnums3.AddItem(4272, 65535);
      var editor3 = AddEditor(configEnums3);

      // Captions 42001..42098 map to 2001..2098 after subtracting 40000, next to 4276 at 2000 and
      // 4272 at 65535.
      for (int i = 42001; i <= 42098; i++)
      {
        configEnums3.AddItem(i, i - 40000);
      }

      var concreteEditor = new DateTimeEditor("HH:mm");
      var editor2 = AddEditor(concreteEditor);

      var remoteControlStopCadr = new ConfigParametr(Items.B20452, ParameterAccessType.ReadWrite, -1, "0.0.15.0.128.255");
      remoteControlStopCadr.OnRead += ReadValuCFixStopCadr;
      remoteControlStopCadr.OnBeforeExecute += BeforeWriteValueCFixStopCadr;
      remoteControlStopCadr.OnWrite += WriteValueCFixStopCadr;

      remoteControlStopCadr.AddEditor(editor1);
      remoteControlStopCadr.AddEditor(editor4);
      remoteControlStopCadr.AddEditor(editor6);
      remoteControlStopCadr.AddEditor(editor3);
      remoteControlStopCadr.AddEditor(editor2);

      group.AddParametr(remoteControlStopCadr);
    }
  }
}
