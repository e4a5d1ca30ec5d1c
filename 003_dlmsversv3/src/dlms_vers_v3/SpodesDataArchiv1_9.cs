/*
 * Builds DataItem descriptors for monthly, daily, tariff-split, load-profile and power archives,
 * and holds helpers for their reads. Each factory sets up the item with InitDataItem, adds
 * measurement channels (DataMC) and tariff codes, and then attaches the handlers that fill or
 * describe the data. Month and day items all route through GetMonthDataAll_ with a profile kind
 * and a day flag. Profile items also report their interval through an info handler that opens the
 * DLMS session when IsOpenSes is false, then sets it to true. Further helpers scan CData lists for
 * time bounds and marker statuses and update profile state bit flags.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zaltetra;
using Zaltetra.Data;

namespace dlms_vers_v3
{
    partial class SpodesDataArchiv1_9
    {
        /// <summary>
        /// Four channels, 1100 to 1103, one tariff 6002, and data from GetMonthData. The month and
        /// day factories differ only in the InitDataItem arguments, channels, tariffs and handler.
        /// </summary>
        public unsafe DataItem CreateItemMonth(int id, int captID, bool visible)
        {
            DataMC mc;          
            DataItem ItemMonth = new DataItem(id, captID, visible);

            ItemMonth.InitDataItem(true, false, 4, 4, 1);

            mc = new DataMC(1100, 3, 1, 10, false); 
            ItemMonth.AddMC(mc);

            mc = new DataMC(1101, 3, 2, 10, false);
            ItemMonth.AddMC(mc);

            mc = new DataMC(1102, 3, 3, 10, false);
            ItemMonth.AddMC(mc);

            mc = new DataMC(1103, 3, 4, 10, false);
            ItemMonth.AddMC(mc);
            
            ItemMonth.AddTarif(6002);


            ItemMonth.OnGetData += new GetDataItemEventHandler(GetMonthData);
            return ItemMonth;
        }

        /// <summary>
        /// Nine channels, 20701 to 20709. The first passes 0 as its fourth argument where the
        /// others pass 10, and InitDataItem gets 0 where the plain month item gets 4.
        /// </summary>
        public unsafe DataItem CreateItemMonthOther(int id, int captID, bool visible)
        {
            DataMC mc;
            DataItem ItemMonth = new DataItem(id, captID, visible);

            ItemMonth.InitDataItem(true, false, 0, 4, 1);

            mc = new DataMC(20701, 3, 18, 0, false);
            ItemMonth.AddMC(mc);

            mc = new DataMC(20702, 3, 6, 10, false);
            ItemMonth.AddMC(mc);

            mc = new DataMC(20703, 3, 6, 10, false);
            ItemMonth.AddMC(mc);

            mc = new DataMC(20704, 3, 10, 10, false);
            ItemMonth.AddMC(mc);

            mc = new DataMC(20705, 3, 10, 10, false);
            ItemMonth.AddMC(mc);

            mc = new DataMC(20706, 3, 14, 10, false);
            ItemMonth.AddMC(mc);

            mc = new DataMC(20707, 3, 14, 10, false);
            ItemMonth.AddMC(mc);

            mc = new DataMC(20708, 3, 10, 10, false);
            ItemMonth.AddMC(mc);

            mc = new DataMC(20709, 3, 10, 10, false);
            ItemMonth.AddMC(mc);

            ItemMonth.AddTarif(6002);


            ItemMonth.OnGetData += new GetDataItemEventHandler(GetMonthOtherData);
            return ItemMonth;
        }


        /// <summary>
        /// Same channels and tariff as CreateItemMonth, but InitDataItem gets 3 instead of 4, and
        /// GetDayData passes true as the day flag.
        /// </summary>
        public unsafe DataItem CreateItemDay(int id, int captID, bool visible)
        {
            DataMC mc;
            DataItem ItemMonth = new DataItem(id, captID, visible);

            ItemMonth.InitDataItem(true, false, 4, 3, 1);

            mc = new DataMC(1100, 3, 1, 10, false); 
            ItemMonth.AddMC(mc);

            mc = new DataMC(1101, 3, 2, 10, false);
            ItemMonth.AddMC(mc);

            mc = new DataMC(1102, 3, 3, 10, false);
            ItemMonth.AddMC(mc);

            mc = new DataMC(1103, 3, 4, 10, false);
            ItemMonth.AddMC(mc);

            ItemMonth.AddTarif(6002);


            ItemMonth.OnGetData += new GetDataItemEventHandler(GetDayData);
            return ItemMonth;
        }


        /// <summary>
        /// The channels must be added before the loop below, because it indexes MCList 0 to 3.
        /// Adding fewer than four would make that loop fail.
        /// </summary>
        public unsafe DataItem CreateItemPrf(int id, int captID, bool visible)
        {
            DataMC mc;
            DataItem ItemMonth = new DataItem(id, captID, visible);

            ItemMonth.InitDataItem(false, false, 5, 1, 60);

            mc = new DataMC(1100, 3, 1, 10, false);
            ItemMonth.AddMC(mc);

            mc = new DataMC(1101, 3, 2, 10, false);
            ItemMonth.AddMC(mc);

            mc = new DataMC(1102, 3, 3, 10, false);
            ItemMonth.AddMC(mc);

            mc = new DataMC(1103, 3, 4, 10, false);
            ItemMonth.AddMC(mc);

            ItemMonth.AddTarif(6002);

            for(int i=0; i < 4; i++)
                ItemMonth.MCList[i].OnGetMCInfo += new GetMCInfoEventHandler(GetProfMCInfo);

            // GetProfDataInfo reports Type 5, the same value passed third to InitDataItem above.
            ItemMonth.OnGetDataInfo += new GetDataInfoEventHandler(GetProfDataInfo);
            ItemMonth.OnGetData += new GetDataItemEventHandler(GetProfData);

            return ItemMonth;
        }


        /// <summary>
        /// Eight tariffs in all: the loop adds 1200 to 1204, then 1211, 1212 and 1213 follow.
        /// </summary>
        public unsafe DataItem CreateItemMonthByTarifs(int id, int captID, bool visible)
        {
            DataMC mc;
            DataItem ItemMonth = new DataItem(id, captID, visible);

            ItemMonth.InitDataItem(true, false, 4, 4, 1);

            mc = new DataMC(1100, 3, 1, 10, false);
            ItemMonth.AddMC(mc);

            mc = new DataMC(1101, 3, 2, 10, false);
            ItemMonth.AddMC(mc);

            mc = new DataMC(1102, 3, 3, 10, false);
            ItemMonth.AddMC(mc);

            mc = new DataMC(1103, 3, 4, 10, false);
            ItemMonth.AddMC(mc);

            for(int i = 0; i < 5; i++)
                ItemMonth.AddTarif(1200 + i);
            ItemMonth.AddTarif(1211);
            ItemMonth.AddTarif(1212);
            ItemMonth.AddTarif(1213);

            ItemMonth.OnGetData += new GetDataItemEventHandler(GetMonthByTarifsData);
            return ItemMonth;
        }

        public unsafe DataItem CreateItemDayByTarifs(int id, int captID, bool visible)
        {
            DataMC mc;
            DataItem ItemMonth = new DataItem(id, captID, visible);

            ItemMonth.InitDataItem(true, false, 4, 3, 1);

            mc = new DataMC(1100, 3, 1, 10, false);
            ItemMonth.AddMC(mc);

            mc = new DataMC(1101, 3, 2, 10, false);
            ItemMonth.AddMC(mc);

            mc = new DataMC(1102, 3, 3, 10, false);
            ItemMonth.AddMC(mc);

            mc = new DataMC(1103, 3, 4, 10, false);
            ItemMonth.AddMC(mc);

            for (int i = 0; i < 5; i++)
                ItemMonth.AddTarif(1200 + i);
            ItemMonth.AddTarif(1211);
            ItemMonth.AddTarif(1212);
            ItemMonth.AddTarif(1213);

            ItemMonth.OnGetData += new GetDataItemEventHandler(GetDayByTarifsData);
            return ItemMonth;
        }
        
        /// <summary>
        /// Differs from CreateItemPrf in the InitDataItem value 7, which GetProfLastDataInfo
        /// reports back as Type, and in using the Last handlers.
        /// </summary>
        public unsafe DataItem CreateItemPrfLast(int id, int captID, bool visible)
        {
            DataMC mc;
            DataItem ItemMonth = new DataItem(id, captID, visible);

            ItemMonth.InitDataItem(false, false, 7, 1, 60);

            mc = new DataMC(1100, 3, 1, 10, false);
            ItemMonth.AddMC(mc);

            mc = new DataMC(1101, 3, 2, 10, false);
            ItemMonth.AddMC(mc);

            mc = new DataMC(1102, 3, 3, 10, false);
            ItemMonth.AddMC(mc);

            mc = new DataMC(1103, 3, 4, 10, false);
            ItemMonth.AddMC(mc);

            ItemMonth.AddTarif(6002);

            for (int i = 0; i < 4; i++)
                ItemMonth.MCList[i].OnGetMCInfo += new GetMCInfoEventHandler(GetProfMCInfo);

            ItemMonth.OnGetDataInfo += new GetDataInfoEventHandler(GetProfLastDataInfo);
            ItemMonth.OnGetData += new GetDataItemEventHandler(GetProfLastData);

            return ItemMonth;
        }

        /// <summary>
        /// Two channels, both with 470 as third argument. The loop count of 2 matches them, and
        /// GetMidInfo reports Type 7 to match the InitDataItem value.
        /// </summary>
        public unsafe DataItem CreateItemMidPowep(int id, int captID, bool visible)
        {
            DataMC mc;            
            DataItem ItemMonth = new DataItem(id, captID, visible);

            ItemMonth.InitDataItem(false, false, 7, 1, 30);

            mc = new DataMC(10681, 3, 470, 10, false);
            ItemMonth.AddMC(mc);

            mc = new DataMC(10682, 3, 470, 10, false);
            ItemMonth.AddMC(mc);

            ItemMonth.AddTarif(6002);
            for (int i = 0; i < 2; i++)
                ItemMonth.MCList[i].OnGetMCInfo += new GetMCInfoEventHandler(GetPowepMCInfo);

            ItemMonth.OnGetDataInfo += new GetDataInfoEventHandler(GetMidInfo);
            ItemMonth.OnGetData += new GetDataItemEventHandler(GetMidPowepData);

            return ItemMonth;
        }

        public unsafe DataItem CreateItemMaxPowep(int id, int captID, bool visible)
        {
            DataMC mc;            
            DataItem ItemMonth = new DataItem(id, captID, visible);

            ItemMonth.InitDataItem(true, false, 2, 6, 1);

            mc = new DataMC(10687, 3, 57, 10, false);
            ItemMonth.AddMC(mc);

            ItemMonth.AddTarif(6002);

            ItemMonth.OnGetData += new GetDataItemEventHandler(GetMaxData);
            return ItemMonth;
        }

        /// <summary>
        /// Unlike the other factories, the tariff (1320) is added before the single channel 1104.
        /// </summary>
        public unsafe DataItem CreateItemMax(int id, int captID, bool visible)
        {
            DataMC mc;            
            DataItem ItemMonth = new DataItem(id, captID, visible);

            ItemMonth.InitDataItem(true, false, 2, 4, 1);

            ItemMonth.AddTarif(1320);

            mc = new DataMC(1104, 3, 10, 10, false);
            ItemMonth.AddMC(mc);

            ItemMonth.OnGetData += new GetDataItemEventHandler(GetMaxDataFromMonth);
            return ItemMonth;
        }

        /// <summary>
        /// Linear search for the first entry whose OBIS code equals CosemObj's and whose attribute
        /// index matches. Returns -1 when there is none, including on an empty list.
        /// </summary>
        private int FindIndex(List<CaptureDataObject> captList, CosemConst.CosemObjectM CosemObj, int AttrIndex)
        {
            for(int i = 0; i < captList.Count; i++)
                if (captList[i].CosemObj.Obis.IsEqual(CosemObj.Obis) && captList[i].AttrIndex == AttrIndex)
                    return i;
            return -1;
        }

        /// <summary>
        /// Returns the first day of a month. With biling_day at most 1 it is dt's own month.
        /// Otherwise it moves to the next month once dt.Day has reached biling_day. For example, 20
        /// March with biling_day 15 gives 1 April, while 10 March gives 1 March.
        /// </summary>
        private DateTime GetCurrentMonth(DateTime dt, int biling_day)
        {
            DateTime dtNow = new DateTime(dt.Year, dt.Month, 1, 0, 0, 0);
            if (biling_day <= 1)
                return dtNow;

            DateTime dtm = new DateTime(dt.Year, dt.Month, 1, 0, 0, 0);
            dtNow = dtm;
            if (dt.Day >= biling_day)
                return dtNow.AddMonths(1);
            return dtNow;
        }

        /// <summary>
        /// The last integer argument runs 0 to 3, in the same order as the four channels added in
        /// CreateItemPrfLast, and all four calls share one IsOpenSes flag.
        /// </summary>
        private unsafe void GetProfLastData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
          SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.1.29.0.255", 3, 0, Session, datas, pProcessCallBack, IsOpenSes);
          SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.2.29.0.255", 3, 1, Session, datas, pProcessCallBack, IsOpenSes);
          SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.3.29.0.255", 3, 2, Session, datas, pProcessCallBack, IsOpenSes);
          SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.4.29.0.255", 3, 3, Session, datas, pProcessCallBack, IsOpenSes);
        }


        /// <summary>
        /// The five wrappers below choose only the profile kind and the day flag: false for the
        /// month items, true for the day items.
        /// </summary>
        private unsafe void GetMonthData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            GetMonthDataAll_(MONTH_PROF.C_LOSS_MONTH, false, Session, datas, pProcessCallBack, IsOpenSes);
        }

        private unsafe void GetMonthOtherData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            GetMonthDataAll_(MONTH_PROF.OTHER_MONTH, false, Session, datas, pProcessCallBack, IsOpenSes);
        }

        private unsafe void GetMonthByTarifsData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            GetMonthDataAll_(MONTH_PROF.BY_TARIF_MONTH, false, Session, datas, pProcessCallBack, IsOpenSes);
        }

        private unsafe void GetDayData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            GetMonthDataAll_(MONTH_PROF.C_LOSS_MONTH, true, Session, datas, pProcessCallBack, IsOpenSes);
        }

        private unsafe void GetDayByTarifsData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            GetMonthDataAll_(MONTH_PROF.BY_TARIF_MONTH, true, Session, datas, pProcessCallBack, IsOpenSes);
        }

        /// <summary>
        /// The interval comes from ReadTaver in minutes and is narrowed to short.
        /// </summary>
        private unsafe void GetProfDataInfo(SESSION Session, DATA_INFO* pDataInfo, bool* IsOpenSes)
        {
          int taver;

          taver = ReadTaver(Session, IsOpenSes);

          pDataInfo->ResFlags = 1;
          pDataInfo->Interval = (short)taver;
          pDataInfo->Type = 5;
        }

        /// <summary>
        /// The period is read as a status value and divided by 60 as unsigned, so 1800 becomes an
        /// interval of 30. The session is opened only when IsOpenSes is false.
        /// </summary>
        private unsafe void GetMidInfo(SESSION Session, DATA_INFO* pDataInfo, bool* IsOpenSes)
        {
          int min;

          if (!*IsOpenSes)
          {
            dlms_vers.Prot.dll.dlms_OpenSession(Session);
            *IsOpenSes = true;
          }

          min = (int)((uint)dlms_vers.Prot.dll.dlms_GetData(Session, "1.0.1.4.0.255", 5, 8)->Status / 60u);

          pDataInfo->ResFlags = 1;
          pDataInfo->Interval = (short)min;
          pDataInfo->Type = 7;
        }

        private unsafe void GetProfLastDataInfo(SESSION Session, DATA_INFO* pDataInfo, bool* IsOpenSes)
        {
          int taver;

          taver = ReadTaver(Session, IsOpenSes);

          pDataInfo->ResFlags = 1;
          pDataInfo->Interval = (short)taver;
          pDataInfo->Type = 7;
        }

        /// <summary>
        /// Opens the session at most once per shared IsOpenSes flag. int.Parse throws if the
        /// returned string is not an integer. The division truncates, so 1800 gives 30 and 90 gives
        /// 1.
        /// </summary>
        private unsafe int ReadTaver(SESSION Session, bool* IsOpenSes)
        {
          if (!*IsOpenSes)
          {
            dlms_vers.Prot.dll.dlms_OpenSession(Session);
            *IsOpenSes = true;
          }

          return int.Parse(dlms_vers.Prot.dll.dlms_ReaIC1_Str(Session, "1.0.0.8.4.255")) / 60;
        }

        /// <summary>
        /// Compares DTbyEndDate, not DT. An empty list returns DateTime.MaxValue.
        /// </summary>
        private DateTime FindMin(List<CData> datas)
        {
            int i;
            DateTime min = DateTime.MaxValue;
            for (i = 0; i < datas.Count; i++)
            {
                DateTime t = ((CData)(datas[i])).DTbyEndDate;
                if ( min > t)
                {
                    min = ((CData)(datas[i])).DTbyEndDate;
                }
            }

            return min;
        }

        /// <summary>
        /// Entries whose Status is still int.MinValue and whose DT is at or after DTcurr get Status
        /// 3. Returns how many were changed, 0 for an empty list.
        /// </summary>
        private unsafe int SetAllStateMaxCurrentDateTime(List<CData> datas, DateTime DTcurr)
        {
            int index, count = 0;
            for (index = 0; index < datas.Count; index++)
                if (datas[index].pdata->Status == int.MinValue && datas[index].DT >= DTcurr)
                {
                    datas[index].pdata->Status = 3;
                    count++;
                }
            return count;
        }

        /// <summary>
        /// Looks at the whole calendar day of dt, from midnight up to but not including the next
        /// midnight. Returns false as soon as one entry there still has Status int.MinValue, and
        /// true otherwise, including for an empty list.
        /// </summary>
        private unsafe bool NeedLastDay(List<CData> datas, DateTime dt)
        {
            DateTime dtBegin = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0), dtEnd = dtBegin.AddDays(1);
            for (int index = 0; index < datas.Count; index++)
                if (datas[index].pdata->Status == int.MinValue && datas[index].DT >= dtBegin && datas[index].DT < dtEnd)
                {
                    return false;
                }
            return true;
        }

        /// <summary>
        /// The window excludes midnight itself but runs to 30 seconds past the next midnight, so a
        /// record stamped 00:00:20 the following day still counts. Returns DateTime.MaxValue when
        /// no entry with Status int.MinValue falls inside.
        /// </summary>
        private unsafe DateTime GetFirstIndexInDay(List<CData> datas, DateTime dt)
        {
            DateTime min = DateTime.MaxValue;
            DateTime dtBegin = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0), dtEnd = dtBegin.AddDays(1).AddSeconds(30);
            for (int index = 0; index < datas.Count; index++)
                if (datas[index].pdata->Status == int.MinValue &&
                    datas[index].DT > dtBegin && datas[index].DT <= dtEnd &&
                    datas[index].DT <= min)
                {
                    min = datas[index].DT;                    
                }
            return min;
        }

        /// <summary>
        /// Unlike GetFirstIndexInDay, the window ends exactly at the next midnight, inclusive.
        /// Returns DateTime.MinValue when nothing matches.
        /// </summary>
        private unsafe DateTime GetLastIndexInDay(List<CData> datas, DateTime dt)
        {
            DateTime max = DateTime.MinValue;
            DateTime dtBegin = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0), dtEnd = dtBegin.AddDays(1);
            for(int index = 0; index < datas.Count; index++)
                if (datas[index].pdata->Status == int.MinValue &&
                    datas[index].DT > dtBegin && datas[index].DT <= dtEnd &&
                    datas[index].DT >= max)
                {
                    max = datas[index].DT;
                }
            return max;
        }

        private unsafe int GetProfileEntriesInUse(SESSION Session, string obis)
        {
            // Reads attribute 7 of the given profile object and returns its Prof_EntriesInUse
            // field.
            return (int)dlms_vers.Prot.dll.dlms_GetData(Session, obis, 7, 7)->Prof_EntriesInUse;
        }

        /// <summary>
        /// Same scan as FindMin but over DT. Empty input gives DateTime.MaxValue, and FindMaxTime
        /// below gives DateTime.MinValue.
        /// </summary>
        private DateTime FindMinTime(List<CData> datas)
        {
            int i;
            DateTime min = DateTime.MaxValue;
            for (i = 0; i < datas.Count; i++)
            {
                DateTime t = ((CData)(datas[i])).DT;
                if (min > t)
                {
                    min = ((CData)(datas[i])).DT;
                }
            }

            return min;
        }

        private DateTime FindMaxTime(List<CData> datas)
        {
            int i;
            DateTime max = DateTime.MinValue;
            for (i = 0; i < datas.Count; i++)
            {
                DateTime t = ((CData)(datas[i])).DT;
                if (max < t)
                {
                    max = ((CData)(datas[i])).DT;
                }
            }

            return max;
        }

        /// <summary>
        /// True when any bit of bitValue is set in state, not only when all of them are.
        /// </summary>
        private static bool IsStateBitSet(uint state, uint bitValue)
        {
            return ((state & bitValue) != 0U);
        }
        /// <summary>
        /// 0x80000000 is matched only exactly and is replaced outright by 1. Otherwise 16 is added
        /// when bit 1 is clear and 4 when bit 64 is clear, so a state of 0 becomes 20.
        /// </summary>
        private static unsafe void SetPrfStateNotData(uint* currState)
        {
            if (*currState == 0x80000000)
            {
                *currState = 1;
                return;
            }
            if (!IsStateBitSet(*currState, 1))
            {
                *currState |= 16;
            }
            if (!IsStateBitSet(*currState, 64))
            {
                *currState |= 4;
            }
        }
        /// <summary>
        /// Exact 0x80000000 becomes 0. If 0x40 is set, 4 and 8 are added, and bit 1 is moved to 16.
        /// For example, 0x41 becomes 0x4D, then 0x5C.
        /// </summary>
        private static unsafe void SetPrfStateOkData(uint* currState)
        {
            if (*currState == 0x80000000)
            {
                *currState = 0;
                return;
            }
            if (IsStateBitSet(*currState, 0x40))
            {
                *currState |= (1 << 2) | (1 << 3);
            }
            if (IsStateBitSet(*currState, 1))
            {
                *currState &= ~1U;
                *currState |= 16;
            }
        }
        /// <summary>
        /// Exact 0x80000000 becomes 16. Otherwise bit 1 is moved to 16 and 4 is added when bit 64
        /// is clear, so 1 becomes 0x14.
        /// </summary>
        private static unsafe void SetPrfStateNotFullData(uint* currState)
        {
            if (*currState == 0x80000000)
            {
                *currState = 16;
                return;
            }
            if (IsStateBitSet(*currState, 1))
            {
                *currState &= ~1U;
                *currState |= 16;
            }
            if (!IsStateBitSet(*currState, 64))
            {
                *currState |= 4;
            }
        }
        /// <summary>
        /// Static twin of FindMinTime over DT: an empty list gives DateTime.MaxValue, and GetMaxDT
        /// below gives DateTime.MinValue.
        /// </summary>
        private static DateTime GetMinDT(List<CData> datas)
        {
            int i;
            DateTime min = DateTime.MaxValue;
            for (i = 0; i < datas.Count; i++)
            {
                DateTime t = datas[i].DT;
                if (t < min)
                {
                    min = datas[i].DT;
                }
            }

            return min;
        }

        private static DateTime GetMaxDT(List<CData> datas)
        {
            int i;
            DateTime max = DateTime.MinValue;
            for (i = 0; i < datas.Count; i++)
            {
                DateTime t = datas[i].DT;
                if (t > max)
                {
                    max = datas[i].DT;
                }
            }

            return max;
        }
    }
}
