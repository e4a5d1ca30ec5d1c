using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Data;
using dlms_vers_v3;

namespace dlms_vers_v1
{
    /// <summary>
    /// The current energies of the DLMS v1 meters: ReadDataCurrent1_9's item and reads.
    /// </summary>
    class ReadDataCurrent208 : ReadDataCurrent1_9
    {
    }

    /// <summary>
    /// The load profile of the DLMS v1 meters: SpodesDataArchiv1_9's.
    /// </summary>
    class ReadDataPrf : SpodesDataArchiv1_9
    {
        public DataItem CreateItem(int id, int captID)
        {
            return CreateItemPrf(id, captID, true);
        }
    }

    /// <summary>
    /// The archives of the DLMS v1 meters: the four energy channels by tariff (sum and tariffs
    /// 1 to 4) with the value type and period type given, read from the month (period type 4) or
    /// day (3) archive.
    /// </summary>
    unsafe class ReadDataArhiv : SpodesDataArchiv1_9
    {
        public DataItem CreateItem(int id, int captID, sbyte valueType, byte periodType)
        {
            DataItem item = new DataItem(id, captID, true);
            item.InitDataItem(true, false, valueType, periodType, 1);
            for (int i = 0; i < 4; i++)
                item.AddMC(new DataMC(1100 + i, 3, i + 1, 10, false));
            for (int i = 0; i < 5; i++)
                item.AddTarif(1200 + i);
            if (periodType == 3)
                item.OnGetData += new GetDataItemEventHandler(GetDayArhiv);
            else
                item.OnGetData += new GetDataItemEventHandler(GetMonthArhiv);
            return item;
        }

        private unsafe void GetMonthArhiv(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            GetMonthDataAll_(MONTH_PROF.BY_TARIF_MONTH, false, Session, datas, pProcessCallBack, IsOpenSes);
        }

        private unsafe void GetDayArhiv(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            GetMonthDataAll_(MONTH_PROF.BY_TARIF_MONTH, true, Session, datas, pProcessCallBack, IsOpenSes);
        }
    }
}
