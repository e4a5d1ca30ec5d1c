namespace v1
{
    /// <summary>
    /// A current transformer ratio (FSC01, FSC02), a real number.
    /// </summary>
    class СFSCParametr : CStringParametr
    {
    }
}
