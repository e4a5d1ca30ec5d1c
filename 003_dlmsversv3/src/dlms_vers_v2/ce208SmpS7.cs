namespace dlms_vers_v2
{
    /// <summary>
    /// The CE208 SMP meter of the S7 build (SupportMeters names it, no file describes it): the
    /// pages of the SMP meter it shares its protocol with, ce208smpC2.
    /// </summary>
    class ce208SmpS7 : ce208smpC2
    {
    }
}
