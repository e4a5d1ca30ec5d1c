namespace dlms_vers_v2
{
    /// <summary>
    /// The voltage deviation journal of the SMP meters (JJournals308SMP): the events of the meter's
    /// voltage event log (0.0.99.98.0.255) read as the SPODES journals are, each with its reason
    /// (the voltage journal's captions from 10100) and its working time.
    /// </summary>
    class Journal_308SMP : dlms_vers_v3.JournalSpodes
    {
        public Journal_308SMP(int CaptionID, int SourceID) : base(CaptionID, SourceID, "0.0.99.98.0.255", 2, 10100, 29)
        {
        }
    }
}
