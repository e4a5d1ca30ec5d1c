/*
 * Builds a state item with one 50-character string viewer and three groups. Each group shows a
 * single parameter through viewer 0 and is answered by GetPeredEventExecute.
 */
using Zaltetra;
using Zaltetra.Config;
using Zaltetra.State;

namespace dlms_vers_v3
{
    partial class StateGeneral
    {
        public static StateItem GetItem(int idItem)
        {
            StateItem item = new StateItem(idItem, 3500, true);
            StringEditor viewer = new StringEditor(0, 50);
            item.AddViewer(viewer);
            // The first group pairs groupCaptionId 10691 with valueId 10204, while the other two
            // use one ID for both.
            item.AddGroup(GetGroup(10691, 10204));
            item.AddGroup(GetGroup(10692, 10692));
            item.AddGroup(GetGroup(10693, 10693));
            return item;
        }

        public static unsafe StateGroup GetGroup(int groupCaptionId, int valueId)
        {
            StateGroup group = new StateGroup(groupCaptionId);
            group.AddValue(6002);
            group.OnGetGroupValue += GetPeredEventExecute;

            StateParametr parametr = new StateParametr(valueId, -1);
            parametr.AddViewer(0);
            group.AddParametr(parametr);
            return group;
        }

        static string SecToDT(ulong sec)
        {
            // Hours are not wrapped at 24, so 90061 seconds gives "25:01:01".
            ulong hours = sec / 3600;
            return string.Format("{0}:{1:D2}:{2:D2}", hours, (sec - hours * 3600) / 60, sec - (sec / 60) * 60);
        }
    }
}
