using Zaltetra.Config;

namespace dlms_vers_v1
{
    /// <summary>
    /// The profile tables of the activity calendar (class 20, 0.0.13.0.0.255) on one page: day
    /// profiles, seasons and weeks by name, of the active calendar (read only) or of the passive
    /// one, as CTestTarifItem shows them, under the caption given.
    /// </summary>
    static class CPrfItem
    {
        public static ConfigItem CreateActiveItem(int captionID, int idItem)
        {
            return new dlms_vers_v3.CTestTarifItem(idItem, 0, captionID);
        }

        public static ConfigItem CreatePassiveItem(int captionID, int idItem)
        {
            return new dlms_vers_v3.CTestTarifItem(idItem, 1, captionID);
        }
    }
}
