/*
 * Creates a fixed set of shared PrfObjectSimple instances and binds each one, by field name, to
 * the CosemObj and AttrIndex of the public static field with the same name on PrfObjects. The
 * binding runs once, in the static constructor. The runtime runs that constructor before the first
 * use of any member here, and after the field initializers have created the instances. Reflection
 * links the two classes only through matching names, so the fields here and on PrfObjects must be
 * kept in step for a channel to receive its address.
 */
namespace dlms_vers_v3
{
    /// <summary>
    /// Catalogue of load-profile channels, one shared static instance per channel; each takes the
    /// COSEM object and attribute of the PrfObjects entry of its name.
    /// </summary>
    public class PrfSimpleObjects
    {
        /// <summary>
        /// C# runs static field initializers before the static constructor body, so every field
        /// below already holds a fresh instance when this loop reads it. A field declared without
        /// an initializer would yield null and fail at the first assignment. Any exception thrown
        /// here surfaces as a TypeInitializationException, and the class then stays unusable for
        /// the rest of the process.
        /// </summary>
        static PrfSimpleObjects()
        {
            // GetFields() with no binding flags returns all public fields, both static and
            // instance. The loop assumes each one is a static PrfObjectSimple, so a public field
            // of another type, or an instance field, would make the cast or GetValue(null) throw
            // during type initialization. Enumeration order does not matter, since each field is
            // handled on its own.
            foreach (System.Reflection.FieldInfo field in typeof(PrfSimpleObjects).GetFields())
            {
                // The lookup matches an exact, case-sensitive name among the public fields of
                // PrfObjects; for example, ENERGY_P_PLUS here pairs only with a PrfObjects field
                // also spelled ENERGY_P_PLUS. Reading that field also triggers the type
                // initialization of PrfObjects first.
                System.Reflection.FieldInfo full = typeof(PrfObjects).GetField(field.Name);
                // A name with no counterpart is skipped without error, so that channel keeps
                // whatever CosemObj and AttrIndex a new PrfObjectSimple starts with. A typo on
                // either side therefore fails silently.
                if (full == null)
                    continue;
                // The assignments below reach the stored field only because they go through the
                // reference held in it. This relies on PrfObjectSimple being a reference type; if
                // it were a struct, the changes would land on an unboxed copy and be lost.
                PrfObjectSimple channel = (PrfObjectSimple)field.GetValue(null);
                // The PrfObjects field is read as a static and cast to PrfObject. If that field is
                // an instance field, of another type, or null, initialization throws here.
                channel.CosemObj = ((PrfObject)full.GetValue(null)).CosemObj;
                // The field is read a second time rather than reused from the previous line. Both
                // reads hit the same static field, so they agree as long as nothing changes it in
                // between.
                channel.AttrIndex = ((PrfObject)full.GetValue(null)).AttrIndex;
            }
        }

        /// <summary>
        /// Bound like every other field: it gets an address only if PrfObjects declares a field
        /// with exactly this name.
        /// </summary>
        public static PrfObjectSimple PRF_OFF = new PrfObjectSimple();

        /// <summary>
        /// Each field here is public and static but not readonly, so code elsewhere can replace the
        /// instance after binding. A replacement would not be rebound, because the static
        /// constructor runs only once.
        /// </summary>
        public static PrfObjectSimple ENERGY_P_PLUS = new PrfObjectSimple();
        public static PrfObjectSimple ENERGY_P_MINUS = new PrfObjectSimple();
        public static PrfObjectSimple ENERGY_Q_PLUS = new PrfObjectSimple();
        public static PrfObjectSimple ENERGY_Q_MINUS = new PrfObjectSimple();
        public static PrfObjectSimple ENERGY_S_PLUS = new PrfObjectSimple();
        public static PrfObjectSimple ENERGY_S_MINUS = new PrfObjectSimple();

        /// <summary>
        /// Every group repeats the same pattern. Adding a channel means adding a field with an
        /// initializer here and a same-named entry on PrfObjects; nothing else in this class needs
        /// to change.
        /// </summary>
        public static PrfObjectSimple FREQU_MIN = new PrfObjectSimple();
        public static PrfObjectSimple FREQU_MID = new PrfObjectSimple();
        public static PrfObjectSimple FREQU_MID_KV = new PrfObjectSimple();
        public static PrfObjectSimple FREQU_MAX = new PrfObjectSimple();

        public static PrfObjectSimple VOLTA_MIN_L1 = new PrfObjectSimple();
        public static PrfObjectSimple VOLTA_MID_L1 = new PrfObjectSimple();
        public static PrfObjectSimple VOLTA_MID_KV_L1 = new PrfObjectSimple();
        public static PrfObjectSimple VOLTA_MAX_L1 = new PrfObjectSimple();

        public static PrfObjectSimple VOLTA_MIN_L2 = new PrfObjectSimple();
        public static PrfObjectSimple VOLTA_MID_L2 = new PrfObjectSimple();
        public static PrfObjectSimple VOLTA_MID_KV_L2 = new PrfObjectSimple();
        public static PrfObjectSimple VOLTA_MAX_L2 = new PrfObjectSimple();

