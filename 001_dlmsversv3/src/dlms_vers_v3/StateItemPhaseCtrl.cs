/*
 * Builds a state item whose single group gets its value from StateItemPhaseCtrl.GetStatePhaseCtrl
 * and shows one parameter through a viewer of three checkboxes. The viewer is added to the item
 * first, since the parameter refers to it by the returned index.
 */
using ZALTETRA_Config = Zaltetra.Config;
using ZALTETRA_State = Zaltetra.State;

namespace dlms_vers_v3
{
    partial class StateItemPhaseCtrl
    {
        public static unsafe ZALTETRA_State.StateItem GetItem(int idItem, int captId, bool visible)
        {
            ZALTETRA_State.StateItem item;
            ZALTETRA_State.StateGroup group;
            ZALTETRA_State.StateParametr cParam;
            int iViewer;
            ZALTETRA_Config.EditorCheckBoxs chkb;
            // The caption is fixed at 24168, the same number the group uses.
            item = new ZALTETRA_State.StateItem(idItem, 24168, visible);
            chkb = new ZALTETRA_Config.EditorCheckBoxs();
            chkb.AddItem(24170, 1U);
            chkb.AddItem(24171, 1U);
            chkb.AddItem(24172, 1U);
            iViewer = item.AddViewer(chkb);
            group = new ZALTETRA_State.StateGroup(24168);
            group.AddValue(6002);
            item.AddGroup(group);
            group.OnGetGroupValue += new ZALTETRA_State.StateGroup.GetGroupValueExecute(StateItemPhaseCtrl.GetStatePhaseCtrl);
            cParam = new ZALTETRA_State.StateParametr(24169, -1);
            cParam.AddViewer(iViewer);
            group.AddParametr(cParam);
            return item;
        }
    }
}
