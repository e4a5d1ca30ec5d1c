/*
 * Builds a fixed catalogue of profile descriptors as public static fields. Each field comes from
 * one PrfObject.Create call that takes five arguments: the CeX07_Obises.CeX07 member with the same
 * name as the field, the constant 2, a PRF_CAPT capture category, a PRF_PHASE and a PRF_COND. The
 * type initializer builds them in textual order, so callers read ready, shared instances and never
 * construct PrfObjects themselves. The first region holds INITIAL energy entries, FROM_EN entries
 * and MIN/MID/MAX statistics. The second region holds MID_KV entries per phase and for neutral.
 * Suffixes map to phases: _L1 to _L3 give T1 to T3, _N gives NEUTRAL, and no suffix gives T0,
 * except frequency, which uses OUT.
 */
namespace dlms_vers_v3
{
    /// <summary>
    /// All state is static, and no initializer reads another field of this class. Reordering
    /// declarations therefore changes only the order of the Create calls, never the arguments any
    /// field receives. Checked across every entry, no two fields share the same capture, phase and
    /// condition triple. A new entry should pick a triple not already used here, and the CeX07
    /// member of its own name. If any Create call throws, the whole type initializer fails, and
    /// every later access to any field of this class raises TypeInitializationException. The fields
    /// are not readonly, so assigning one replaces that descriptor for every later reader.
    /// </summary>
    public class PrfObjects
    {
        /// <summary>
        /// Does nothing. Every descriptor lives in static fields, so an instance carries no data of
        /// its own. Creating one does not rebuild the catalogue, which the type initializer builds
        /// once.
        /// </summary>
        public PrfObjects()
        {
        }

        #region ПРОФИЛЬ
        /// <summary>
        /// Totals use PRF_PHASE.T0 with PRF_COND.INITIAL, and the capture follows the quantity. The
        /// active-plus entry takes PRF_CAPT.ENERGY, not a member named after P_PLUS, while the
        /// other three take ENERGY_MINUS, ENERGY_Q_PLUS and ENERGY_Q_MINUS. Traced: ENERGY_Q_MINUS
        /// becomes Create(CeX07.ENERGY_Q_MINUS, 2, ENERGY_Q_MINUS, T0, INITIAL).
        /// </summary>
        public static PrfObject ENERGY_P_PLUS = PrfObject.Create(CeX07_Obises.CeX07.ENERGY_P_PLUS, 2, PRF_CAPT.ENERGY, PRF_PHASE.T0, PRF_COND.INITIAL);
        public static PrfObject ENERGY_P_MINUS = PrfObject.Create(CeX07_Obises.CeX07.ENERGY_P_MINUS, 2, PRF_CAPT.ENERGY_MINUS, PRF_PHASE.T0, PRF_COND.INITIAL);
        public static PrfObject ENERGY_Q_PLUS = PrfObject.Create(CeX07_Obises.CeX07.ENERGY_Q_PLUS, 2, PRF_CAPT.ENERGY_Q_PLUS, PRF_PHASE.T0, PRF_COND.INITIAL);
        public static PrfObject ENERGY_Q_MINUS = PrfObject.Create(CeX07_Obises.CeX07.ENERGY_Q_MINUS, 2, PRF_CAPT.ENERGY_Q_MINUS, PRF_PHASE.T0, PRF_COND.INITIAL);

        /// <summary>
        /// Per-phase entries keep the capture and INITIAL condition of their total and change only
        /// the phase. For example, ENERGY_P_PLUS_L2 becomes Create(CeX07.ENERGY_P_PLUS_L2, 2,
        /// ENERGY, T2, INITIAL). No INITIAL entry anywhere in this class uses NEUTRAL.
        /// </summary>
        public static PrfObject ENERGY_P_PLUS_L1 = PrfObject.Create(CeX07_Obises.CeX07.ENERGY_P_PLUS_L1, 2, PRF_CAPT.ENERGY, PRF_PHASE.T1, PRF_COND.INITIAL);
        public static PrfObject ENERGY_P_PLUS_L2 = PrfObject.Create(CeX07_Obises.CeX07.ENERGY_P_PLUS_L2, 2, PRF_CAPT.ENERGY, PRF_PHASE.T2, PRF_COND.INITIAL);
        public static PrfObject ENERGY_P_PLUS_L3 = PrfObject.Create(CeX07_Obises.CeX07.ENERGY_P_PLUS_L3, 2, PRF_CAPT.ENERGY, PRF_PHASE.T3, PRF_COND.INITIAL);
        /// <summary>
        /// Only the capture, ENERGY_MINUS instead of ENERGY, separates these from
        /// ENERGY_P_PLUS_L1..L3 above; the phase and condition are identical.
        /// </summary>
        public static PrfObject ENERGY_P_MINUS_L1 = PrfObject.Create(CeX07_Obises.CeX07.ENERGY_P_MINUS_L1, 2, PRF_CAPT.ENERGY_MINUS, PRF_PHASE.T1, PRF_COND.INITIAL);
        public static PrfObject ENERGY_P_MINUS_L2 = PrfObject.Create(CeX07_Obises.CeX07.ENERGY_P_MINUS_L2, 2, PRF_CAPT.ENERGY_MINUS, PRF_PHASE.T2, PRF_COND.INITIAL);
        public static PrfObject ENERGY_P_MINUS_L3 = PrfObject.Create(CeX07_Obises.CeX07.ENERGY_P_MINUS_L3, 2, PRF_CAPT.ENERGY_MINUS, PRF_PHASE.T3, PRF_COND.INITIAL);

        /// <summary>
        /// ENERGY_Q_PLUS per phase. The matching ENERGY_Q_MINUS_L1..L3 fields are declared further
        /// down, after the POWER_S blocks, and are only built later in the initializer's sequence.
        /// </summary>
        public static PrfObject ENERGY_Q_PLUS_L1 = PrfObject.Create(CeX07_Obises.CeX07.ENERGY_Q_PLUS_L1, 2, PRF_CAPT.ENERGY_Q_PLUS, PRF_PHASE.T1, PRF_COND.INITIAL);
        public static PrfObject ENERGY_Q_PLUS_L2 = PrfObject.Create(CeX07_Obises.CeX07.ENERGY_Q_PLUS_L2, 2, PRF_CAPT.ENERGY_Q_PLUS, PRF_PHASE.T2, PRF_COND.INITIAL);
        public static PrfObject ENERGY_Q_PLUS_L3 = PrfObject.Create(CeX07_Obises.CeX07.ENERGY_Q_PLUS_L3, 2, PRF_CAPT.ENERGY_Q_PLUS, PRF_PHASE.T3, PRF_COND.INITIAL);

