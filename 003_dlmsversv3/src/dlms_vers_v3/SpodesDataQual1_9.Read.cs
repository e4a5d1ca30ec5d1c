using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Data;
using dlms_vers;
using dlms_vers_v1;

namespace dlms_vers_v3
{
    unsafe partial class SpodesDataQual1_9
    {
        // The meters' forms without visible: the item is shown.
        public DataItem CreateItem(int id, int captID)
        {
            return CreateItem(id, captID, true);
        }

        public DataItem CreateItem208(int id, int captID)
        {
            return CreateItem208(id, captID, true);
        }

        public DataItem CreateItemFixCadr(int id, int captID)
        {
            return CreateItemFixCadr(id, captID, true);
        }

        public DataItem CreateItemFixCadr207(int id, int captID)
        {
            return CreateItemFixCadr207(id, captID, true);
        }

        public DataItem CreateItemStrangeEgypt(int id, int captID)
        {
            return CreateItemStrangeEgypt(id, captID, true);
        }

        /// <summary>
        /// Fills every value of the measuring channel mcid with the register obis (attribute 2
        /// times 10^scaler of attribute 3, divided by 10^kilo: 3 gives kW and kWh from W and Wh).
        /// A register the meter does not hold, or holds without data, leaves the values unread.
        /// </summary>
        public static void GetDLMSDatasByGroupMCID(string obis, int kilo, int mcid, SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            List<CData> mcDatas = ReadDataTools.GetDatasByMCIDs(mcid, datas);
            if (mcDatas.Count == 0)
                return;

            double value;
            if (!ReadRegister(Session, obis, kilo, IsOpenSes, out value))
                return;

            for (int i = 0; i < mcDatas.Count; i++)
            {
                mcDatas[i].Value = value;
                mcDatas[i].pdata->State = 0;
            }
        }

        public static void GetDLMSDatas40ByGroupMCID(string obis, int kilo, int mcid, SESSION Session, List<CData40> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            List<CData40> mcDatas = ReadDataTools.FindAllByMcidInterval40(mcid, mcid, datas);
            if (mcDatas.Count == 0)
                return;

            double value;
            if (!ReadRegister(Session, obis, kilo, IsOpenSes, out value))
                return;

            for (int i = 0; i < mcDatas.Count; i++)
            {
                mcDatas[i].Value = value;
                ((DATA_EX*)mcDatas[i].pdata)->State = 0;
            }
        }

        /// <summary>
        /// Reads a register (class 3) with its scaler; false when the meter has no data for it.
        /// </summary>
        public static bool ReadRegister(SESSION Session, string obis, int kilo, bool* IsOpenSes, out double value)
        {
            value = 0;
            if (!*IsOpenSes)
            {
                dlms_vers.Prot.dll.dlms_OpenSession(Session);
                *IsOpenSes = true;
            }

            DLMSClasses* dlms_un = dlms_vers.Prot.dll.dlms_GetDataWithoutErrOnNullData(Session, obis, 3, 2);
            if (dlms_un == null)
                return false;
            double raw = new VARVALUE_CS(dlms_un->VarValue).DoubleValue;

            dlms_un = dlms_vers.Prot.dll.dlms_GetDataWithoutErrOnNullData(Session, obis, 3, 3);
            int scaler = (dlms_un == null) ? 0 : dlms_un->dlms_un.dlms_value.scalerunits.scaler;

            value = raw * Math.Pow(10, scaler - kilo);
            return true;
        }

        /// <summary>
        /// The stop frame's profile: the script 0.0.10.0.128.255 (scheduled by 0.0.15.0.128.255)
        /// captures one entry of the meter's values into it.
        /// </summary>
        const string OBIS_PRF_FIX_CADR = "1.0.98.128.0.255";

        /// <summary>
        /// Fills each channel with the column after the clock of the same number in the stop
        /// frame's last entry, scaled as its register, dated with the frame's time.
        /// </summary>
        public void GetFixCadrData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            List<CaptureDataObject> captList;
            VARVALUE_CS row = ReadFixCadr(Session, IsOpenSes, out captList);
            if (row == null)
                return;
            DateTime dt = SpodesDataArchiv1_9.ToDateTime(row.Items[0]);
            for (int i = 0; i < datas.Count; i++)
            {
                int col = datas[i].MCID + 1;
                if (col >= row.Items.Length)
                    continue;
                datas[i].Value = SpodesDataArchiv1_9.ColumnValue(Session, captList[col], row.Items[col], 0);
                datas[i].pdata->State = 0;
                Tools.SetDateToBuffer(&datas[i].pdata->DT, dt);
            }
        }

        public void GetFixCadrData40(SESSION Session, List<CData40> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            List<CaptureDataObject> captList;
            VARVALUE_CS row = ReadFixCadr(Session, IsOpenSes, out captList);
            if (row == null)
                return;
            DateTime dt = SpodesDataArchiv1_9.ToDateTime(row.Items[0]);
            for (int i = 0; i < datas.Count; i++)
            {
                int col = datas[i].MCID + 1;
                if (col >= row.Items.Length)
                    continue;
                datas[i].Value = SpodesDataArchiv1_9.ColumnValue(Session, captList[col], row.Items[col], 0);
                ((DATA_EX*)datas[i].pdata)->State = 0;
                datas[i].DT = dt;
            }
        }

        /// <summary>
        /// The last entry of the stop frame's profile, or null when it holds none.
        /// </summary>
        private static VARVALUE_CS ReadFixCadr(SESSION Session, bool* IsOpenSes, out List<CaptureDataObject> captList)
        {
            captList = SpodesDataArchiv1_9.ReadCaptureList(Session, OBIS_PRF_FIX_CADR, IsOpenSes);
            uint entries = dlms_vers.Prot.dll.dlms_GetData(Session, OBIS_PRF_FIX_CADR, 7, 7)->Prof_EntriesInUse;
            if (entries == 0)
                return null;
            ACCESS_SELECTOR sel = new ACCESS_SELECTOR();
            sel.Selector = 2;
            sel.FromEntry = entries;
            sel.ToEntry = entries;
            VARVALUE_CS rows = new VARVALUE_CS(dlms_vers.Prot.dll.dlms_GetData(Session, OBIS_PRF_FIX_CADR, 7, 2, &sel)->VarValue);
            return rows.Items.Length > 0 ? rows.Items[0] : null;
        }
    }
}
