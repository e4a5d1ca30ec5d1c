using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Data;
using static ce308.Prot;

namespace v1
{
    /// <summary>
    /// The energy archives: by month (dateInArhiv 4, "0010(MMYY,k)") or by day (5,
    /// "0011(DDMMYY,k)"), of the kind k (energyInArhiv 3, 4 or 5) the meter keeps; the answer
    /// holds the channels A+, A-, R+, R- in turn, each the sum and tariffs 1 to 8.
    /// </summary>
    internal class ReadDataArhiv
    {
        public ReadDataArhiv()
        {
        }

        public unsafe DataItem CreateItemCuba(int id, int captID, int dateInArhiv, int energyInArhiv, bool visible)
        {
            DataItem item = new DataItem(id, captID, visible);
            item.InitDataItem(true, false, 4, (byte)(dateInArhiv == 4 ? 4 : 3), 1);
            ReadDataCurrent.AddEnergies(item);
            item.OnGetData += (Session, datas, pProcessCallBack, IsOpenSes) => GetArhivData(Session, datas, IsOpenSes, dateInArhiv, energyInArhiv);
            return item;
        }

        private unsafe void GetArhivData(SESSION Session, List<CData> datas, bool* IsOpenSes, int dateInArhiv, int energyInArhiv)
        {
            ReadDataCurrent.OpenSession(Session, IsOpenSes);
            List<DateTime> dates = new List<DateTime>();
            foreach (CData data in datas)
            {
                if (!dates.Contains(data.DT))
                    dates.Add(data.DT);
            }
            foreach (DateTime dt in dates)
            {
                if (dateInArhiv == 4)
                    dll.ReadAllWithError(string.Format("0010({0:D2}{1:D2},{2})", dt.Month, dt.Year - 2000, energyInArhiv));
                else
                    dll.ReadAllWithError(string.Format("0011({0:D2}{1:D2}{2:D2},{3})", dt.Day, dt.Month, dt.Year - 2000, energyInArhiv));
                for (int mcid = 0; mcid < 4; mcid++)
                    ReadDataCurrent.SetValues(datas.FindAll(d => d.DT == dt && d.MCID == mcid), dll.valuesArr, mcid * 9);
            }
        }
    }
}
