namespace dlms_vers_v1
{
    /// <summary>
    /// The communication page of the first DLMS meters: the ports' protocols and their settings,
    /// as the SPODES meters' communication page (CCommItem, caption 8180) holds them.
    /// </summary>
    class CProtItem : dlms_vers_v3.CCommItem
    {
        public CProtItem(int idItem) : base(idItem, 8180)
        {
        }
    }
}
