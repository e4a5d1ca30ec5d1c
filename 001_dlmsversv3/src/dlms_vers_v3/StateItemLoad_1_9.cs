/*
 * Builds a load state item with three groups: power, maximum power, and a third group with caption
 * 20792. Each group is filled by its own handler defined elsewhere in the partial class. Every
 * parameter uses the one viewer mask returned when the IndicatorDispatcher is registered, so all
 * fields share a single display setup.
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
  partial class StateItemLoad_1_9
  {
    public static StateItem GetItem(int idItem, int captId, bool visible)
    {
      StateItem result = new StateItem(idItem, captId, visible);
      int mask = result.AddViewer(new IndicatorDispatcher(0, 50));
    
      #region Мощность

      StateGroup powepGroup = new StateGroup(20791);
      powepGroup.AddValue(Items.B20750);
      powepGroup.AddValue(Items.B20751);
      powepGroup.OnGetGroupValue += new StateGroup.GetGroupValueExecute(GetStatePowep);
      // Ids run 20801..20803 (20801 + 2 for the last); each parameter calls AddViewer twice with
      // the same mask.
      for (int i = 0; i < 3; i++)
      {
        StateParametr powepParam = new StateParametr(20801 + i, -1);
        powepParam.AddViewer(mask);
        powepParam.AddViewer(mask);
        powepGroup.AddParametr(powepParam);
      }
      result.AddGroup(powepGroup);
      #endregion

      #region Максимальная мощность
      StateGroup pMaxGroup = new StateGroup(23961);
      pMaxGroup.AddValue(Items.B6002);
      pMaxGroup.OnGetGroupValue += new StateGroup.GetGroupValueExecute(GetStatePMax);
      // Four parameters, ids 23962..23965.
      for (int i = 0; i < 4; i++)
      {
        StateParametr pMaxParam = new StateParametr(23962 + i, -1);
        pMaxParam.AddViewer(mask);
        pMaxGroup.AddParametr(pMaxParam); 
      }
      result.AddGroup(pMaxGroup);
      #endregion

      StateGroup sinGroup = new StateGroup(20792);
      sinGroup.AddValue(Items.B6002);
      sinGroup.OnGetGroupValue += new StateGroup.GetGroupValueExecute(GetStateSin);
      // Two parameters, ids 20793 and 20794; as with the other groups, the group is added to the
      // item only after its parameters are in place.
      for (int i = 0; i < 2; i++)
      {
        StateParametr sinParam = new StateParametr(20793 + i, -1);
        sinParam.AddViewer(mask);
        sinGroup.AddParametr(sinParam);
      }
      result.AddGroup(sinGroup);

      return result;
    }
  }
}
