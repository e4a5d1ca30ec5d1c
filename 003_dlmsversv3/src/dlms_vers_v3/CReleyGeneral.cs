using Zaltetra.Config;

namespace dlms_vers_v3
{
    /// <summary>
    /// The general page of the load relay (relay 0): its limiting algorithm (0.0.164.170.4.255)
    /// and the actions of the load limiters 0.0.17.0.0..5.255 (class 71) and its filter
    /// 0.0.25.9.0.1.255, the groups of CItem_x07_Relay that its per-relay pages leave out.
    /// </summary>
    internal static class CReleyGeneral
    {
        public static ConfigItem CreateItem(int idItem, int captionID, bool visible)
        {
            return new CItem_x07_Relay(idItem, captionID, visible);
        }
    }

    internal partial class CItem_x07_Relay
    {
        /// <summary>
        /// The load relay's general page (CReleyGeneral).
        /// </summary>
        internal CItem_x07_Relay(int idItem, int captionID, bool visible)
        {
            bool initSucceeded = false;
            try
            {
                base.Init(idItem, captionID, visible);
                AddGroupAlgorithm();
                AddGroupLimsForRelayLoad();
                initSucceeded = true;
            }
            finally
            {
                if (!initSucceeded)
                    base.Dispose(true);
            }
        }
    }
}
