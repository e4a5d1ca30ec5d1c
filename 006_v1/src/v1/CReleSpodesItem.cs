/*
 * Builds the configuration item for one numbered output, whose number relNumb decides which
 * choices and groups appear. The constructor stores relNumb, calls Init, then runs InitRele and
 * AddEventGroup. Each of these registers editors with the base item first, keeps the returned
 * editor IDs, and binds those IDs to ConfigParametr objects, which are then collected into
 * ConfigGroups added to the base. Every parameter is wired to the read, write, get-to-read and
 * set-read-data handlers of one static handler class. Every group gets an availability check
 * before it runs when relNumb is 1 or 2.
 */
namespace v1
{
  using Zaltetra;
  using Zaltetra.Config;

  /// <summary>
  /// Keeps no state beyond relNumb; everything else lives in the editors and groups registered with
  /// the ConfigItem base.
  /// </summary>
  internal class CReleSpodesItem : ConfigItem
  {
    /// <summary>
    /// Output number chosen by the caller. Every builder reads it to pick editor items, the group
    /// variant, the availability check and the index passed to each parameter, so it must be set
    /// before any builder runs.
    /// </summary>
    private int relNumb;

    /// <summary>
    /// Construction either completes or disposes the partly built item. flag turns true only after
    /// the last step, so an exception from Init, InitRele or AddEventGroup makes the finally block
    /// call Dispose(true) before the exception leaves the constructor.
    /// </summary>
    public CReleSpodesItem(int ID, int relNumber, int captionID)
    {
      bool flag = false;
      try
      {
        // Assigned before the builders run because InitRele and AddEventGroup both branch on
        // relNumb; moving it later would build the layout for relNumb 0.
        this.relNumb = relNumber;
        this.Init(ID, captionID, true);
        this.InitRele();
        // Runs after InitRele, so the event group is added after the mode group and the 0xc22
        // group.
        this.AddEventGroup();
        flag = true;
      }
      finally
      {
        if (!flag)
        {
          this.Dispose(true);
        }
      }
    }

