/*
 * Sets one bit for each phase whose voltage reads above zero and writes the same mask to every
 * value of the state item.
 */
using System;
using System.Collections.Generic;
using CosemConst;
using Zaltetra;
using CeX07 = CeX07_Obises.CeX07;

namespace dlms_vers_v3
{
    partial class StateItemPhaseCtrl
    {
        /// <summary>
        /// One flag per phase with voltage (its voltage above 0).
        /// </summary>
        static unsafe void GetStatePhaseCtrl(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes)
        {
            // Bit i stands for phase i+1: L1 and L3 above 0 give 0b101 = 5.
            CosemObjectM[] voltages = { CeX07.CURRENT_U_L1, CeX07.CURRENT_U_L2, CeX07.CURRENT_U_L3 };
            StateValue.Open(Session, IsOpenSes);
            long flags = 0;
            for (int i = 0; i < voltages.Length; i++)
            {
                double? u = StateValue.ReadNumber(Session, voltages[i]);
                // A failed or null read counts as no voltage and leaves the bit clear.
                if (u != null && u.Value > 0)
                    flags |= 1L << i;
            }
            foreach (IntPtr p in values)
                CfgValue.SetLong(Zaltetra.State.StateSection.GetValue(p), flags);
        }
    }
}
