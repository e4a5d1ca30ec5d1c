/*
 * Assembles the general state item: a 50-character string viewer and several StateGroup objects,
 * each filled with StateParametr entries. Every group registers a GetGroupValue handler, which
 * supplies the group's values when they are requested. GetItem builds three single-parameter
 * groups with GetGroup plus the on/off group. The dates and reinit builders follow the same
 * pattern with a caller-chosen viewer argument.
 */
using Zaltetra.State;
using Zaltetra.Config;

namespace dlms_vers_v3
{
    partial class StateGeneral1_9
    {
        /// <summary>
        /// Caption 3500. The first group pairs caption 10691 with value id 10204, and the next two
        /// reuse their caption id as the value id.
        /// </summary>
        public static StateItem GetItem(int idItem)
        {
            StateItem item = new StateItem(idItem, 3500, true);
            EdString edString = new EdString(0, 50);
            item.AddViewer(edString);
            item.AddGroup(GetGroup(10691, 10204));
            item.AddGroup(GetGroup(10692, 10692));
            item.AddGroup(GetGroup(10693, 10693));
            item.AddGroup(GetGroupOnOff());
            return item;
        }

        /// <summary>
        /// Parameters 10204, 20408 and 20409 all take the caller's valueId as their viewer argument
        /// and share GetPeredEventExecute with the groups from GetGroup.
        /// </summary>
        private static unsafe StateGroup GetGroupDates(int valueId)
        {
            StateGroup item = new StateGroup(10691);
            item.AddValue(6002);
            item.OnGetGroupValue += new StateGroup.GetGroupValueExecute(GetPeredEventExecute);
            StateParametr stateParam;
            StateParametr sparam_2 = new StateParametr(10204, -1);
            sparam_2.AddViewer(valueId);
            item.AddParametr(sparam_2);
            sparam_2 = new StateParametr(20408, -1);
            sparam_2.AddViewer(valueId);
            item.AddParametr(sparam_2);
            stateParam = new StateParametr(20409, -1);
            stateParam.AddViewer(valueId);
            item.AddParametr(stateParam);
            return item;
        }

        /// <summary>
        /// Group 20405 holds parameters 20406 and 20407 and is filled by GetEventReinit.
        /// </summary>
        private static unsafe StateGroup GetGroupReinit(int valueId)
        {
            StateGroup item = new StateGroup(20405);
            item.AddValue(6002);
            item.OnGetGroupValue += new StateGroup.GetGroupValueExecute(GetEventReinit);
            StateParametr stateParam;
            StateParametr sparam_2 = new StateParametr(20406, -1);
            sparam_2.AddViewer(valueId);
            item.AddParametr(sparam_2);
            stateParam = new StateParametr(20407, -1);
            stateParam.AddViewer(valueId);
            item.AddParametr(stateParam);
            return item;
        }

        /// <summary>
        /// Every parameter built here passes 0 to AddViewer, and GetItem registers exactly one
        /// viewer, the 50-character string.
        /// </summary>
        private static unsafe StateGroup GetGroup(int groupCaptionId, int valueId)
        {
            StateGroup item = new StateGroup(groupCaptionId);
            item.AddValue(6002);
            item.OnGetGroupValue += new StateGroup.GetGroupValueExecute(GetPeredEventExecute);
            StateParametr sparam_1 = new StateParametr(valueId, -1);
            sparam_1.AddViewer(0);
            item.AddParametr(sparam_1);
            return item;
        }

        /// <summary>
        /// Trace for 3725: h = 1, minutes = (3725 - 3600) / 60 = 2, seconds = 3725 - 3720 = 5,
        /// giving "1:02:05". Hours are not padded or wrapped, so 90000 gives "25:00:00".
        /// </summary>
        private static string SecToDT(ulong sec)
        {
            ulong h = sec / (60 * 60);
            return string.Format("{0}:{1:D2}:{2:D2}", 
                h, (sec - h * 60 * 60) / 60, sec - ((sec / 60) * 60));
        }

        /// <summary>
        /// Parameters 20408 and 20409 share one handler, GetEventExecuteOnOff.
        /// </summary>
        private static unsafe StateGroup GetGroupOnOff()
        {
            StateGroup item = new StateGroup(20412);
            item.AddValue(6002);
            item.OnGetGroupValue += new StateGroup.GetGroupValueExecute(GetEventExecuteOnOff);
            StateParametr stateParam;
            StateParametr sparam_2 = new StateParametr(20408, -1);
            sparam_2.AddViewer(0);
            item.AddParametr(sparam_2);
            stateParam = new StateParametr(20409, -1);
            stateParam.AddViewer(0);
            item.AddParametr(stateParam);
            return item;
        }
    }
}
