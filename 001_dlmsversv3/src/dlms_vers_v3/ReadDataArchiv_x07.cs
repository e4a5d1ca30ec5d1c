/*
 * Describes the data items a meter can report and reads them over a DLMS session: monthly and
 * daily energy by tariff, other monthly values, load profiles and power values. Each Create method
 * builds a DataItem, adds its DataMC entries and tariffs, and attaches event handlers. The month
 * and day handlers pass an ItemWithCosemObj array and an isDay flag to GetMonthDataAll_. The info
 * handlers share the caller's IsOpenSes flag, so the session is opened at most once.
 * SetAllStateNothing writes int.MinValue into every CData State as an "untouched" marker, which
 * the scan helpers and the SetPrfState methods test for and replace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zaltetra;
using Zaltetra.Data;
using CosemConst;
using System.Windows;
using CeX07_Obises;

namespace dlms_vers_v3
{
    partial class ReadDataArchiv_x07
    {
        #region Create

        /// <summary>
        /// Builds the monthly energy item: four MCs, the single tariff 6002, and GetMonthData to
        /// fetch values; the returned item has no info handler attached.
        /// </summary>
        public unsafe DataItem CreateItemMonth(int id, int captID, bool visible)
        {
            DataItem di = new DataItem(id, captID,visible);

            di.InitDataItem(true, false, 4,
                                 4,
                                 1);

            di.AddMC(new DataMC(1100, 3, 1, 10));
            di.AddMC(new DataMC(1101, 3, 2, 10));
            di.AddMC(new DataMC(1102, 3, 3, 10));
            di.AddMC(new DataMC(1103, 3, 4, 10));
            di.AddTarif(6002);
            di.OnGetData += new GetDataItemEventHandler(GetMonthData);


            return di;
        }

        /// <summary>
        /// Unlike the other month item, this one passes 0 as the third InitDataItem argument and
        /// holds nine MCs, 20701 to 20709. Its values come from CreateOtherObises through
        /// GetMonthOtherData.
        /// </summary>
        public unsafe DataItem CreateItemMonthOther(int id, int captID, bool visible)
        {
            DataItem di = new DataItem(id, captID,visible);

            di.InitDataItem(true, false, 0,
                                 4,
                                 1);

            di.AddMC(new DataMC(20701, 3, 18, 0));
            di.AddMC(new DataMC(20702, 3, 6, 10));
            di.AddMC(new DataMC(20703, 3, 6, 10));
            di.AddMC(new DataMC(20704, 3, 10, 10));
            di.AddMC(new DataMC(20705, 3, 10, 10));
            di.AddMC(new DataMC(20706, 3, 14, 10));
            di.AddMC(new DataMC(20707, 3, 14, 10));
            di.AddMC(new DataMC(20708, 3, 10, 10));
            di.AddMC(new DataMC(20709, 3, 10, 10));
            di.AddTarif(6002);
            di.OnGetData += new GetDataItemEventHandler(GetMonthOtherData);


            return di;
        }


        /// <summary>
        /// Same MCs and tariff as CreateItemMonth; only the fourth InitDataItem argument (3 instead
        /// of 4) and the handler differ, and GetDayData sets the isDay flag.
        /// </summary>
        public unsafe DataItem CreateItemDay(int id, int captID, bool visible)
        {
            DataItem di = new DataItem(id, captID,visible);

            di.InitDataItem(true, false, 4,
                                 3,
                                 1);

            di.AddMC(new DataMC(1100, 3, 1, 10));
            di.AddMC(new DataMC(1101, 3, 2, 10));
            di.AddMC(new DataMC(1102, 3, 3, 10));
            di.AddMC(new DataMC(1103, 3, 4, 10));
            di.AddTarif(6002);
            di.OnGetData += new GetDataItemEventHandler(GetDayData);


            return di;
        }

        /// <summary>
        /// Profile item: besides OnGetData it attaches an info handler, and each MC gets its own
        /// GetProfMCInfo handler.
        /// </summary>
        public unsafe DataItem CreateItemPrf(int id, int captID, bool visible)
        {
            DataItem di = new DataItem(id, captID, visible);

            di.InitDataItem(false, false, 5,
                                 1,
                                 60);

            di.AddMC(new DataMC(1100, 3, 1, 10));
            di.AddMC(new DataMC(1101, 3, 2, 10));
            di.AddMC(new DataMC(1102, 3, 3, 10));
            di.AddMC(new DataMC(1103, 3, 4, 10));
            di.AddTarif(6002);

            // The loop count of 4 matches the four MCs added just above, so each of MCList[0] to
            // MCList[3] receives GetProfMCInfo; adding or removing an MC above requires changing
            // this bound.
            int i = 0;
            do
            {
                di.MCList[i].OnGetMCInfo += new GetMCInfoEventHandler(GetProfMCInfo);
                ++i;
            } while (i < 4);


            // GetProfDataInfo reports FClassIC 5, while the otherwise identical CreateItemPrfLast
            // item uses GetProfLastDataInfo, which reports 7.
            di.OnGetDataInfo += new GetDataInfoEventHandler(GetProfDataInfo);
            di.OnGetData += new GetDataItemEventHandler(GetProfData);

            return di;
        }

        /// <summary>
        /// Registers six tariffs instead of the single 6002: 1200 to 1204 from the loop, then 1220.
        /// </summary>
        public unsafe DataItem CreateItemMonthByTarifs(int id, int captID, bool visible)
        {
            DataItem di = new DataItem(id, captID,visible);

            di.InitDataItem(true, 
                            false, 
                            4,
                            4,
                            1);


            di.AddMC(new DataMC(1100, 3, 1, 10));
            di.AddMC(new DataMC(1101, 3, 2, 10));
            di.AddMC(new DataMC(1102, 3, 3, 10));
            di.AddMC(new DataMC(1103, 3, 4, 10));

            // With i running 0 to 4, the loop adds tariffs 1200, 1201, 1202, 1203 and 1204 in that
            // order.
            int i = 0;
            do
            {
                di.AddTarif(i + 1200);
                ++i;
            } while (i < 5);

            // 1220 is added after the loop, so it is the last of the six tariffs.
            di.AddTarif(1220);

            di.OnGetData += new GetDataItemEventHandler(GetMonthByTarifsData);


            return di;
        }

        /// <summary>
        /// Daily counterpart of CreateItemMonthByTarifs, with the same six tariffs;
        /// GetDayByTarifsData sets isDay to true.
        /// </summary>
        public unsafe DataItem CreateItemDayByTarifs(int id, int captID, bool visible)
        {
            DataItem di = new DataItem(id, captID,visible);

            di.InitDataItem(true, false, 4,
                                 3,
                                 1);

            di.AddMC(new DataMC(1100, 3, 1, 10));
            di.AddMC(new DataMC(1101, 3, 2, 10));
            di.AddMC(new DataMC(1102, 3, 3, 10));
            di.AddMC(new DataMC(1103, 3, 4, 10));

            int i = 0;
            do
            {
                di.AddTarif(i + 1200);
                ++i;
            } while (i < 5);

            di.AddTarif(1220);

            di.OnGetData += new GetDataItemEventHandler(GetDayByTarifsData);


            return di;
        }

        /// <summary>
        /// Same MCs and MC handlers as CreateItemPrf, but the third InitDataItem argument is 7.
        /// Data is read by GetProfLastData, which issues four group reads by OBIS string.
        /// </summary>
        public unsafe DataItem CreateItemPrfLast(int id, int captID, bool visible)
        {
            DataItem di = new DataItem(id, captID, visible);

            di.InitDataItem(false, false, 7,
                                 1,
                                 60);

            di.AddMC(new DataMC(1100, 3, 1, 10));
            di.AddMC(new DataMC(1101, 3, 2, 10));
            di.AddMC(new DataMC(1102, 3, 3, 10));
            di.AddMC(new DataMC(1103, 3, 4, 10));
            di.AddTarif(6002);

            // As in CreateItemPrf, the bound 4 must equal the number of MCs added above.
            int i = 0;
            do
            {
                di.MCList[i].OnGetMCInfo += new GetMCInfoEventHandler(GetProfMCInfo);
                ++i;
            } while (i < 4);


            di.OnGetDataInfo += new GetDataInfoEventHandler(GetProfLastDataInfo);
            di.OnGetData += new GetDataItemEventHandler(GetProfLastData);

            return di;
        }

        /// <summary>
        /// Holds only two MCs, so the handler loop below stops at 2. GetMidInfo derives the
        /// reported time from a period read from the meter.
        /// </summary>
        public unsafe DataItem CreateItemMidPowep(int id, int captID, bool visible)
        {
            DataItem di = new DataItem(id, captID, visible);
            di.InitDataItem(false, false, 7,
                                 1,
                                 30);

            di.AddMC(new DataMC(10681, 3, 57, 10));
            di.AddMC(new DataMC(10682, 3, 470, 10));

            di.AddTarif(6002);

            // Attaches GetPowepMCInfo to MCList[0] and MCList[1], the two MCs added above.
            int i = 0;
            do
            {
                di.MCList[i].OnGetMCInfo += new GetMCInfoEventHandler(GetPowepMCInfo);
                ++i;
            } while (i < 2);


            di.OnGetDataInfo += new GetDataInfoEventHandler(GetMidInfo);
            di.OnGetData += new GetDataItemEventHandler(GetMidPowepData);

            return di;
        }

        /// <summary>
        /// Single-MC item with tariff 6002. It attaches no info handler, only GetMaxData.
        /// </summary>
        public unsafe DataItem CreateItemMaxPowep(int id, int captID, bool visible)
        {
            DataItem di = new DataItem(id, captID,visible);

            di.InitDataItem(true, false, 
                                 2,
                                 6,
                                 1);


            di.AddMC(new DataMC(10687, 3, 57, 10));

            di.AddTarif(6002);


            di.OnGetData += new GetDataItemEventHandler(GetMaxData);

            return di;
        }

        /// <summary>
        /// Single-MC item with tariff 1320, read by GetMaxDataFromMonth; here the tariff is added
        /// before the MC.
        /// </summary>
        public unsafe DataItem CreateItemMax(int id, int captID, bool visible)
        {
            DataItem di = new DataItem(id, captID,visible);

            di.InitDataItem(true, 
                            false, 
                            2,
                            4,
                            1);

            di.AddTarif(1320);

            di.AddMC(new DataMC(1104, 3, 10, 10));


            di.OnGetData += new GetDataItemEventHandler(GetMaxDataFromMonth);

            return di;
        }

        #endregion

        #region ObisArr

        /// <summary>
        /// Picks the profile object by period: CeX07.PRF_DAY_20X when isDay is true, otherwise
        /// CeX07.PRF_MONTH.
        /// </summary>
        CosemConst.CosemObjectM GetObis(bool isDay)
        {
            CosemConst.CosemObjectM res = CeX07.PRF_MONTH;
            if (isDay)
            {
                res = CeX07.PRF_DAY_20X;
            }

            return res;
        }

        #endregion

        #region c# Data Methods

        //возвращает начало текущего месяца
        DateTime GetCurrentMonth(DateTime dt, int biling_day)
        {
            // Returns midnight on the first of a month. With biling_day 15, a dt on day 20 gives
            // the first of the next month, and a dt on day 10 gives the first of dt's own month. A
            // biling_day of 0 or 1 always gives the first of dt's calendar month; the time of day
            // in dt is ignored.
            DateTime res;
            DateTime curr_month = new DateTime(dt.Year, dt.Month, 1, 0, 0, 0);
            res = curr_month;

            if (biling_day <= 1)//1 день - это значит, что биллированый месяц соотв календарному
                return res;

            DateTime dt_base = new DateTime(dt.Year, dt.Month, 1, 0, 0, 0);
            res = dt_base;

            if (dt.Day >= biling_day)//>=biling_day - новый месяц
                return res.AddMonths(1);

            return res;
        }

        #endregion

        /// <summary>
        /// Issues four group reads, one per OBIS string, passing 0 to 3 as the third argument. Each
        /// call receives the same datas list, callback and session flag, so results accumulate in
        /// one list.
        /// </summary>
        unsafe void GetProfLastData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.1.29.0.255", 3, 0, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.2.29.0.255", 3, 1, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.3.29.0.255", 3, 2, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.4.29.0.255", 3, 3, Session, datas, pProcessCallBack, IsOpenSes);
        }


        /// <summary>
        /// This handler and the four below differ only in the ItemWithCosemObj array and the isDay
        /// flag they pass. Month and MonthByTarifs pass identical arguments, and so do Day and
        /// DayByTarifs.
        /// </summary>
        unsafe void GetMonthData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            GetMonthDataAll_(CreateMonthObises(), false, Session, datas, pProcessCallBack, IsOpenSes);
        }

        unsafe void GetMonthOtherData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            // Uses the nine-entry array from CreateOtherObises instead of the 24 energy entries.
            GetMonthDataAll_(CreateOtherObises(), false, Session, datas, pProcessCallBack, IsOpenSes);
        }

        unsafe void GetMonthByTarifsData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            GetMonthDataAll_(CreateMonthObises(), false, Session, datas, pProcessCallBack, IsOpenSes);
        }

        unsafe void GetDayData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            // true as the second argument is the isDay flag, the same flag that GetObis uses to
            // choose the day profile.
            GetMonthDataAll_(CreateMonthObises(), true, Session, datas, pProcessCallBack, IsOpenSes);
        }

        unsafe void GetDayByTarifsData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            GetMonthDataAll_(CreateMonthObises(), true, Session, datas, pProcessCallBack, IsOpenSes);
        }

        /// <summary>
        /// Fills the info structure with Status 1, the value from ReadTaver narrowed to short, and
        /// FClassIC 5. ReadTaver opens the session if needed.
        /// </summary>
        unsafe void GetProfDataInfo(SESSION Session, DATA_INFO* pDataInfo, bool* IsOpenSes)
        {
            int t = ReadTaver(Session, IsOpenSes);

            pDataInfo->Status = 1;
            pDataInfo->Time = (short)t;
            pDataInfo->FClassIC = 5;
        }

        unsafe void GetMidInfo(SESSION Session, DATA_INFO* pDataInfo, bool* IsOpenSes)
        {
            // IsOpenSes is read and written as a byte through the bool pointer. Setting it to 1
            // after opening lets later handlers in the same run skip dlms_OpenSession.
            if (*(byte*)IsOpenSes == 0)
            {
                dlms_vers.Prot.dll.dlms_OpenSession(Session);
                *(byte*)IsOpenSes = 1;
            }
            // The period (seconds) is read as an unsigned count and divided by 60, so 1800 becomes
            // 30; the result is stored in a short, so only values up to 32767 fit.
            int t = (int)(dlms_vers.Prot.dll.dlms_GetData(Session, "1.0.1.4.0.255", 5, 8)->Status / 60);

            pDataInfo->Status = 1;
            pDataInfo->Time = (short)t;
            pDataInfo->FClassIC = 7;
        }

        /// <summary>
        /// Differs from GetProfDataInfo only in reporting FClassIC 7 instead of 5.
        /// </summary>
        unsafe void GetProfLastDataInfo(SESSION Session, DATA_INFO* pDataInfo, bool* IsOpenSes)
        {
            int t = ReadTaver(Session, IsOpenSes);

            pDataInfo->Status = 1;
            pDataInfo->Time = (short)t;
            pDataInfo->FClassIC = 7;
        }

        /// <summary>
        /// Returns the value read as a string from the given OBIS, converted to an integer and
        /// divided by 60, so the text "1800" gives 30.
        /// </summary>
        unsafe int ReadTaver(SESSION Session, bool* IsOpenSes)
        {
            // Opens the session on first use, the same lazy pattern as in GetMidInfo, and marks
            // the shared flag.
            if (*(byte*)IsOpenSes == 0)
            {
                dlms_vers.Prot.dll.dlms_OpenSession(Session);
                *(byte*)IsOpenSes = 1;
            }
            // int.Parse throws a FormatException on non-numeric text. Integer division truncates,
            // so "90" gives 1.
            int t = int.Parse(dlms_vers.Prot.dll.dlms_ReaIC1_Str(Session, "1.0.0.8.4.255")) / 60;

            return t;
        }

        /// <summary>
        /// Scans by DTbyEndDate, unlike FindMinTime, which scans DT. An empty list returns
        /// DateTime.MaxValue.
        /// </summary>
        DateTime FindMin(List<CData> datas)
        {
            DateTime res = DateTime.MaxValue;
            int i = 0;
            if (0 < datas.Count)
            {
                do
                {
                    DateTime dt = datas[i].DTbyEndDate;
                    if (res > dt)
                    {
                        res = datas[i].DTbyEndDate;
                    }
                    ++i;
                } while (i < datas.Count);
            }
            return res;
        }

        /// <summary>
        /// Counts and marks entries that are still at the int.MinValue marker and whose DT is at or
        /// after DTcurr. Entries already given a state are left alone, and the return value is how
        /// many were changed.
        /// </summary>
        unsafe int SetAllStateMaxCurrentDateTime(List<CData> datas, DateTime DTcurr)
        {
            int res = 0;
            int i = 0;
            if (0 < datas.Count)
            {
                do
                {
                    // State is accessed through an int pointer, so int.MinValue here is the same
                    // bit pattern as 0x80000000 in the SetPrfState methods.
                    if ((*(int*)(&datas[i].pdata->State) == int.MinValue) &&
                        (datas[i].DT >= DTcurr))
                    {
                        *(int*)(&datas[i].pdata->State) = 3;//MaxCurrentDateTime
                        ++res;
                    }
                    ++i;
                } while (i < datas.Count);
            }
            return res;
        }

        /// <summary>
        /// Returns false as soon as one still-unmarked entry falls within the calendar day of dt,
        /// from midnight up to but not including the next midnight. For an empty list, or when no
        /// such entry exists, it returns true.
        /// </summary>
        unsafe bool NeedLastDay(List<CData> datas, DateTime dt)
        {
            DateTime dt_start = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0);
            DateTime dt_end = dt_start.AddDays(1);
            int i = 0;
            if (0 < datas.Count)
            {
                do
                {
                    // Only entries still holding the untouched marker count; entries already given
                    // a state cannot make the result false.
                    if ((*(int*)(&datas[i].pdata->State) == int.MinValue) &&
                        (datas[i].DT >= dt_start && datas[i].DT < dt_end))
                    {
                        return false;
                    }
                    ++i;
                } while (i < datas.Count);
            }
            return true;
        }

        /// <summary>
        /// Finds the earliest unmarked DT in a window that excludes the day's own midnight and
        /// extends 30 seconds past the next midnight. An entry at exactly 00:00 therefore belongs
        /// to the previous day's window, and the result is DateTime.MaxValue when nothing matches.
        /// </summary>
        unsafe DateTime GetFirstIndexInDay(List<CData> datas, DateTime dt)
        {
            DateTime dt_start = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0);
            // The extra 30 seconds admits entries stamped just after the following midnight, for
            // example 00:00:20, as part of this day.
            DateTime dt_end = dt_start.AddDays(1).AddSeconds(30);
            DateTime res = DateTime.MaxValue;
            int i = 0;
            if (0 < datas.Count)
            {
                do
                {
                    if ((*(int*)(&datas[i].pdata->State) == int.MinValue) &&
                        (datas[i].DT > dt_start && datas[i].DT <= dt_end) &&
                        (datas[i].DT <= res))
                    {
                        res = datas[i].DT;
                    }
                    ++i;
                } while (i < datas.Count);
            }
            return res;
        }
        /// <summary>
        /// Latest unmarked DT in the window from just after midnight up to and including the next
        /// midnight. It returns DateTime.MinValue when no entry matches, and unlike
        /// GetFirstIndexInDay it has no 30-second extension.
        /// </summary>
        unsafe DateTime GetLastIndexInDay(List<CData> datas, DateTime dt)
        {
            DateTime dt_start = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0);
            DateTime dt_end = dt_start.AddDays(1);
            DateTime res = DateTime.MinValue;
            int i = 0;
            if (0 < datas.Count)
            {
                do
                {
                    if ((*(int*)(&datas[i].pdata->State) == int.MinValue) &&
                        (datas[i].DT > dt_start && datas[i].DT <= dt_end) &&
                        (datas[i].DT >= res))
                    {
                        res = datas[i].DT;
                    }
                    ++i;
                } while (i < datas.Count);
            }
            return res;
        }

        /// <summary>
        /// Reads attribute 7 of an interface class 7 object: its entries in use.
        /// </summary>
        unsafe int GetProfileEntriesInUse(SESSION Session, string obis)
        {
            return (int)dlms_vers.Prot.dll.dlms_GetData(Session, obis, 7, 7)->Prof_EntriesInUse;
        }

        /// <summary>
        /// Earliest DT in the list, or DateTime.MaxValue when it is empty; GetMinDT computes the
        /// same result.
        /// </summary>
        DateTime FindMinTime(List<CData> datas)
        {
            DateTime res = DateTime.MaxValue;
            int i = 0;
            if (0 < datas.Count)
            {
                do
                {
                    DateTime dt = datas[i].DT;
                    if (res > dt)
                    {
                        res = datas[i].DT;
                    }
                    ++i;
                } while (i < datas.Count);
            }
            return res;
        }

        /// <summary>
        /// Latest DT in the list, or DateTime.MinValue when it is empty; GetMaxDT computes the same
        /// result.
        /// </summary>
        DateTime FindMaxTime(List<CData> datas)
        {
            DateTime res = DateTime.MinValue;
            int i = 0;
            if (0 < datas.Count)
            {
                do
                {
                    DateTime dt = datas[i].DT;
                    if (res < dt)
                    {
                        res = datas[i].DT;
                    }
                    ++i;
                } while (i < datas.Count);
            }
            return res;
        }

        /// <summary>
        /// True when any bit of bitValue is also set in state, so a multi-bit mask passes if at
        /// least one of its bits is present.
        /// </summary>
        static bool IsStateBitSet(uint state, uint bitValue)
        {
            return ((state & bitValue) == 0) ? false : true;
        }

        /// <summary>
        /// The untouched marker 0x80000000 becomes 1 outright. Otherwise 16 is added when bit 0x1
        /// is clear, and 4 is added when bit 0x40 is clear. Example: 0 becomes 16, then 20; 1
        /// becomes 5; 0x41 stays 0x41.
        /// </summary>
        static unsafe void SetPrfStateNotData(uint* currState)
        {
            uint state = *(uint*)currState;
            if (state == 0x80000000)
            {
                *(uint*)currState = 1;
                return;
            }

            if (IsStateBitSet(state, 0x1U) == false)//NoResetOrEmptyNoTimeStep
            {
                *(uint*)currState = state | 16U;
            }

            // State is re-read so that the next OR keeps the 16 possibly set just above; using the
            // old copy would drop that bit.
            state = *(uint*)currState;
            if (IsStateBitSet(state, 0x40U) == false)//DataEmpty
            {
                *(uint*)currState = state | 4U;
            }
        }
        /// <summary>
        /// The marker becomes 0. Otherwise, if 0x40 is set, 12 is added; then, if bit 0x1 is set,
        /// it is cleared and 16 is set. Example: 0x41 becomes 0x4D, then 0x5C.
        /// </summary>
        static unsafe void SetPrfStateOkData(uint* currState)
        {
            uint state = *(uint*)currState;
            if (state == 0x80000000)
            {
                *(uint*)currState = 0;
                return;
            }

            if (IsStateBitSet(state, 0x40U) == true)//DataEmpty
            {
                *(uint*)currState = state | 12U;//NotData = 4, NotFullData = 8;
            }

            // The re-read carries the 12 added above into the next write.
            state = *(uint*)currState;
            if (IsStateBitSet(state, 0x1U) == true)//NoResetOrEmptyNoTimeStep
            {
                *(uint*)currState = (state & ~0x1U) | 16U;
            }
        }
        /// <summary>
        /// The marker becomes 0x10. Otherwise bit 0x1 is swapped for 16, then 4 is added when 0x40
        /// is clear. Example: 1 becomes 0x10, then 0x14.
        /// </summary>
        static unsafe void SetPrfStateNotFullData(uint* currState)
        {
            uint state = *(uint*)currState;
            if (state == 0x80000000)
            {
                *(uint*)currState = 0x10;
                return;
            }

            if (IsStateBitSet(state, 0x1U) == true)//NoResetOrEmptyNoTimeStep
            {
                *(uint*)currState = (state & ~0x1U) | 16U;
            }

            state = *(uint*)currState;
            if (IsStateBitSet(state, 0x40U) == false)//DataEmpty
            {
                *(uint*)currState = state | 4U;
            }
        }

        /// <summary>
        /// Linear search for the first capture entry whose OBIS and attribute index both equal the
        /// item's. It returns -1 for a null item or when nothing matches.
        /// </summary>
        public static int GetIndexInPrf(ItemWithCosemObj item, List<CaptureObject> captureList)
        {
            if (item == null)
                return -1;

            int i = 0;
            if (0 < captureList.Count)
            {
                do
                {
                    CosemConst.CaptureObject cobj = captureList[i];
                    if ((cobj.CosemObject.Obis.IsEqual(item.CosemObj.Obis)) &&
                        (cobj.AttrIndex == item.AttrIndex))
                        return i;

                    ++i;
                } while (i < captureList.Count);
            }

            return -1;
        }

        /// <summary>
        /// Falls back to a scaler of 1 when the item is null or its OBIS is absent from the capture
        /// list.
        /// </summary>
        public static int GetScaleFromScalePrf(ItemWithCosemObj item, List<CaptureObject> captureList)
        {
            int res;
            // Matches on OBIS only, so the first capture entry for that object supplies the scaler
            // whatever its attribute index.
            int num = GetIndexInScalePrf(item, captureList);
            if(num >= 0)
            {
                res = captureList[num].Scaler;
            }
            else
            {
                res = 1;
            }
            return res;
        }

        /// <summary>
        /// Like GetIndexInPrf but ignores AttrIndex. It returns -1 for a null item or when there is
        /// no match.
        /// </summary>
        static int GetIndexInScalePrf(ItemWithCosemObj item, List<CaptureObject> captureList)
        {
            if (item == null)
                return -1;

            int i = 0;
            if (0 < captureList.Count)
            {
                do
                {
                    if (captureList[i].CosemObject.Obis.IsEqual(item.CosemObj.Obis))
                        return i;

                    ++i;
                } while (i < captureList.Count);
            }

            return -1;
        }

        /// <summary>
        /// Returns the first entry whose McId and TarifId both match, or null when none does. With
        /// duplicate pairs, later entries are never found.
        /// </summary>
        static ItemWithCosemObj GetFromProfCaption(int mcid, int tarifId, ItemWithCosemObj[] arr)
        {
            ItemWithCosemObj res = null;
            int i = 0;
            int L = arr.Length;
            if (0 < L)
            {
                do
                {
                    ItemWithCosemObj item1 = arr[i];

                    if ((item1.McId == mcid) && (item1.TarifId == tarifId))
                    {
                        res = arr[i];
                        break;
                    }

                    ++i;
                } while (i < L);
            }
            return res;
        }

        /// <summary>
        /// Builds 24 entries in four groups, with first argument 0 to 3. Within each group the
        /// second argument runs 0 to 5, so every pair is unique for lookups such as
        /// GetFromProfCaption.
        /// </summary>
        static ItemWithCosemObj[] CreateMonthObises()
        {
            // The size 24 must match the indices assigned below; any unassigned slot would stay
            // null.
            ItemWithCosemObj[] obisMass = new ItemWithCosemObj[24];
            obisMass[0] = new ItemWithCosemObj(0, 0, CeX07.ENERGY_A_PLUS_SUMM, 2, 1000); //A+        - Активная электроэнергия в прямом направлении Т0, кВтч
            obisMass[1] = new ItemWithCosemObj(0, 1, CeX07.ENERGY_A_PLUS_T1, 2, 1000); //A+        - Активная электроэнергия в прямом направлении Т1, кВтч
            obisMass[2] = new ItemWithCosemObj(0, 2, CeX07.ENERGY_A_PLUS_T2, 2, 1000); //A+        - Активная электроэнергия в прямом направлении Т2, кВтч
            obisMass[3] = new ItemWithCosemObj(0, 3, CeX07.ENERGY_A_PLUS_T3, 2, 1000); //A+        - Активная электроэнергия в прямом направлении Т3, кВтч
            obisMass[4] = new ItemWithCosemObj(0, 4, CeX07.ENERGY_A_PLUS_T4, 2, 1000); //A+        - Активная электроэнергия в прямом направлении Т4, кВтч

            obisMass[5] = new ItemWithCosemObj(0, 5, CeX07.ENERGY_A_PLUS_AVARIA, 2, 1000); //A+     - Активная электроэнергия в прямом направлении становлении потребления с округлением
            obisMass[6] = new ItemWithCosemObj(1, 0, CeX07.ENERGY_A_MINUS_SUMM, 2, 1000); //A-      - Активная электроэнергия в обратном направлении Т0, кВтч
            obisMass[7] = new ItemWithCosemObj(1, 1, CeX07.ENERGY_A_MINUS_T1, 2, 1000); //A-        - Активная электроэнергия в обратном направлении Т1, кВтч
            obisMass[8] = new ItemWithCosemObj(1, 2, CeX07.ENERGY_A_MINUS_T2, 2, 1000); //A-        - Активная электроэнергия в обратном направлении Т2, кВтч
            obisMass[9] = new ItemWithCosemObj(1, 3, CeX07.ENERGY_A_MINUS_T3, 2, 1000); //A-        - Активная электроэнергия в обратном направлении Т3, кВтч

            obisMass[10] = new ItemWithCosemObj(1, 4, CeX07.ENERGY_A_MINUS_T4, 2, 1000); //A-       - Активная электроэнергия в обратном направлении Т4, кВтч
            obisMass[11] = new ItemWithCosemObj(1, 5, CeX07.ENERGY_A_MINUS_AVARIA, 2, 1000); //A-    - Активная электроэнергия в обратном направлении становлении потребления с округлением
            obisMass[12] = new ItemWithCosemObj(2, 0, CeX07.ENERGY_R_PLUS_SUMM, 2, 1000); //R+      - Реактивная электроэнергия в прямом направлении Т0, кВАРч
            obisMass[13] = new ItemWithCosemObj(2, 1, CeX07.ENERGY_R_PLUS_T1, 2, 1000); //R+      - Реактивная электроэнергия в прямом направлении Т1, кВАРч
            obisMass[14] = new ItemWithCosemObj(2, 2, CeX07.ENERGY_R_PLUS_T2, 2, 1000); //R+      - Реактивная электроэнергия в прямом направлении Т2, кВАРч

            obisMass[15] = new ItemWithCosemObj(2, 3, CeX07.ENERGY_R_PLUS_T3, 2, 1000); //R+      - Реактивная электроэнергия в прямом направлении Т3, кВАРч
            obisMass[16] = new ItemWithCosemObj(2, 4, CeX07.ENERGY_R_PLUS_T4, 2, 1000); //R+     - Реактивная электроэнергия в прямом направлении Т4, кВАРч
            obisMass[17] = new ItemWithCosemObj(2, 5, CeX07.ENERGY_R_PLUS_AVARIA, 2, 1000); //R+  - Реактивная электроэнергия в прямом направлении становлении потребления с округлением
            obisMass[18] = new ItemWithCosemObj(3, 0, CeX07.ENERGY_R_MINUS_SUMM, 2, 1000); //R-     - Реактивная электроэнергия в обратном направлении Т0, кВАРч
            obisMass[19] = new ItemWithCosemObj(3, 1, CeX07.ENERGY_R_MINUS_T1, 2, 1000); //R-     - Реактивная электроэнергия в обратном направлении Т1, кВАРч

            obisMass[20] = new ItemWithCosemObj(3, 2, CeX07.ENERGY_R_MINUS_T2, 2, 1000); //R-     - Реактивная электроэнергия в обратном направлении Т2, кВАРч
            obisMass[21] = new ItemWithCosemObj(3, 3, CeX07.ENERGY_R_MINUS_T3, 2, 1000); //R-     - Реактивная электроэнергия в обратном направлении Т3, кВАРч
            obisMass[22] = new ItemWithCosemObj(3, 4, CeX07.ENERGY_R_MINUS_T4, 2, 1000); // R-    - Реактивная электроэнергия в обратном направлении Т4, кВАРч
            obisMass[23] = new ItemWithCosemObj(3, 5, CeX07.ENERGY_R_MINUS_AVARIA, 2, 1000); //R-  - Реактивная электроэнергия в обратном направлении становлении потребления с округлением

            return obisMass;
        }

        /// <summary>
        /// Nine entries, each with a distinct first argument from 0 to 8 and a second argument of
        /// 0.
        /// </summary>
        static ItemWithCosemObj[] CreateOtherObises()
        {
            ItemWithCosemObj[] obisMass = new ItemWithCosemObj[9];
            // This entry passes 1 as the last argument, where all the others pass 1000.
            obisMass[0] = new ItemWithCosemObj(0, 0, CeX07.COEF_REACT_MAX, 2, 1);
            obisMass[1] = new ItemWithCosemObj(1, 0, CeX07.POWEP_FULL_MIN_ON_HOUR, 2, 1000);
            obisMass[2] = new ItemWithCosemObj(2, 0, CeX07.POWEP_FULL_MAX_ON_HOUR, 2, 1000);

            obisMass[3] = new ItemWithCosemObj(3, 0, CeX07.POWEP_MIN_ON_HOUR, 2, 1000);
            obisMass[4] = new ItemWithCosemObj(4, 0, CeX07.POWEP_MAX_ON_HOUR, 2, 1000);
            obisMass[5] = new ItemWithCosemObj(5, 0, CeX07.POWEQ_MIN_ON_HOUR, 2, 1000);
            obisMass[6] = new ItemWithCosemObj(6, 0, CeX07.POWEQ_MAX_ON_HOUR, 2, 1000);
            obisMass[7] = new ItemWithCosemObj(7, 0, CeX07.POWEP_AVG_MAX_ON_HOUR, 2, 1000);
            obisMass[8] = new ItemWithCosemObj(8, 0, CeX07.POWEP_AVG_MAX_PIC_ON_HOUR, 2, 1000);

            return obisMass;
        }
        #region JUST_DO
        /// <summary>
        /// Resets every State to int.MinValue, the marker that the scan helpers and SetPrfState
        /// methods treat as "not yet processed".
        /// </summary>
        static unsafe void SetAllStateNothing(List<CData> datas)
        {
            int i = 0;
            if (0 < datas.Count)
            {
                do
                {
                    *(int*)(&datas[i].pdata->State) = int.MinValue;
                    ++i;
                } while (i < datas.Count);
            }
        }

        /// <summary>
        /// Returns DateTime.MaxValue for an empty list; otherwise the smallest DT.
        /// </summary>
        static DateTime GetMinDT(List<CData> datas)
        {
            DateTime res = DateTime.MaxValue;
            int i = 0;
            if (0 < datas.Count)
            {
                do
                {
                    if (datas[i].DT < res)
                    {
                        res = datas[i].DT;
                    }
                    ++i;
                } while (i < datas.Count);
            }
            return res;
        }

        /// <summary>
        /// Returns DateTime.MinValue for an empty list; otherwise the largest DT.
        /// </summary>
        static DateTime GetMaxDT(List<CData> datas)
        {
            DateTime res = DateTime.MinValue;
            int i = 0;
            if (0 < datas.Count)
            {
                do
                {
                    if (datas[i].DT > res)
                    {
                        res = datas[i].DT;
                    }
                    ++i;
                } while (i < datas.Count);
            }
            return res;
        }
        #endregion

    }
}
