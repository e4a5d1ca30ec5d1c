/*
 * Fills the values of the SPODES state pages when the host asks for them: current state, power
 * quality, load, relay filter, cover openings and push state. Each handler first calls
 * StateValue.Open with the host's session flag. It then walks the requested value pointers and
 * maps each one, by its ValueID and Parametr, to a COSEM object. The reading is written back as a
 * number, date, text, item index or long. The short GetItem overloads forward to longer ones with
 * visible set to true. Several handlers named for other meter types forward to a single shared
 * handler.
 */
using System;
using System.Collections.Generic;
using CosemConst;
using Zaltetra;
using CeX07 = CeX07_Obises.CeX07;

namespace dlms_vers_v3
{
    partial class CurrentStateItemSpds
    {
        /// <summary>
        /// The twelve values of the current state, in the order of their captions 410..421.
        /// </summary>
        static readonly CosemObjectM[] CurrentState = {
            CeX07.LOGICAL_DEVICE_NAME, CeX07.CURRENT_TARIF, CeX07.CLOCK, CeX07.CURRENT_U_L1, CeX07.CURRENT_I_L1,
            CeX07.CURRENT_POWER_A_PLUS, CeX07.CURRENT_F, CeX07.CURRENT_COS_F, CeX07.WORK_TIME, CeX07.LOAD_RELAY_COUNTER,
            CeX07.CONFIGURATION_COUNTER, CeX07.INVOCATION_COUNTER };

        /// <summary>
        /// Both overloads build the same page through GetItemSpds; the one-argument form makes it
        /// visible.
        /// </summary>
        public static Zaltetra.State.StateItem GetItem207New(int idItem, bool visible) {
            return GetItemSpds(idItem, visible);
        }

        public static Zaltetra.State.StateItem GetItem207New(int idItem) {
            return GetItemSpds(idItem, true);
        }

        /// <summary>
        /// Each value the host asks for is read from its object: text and counters as they are,
        /// the clock as its date, registers with their scaler.
        /// </summary>
        static unsafe void GetStateEventExecuteSpds(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes) {
            StateValue.Open(Session, IsOpenSes);
            foreach (IntPtr p in values) {
                // ValueID indexes CurrentState, so it must be 0..11; value 3, for example, reads
                // CURRENT_U_L1.
                CosemObjectM obj = CurrentState[StateValue.ValueID(p)];
                dlms_vers.VARVALUE_CS value = StateValue.Read(Session, obj);
                // An object that returns nothing is skipped, and its value stays unset.
                if (value == null) {
                    continue;
                }
                // The clock goes to a date. Class 3 registers go through ReadNumber, a further
                // request for the same object, to get their scaled number. Everything else is
                // shown as display text.
                if (obj == CeX07.CLOCK) {
                    StateValue.SetDate(p, value);
                } else if (obj.Ic == 3) {
                    StateValue.SetNumber(p, StateValue.ReadNumber(Session, obj));
                } else {
                    StateValue.SetText(p, value.Display(true));
                }
            }
        }

        // The meters of the other protocols keep the same objects.
        static unsafe void GetStateEventExecute208SmpC2(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes) {
            GetStateEventExecuteSpds(sender, Session, values, pProcessCallBack, IsOpenSes);
        }
        static unsafe void GetStateEventExecute208SmpS7(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes) {
            GetStateEventExecuteSpds(sender, Session, values, pProcessCallBack, IsOpenSes);
        }
        static unsafe void GetStateEventExecute308Iec(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes) {
            GetStateEventExecuteSpds(sender, Session, values, pProcessCallBack, IsOpenSes);
        }
        static unsafe void GetStateEventExecuteDlms(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes) {
            GetStateEventExecuteSpds(sender, Session, values, pProcessCallBack, IsOpenSes);
        }
        static unsafe void GetStateEventExecute308Smp(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes) {
            GetStateEventExecuteSpds(sender, Session, values, pProcessCallBack, IsOpenSes);
        }
    }

    partial class StateItemQual_1_9 {
        public static Zaltetra.State.StateItem GetItem308(int idItem) {
            return GetItem308(idItem, true);
        }

