namespace dlms_vers_v3
{
    /// <summary>
    /// The load relay page of the SPODES meters: the relay page of CItem_x07_Relay for the load
    /// relay, its disconnect control's mode (class 70, 0.0.96.3.10.255, attribute 4) and its
    /// arbitrator (class 12, 0.0.96.3.10.255), under the caption the x07 meters give that page.
    /// </summary>
    internal class CReleItem : CItem_x07_Relay
    {
        public CReleItem(int idItem) : base(idItem, 23224, true, RELAY_INDEXES.RELE_LOAD)
        {
        }
    }
}
