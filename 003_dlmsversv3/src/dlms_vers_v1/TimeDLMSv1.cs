namespace dlms_vers_v1
{
    /// <summary>
    /// The clock of the first DLMS meters: the same clock object as the SPODES meters.
    /// </summary>
    class TimeDLMSv1 : dlms_vers_v3.TimeSPODES
    {
    }
}