        /// <summary>
        /// The power quality status word (0.0.96.5.1.255): the first parameter shows whether any
        /// quality limit is broken, the second each broken one (bits 0..7, items 1..8; item 0 when
        /// none is).
        /// </summary>
        static unsafe void GetEventQualState(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes) {
            StateValue.Open(Session, IsOpenSes);
            // The status word is read as a data object (class 1) at its OBIS code. If nothing
            // comes back, every requested value stays unset.
            dlms_vers.VARVALUE_CS status = StateValue.Read(Session, new CosemObjectM(1, new ObisCodeM(0, 0, 96, 5, 1, 255), 0));
            if (status == null) {
                return;
            }
            // Only the low eight bits count, so 0x1A3 becomes 0xA3.
            long word = status.IntValue & 0xFF;
            foreach (IntPtr p in values) {
                // Parameter 0 gets item 1 when any bit is set and item 0 otherwise. The other
                // parameter gets the word shifted left by one place, so that flag 0 means no limit
                // is broken. For example, word 0x05 becomes 0x0A (flags 1 and 3), and an empty
                // word becomes 1.
                if (StateValue.Parametr(p) == 0) {
                    StateValue.SetItem(p, word == 0 ? 0 : 1);
                } else {
                    // On a flag buffer (VType 4), CfgValue.SetLong spreads the number one bit per
                    // byte, so each set bit turns on one item.
                    CfgValue.SetLong(Zaltetra.State.StateSection.GetValue(p), word == 0 ? 1 : word << 1);
                }
            }
        }

        /// <summary>
        /// Per phase the highest and the lowest voltage of the averaging interval.
        /// </summary>
        static unsafe void GetEventUDiff_308(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes) {
            // Rows are the phases L1..L3, chosen by Parametr; columns are maximum then minimum,
            // chosen by ValueID. Parameter 1 with value 1 reads VOLTA_MIN_L2.
            CosemObjectM[,] u = { { CeX07.VOLTA_MAX_L1, CeX07.VOLTA_MIN_L1 }, { CeX07.VOLTA_MAX_L2, CeX07.VOLTA_MIN_L2 }, { CeX07.VOLTA_MAX_L3, CeX07.VOLTA_MIN_L3 } };
            StateValue.Open(Session, IsOpenSes);
            foreach (IntPtr p in values) {
                StateValue.SetNumber(p, StateValue.ReadNumber(Session, u[StateValue.Parametr(p), StateValue.ValueID(p)]));
            }
        }

        /// <summary>
        /// The 208 page reads the same per-phase registers through the 308 handler.
        /// </summary>
        static unsafe void GetEventUDiff_208(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes) {
            GetEventUDiff_308(sender, Session, values, pProcessCallBack, IsOpenSes);
        }
    }

    partial class StateItemLoad_1_9 {
        public static Zaltetra.State.StateItem GetItem(int idItem, int captId) {
            return GetItem(idItem, captId, true);
        }

        /// <summary>
        /// Per phase the active and the reactive power.
        /// </summary>
        static unsafe void GetStatePowep(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes) {
            // Rows are the phases, chosen by Parametr; columns are active then reactive power,
            // chosen by ValueID. Parameter 2 with value 0 reads CURRENT_POWER_A_PLUS_L3.
            CosemObjectM[,] power = { { CeX07.CURRENT_POWER_A_PLUS_L1, CeX07.CURRENT_POWER_R_PLUS_L1 }, { CeX07.CURRENT_POWER_A_PLUS_L2, CeX07.CURRENT_POWER_R_PLUS_L2 }, { CeX07.CURRENT_POWER_A_PLUS_L3, CeX07.CURRENT_POWER_R_PLUS_L3 } };
            StateValue.Open(Session, IsOpenSes);
            foreach (IntPtr p in values) {
                StateValue.SetNumber(p, StateValue.ReadNumber(Session, power[StateValue.Parametr(p), StateValue.ValueID(p)]));
            }
        }

        static unsafe void GetStatePMax(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes) {
            StateValue.Open(Session, IsOpenSes);
            // The four maximum-power objects are handed to SetNumbers together with the requested
            // values.
            StateValue.SetNumbers(Session, values, new[] { CeX07.POWEP_MAX, CeX07.POWEP_MAX_ON_DAY, CeX07.POWEP_MAX_ON_HIGTH, CeX07.POWEP_AVG_MAX_ON_HOUR });
        }

        static unsafe void GetStateSin(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes) {
            StateValue.Open(Session, IsOpenSes);
            StateValue.SetNumbers(Session, values, new[] { CeX07.CURRENT_COS_F, CeX07.COEF_REACT_MAX });
        }
    }

