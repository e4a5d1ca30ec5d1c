namespace dlms_vers_v3
{
    /// <summary>
    /// The communication page of the SPODES meters: the groups of the four ports of
    /// CCommItemEgypt on one page, port k's protocol in its IEC local port setup (class 19,
    /// 0.0.20.0.0.255 for the optical port, then 0.0.20.0.1.255, 0.1.20.0.1.255, 0.2.20.0.1.255),
    /// its HDLC setup (class 23, 0.k.22.0.0.255), its TCP-UDP setup (class 41, 0.k.25.0.0.255)
    /// and its bit of the profile word 0.0.135.210.0.255.
    /// </summary>
    internal class CCommItem : CCommItemEgypt
    {
        public CCommItem(int idItem, int captionID) : base(idItem, captionID, true)
        {
            for (int port = 0; port < 4; port++)
            {
                AddPort(port);
            }
        }
    }
}
