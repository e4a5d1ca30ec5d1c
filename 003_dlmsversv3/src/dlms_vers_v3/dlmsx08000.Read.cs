/*
 * Builds the quality-of-supply state item and fills its values when the host asks for them.
 * GetItem makes one group holding values 9091..9094 and one parameter that carries a viewer for
 * each of them. It also registers GetPkeEventExecute as the group's value handler. On a request,
 * that handler opens the session through StateValue and reads, for each requested value, the COSEM
 * object chosen by that value's index.
 */
using System;
using System.Collections.Generic;
using CosemConst;
using Zaltetra;
using Config = Zaltetra.Config;
using State = Zaltetra.State;
using CeX07 = CeX07_Obises.CeX07;

namespace dlms_vers_v3
{
    partial class StatePke
    {
        /// <summary>
        /// The two-argument form always makes the item visible.
        /// </summary>
        public static State.StateItem GetItem(Int32 idItem, Int32 captId)
        {
            return GetItem(idItem, captId, true);
        }

        /// <summary>
        /// The quality of supply: the frequency and the three phase voltages averaged over the
        /// quality interval, values 9091..9094 (as the v1 meters' quality page).
        /// </summary>
        public static unsafe State.StateItem GetItem(Int32 idItem, Int32 captId, bool visible)
        {
            State.StateItem item = new State.StateItem(idItem, captId, visible);
            // One numeric viewer with two decimals ("F2") is shared by all four values.
            int viewer = item.AddViewer(new Config.NumericEditor(0d, 0d, "F2"));
            State.StateGroup group = new State.StateGroup(captId);
            group.OnGetGroupValue += GetPkeEventExecute;
            State.StateParametr parametr = new State.StateParametr(captId, -1);
            // Each pass adds one value and hands the same viewer to the parameter once more, so
            // the parameter holds four viewer entries, one for each of 9091, 9092, 9093 and 9094.
            for (int i = 0; i < 4; i++)
            {
                group.AddValue(9091 + i);
                parametr.AddViewer(viewer);
            }
            group.AddParametr(parametr);
            item.AddGroup(group);
            return item;
        }

        static unsafe void GetPkeEventExecute(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes)
        {
            // StateValue.ValueID(p) indexes this array, so its order must match the value order:
            // frequency first, then the phase L1, L2 and L3 voltages.
            CosemObjectM[] pke = { CeX07.FREQU_MID_KV, CeX07.VOLTA_MID_KV_L1, CeX07.VOLTA_MID_KV_L2, CeX07.VOLTA_MID_KV_L3 };
            // The session is opened through StateValue before any read, and IsOpenSes is handed on
            // to it.
            StateValue.Open(Session, IsOpenSes);
            foreach (IntPtr p in values)
                StateValue.SetNumber(p, StateValue.ReadNumber(Session, pke[StateValue.ValueID(p)]));
        }
    }
}
