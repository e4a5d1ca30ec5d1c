namespace v1
{
    /// <summary>
    /// The day of the month the billing period starts (BILNG), 0 for the monitoring start.
    /// </summary>
    class CBILNGParametr : CStringParametr
    {
    }
}
