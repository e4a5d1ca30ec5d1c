using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Data;
using static ce308.Prot;

namespace v1
{
    /// <summary>
    /// The power maxima of a month: channels P+, P-, Q+, Q-, each read as "MXMxx(MMYY)"
    /// answering the maximum of the sum and of tariffs 1 to 8, in kW.
    /// </summary>
    internal class ReadDataMax
    {
        public ReadDataMax()
        {
        }

        public unsafe DataItem CreateItemSPODES(int id, int captID)
        {
            DataItem item = new DataItem(id, captID, true);
            item.InitDataItem(true, false, 4, 4, 1);
            ReadDataCurrent.AddEnergies(item);
            item.OnGetData += new GetDataItemEventHandler(GetMaxData);
            return item;
        }

        private unsafe void GetMaxData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            ReadDataCurrent.OpenSession(Session, IsOpenSes);
            List<string> requests = new List<string>();
            foreach (CData data in datas)
            {
                string request = string.Format("MXM{0}({1:D2}{2:D2})", ReadDataCurrent.Channels[data.MCID], data.DT.Month, data.DT.Year - 2000);
                if (requests.Contains(request))
                    continue;
                requests.Add(request);
                dll.ReadAllWithError(request);
                ReadDataCurrent.SetValues(datas.FindAll(d => d.MCID == data.MCID && d.DT.Month == data.DT.Month && d.DT.Year == data.DT.Year), dll.valuesArr, 0);
            }
        }
    }
}
