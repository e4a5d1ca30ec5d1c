namespace v1
{
    /// <summary>
    /// The load relay's protection time, the first field of its RTPnn, as CRTPParametr.
    /// </summary>
    class CRTPParametrForLoadReley : CRTPParametr
    {
    }
}
