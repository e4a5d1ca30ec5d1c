using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Data;
using dlms_vers_v3;

namespace dlms_vers_v2
{
    /// <summary>
    /// The current energies of the SMP meters: ReadDataCurrent1_9's item of the four channels,
    /// and an item of the A+ channel alone, both by tariff.
    /// </summary>
    class ReadDataSMPCurrent : ReadDataCurrent1_9
    {
        public DataItem CreateItemSummChanel(int id, int captID)
        {
            return CreateItem(id, captID, true);
        }

        public DataItem CreateItemSummChanel308Smp(int id, int captID)
        {
            return CreateItem(id, captID, true);
        }

        public unsafe DataItem CreateItemAplus(int id, int captID)
        {
            DataItem item = new DataItem(id, captID, true);
            item.InitDataItem(true, false, 4, 6, 1);
            for (int i = 0; i < SummTariffs.Length; i++)
                item.AddTarif(SummTariffs[i]);
            item.AddMC(new DataMC(1100, 3, 1, 10, false));
            item.OnGetData += new GetDataItemEventHandler(GetCurrSummChanel);
            return item;
        }

        public DataItem CreateItemAplusSmp(int id, int captID)
        {
            return CreateItemAplus(id, captID);
        }
    }

    /// <summary>
    /// The archives of the SMP meters: SpodesDataArchiv1_9's month and day archives by tariff
    /// and load profile, and month and day archives of the A+ channel alone by tariff.
    /// </summary>
    unsafe class ReadDataSMPArchiv : SpodesDataArchiv1_9
    {
        public DataItem CreateItemMonth208smp(int id, int captID)
        {
            return CreateItemMonthByTarifs(id, captID, true);
        }

        public DataItem CreateItemMonth308Smp(int id, int captID)
        {
            return CreateItemMonthByTarifs(id, captID, true);
        }

        public DataItem CreateItemDay208smp(int id, int captID)
        {
            return CreateItemDayByTarifs(id, captID, true);
        }

        public DataItem CreateItemDay308Smp(int id, int captID)
        {
            return CreateItemDayByTarifs(id, captID, true);
        }

        public DataItem CreateItemPrf208smp(int id, int captID)
        {
            return CreateItemPrf(id, captID, true);
        }

        public DataItem CreateItemPrfce308Smp(int id, int captID)
        {
            return CreateItemPrf(id, captID, true);
        }

        public DataItem CreateItemAplusMonth208smp(int id, int captID)
        {
            return CreateItemAplus(id, captID, false);
        }

        public DataItem CreateItemAplusMonth308Smp(int id, int captID)
        {
            return CreateItemAplus(id, captID, false);
        }

        public DataItem CreateItemAplusDay208smp(int id, int captID)
        {
            return CreateItemAplus(id, captID, true);
        }

        public DataItem CreateItemAplusDay308Smp(int id, int captID)
        {
            return CreateItemAplus(id, captID, true);
        }

        private DataItem CreateItemAplus(int id, int captID, bool isDay)
        {
            DataItem item = new DataItem(id, captID, true);
            item.InitDataItem(true, false, 4, (byte)(isDay ? 3 : 4), 1);
            item.AddMC(new DataMC(1100, 3, 1, 10, false));
            for (int i = 0; i < 5; i++)
                item.AddTarif(1200 + i);
            if (isDay)
                item.OnGetData += new GetDataItemEventHandler(GetAplusDay);
            else
                item.OnGetData += new GetDataItemEventHandler(GetAplusMonth);
            return item;
        }

        private void GetAplusMonth(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            GetMonthDataAll_(MONTH_PROF.BY_TARIF_MONTH, false, Session, datas, pProcessCallBack, IsOpenSes);
        }

        private void GetAplusDay(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            GetMonthDataAll_(MONTH_PROF.BY_TARIF_MONTH, true, Session, datas, pProcessCallBack, IsOpenSes);
        }
    }

    /// <summary>
    /// The quality values of the SMP meters: SpodesDataQual1_9's items under the quality
    /// caption, the single-phase one for the CE208 and the full one for the CE308.
    /// </summary>
    class ReadDataSMPQual : SpodesDataQual1_9
    {
        const int CaptQual = 8708;

        public DataItem CreateItem(int id)
        {
            return CreateItem208(id, CaptQual, true);
        }

        public DataItem CreateItem308smp(int id)
        {
            return CreateItem(id, CaptQual, true);
        }
    }
}
