namespace v1
{
    /// <summary>
    /// The months a season change takes effect (WTR01, WTR02): a hexadecimal mask of flags.
    /// </summary>
    class CWTRParametr : CHexParametr
    {
    }
}
