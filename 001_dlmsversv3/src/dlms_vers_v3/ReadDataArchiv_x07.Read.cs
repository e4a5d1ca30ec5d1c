using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Data;
using CosemConst;
using CeX07_Obises;
using dlms_vers;

namespace dlms_vers_v3
{
    unsafe partial class ReadDataArchiv_x07
    {
        /// <summary>
        /// The load profile, the average and maximum powers read as SpodesDataArchiv1_9 reads them.
        /// </summary>
        SpodesDataArchiv1_9 spds = new SpodesDataArchiv1_9();

        /// <summary>
        /// Fills the values of the month (isDay false) or day archive: the entry of each value's
        /// month or day, the column of the object its channel and tariff name (obisArr), scaled
        /// by the archive's scaler profile and divided by the object's divisor. Values without an
        /// entry or a column stay unread.
        /// </summary>
        void GetMonthDataAll_(ItemWithCosemObj[] obisArr, bool isDay, SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            if (!*IsOpenSes)
            {
                dlms_vers.Prot.dll.dlms_OpenSession(Session);
                *IsOpenSes = true;
            }
            PrfCaptureObjects prf = new PrfCaptureObjects();
            prf.LoadCaptureList(Session, GetObis(isDay), isDay ? CeX07.PRF_DAY_SCALE : CeX07.PRF_MONTH_SCALE);

            DateTime from = GetMinDT(datas), to = GetMaxDT(datas);
            List<CaptureDataObject> captList;
            List<VARVALUE_CS> rows = SpodesDataArchiv1_9.ReadProfile(Session, GetObis(isDay).Obis.ToString(), from, isDay ? to.AddDays(1) : to.AddMonths(1), IsOpenSes, out captList);

            for (int i = 0; i < datas.Count; i++)
            {
                ItemWithCosemObj item = GetFromProfCaption(datas[i].MCID, datas[i].TariffID, obisArr);
                int col = GetIndexInPrf(item, prf.captureList);
                if (col < 0)
                    continue;
                int scaler = (prf.captureScalersList == null) ? 0 : GetScaleFromScalePrf(item, prf.captureScalersList);
                for (int r = 0; r < rows.Count; r++)
                {
                    DateTime dt = SpodesDataArchiv1_9.ToDateTime(rows[r].Items[0]);
                    if (isDay ? dt.Date == datas[i].DT.Date : (dt.Year == datas[i].DT.Year && dt.Month == datas[i].DT.Month))
                    {
                        datas[i].Value = rows[r].Items[col].DoubleValue * Math.Pow(10, scaler) / item.Scaler;
                        datas[i].pdata->State = 0;
                        break;
                    }
                }
            }
        }

        void GetProfData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            spds.GetProfData(Session, datas, pProcessCallBack, IsOpenSes);
        }

        void GetProfMCInfo(object sender, SESSION Session, bool* IsOpenSes, MC_INFO* pDesc)
        {
            spds.GetProfMCInfo(sender, Session, IsOpenSes, pDesc);
        }

        void GetPowepMCInfo(object sender, SESSION Session, bool* IsOpenSes, MC_INFO* pDesc)
        {
            spds.GetPowepMCInfo(sender, Session, IsOpenSes, pDesc);
        }

        void GetMidPowepData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            spds.GetMidPowepData(Session, datas, pProcessCallBack, IsOpenSes);
        }

        void GetMaxData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            spds.GetMaxData(Session, datas, pProcessCallBack, IsOpenSes);
        }

        void GetMaxDataFromMonth(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            spds.GetMaxDataFromMonth(Session, datas, pProcessCallBack, IsOpenSes);
        }
    }
}
