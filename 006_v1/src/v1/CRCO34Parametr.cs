namespace v1
{
    /// <summary>
    /// The mode and acknowledgement flags of the indication and load relays, as CRCOParametr.
    /// </summary>
    class CRCO34Parametr : CRCOParametr
    {
    }
}
