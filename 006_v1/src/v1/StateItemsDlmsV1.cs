using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.State;
using Zaltetra.Config;
using static ce308.Prot;

namespace v1
{
    /// <summary>
    /// A state group of the v1 meters: value i shows field fields[i] of the meter's answer to
    /// names[i]. The names of the values the host asks for are read in one group read.
    /// </summary>
    unsafe class StateGroupV1 : StateGroup
    {
        public string[] names;
        public int[] fields;

        public StateGroupV1(int CaptionID, string[] names, int[] fields) : base(CaptionID)
        {
            this.names = names;
            this.fields = fields;
            OnGetGroupValue += new GetGroupValueExecute(GetGroupValueExecuteV1);
        }

        /// <summary>
        /// A page of one group and one parameter; the values' captions follow the group's
        /// caption (captionID + 1 + i), each shown as text.
        /// </summary>
        public static StateItem GetItem(int idItem, int captionID, string[] names, int[] fields)
        {
            StateItem item = new StateItem(idItem, captionID, true);
            int iceString = item.AddViewer(StateTools.CreateStringEditor());
            StateGroupV1 group = new StateGroupV1(captionID, names, fields);
            item.AddGroup(group);
            StateParametr sp = new StateParametr(captionID, -1);
            group.AddParametr(sp);
            for (int i = 0; i < names.Length; i++)
            {
                group.AddValue(captionID + 1 + i);
                sp.AddViewer(iceString);
            }
            return item;
        }

        /// <summary>
        /// The fields 0..count-1 of one name.
        /// </summary>
        public static StateItem GetItem(int idItem, int captionID, string name, int count)
        {
            string[] names = new string[count];
            int[] fields = new int[count];
            for (int i = 0; i < count; i++)
            {
                names[i] = name;
                fields[i] = i;
            }
            return GetItem(idItem, captionID, names, fields);
        }

        static void GetGroupValueExecuteV1(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes)
        {
            StateGroupV1 group = (StateGroupV1)sender;
            List<string> toRead = new List<string>();
            foreach (IntPtr p in values)
            {
                string name = group.names[StateSection.GetValue(p)->ValueID] + "()";
                if (!toRead.Contains(name))
                    toRead.Add(name);
            }
            if (!*IsOpenSes)
            {
                ModuleSession.Open(Session);
                *IsOpenSes = true;
            }
            dll.groupValues.Clear();
            dll.ReadGroup(Session, string.Concat(toRead.ToArray()));
            foreach (IntPtr p in values)
            {
                VALUE* value = StateSection.GetValue(p);
                ParamValue.SetField(value, group.names[value->ValueID], group.fields[value->ValueID]);
            }
        }
    }

    /// <summary>
    /// The energy limits the meter works with (LMENE).
    /// </summary>
    static class StateItemEnergyLimits
    {
        public static StateItem GetItem(int idItem) { return StateGroupV1.GetItem(idItem, 9150, "LMENE", 4); }
    }

    /// <summary>
    /// The meter's state words (STAT_).
    /// </summary>
    static class StateItemDlmsV1StateSPODES
    {
        public static StateItem GetItem(int idItem) { return StateGroupV1.GetItem(idItem, 9000, "STAT_", 2); }
    }

    /// <summary>
    /// The tariff list the meter works by (MDTAR).
    /// </summary>
    static class StateItemDlmsV1Tarif
    {
        public static StateItem GetItem(int idItem) { return StateGroupV1.GetItem(idItem, 9510, "MDTAR", 1); }
    }

    /// <summary>
    /// The state of the relays R1, R2, indication and load (REL_1..REL_4); a relay the meter
    /// lacks answers "ERR" and its value stays empty.
    /// </summary>
    static class StateItemDlmsV1ReleSpodes
    {
        public static StateItem GetItem(int idItem)
        {
            return StateGroupV1.GetItem(idItem, 9030, new string[] { "REL_1", "REL_2", "REL_3", "REL_4" }, new int[] { 0, 0, 0, 0 });
        }
    }

    /// <summary>
    /// The state of the two electronic seals (ELPL1, ELPL2).
    /// </summary>
    static class StateItemDlmsV1Elpl
    {
        public static StateItem GetItem(int idItem)
        {
            return StateGroupV1.GetItem(idItem, 9040, new string[] { "ELPL1", "ELPL2" }, new int[] { 0, 0 });
        }
    }

    /// <summary>
    /// The event counters (EVNUM).
    /// </summary>
    static class StateItemDlmsV1EventSpds
    {
        public static StateItem GetItem(int idItem) { return StateGroupV1.GetItem(idItem, 9050, "EVNUM", 4); }
    }

    /// <summary>
    /// The two counters of the PLC controller (CNT01, CNT02).
    /// </summary>
    static class StateItemDlmsV1Cnt
    {
        public static StateItem GetItem(int idItem)
        {
            return StateGroupV1.GetItem(idItem, 9060, new string[] { "CNT01", "CNT02" }, new int[] { 0, 0 });
        }
    }

    /// <summary>
    /// The energy balance of the prepaid mode: energy bought, used and left (ENBAL).
    /// </summary>
    static class StateItemDlmsV1EneCuba
    {
        public static StateItem GetItem(int idItem) { return StateGroupV1.GetItem(idItem, 9070, "ENBAL", 3); }
    }

    /// <summary>
    /// The last purchase: its sum and the credit left (PRPAY).
    /// </summary>
    static class StateItemDlmsV1Pur
    {
        public static StateItem GetItem(int idItem) { return StateGroupV1.GetItem(idItem, 9080, "PRPAY", 2); }
    }

    /// <summary>
    /// The quality of supply: frequency and the three phase voltages (PKEPR).
    /// </summary>
    static class StateItemDlmsV1Pke
    {
        public static StateItem GetItem(int idItem) { return StateGroupV1.GetItem(idItem, 9090, "PKEPR", 4); }
    }

    /// <summary>
    /// The voltages of the three phases (VOLTA).
    /// </summary>
    static class StateItemPkeVolta
    {
        public static StateItem GetItem(int idItem) { return StateGroupV1.GetItem(idItem, 9140, "VOLTA", 3); }
    }

    /// <summary>
    /// The self-monitoring of the meter: its error word and battery (SYMON).
    /// </summary>
    static class StateItemDlmsV1Symon
    {
        public static StateItem GetItem(int idItem) { return StateGroupV1.GetItem(idItem, 9100, "SYMON", 2); }
    }

    /// <summary>
    /// The meter's date and time (DATE_, TIME_).
    /// </summary>
    static class StateItemDlmsV1Date
    {
        public static StateItem GetItemSpodes(int idItem)
        {
            return StateGroupV1.GetItem(idItem, 9110, new string[] { "DATE_", "TIME_" }, new int[] { 0, 0 });
        }
    }

    /// <summary>
    /// The vectors: voltage, current and angle of the three phases (VECTA, VECTB, VECTC).
    /// </summary>
    static class StateItemDlmsV1Vect
    {
        public static StateItem GetItem(int idItem)
        {
            return StateGroupV1.GetItem(idItem, 9200, new string[] { "VECTA", "VECTA", "VECTA", "VECTB", "VECTB", "VECTB", "VECTC", "VECTC", "VECTC" },
                new int[] { 0, 1, 2, 0, 1, 2, 0, 1, 2 });
        }
    }
}
