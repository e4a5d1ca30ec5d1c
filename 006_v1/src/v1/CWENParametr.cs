namespace v1
{
    /// <summary>
    /// The days a season change takes effect (WEN01, WEN02): a hexadecimal mask of flags.
    /// </summary>
    class CWENParametr : CHexParametr
    {
    }
}