        public static PrfObjectSimple VOLTA_MIN_L3 = new PrfObjectSimple();
        public static PrfObjectSimple VOLTA_MID_L3 = new PrfObjectSimple();
        public static PrfObjectSimple VOLTA_MID_KV_L3 = new PrfObjectSimple();
        public static PrfObjectSimple VOLTA_MAX_L3 = new PrfObjectSimple();

        public static PrfObjectSimple CURRE_MIN_L1 = new PrfObjectSimple();
        public static PrfObjectSimple CURRE_MID_L1 = new PrfObjectSimple();
        public static PrfObjectSimple CURRE_MID_KV_L1 = new PrfObjectSimple();
        public static PrfObjectSimple CURRE_MAX_L1 = new PrfObjectSimple();

        public static PrfObjectSimple CURRE_MIN_L2 = new PrfObjectSimple();
        public static PrfObjectSimple CURRE_MID_L2 = new PrfObjectSimple();
        public static PrfObjectSimple CURRE_MID_KV_L2 = new PrfObjectSimple();
        public static PrfObjectSimple CURRE_MAX_L2 = new PrfObjectSimple();

        public static PrfObjectSimple CURRE_MIN_L3 = new PrfObjectSimple();
        public static PrfObjectSimple CURRE_MID_L3 = new PrfObjectSimple();
        public static PrfObjectSimple CURRE_MID_KV_L3 = new PrfObjectSimple();
        public static PrfObjectSimple CURRE_MAX_L3 = new PrfObjectSimple();

        public static PrfObjectSimple COS_MIN = new PrfObjectSimple();
        public static PrfObjectSimple COS_MID = new PrfObjectSimple();
        public static PrfObjectSimple COS_MID_KV = new PrfObjectSimple();
        public static PrfObjectSimple COS_MAX = new PrfObjectSimple();

        public static PrfObjectSimple COS_MIN_L1 = new PrfObjectSimple();
        public static PrfObjectSimple COS_MID_L1 = new PrfObjectSimple();
        public static PrfObjectSimple COS_MID_KV_L1 = new PrfObjectSimple();
        public static PrfObjectSimple COS_MAX_L1 = new PrfObjectSimple();

        public static PrfObjectSimple COS_MIN_L2 = new PrfObjectSimple();
        public static PrfObjectSimple COS_MID_L2 = new PrfObjectSimple();
        public static PrfObjectSimple COS_MID_KV_L2 = new PrfObjectSimple();
        public static PrfObjectSimple COS_MAX_L2 = new PrfObjectSimple();

        public static PrfObjectSimple COS_MIN_L3 = new PrfObjectSimple();
        public static PrfObjectSimple COS_MID_L3 = new PrfObjectSimple();
        public static PrfObjectSimple COS_MID_KV_L3 = new PrfObjectSimple();
        public static PrfObjectSimple COS_MAX_L3 = new PrfObjectSimple();

        /// <summary>
        /// In this group MAX is declared before MID_KV, unlike most neighbouring groups.
        /// Declaration order has no effect on binding, which goes by name alone.
        /// </summary>
        public static PrfObjectSimple POWER_P_MIN = new PrfObjectSimple();
        public static PrfObjectSimple POWER_P_MID = new PrfObjectSimple();
        public static PrfObjectSimple POWER_P_MAX = new PrfObjectSimple();
        public static PrfObjectSimple POWER_P_MID_KV = new PrfObjectSimple();

        public static PrfObjectSimple POWER_P_MIN_L1 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_P_MID_L1 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_P_MID_KV_L1 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_P_MAX_L1 = new PrfObjectSimple();

        public static PrfObjectSimple POWER_P_MIN_L2 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_P_MID_L2 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_P_MID_KV_L2 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_P_MAX_L2 = new PrfObjectSimple();

        public static PrfObjectSimple POWER_P_MIN_L3 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_P_MID_L3 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_P_MID_KV_L3 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_P_MAX_L3 = new PrfObjectSimple();

        public static PrfObjectSimple POWER_Q_MIN = new PrfObjectSimple();
        public static PrfObjectSimple POWER_Q_MID = new PrfObjectSimple();
        public static PrfObjectSimple POWER_Q_MID_KV = new PrfObjectSimple();
        public static PrfObjectSimple POWER_Q_MAX = new PrfObjectSimple();

        public static PrfObjectSimple POWER_Q_MIN_L1 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_Q_MID_L1 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_Q_MID_KV_L1 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_Q_MAX_L1 = new PrfObjectSimple();

        public static PrfObjectSimple POWER_Q_MIN_L2 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_Q_MID_L2 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_Q_MID_KV_L2 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_Q_MAX_L2 = new PrfObjectSimple();

