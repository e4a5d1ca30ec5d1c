using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Data;

namespace dlms_vers_v1
{
    /// <summary>
    /// Stateless helpers that filter and index meter records. The List.FindAll predicates below
    /// take their criteria from the shared static fields, so a search sets those fields first and
    /// then calls FindAll; two searches on different threads would overwrite each other's criteria.
    /// </summary>
    class ReadDataTools
    {
        /// <summary>
        /// Lower and upper MCID bounds for the interval predicates. Single-MCID searches set both
        /// to the same value, and the minute-shift predicate reads minMC as a minute count.
        /// </summary>
        private static int minMC = 0;
        private static int maxMC = 0;
        /// <summary>
        /// Target date for the date predicates; each public search overwrites it before filtering.
        /// </summary>
        private static DateTime dtFind = new DateTime(2000, 1, 1);
        private static String currparam = "";

        /// <summary>
        /// получить текущую дату на счётчике
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        public static DateTime GetCurrentDTTime(SESSION session)
        {
            // Reads the clock object by its logical name through the protocol DLL.
            DateTime datatime = dlms_vers.Prot.dll.dlms_ReaIC8(session, "0.0.1.0.0.255");
            return datatime;
            
        }

        /// <summary>
        /// найти в списке CData элемент с определённой датой
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static bool FindByProfilDTII(CData entity)
        {
            return entity.DT == dtFind;
        }

        /// <summary>
        /// найти в списке CData элемент с определённой строкой параметра
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static bool FindString(String entity)
        {
            return entity == currparam;
        }

