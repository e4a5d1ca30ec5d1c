namespace dlms_vers_v3
{
    using Zaltetra.Utils;

    /// <summary>
    /// One entry of a load-profile definition: the COSEM object, its attribute index, and the
    /// caption, phase and condition used to show it.
    /// </summary>
    public class PrfObject
    {
        public CosemConst.CosemObjectM CosemObj;
        public int AttrIndex;
        public PRF_CAPT Name;
        public PRF_PHASE Phase;
        public PRF_COND Condition;

        /// <summary>
        /// Starts with an empty COSEM object so CosemObj is not null; AttrIndex stays 0.
        /// </summary>
        public PrfObject()
        {
            this.CosemObj = new CosemConst.CosemObjectM();
            this.Name = default(PRF_CAPT);
            this.Phase = default(PRF_PHASE);
            this.Condition = default(PRF_COND);
        }

        /// <summary>
        /// Keeps the object it is given as it is; the empty one made by the constructor is replaced
        /// straight away.
        /// </summary>
        public static PrfObject Create(CosemConst.CosemObjectM obj, int attrIndex, PRF_CAPT name, PRF_PHASE phase, PRF_COND condition)
        {
            return new PrfObject { CosemObj = obj, Name = name, Phase = phase, Condition = condition, AttrIndex = attrIndex };
        }
    }

    /// <summary>
    /// The same pairing as PrfObject without the caption, phase and condition.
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

    /// <summary>
    /// Public static fields that start out null; nothing here assigns them, so each must be set
    /// elsewhere before it is read.
    /// </summary>
    public class PrfSimpleObjects
    {
        /// <summary>
        /// Entry that stands for the profile being turned off.
        /// </summary>
        public static PrfObjectSimple PRF_OFF;
        public static PrfObjectSimple ENERGY_P_PLUS;
        public static PrfObjectSimple ENERGY_P_MINUS;
        public static PrfObjectSimple ENERGY_Q_PLUS;
        public static PrfObjectSimple ENERGY_Q_MINUS;
        public static PrfObjectSimple ENERGY_S_PLUS;
        public static PrfObjectSimple ENERGY_S_MINUS;
        public static PrfObjectSimple FREQU_MIN;
        public static PrfObjectSimple FREQU_MID;
        public static PrfObjectSimple FREQU_MID_KV;
        public static PrfObjectSimple FREQU_MAX;
        public static PrfObjectSimple VOLTA_MIN_L1;
        public static PrfObjectSimple VOLTA_MID_L1;
        public static PrfObjectSimple VOLTA_MID_KV_L1;
        public static PrfObjectSimple VOLTA_MAX_L1;
        public static PrfObjectSimple VOLTA_MIN_L2;
        public static PrfObjectSimple VOLTA_MID_L2;
        public static PrfObjectSimple VOLTA_MID_KV_L2;
        public static PrfObjectSimple VOLTA_MAX_L2;
        public static PrfObjectSimple VOLTA_MIN_L3;
        public static PrfObjectSimple VOLTA_MID_L3;
        public static PrfObjectSimple VOLTA_MID_KV_L3;
        public static PrfObjectSimple VOLTA_MAX_L3;
        public static PrfObjectSimple CURRE_MIN_L1;
        public static PrfObjectSimple CURRE_MID_L1;
        public static PrfObjectSimple CURRE_MID_KV_L1;
        public static PrfObjectSimple CURRE_MAX_L1;
        public static PrfObjectSimple CURRE_MIN_L2;
        public static PrfObjectSimple CURRE_MID_L2;
        public static PrfObjectSimple CURRE_MID_KV_L2;
        public static PrfObjectSimple CURRE_MAX_L2;
        public static PrfObjectSimple CURRE_MIN_L3;
        public static PrfObjectSimple CURRE_MID_L3;
        public static PrfObjectSimple CURRE_MID_KV_L3;
        public static PrfObjectSimple CURRE_MAX_L3;
        public static PrfObjectSimple COS_MIN;
        public static PrfObjectSimple COS_MID;
        public static PrfObjectSimple COS_MID_KV;
        public static PrfObjectSimple COS_MAX;
        public static PrfObjectSimple COS_MIN_L1;
        public static PrfObjectSimple COS_MID_L1;
        public static PrfObjectSimple COS_MID_KV_L1;
        public static PrfObjectSimple COS_MAX_L1;
        public static PrfObjectSimple COS_MIN_L2;
        public static PrfObjectSimple COS_MID_L2;
        public static PrfObjectSimple COS_MID_KV_L2;
        public static PrfObjectSimple COS_MAX_L2;
        public static PrfObjectSimple COS_MIN_L3;
        public static PrfObjectSimple COS_MID_L3;
        public static PrfObjectSimple COS_MID_KV_L3;
        public static PrfObjectSimple COS_MAX_L3;
        public static PrfObjectSimple POWER_P_MIN;
        public static PrfObjectSimple POWER_P_MID;
        public static PrfObjectSimple POWER_P_MAX;
        public static PrfObjectSimple POWER_P_MID_KV;
        public static PrfObjectSimple POWER_P_MIN_L1;
        public static PrfObjectSimple POWER_P_MID_L1;
        public static PrfObjectSimple POWER_P_MID_KV_L1;
        public static PrfObjectSimple POWER_P_MAX_L1;
        public static PrfObjectSimple POWER_P_MIN_L2;
        public static PrfObjectSimple POWER_P_MID_L2;
        public static PrfObjectSimple POWER_P_MID_KV_L2;
        public static PrfObjectSimple POWER_P_MAX_L2;
        public static PrfObjectSimple POWER_P_MIN_L3;
        public static PrfObjectSimple POWER_P_MID_L3;
        public static PrfObjectSimple POWER_P_MID_KV_L3;
        public static PrfObjectSimple POWER_P_MAX_L3;
        public static PrfObjectSimple POWER_Q_MIN;
        public static PrfObjectSimple POWER_Q_MID;
        public static PrfObjectSimple POWER_Q_MID_KV;
        public static PrfObjectSimple POWER_Q_MAX;
        public static PrfObjectSimple POWER_Q_MIN_L1;
        public static PrfObjectSimple POWER_Q_MID_L1;
        public static PrfObjectSimple POWER_Q_MID_KV_L1;
        public static PrfObjectSimple POWER_Q_MAX_L1;
        public static PrfObjectSimple POWER_Q_MIN_L2;
        public static PrfObjectSimple POWER_Q_MID_L2;
        public static PrfObjectSimple POWER_Q_MID_KV_L2;
        public static PrfObjectSimple POWER_Q_MAX_L2;
        public static PrfObjectSimple POWER_Q_MIN_L3;
        public static PrfObjectSimple POWER_Q_MID_L3;
        public static PrfObjectSimple POWER_Q_MID_KV_L3;
        public static PrfObjectSimple POWER_Q_MAX_L3;
        public static PrfObjectSimple POWER_FULL_MIN;
        public static PrfObjectSimple POWER_FULL_MID;
        public static PrfObjectSimple POWER_FULL_MAX;
        public static PrfObjectSimple POWER_FULL_MID_KV;
        public static PrfObjectSimple POWER_FULL_MIN_L1;
        public static PrfObjectSimple POWER_FULL_MID_L1;
        public static PrfObjectSimple POWER_FULL_MID_KV_L1;
        public static PrfObjectSimple POWER_FULL_MAX_L1;
        public static PrfObjectSimple POWER_FULL_MIN_L2;
        public static PrfObjectSimple POWER_FULL_MID_L2;
        public static PrfObjectSimple POWER_FULL_MID_KV_L2;
        public static PrfObjectSimple POWER_FULL_MAX_L2;
        public static PrfObjectSimple POWER_FULL_MIN_L3;
        public static PrfObjectSimple POWER_FULL_MID_L3;
        public static PrfObjectSimple POWER_FULL_MID_KV_L3;
        public static PrfObjectSimple POWER_FULL_MAX_L3;
        public static PrfObjectSimple ENERGY_P_PLUS_L1;
        public static PrfObjectSimple ENERGY_P_PLUS_L2;
        public static PrfObjectSimple ENERGY_P_PLUS_L3;
        public static PrfObjectSimple ENERGY_P_MINUS_L1;
        public static PrfObjectSimple ENERGY_P_MINUS_L2;
        public static PrfObjectSimple ENERGY_P_MINUS_L3;
        public static PrfObjectSimple ENERGY_Q_PLUS_L1;
        public static PrfObjectSimple ENERGY_Q_PLUS_L2;
        public static PrfObjectSimple ENERGY_Q_PLUS_L3;
        public static PrfObjectSimple ENERGY_Q_MINUS_L1;
        public static PrfObjectSimple ENERGY_Q_MINUS_L2;
        public static PrfObjectSimple ENERGY_Q_MINUS_L3;
        public static PrfObjectSimple ENERGY_S_PLUS_L1;
        public static PrfObjectSimple ENERGY_S_PLUS_L2;
        public static PrfObjectSimple ENERGY_S_PLUS_L3;
        public static PrfObjectSimple ENERGY_S_MINUS_L1;
        public static PrfObjectSimple ENERGY_S_MINUS_L2;
        public static PrfObjectSimple ENERGY_S_MINUS_L3;
        /// <summary>
        /// The FROM_EN names take power from energy, unlike the MIN, MID and MAX entries above.
        /// </summary>
        public static PrfObjectSimple POWER_P_FROM_EN;
        public static PrfObjectSimple POWER_P_MINUS_FROM_EN;
        public static PrfObjectSimple POWER_Q_FROM_EN;
        public static PrfObjectSimple POWER_Q_MINUS_FROM_EN;
        public static PrfObjectSimple POWER_S_PLUS;
        public static PrfObjectSimple POWER_S_MINUS;
        public static PrfObjectSimple POWER_P_FROM_EN_L1;
        public static PrfObjectSimple POWER_P_MINUS_FROM_EN_L1;
        public static PrfObjectSimple POWER_Q_FROM_EN_L1;
        public static PrfObjectSimple POWER_Q_MINUS_FROM_EN_L1;
        public static PrfObjectSimple POWER_S_PLUS_L1;
        public static PrfObjectSimple POWER_S_MINUS_L1;
        public static PrfObjectSimple POWER_P_FROM_EN_L2;
        public static PrfObjectSimple POWER_P_MINUS_FROM_EN_L2;
        public static PrfObjectSimple POWER_Q_FROM_EN_L2;
        public static PrfObjectSimple POWER_Q_MINUS_FROM_EN_L2;
        public static PrfObjectSimple POWER_S_PLUS_L2;
        public static PrfObjectSimple POWER_S_MINUS_L2;
        public static PrfObjectSimple POWER_P_FROM_EN_L3;
        public static PrfObjectSimple POWER_P_MINUS_FROM_EN_L3;
        public static PrfObjectSimple POWER_Q_FROM_EN_L3;
        public static PrfObjectSimple POWER_Q_MINUS_FROM_EN_L3;
        public static PrfObjectSimple POWER_S_PLUS_L3;
        public static PrfObjectSimple POWER_S_MINUS_L3;

        public PrfSimpleObjects()
        {
        }
    }
}