    /// <summary>
    /// Variant used by InitRele when relNumb is 2 or higher. It has the same group ID and value as
    /// CreateRCOGroup, but holds only the 0xc30 and 0xc32 parameters, both served by CRCO34Parametr
    /// instead of CRCOParametr.
    /// </summary>
    private unsafe ConfigGroup CreateRCOGroupForRele34(int EditoreModeRele, int EditoreEventTM0, int AckRetKey)
    {
      ConfigGroup group = new ConfigGroup(0xc21);
      group.AddValue(0x1772);
      // Only relNumb 1 and 2 get a pre-execution check, each with its own handler; for any other
      // number the group runs without one.
      if (this.relNumb == 1)
      {
        group.OnBeforeExecuteGroup += new ConfigGroup.ExecuteGroupHandler(CRCO4SpodesParametr.CheckRele2Аvailability);
      }
      if (this.relNumb == 2)
      {
        group.OnBeforeExecuteGroup += new ConfigGroup.ExecuteGroupHandler(CRCO4SpodesParametr.CheckRele3Аvailability);
      }
      // EditoreModeRele is the ID of the r2 list registered in InitRele, whose items depend on
      // relNumb; relNumb is also passed as the last constructor argument.
      ConfigParametr parametr = new ConfigParametr(0xc30, 2, 1, "", this.relNumb);
      parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CRCO34Parametr.ReadValue);
      parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(CRCO34Parametr.WriteValue);
      parametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CRCO34Parametr.GetToReadParam);
      parametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CRCO34Parametr.SetReadValue);
      parametr.AddEditor(EditoreModeRele);
      ConfigParametr parametr2 = new ConfigParametr(0xc32, 2, 1, "", this.relNumb);
      parametr2.OnRead += new ConfigParametr.ExecuteValueHandler(CRCO34Parametr.ReadValue);
      parametr2.OnWrite += new ConfigParametr.ExecuteValueHandler(CRCO34Parametr.WriteValue);
      parametr2.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CRCO34Parametr.GetToReadParam);
      parametr2.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CRCO34Parametr.SetReadValue);
      // AckRetKey is the ID of the check-list editor registered in InitRele, so 0xc32 is edited
      // through that check list.
      parametr2.AddEditor(AckRetKey);
      group.AddParametr(parametr);
      group.AddParametr(parametr2);
      return group;
    }

    /// <summary>
    /// Three-parameter group for any relNumb below 2. 0xc30 uses the mode list, 0xc31 the list
    /// passed as EditoreEventTM0 and 0xc32 the check list, and all three are handled by
    /// CRCOParametr.
    /// </summary>
    private unsafe ConfigGroup CreateRCOGroup(int EditoreModeRele, int EditoreEventTM0, int AckRetKey)
    {
      ConfigGroup group = new ConfigGroup(0xc21);
      group.AddValue(0x1772);
      if (this.relNumb == 1)
      {
        group.OnBeforeExecuteGroup += new ConfigGroup.ExecuteGroupHandler(CRCO4SpodesParametr.CheckRele2Аvailability);
      }
      if (this.relNumb == 2)
      {
        group.OnBeforeExecuteGroup += new ConfigGroup.ExecuteGroupHandler(CRCO4SpodesParametr.CheckRele3Аvailability);
      }
      ConfigParametr parametr = new ConfigParametr(0xc30, 2, 1, "", this.relNumb);
      parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CRCOParametr.ReadValue);
      parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(CRCOParametr.WriteValue);
      parametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CRCOParametr.GetToReadParam);
      parametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CRCOParametr.SetReadValue);
      parametr.AddEditor(EditoreModeRele);
      ConfigParametr parametr2 = new ConfigParametr(0xc31, 2, 1, "", this.relNumb);
      parametr2.OnRead += new ConfigParametr.ExecuteValueHandler(CRCOParametr.ReadValue);
      parametr2.OnWrite += new ConfigParametr.ExecuteValueHandler(CRCOParametr.WriteValue);
      parametr2.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CRCOParametr.GetToReadParam);
      parametr2.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CRCOParametr.SetReadValue);
      parametr2.AddEditor(EditoreEventTM0);
      ConfigParametr parametr3 = new ConfigParametr(0xc32, 2, 1, "", this.relNumb);
      parametr3.OnRead += new ConfigParametr.ExecuteValueHandler(CRCOParametr.ReadValue);
      parametr3.OnWrite += new ConfigParametr.ExecuteValueHandler(CRCOParametr.WriteValue);
      parametr3.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CRCOParametr.GetToReadParam);
      parametr3.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CRCOParametr.SetReadValue);
      parametr3.AddEditor(AckRetKey);
      group.AddParametr(parametr);
      group.AddParametr(parametr2);
      group.AddParametr(parametr3);
      return group;
    }

    private unsafe ConfigGroup CreateRCTGroup(int eSelectStateID, int eNormCloseID)
    {
      ConfigGroup group = new ConfigGroup(0xc80);
      if (this.relNumb == 1)
      {
        group.OnBeforeExecuteGroup += new ConfigGroup.ExecuteGroupHandler(CRCO4SpodesParametr.CheckRele2Аvailability);
      }
      if (this.relNumb == 2)
      {
        group.OnBeforeExecuteGroup += new ConfigGroup.ExecuteGroupHandler(CRCO4SpodesParametr.CheckRele3Аvailability);
      }
      group.AddValue(0x1772);
      ConfigParametr parametr = new ConfigParametr(0xc82, 2, 1, "", this.relNumb);
      parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CRCT_1Parametr.ReadValue);
      parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(CRCT_1Parametr.WriteValue);
      parametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CRCT_1Parametr.GetToReadParam);
      parametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CRCT_1Parametr.SetReadValue);
      parametr.AddEditor(3);
      group.AddParametr(parametr);
      return group;
    }

    /// <summary>
    /// Builds the 0x158f group of event parameters, which all share one two-choice editor with
    /// values 0 and 1. The loop runs num from 0 to 0x1c, but the switch skips 0x18 to 0x1c, so 24
    /// parameters are made for num 0 to 23.
    /// </summary>
    private unsafe void AddEventGroup()
    {
      int num;
      IntegerEditor item = new IntegerEditor();
      item.AddItem(0x1584, (long) 0L);
      item.AddItem(0x1583, 1L);
      // This single editor ID is bound to every event parameter created in the loop below.
      int newEdID = base.AddEditor(item);
      ConfigGroup group = new ConfigGroup(0x158f);
      group.AddValue(0x1590);
      if (this.relNumb == 1)
      {
        group.OnBeforeExecuteGroup += new ConfigGroup.ExecuteGroupHandler(CRCO4SpodesParametr.CheckRele2Аvailability);
      }
      if (this.relNumb == 2)
      {
        group.OnBeforeExecuteGroup += new ConfigGroup.ExecuteGroupHandler(CRCO4SpodesParametr.CheckRele3Аvailability);
      }
      for (num = 0; num < 0x1d; num++)
      {
        switch (num)
        {
          // Indices 0x18 to 0x1c fall into this empty case and get no parameter.
          case 0x18:
          case 0x19:
          case 0x1a:
          case 0x1b:
          case 0x1c:
            break;

          default:
          {
            // ID and name are derived from num. For num 0 the ID is 0x15e1 and the name is EVM01,
            // since 0x15e1 - 0x15e0 = 1 formatted as two digits; for num 23 they are 0x15f8 and
            // EVM24.
            ConfigParametr parametr = new ConfigParametr(num + 0x15e1, 2, -1, string.Format("EVM{0:D2}", (num + 0x15e1) - 0x15e0), -1);
            parametr.OnRead += new ConfigParametr.ExecuteValueHandler(EVMzz_RELE_ParametrSPODES.ReadValue);
            parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(EVMzz_RELE_ParametrSPODES.WriteValue);
            parametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(EVMzz_RELE_ParametrSPODES.GetToReadParam);
            parametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(EVMzz_RELE_ParametrSPODES.SetReadValue);
            // Here the constructor's last argument is -1, and the loop position and relNumb are
            // passed through paramIndex2 and paramIndex3 instead.
            parametr.paramIndex2 = num;
            parametr.paramIndex3 = this.relNumb;
            parametr.AddEditor(newEdID);
            group.AddParametr(parametr);
            break;
          }
        }
      }
      base.AddGroup(group);
    }

    /// <summary>
    /// Registers the editors for the settings groups, then builds the mode group (variant chosen by
    /// relNumb) and the 0xc22 group. Each base.AddEditor call returns an ID that later parameters
    /// refer to, so every editor is added before the group that uses it is built.
    /// </summary>
    private unsafe void InitRele()
    {
      int num;
      IntegerEditor item;
      IntegerEditor r2 = new IntegerEditor();
      r2.AddItem(0xc4e, (long) 0L);
      // The value-1 item is offered only when relNumb is below 2; for 2 and above this list holds
      // values 0, 2 and 3.
      if (this.relNumb < 2)
      {
        r2.AddItem(0xc4f, 1L);
      }
      r2.AddItem(0xc50, 2L);
      r2.AddItem(0xc51, 3L);
      int num2 = base.AddEditor(r2);
      item = new IntegerEditor();
      item.AddItem(0xc62, (long) 0L);
      item.AddItem(0xc63, 1L);
      item.AddItem(0xc64, 2L);
      // Value 0x82 is listed between 2 and 3, so the item order here is not numeric order.
      item.AddItem(0xc6a, 0x82L);
      item.AddItem(0xc65, 3L);
      item.AddItem(0xc66, 4L);
      item.AddItem(0xc67, 5L);
      item.AddItem(0xc68, 6L);
      item.AddItem(0xc69, 7L);
      int num3 = base.AddEditor(item);
      IntegerEditor r3 = new IntegerEditor();
      for (num = 0; num < 3; num++)
      {
        r3.AddItem(num + 0xc83, (long) num);
      }
      base.AddEditor(r3);
      IntegerEditor r4 = new IntegerEditor();
      // For relNumb 3 the value-0 choice is left out, leaving only value 1.
      if (this.relNumb != 3)
      {
        r4.AddItem(0xc86, (long) 0L);
      }
      r4.AddItem(0xc87, 1L);
      int num4 = base.AddEditor(r4);
      // Two check items, both with value 1. Its ID num5 becomes the AckRetKey editor of the mode
      // group.
      CheckListEditor p = new CheckListEditor();
      p.AddItem(0xc45, 1L);
      p.AddItem(0xc46, 1L);
      int num5 = base.AddEditor(p);
      // num6 is created with 0 and 15 and serves both 0xc95 and 0xc98; num7 and num8 are created
      // with 0 and 255 and are used by RTC and RTD.
      IntegerEditor o2 = new IntegerEditor(0L, 15L);
      int num6 = base.AddEditor(o2);
      IntegerEditor o3 = new IntegerEditor(0L, 255L);
      int num7 = base.AddEditor(o3);
      IntegerEditor o4 = new IntegerEditor(0L, 255L);
      int num8 = base.AddEditor(o4);
      // relNumb below 2 gets the three-parameter CreateRCOGroup; 2 and above get
      // CreateRCOGroupForRele34.
      if (this.relNumb < 2)
      {
        base.AddGroup(this.CreateRCOGroup(num2, num3, num5));
      }
      else
      {
        base.AddGroup(this.CreateRCOGroupForRele34(num2, num3, num5));
      }
      ConfigGroup group = new ConfigGroup(0xc22);
      group.AddValue(0x1772);
      if (this.relNumb == 1)
      {
        group.OnBeforeExecuteGroup += new ConfigGroup.ExecuteGroupHandler(CRCO4SpodesParametr.CheckRele2Аvailability);
      }
      if (this.relNumb == 2)
      {
        group.OnBeforeExecuteGroup += new ConfigGroup.ExecuteGroupHandler(CRCO4SpodesParametr.CheckRele3Аvailability);
      }
      // Same 0xc82 parameter and handlers as in CreateRCTGroup, but bound to the r4 list, whose
      // choices depend on relNumb.
      ConfigParametr parametr = new ConfigParametr(0xc82, 2, 1, "", this.relNumb);
      parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CRCT_1Parametr.ReadValue);
      parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(CRCT_1Parametr.WriteValue);
      parametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CRCT_1Parametr.GetToReadParam);
      parametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CRCT_1Parametr.SetReadValue);
      parametr.AddEditor(num4);
      group.AddParametr(parametr);
      // 0xc95 and 0xc98 both use CRTPParametr, pass 3 as the third constructor argument and share
      // the num6 editor.
      ConfigParametr parametr2 = new ConfigParametr(0xc95, 2, 3, "", this.relNumb);
      parametr2.OnRead += new ConfigParametr.ExecuteValueHandler(CRTPParametr.ReadValue);
      parametr2.OnWrite += new ConfigParametr.ExecuteValueHandler(CRTPParametr.WriteValue);
      parametr2.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CRTPParametr.GetToReadParam);
      parametr2.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CRTPParametr.SetReadValue);
      parametr2.AddEditor(num6);
      group.AddParametr(parametr2);
      ConfigParametr parametr3 = new ConfigParametr(0xc98, 2, 3, "", this.relNumb);
      parametr3.OnRead += new ConfigParametr.ExecuteValueHandler(CRTPParametr.ReadValue);
      parametr3.OnWrite += new ConfigParametr.ExecuteValueHandler(CRTPParametr.WriteValue);
      parametr3.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CRTPParametr.GetToReadParam);
      parametr3.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CRTPParametr.SetReadValue);
      parametr3.AddEditor(num6);
      group.AddParametr(parametr3);
      // RTC and RTD pass relNumb + 1 as the last argument, one above what the other parameters
      // get; for relNumb 0 they get 1.
      ConfigParametr parametr4 = new ConfigParametr(0xc96, 2, -1, "RTC", this.relNumb + 1);
      parametr4.OnRead += new ConfigParametr.ExecuteValueHandler(CHexParametrWithIndex.ReadValue);
      parametr4.OnWrite += new ConfigParametr.ExecuteValueHandler(CHexParametrWithIndex.WriteValue);
      parametr4.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CHexParametrWithIndex.GetToReadParam);
      parametr4.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CHexParametrWithIndex.SetReadValue);
      parametr4.AddEditor(num7);
      group.AddParametr(parametr4);
      ConfigParametr parametr5 = new ConfigParametr(0xc97, 2, -1, "RTD", this.relNumb + 1);
      parametr5.OnRead += new ConfigParametr.ExecuteValueHandler(CHexParametrWithIndex.ReadValue);
      parametr5.OnWrite += new ConfigParametr.ExecuteValueHandler(CHexParametrWithIndex.WriteValue);
      parametr5.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CHexParametrWithIndex.GetToReadParam);
      parametr5.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CHexParametrWithIndex.SetReadValue);
      parametr5.AddEditor(num8);
      group.AddParametr(parametr5);
      base.AddGroup(group);
      CheckEditor item2 = new CheckEditor();
      base.AddEditor(item2);
    }
  }
}