    partial class StateItemSpodesRele1_9 : StateItemSpodesRele {
        public static Zaltetra.State.StateItem GetItem(int idItem, int captID) {
            return GetItem(idItem, captID, true);
        }

        /// <summary>
        /// The load relay's filter (on while the value is not 0).
        /// </summary>
        static unsafe void GetReleStateFilter_EventExecute(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes) {
            StateValue.Open(Session, IsOpenSes);
            // The filter is read once for all requested values. With no reply they stay unset; any
            // non-zero reading shows item 1.
            dlms_vers.VARVALUE_CS filter = StateValue.Read(Session, CeX07.FILTER_REL_LOAD);
            foreach (IntPtr p in values) {
                if (filter != null) {
                    StateValue.SetItem(p, filter.IntValue != 0 ? 1 : 0);
                }
            }
        }

        static unsafe void GetReleStateBlock_EventExecute(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes) {
            // Forwards to GetReleStateBlock6_18_EventExecute, so both pages show the same block
            // state.
            GetReleStateBlock6_18_EventExecute(sender, Session, values, pProcessCallBack, IsOpenSes);
        }
    }

    partial class StateOpenCover {
        public static Zaltetra.State.StateItem GetItem(int idItem, int captID) {
            return GetItem(idItem, captID, true);
        }

        /// <summary>
        /// The four values of a cover group: the openings counted, the last opening, the last
        /// closing and the time it was open (H:MM:SS), read from the data objects 0.0.96.20.n.255,
        /// n = 4 x the group's place (9071, 9072, 9083, 9088) + the parameter.
        /// </summary>
        static unsafe void GetPeredEventExecute(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes) {
            StateValue.Open(Session, IsOpenSes);
            // The sender must be one of the four cover groups; IndexOf turns its caption into its
            // place, 0..3.
            int group = Array.IndexOf(new[] { 9071, 9072, 9083, 9088 }, Caption((Zaltetra.State.StateGroup)sender));
            foreach (IntPtr p in values) {
                int i = StateValue.Parametr(p);
                // For example, group 9083 is place 2, so parameter 3 reads 0.0.96.20.11.255.
                dlms_vers.VARVALUE_CS value = StateValue.Read(Session, new CosemObjectM(1, new ObisCodeM(0, 0, 96, 20, group * 4 + i, 255), 0));
                if (value == null) {
                    continue;
                }
                // Parameters 1 and 2 are the opening and closing times. Parameter 3 is the seconds
                // open, formatted by SecToDT. Parameter 0 is the count, shown as plain text.
                if (i == 1 || i == 2) {
                    StateValue.SetDate(p, value);
                } else if (i == 3) {
                    StateValue.SetText(p, SecToDT((ulong)value.IntValue));
                } else {
                    StateValue.SetText(p, value.IntValue.ToString());
                }
            }
        }

        static unsafe int Caption(Zaltetra.State.StateGroup group) {
            // The native description is filled in place through its address, and only its caption
            // is used.
            STATE_GROUP_DESC desc;
            group.GetGroupDesc(&desc);
            return desc.CaptionID;
        }
    }

    /// <summary>
    /// The cover page of the meters of SPODES 1.9 and later: the same groups.
    /// </summary>
    class StateOpenCover_V10 : StateOpenCover {
    }

    partial class PushStateItem {
        public static Zaltetra.State.StateItem GetItem(int idItem, int captID) {
            return GetItem(idItem, captID, true);
        }

        /// <summary>
        /// The push state word (0.0.25.9.0.255, a data object; CeX07 names it with class 8): one
        /// item per bit set.
        /// </summary>
        static unsafe void GetEventExecute(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes) {
            StateValue.Open(Session, IsOpenSes);
            CosemObjectM state = CeX07.PUSH_STATE;
            // Only the OBIS code of PUSH_STATE is kept; the word is read as a class 1 data object
            // at that code.
            dlms_vers.VARVALUE_CS word = StateValue.Read(Session, new CosemObjectM(1, state.Obis, 0));
            foreach (IntPtr p in values) {
                if (word != null) {
                    // The whole word is written into each requested value, and on a flag buffer
                    // SetLong gives one item per set bit: 0x05 sets flags 0 and 2.
                    CfgValue.SetLong(Zaltetra.State.StateSection.GetValue(p), word.IntValue);
                }
            }
        }
    }
}
