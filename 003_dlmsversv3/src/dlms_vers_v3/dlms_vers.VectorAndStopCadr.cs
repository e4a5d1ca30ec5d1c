/*
 * Supplies two UI items for the meter: a state item with nine values and a command item holding
 * one FixStopCadrCommandValue. The nine values are the voltage, current and phase angle of each of
 * three phases. GetItemSpds2 builds the state item and hooks GetVectEventExecute to its group, so
 * the values are filled only when the group is read. That handler reads voltage and current
 * directly and derives each angle from the phase's cosine register. GetAngleFromCos takes the
 * angle's sign from the phase's reactive power register.
 */
using System;
using System.Runtime.InteropServices;
using Tools = Zaltetra.Tools;
using Zaltetra;
using Config = Zaltetra.Config;
using State = Zaltetra.State;

namespace dlms_vers_v3
{
    class StateItemVect
    {
        /// <summary>
        /// Forwards to GetItemSpds2, so both entry points build the same item.
        /// </summary>
        public static State.StateItem GetItem(int idItem, bool visible)
        {
            return GetItemSpds2(idItem, visible);
        }

        public static State.StateItem GetItemSpds2(int idItem)
        {
            return GetItemSpds2(idItem, true);
        }

        /// <summary>
        /// The vectors: voltage, current and angle of the three phases, values 9201..9209 (as
        /// the v1 meters' vector page).
        /// </summary>
        public static unsafe State.StateItem GetItemSpds2(int idItem, bool visible)
        {
            State.StateItem item = new State.StateItem(idItem, 9200, visible);
            // A single numeric viewer with format "F2" (two decimals) is shared by all nine
            // values.
            int viewer = item.AddViewer(new Config.NumericEditor(0d, 0d, "F2"));
            State.StateGroup group = new State.StateGroup(9200);
            group.OnGetGroupValue += GetVectEventExecute;
            State.StateParametr parametr = new State.StateParametr(9200, -1);
            // Values 9201..9209 are added in phase order, three per phase: voltage, current,
            // angle. The handler relies on this order.
            for (int i = 0; i < 9; i++)
            {
                group.AddValue(9201 + i);
                parametr.AddViewer(viewer);
            }
            group.AddParametr(parametr);
            item.AddGroup(group);
            return item;
        }

        /// <summary>
        /// Per phase its voltage and current (with their scalers) and the angle between them,
        /// from the cosine, signed as the reactive power.
        /// </summary>
        unsafe static void GetVectEventExecute(object sender, SESSION Session, System.Collections.Generic.List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes)
        {
            CosemConst.CosemObjectM[,] phases = {
                { CeX07_Obises.CeX07.CURRENT_U_L1, CeX07_Obises.CeX07.CURRENT_I_L1, CeX07_Obises.CeX07.CURRENT_COS_F_L1, CeX07_Obises.CeX07.CURRENT_POWER_R_PLUS_L1 },
                { CeX07_Obises.CeX07.CURRENT_U_L2, CeX07_Obises.CeX07.CURRENT_I_L2, CeX07_Obises.CeX07.CURRENT_COS_F_L2, CeX07_Obises.CeX07.CURRENT_POWER_R_PLUS_L2 },
                { CeX07_Obises.CeX07.CURRENT_U_L3, CeX07_Obises.CeX07.CURRENT_I_L3, CeX07_Obises.CeX07.CURRENT_COS_F_L3, CeX07_Obises.CeX07.CURRENT_POWER_R_PLUS_L3 } };
            // Opens the session, as IsOpenSes directs, before any register read below.
            StateValue.Open(Session, IsOpenSes);
            foreach (IntPtr p in values)
            {
                // ValueID is used as an index 0..8: divided by 3 it picks the phase row, and the
                // remainder picks voltage (0), current (1) or angle (2). Example: ID 5 gives phase
                // L2 and kind 2, the angle.
                int phase = StateValue.ValueID(p) / 3, kind = StateValue.ValueID(p) % 3;
                if (kind < 2)
                {
                    StateValue.SetNumber(p, StateValue.ReadNumber(Session, phases[phase, kind]));
                    continue;
                }
                // For the angle, attribute 2 of the phase's reactive power register (class 3) is
                // read only to take its sign.
                DLMSClasses* q = dlms_vers.Prot.dll.dlms_GetData(Session, phases[phase, 3].Obis.ToString(), 3, 2);
                StateValue.SetNumber(p, GetAngleFromCos(Session, phases[phase, 2].Obis.ToString(), GetRegisterDouble(q)));
            }
        }

        /// <summary>
        /// Reads attribute 2 of the cosine register and converts it to degrees with Acos, rounded
        /// to two decimals; a cosine outside -1..1 leaves 0. Non-negative reactive power keeps the
        /// angle positive, negative power makes it negative. Example: cos 0.5 with power -12 gives
        /// -60.
        /// </summary>
        unsafe static double GetAngleFromCos(SESSION Session, string cosObis, double poweq)
        {
            DLMSClasses* dlms_unCos = dlms_vers.Prot.dll.dlms_GetData(Session, cosObis, 3, 2);

            double angle = 0;
            double cos = new dlms_vers.VARVALUE_CS(dlms_unCos->VarValue).DoubleValue;
            if (cos >= -1 && cos <= 1)
            {
                angle = Math.Round(Math.Acos(cos) * 180 / Math.PI, 2);
            }

            if (poweq < 0)
            {
                angle = Math.Abs(angle) * -1;
            }
            else
            {
                angle = Math.Abs(angle);
            }
            return angle;
        }
        unsafe static double GetRegisterDouble(DLMSClasses* dlms_un)
        {
            // Decodes the register's value as a double through VARVALUE_CS.
            return new dlms_vers.VARVALUE_CS(dlms_un->VarValue).DoubleValue;
        }
    }

    class FixStopCadrCommandItem : Zaltetra.Command.CommandItem
    {
        /// <summary>
        /// Overload that makes the item visible.
        /// </summary>
        public static Zaltetra.Command.CommandItem CreateItem(int id, int captionID)
        {
            return CreateItem(id, captionID, true);
        }

        /// <summary>
        /// Builds a command item with one FixStopCadrCommandValue (ID 0x51ba) tied to an
        /// IntegerEditor constructed with (0, 0).
        /// </summary>
        public static Zaltetra.Command.CommandItem CreateItem(int id, int captionID, [MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool visible)
        {
            Zaltetra.Command.CommandItem item;
            FixStopCadrCommandValue value2;
            Zaltetra.Config.IntegerEditor ev2 = new Zaltetra.Config.IntegerEditor(0L, 0L);
            item = new Zaltetra.Command.CommandItem(id, captionID, visible);
            value2 = new FixStopCadrCommandValue(0x51ba, item.AddEditor(ev2));
            item.AddValue(value2);
            return item;
        }
    }
}
