namespace v1
{
    /// <summary>
    /// Access of the v1 parameters (PARAMETER_DESC.ParamType): GT_sparity is read and write,
    /// GT_count write only.
    /// </summary>
    enum GroupType : byte
    {
        GT_count = 1,
        GT_sparity = 2
    }

    /// <summary>
    /// Access of the tariff limit parameters of the LLQ and LST07 tariff lists: read and write.
    /// </summary>
    enum PARAMTYPES : byte
    {
        LLQTARIFLMT = 2,
        LST07TARIFLMT = 2
    }

    /// <summary>
    /// Captions of the event page: its group and value columns.
    /// </summary>
    enum EnumCaptions
    {
        GROUP_INDICATED_CEC_D = 5521,
        STRING_DATES_OF_COMMAND = 5522,
        STRING_EVENT_TIME = 5523,
        EVENT_PARAM = 5524,
        ONLY_FOR_PHASE2 = 5525
    }

    /// <summary>
    /// First caption of the nine flags of an event (EVENTS_NEXT_OLD + 0..8).
    /// </summary>
    enum EnumDatesCommand
    {
        EVENTS_NEXT_OLD = 5530
    }

    /// <summary>
    /// First captions of the two event parameter lists (+ 0..8 and + 0..7).
    /// </summary>
    enum EnumStringsCEC_EVM
    {
        EVM_ALL_MASK_0 = 5540,
        EVM_CONTR_QUESTION_0 = 5550
    }

    /// <summary>
    /// Caption of the event page's reset parameter EVM32 (the events are 5600 + nn).
    /// </summary>
    enum EnumParam
    {
        RESETE_MINUTES = 5632
    }

    /// <summary>
    /// Information tags of the v1 meters' information items.
    /// </summary>
    static class Tags
    {
        public const int TAG_SNUMB = 2501;
        public const int TAG_VER_SO = 2503;
        public const int TAG_LP_PARAM = 2504;
        public const int TAG_ADDITIONAL_INFO = 2505;
        public const int TAG_SUBSCRIBER_ID = 2506;
        public const int TAG_INTEGRATED_CONTOUR_SOFTWARE_BIRTHDAY = 2507;
        public const int TAG_INTEGRATED_CONTOUR_SOFTWARE_WRITE = 2508;
        public const int TAG_IDENTIFY_NUMS_SPODES_BIRTHDAY = 2509;
    }

    /// <summary>
    /// Bits of a data value's state (the StateLow word before a value).
    /// </summary>
    enum StateMask
    {
        eNonRelevance = 0x01,
        eFullDataLack = 0x02,
        eTimeDamage = 0x04,
        eNonCorrectTimeDiapDamage = 0x08,
        eCorrectCurTimeDamage = 0x10
    }

    /// <summary>
    /// Bits of a profile record's quality: the record's corrections and the reasons it was not
    /// read.
    /// </summary>
    enum PRF_QUALITY
    {
        DATA_CORRECT = 0x01,
        DIAP_CORR = 0x02,
        DIAP_CORRECT_Count = 0x04,
        DATE_CORRECT = 0x08,
        CORR_CURR_DATE = 0x10,
        ERR_DL = 0x100,
        ERR_l_ = 0x200,
        ERR_DLlim = 0x400,
        ERR_otA = 0x800,
        ERR_ne = 0x1000
    }
}
