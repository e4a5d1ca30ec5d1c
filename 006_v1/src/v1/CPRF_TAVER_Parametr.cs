namespace v1
{
    /// <summary>
    /// The profile's averaging period in minutes (TAVER).
    /// </summary>
    class CPRF_TAVER_Parametr : CStringParametr
    {
    }
}
