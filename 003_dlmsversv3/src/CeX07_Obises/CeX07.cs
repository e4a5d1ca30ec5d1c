/*
 * Defines a catalogue of meter data points as public static CosemObjectM instances, each built
 * from a leading number, a six-value ObisCodeM and a trailing signed number between -2 and 3.
 * Callers reference these fields instead of building codes inline. The entries are grouped by
 * topic: identification and configuration, energy totals by tariff and phase, instantaneous and
 * averaged quantities, and relay, limiter and script control. Many groups follow a regular
 * numbering scheme in one OBIS value, so a missing entry can be derived from its neighbours.
 * Several entries share an OBIS code and differ only in the leading or trailing number, so a match
 * on the OBIS code alone cannot tell them apart.
 */
using CosemConst;

namespace CeX07_Obises
{
    /// <summary>
    /// Holds only static fields and has no methods, so it works purely as a namespace of constants.
    /// The fields are not readonly, so an assignment anywhere in the program replaces the object
    /// every later reader sees. C# runs the field initializers in textual order before the first
    /// static field is read. Each initializer calls only the two constructors and refers to no
    /// other field, so reordering the lines changes no value.
    /// </summary>
    public class CeX07
    {
        /// <summary>
        /// CLOCK and BILING_DAY both have leading number 8 and OBIS 0.0.1.x.0.255, differing only
        /// in the fourth value (0 and 2). Their trailing numbers are also opposite: -2 and 2.
        /// </summary>
        public static CosemObjectM CLOCK = new CosemObjectM(8, new ObisCodeM(0, 0, 1, 0, 0, 255), -2);
        public static CosemObjectM BILING_DAY = new CosemObjectM(8, new ObisCodeM(0, 0, 1, 2, 0, 255), 2);
        /// <summary>
        /// WORK_TIME has leading number 3 but trailing 0, unlike the 128.50 entries further down,
        /// which pair leading 3 with trailing 2.
        /// </summary>
        public static CosemObjectM WORK_TIME = new CosemObjectM(3, new ObisCodeM(0, 0, 96, 8, 2, 255), 0);
        /// <summary>
        /// Has the same OBIS code, 0.0.42.0.0.255, and leading number as LDN further down, but
        /// trailing -2 instead of 0. Pick between the two by the trailing value the consumer needs.
        /// </summary>
        public static CosemObjectM LOGICAL_DEVICE_NAME = new CosemObjectM(1, new ObisCodeM(0, 0, 42, 0, 0, 255), -2);
        /// <summary>
        /// INVOCATION_COUNTER shares group 43.0 with the two entries at E = 6 and 7 below, and
        /// takes E = 1.
        /// </summary>
        public static CosemObjectM INVOCATION_COUNTER = new CosemObjectM(1, new ObisCodeM(0, 0, 43, 0, 1, 255), 0);