        /// <summary>
        /// These use the capture members ENERGY_S_PLUS and ENERGY_S_MINUS, which the POWER_S
        /// entries below reuse. The INITIAL condition alone keeps ENERGY_S_PLUS, with triple
        /// (ENERGY_S_PLUS, T0, INITIAL), apart from POWER_S_PLUS, with triple (ENERGY_S_PLUS, T0,
        /// FROM_EN).
        /// </summary>
        public static PrfObject ENERGY_S_PLUS = PrfObject.Create(CeX07_Obises.CeX07.ENERGY_S_PLUS, 2, PRF_CAPT.ENERGY_S_PLUS, PRF_PHASE.T0, PRF_COND.INITIAL);
        public static PrfObject ENERGY_S_MINUS = PrfObject.Create(CeX07_Obises.CeX07.ENERGY_S_MINUS, 2, PRF_CAPT.ENERGY_S_MINUS, PRF_PHASE.T0, PRF_COND.INITIAL);

        /// <summary>
        /// S-plus per phase: capture ENERGY_S_PLUS and INITIAL as in the total, with the phase
        /// taken from the _L suffix.
        /// </summary>
        public static PrfObject ENERGY_S_PLUS_L1 = PrfObject.Create(CeX07_Obises.CeX07.ENERGY_S_PLUS_L1, 2, PRF_CAPT.ENERGY_S_PLUS, PRF_PHASE.T1, PRF_COND.INITIAL);
        public static PrfObject ENERGY_S_PLUS_L2 = PrfObject.Create(CeX07_Obises.CeX07.ENERGY_S_PLUS_L2, 2, PRF_CAPT.ENERGY_S_PLUS, PRF_PHASE.T2, PRF_COND.INITIAL);
        public static PrfObject ENERGY_S_PLUS_L3 = PrfObject.Create(CeX07_Obises.CeX07.ENERGY_S_PLUS_L3, 2, PRF_CAPT.ENERGY_S_PLUS, PRF_PHASE.T3, PRF_COND.INITIAL);
        /// <summary>
        /// S-minus per phase mirrors the plus group with capture ENERGY_S_MINUS. ENERGY_S_MINUS_L3,
        /// for example, is (ENERGY_S_MINUS, T3, INITIAL).
        /// </summary>
        public static PrfObject ENERGY_S_MINUS_L1 = PrfObject.Create(CeX07_Obises.CeX07.ENERGY_S_MINUS_L1, 2, PRF_CAPT.ENERGY_S_MINUS, PRF_PHASE.T1, PRF_COND.INITIAL);
        public static PrfObject ENERGY_S_MINUS_L2 = PrfObject.Create(CeX07_Obises.CeX07.ENERGY_S_MINUS_L2, 2, PRF_CAPT.ENERGY_S_MINUS, PRF_PHASE.T2, PRF_COND.INITIAL);
        public static PrfObject ENERGY_S_MINUS_L3 = PrfObject.Create(CeX07_Obises.CeX07.ENERGY_S_MINUS_L3, 2, PRF_CAPT.ENERGY_S_MINUS, PRF_PHASE.T3, PRF_COND.INITIAL);

        /// <summary>
        /// The POWER_S entries reuse the energy capture categories and differ from the ENERGY_S
        /// entries only by PRF_COND.FROM_EN. This block also has _N members with PRF_PHASE.NEUTRAL,
        /// which the ENERGY_S entries lack. Traced: POWER_S_MINUS_N is (ENERGY_S_MINUS, NEUTRAL,
        /// FROM_EN).
        /// </summary>
        public static PrfObject POWER_S_PLUS_N = PrfObject.Create(CeX07_Obises.CeX07.POWER_S_PLUS_N, 2, PRF_CAPT.ENERGY_S_PLUS, PRF_PHASE.NEUTRAL, PRF_COND.FROM_EN);
        public static PrfObject POWER_S_MINUS_N = PrfObject.Create(CeX07_Obises.CeX07.POWER_S_MINUS_N, 2, PRF_CAPT.ENERGY_S_MINUS, PRF_PHASE.NEUTRAL, PRF_COND.FROM_EN);

        /// <summary>
        /// POWER_S totals at T0 are declared after the neutral pair. Since no initializer depends
        /// on another, this placement has no effect on their values.
        /// </summary>
        public static PrfObject POWER_S_PLUS = PrfObject.Create(CeX07_Obises.CeX07.POWER_S_PLUS, 2, PRF_CAPT.ENERGY_S_PLUS, PRF_PHASE.T0, PRF_COND.FROM_EN);
        public static PrfObject POWER_S_MINUS = PrfObject.Create(CeX07_Obises.CeX07.POWER_S_MINUS, 2, PRF_CAPT.ENERGY_S_MINUS, PRF_PHASE.T0, PRF_COND.FROM_EN);

        /// <summary>
        /// Per-phase POWER_S entries pair one to one with ENERGY_S_*_Ln, swapping INITIAL for
        /// FROM_EN. POWER_S_PLUS_L3 is (ENERGY_S_PLUS, T3, FROM_EN), whereas ENERGY_S_PLUS_L3 is
        /// (ENERGY_S_PLUS, T3, INITIAL).
        /// </summary>
        public static PrfObject POWER_S_PLUS_L1 = PrfObject.Create(CeX07_Obises.CeX07.POWER_S_PLUS_L1, 2, PRF_CAPT.ENERGY_S_PLUS, PRF_PHASE.T1, PRF_COND.FROM_EN);
        public static PrfObject POWER_S_PLUS_L2 = PrfObject.Create(CeX07_Obises.CeX07.POWER_S_PLUS_L2, 2, PRF_CAPT.ENERGY_S_PLUS, PRF_PHASE.T2, PRF_COND.FROM_EN);
        public static PrfObject POWER_S_PLUS_L3 = PrfObject.Create(CeX07_Obises.CeX07.POWER_S_PLUS_L3, 2, PRF_CAPT.ENERGY_S_PLUS, PRF_PHASE.T3, PRF_COND.FROM_EN);
        public static PrfObject POWER_S_MINUS_L1 = PrfObject.Create(CeX07_Obises.CeX07.POWER_S_MINUS_L1, 2, PRF_CAPT.ENERGY_S_MINUS, PRF_PHASE.T1, PRF_COND.FROM_EN);
        public static PrfObject POWER_S_MINUS_L2 = PrfObject.Create(CeX07_Obises.CeX07.POWER_S_MINUS_L2, 2, PRF_CAPT.ENERGY_S_MINUS, PRF_PHASE.T2, PRF_COND.FROM_EN);
        public static PrfObject POWER_S_MINUS_L3 = PrfObject.Create(CeX07_Obises.CeX07.POWER_S_MINUS_L3, 2, PRF_CAPT.ENERGY_S_MINUS, PRF_PHASE.T3, PRF_COND.FROM_EN);

