using Zaltetra.Config;
using Zaltetra.State;
using dlms_vers;

namespace dlms_vers_v3
{
    partial class StateItemSpodesRele
    {
        /// <summary>
        /// Builds the relay state page: three viewers and two groups, and viewer indexes follow the
        /// order the viewers are added.
        /// </summary>
        public unsafe static StateItem GetItem(int idItem)
        {
            StateItem stateItem = new StateItem(idItem, 3853, true);
            z viewer = new z();
            viewer.AddItem(10751, 1);
            viewer.AddItem(10752, 1);
            viewer.AddItem(10753, 1);
            stateItem.AddViewer(viewer);
            z viewer1 = new z();
            viewer1.AddItem(10707, 1);
            viewer1.AddItem(10708, 1);
            viewer1.AddItem(10709, 1);
            viewer1.AddItem(10715, 1);
            viewer1.AddItem(10636, 1);
            stateItem.AddViewer(viewer1);
            // Both relay-state groups share value 6002, but each one reads its own state through
            // its own handler.
            StateGroup stateGroup = new StateGroup(3853);
            stateGroup.AddValue(6002);
            StateParametr stateParametr = new StateParametr(10710, 0);
            // Viewer index 0 is the first viewer added above, the one with three items; the
            // parameter below uses index 1, the five-item viewer.
            stateParametr.AddViewer(0);
            stateGroup.AddParametr(stateParametr);
            StateParametr stateParametr1 = new StateParametr(10706, 0);
            stateParametr1.AddViewer(1);
            stateGroup.AddParametr(stateParametr1);
            stateGroup.OnGetGroupValue += GetReleState_EventExecute;
            stateItem.AddGroup(stateGroup);
            z viewer2 = new z();
            viewer2.AddItem(20958, 1);
            viewer2.AddItem(20959, 1);
            viewer2.AddItem(20960, 1);
            viewer2.AddItem(20966, 1);
            // AddViewer returns the index of the viewer it added; that index is kept here so the
            // parameter below refers to this third viewer (index 2) and not to one of the earlier
            // two.
            int viewerID = stateItem.AddViewer(viewer2);
            StateGroup stateGroup1 = new StateGroup(22595);
            stateGroup1.AddValue(6002);
            StateParametr stateParametr2 = new StateParametr(22595, 0);
            stateParametr2.AddViewer(viewerID);
            stateGroup1.AddParametr(stateParametr2);
            stateGroup1.OnGetGroupValue += GetReleStateBlock6_18_EventExecute;
            stateItem.AddGroup(stateGroup1);
            return stateItem;
        }
    }
}
