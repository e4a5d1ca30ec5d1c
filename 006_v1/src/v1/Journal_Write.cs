namespace v1
{
    /// <summary>
    /// A write journal whose text is the value written (hex32).
    /// </summary>
    class Journal_Write : Journal_ElPL
    {
        public Journal_Write(int CaptionID, int SourceID, int logNumber, bool isWriteJournal, int maxCount)
            : base(CaptionID, SourceID, logNumber, isWriteJournal, maxCount)
        {
        }
    }
}