        /// <summary>
        /// This completes the INITIAL set. Counting the groups above, each of ENERGY, ENERGY_MINUS,
        /// ENERGY_Q_PLUS, ENERGY_Q_MINUS, ENERGY_S_PLUS and ENERGY_S_MINUS now has INITIAL entries
        /// for T0 through T3.
        /// </summary>
        public static PrfObject ENERGY_Q_MINUS_L1 = PrfObject.Create(CeX07_Obises.CeX07.ENERGY_Q_MINUS_L1, 2, PRF_CAPT.ENERGY_Q_MINUS, PRF_PHASE.T1, PRF_COND.INITIAL);
        public static PrfObject ENERGY_Q_MINUS_L2 = PrfObject.Create(CeX07_Obises.CeX07.ENERGY_Q_MINUS_L2, 2, PRF_CAPT.ENERGY_Q_MINUS, PRF_PHASE.T2, PRF_COND.INITIAL);
        public static PrfObject ENERGY_Q_MINUS_L3 = PrfObject.Create(CeX07_Obises.CeX07.ENERGY_Q_MINUS_L3, 2, PRF_CAPT.ENERGY_Q_MINUS, PRF_PHASE.T3, PRF_COND.INITIAL);

        /// <summary>
        /// Frequency is the only quantity that uses PRF_PHASE.OUT, and it has no per-phase or
        /// neutral entries. The condition alone tells these four apart; FREQU_MAX, for example, is
        /// (FREQU, OUT, MAX).
        /// </summary>
        public static PrfObject FREQU_MIN = PrfObject.Create(CeX07_Obises.CeX07.FREQU_MIN, 2, PRF_CAPT.FREQU, PRF_PHASE.OUT, PRF_COND.MIN);
        public static PrfObject FREQU_MID = PrfObject.Create(CeX07_Obises.CeX07.FREQU_MID, 2, PRF_CAPT.FREQU, PRF_PHASE.OUT, PRF_COND.MID);
        public static PrfObject FREQU_MAX = PrfObject.Create(CeX07_Obises.CeX07.FREQU_MAX, 2, PRF_CAPT.FREQU, PRF_PHASE.OUT, PRF_COND.MAX);
        /// <summary>
        /// FREQU_MID_KV and COS_MID_KV sit in the first region, although every other MID_KV entry
        /// is in the second. #region is ignored by the compiler, so this placement changes nothing.
        /// </summary>
        public static PrfObject FREQU_MID_KV = PrfObject.Create(CeX07_Obises.CeX07.FREQU_MID_KV, 2, PRF_CAPT.FREQU, PRF_PHASE.OUT, PRF_COND.MID_KV);

        /// <summary>
        /// No VOLTA field in this class uses T0; voltage starts at T1. Each phase gets MIN, MID and
        /// MAX, so VOLTA_MAX_L1 is (VOLTA, T1, MAX).
        /// </summary>
        public static PrfObject VOLTA_MIN_L1 = PrfObject.Create(CeX07_Obises.CeX07.VOLTA_MIN_L1, 2, PRF_CAPT.VOLTA, PRF_PHASE.T1, PRF_COND.MIN);
        public static PrfObject VOLTA_MID_L1 = PrfObject.Create(CeX07_Obises.CeX07.VOLTA_MID_L1, 2, PRF_CAPT.VOLTA, PRF_PHASE.T1, PRF_COND.MID);
        public static PrfObject VOLTA_MAX_L1 = PrfObject.Create(CeX07_Obises.CeX07.VOLTA_MAX_L1, 2, PRF_CAPT.VOLTA, PRF_PHASE.T1, PRF_COND.MAX);

        /// <summary>
        /// L2 and L3 repeat the L1 pattern with T2 and T3. Only the phase changes within a
        /// condition, so VOLTA_MID_L3 is (VOLTA, T3, MID).
        /// </summary>
        public static PrfObject VOLTA_MIN_L2 = PrfObject.Create(CeX07_Obises.CeX07.VOLTA_MIN_L2, 2, PRF_CAPT.VOLTA, PRF_PHASE.T2, PRF_COND.MIN);
        public static PrfObject VOLTA_MID_L2 = PrfObject.Create(CeX07_Obises.CeX07.VOLTA_MID_L2, 2, PRF_CAPT.VOLTA, PRF_PHASE.T2, PRF_COND.MID);
        public static PrfObject VOLTA_MAX_L2 = PrfObject.Create(CeX07_Obises.CeX07.VOLTA_MAX_L2, 2, PRF_CAPT.VOLTA, PRF_PHASE.T2, PRF_COND.MAX);
        public static PrfObject VOLTA_MIN_L3 = PrfObject.Create(CeX07_Obises.CeX07.VOLTA_MIN_L3, 2, PRF_CAPT.VOLTA, PRF_PHASE.T3, PRF_COND.MIN);
        public static PrfObject VOLTA_MID_L3 = PrfObject.Create(CeX07_Obises.CeX07.VOLTA_MID_L3, 2, PRF_CAPT.VOLTA, PRF_PHASE.T3, PRF_COND.MID);
        public static PrfObject VOLTA_MAX_L3 = PrfObject.Create(CeX07_Obises.CeX07.VOLTA_MAX_L3, 2, PRF_CAPT.VOLTA, PRF_PHASE.T3, PRF_COND.MAX);

        /// <summary>
        /// Neutral voltage uses PRF_PHASE.NEUTRAL with the same three conditions. Its MID_KV
        /// counterpart, VOLTA_MID_KV_N, is declared in the second region.
        /// </summary>
        public static PrfObject VOLTA_MIN_N = PrfObject.Create(CeX07_Obises.CeX07.VOLTA_MIN_N, 2, PRF_CAPT.VOLTA, PRF_PHASE.NEUTRAL, PRF_COND.MIN);
        public static PrfObject VOLTA_MID_N = PrfObject.Create(CeX07_Obises.CeX07.VOLTA_MID_N, 2, PRF_CAPT.VOLTA, PRF_PHASE.NEUTRAL, PRF_COND.MID);
        public static PrfObject VOLTA_MAX_N = PrfObject.Create(CeX07_Obises.CeX07.VOLTA_MAX_N, 2, PRF_CAPT.VOLTA, PRF_PHASE.NEUTRAL, PRF_COND.MAX);