        public static PrfObjectSimple POWER_Q_MIN_L3 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_Q_MID_L3 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_Q_MID_KV_L3 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_Q_MAX_L3 = new PrfObjectSimple();

        public static PrfObjectSimple POWER_FULL_MIN = new PrfObjectSimple();
        public static PrfObjectSimple POWER_FULL_MID = new PrfObjectSimple();
        public static PrfObjectSimple POWER_FULL_MAX = new PrfObjectSimple();
        public static PrfObjectSimple POWER_FULL_MID_KV = new PrfObjectSimple();

        public static PrfObjectSimple POWER_FULL_MIN_L1 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_FULL_MID_L1 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_FULL_MID_KV_L1 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_FULL_MAX_L1 = new PrfObjectSimple();

        public static PrfObjectSimple POWER_FULL_MIN_L2 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_FULL_MID_L2 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_FULL_MID_KV_L2 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_FULL_MAX_L2 = new PrfObjectSimple();

        public static PrfObjectSimple POWER_FULL_MIN_L3 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_FULL_MID_L3 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_FULL_MID_KV_L3 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_FULL_MAX_L3 = new PrfObjectSimple();

        /// <summary>
        /// These eighteen fields add the suffixes _L1, _L2 and _L3 to each of the six names in the
        /// first group. Each still needs its own same-named PrfObjects entry, since nothing here
        /// derives one field's address from another's.
        /// </summary>
        public static PrfObjectSimple ENERGY_P_PLUS_L1 = new PrfObjectSimple();
        public static PrfObjectSimple ENERGY_P_PLUS_L2 = new PrfObjectSimple();
        public static PrfObjectSimple ENERGY_P_PLUS_L3 = new PrfObjectSimple();
        public static PrfObjectSimple ENERGY_P_MINUS_L1 = new PrfObjectSimple();
        public static PrfObjectSimple ENERGY_P_MINUS_L2 = new PrfObjectSimple();
        public static PrfObjectSimple ENERGY_P_MINUS_L3 = new PrfObjectSimple();
        public static PrfObjectSimple ENERGY_Q_PLUS_L1 = new PrfObjectSimple();
        public static PrfObjectSimple ENERGY_Q_PLUS_L2 = new PrfObjectSimple();
        public static PrfObjectSimple ENERGY_Q_PLUS_L3 = new PrfObjectSimple();
        public static PrfObjectSimple ENERGY_Q_MINUS_L1 = new PrfObjectSimple();
        public static PrfObjectSimple ENERGY_Q_MINUS_L2 = new PrfObjectSimple();
        public static PrfObjectSimple ENERGY_Q_MINUS_L3 = new PrfObjectSimple();
        public static PrfObjectSimple ENERGY_S_PLUS_L1 = new PrfObjectSimple();
        public static PrfObjectSimple ENERGY_S_PLUS_L2 = new PrfObjectSimple();
        public static PrfObjectSimple ENERGY_S_PLUS_L3 = new PrfObjectSimple();
        public static PrfObjectSimple ENERGY_S_MINUS_L1 = new PrfObjectSimple();
        public static PrfObjectSimple ENERGY_S_MINUS_L2 = new PrfObjectSimple();
        public static PrfObjectSimple ENERGY_S_MINUS_L3 = new PrfObjectSimple();

        /// <summary>
        /// The names from here to the end are bound exactly like the ENERGY fields above. No value
        /// in this class is computed from another channel; each field is tied to PrfObjects only
        /// through its own name.
        /// </summary>
        public static PrfObjectSimple POWER_P_FROM_EN = new PrfObjectSimple();
        public static PrfObjectSimple POWER_P_MINUS_FROM_EN = new PrfObjectSimple();
        public static PrfObjectSimple POWER_Q_FROM_EN = new PrfObjectSimple();
        public static PrfObjectSimple POWER_Q_MINUS_FROM_EN = new PrfObjectSimple();
        public static PrfObjectSimple POWER_S_PLUS = new PrfObjectSimple();
        public static PrfObjectSimple POWER_S_MINUS = new PrfObjectSimple();

        public static PrfObjectSimple POWER_P_FROM_EN_L1 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_P_MINUS_FROM_EN_L1 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_Q_FROM_EN_L1 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_Q_MINUS_FROM_EN_L1 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_S_PLUS_L1 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_S_MINUS_L1 = new PrfObjectSimple();

        public static PrfObjectSimple POWER_P_FROM_EN_L2 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_P_MINUS_FROM_EN_L2 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_Q_FROM_EN_L2 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_Q_MINUS_FROM_EN_L2 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_S_PLUS_L2 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_S_MINUS_L2 = new PrfObjectSimple();

        public static PrfObjectSimple POWER_P_FROM_EN_L3 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_P_MINUS_FROM_EN_L3 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_Q_FROM_EN_L3 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_Q_MINUS_FROM_EN_L3 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_S_PLUS_L3 = new PrfObjectSimple();
        public static PrfObjectSimple POWER_S_MINUS_L3 = new PrfObjectSimple();

    }
}
