namespace dlms_vers_v2
{
    /// <summary>
    /// The relay state page of the SMP meters: the load relay's disconnect control, as on the
    /// SPODES meters.
    /// </summary>
    class StateItemSMPRele : dlms_vers_v3.StateItemSpodesRele
    {
    }

    /// <summary>
    /// Relay load on (1) or off (0) on the SMP meters, as on the SPODES meters.
    /// </summary>
    class RelayLoadSMPCommandValue : dlms_vers_v3.RelayLoadCommandValue
    {
        public RelayLoadSMPCommandValue(int CaptionID, int EditorID) : base(CaptionID, EditorID)
        {
        }
    }
}