        /// <summary>
        /// Current follows the voltage layout with capture CURRE: no T0 field, and MIN, MID and MAX
        /// for each of T1 to T3 and for NEUTRAL. CURRE_MIN_L1, for example, is (CURRE, T1, MIN).
        /// </summary>
        public static PrfObject CURRE_MIN_L1 = PrfObject.Create(CeX07_Obises.CeX07.CURRE_MIN_L1, 2, PRF_CAPT.CURRE, PRF_PHASE.T1, PRF_COND.MIN);
        public static PrfObject CURRE_MID_L1 = PrfObject.Create(CeX07_Obises.CeX07.CURRE_MID_L1, 2, PRF_CAPT.CURRE, PRF_PHASE.T1, PRF_COND.MID);
        public static PrfObject CURRE_MAX_L1 = PrfObject.Create(CeX07_Obises.CeX07.CURRE_MAX_L1, 2, PRF_CAPT.CURRE, PRF_PHASE.T1, PRF_COND.MAX);

        public static PrfObject CURRE_MIN_L2 = PrfObject.Create(CeX07_Obises.CeX07.CURRE_MIN_L2, 2, PRF_CAPT.CURRE, PRF_PHASE.T2, PRF_COND.MIN);
        public static PrfObject CURRE_MID_L2 = PrfObject.Create(CeX07_Obises.CeX07.CURRE_MID_L2, 2, PRF_CAPT.CURRE, PRF_PHASE.T2, PRF_COND.MID);
        public static PrfObject CURRE_MAX_L2 = PrfObject.Create(CeX07_Obises.CeX07.CURRE_MAX_L2, 2, PRF_CAPT.CURRE, PRF_PHASE.T2, PRF_COND.MAX);
        
        public static PrfObject CURRE_MIN_L3 = PrfObject.Create(CeX07_Obises.CeX07.CURRE_MIN_L3, 2, PRF_CAPT.CURRE, PRF_PHASE.T3, PRF_COND.MIN);
        public static PrfObject CURRE_MID_L3 = PrfObject.Create(CeX07_Obises.CeX07.CURRE_MID_L3, 2, PRF_CAPT.CURRE, PRF_PHASE.T3, PRF_COND.MID);
        public static PrfObject CURRE_MAX_L3 = PrfObject.Create(CeX07_Obises.CeX07.CURRE_MAX_L3, 2, PRF_CAPT.CURRE, PRF_PHASE.T3, PRF_COND.MAX);

        /// <summary>
        /// Neutral current statistics. CURRE_MID_KV_N in the second region adds the fourth
        /// condition for NEUTRAL.
        /// </summary>
        public static PrfObject CURRE_MIN_N = PrfObject.Create(CeX07_Obises.CeX07.CURRE_MIN_N, 2, PRF_CAPT.CURRE, PRF_PHASE.NEUTRAL, PRF_COND.MIN);
        public static PrfObject CURRE_MID_N = PrfObject.Create(CeX07_Obises.CeX07.CURRE_MID_N, 2, PRF_CAPT.CURRE, PRF_PHASE.NEUTRAL, PRF_COND.MID);
        public static PrfObject CURRE_MAX_N = PrfObject.Create(CeX07_Obises.CeX07.CURRE_MAX_N, 2, PRF_CAPT.CURRE, PRF_PHASE.NEUTRAL, PRF_COND.MAX);

        /// <summary>
        /// Unlike voltage and current, power factor has T0 entries, and among them COS_MID_KV is
        /// the only MID_KV total for COS. MID is declared before MIN here, which affects only the
        /// order of the Create calls.
        /// </summary>
        public static PrfObject COS_MID = PrfObject.Create(CeX07_Obises.CeX07.COS_MID, 2, PRF_CAPT.COS, PRF_PHASE.T0, PRF_COND.MID);
        public static PrfObject COS_MIN = PrfObject.Create(CeX07_Obises.CeX07.COS_MIN, 2, PRF_CAPT.COS, PRF_PHASE.T0, PRF_COND.MIN);
        public static PrfObject COS_MAX = PrfObject.Create(CeX07_Obises.CeX07.COS_MAX, 2, PRF_CAPT.COS, PRF_PHASE.T0, PRF_COND.MAX);
        public static PrfObject COS_MID_KV = PrfObject.Create(CeX07_Obises.CeX07.COS_MID_KV, 2, PRF_CAPT.COS, PRF_PHASE.T0, PRF_COND.MID_KV);

        /// <summary>
        /// Per-phase power factor with three conditions per phase; COS_MIN_L1 is (COS, T1, MIN).
        /// The per-phase MID_KV COS entries are in the second region.
        /// </summary>
        public static PrfObject COS_MIN_L1 = PrfObject.Create(CeX07_Obises.CeX07.COS_MIN_L1, 2, PRF_CAPT.COS, PRF_PHASE.T1, PRF_COND.MIN);
        public static PrfObject COS_MID_L1 = PrfObject.Create(CeX07_Obises.CeX07.COS_MID_L1, 2, PRF_CAPT.COS, PRF_PHASE.T1, PRF_COND.MID);
        public static PrfObject COS_MAX_L1 = PrfObject.Create(CeX07_Obises.CeX07.COS_MAX_L1, 2, PRF_CAPT.COS, PRF_PHASE.T1, PRF_COND.MAX);

