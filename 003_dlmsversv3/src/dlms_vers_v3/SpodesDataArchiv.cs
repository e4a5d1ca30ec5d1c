using Zaltetra.Data;

namespace dlms_vers_v3
{
    /// <summary>
    /// The archives of the older SPODES meters: the items of SpodesDataArchiv1_9, the "AllN"
    /// forms being the archives by all tariffs.
    /// </summary>
    class SpodesDataArchiv : SpodesDataArchiv1_9
    {
        public DataItem CreateItemMonthByTarifsAllN(int id, int captID)
        {
            return CreateItemMonthByTarifs(id, captID, true);
        }

        public DataItem CreateItemDayByTarifs_AllN(int id, int captID)
        {
            return CreateItemDayByTarifs(id, captID, true);
        }
    }

    /// <summary>
    /// The quality values of the older SPODES meters: the items of SpodesDataQual1_9 under the
    /// quality caption.
    /// </summary>
    class SpodesDataQual : SpodesDataQual1_9
    {
        const int CaptQual = 8708;

        public DataItem CreateItem(int id)
        {
            return CreateItem(id, CaptQual, true);
        }

        public DataItem CreateItem208(int id)
        {
            return CreateItem208(id, CaptQual, true);
        }
    }

    /// <summary>
    /// The current energies of the older SPODES meters, the Cuban meter's included.
    /// </summary>
    class ReadDataCurrent : ReadDataCurrent1_9
    {
        public DataItem CreateItemCuba(int id, int captID)
        {
            return CreateItem(id, captID, true);
        }
    }
}
