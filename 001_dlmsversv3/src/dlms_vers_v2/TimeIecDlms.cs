namespace dlms_vers_v2
{
    /// <summary>
    /// The clock of the IEC-DLMS (SMP) meters: the same clock object as the SPODES meters.
    /// </summary>
    class TimeIecDlms : dlms_vers_v3.TimeSPODES
    {
    }
}
