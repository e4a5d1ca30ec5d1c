/*
 * Builds the state page for the two LED gear ratios and fills its values from the meter on demand.
 * GetItem sets up one group with two values and one parameter. The group event opens the session,
 * then, for each requested value, reads the register that the value's index selects in Ratios. It
 * reads through StateValue.ReadNumber and writes the result as a number.
 */
using System;
using System.Collections.Generic;
using CosemConst;
using Zaltetra;
using CeX07 = CeX07_Obises.CeX07;

namespace dlms_vers_v1
{
    /// <summary>
    /// The gear ratios of the pulse (LED) outputs of the first DLMS meters (page 9520): active
    /// energy (value 9521, register 0.0.128.60.2.255) and reactive energy (9522, 0.0.128.60.3.255),
    /// with their scalers.
    /// </summary>
    static class StateItemDlmsV1ImpPered
    {
        /// <summary>
        /// The order matches the values added in GetItem: index 0 (9521) is the active-energy ratio
        /// and index 1 (9522) is the reactive one.
        /// </summary>
        static readonly CosemObjectM[] Ratios = { CeX07.LED_INDICATOR_GEAR_RATIO_ACTIVE_ENERGY, CeX07.LED_INDICATOR_GEAR_RATIO_REACTIVE_ENERGY };

        public static unsafe Zaltetra.State.StateItem GetItem(int idItem)
        {
            Zaltetra.State.StateItem item = new Zaltetra.State.StateItem(idItem, 9520, true);
            int viewer = item.AddViewer(Zaltetra.State.StateTools.CreateStringEditor());
            Zaltetra.State.StateGroup group = new Zaltetra.State.StateGroup(9520);
            group.AddValue(9521);
            group.AddValue(9522);
            group.OnGetGroupValue += GetRatioEventExecute;
            Zaltetra.State.StateParametr parametr = new Zaltetra.State.StateParametr(9520, -1);
            parametr.AddViewer(viewer);
            // The same viewer is added a second time, one for each of the group's two values.
            parametr.AddViewer(viewer);
            group.AddParametr(parametr);
            item.AddGroup(group);
            return item;
        }

        static unsafe void GetRatioEventExecute(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes)
        {
            dlms_vers_v3.StateValue.Open(Session, IsOpenSes);
            // ValueID has to be 0 or 1 here, since it indexes the two-entry Ratios table.
            foreach (IntPtr p in values)
                dlms_vers_v3.StateValue.SetNumber(p, dlms_vers_v3.StateValue.ReadNumber(Session, Ratios[dlms_vers_v3.StateValue.ValueID(p)]));
        }
    }
}
