using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Data;
using dlms_vers;
using dlms_vers_v1;

namespace dlms_vers_v3
{
    /// <summary>
    /// Which values a month or day archive item asks for: the energies of the four channels
    /// (tariff sum), the other archived values in the profile's column order, or the energies by
    /// tariff.
    /// </summary>
    internal enum MONTH_PROF
    {
        C_LOSS_MONTH,
        OTHER_MONTH,
        BY_TARIF_MONTH
    }

    /// <summary>
    /// One column of a profile buffer: the captured object and its attribute.
    /// </summary>
    class CaptureDataObject
    {
        public CosemConst.CosemObjectM CosemObj;
        public int AttrIndex;
    }

    partial class SpodesDataArchiv1_9
    {
        // The meters' forms without visible: the item is shown.
        public DataItem CreateItemMonth(int id, int captID)
        {
            return CreateItemMonth(id, captID, true);
        }

        public DataItem CreateItemMonthOther(int id, int captID)
        {
            return CreateItemMonthOther(id, captID, true);
        }

        public DataItem CreateItemDay(int id, int captID)
        {
            return CreateItemDay(id, captID, true);
        }

        public DataItem CreateItemPrf(int id, int captID)
        {
            return CreateItemPrf(id, captID, true);
        }

        public DataItem CreateItemMonthByTarifs(int id, int captID)
        {
            return CreateItemMonthByTarifs(id, captID, true);
        }

        public DataItem CreateItemDayByTarifs(int id, int captID)
        {
            return CreateItemDayByTarifs(id, captID, true);
        }

        public DataItem CreateItemPrfLast(int id, int captID)
        {
            return CreateItemPrfLast(id, captID, true);
        }

        public DataItem CreateItemMidPowep(int id, int captID)
        {
            return CreateItemMidPowep(id, captID, true);
        }

        public DataItem CreateItemMaxPowep(int id, int captID)
        {
            return CreateItemMaxPowep(id, captID, true);
        }

        public DataItem CreateItemMax(int id, int captID)
        {
            return CreateItemMax(id, captID, true);
        }

        const string OBIS_PRF_MONTH = "1.0.98.1.0.255";
        const string OBIS_PRF_DAY = "1.0.98.2.0.255";
        const string OBIS_PRF_LOAD = "1.0.99.1.0.255";
        const string OBIS_MAX_POWEP = "1.0.1.6.0.255";