        public static PrfObject COS_MIN_L2 = PrfObject.Create(CeX07_Obises.CeX07.COS_MIN_L2, 2, PRF_CAPT.COS, PRF_PHASE.T2, PRF_COND.MIN);
        public static PrfObject COS_MID_L2 = PrfObject.Create(CeX07_Obises.CeX07.COS_MID_L2, 2, PRF_CAPT.COS, PRF_PHASE.T2, PRF_COND.MID);
        public static PrfObject COS_MAX_L2 = PrfObject.Create(CeX07_Obises.CeX07.COS_MAX_L2, 2, PRF_CAPT.COS, PRF_PHASE.T2, PRF_COND.MAX);
        public static PrfObject COS_MIN_L3 = PrfObject.Create(CeX07_Obises.CeX07.COS_MIN_L3, 2, PRF_CAPT.COS, PRF_PHASE.T3, PRF_COND.MIN);
        public static PrfObject COS_MID_L3 = PrfObject.Create(CeX07_Obises.CeX07.COS_MID_L3, 2, PRF_CAPT.COS, PRF_PHASE.T3, PRF_COND.MID);
        public static PrfObject COS_MAX_L3 = PrfObject.Create(CeX07_Obises.CeX07.COS_MAX_L3, 2, PRF_CAPT.COS, PRF_PHASE.T3, PRF_COND.MAX);
        /// <summary>
        /// Neutral power factor closes the COS entries of the first region. COS_MID_KV_N, the
        /// neutral MID_KV member, appears at the end of the second region.
        /// </summary>
        public static PrfObject COS_MIN_N = PrfObject.Create(CeX07_Obises.CeX07.COS_MIN_N, 2, PRF_CAPT.COS, PRF_PHASE.NEUTRAL, PRF_COND.MIN);
        public static PrfObject COS_MID_N = PrfObject.Create(CeX07_Obises.CeX07.COS_MID_N, 2, PRF_CAPT.COS, PRF_PHASE.NEUTRAL, PRF_COND.MID);
        public static PrfObject COS_MAX_N = PrfObject.Create(CeX07_Obises.CeX07.COS_MAX_N, 2, PRF_CAPT.COS, PRF_PHASE.NEUTRAL, PRF_COND.MAX);

