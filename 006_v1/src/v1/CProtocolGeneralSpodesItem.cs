namespace v1
{
    /// <summary>
    /// The protocol page of the SPODES meters: access and interface settings as
    /// CProtocolGeneralItem.
    /// </summary>
    class CProtocolGeneralSpodesItem : CProtocolGeneralItem
    {
        public CProtocolGeneralSpodesItem(int idItem)
            : base(idItem)
        {
        }
    }
}