        /// <summary>
        /// Fills the values of a month (isDay false) or day archive from the meter's billing
        /// profile: the entry of each value's month or day, the column of its channel and tariff.
        /// Values without an entry or a column stay unread.
        /// </summary>
        internal unsafe void GetMonthDataAll_(MONTH_PROF prof, bool isDay, SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            DateTime from = GetMinDT(datas), to = GetMaxDT(datas);
            if (!isDay)
                to = to.AddMonths(1);
            List<CaptureDataObject> captList;
            List<VARVALUE_CS> rows = ReadProfile(Session, isDay ? OBIS_PRF_DAY : OBIS_PRF_MONTH, from, to.AddDays(1), IsOpenSes, out captList);

            for (int i = 0; i < datas.Count; i++)
            {
                int col = (prof == MONTH_PROF.OTHER_MONTH) ? datas[i].MCID + 1 : FindIndex(captList, EnergyObis(datas[i].MCID, prof == MONTH_PROF.BY_TARIF_MONTH ? datas[i].TariffID : 0), 2);
                if (col < 0 || col >= captList.Count)
                    continue;
                for (int r = 0; r < rows.Count; r++)
                {
                    DateTime dt = ToDateTime(rows[r].Items[0]);
                    bool same = isDay ? dt.Date == datas[i].DT.Date : (dt.Year == datas[i].DT.Year && dt.Month == datas[i].DT.Month);
                    if (same)
                    {
                        datas[i].Value = ColumnValue(Session, captList[col], rows[r].Items[col], 3);
                        datas[i].pdata->State = 0;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the load profile's values: each value from the profile entry stamped with its
        /// time (the end of its interval), the column of its channel's energy over the period.
        /// Values with no entry get the state of missing data, or 3 when their interval has not
        /// ended yet on the meter's clock.
        /// </summary>
        internal unsafe void GetProfData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            for (int i = 0; i < datas.Count; i++)
                datas[i].pdata->State = int.MinValue;

            List<CaptureDataObject> captList;
            List<VARVALUE_CS> rows = ReadProfile(Session, OBIS_PRF_LOAD, FindMinTime(datas), FindMaxTime(datas), IsOpenSes, out captList);
            for (int r = 0; r < rows.Count; r++)
            {
                DateTime dt = ToDateTime(rows[r].Items[0]);
                for (int i = 0; i < datas.Count; i++)
                {
                    int col = FindIndex(captList, ProfObis(datas[i].MCID), 2);
                    if (datas[i].DT == dt && col > 0)
                    {
                        datas[i].Value = ColumnValue(Session, captList[col], rows[r].Items[col], 3);
                        SetPrfStateOkData((uint*)&datas[i].pdata->State);
                    }
                }
            }

            SetAllStateMaxCurrentDateTime(datas, ReadDataTools.GetCurrentDTTime(Session));
            for (int i = 0; i < datas.Count; i++)
                if (datas[i].pdata->State == int.MinValue)
                    SetPrfStateNotData((uint*)&datas[i].pdata->State);
        }

        /// <summary>
        /// A channel the meter's load profile does not capture is described as measuring nothing.
        /// </summary>
        internal unsafe void GetProfMCInfo(object sender, SESSION Session, bool* IsOpenSes, MC_INFO* pDesc)
        {
            List<CaptureDataObject> captList = ReadCaptureList(Session, OBIS_PRF_LOAD, IsOpenSes);
            if (FindIndex(captList, ProfObis(((DataMC)sender).MCID), 2) < 0)
                pDesc->PQType = 0;
        }

        /// <summary>
        /// A channel whose demand register the meter lacks is described as measuring nothing.
        /// </summary>
        internal unsafe void GetPowepMCInfo(object sender, SESSION Session, bool* IsOpenSes, MC_INFO* pDesc)
        {
            if (!*IsOpenSes)
            {
                dlms_vers.Prot.dll.dlms_OpenSession(Session);
                *IsOpenSes = true;
            }
            if (dlms_vers.Prot.dll.dlms_GetDataWithoutErrOnNullData(Session, MidObis(((DataMC)sender).MCID), 5, 3) == null)
                pDesc->PQType = 0;
        }

        /// <summary>
        /// The last average power of each channel's demand register (class 5: attribute 3 with
        /// the scaler of attribute 4), in kW.
        /// </summary>
        internal unsafe void GetMidPowepData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                DLMSClasses* dlms_un = dlms_vers.Prot.dll.dlms_GetDataWithoutErrOnNullData(Session, MidObis(datas[i].MCID), 5, 3);
                if (dlms_un == null)
                    continue;
                double raw = new VARVALUE_CS(dlms_un->VarValue).DoubleValue;
                dlms_un = dlms_vers.Prot.dll.dlms_GetData(Session, MidObis(datas[i].MCID), 5, 4);
                datas[i].Value = raw * Math.Pow(10, dlms_un->dlms_un.dlms_value.scalerunits.scaler - 3);
                datas[i].pdata->State = 0;
            }
        }

        /// <summary>
        /// The maximum power of the present period (extended register: value with its scaler, in
        /// kW), dated with the time it was reached.
        /// </summary>
        internal unsafe void GetMaxData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            double value;
            if (!*IsOpenSes)
            {
                dlms_vers.Prot.dll.dlms_OpenSession(Session);
                *IsOpenSes = true;
            }
            DLMSClasses* dlms_un = dlms_vers.Prot.dll.dlms_GetDataWithoutErrOnNullData(Session, OBIS_MAX_POWEP, 4, 2);
            if (dlms_un == null)
                return;
            value = new VARVALUE_CS(dlms_un->VarValue).DoubleValue;
            dlms_un = dlms_vers.Prot.dll.dlms_GetData(Session, OBIS_MAX_POWEP, 4, 3);
            value *= Math.Pow(10, dlms_un->dlms_un.dlms_value.scalerunits.scaler - 3);
            DateTime dt = ToDateTime(new VARVALUE_CS(dlms_vers.Prot.dll.dlms_GetData(Session, OBIS_MAX_POWEP, 4, 5)->VarValue));

            for (int i = 0; i < datas.Count; i++)
            {
                datas[i].Value = value;
                datas[i].pdata->State = 0;
                Tools.SetDateToBuffer(&datas[i].pdata->DT, dt);
            }
        }

        /// <summary>
        /// The maximum power of each month, from the maximum demand register's column of the
        /// month profile.
        /// </summary>
        internal unsafe void GetMaxDataFromMonth(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            List<CaptureDataObject> captList;
            List<VARVALUE_CS> rows = ReadProfile(Session, OBIS_PRF_MONTH, GetMinDT(datas), GetMaxDT(datas).AddMonths(1), IsOpenSes, out captList);
            int col = FindIndex(captList, new CosemConst.CosemObjectM(4, Obis(OBIS_MAX_POWEP), 0), 2);
            if (col < 0)
                return;
            for (int i = 0; i < datas.Count; i++)
                for (int r = 0; r < rows.Count; r++)
                {
                    DateTime dt = ToDateTime(rows[r].Items[0]);
                    if (dt.Year == datas[i].DT.Year && dt.Month == datas[i].DT.Month)
                    {
                        datas[i].Value = ColumnValue(Session, captList[col], rows[r].Items[col], 3);
                        datas[i].pdata->State = 0;
                        break;
                    }
                }
        }