        /// <summary>
        /// Active power statistics under PRF_CAPT.POWER_P at T0. These are separate from the
        /// POWER_P_FROM_EN entries further down, which use the ENERGY capture and the FROM_EN
        /// condition instead.
        /// </summary>
        public static PrfObject POWER_P_MIN = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_MIN, 2, PRF_CAPT.POWER_P, PRF_PHASE.T0, PRF_COND.MIN);
        public static PrfObject POWER_P_MID = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_MID, 2, PRF_CAPT.POWER_P, PRF_PHASE.T0, PRF_COND.MID);
        public static PrfObject POWER_P_MAX = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_MAX, 2, PRF_CAPT.POWER_P, PRF_PHASE.T0, PRF_COND.MAX);

        /// <summary>
        /// Per-phase active power. Each triple differs from the total only in phase, so
        /// POWER_P_MAX_L1 is (POWER_P, T1, MAX).
        /// </summary>
        public static PrfObject POWER_P_MIN_L1 = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_MIN_L1, 2, PRF_CAPT.POWER_P, PRF_PHASE.T1, PRF_COND.MIN);
        public static PrfObject POWER_P_MID_L1 = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_MID_L1, 2, PRF_CAPT.POWER_P, PRF_PHASE.T1, PRF_COND.MID);
        public static PrfObject POWER_P_MAX_L1 = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_MAX_L1, 2, PRF_CAPT.POWER_P, PRF_PHASE.T1, PRF_COND.MAX);

        public static PrfObject POWER_P_MIN_L2 = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_MIN_L2, 2, PRF_CAPT.POWER_P, PRF_PHASE.T2, PRF_COND.MIN);
        public static PrfObject POWER_P_MID_L2 = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_MID_L2, 2, PRF_CAPT.POWER_P, PRF_PHASE.T2, PRF_COND.MID);
        public static PrfObject POWER_P_MAX_L2 = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_MAX_L2, 2, PRF_CAPT.POWER_P, PRF_PHASE.T2, PRF_COND.MAX);
        public static PrfObject POWER_P_MIN_L3 = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_MIN_L3, 2, PRF_CAPT.POWER_P, PRF_PHASE.T3, PRF_COND.MIN);
        public static PrfObject POWER_P_MID_L3 = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_MID_L3, 2, PRF_CAPT.POWER_P, PRF_PHASE.T3, PRF_COND.MID);
        public static PrfObject POWER_P_MAX_L3 = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_MAX_L3, 2, PRF_CAPT.POWER_P, PRF_PHASE.T3, PRF_COND.MAX);
        /// <summary>
        /// Neutral active power with MIN, MID and MAX. POWER_P_MID_KV_N later supplies the MID_KV
        /// condition for NEUTRAL.
        /// </summary>
        public static PrfObject POWER_P_MIN_N = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_MIN_N, 2, PRF_CAPT.POWER_P, PRF_PHASE.NEUTRAL, PRF_COND.MIN);
        public static PrfObject POWER_P_MID_N = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_MID_N, 2, PRF_CAPT.POWER_P, PRF_PHASE.NEUTRAL, PRF_COND.MID);
        public static PrfObject POWER_P_MAX_N = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_MAX_N, 2, PRF_CAPT.POWER_P, PRF_PHASE.NEUTRAL, PRF_COND.MAX);

        /// <summary>
        /// Reactive power repeats the POWER_P layout under PRF_CAPT.POWER_Q: T0, T1 to T3 and
        /// NEUTRAL, each with MIN, MID and MAX.
        /// </summary>
        public static PrfObject POWER_Q_MIN = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_MIN, 2, PRF_CAPT.POWER_Q, PRF_PHASE.T0, PRF_COND.MIN);
        public static PrfObject POWER_Q_MID = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_MID, 2, PRF_CAPT.POWER_Q, PRF_PHASE.T0, PRF_COND.MID);
        public static PrfObject POWER_Q_MAX = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_MAX, 2, PRF_CAPT.POWER_Q, PRF_PHASE.T0, PRF_COND.MAX);

        /// <summary>
        /// Per-phase reactive power; POWER_Q_MID_L2 is (POWER_Q, T2, MID). The grouping matches the
        /// active power block line for line.
        /// </summary>
        public static PrfObject POWER_Q_MIN_L1 = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_MIN_L1, 2, PRF_CAPT.POWER_Q, PRF_PHASE.T1, PRF_COND.MIN);
        public static PrfObject POWER_Q_MID_L1 = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_MID_L1, 2, PRF_CAPT.POWER_Q, PRF_PHASE.T1, PRF_COND.MID);
        public static PrfObject POWER_Q_MAX_L1 = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_MAX_L1, 2, PRF_CAPT.POWER_Q, PRF_PHASE.T1, PRF_COND.MAX);

        public static PrfObject POWER_Q_MIN_L2 = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_MIN_L2, 2, PRF_CAPT.POWER_Q, PRF_PHASE.T2, PRF_COND.MIN);
        public static PrfObject POWER_Q_MID_L2 = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_MID_L2, 2, PRF_CAPT.POWER_Q, PRF_PHASE.T2, PRF_COND.MID);
        public static PrfObject POWER_Q_MAX_L2 = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_MAX_L2, 2, PRF_CAPT.POWER_Q, PRF_PHASE.T2, PRF_COND.MAX);
        public static PrfObject POWER_Q_MIN_L3 = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_MIN_L3, 2, PRF_CAPT.POWER_Q, PRF_PHASE.T3, PRF_COND.MIN);
        public static PrfObject POWER_Q_MID_L3 = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_MID_L3, 2, PRF_CAPT.POWER_Q, PRF_PHASE.T3, PRF_COND.MID);
        public static PrfObject POWER_Q_MAX_L3 = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_MAX_L3, 2, PRF_CAPT.POWER_Q, PRF_PHASE.T3, PRF_COND.MAX);
        public static PrfObject POWER_Q_MIN_N = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_MIN_N, 2, PRF_CAPT.POWER_Q, PRF_PHASE.NEUTRAL, PRF_COND.MIN);
        public static PrfObject POWER_Q_MID_N = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_MID_N, 2, PRF_CAPT.POWER_Q, PRF_PHASE.NEUTRAL, PRF_COND.MID);
        public static PrfObject POWER_Q_MAX_N = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_MAX_N, 2, PRF_CAPT.POWER_Q, PRF_PHASE.NEUTRAL, PRF_COND.MAX);

        /// <summary>
        /// POWER_FULL statistics follow the same T0, per-phase and neutral layout as POWER_P and
        /// POWER_Q, with capture POWER_FULL.
        /// </summary>
        public static PrfObject POWER_FULL_MIN = PrfObject.Create(CeX07_Obises.CeX07.POWER_FULL_MIN, 2, PRF_CAPT.POWER_FULL, PRF_PHASE.T0, PRF_COND.MIN);
        public static PrfObject POWER_FULL_MID = PrfObject.Create(CeX07_Obises.CeX07.POWER_FULL_MID, 2, PRF_CAPT.POWER_FULL, PRF_PHASE.T0, PRF_COND.MID);
        public static PrfObject POWER_FULL_MAX = PrfObject.Create(CeX07_Obises.CeX07.POWER_FULL_MAX, 2, PRF_CAPT.POWER_FULL, PRF_PHASE.T0, PRF_COND.MAX);

        /// <summary>
        /// Per-phase POWER_FULL entries; POWER_FULL_MIN_L3 is (POWER_FULL, T3, MIN). The MID_KV
        /// variants of these are in the second region.
        /// </summary>
        public static PrfObject POWER_FULL_MIN_L1 = PrfObject.Create(CeX07_Obises.CeX07.POWER_FULL_MIN_L1, 2, PRF_CAPT.POWER_FULL, PRF_PHASE.T1, PRF_COND.MIN);
        public static PrfObject POWER_FULL_MID_L1 = PrfObject.Create(CeX07_Obises.CeX07.POWER_FULL_MID_L1, 2, PRF_CAPT.POWER_FULL, PRF_PHASE.T1, PRF_COND.MID);
        public static PrfObject POWER_FULL_MAX_L1 = PrfObject.Create(CeX07_Obises.CeX07.POWER_FULL_MAX_L1, 2, PRF_CAPT.POWER_FULL, PRF_PHASE.T1, PRF_COND.MAX);

        public static PrfObject POWER_FULL_MIN_L2 = PrfObject.Create(CeX07_Obises.CeX07.POWER_FULL_MIN_L2, 2, PRF_CAPT.POWER_FULL, PRF_PHASE.T2, PRF_COND.MIN);
        public static PrfObject POWER_FULL_MID_L2 = PrfObject.Create(CeX07_Obises.CeX07.POWER_FULL_MID_L2, 2, PRF_CAPT.POWER_FULL, PRF_PHASE.T2, PRF_COND.MID);
        public static PrfObject POWER_FULL_MAX_L2 = PrfObject.Create(CeX07_Obises.CeX07.POWER_FULL_MAX_L2, 2, PRF_CAPT.POWER_FULL, PRF_PHASE.T2, PRF_COND.MAX);
        public static PrfObject POWER_FULL_MIN_L3 = PrfObject.Create(CeX07_Obises.CeX07.POWER_FULL_MIN_L3, 2, PRF_CAPT.POWER_FULL, PRF_PHASE.T3, PRF_COND.MIN);
        public static PrfObject POWER_FULL_MID_L3 = PrfObject.Create(CeX07_Obises.CeX07.POWER_FULL_MID_L3, 2, PRF_CAPT.POWER_FULL, PRF_PHASE.T3, PRF_COND.MID);
        public static PrfObject POWER_FULL_MAX_L3 = PrfObject.Create(CeX07_Obises.CeX07.POWER_FULL_MAX_L3, 2, PRF_CAPT.POWER_FULL, PRF_PHASE.T3, PRF_COND.MAX);
        public static PrfObject POWER_FULL_MIN_N = PrfObject.Create(CeX07_Obises.CeX07.POWER_FULL_MIN_N, 2, PRF_CAPT.POWER_FULL, PRF_PHASE.NEUTRAL, PRF_COND.MIN);
        public static PrfObject POWER_FULL_MID_N = PrfObject.Create(CeX07_Obises.CeX07.POWER_FULL_MID_N, 2, PRF_CAPT.POWER_FULL, PRF_PHASE.NEUTRAL, PRF_COND.MID);
        public static PrfObject POWER_FULL_MAX_N = PrfObject.Create(CeX07_Obises.CeX07.POWER_FULL_MAX_N, 2, PRF_CAPT.POWER_FULL, PRF_PHASE.NEUTRAL, PRF_COND.MAX);

        /// <summary>
        /// These FROM_EN entries take PRF_CAPT.ENERGY, the same capture as ENERGY_P_PLUS, and cover
        /// T0, T1 to T3 and NEUTRAL. FROM_EN is the only argument that separates POWER_P_FROM_EN,
        /// (ENERGY, T0, FROM_EN), from ENERGY_P_PLUS, (ENERGY, T0, INITIAL).
        /// </summary>
        public static PrfObject POWER_P_FROM_EN = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_FROM_EN, 2, PRF_CAPT.ENERGY, PRF_PHASE.T0, PRF_COND.FROM_EN);
        public static PrfObject POWER_P_FROM_EN_L1 = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_FROM_EN_L1, 2, PRF_CAPT.ENERGY, PRF_PHASE.T1, PRF_COND.FROM_EN);
        public static PrfObject POWER_P_FROM_EN_L2 = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_FROM_EN_L2, 2, PRF_CAPT.ENERGY, PRF_PHASE.T2, PRF_COND.FROM_EN);
        public static PrfObject POWER_P_FROM_EN_L3 = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_FROM_EN_L3, 2, PRF_CAPT.ENERGY, PRF_PHASE.T3, PRF_COND.FROM_EN);
        public static PrfObject POWER_P_FROM_EN_N = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_FROM_EN_N, 2, PRF_CAPT.ENERGY, PRF_PHASE.NEUTRAL, PRF_COND.FROM_EN);

        /// <summary>
        /// Active-minus FROM_EN entries use capture ENERGY_MINUS, mirroring ENERGY_P_MINUS. Traced:
        /// POWER_P_MINUS_FROM_EN_N is (ENERGY_MINUS, NEUTRAL, FROM_EN).
        /// </summary>
        public static PrfObject POWER_P_MINUS_FROM_EN = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_MINUS_FROM_EN, 2, PRF_CAPT.ENERGY_MINUS, PRF_PHASE.T0, PRF_COND.FROM_EN);
        public static PrfObject POWER_P_MINUS_FROM_EN_L1 = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_MINUS_FROM_EN_L1, 2, PRF_CAPT.ENERGY_MINUS, PRF_PHASE.T1, PRF_COND.FROM_EN);
        public static PrfObject POWER_P_MINUS_FROM_EN_L2 = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_MINUS_FROM_EN_L2, 2, PRF_CAPT.ENERGY_MINUS, PRF_PHASE.T2, PRF_COND.FROM_EN);
        public static PrfObject POWER_P_MINUS_FROM_EN_L3 = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_MINUS_FROM_EN_L3, 2, PRF_CAPT.ENERGY_MINUS, PRF_PHASE.T3, PRF_COND.FROM_EN);
        public static PrfObject POWER_P_MINUS_FROM_EN_N = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_MINUS_FROM_EN_N, 2, PRF_CAPT.ENERGY_MINUS, PRF_PHASE.NEUTRAL, PRF_COND.FROM_EN);

        /// <summary>
        /// These take capture ENERGY_Q_PLUS even though their names carry no PLUS. They pair with
        /// ENERGY_Q_PLUS and its per-phase entries the same way POWER_P_FROM_EN pairs with
        /// ENERGY_P_PLUS.
        /// </summary>
        public static PrfObject POWER_Q_FROM_EN = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_FROM_EN, 2, PRF_CAPT.ENERGY_Q_PLUS, PRF_PHASE.T0, PRF_COND.FROM_EN);
        public static PrfObject POWER_Q_FROM_EN_L1 = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_FROM_EN_L1, 2, PRF_CAPT.ENERGY_Q_PLUS, PRF_PHASE.T1, PRF_COND.FROM_EN);
        public static PrfObject POWER_Q_FROM_EN_L2 = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_FROM_EN_L2, 2, PRF_CAPT.ENERGY_Q_PLUS, PRF_PHASE.T2, PRF_COND.FROM_EN);
        public static PrfObject POWER_Q_FROM_EN_L3 = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_FROM_EN_L3, 2, PRF_CAPT.ENERGY_Q_PLUS, PRF_PHASE.T3, PRF_COND.FROM_EN);
        public static PrfObject POWER_Q_FROM_EN_N = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_FROM_EN_N, 2, PRF_CAPT.ENERGY_Q_PLUS, PRF_PHASE.NEUTRAL, PRF_COND.FROM_EN);

        /// <summary>
        /// Reactive-minus FROM_EN entries use ENERGY_Q_MINUS with all five phases. They are the
        /// last FROM_EN group in the class.
        /// </summary>
        public static PrfObject POWER_Q_MINUS_FROM_EN = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_MINUS_FROM_EN, 2, PRF_CAPT.ENERGY_Q_MINUS, PRF_PHASE.T0, PRF_COND.FROM_EN);
        public static PrfObject POWER_Q_MINUS_FROM_EN_L1 = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_MINUS_FROM_EN_L1, 2, PRF_CAPT.ENERGY_Q_MINUS, PRF_PHASE.T1, PRF_COND.FROM_EN);
        public static PrfObject POWER_Q_MINUS_FROM_EN_L2 = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_MINUS_FROM_EN_L2, 2, PRF_CAPT.ENERGY_Q_MINUS, PRF_PHASE.T2, PRF_COND.FROM_EN);
        public static PrfObject POWER_Q_MINUS_FROM_EN_L3 = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_MINUS_FROM_EN_L3, 2, PRF_CAPT.ENERGY_Q_MINUS, PRF_PHASE.T3, PRF_COND.FROM_EN);
        public static PrfObject POWER_Q_MINUS_FROM_EN_N = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_MINUS_FROM_EN_N, 2, PRF_CAPT.ENERGY_Q_MINUS, PRF_PHASE.NEUTRAL, PRF_COND.FROM_EN);
        #endregion

        #region ПРОФИЛЬ С ТАРИФОМ
        /// <summary>
        /// Every entry in this region uses PRF_COND.MID_KV. Voltage and current have only per-phase
        /// and neutral members here, consistent with having no T0 entries in the first region.
        /// </summary>
        public static PrfObject VOLTA_MID_KV_L1 = PrfObject.Create(CeX07_Obises.CeX07.VOLTA_MID_KV_L1, 2, PRF_CAPT.VOLTA, PRF_PHASE.T1, PRF_COND.MID_KV);
        public static PrfObject VOLTA_MID_KV_L2 = PrfObject.Create(CeX07_Obises.CeX07.VOLTA_MID_KV_L2, 2, PRF_CAPT.VOLTA, PRF_PHASE.T2, PRF_COND.MID_KV);
        public static PrfObject VOLTA_MID_KV_L3 = PrfObject.Create(CeX07_Obises.CeX07.VOLTA_MID_KV_L3, 2, PRF_CAPT.VOLTA, PRF_PHASE.T3, PRF_COND.MID_KV);

        /// <summary>
        /// Per-phase MID_KV current; CURRE_MID_KV_L2 is (CURRE, T2, MID_KV). The neutral member is
        /// declared separately near the end.
        /// </summary>
        public static PrfObject CURRE_MID_KV_L1 = PrfObject.Create(CeX07_Obises.CeX07.CURRE_MID_KV_L1, 2, PRF_CAPT.CURRE, PRF_PHASE.T1, PRF_COND.MID_KV);
        public static PrfObject CURRE_MID_KV_L2 = PrfObject.Create(CeX07_Obises.CeX07.CURRE_MID_KV_L2, 2, PRF_CAPT.CURRE, PRF_PHASE.T2, PRF_COND.MID_KV);
        public static PrfObject CURRE_MID_KV_L3 = PrfObject.Create(CeX07_Obises.CeX07.CURRE_MID_KV_L3, 2, PRF_CAPT.CURRE, PRF_PHASE.T3, PRF_COND.MID_KV);

        /// <summary>
        /// Per-phase MID_KV power factor. The T0 member, COS_MID_KV, is declared in the first
        /// region next to the other COS totals.
        /// </summary>
        public static PrfObject COS_MID_KV_L1 = PrfObject.Create(CeX07_Obises.CeX07.COS_MID_KV_L1, 2, PRF_CAPT.COS, PRF_PHASE.T1, PRF_COND.MID_KV);
        public static PrfObject COS_MID_KV_L2 = PrfObject.Create(CeX07_Obises.CeX07.COS_MID_KV_L2, 2, PRF_CAPT.COS, PRF_PHASE.T2, PRF_COND.MID_KV);
        public static PrfObject COS_MID_KV_L3 = PrfObject.Create(CeX07_Obises.CeX07.COS_MID_KV_L3, 2, PRF_CAPT.COS, PRF_PHASE.T3, PRF_COND.MID_KV);

        /// <summary>
        /// MID_KV active power starts with a T0 total, unlike the voltage and current groups of
        /// this region. POWER_P_MID_KV is (POWER_P, T0, MID_KV).
        /// </summary>
        public static PrfObject POWER_P_MID_KV = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_MID_KV, 2, PRF_CAPT.POWER_P, PRF_PHASE.T0, PRF_COND.MID_KV);
        public static PrfObject POWER_P_MID_KV_L1 = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_MID_KV_L1, 2, PRF_CAPT.POWER_P, PRF_PHASE.T1, PRF_COND.MID_KV);
        public static PrfObject POWER_P_MID_KV_L2 = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_MID_KV_L2, 2, PRF_CAPT.POWER_P, PRF_PHASE.T2, PRF_COND.MID_KV);
        public static PrfObject POWER_P_MID_KV_L3 = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_MID_KV_L3, 2, PRF_CAPT.POWER_P, PRF_PHASE.T3, PRF_COND.MID_KV);

        /// <summary>
        /// MID_KV reactive power with T0 and per-phase members. This gives POWER_Q the same four
        /// conditions that POWER_P has.
        /// </summary>
        public static PrfObject POWER_Q_MID_KV = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_MID_KV, 2, PRF_CAPT.POWER_Q, PRF_PHASE.T0, PRF_COND.MID_KV);
        public static PrfObject POWER_Q_MID_KV_L1 = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_MID_KV_L1, 2, PRF_CAPT.POWER_Q, PRF_PHASE.T1, PRF_COND.MID_KV);
        public static PrfObject POWER_Q_MID_KV_L2 = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_MID_KV_L2, 2, PRF_CAPT.POWER_Q, PRF_PHASE.T2, PRF_COND.MID_KV);
        public static PrfObject POWER_Q_MID_KV_L3 = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_MID_KV_L3, 2, PRF_CAPT.POWER_Q, PRF_PHASE.T3, PRF_COND.MID_KV);

        /// <summary>
        /// MID_KV POWER_FULL for T0 and each phase. POWER_FULL_MID_KV_L1 is (POWER_FULL, T1,
        /// MID_KV).
        /// </summary>
        public static PrfObject POWER_FULL_MID_KV = PrfObject.Create(CeX07_Obises.CeX07.POWER_FULL_MID_KV, 2, PRF_CAPT.POWER_FULL, PRF_PHASE.T0, PRF_COND.MID_KV);
        public static PrfObject POWER_FULL_MID_KV_L1 = PrfObject.Create(CeX07_Obises.CeX07.POWER_FULL_MID_KV_L1, 2, PRF_CAPT.POWER_FULL, PRF_PHASE.T1, PRF_COND.MID_KV);
        public static PrfObject POWER_FULL_MID_KV_L2 = PrfObject.Create(CeX07_Obises.CeX07.POWER_FULL_MID_KV_L2, 2, PRF_CAPT.POWER_FULL, PRF_PHASE.T2, PRF_COND.MID_KV);
        public static PrfObject POWER_FULL_MID_KV_L3 = PrfObject.Create(CeX07_Obises.CeX07.POWER_FULL_MID_KV_L3, 2, PRF_CAPT.POWER_FULL, PRF_PHASE.T3, PRF_COND.MID_KV);

        /// <summary>
        /// The NEUTRAL members of the MID_KV set are grouped here instead of beside their per-phase
        /// groups. Their values are unaffected, since each initializer stands alone.
        /// </summary>
        public static PrfObject VOLTA_MID_KV_N = PrfObject.Create(CeX07_Obises.CeX07.VOLTA_MID_KV_N, 2, PRF_CAPT.VOLTA, PRF_PHASE.NEUTRAL, PRF_COND.MID_KV);

        /// <summary>
        /// With these, CURRE, COS, POWER_P, POWER_Q and POWER_FULL all have a NEUTRAL entry for
        /// MID_KV. POWER_FULL_MID_KV_N, (POWER_FULL, NEUTRAL, MID_KV), is the last field the type
        /// initializer builds.
        /// </summary>
        public static PrfObject CURRE_MID_KV_N = PrfObject.Create(CeX07_Obises.CeX07.CURRE_MID_KV_N, 2, PRF_CAPT.CURRE, PRF_PHASE.NEUTRAL, PRF_COND.MID_KV);
        public static PrfObject COS_MID_KV_N = PrfObject.Create(CeX07_Obises.CeX07.COS_MID_KV_N, 2, PRF_CAPT.COS, PRF_PHASE.NEUTRAL, PRF_COND.MID_KV);
        public static PrfObject POWER_P_MID_KV_N = PrfObject.Create(CeX07_Obises.CeX07.POWER_P_MID_KV_N, 2, PRF_CAPT.POWER_P, PRF_PHASE.NEUTRAL, PRF_COND.MID_KV);
        public static PrfObject POWER_Q_MID_KV_N = PrfObject.Create(CeX07_Obises.CeX07.POWER_Q_MID_KV_N, 2, PRF_CAPT.POWER_Q, PRF_PHASE.NEUTRAL, PRF_COND.MID_KV);
        public static PrfObject POWER_FULL_MID_KV_N = PrfObject.Create(CeX07_Obises.CeX07.POWER_FULL_MID_KV_N, 2, PRF_CAPT.POWER_FULL, PRF_PHASE.NEUTRAL, PRF_COND.MID_KV);

        #endregion
    }
}