        /// <summary>
        /// The identification entries from SERIAL_NUMBER on all have leading number 1 and OBIS
        /// 0.0.96.1.E.255, so only the fifth value E selects the item. For example,
        /// MANUFACTURER_NAME uses E = 4 and CONNECTION_DIAGRAM uses E = 10. A new entry in this
        /// family needs an unused E.
        /// </summary>
        public static CosemObjectM SERIAL_NUMBER = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 1, 0, 255), 0);
        public static CosemObjectM METER_TYPE = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 1, 1, 255), 0);
        public static CosemObjectM METERING_POINT_DATA = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 1, 3, 255), 0);
        /// <summary>
        /// CRC_NON_METROLOGICAL_PART and METROLOGY_SOFTWARE_VERSION are the only entries in the
        /// class with trailing -1. They sit in the 0.0.43.0.E.255 group with INVOCATION_COUNTER.
        /// </summary>
        public static CosemObjectM CRC_NON_METROLOGICAL_PART = new CosemObjectM(1, new ObisCodeM(0, 0, 43, 0, 6, 255), -1);
        public static CosemObjectM METROLOGY_SOFTWARE_VERSION = new CosemObjectM(1, new ObisCodeM(0, 0, 43, 0, 7, 255), -1);
        public static CosemObjectM MANUFACTURER_NAME = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 1, 4, 255), 0);
        public static CosemObjectM RELEASE_DATE = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 1, 8, 255), 0);
        public static CosemObjectM SPDS_VERS = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 1, 5, 255), 0);
        public static CosemObjectM SKOP_OLD = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 1, 2, 255), 0);
        public static CosemObjectM CONNECTION_DIAGRAM = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 1, 10, 255), 0);
        public static CosemObjectM MODEL_OLD = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 1, 9, 255), 0);
        public static CosemObjectM MODEL_NEW = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 1, 6, 255), 0);
        public static CosemObjectM SKOP_VERS = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 1, 6, 255), 0);

        /// <summary>
        /// These six entries, with leading 3 and trailing 2, live under C = 128. The LED ratios use
        /// D = 60 with E = 2 for active and 3 for reactive. The other four use D = 50, where E =
        /// 0/10 gives current/voltage ratio and E = 20/21 gives the active/reactive constant. The
        /// 128.50 family also holds E = 1, 2, 3 and 11 further down, so check every used E before
        /// adding another.
        /// </summary>
        public static CosemObjectM LED_INDICATOR_GEAR_RATIO_ACTIVE_ENERGY = new CosemObjectM(3, new ObisCodeM(0, 0, 128, 60, 2, 255), 2);
        public static CosemObjectM LED_INDICATOR_GEAR_RATIO_REACTIVE_ENERGY = new CosemObjectM(3, new ObisCodeM(0, 0, 128, 60, 3, 255), 2);
        public static CosemObjectM CONSTANT_FOR_ACTIVE_ENERGY = new CosemObjectM(3, new ObisCodeM(0, 0, 128, 50, 20, 255), 2);
        public static CosemObjectM CONSTANT_FOR_REACTIVE_ENERGY = new CosemObjectM(3, new ObisCodeM(0, 0, 128, 50, 21, 255), 2);
        public static CosemObjectM CURRENT_TRANSFORMATION_RATIO = new CosemObjectM(3, new ObisCodeM(0, 0, 128, 50, 0, 255), 2);
        public static CosemObjectM VOLTAGE_TRANSFORMATION_RATIO = new CosemObjectM(3, new ObisCodeM(0, 0, 128, 50, 10, 255), 2);


        /// <summary>
        /// The rated-value entries all have leading number 1, but the trailing number depends on
        /// the quantity. Voltages and frequency (RATED_VOLTAGE, RATED_FREQUENCY,
        /// MATCHED_SUPPLY_VOLTAGE) use 1, and currents (RATED_BASE_CURRENT, MAXIMUM_CURRENT) use 2.
        /// The same split of 1 for voltage and 2 for current recurs in the measurement groups
        /// below.
        /// </summary>
        public static CosemObjectM RATED_VOLTAGE = new CosemObjectM(1, new ObisCodeM(0, 0, 42, 0, 1, 255), 1);
        public static CosemObjectM RATED_BASE_CURRENT = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 30, 1, 255), 2);
        public static CosemObjectM RATED_FREQUENCY = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 30, 2, 255), 1);
        public static CosemObjectM MAXIMUM_CURRENT = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 30, 3, 255), 2);
        public static CosemObjectM MATCHED_SUPPLY_VOLTAGE = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 30, 0, 255), 1);
        /// <summary>
        /// Built from the same three values as PROFILE_TAVER further down, but as a separate
        /// object. Reassigning one field leaves the other unchanged.
        /// </summary>
        public static CosemObjectM LOAD_PROFILE_AVERAGING_INTERVAL = new CosemObjectM(1, new ObisCodeM(0, 0, 63, 82, 0, 255), 0);
        /// <summary>
        /// CURRENT_TARIF uses OBIS 0.0.96.14.0.255 with leading number 1 and trailing 0.
        /// </summary>
        public static CosemObjectM CURRENT_TARIF = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 14, 0, 255), 0);

        /// <summary>
        /// The counters have leading number 1 and trailing 0. The DATE_OF_LAST_* entries have
        /// leading 6 and trailing 2. All seven live in two groups, 0.0.96.60.E and 0.0.96.91.E,
        /// with E above 100. The groups are interleaved: configuration (104) and calibration (103)
        /// are under 60, while date-time (102) and firmware (103) changes are under 91. This means
        /// E = 103 appears in both groups.
        /// </summary>
        public static CosemObjectM LOAD_RELAY_COUNTER = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 91, 101, 255), 0);
        public static CosemObjectM CONFIGURATION_COUNTER = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 60, 99, 255), 0);
        public static CosemObjectM DATE_OF_LAST_CONFIGURATION = new CosemObjectM(6, new ObisCodeM(0, 0, 96, 60, 104, 255), 2);
        public static CosemObjectM DATE_OF_LAST_DATETIME_CHANGE = new CosemObjectM(6, new ObisCodeM(0, 0, 96, 91, 102, 255), 2);
        public static CosemObjectM DATE_OF_LAST_FIRMWARE_CHANGE = new CosemObjectM(6, new ObisCodeM(0, 0, 96, 91, 103, 255), 2);
        public static CosemObjectM DATE_OF_LAST_CALIBRATION = new CosemObjectM(6, new ObisCodeM(0, 0, 96, 60, 103, 255), 2);
        public static CosemObjectM DATE_OF_LAST_ACTIVATION_CALENDAR = new CosemObjectM(6, new ObisCodeM(0, 0, 96, 60, 102, 255), 2);

        /// <summary>
        /// Cumulative energy entries use 1.0.C.8.E.255 with leading 3 and trailing 0. C names the
        /// energy kind, and E = 0 is the sum while E = 1..8 are tariffs 1 to 8. The same nine-entry
        /// pattern repeats with C = 2 (A minus), 3 (R plus), 4 (R minus), 10 (LEP) and 30 (TRANS).
        /// For example, ENERGY_R_MINUS_T5 is 1.0.4.8.5.255.
        /// </summary>
        public static CosemObjectM ENERGY_A_PLUS_SUMM = new CosemObjectM(3, new ObisCodeM(1, 0, 1, 8, 0, 255), 0);
        public static CosemObjectM ENERGY_A_PLUS_T1 = new CosemObjectM(3, new ObisCodeM(1, 0, 1, 8, 1, 255), 0);
        public static CosemObjectM ENERGY_A_PLUS_T2 = new CosemObjectM(3, new ObisCodeM(1, 0, 1, 8, 2, 255), 0);
        public static CosemObjectM ENERGY_A_PLUS_T3 = new CosemObjectM(3, new ObisCodeM(1, 0, 1, 8, 3, 255), 0);
        public static CosemObjectM ENERGY_A_PLUS_T4 = new CosemObjectM(3, new ObisCodeM(1, 0, 1, 8, 4, 255), 0);
        public static CosemObjectM ENERGY_A_PLUS_T5 = new CosemObjectM(3, new ObisCodeM(1, 0, 1, 8, 5, 255), 0);
        public static CosemObjectM ENERGY_A_PLUS_T6 = new CosemObjectM(3, new ObisCodeM(1, 0, 1, 8, 6, 255), 0);
        public static CosemObjectM ENERGY_A_PLUS_T7 = new CosemObjectM(3, new ObisCodeM(1, 0, 1, 8, 7, 255), 0);
        public static CosemObjectM ENERGY_A_PLUS_T8 = new CosemObjectM(3, new ObisCodeM(1, 0, 1, 8, 8, 255), 0);
        /// <summary>
        /// The four AVARIA entries leave the C = kind pattern. They use C = 0 and encode the kind
        /// in E instead: 9 for A plus, 10 for A minus, 11 for R plus and 12 for R minus.
        /// </summary>
        public static CosemObjectM ENERGY_A_PLUS_AVARIA = new CosemObjectM(3, new ObisCodeM(1, 0, 0, 8, 9, 255), 0);


        /// <summary>
        /// Per-phase cumulative entries put the phase into C as 20 × phase + base, with base 1 for
        /// A plus, 2 for A minus, 3 for R plus and 4 for R minus. E is always 0, so there is no
        /// tariff split per phase. For example, ENERGY_R_MINUS_L3 has C = 20 × 3 + 4 = 64.
        /// </summary>
        public static CosemObjectM ENERGY_A_PLUS_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 21, 8, 0, 255), 0);
        public static CosemObjectM ENERGY_A_PLUS_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 41, 8, 0, 255), 0);
        public static CosemObjectM ENERGY_A_PLUS_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 61, 8, 0, 255), 0);

        public static CosemObjectM ENERGY_A_MINUS_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 22, 8, 0, 255), 0);
        public static CosemObjectM ENERGY_A_MINUS_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 42, 8, 0, 255), 0);
        public static CosemObjectM ENERGY_A_MINUS_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 62, 8, 0, 255), 0);

        /// <summary>
        /// ENERGY_A_MINUS_SUMM sits after the per-phase lines, but its code, 1.0.2.8.0.255, follows
        /// the same tariff pattern as ENERGY_A_PLUS_SUMM.
        /// </summary>
        public static CosemObjectM ENERGY_A_MINUS_SUMM = new CosemObjectM(3, new ObisCodeM(1, 0, 2, 8, 0, 255), 0);
        public static CosemObjectM ENERGY_A_MINUS_T1 = new CosemObjectM(3, new ObisCodeM(1, 0, 2, 8, 1, 255), 0);
        public static CosemObjectM ENERGY_A_MINUS_T2 = new CosemObjectM(3, new ObisCodeM(1, 0, 2, 8, 2, 255), 0);
        public static CosemObjectM ENERGY_A_MINUS_T3 = new CosemObjectM(3, new ObisCodeM(1, 0, 2, 8, 3, 255), 0);
        public static CosemObjectM ENERGY_A_MINUS_T4 = new CosemObjectM(3, new ObisCodeM(1, 0, 2, 8, 4, 255), 0);
        public static CosemObjectM ENERGY_A_MINUS_T5 = new CosemObjectM(3, new ObisCodeM(1, 0, 2, 8, 5, 255), 0);
        public static CosemObjectM ENERGY_A_MINUS_T6 = new CosemObjectM(3, new ObisCodeM(1, 0, 2, 8, 6, 255), 0);
        public static CosemObjectM ENERGY_A_MINUS_T7 = new CosemObjectM(3, new ObisCodeM(1, 0, 2, 8, 7, 255), 0);
        public static CosemObjectM ENERGY_A_MINUS_T8 = new CosemObjectM(3, new ObisCodeM(1, 0, 2, 8, 8, 255), 0);
        public static CosemObjectM ENERGY_A_MINUS_AVARIA = new CosemObjectM(3, new ObisCodeM(1, 0, 0, 8, 10, 255), 0);

        /// <summary>
        /// The R plus per-phase lines come first, with C = 23/43/63, followed by the sum and
        /// tariffs with C = 3. The order in the source has no effect on the values.
        /// </summary>
        public static CosemObjectM ENERGY_R_PLUS_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 23, 8, 0, 255), 0);
        public static CosemObjectM ENERGY_R_PLUS_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 43, 8, 0, 255), 0);
        public static CosemObjectM ENERGY_R_PLUS_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 63, 8, 0, 255), 0);
        public static CosemObjectM ENERGY_R_PLUS_SUMM = new CosemObjectM(3, new ObisCodeM(1, 0, 3, 8, 0, 255), 0);
        public static CosemObjectM ENERGY_R_PLUS_T1 = new CosemObjectM(3, new ObisCodeM(1, 0, 3, 8, 1, 255), 0);
        public static CosemObjectM ENERGY_R_PLUS_T2 = new CosemObjectM(3, new ObisCodeM(1, 0, 3, 8, 2, 255), 0);
        public static CosemObjectM ENERGY_R_PLUS_T3 = new CosemObjectM(3, new ObisCodeM(1, 0, 3, 8, 3, 255), 0);
        public static CosemObjectM ENERGY_R_PLUS_T4 = new CosemObjectM(3, new ObisCodeM(1, 0, 3, 8, 4, 255), 0);
        public static CosemObjectM ENERGY_R_PLUS_T5 = new CosemObjectM(3, new ObisCodeM(1, 0, 3, 8, 5, 255), 0);
        public static CosemObjectM ENERGY_R_PLUS_T6 = new CosemObjectM(3, new ObisCodeM(1, 0, 3, 8, 6, 255), 0);
        public static CosemObjectM ENERGY_R_PLUS_T7 = new CosemObjectM(3, new ObisCodeM(1, 0, 3, 8, 7, 255), 0);
        public static CosemObjectM ENERGY_R_PLUS_T8 = new CosemObjectM(3, new ObisCodeM(1, 0, 3, 8, 8, 255), 0);
        public static CosemObjectM ENERGY_R_PLUS_AVARIA = new CosemObjectM(3, new ObisCodeM(1, 0, 0, 8, 11, 255), 0);

        /// <summary>
        /// The R minus group mirrors R plus with C = 24/44/64 per phase and C = 4 for sum and
        /// tariffs. Its AVARIA entry uses E = 12.
        /// </summary>
        public static CosemObjectM ENERGY_R_MINUS_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 24, 8, 0, 255), 0);
        public static CosemObjectM ENERGY_R_MINUS_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 44, 8, 0, 255), 0);
        public static CosemObjectM ENERGY_R_MINUS_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 64, 8, 0, 255), 0);
        public static CosemObjectM ENERGY_R_MINUS_SUMM = new CosemObjectM(3, new ObisCodeM(1, 0, 4, 8, 0, 255), 0);
        public static CosemObjectM ENERGY_R_MINUS_T1 = new CosemObjectM(3, new ObisCodeM(1, 0, 4, 8, 1, 255), 0);
        public static CosemObjectM ENERGY_R_MINUS_T2 = new CosemObjectM(3, new ObisCodeM(1, 0, 4, 8, 2, 255), 0);
        public static CosemObjectM ENERGY_R_MINUS_T3 = new CosemObjectM(3, new ObisCodeM(1, 0, 4, 8, 3, 255), 0);
        public static CosemObjectM ENERGY_R_MINUS_T4 = new CosemObjectM(3, new ObisCodeM(1, 0, 4, 8, 4, 255), 0);
        public static CosemObjectM ENERGY_R_MINUS_T5 = new CosemObjectM(3, new ObisCodeM(1, 0, 4, 8, 5, 255), 0);
        public static CosemObjectM ENERGY_R_MINUS_T6 = new CosemObjectM(3, new ObisCodeM(1, 0, 4, 8, 6, 255), 0);
        public static CosemObjectM ENERGY_R_MINUS_T7 = new CosemObjectM(3, new ObisCodeM(1, 0, 4, 8, 7, 255), 0);
        public static CosemObjectM ENERGY_R_MINUS_T8 = new CosemObjectM(3, new ObisCodeM(1, 0, 4, 8, 8, 255), 0);
        public static CosemObjectM ENERGY_R_MINUS_AVARIA = new CosemObjectM(3, new ObisCodeM(1, 0, 0, 8, 12, 255), 0);

        /// <summary>
        /// The LEP group has no per-phase or AVARIA entry, only the sum (E = 0) and eight tariffs
        /// under C = 10.
        /// </summary>
        public static CosemObjectM ENERGY_LEP_SUMM = new CosemObjectM(3, new ObisCodeM(1, 0, 10, 8, 0, 255), 0);
        public static CosemObjectM ENERGY_LEP_T1 = new CosemObjectM(3, new ObisCodeM(1, 0, 10, 8, 1, 255), 0);
        public static CosemObjectM ENERGY_LEP_T2 = new CosemObjectM(3, new ObisCodeM(1, 0, 10, 8, 2, 255), 0);
        public static CosemObjectM ENERGY_LEP_T3 = new CosemObjectM(3, new ObisCodeM(1, 0, 10, 8, 3, 255), 0);
        public static CosemObjectM ENERGY_LEP_T4 = new CosemObjectM(3, new ObisCodeM(1, 0, 10, 8, 4, 255), 0);
        public static CosemObjectM ENERGY_LEP_T5 = new CosemObjectM(3, new ObisCodeM(1, 0, 10, 8, 5, 255), 0);
        public static CosemObjectM ENERGY_LEP_T6 = new CosemObjectM(3, new ObisCodeM(1, 0, 10, 8, 6, 255), 0);
        public static CosemObjectM ENERGY_LEP_T7 = new CosemObjectM(3, new ObisCodeM(1, 0, 10, 8, 7, 255), 0);
        public static CosemObjectM ENERGY_LEP_T8 = new CosemObjectM(3, new ObisCodeM(1, 0, 10, 8, 8, 255), 0);

        /// <summary>
        /// The TRANS group is laid out exactly like LEP, under C = 30.
        /// </summary>
        public static CosemObjectM ENERGY_TRANS_SUMM = new CosemObjectM(3, new ObisCodeM(1, 0, 30, 8, 0, 255), 0);
        public static CosemObjectM ENERGY_TRANS_T1 = new CosemObjectM(3, new ObisCodeM(1, 0, 30, 8, 1, 255), 0);
        public static CosemObjectM ENERGY_TRANS_T2 = new CosemObjectM(3, new ObisCodeM(1, 0, 30, 8, 2, 255), 0);
        public static CosemObjectM ENERGY_TRANS_T3 = new CosemObjectM(3, new ObisCodeM(1, 0, 30, 8, 3, 255), 0);
        public static CosemObjectM ENERGY_TRANS_T4 = new CosemObjectM(3, new ObisCodeM(1, 0, 30, 8, 4, 255), 0);
        public static CosemObjectM ENERGY_TRANS_T5 = new CosemObjectM(3, new ObisCodeM(1, 0, 30, 8, 5, 255), 0);
        public static CosemObjectM ENERGY_TRANS_T6 = new CosemObjectM(3, new ObisCodeM(1, 0, 30, 8, 6, 255), 0);
        public static CosemObjectM ENERGY_TRANS_T7 = new CosemObjectM(3, new ObisCodeM(1, 0, 30, 8, 7, 255), 0);
        public static CosemObjectM ENERGY_TRANS_T8 = new CosemObjectM(3, new ObisCodeM(1, 0, 30, 8, 8, 255), 0);

        /// <summary>
        /// PRF_MONTH and both PRF_DAY entries are leading-1 items, in the 96.32 and 96.8 groups.
        /// PRF_DAY_30X and PRF_DAY_20X point at different codes, so use the field that matches the
        /// device family its name suffix refers to. The two _SCALE entries and COEF_REACT_MAX use
        /// the 128.50 family with E = 1, 11 and 2, leading 3 and trailing 2.
        /// </summary>
        public static CosemObjectM PRF_MONTH = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 32, 128, 255), 0);
        public static CosemObjectM PRF_DAY_30X = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 8, 0, 255), 0);
        public static CosemObjectM PRF_DAY_20X = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 32, 129, 255), 0);
        public static CosemObjectM PRF_MONTH_SCALE = new CosemObjectM(3, new ObisCodeM(0, 0, 128, 50, 1, 255), 2);
        public static CosemObjectM PRF_DAY_SCALE = new CosemObjectM(3, new ObisCodeM(0, 0, 128, 50, 11, 255), 2);
        public static CosemObjectM COEF_REACT_MAX = new CosemObjectM(3, new ObisCodeM(0, 0, 128, 50, 2, 255), 2);

        /// <summary>
        /// These hourly min/max entries share 0.0.96.150.E.255. For maxima, E = 1 is full, 2 is P
        /// and 3 is Q, and the matching minimum is that E plus 3. For example, POWEQ_MIN_ON_HOUR is
        /// 3 + 3 = 6.
        /// </summary>
        public static CosemObjectM POWEP_FULL_MIN_ON_HOUR = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 150, 4, 255), 0);
        public static CosemObjectM POWEP_FULL_MAX_ON_HOUR = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 150, 1, 255), 0);
        public static CosemObjectM POWEP_MIN_ON_HOUR = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 150, 5, 255), 0);
        public static CosemObjectM POWEP_MAX_ON_HOUR = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 150, 2, 255), 0);
        public static CosemObjectM POWEQ_MIN_ON_HOUR = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 150, 6, 255), 0);
        public static CosemObjectM POWEQ_MAX_ON_HOUR = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 150, 3, 255), 0);

        /// <summary>
        /// POWEP_AVG_MAX_ON_HOUR and its peak variant differ only in E (0 and 1) under 96.92.
        /// POWEP_MAX uses 96.2.0.
        /// </summary>
        public static CosemObjectM POWEP_AVG_MAX_ON_HOUR = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 92, 0, 255), 0);
        public static CosemObjectM POWEP_AVG_MAX_PIC_ON_HOUR = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 92, 1, 255), 0);
        public static CosemObjectM POWEP_MAX = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 2, 0, 255), 0);

        /// <summary>
        /// STOP_CADR is a leading-3 entry with an all-zero C..E under A = 1 and trailing 0. Its
        /// scale companion STOP_CADR_SCALE takes E = 3 in the 128.50 family.
        /// </summary>
        public static CosemObjectM STOP_CADR = new CosemObjectM(3, new ObisCodeM(1, 0, 0, 0, 0, 255), 0);
        public static CosemObjectM STOP_CADR_SCALE = new CosemObjectM(3, new ObisCodeM(0, 0, 128, 50, 3, 255), 2);
        public static CosemObjectM POWEP_MAX_ON_DAY = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 1, 0, 255), 0);
        /// <summary>
        /// POWEP_MAX_ON_HIGTH uses 0.0.96.3.10.255, the same OBIS code as STATE_REL_LOAD,
        /// DISCONNECT_CTRL_REL_LOAD and ARBITRATOR_REL_LOAD. Only the leading number separates
        /// them, which is 1 here as in STATE_REL_LOAD.
        /// </summary>
        public static CosemObjectM POWEP_MAX_ON_HIGTH = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 3, 10, 255), 0);

        public static CosemObjectM CURRENT_I_L = new CosemObjectM(3, new ObisCodeM(0, 0, 96, 1, 0, 255), 2);
        public static CosemObjectM CURRENT_U_L = new CosemObjectM(3, new ObisCodeM(0, 0, 96, 32, 7, 255), 1);
        /// <summary>
        /// Per-phase instantaneous entries use 1.0.C.7.0.255 with C = 20 × phase + 11 for current,
        /// +12 for voltage and +13 for cos phi. The trailing number follows the quantity: 2 for
        /// current, 1 for voltage and 3 for cos phi. For example, CURRENT_COS_F_L2 is C = 40 + 13 =
        /// 53 with trailing 3.
        /// </summary>
        public static CosemObjectM CURRENT_I_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 31, 7, 0, 255), 2);
        public static CosemObjectM CURRENT_I_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 51, 7, 0, 255), 2);
        public static CosemObjectM CURRENT_I_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 71, 7, 0, 255), 2);
        public static CosemObjectM CURRENT_U_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 32, 7, 0, 255), 1);
        public static CosemObjectM CURRENT_U_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 52, 7, 0, 255), 1);
        public static CosemObjectM CURRENT_U_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 72, 7, 0, 255), 1);
        public static CosemObjectM CURRENT_U_LINE_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 31, 4, 0, 255), 1);
        public static CosemObjectM CURRENT_U_LINE_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 51, 7, 0, 255), 1);
        public static CosemObjectM CURRENT_U_LINE_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 71, 4, 0, 255), 1);
        public static CosemObjectM CURRENT_COS_F_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 33, 7, 0, 255), 3);
        public static CosemObjectM CURRENT_COS_F_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 53, 7, 0, 255), 3);
        public static CosemObjectM CURRENT_COS_F_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 73, 7, 0, 255), 3);
        public static CosemObjectM CURRENT_POWER_FULL_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 31, 7, 0, 255), 1);
        public static CosemObjectM CURRENT_POWER_FULL_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 51, 7, 0, 255), 1);
        public static CosemObjectM CURRENT_POWER_FULL_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 71, 7, 0, 255), 1);
        /// <summary>
        /// The CURRENT_POWER_* entries live in 0.0.96.131.E.255, with leading 3 and trailing 1. For
        /// phases L2 and L3, A plus uses E = 2 × phase + 1 and R plus uses E = 2 × phase + 2, so L3
        /// gives 7 and 8. The totals further down take E = 0 for frequency, 1 for cos phi, 2 for
        /// full power, and 3 and 4 for A plus and R plus.
        /// </summary>
        public static CosemObjectM CURRENT_POWER_A_PLUS_L1 = new CosemObjectM(3, new ObisCodeM(0, 0, 96, 131, 3, 255), 1);
        public static CosemObjectM CURRENT_POWER_A_PLUS_L2 = new CosemObjectM(3, new ObisCodeM(0, 0, 96, 131, 5, 255), 1);
        public static CosemObjectM CURRENT_POWER_A_PLUS_L3 = new CosemObjectM(3, new ObisCodeM(0, 0, 96, 131, 7, 255), 1);
        public static CosemObjectM CURRENT_POWER_R_PLUS_L1 = new CosemObjectM(3, new ObisCodeM(0, 0, 96, 131, 4, 255), 1);
        public static CosemObjectM CURRENT_POWER_R_PLUS_L2 = new CosemObjectM(3, new ObisCodeM(0, 0, 96, 131, 6, 255), 1);
        public static CosemObjectM CURRENT_POWER_R_PLUS_L3 = new CosemObjectM(3, new ObisCodeM(0, 0, 96, 131, 8, 255), 1);
        /// <summary>
        /// The neutral and differential currents use C = 91 and C = 90 with D = 7 and current's
        /// trailing 2.
        /// </summary>
        public static CosemObjectM CURRENT_I_NEUTRAL = new CosemObjectM(3, new ObisCodeM(1, 0, 91, 7, 0, 255), 2);
        public static CosemObjectM CURRENT_I_DIFF = new CosemObjectM(3, new ObisCodeM(1, 0, 90, 7, 0, 255), 2);
        /// <summary>
        /// CURRENT_COS_F and CURRENT_POWER_FULL both have trailing 3, while CURRENT_F and the A/R
        /// plus totals have trailing 1, within the same 96.131 group.
        /// </summary>
        public static CosemObjectM CURRENT_COS_F = new CosemObjectM(3, new ObisCodeM(0, 0, 96, 131, 1, 255), 3);
        public static CosemObjectM CURRENT_F = new CosemObjectM(3, new ObisCodeM(0, 0, 96, 131, 0, 255), 1);
        public static CosemObjectM CURRENT_POWER_FULL = new CosemObjectM(3, new ObisCodeM(0, 0, 96, 131, 2, 255), 3);
        public static CosemObjectM CURRENT_POWER_A_PLUS = new CosemObjectM(3, new ObisCodeM(0, 0, 96, 131, 3, 255), 1);
        public static CosemObjectM CURRENT_POWER_R_PLUS = new CosemObjectM(3, new ObisCodeM(0, 0, 96, 131, 4, 255), 1);
        /// <summary>
        /// LDN has the same OBIS code and leading number as LOGICAL_DEVICE_NAME but trailing 0
        /// instead of -2.
        /// </summary>
        public static CosemObjectM LDN = new CosemObjectM(1, new ObisCodeM(0, 0, 42, 0, 0, 255), 0);
        public static CosemObjectM PUSH_STATE = new CosemObjectM(8, new ObisCodeM(0, 0, 25, 9, 0, 255), 0);
 
        public static CosemObjectM PUSH_FILTER = new CosemObjectM(3, new ObisCodeM(0, 0, 25, 9, 7, 255), 0);

        /// <summary>
        /// Each broken-wire case is a triplet. The voltage entry has leading 3, uses
        /// 0.0.96.32.E.255 and has trailing 1. The event-time and push-time entries have leading 6,
        /// use 0.0.96.11.E.255 and have trailing 2. Within each triplet the push E is the event E
        /// plus 1: zero uses 12/13, low phase 30/31 and mid phase 8/9. Keep that pairing when
        /// adding another case.
        /// </summary>
        public static CosemObjectM BROKEN_WIRES_ZERO_U
            = new CosemObjectM(3, new ObisCodeM(0, 0, 96, 32, 129, 255), 1);
        public static CosemObjectM BROKEN_WIRES_ZERO_TIME_EVENT
            = new CosemObjectM(6, new ObisCodeM(0, 0, 96, 11, 12, 255), 2);
        public static CosemObjectM BROKEN_WIRES_ZERO_TIME_PUSH
            = new CosemObjectM(6, new ObisCodeM(0, 0, 96, 11, 13, 255), 2);
        public static CosemObjectM BROKEN_WIRES_PHASE_LOW_U
            = new CosemObjectM(3, new ObisCodeM(0, 0, 96, 32, 134, 255), 1);
        public static CosemObjectM BROKEN_WIRES_PHASE_LOW_TIME_EVENT
            = new CosemObjectM(6, new ObisCodeM(0, 0, 96, 11, 30, 255), 2);
        public static CosemObjectM BROKEN_WIRES_PHASE_LOW_TIME_PUSH
            = new CosemObjectM(6, new ObisCodeM(0, 0, 96, 11, 31, 255), 2);
        public static CosemObjectM BROKEN_WIRES_PHASE_MID_U
            = new CosemObjectM(3, new ObisCodeM(0, 0, 96, 32, 132, 255), 1);
        public static CosemObjectM BROKEN_WIRES_PHASE_MID_TIME_EVENT
            = new CosemObjectM(6, new ObisCodeM(0, 0, 96, 11, 8, 255), 2);
        public static CosemObjectM BROKEN_WIRES_PHASE_MID_TIME_PUSH
            = new CosemObjectM(6, new ObisCodeM(0, 0, 96, 11, 9, 255), 2);
        public static CosemObjectM PROFILE_TAVER = new CosemObjectM(1, new ObisCodeM(0, 0, 63, 82, 0, 255), 0);
        public static CosemObjectM PROFILE_STATE = new CosemObjectM(1, new ObisCodeM(0, 0, 63, 82, 1, 255), 0);
        /// <summary>
        /// NULL_OBJ is the only entry with leading number 0. It is also the only one whose
        /// ObisCodeM comes from a single argument instead of six.
        /// </summary>
        public static CosemObjectM NULL_OBJ = new CosemObjectM(0, new ObisCodeM(0), -2);
        /// <summary>
        /// The instantaneous ENERGY_P/Q/S entries use D = 7 with leading 3 and trailing 0. Totals
        /// have A = 0 and a single C, while per-phase entries have A = 1 and C = 20 × phase + base,
        /// with base 1 for plus and 2 for minus. The Q entries use 3 and 4, so ENERGY_Q_MINUS_L2 is
        /// C = 44.
        /// </summary>
        public static CosemObjectM ENERGY_P_PLUS = new CosemObjectM(3, new ObisCodeM(0, 0, 16, 7, 0, 255), 0);
        public static CosemObjectM ENERGY_P_MINUS = new CosemObjectM(3, new ObisCodeM(0, 0, 36, 7, 0, 255), 0);
        public static CosemObjectM ENERGY_Q_PLUS = new CosemObjectM(3, new ObisCodeM(0, 0, 3, 7, 0, 255), 0);
        public static CosemObjectM ENERGY_Q_MINUS = new CosemObjectM(3, new ObisCodeM(0, 0, 4, 7, 0, 255), 0);
        public static CosemObjectM ENERGY_P_PLUS_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 21, 7, 0, 255), 0);
        public static CosemObjectM ENERGY_P_PLUS_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 41, 7, 0, 255), 0);
        public static CosemObjectM ENERGY_P_PLUS_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 61, 7, 0, 255), 0);
        public static CosemObjectM ENERGY_P_MINUS_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 22, 7, 0, 255), 0);
        public static CosemObjectM ENERGY_P_MINUS_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 42, 7, 0, 255), 0);
        public static CosemObjectM ENERGY_P_MINUS_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 62, 7, 0, 255), 0);
        public static CosemObjectM ENERGY_Q_PLUS_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 23, 7, 0, 255), 0);
        public static CosemObjectM ENERGY_Q_PLUS_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 43, 7, 0, 255), 0);
        public static CosemObjectM ENERGY_Q_PLUS_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 63, 7, 0, 255), 0);
        public static CosemObjectM ENERGY_Q_MINUS_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 24, 7, 0, 255), 0);
        public static CosemObjectM ENERGY_Q_MINUS_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 44, 7, 0, 255), 0);
        public static CosemObjectM ENERGY_Q_MINUS_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 64, 7, 0, 255), 0);
        public static CosemObjectM ENERGY_S_PLUS = new CosemObjectM(3, new ObisCodeM(0, 0, 15, 7, 0, 255), 0);
        public static CosemObjectM ENERGY_S_MINUS = new CosemObjectM(3, new ObisCodeM(0, 0, 29, 7, 0, 255), 0);
        public static CosemObjectM ENERGY_S_PLUS_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 21, 7, 0, 255), 0);
        public static CosemObjectM ENERGY_S_PLUS_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 41, 7, 0, 255), 0);
        public static CosemObjectM ENERGY_S_PLUS_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 61, 7, 0, 255), 0);
        public static CosemObjectM ENERGY_S_MINUS_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 22, 7, 0, 255), 0);
        public static CosemObjectM ENERGY_S_MINUS_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 42, 7, 0, 255), 0);
        public static CosemObjectM ENERGY_S_MINUS_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 62, 7, 0, 255), 0);
        /// <summary>
        /// The POWER_S_* entries use the same OBIS codes as the corresponding ENERGY_S_* entries,
        /// so only their trailing 2 (against 0) separates them. The _N variants use C = 90 for plus
        /// and 91 for minus.
        /// </summary>
        public static CosemObjectM POWER_S_PLUS = new CosemObjectM(3, new ObisCodeM(0, 0, 15, 7, 0, 255), 2);
        public static CosemObjectM POWER_S_MINUS = new CosemObjectM(3, new ObisCodeM(0, 0, 29, 7, 0, 255), 2);
        public static CosemObjectM POWER_S_PLUS_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 41, 7, 0, 255), 2);
        public static CosemObjectM POWER_S_PLUS_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 61, 7, 0, 255), 2);
        public static CosemObjectM POWER_S_MINUS_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 42, 7, 0, 255), 2);
        public static CosemObjectM POWER_S_MINUS_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 62, 7, 0, 255), 2);
        public static CosemObjectM POWER_S_MINUS_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 22, 7, 0, 255), 2);
        public static CosemObjectM POWER_S_PLUS_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 21, 7, 0, 255), 2);
        public static CosemObjectM POWER_S_PLUS_N = new CosemObjectM(3, new ObisCodeM(1, 0, 90, 7, 0, 255), 2);
        public static CosemObjectM POWER_S_MINUS_N = new CosemObjectM(3, new ObisCodeM(1, 0, 91, 7, 0, 255), 2);
        /// <summary>
        /// Averaged values use D = 4, and E encodes the statistic in every group down to
        /// POWER_FULL_MID_KV_N: 0 is minimum, 1 is maximum and 3 is mid. The _MID_KV_ entries
        /// instead take E = 0 with a small C. For example, POWER_Q_MAX_L1 is 1.0.23.4.1.255.
        /// </summary>
        public static CosemObjectM POWER_P_MIN_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 21, 4, 0, 255), 0);
        public static CosemObjectM POWER_P_MID_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 21, 4, 3, 255), 0);
        public static CosemObjectM POWER_P_MAX_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 21, 4, 1, 255), 0);
        public static CosemObjectM POWER_P_MID_KV_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 1, 4, 0, 255), 0);
        public static CosemObjectM POWER_Q_MIN_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 23, 4, 0, 255), 0);
        public static CosemObjectM POWER_Q_MID_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 23, 4, 3, 255), 0);
        public static CosemObjectM POWER_Q_MAX_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 23, 4, 1, 255), 0);
        public static CosemObjectM POWER_Q_MID_KV_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 3, 4, 0, 255), 0);
        public static CosemObjectM POWER_FULL_MIN_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 21, 4, 0, 255), 0);
        public static CosemObjectM POWER_FULL_MID_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 21, 4, 3, 255), 0);
        public static CosemObjectM POWER_FULL_MAX_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 21, 4, 1, 255), 0);
        public static CosemObjectM POWER_FULL_MID_KV_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 1, 4, 0, 255), 0);
        /// <summary>
        /// The frequency averages sit under A = 0 with C = 14 and trailing 2. FREQU_MID_KV switches
        /// to C = 10 while keeping E = 0.
        /// </summary>
        public static CosemObjectM FREQU_MIN = new CosemObjectM(3, new ObisCodeM(0, 0, 14, 4, 0, 255), 2);
        public static CosemObjectM FREQU_MID = new CosemObjectM(3, new ObisCodeM(0, 0, 14, 4, 3, 255), 2);
        public static CosemObjectM FREQU_MID_KV = new CosemObjectM(3, new ObisCodeM(0, 0, 10, 4, 0, 255), 2);
        public static CosemObjectM FREQU_MAX = new CosemObjectM(3, new ObisCodeM(0, 0, 14, 4, 1, 255), 2);
        /// <summary>
        /// Voltage averages use C = 32/52/72 for phases 1 to 3 and C = 91 for N, all with trailing
        /// 1. Their _MID_KV_ variants use C = 12, 12, 13 for L1, L2, L3 and 11 for N.
        /// </summary>
        public static CosemObjectM VOLTA_MIN_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 32, 4, 0, 255), 1);
        public static CosemObjectM VOLTA_MID_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 32, 4, 3, 255), 1);
        public static CosemObjectM VOLTA_MAX_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 32, 4, 1, 255), 1);
        public static CosemObjectM VOLTA_MID_KV_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 12, 4, 0, 255), 1);
        public static CosemObjectM VOLTA_MIN_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 52, 4, 0, 255), 1);
        public static CosemObjectM VOLTA_MID_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 52, 4, 3, 255), 1);
        public static CosemObjectM VOLTA_MAX_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 52, 4, 1, 255), 1);
        public static CosemObjectM VOLTA_MIN_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 72, 4, 0, 255), 1);
        public static CosemObjectM VOLTA_MID_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 72, 4, 3, 255), 1);
        public static CosemObjectM VOLTA_MAX_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 72, 4, 1, 255), 1);
        public static CosemObjectM VOLTA_MIN_N = new CosemObjectM(3, new ObisCodeM(1, 0, 91, 4, 0, 255), 1);
        public static CosemObjectM VOLTA_MID_N = new CosemObjectM(3, new ObisCodeM(1, 0, 91, 4, 3, 255), 1);
        public static CosemObjectM VOLTA_MAX_N = new CosemObjectM(3, new ObisCodeM(1, 0, 91, 4, 1, 255), 1);
        public static CosemObjectM VOLTA_MID_KV_N = new CosemObjectM(3, new ObisCodeM(1, 0, 11, 4, 0, 255), 1);
        public static CosemObjectM VOLTA_MID_KV_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 12, 4, 0, 255), 1);
        public static CosemObjectM VOLTA_MID_KV_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 13, 4, 0, 255), 1);
        /// <summary>
        /// The _MID_KV_ codes 1.0.1.4.0, 1.0.2.4.0 and 1.0.3.4.0 are reused across current, cos phi
        /// and power entries. Among these, only the trailing number (2 for current, 3 for cos phi,
        /// 0, 1 or 2 for power) or the field name tells which quantity is meant.
        /// </summary>
        public static CosemObjectM CURRE_MID_KV_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 2, 4, 0, 255), 2);
        public static CosemObjectM CURRE_MID_KV_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 3, 4, 0, 255), 2);
        public static CosemObjectM COS_MID_KV_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 2, 4, 0, 255), 3);
        public static CosemObjectM COS_MID_KV_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 3, 4, 0, 255), 3);
        public static CosemObjectM POWER_P_MID_KV = new CosemObjectM(3, new ObisCodeM(1, 0, 1, 4, 0, 255), 0);
        public static CosemObjectM POWER_P_MID_KV_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 2, 4, 0, 255), 0);
        public static CosemObjectM POWER_P_MID_KV_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 3, 4, 0, 255), 0);
        public static CosemObjectM POWER_Q_MID_KV = new CosemObjectM(3, new ObisCodeM(1, 0, 1, 4, 0, 255), 0);
        public static CosemObjectM POWER_Q_MID_KV_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 2, 4, 0, 255), 0);
        public static CosemObjectM POWER_Q_MID_KV_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 3, 4, 0, 255), 0);
        public static CosemObjectM POWER_FULL_MID_KV = new CosemObjectM(3, new ObisCodeM(1, 0, 1, 4, 0, 255), 1);
        public static CosemObjectM POWER_FULL_MID_KV_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 2, 4, 0, 255), 1);
        public static CosemObjectM POWER_FULL_MID_KV_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 3, 4, 0, 255), 1);
        /// <summary>
        /// Current averages follow the voltage layout with C = 31/51/71/91 and trailing 2. E = 0, 3
        /// or 1 gives min, mid or max, for example CURRE_MAX_L3 is 1.0.71.4.1.255.
        /// </summary>
        public static CosemObjectM CURRE_MIN_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 31, 4, 0, 255), 2);
        public static CosemObjectM CURRE_MID_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 31, 4, 3, 255), 2);
        public static CosemObjectM CURRE_MAX_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 31, 4, 1, 255), 2);
        public static CosemObjectM CURRE_MID_KV_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 1, 4, 0, 255), 2);
        public static CosemObjectM CURRE_MIN_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 51, 4, 0, 255), 2);
        public static CosemObjectM CURRE_MID_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 51, 4, 3, 255), 2);
        public static CosemObjectM CURRE_MAX_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 51, 4, 1, 255), 2);
        public static CosemObjectM CURRE_MIN_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 71, 4, 0, 255), 2);
        public static CosemObjectM CURRE_MID_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 71, 4, 3, 255), 2);
        public static CosemObjectM CURRE_MAX_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 71, 4, 1, 255), 2);
        public static CosemObjectM CURRE_MIN_N = new CosemObjectM(3, new ObisCodeM(1, 0, 91, 4, 0, 255), 2);
        public static CosemObjectM CURRE_MID_N = new CosemObjectM(3, new ObisCodeM(1, 0, 91, 4, 3, 255), 2);
        public static CosemObjectM CURRE_MAX_N = new CosemObjectM(3, new ObisCodeM(1, 0, 91, 4, 1, 255), 2);
        public static CosemObjectM CURRE_MID_KV_N = new CosemObjectM(3, new ObisCodeM(1, 0, 1, 4, 0, 255), 2);
        /// <summary>
        /// The cos phi totals use A = 0 with C = 13, or C = 15 for COS_MID_KV, which uniquely uses
        /// E = 3. The per-phase entries use C = 33, 53, 73 and 93 with trailing 3 throughout.
        /// </summary>
        public static CosemObjectM COS_MID = new CosemObjectM(3, new ObisCodeM(0, 0, 13, 4, 3, 255), 3);
        public static CosemObjectM COS_MIN = new CosemObjectM(3, new ObisCodeM(0, 0, 13, 4, 0, 255), 3);
        public static CosemObjectM COS_MAX = new CosemObjectM(3, new ObisCodeM(0, 0, 13, 4, 1, 255), 3);
        public static CosemObjectM COS_MID_KV = new CosemObjectM(3, new ObisCodeM(0, 0, 15, 4, 3, 255), 3);
        public static CosemObjectM COS_MIN_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 33, 4, 0, 255), 3);
        public static CosemObjectM COS_MID_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 33, 4, 3, 255), 3);
        public static CosemObjectM COS_MAX_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 33, 4, 1, 255), 3);
        public static CosemObjectM COS_MID_KV_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 3, 4, 0, 255), 3);
        /// <summary>
        /// The *_FROM_EN_L1 entries use D = 6 with trailing 2. The *_FROM_EN entries from
        /// POWER_P_FROM_EN on use trailing 0, with C stepping by 20 from the base for L2 and L3: P
        /// plus 1/21/41, P minus 2/22/42, Q plus 3/23/43 and Q minus 4/24/44. The _N variants use
        /// 90 for P and 91 for Q.
        /// </summary>
        public static CosemObjectM POWER_P_FROM_EN_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 1, 6, 0, 255), 2);
        public static CosemObjectM POWER_P_MINUS_FROM_EN_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 2, 6, 0, 255), 2);
        public static CosemObjectM POWER_Q_FROM_EN_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 3, 6, 0, 255), 2);
        public static CosemObjectM POWER_Q_MINUS_FROM_EN_L1 = new CosemObjectM(3, new ObisCodeM(1, 0, 4, 6, 0, 255), 2);

        public static CosemObjectM COS_MIN_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 53, 4, 0, 255), 3);
        public static CosemObjectM COS_MID_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 53, 4, 3, 255), 3);
        public static CosemObjectM COS_MAX_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 53, 4, 1, 255), 3);
        public static CosemObjectM COS_MIN_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 73, 4, 0, 255), 3);
        public static CosemObjectM COS_MID_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 73, 4, 3, 255), 3);
        public static CosemObjectM COS_MAX_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 73, 4, 1, 255), 3);
        public static CosemObjectM COS_MIN_N = new CosemObjectM(3, new ObisCodeM(1, 0, 93, 4, 0, 255), 3);
        public static CosemObjectM COS_MID_N = new CosemObjectM(3, new ObisCodeM(1, 0, 93, 4, 3, 255), 3);
        public static CosemObjectM COS_MAX_N = new CosemObjectM(3, new ObisCodeM(1, 0, 93, 4, 1, 255), 3);
        public static CosemObjectM COS_MID_KV_N = new CosemObjectM(3, new ObisCodeM(1, 0, 3, 4, 0, 255), 3);
        /// <summary>
        /// The POWER_P/Q/FULL min-mid-max groups repeat the C = 21/41/61 (P) and 23/43/63 (Q)
        /// per-phase scheme with trailing 2. The L1-named entries higher up carry trailing 0 for
        /// the same codes. The _N entries use C = 90 for P and 91 for Q and FULL.
        /// </summary>
        public static CosemObjectM POWER_P_MIN = new CosemObjectM(3, new ObisCodeM(1, 0, 21, 4, 0, 255), 2);
        public static CosemObjectM POWER_P_MID = new CosemObjectM(3, new ObisCodeM(1, 0, 21, 4, 3, 255), 2);
        public static CosemObjectM POWER_P_MAX = new CosemObjectM(3, new ObisCodeM(1, 0, 21, 4, 1, 255), 2);
        public static CosemObjectM POWER_P_MIN_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 41, 4, 0, 255), 2);
        public static CosemObjectM POWER_P_MID_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 41, 4, 3, 255), 2);
        public static CosemObjectM POWER_P_MAX_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 41, 4, 1, 255), 2);
        public static CosemObjectM POWER_P_MIN_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 61, 4, 0, 255), 2);
        public static CosemObjectM POWER_P_MID_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 61, 4, 3, 255), 2);
        public static CosemObjectM POWER_P_MAX_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 61, 4, 1, 255), 2);
        public static CosemObjectM POWER_P_MIN_N = new CosemObjectM(3, new ObisCodeM(1, 0, 90, 4, 0, 255), 2);
        public static CosemObjectM POWER_P_MID_N = new CosemObjectM(3, new ObisCodeM(1, 0, 90, 4, 3, 255), 2);
        public static CosemObjectM POWER_P_MAX_N = new CosemObjectM(3, new ObisCodeM(1, 0, 90, 4, 1, 255), 2);
        public static CosemObjectM POWER_P_MID_KV_N = new CosemObjectM(3, new ObisCodeM(1, 0, 1, 4, 0, 255), 2);
        public static CosemObjectM POWER_Q_MIN = new CosemObjectM(3, new ObisCodeM(1, 0, 23, 4, 0, 255), 2);
        public static CosemObjectM POWER_Q_MID = new CosemObjectM(3, new ObisCodeM(1, 0, 23, 4, 3, 255), 2);
        public static CosemObjectM POWER_Q_MAX = new CosemObjectM(3, new ObisCodeM(1, 0, 23, 4, 1, 255), 2);
        public static CosemObjectM POWER_Q_MIN_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 43, 4, 0, 255), 2);
        public static CosemObjectM POWER_Q_MID_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 43, 4, 3, 255), 2);
        public static CosemObjectM POWER_Q_MAX_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 43, 4, 1, 255), 2);
        public static CosemObjectM POWER_Q_MIN_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 63, 4, 0, 255), 2);
        public static CosemObjectM POWER_Q_MID_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 63, 4, 3, 255), 2);
        public static CosemObjectM POWER_Q_MAX_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 63, 4, 1, 255), 2);
        public static CosemObjectM POWER_Q_MIN_N = new CosemObjectM(3, new ObisCodeM(1, 0, 91, 4, 0, 255), 2);
        public static CosemObjectM POWER_Q_MID_N = new CosemObjectM(3, new ObisCodeM(1, 0, 91, 4, 3, 255), 2);
        public static CosemObjectM POWER_Q_MAX_N = new CosemObjectM(3, new ObisCodeM(1, 0, 91, 4, 1, 255), 2);
        public static CosemObjectM POWER_Q_MID_KV_N = new CosemObjectM(3, new ObisCodeM(1, 0, 3, 4, 0, 255), 2);
        public static CosemObjectM POWER_FULL_MIN = new CosemObjectM(3, new ObisCodeM(1, 0, 21, 4, 0, 255), 2);
        public static CosemObjectM POWER_FULL_MID = new CosemObjectM(3, new ObisCodeM(1, 0, 21, 4, 3, 255), 2);
        public static CosemObjectM POWER_FULL_MAX = new CosemObjectM(3, new ObisCodeM(1, 0, 21, 4, 1, 255), 2);
        public static CosemObjectM POWER_FULL_MIN_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 41, 4, 0, 255), 2);
        public static CosemObjectM POWER_FULL_MID_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 41, 4, 3, 255), 2);
        public static CosemObjectM POWER_FULL_MAX_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 41, 4, 1, 255), 2);
        public static CosemObjectM POWER_FULL_MIN_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 61, 4, 0, 255), 2);
        public static CosemObjectM POWER_FULL_MID_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 61, 4, 3, 255), 2);
        public static CosemObjectM POWER_FULL_MAX_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 61, 4, 1, 255), 2);
        public static CosemObjectM POWER_FULL_MIN_N = new CosemObjectM(3, new ObisCodeM(1, 0, 91, 4, 0, 255), 2);
        public static CosemObjectM POWER_FULL_MID_N = new CosemObjectM(3, new ObisCodeM(1, 0, 91, 4, 3, 255), 2);
        public static CosemObjectM POWER_FULL_MAX_N = new CosemObjectM(3, new ObisCodeM(1, 0, 91, 4, 1, 255), 2);
        public static CosemObjectM POWER_FULL_MID_KV_N = new CosemObjectM(3, new ObisCodeM(1, 0, 1, 4, 0, 255), 2);
        public static CosemObjectM POWER_P_FROM_EN = new CosemObjectM(3, new ObisCodeM(1, 0, 1, 6, 0, 255), 0);
        public static CosemObjectM POWER_P_FROM_EN_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 21, 6, 0, 255), 0);
        public static CosemObjectM POWER_P_FROM_EN_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 41, 6, 0, 255), 0);
        public static CosemObjectM POWER_P_FROM_EN_N = new CosemObjectM(3, new ObisCodeM(1, 0, 90, 6, 0, 255), 0);
        public static CosemObjectM POWER_P_MINUS_FROM_EN = new CosemObjectM(3, new ObisCodeM(1, 0, 2, 6, 0, 255), 0);
        public static CosemObjectM POWER_P_MINUS_FROM_EN_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 22, 6, 0, 255), 0);
        public static CosemObjectM POWER_P_MINUS_FROM_EN_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 42, 6, 0, 255), 0);
        public static CosemObjectM POWER_P_MINUS_FROM_EN_N = new CosemObjectM(3, new ObisCodeM(1, 0, 90, 6, 0, 255), 0);
        public static CosemObjectM POWER_Q_FROM_EN = new CosemObjectM(3, new ObisCodeM(1, 0, 3, 6, 0, 255), 0);
        public static CosemObjectM POWER_Q_FROM_EN_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 23, 6, 0, 255), 0);
        public static CosemObjectM POWER_Q_FROM_EN_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 43, 6, 0, 255), 0);
        public static CosemObjectM POWER_Q_FROM_EN_N = new CosemObjectM(3, new ObisCodeM(1, 0, 91, 6, 0, 255), 0);
        public static CosemObjectM POWER_Q_MINUS_FROM_EN = new CosemObjectM(3, new ObisCodeM(1, 0, 4, 6, 0, 255), 0);
        public static CosemObjectM POWER_Q_MINUS_FROM_EN_L2 = new CosemObjectM(3, new ObisCodeM(1, 0, 24, 6, 0, 255), 0);
        public static CosemObjectM POWER_Q_MINUS_FROM_EN_L3 = new CosemObjectM(3, new ObisCodeM(1, 0, 44, 6, 0, 255), 0);
        public static CosemObjectM POWER_Q_MINUS_FROM_EN_N = new CosemObjectM(3, new ObisCodeM(1, 0, 91, 6, 0, 255), 0);

        /// <summary>
        /// PRF_SCALER is built from the same three values as PRF_MONTH_SCALE, as a separate object.
        /// </summary>
        public static CosemObjectM PRF_SCALER = new CosemObjectM(3, new ObisCodeM(0, 0, 128, 50, 1, 255), 2);

        /// <summary>
        /// The monitor entries for relays S1..S4 share 0.0.96.87.1 and differ only in the sixth
        /// value, which equals the relay number. The load-relay monitor uses a different code,
        /// 0.0.96.91.10.255, with leading number 1.
        /// </summary>
        public static CosemObjectM REGISTR_MONITOR_REL_S1 = new CosemObjectM(3, new ObisCodeM(0, 0, 96, 87, 1, 1), 0);
        public static CosemObjectM REGISTR_MONITOR_REL_S2 = new CosemObjectM(3, new ObisCodeM(0, 0, 96, 87, 1, 2), 0);
        public static CosemObjectM REGISTR_MONITOR_REL_S3 = new CosemObjectM(3, new ObisCodeM(0, 0, 96, 87, 1, 3), 0);
        public static CosemObjectM REGISTR_MONITOR_REL_S4 = new CosemObjectM(3, new ObisCodeM(0, 0, 96, 87, 1, 4), 0);
        public static CosemObjectM REGISTR_MONITOR_REL_LOAD = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 91, 10, 255), 0);


        /// <summary>
        /// The relay state entries share 0.x.96.3.10.255, where the second value selects the relay:
        /// 0 for LOAD and n for Sn. The DISCONNECT and ARBITRATOR groups below reuse exactly these
        /// codes with leading 70 and 12, so the leading number decides which object a caller gets.
        /// </summary>
        public static CosemObjectM STATE_REL_LOAD = new CosemObjectM(1, new ObisCodeM(0, 0, 96, 3, 10, 255), 0);
        public static CosemObjectM STATE_REL_S1 = new CosemObjectM(1, new ObisCodeM(0, 1, 96, 3, 10, 255), 0);
        public static CosemObjectM STATE_REL_S2 = new CosemObjectM(1, new ObisCodeM(0, 2, 96, 3, 10, 255), 0);
        public static CosemObjectM STATE_REL_S3 = new CosemObjectM(1, new ObisCodeM(0, 3, 96, 3, 10, 255), 0);
        public static CosemObjectM STATE_REL_S4 = new CosemObjectM(1, new ObisCodeM(0, 4, 96, 3, 10, 255), 0);

        /// <summary>
        /// The filter entries number their relays in the sixth value with an offset: LOAD is 1 and
        /// Sn is n + 1. For example, S3 uses B = 3 in STATE_REL_S3 but F = 4 in FILTER_REL_S3.
        /// </summary>
        public static CosemObjectM FILTER_REL_LOAD = new CosemObjectM(3, new ObisCodeM(0, 0, 25, 9, 0, 1), 0);
        public static CosemObjectM FILTER_REL_S1 = new CosemObjectM(3, new ObisCodeM(0, 0, 25, 9, 0, 2), 0);
        public static CosemObjectM FILTER_REL_S2 = new CosemObjectM(3, new ObisCodeM(0, 0, 25, 9, 0, 3), 0);
        public static CosemObjectM FILTER_REL_S3 = new CosemObjectM(3, new ObisCodeM(0, 0, 25, 9, 0, 4), 0);
        public static CosemObjectM FILTER_REL_S4 = new CosemObjectM(3, new ObisCodeM(0, 0, 25, 9, 0, 5), 0);

        /// <summary>
        /// DISCONNECT_CTRL_* entries have leading number 70, and the relay index sits in the second
        /// value as in the STATE_REL group.
        /// </summary>
        public static CosemObjectM DISCONNECT_CTRL_REL_LOAD = new CosemObjectM(70, new ObisCodeM(0, 0, 96, 3, 10, 255), 0);
        public static CosemObjectM DISCONNECT_CTRL_REL_S1 = new CosemObjectM(70, new ObisCodeM(0, 1, 96, 3, 10, 255), 0);
        public static CosemObjectM DISCONNECT_CTRL_REL_S2 = new CosemObjectM(70, new ObisCodeM(0, 2, 96, 3, 10, 255), 0);
        public static CosemObjectM DISCONNECT_CTRL_REL_S3 = new CosemObjectM(70, new ObisCodeM(0, 3, 96, 3, 10, 255), 0);
        public static CosemObjectM DISCONNECT_CTRL_REL_S4 = new CosemObjectM(70, new ObisCodeM(0, 4, 96, 3, 10, 255), 0);

        /// <summary>
        /// ARBITRATOR_* entries have leading number 12 over the same relay codes. The load entry is
        /// named ARBITRATOR_REL_LOAD, without _CTRL_.
        /// </summary>
        public static CosemObjectM ARBITRATOR_REL_LOAD = new CosemObjectM(12, new ObisCodeM(0, 0, 96, 3, 10, 255), 0);
        public static CosemObjectM ARBITRATOR_CTRL_REL_S1 = new CosemObjectM(12, new ObisCodeM(0, 1, 96, 3, 10, 255), 0);
        public static CosemObjectM ARBITRATOR_CTRL_REL_S2 = new CosemObjectM(12, new ObisCodeM(0, 2, 96, 3, 10, 255), 0);
        public static CosemObjectM ARBITRATOR_CTRL_REL_S3 = new CosemObjectM(12, new ObisCodeM(0, 3, 96, 3, 10, 255), 0);
        public static CosemObjectM ARBITRATOR_CTRL_REL_S4 = new CosemObjectM(12, new ObisCodeM(0, 4, 96, 3, 10, 255), 0);

        /// <summary>
        /// The six limiters all have leading number 71, but their codes follow no shared pattern.
        /// The first three use C = 17, 36 and 56 with D = E = 0, and the last three use 96.99 with
        /// E = 9, 10 and 0. Look up each limiter by its field, not by an index.
        /// </summary>
        public static CosemObjectM LIMITER1 = new CosemObjectM(71, new ObisCodeM(0, 0, 17, 0, 0, 255), 0);
        public static CosemObjectM LIMITER2 = new CosemObjectM(71, new ObisCodeM(0, 0, 36, 0, 0, 255), 0);
        public static CosemObjectM LIMITER3 = new CosemObjectM(71, new ObisCodeM(0, 0, 56, 0, 0, 255), 0);
        public static CosemObjectM LIMITER4 = new CosemObjectM(71, new ObisCodeM(0, 0, 96, 99, 9, 255), 0);
        public static CosemObjectM LIMITER5 = new CosemObjectM(71, new ObisCodeM(0, 0, 96, 99, 10, 255), 0);
        public static CosemObjectM LIMITER6 = new CosemObjectM(71, new ObisCodeM(0, 0, 96, 99, 0, 255), 0);

        /// <summary>
        /// The script tables have leading 9 and use 0.0.10.0.E.255 with E = 200 + relay number.
        /// LOAD is 200, relay n is 200 + n, and SCRIPT_TABEL_REL_ALL is 205.
        /// </summary>
        public static CosemObjectM SCRIPT_TABEL_REL_LOAD = new CosemObjectM(9, new ObisCodeM(0, 0, 10, 0, 200, 255), 0);
        public static CosemObjectM SCRIPT_TABEL_REL_1 = new CosemObjectM(9, new ObisCodeM(0, 0, 10, 0, 201, 255), 0);
        public static CosemObjectM SCRIPT_TABEL_REL_2 = new CosemObjectM(9, new ObisCodeM(0, 0, 10, 0, 202, 255), 0);
        public static CosemObjectM SCRIPT_TABEL_REL_3 = new CosemObjectM(9, new ObisCodeM(0, 0, 10, 0, 203, 255), 0);
        public static CosemObjectM SCRIPT_TABEL_REL_4 = new CosemObjectM(9, new ObisCodeM(0, 0, 10, 0, 204, 255), 0);
        public static CosemObjectM SCRIPT_TABEL_REL_ALL = new CosemObjectM(9, new ObisCodeM(0, 0, 10, 0, 205, 255), 0);

        /// <summary>
        /// NONBALANS_SETTINGS has leading 3, OBIS 0.0.96.109.0.255 and trailing 1.
        /// </summary>
        public static CosemObjectM NONBALANS_SETTINGS = new CosemObjectM(3, new ObisCodeM(0, 0, 96, 109, 0, 255), 1);

    }
}
