/*
 * Builds a state page for the load relay with two groups and supplies the handlers that fill them.
 * Viewers are registered on the item in order, and parameters refer to them by that position. The
 * relay group uses positions 0 and 1; the block group uses the index returned for the third
 * viewer. When values are requested, each group's handler opens the session, reads objects from
 * the meter by their CeX07 codes and writes the results into the requested values.
 */
using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;
using Zaltetra.State;
using dlms_vers;
using CeX07 = CeX07_Obises.CeX07;

namespace dlms_vers_v3
{
    partial class StateItemSpodesRele
    {
        public unsafe static StateItem GetItem(int idItem)
        {
            StateItem stateItem = new StateItem(idItem, 3853, true);
            FlagsEditor viewer = new FlagsEditor();
            viewer.AddItem(10751, 1);
            viewer.AddItem(10752, 1);
            viewer.AddItem(10753, 1);
            stateItem.AddViewer(viewer);
            FlagsEditor viewer1 = new FlagsEditor();
            viewer1.AddItem(10707, 1);
            viewer1.AddItem(10708, 1);
            viewer1.AddItem(10709, 1);
            viewer1.AddItem(10715, 1);
            viewer1.AddItem(10636, 1);
            stateItem.AddViewer(viewer1);
            StateGroup stateGroup = new StateGroup(3853);
            stateGroup.AddValue(6002);
            // Viewer 0, the three-flag list, belongs to this first parameter and viewer 1, the
            // five-flag list, to the second; both indices are positions in AddViewer order.
            StateParametr stateParametr = new StateParametr(10710, 0);
            stateParametr.AddViewer(0);
            stateGroup.AddParametr(stateParametr);
            StateParametr stateParametr1 = new StateParametr(10706, 0);
            stateParametr1.AddViewer(1);
            stateGroup.AddParametr(stateParametr1);
            stateGroup.OnGetGroupValue += GetReleState_EventExecute;
            stateItem.AddGroup(stateGroup);
            FlagsEditor viewer2 = new FlagsEditor();
            viewer2.AddItem(20958, 1);
            viewer2.AddItem(20959, 1);
            viewer2.AddItem(20960, 1);
            viewer2.AddItem(20966, 1);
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

        /// <summary>
        /// The load relay's disconnect control: its control state (attribute 3: disconnected,
        /// connected, ready for reconnection) for the first parameter, its control mode
        /// (attribute 4) for the second, and for a third (the 1_9 page) the relay's operations
        /// counted.
        /// </summary>
        protected static unsafe void GetReleState_EventExecute(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes)
        {
            // Called once before any read, with IsOpenSes passed through.
            StateValue.Open(Session, IsOpenSes);
            foreach (IntPtr p in values)
            {
                int parametr = StateValue.Parametr(p);
                // Parameter 2 reads the relay counter. Any other parameter reads the disconnect
                // control at attribute parametr + 3, so 0 gives attribute 3 and 1 gives attribute
                // 4.
                VARVALUE_CS value = parametr == 2 ? StateValue.Read(Session, CeX07.LOAD_RELAY_COUNTER) : StateValue.Read(Session, CeX07.DISCONNECT_CTRL_REL_LOAD, (byte)(parametr + 3));
                // A failed read leaves that value untouched and moves on to the next one.
                if (value == null)
                    continue;
                // The counter is stored as a plain long, while the state and mode go through
                // SetItem.
                if (parametr == 2)
                    CfgValue.SetLong(StateSection.GetValue(p), value.IntValue);
                else
                    StateValue.SetItem(p, value.IntValue);
            }
        }

        /// <summary>
        /// The block state of the load relay: the value of its register monitor's data object
        /// (0.0.96.91.10.255), one item per state.
        /// </summary>
        protected static unsafe void GetReleStateBlock6_18_EventExecute(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes)
        {
            StateValue.Open(Session, IsOpenSes);
            // Read once, then the same value is given to every requested parameter; if the read
            // returns null, nothing is set.
            VARVALUE_CS value = StateValue.Read(Session, CeX07.REGISTR_MONITOR_REL_LOAD);
            foreach (IntPtr p in values)
            {
                if (value != null)
                    StateValue.SetItem(p, value.IntValue);
            }
        }
    }
}