        /// <summary>
        /// The tariff captions of the archives by tariff in their order (TariffID is the
        /// position): the sum, tariffs 1 to 4, phases A, B and C.
        /// </summary>
        static readonly int[] ArchivTariffs = { 1200, 1201, 1202, 1203, 1204, 1211, 1212, 1213 };

        private static CosemConst.CosemObjectM EnergyObis(int mcid, int tarif)
        {
            return new CosemConst.CosemObjectM(3, Obis(ReadDataCurrent1_9.GetSummObis(mcid, tarif < ArchivTariffs.Length ? ArchivTariffs[tarif] : 1200 + tarif)), 0);
        }

        private static CosemConst.CosemObjectM ProfObis(int mcid)
        {
            return new CosemConst.CosemObjectM(3, new CosemConst.ObisCodeM(1, 0, mcid + 1, 29, 0, 255), 0);
        }

        private static string MidObis(int mcid)
        {
            return string.Format("1.0.{0}.4.0.255", mcid + 1);
        }

        private static CosemConst.ObisCodeM Obis(string obis)
        {
            string[] g = obis.Split('.');
            return new CosemConst.ObisCodeM(int.Parse(g[0]), int.Parse(g[1]), int.Parse(g[2]), int.Parse(g[3]), int.Parse(g[4]), int.Parse(g[5]));
        }

        /// <summary>
        /// A date-time (12-byte octet string) as DateTime.
        /// </summary>
        internal static DateTime ToDateTime(VARVALUE_CS v)
        {
            byte[] b = v.Bytes;
            return new DateTime(b[0] << 8 | b[1], b[2], b[3], b[5], b[6], b[7]);
        }

        /// <summary>
        /// The columns of a profile (attribute 3: class, logical name, attribute, data index).
        /// </summary>
        internal static unsafe List<CaptureDataObject> ReadCaptureList(SESSION Session, string obis, bool* IsOpenSes)
        {
            if (!*IsOpenSes)
            {
                dlms_vers.Prot.dll.dlms_OpenSession(Session);
                *IsOpenSes = true;
            }
            List<CaptureDataObject> captList = new List<CaptureDataObject>();
            VARVALUE_CS capts = new VARVALUE_CS(dlms_vers.Prot.dll.dlms_GetData(Session, obis, 7, 3)->VarValue);
            foreach (VARVALUE_CS c in capts.Items)
            {
                byte[] ln = c.Items[1].Bytes;
                CaptureDataObject co = new CaptureDataObject();
                co.CosemObj = new CosemConst.CosemObjectM((int)c.Items[0].IntValue, new CosemConst.ObisCodeM(ln[0], ln[1], ln[2], ln[3], ln[4], ln[5]), 0);
                co.AttrIndex = (int)c.Items[2].IntValue;
                captList.Add(co);
            }
            return captList;
        }

        /// <summary>
        /// The entries of a profile from one time to another (selective access by range), with
        /// the profile's columns.
        /// </summary>
        internal static unsafe List<VARVALUE_CS> ReadProfile(SESSION Session, string obis, DateTime from, DateTime to, bool* IsOpenSes, out List<CaptureDataObject> captList)
        {
            captList = ReadCaptureList(Session, obis, IsOpenSes);
            ACCESS_SELECTOR sel = new ACCESS_SELECTOR();
            sel.Selector = 1;
            Tools.SetDateToBuffer(&sel.From, from);
            Tools.SetDateToBuffer(&sel.To, to);
            return new List<VARVALUE_CS>(new VARVALUE_CS(dlms_vers.Prot.dll.dlms_GetData(Session, obis, 7, 2, &sel)->VarValue).Items);
        }

        /// <summary>
        /// A profile value scaled as its register is (scaler of attribute 3, or 4 for a demand
        /// register), divided by 10^kilo.
        /// </summary>
        internal static unsafe double ColumnValue(SESSION Session, CaptureDataObject capt, VARVALUE_CS value, int kilo)
        {
            int scaler = 0;
            int ic = capt.CosemObj.Ic;
            if (ic == 3 || ic == 4 || ic == 5)
            {
                DLMSClasses* dlms_un = dlms_vers.Prot.dll.dlms_GetDataWithoutErrOnNullData(Session, capt.CosemObj.Obis.ToString(), (byte)ic, (byte)(ic == 5 ? 4 : 3));
                if (dlms_un != null)
                    scaler = dlms_un->dlms_un.dlms_value.scalerunits.scaler;
            }
            return value.DoubleValue * Math.Pow(10, scaler - kilo);
        }
    }
}
