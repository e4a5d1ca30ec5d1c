namespace dlms_vers_v3
{
    /// <summary>
    /// The quantity a load profile column holds; the codes are those of the profile settings'
    /// name editor (CItem_x07_PrfSettings), 13 there standing for no object.
    /// </summary>
    public enum PRF_CAPT
    {
        ENERGY = 0,
        ENERGY_MINUS = 1,
        ENERGY_Q_PLUS = 2,
        ENERGY_Q_MINUS = 3,
        ENERGY_S_PLUS = 4,
        ENERGY_S_MINUS = 5,
        FREQU = 6,
        VOLTA = 7,
        CURRE = 8,
        COS = 9,
        POWER_P = 10,
        POWER_Q = 11,
        POWER_FULL = 12
    }

    /// <summary>
    /// The phase of a profile column: the sum, the three lines, the neutral, or none (frequency);
    /// codes of the phase editor, which has no 4.
    /// </summary>
    public enum PRF_PHASE
    {
        T0 = 0,
        T1 = 1,
        T2 = 2,
        T3 = 3,
        NEUTRAL = 5,
        OUT = 6
    }

    /// <summary>
    /// How a profile column's value is taken over the interval; codes of the condition editor,
    /// which lists them in this order (0 for none).
    /// </summary>
    public enum PRF_COND
    {
        MIN = 1,
        MID = 2,
        MAX = 3,
        MID_KV = 4,
        INITIAL = 5,
        FROM_EN = 6
    }
}
