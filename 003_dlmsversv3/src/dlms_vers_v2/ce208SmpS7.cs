namespace dlms_vers_v2
{
    /// <summary>
    /// The CE208 SMP meter of the S7 build (SupportMeters names it, no file describes it): the
    /// pages of the SMP meter it shares its protocol with, ce208smpC2, and its own current state
    /// (CurrentStateItemSpds.GetItem208SmpS7).
    /// </summary>
    class ce208SmpS7 : ce208smpC2, Zaltetra.IMeter
    {
        public new void CreateStateSection()
        {
            Meter.AddItem(StateItemSMPRele.GetItem(75));
            Meter.AddItem(dlms_vers_v3.CurrentStateItemSpds.GetItem208SmpS7(10000));
        }
    }
}