        /// <summary>
        /// Linear scan that returns the first record whose TariffID matches, or null when none does
        /// or the list is empty.
        /// </summary>
        public static CData FindByTarifID(List<CData> list, int tarifID)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].TariffID == tarifID)
                    return list[i];
            }
            return null;
        }

        /// <summary>
        /// получить все вхождения даты в списке
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static List<int> GetIndexes(List<DateTime> dtList, DateTime dt)
        {
            // Collects the position of every match, in ascending order. An empty list means the
            // date does not occur.
            List<int> lst = new List<int>();

            int idx = -1;
            while (true)
            {
                // Searching from idx + 1 steps past the last hit, so a repeated date is counted
                // once per occurrence. The first pass starts at 0.
                idx = dtList.IndexOf(dt, idx + 1);
                if (idx >= 0)
                    lst.Add(idx);
                else
                    break;
            }
            return lst;
        }

        /// <summary>
        /// округлить дату в меньшую сторону до числа
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static DateTime GetCurrentDate(DateTime dt)
        {
            DateTime tmp = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0);
            return tmp;
        }

        /// <summary>
        /// округлить дату в меньшую сторону до месяца
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static DateTime GetCurrentMonth(DateTime dt, int biling_day)
        {
            // A billing day of 1 or less means the period simply starts on the first of the
            // calendar month.
            DateTime curDate = new DateTime(dt.Year, dt.Month, 1, 0, 0, 0);
            if (biling_day <= 1)
                return curDate;

            DateTime dtBil = new DateTime(dt.Year, dt.Month, 1, 0, 0, 0);
            // On or after the billing day, the date belongs to the next period. With billing day
            // 15, 20 March gives 1 April, while 10 March gives 1 March.
            if (dt.Day >= biling_day)
                return dtBil.AddMonths(1);
            
            
            return dtBil;

        }

        /// <summary>
        /// округлить дату в меньшую сторону до года
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static DateTime GetCurrentYear(DateTime dt, int dd)
        {

            // Only January dates past day dd move to the following year; every other date gets 2
            // January of its own year.
            if(dt.Month == 1 && dt.Day > dd)
            {
                DateTime tm = new DateTime(dt.Year, 1, 2, 0, 0, 0);
                return tm.AddYears(1);
            }

            DateTime tmm = new DateTime(dt.Year, 1, 2, 0, 0, 0);
            return tmm;

        }

        public static DateTime GetCurrentMonthMAx(DateTime dt, int biling_day)
        {
            DateTime curDate = new DateTime(dt.Year, dt.Month, 1, 0, 0, 0);
            if (biling_day <= 1)
                return curDate;

            // Unlike GetCurrentMonth, this keeps the billing day itself. It throws
            // ArgumentOutOfRangeException when biling_day is past the month's last day, for
            // example 31 in April.
            DateTime dtBil = new DateTime(dt.Year, dt.Month, biling_day, 0, 0, 0);
            return dtBil;
        }

        /// <summary>
        ///  уникальные индексы дат
        /// </summary>
        /// <param name="datas"></param>
        /// <returns></returns>
        public unsafe static List<int> GetIndexesInDtaArr(List<CData40> datas)
        {
            List<int> returnIndex = new List<int>();
            for (int i = 0; i < datas.Count; i++)
            {
                // Reads an int at pdata + 40 of a block at least 44 bytes long.
                uint secondindex = (uint)*(int*)((byte*)datas[i].pdata + 40);
                if (returnIndex.IndexOf((int)secondindex) < 0)
                    returnIndex.Add(*(int*)((byte*)datas[i].pdata + 40));
            }
            return returnIndex;
        }

        /// <summary>
        /// найти первый индекс в списке удовлетворяющий 
        /// индексу второй строки, Mc1d и TarifCount
        /// -1 если не найден
        /// </summary>
        /// <param name="datas"></param>
        /// <param name="index"></param>
        /// <param name="mcif"></param>
        /// <returns></returns>
        public unsafe static int FindIndexMCID_INDEX_TARIFID(List<CData40> datas, int index, int mcif, int tarifid)
        {
            for(int i=0;i<datas.Count;i++)
            {
                if (*(int*)((byte*)datas[i].pdata + 40) == index && datas[i].MCID == mcif &&
                     datas[i].TariffID == tarifid)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// получить уникальные mcid 
        /// </summary>
        /// <param name="datas"></param>
        /// <returns></returns>
        public unsafe static List<int> GetMCIDs(List<CData40> datas)
        {
            // Distinct MCIDs in first-seen order. IndexOf makes this quadratic in the list size.
            List<int> mcids = new List<int>();
            for (int i = 0; i < datas.Count; i++)
            {
                if (mcids.IndexOf(datas[i].MCID) < 0)
                    mcids.Add(datas[i].MCID);
            }

            return mcids;
        }

        /// <summary>
        /// получить все значения, для массива mcid
        /// </summary>
        /// <param name="mcid"></param>
        /// <param name="datas"></param>
        /// <returns></returns>
        public static List<CData> GetDatasByMCIDs(int mcid, List<CData> datas)
        {
            // Equal bounds turn the interval predicate into an exact MCID match.
            minMC = mcid;
            maxMC = mcid;
            return datas.FindAll(FindMCIDbyInterval);
        }

        /// <summary>
        /// найти в списке CData элементы профиля с заданным mcid и датой
        /// </summary>
        /// <param name="mcId"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static List<CData> FindAll_ByProfilDT_MCID(int mcId, DateTime dt, List<CData> datas)
        {
            minMC = mcId;
            maxMC = mcId;
            dtFind = dt;
            return datas.FindAll(FindByProfilDT_MCID);
        }

        /// <summary>
        /// найти в списке CData элементы с заданным mcid и датой
        /// </summary>
        /// <param name="mcId"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static List<CData> FindAll_ByDtAndMcid(int mcId, DateTime dt, List<CData> datas)
        {
            minMC = mcId;
            maxMC = mcId;
            dtFind = dt;
            return datas.FindAll(FindByDT_MCID);
        }

        /// <summary>
        /// найти в списке CData элементы с mcid в заданном интервале
        /// </summary>
        /// <param name="mcId"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static List<CData> FindAllByMcidInterval(int minMcId, int maxMcId, List<CData> datas)
        {
            minMC = minMcId;
            maxMC = maxMcId;
            return datas.FindAll(FindMCIDbyInterval);
        }

        /// <summary>
        /// найти в списке CData40 элементы с mcid в заданном интервале
        /// </summary>
        /// <param name="mcId"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static List<CData40> FindAllByMcidInterval40(int minMcId, int maxMcId, List<CData40> datas)
        {
            minMC = minMcId;
            maxMC = maxMcId;
            return datas.FindAll(FindMCIDbyInterval40);
        }

        /// <summary>
        /// найти в списке CData месяца и года
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static List<CData> FindAll_ByProfilMonthYear(DateTime dt, List<CData> datas)
        {
            dtFind = dt;
            return datas.FindAll(FindByProfilDTYearMonth);
        }

        /// <summary>
        /// найти в списке CData элемент с определённой датой
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static List<CData> FindAll_ByProfilDT(DateTime dt, List<CData> datas)
        {
            dtFind = dt;

            return datas.FindAll(FindByProfilDT);
        }

        /// <summary>
        /// найти в списке CData элемент с определённой датой
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static List<CData> FindAll_ByProfilDTII(DateTime dt, List<CData> datas)
        {
            dtFind = dt;

            return datas.FindAll(FindByProfilDTII);
        }

        /// <summary>
        /// Matches records whose day, with the time dropped, equals dtFind and whose State equals
        /// int.MinValue. Despite the method name, there is no "greater than" test.
        /// </summary>
        public unsafe static bool FindByMoreThenDtAndNothing(CData entity)
        {
            DateTime dtmin = entity.DT;
            DateTime dtMinInt = new DateTime(dtmin.Year, dtmin.Month, dtmin.Day, 0, 0, 0);
            if (dtMinInt == dtFind && entity.pdata->State == int.MinValue)
                return true;
            return false;
        }

        public static List<CData> FindMoreAndEqThenDt(DateTime dt, List<CData> datas)
        {
            dtFind = dt;

            return datas.FindAll(FindByMoreThenDtAndNothing);
        }

        /// <summary>
        /// найти в списке CData элемент с определённой датой
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static bool FindByProfilDTYearMonth(CData entity)
        {
            // Compares month and year of the day that Zaltetra.Tools.GetDay derives, not the raw
            // timestamp.
            if (Zaltetra.Tools.GetDay(entity.DT).Month == dtFind.Month && Zaltetra.Tools.GetDay(entity.DT).Year == dtFind.Year)
                return true;
            return false;
        }

        /// <summary>
        /// найти в списке CData элементы профиля с заданным mcid и датой
        /// </summary>
        /// <param name="mcId"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static List<CData> FindIndexListDlmsV1Months(int mcid, DateTime dt, List<DateTime> dtList, List<CData> datas)
        {
            // The dtList argument is not used by the filter.
            dtFind = dt;
            minMC = mcid;
            maxMC = mcid;
            return datas.FindAll(FindByDT_MCID_DLMSV1);
        }

        private static bool FindMCIDbyInterval(CData entity)
        {
            if (entity.MCID >= minMC && entity.MCID <= maxMC )
                return true;

            return false;
        }

        private static bool FindMCIDbyInterval40(CData40 entity)
        {
            if (entity.MCID >= minMC && entity.MCID <= maxMC)
                return true;

            return false;
        }

        private static bool FindByDT_MCID(CData entity)
        {
            if( entity.MCID == minMC && entity.DT == dtFind)
                return true;

            return false;
        }

        private static bool FindByProfilDT_MCID(CData entity)
        {

                 // Subtracting one second first makes a midnight timestamp count toward the
                 // previous day. For example, 02.03 00:00:00 matches dtFind 01.03, while 02.03
                 // 00:00:01 matches 02.03.
                 DateTime cdt = entity.DT - new TimeSpan(0, 0, 0, 1);
                 DateTime dtNew = new DateTime(cdt.Year, cdt.Month, cdt.Day, 0, 0, 0);
                if (entity.MCID == minMC && dtNew == dtFind)
                    return true;
           
            return false;
        }

        private static bool FindByProfilDT(CData entity)
        {
         
            if (Zaltetra.Tools.GetDay(entity.DT) == dtFind)
                return true;

            return false;
        }

        private static bool FindByProfilDTMin(CData entity)
        {
            DateTime cdt = entity.DT - new TimeSpan(0, 0, 0, 1);
            DateTime dtNew = new DateTime(cdt.Year, cdt.Month, cdt.Day, 0, 0, 0);
            if (dtNew == dtFind)
                return true;
            return false;
        }

        private static bool FindByProfilDtMunusTaver(CData entity)
        {
            DateTime dtqq = entity.DT;
            // Seconds are dropped before the shift, so 10:15:42 with minMC 30 becomes 09:45 and is
            // compared with dtFind.
            DateTime dtq = new DateTime(dtqq.Year, dtqq.Month, dtqq.Day, dtqq.Hour, dtqq.Minute, 0);
            DateTime dts = dtq.AddMinutes(-minMC);
            if (dts == dtFind)
                return true;
            return false;
        }

        private static bool FindByDT_MCID_DLMSV1(CData entity)
        {
            // Exact match on both MCID and the full timestamp, including time of day.
            if (entity.MCID == minMC && entity.DT == dtFind)
                return true;
           
            return false;
        }
    }
}
