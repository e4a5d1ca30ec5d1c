/*
 * Holds one object captured in a profile: the COSEM object, its attribute index, and caption,
 * phase and condition enums. The read-only properties turn these into the host's channel numbers,
 * with Kilo depending on Pqtype. PrfObjectSimple keeps only the object and attribute index.
 */
namespace dlms_vers_v3
{
    public class PrfObject
    {
        public CosemConst.CosemObjectM CosemObj;
        public int AttrIndex;
        public PRF_CAPT Name;
        public PRF_PHASE Phase;
        public PRF_COND Condition;

        public PrfObject()
        {
            // Starts with a new object rather than null, while the enums take their defaults.
            this.CosemObj = new CosemConst.CosemObjectM();
            this.Name = default(PRF_CAPT);
            this.Phase = default(PRF_PHASE);
            this.Condition = default(PRF_COND);
        }

        public static PrfObject Create(CosemConst.CosemObjectM obj, int attrIndex, PRF_CAPT name, PRF_PHASE phase, PRF_COND condition)
        {
            return new PrfObject { CosemObj = obj, Name = name, Phase = phase, Condition = condition, AttrIndex = attrIndex };
        }

        /// <summary>
        /// The host's description of a profile channel holding this object (MC_INFO): group 3,
        /// kilo (10) for energies and powers, and the PQ type the data pages give the quantity and
        /// its phase (energies A+ A- R+ R- 1 to 4; powers P 10-13, Q 14-17, S 6-9; voltages 31,
        /// 34-36; currents 22, 27-29; cos 40, 19-21; frequency 30); 0 for none.
        /// </summary>
        public int Group
        {
            // Always 3, whatever the object.
            get { return 3; }
        }

        public int Kilo
        {
            // Returns 10 only when a PQ type exists and Name lies at or below ENERGY_S_MINUS or at
            // or above POWER_P in PRF_CAPT's declared order. Any object whose Pqtype is 0 gets 0.
            get { return (Pqtype != 0 && (Name <= PRF_CAPT.ENERGY_S_MINUS || Name >= PRF_CAPT.POWER_P)) ? 10 : 0; }
        }

        public int Pqtype
        {
            get
            {
                // Phases outside T0..T3 become -1, which makes every phase-dependent case below
                // return 0.
                int phase = (Phase >= PRF_PHASE.T0 && Phase <= PRF_PHASE.T3) ? (int)Phase : -1;
                // An OBIS code equal to a default-constructed one means no type, and this is
                // checked before the condition or name.
                if (CosemObj.Obis.IsEqual(new CosemConst.ObisCodeM()))
                    return 0;
                // Values derived from energy map only active energy to P (10 + phase) and
                // reactive-plus to Q (14 + phase). For example, ENERGY at phase 3 gives 13.
                if (Condition == PRF_COND.FROM_EN)
                {
                    if (phase < 0)
                        return 0;
                    if (Name == PRF_CAPT.ENERGY)
                        return 10 + phase;
                    if (Name == PRF_CAPT.ENERGY_Q_PLUS)
                        return 14 + phase;
                    return 0;
                }
                switch (Name)
                {
                    // Energies ignore the phase entirely.
                    case PRF_CAPT.ENERGY: return 1;
                    case PRF_CAPT.ENERGY_MINUS: return 2;
                    case PRF_CAPT.ENERGY_Q_PLUS: return 3;
                    case PRF_CAPT.ENERGY_Q_MINUS: return 4;
                    // Powers with phase 2 give P 12, Q 16 and S 8.
                    case PRF_CAPT.POWER_P: return phase < 0 ? 0 : 10 + phase;
                    case PRF_CAPT.POWER_Q: return phase < 0 ? 0 : 14 + phase;
                    case PRF_CAPT.POWER_FULL: return phase < 0 ? 0 : 6 + phase;
                    // Phase 0 maps to a separate total code. Voltage phase 0 gives 31 and phase 1
                    // gives 34 (33 + 1), current phase 1 gives 27, and cos phase 1 gives 19.
                    case PRF_CAPT.VOLTA: return phase < 0 ? 0 : (phase == 0 ? 31 : 33 + phase);
                    case PRF_CAPT.CURRE: return phase < 0 ? 0 : (phase == 0 ? 22 : 26 + phase);
                    case PRF_CAPT.COS: return phase < 0 ? 0 : (phase == 0 ? 40 : 18 + phase);
                    case PRF_CAPT.FREQU: return 30;
                }
                return 0;
            }
        }
    }

    /// <summary>
    /// Carries only the object and attribute index, with no caption, phase or condition.
    /// </summary>
    public class PrfObjectSimple
    {
        public CosemConst.CosemObjectM CosemObj;
        public int AttrIndex;

        public PrfObjectSimple()
        {
            this.CosemObj = new CosemConst.CosemObjectM();
        }

        public static PrfObjectSimple Create(CosemConst.CosemObjectM obj, int attrIndex)
        {
            return new PrfObjectSimple { CosemObj = obj, AttrIndex = attrIndex };
        }
    }
}
