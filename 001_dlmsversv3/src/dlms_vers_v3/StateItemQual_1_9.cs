/*
 * Builds the quality state item in two variants that share caption 20790. Both add the same date
 * group first and then a U group whose shape depends on the variant. The 208 variant's U group has
 * a single parameter and the 308 variant's has three, and each variant routes values to a
 * different handler. Viewers are registered on the item before the parameters that reference their
 * returned masks.
 */
using Phanteon;
using Zaltetra.State;
using Zaltetra.Config;
using Zaltetra.XmlReader;
using Zaltetra.UserOptions;
using Zaltetra.MultiVers;
using Zaltetra.Protocol;
using Zaltetra.State.Archive;
using Zaltetra.Calculations;

namespace dlms_vers_v3
{
  partial class StateItemQual_1_9
  {
    public static StateItem GetItem208(int idItem, bool visible)
    {
      StateItem result = new StateItem(idItem, 20790, visible);
      AddGroupQualState(result);
      AddGroupUState208(result);
      return result;
    }

    public static StateItem GetItem308(int idItem, bool visible)
    {
      StateItem result = new StateItem(idItem, 20790, visible);
      AddGroupQualState(result);
      AddGroupUState308(result);
      return result;
    }

    private unsafe static void AddGroupQualState(StateItem fixedState)
    {
      // The first date viewer lists three caption ids. The second, below, lists caption 10419 plus
      // 10400..10407, nine entries in all. Every entry is added with value 1.
      ConfigDate cd = new ConfigDate();
      {
        cd.AddItem(10419, 1);
        cd.AddItem(20446, 1);
        cd.AddItem(20447, 1);
      }
      int mask1 = fixedState.AddViewer(cd);

      ConfigDate cdTime = new ConfigDate();
      {
        cdTime.AddItem(10419, 1);
        for (int i = 0; i < 8; i++)
        {
          cdTime.AddItem(10400 + i, 1);
        }
      }
      int mask2 = fixedState.AddViewer(cdTime);

      StateGroup qualGroup = new StateGroup(20445);
      qualGroup.AddValue(Items.B6002);
      qualGroup.OnGetGroupValue += new StateGroup.GetGroupValueExecute(GetEventQualState);
      // Parameter 20444 uses the three-entry date viewer and parameter 20445 the nine-entry one;
      // the group's caption id is also 20445.
      StateParametr paramDateLastClosing = new StateParametr(20444, -1);
      paramDateLastClosing.AddViewer(mask1);
      qualGroup.AddParametr(paramDateLastClosing);
      StateParametr paramDateLastOpening = new StateParametr(20445, -1);
      paramDateLastOpening.AddViewer(mask2);
      qualGroup.AddParametr(paramDateLastOpening);

      fixedState.AddGroup(qualGroup);
    }

    private unsafe static void AddGroupUState208(StateItem fixedState)
    {
      IndicatorDispatcher cd = new IndicatorDispatcher(0, 50);
      int iCD = fixedState.AddViewer(cd);
      
      StateGroup uGroup = new StateGroup(20713);
      uGroup.AddValue(Items.B20711);
      uGroup.AddValue(Items.B20712);
      uGroup.OnGetGroupValue += new StateGroup.GetGroupValueExecute(GetEventUDiff_208);
      StateParametr paramU0 = new StateParametr(20713, -1);
      paramU0.AddViewer(iCD);
      paramU0.AddViewer(iCD);
      uGroup.AddParametr(paramU0);

      fixedState.AddGroup(uGroup);
    }

    private unsafe static void AddGroupUState308(StateItem fixedState)
    {
      IndicatorDispatcher cd = new IndicatorDispatcher(0, 50);
      int iCD = fixedState.AddViewer(cd);

      StateGroup uGroup = new StateGroup(20713);
      uGroup.AddValue(Items.B20711);
      uGroup.AddValue(Items.B20712);
      uGroup.OnGetGroupValue += new StateGroup.GetGroupValueExecute(GetEventUDiff_308);
      // Ids 20714..20716, one per loop pass, whereas the 208 variant uses the single id 20713, the
      // same number as the group caption. Each parameter registers the same mask twice.
      for (int i = 0; i < 3; i++)
      {
        StateParametr paramUi = new StateParametr(20714 + i, -1);
        paramUi.AddViewer(iCD);
        paramUi.AddViewer(iCD);
        uGroup.AddParametr(paramUi);
      }
      fixedState.AddGroup(uGroup);
    }
  }
}
