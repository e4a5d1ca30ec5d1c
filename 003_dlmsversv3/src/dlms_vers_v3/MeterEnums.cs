namespace dlms_vers_v3
{
    /// <summary>
    /// The caption and item numbers the meter descriptions name (the meters with literal numbers
    /// use the same ones).
    /// </summary>
    enum CaptionStateEnum
    {
        STATE_RELE = 3853,
        STATE_PARAMETR1_RELE_1 = 10710,
        STATE_PARAMETR1_RELE_2 = 10706,
        STATE_PARAMETR6_18_RELE_STATE = 22595
    }

    enum ConfigIDEnum
    {
        RELE_LOAD = 42,
        RELE_GLASS = 10636,
        RELE_TIMEOUT = 10707,
        RELE_LOGIC = 10708,
        RELE_DELAY = 10709,
        RELE_PASSW = 10715,
        RELE1_TIMEOUT = 20958,
        RELE1_LOGIC = 20959,
        RELE1_DELAY = 20960,
        RELE1_PASSW = 20966
    }

    enum StateGroupIDEnum
    {
        RELE_STATE = 75,
        ERROR_STATE = 9803,
        COVER_STATE = 9806,
        PKE_STATE = 9807,
        sbrosPok = 9808,
        battBuilt = 10000,
        RELE_STATE_BLOCK6_18 = 22595
    }

    enum ReadDataEnum
    {
        dateConfig = 9050,
        COVER_STATE_DATETIME = 9070,
        ERROR_STATE_DATETIME = 20152,
        PKE_STATE_DATETIME = 20040
    }
}
