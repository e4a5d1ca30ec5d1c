/*
 * Builds the averaged-power item, with one tariff and the four channels, and fills every requested
 * channel from a single "PAVER()" answer.
 */
using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Data;
using static ce308.Prot;

namespace v1
{
    /// <summary>
    /// The powers averaged over the meter's interval: P+, P-, Q+, Q-, the answers of "PAVER()" in
    /// turn, in kW.
    /// </summary>
    internal class ReadDataPaver
    {
        public ReadDataPaver()
        {
        }

        public unsafe DataItem CreateSpodesItem(int id)
        {
            DataItem item = new DataItem(id, 1308, true);
            item.InitDataItem(true, false, 0, 6, 1);
            item.AddTarif(6002);
            for (int i = 0; i < 4; i++)
            {
                item.AddMC(new DataMC(1104 + i, 3, i + 1, 10, false));
            }
            item.OnGetData += new GetDataItemEventHandler(GetPaverData);
            return item;
        }

        private unsafe void GetPaverData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            ReadDataCurrent.OpenSession(Session, IsOpenSes);
            // A single request answers all four channels, even when only some of them were asked
            // for.
            dll.ReadAllWithError("PAVER()");
            // The answer index is mcid plus the value's TariffID, so with TariffID 0, Q+ (mcid 2)
            // takes the third answer.
            for (int mcid = 0; mcid < 4; mcid++)
                ReadDataCurrent.SetValues(datas.FindAll(d => d.MCID == mcid), dll.valuesArr, mcid);
        }
    }
}
