namespace v1
{
    /// <summary>
    /// The voltage journal, LLQ11, shown as Journal_VOLTAPOW shows its records.
    /// </summary>
    class Journal_UUU : Journal_VOLTAPOW
    {
        public Journal_UUU(int CaptionID, int SourceID)
            : base(CaptionID, SourceID)
        {
            this.name = "LLQ11";
        }
    }
}
