/*
 * Three journal sources turn comma-separated device records into events and report each event's
 * date and code. GetJournalEventCode gives every event of a source the code SourceID << 8 and the
 * date stored with the event. Each SetReadValue splits the record on commas, drops empty fields,
 * ignores records with fewer than two fields, scales the numeric fields and appends one event to
 * its source's list.
 */
using System;
using Zaltetra.Journal;
using Zaltetra;
using System.Windows.Forms;

namespace v3
{
    partial class JournalDifU : Zaltetra.Journal.JSource
    {
        protected Zaltetra.Journal.JournalEventDiffList _list;
        /// <summary>
        /// Group-read devices take the group path. Otherwise the normal reader runs with 10 on a
        /// PLC and 50 elsewhere.
        /// </summary>
        protected unsafe void GetOneJournal(SESSION Session, int index, DateTime start, void* pProcessCallBack)
        {
            if (ce308.Prot.dll.IsGroupRead)
            {
                ReadGroupOneJournal(Session, index, start, pProcessCallBack);
                return;
            }
            if (ce308.Prot.dll.IsPLC)
                ReadNormalOneJournal(10, Session, index, start, pProcessCallBack);
            else
                ReadNormalOneJournal(50, Session, index, start, pProcessCallBack);
        }
        /// <summary>
        /// Every event of this source gets the code SourceID &lt;&lt; 8, for example 768 for
        /// SourceID 3, with the low byte 0. Only the date comes from the event itself.
        /// </summary>
        public override unsafe void GetJournalEventCode(int EventID, DATETIME* pEventDT, Int64* pCode)
        {
            *pCode = SourceID << 8;
            JournalEventDifU ev = _list.GetEvent(EventID);
            Tools.SetDateToBuffer(pEventDT, ev.StartDT);
        }
        /// <summary>
        /// Records need at least 10 fields. Field 0 is the event number and 1 the time; 2 is a
        /// decimal number in hundredths, so "2350" gives 23.5; 3 is kept raw as milliseconds; 4 to
        /// 8 are in thousandths and 9 is in hundredths. Slots 7 to 9 of the array stay 0.
        /// </summary>
        private void SetReadValue(string value, int index)
        {
            string[] strs = value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (strs.Length <= 1)
                return;
            double[] array = new double[10];
            array[0] = int.Parse(strs[2]) / 100d;
            array[1] = Tools.HexUint32Parse(strs[4]) / 1000d;
            array[2] = Tools.HexUint32Parse(strs[5]) / 1000d;
            array[3] = Tools.HexUint32Parse(strs[6]) / 1000d;
            array[4] = Tools.HexUint32Parse(strs[7]) / 1000d;
            array[5] = Tools.HexUint32Parse(strs[8]) / 1000d;
            array[6] = Tools.HexUint32Parse(strs[9]) / 100d;

            int msek = (int)Tools.HexUint32Parse(strs[3]);
            DateTime dt = Tools.ParseStp32hex(strs[1]);
            JournalEventDifU jedu = new JournalEventDifU(Tools.HexParse(strs[0]), dt, index, msek, array);
            _list.AddEvent(jedu);
        }
    }
    partial class JournalUpUBreakU : Zaltetra.Journal.JSource
    {
        protected string param;
        protected bool IsLLQ07;
        protected Zaltetra.Journal.JournalEventDiffList _list;

        public override unsafe void GetJournalEventCode(int EventID, DATETIME* pEventDT, Int64* pCode)
        {
            *pCode = SourceID << 8;
            JournalEventDifU ev = _list.GetEvent(EventID);
            Tools.SetDateToBuffer(pEventDT, ev.StartDT);
        }

        /// <summary>
        /// Fields 1 and 2 are the start and end times. LLQ07 records carry four values in
        /// thousandths and one in hundredths in fields 3 to 7, with millisecond fields at 8 and 9.
        /// Other records carry no values, and their millisecond fields are at 3 and 4. Millisecond
        /// fields are read only when Skop.V4 is 6 or more.
        /// </summary>
        private void SetReadValue(string value)
        {
            string[] strs = value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (strs.Length <= 1)
                return;
            double[] array = new double[10];
            DateTime startDt = Tools.ParseStp32hex(strs[1]);
            DateTime endDt = Tools.ParseStp32hex(strs[2]);
            int startms = 0, endms = 0;
            if (IsLLQ07)
            {
                array[0] = Tools.HexUint32Parse(strs[3]) / 1000d;
                array[1] = Tools.HexUint32Parse(strs[4]) / 1000d;
                array[2] = Tools.HexUint32Parse(strs[5]) / 1000d;
                array[3] = Tools.HexUint32Parse(strs[6]) / 1000d;
                array[4] = Tools.HexUint32Parse(strs[7]) / 100d;
                if (ce308.Prot.dll.Info.Skop.V4 >= 6)
                {
                    startms = (int)Tools.HexUint32Parse(strs[8]);
                    endms = (int)Tools.HexUint32Parse(strs[9]);
                }
            }
            else
                if (ce308.Prot.dll.Info.Skop.V4 >= 6)
                {
                    startms = (int)Tools.HexUint32Parse(strs[3]);
                    endms = (int)Tools.HexUint32Parse(strs[4]);
                }
            // The stored counts are multiplied by 10 before adding, so 25 adds 250 ms. When they
            // are not read, both times stay as parsed.
            startDt = startDt.AddMilliseconds(startms * 10);
            endDt = endDt.AddMilliseconds(endms * 10);            
            JournalEventDifU jedu = new JournalEventDifU(Tools.HexParse(strs[0]), startDt, endDt, array);
            _list.AddEvent(jedu);
        }
    }
    partial class JournalMonthsViolation : Zaltetra.Journal.JSource
    {
        protected string _param;
        protected Zaltetra.Journal.JournalEventYearBreakList _list;
        protected int _jrnType;
        public override unsafe void GetJournalEventCode(int EventID, DATETIME* pEventDT, Int64* pCode)
        {
            *pCode = SourceID << 8;
            Tools.SetDateToBuffer(pEventDT, _list.GetEvent(EventID).Dt);
        }

        /// <summary>
        /// Field 4 is a day.month.year date with a two-digit year. Field 1 gives the event time,
        /// and fields 2 and 3 are stored as two numbers.
        /// </summary>
        private void SetReadValue(string value)
        {
            string[] strs = value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (strs.Length <= 1)
                return;
            double[] array = new double[10];
            string[] dats = strs[4].Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            int day = int.Parse(dats[0]) , mes = int.Parse(dats[1]) , year = int.Parse(dats[2]);
            DateTime dt, yearFromBreaks;
            if (mes == 0)
                mes = 1;

            // A month of 0 counts as January. A month above 12 makes the DateTime constructor
            // throw.
            yearFromBreaks = new DateTime(year + 2000, mes, 1, 0, 0, 0);
            // Day 0 or 1 starts the period on the 1st of that month. Any other day starts it in
            // the previous month, clamped to that month's length: "15.03.24" gives 15.02.2024 and
            // "31.03.23" gives 28.02.2023.
            switch (day)
            {
                case 0:
                case 1:
                    dt = new DateTime(year + 2000, mes, 1, 0, 0, 0);
                    break;

                default:
                    yearFromBreaks = yearFromBreaks.AddMonths(-1);
                    dt = new DateTime(yearFromBreaks.Year, yearFromBreaks.Month, Math.Min(day, DateTime.DaysInMonth(yearFromBreaks.Year, yearFromBreaks.Month)), 0, 0, 0);
                    break;
            }
            // The description spans dt to one month later, for example 28.02.2023 00:00 to
            // 28.03.2023 00:00.
            string des = string.Format("{0} {1} {2} {3}", Tools.GetCaption(20026), dt.ToString("dd.MM.yyyy HH:mm"),
                Tools.GetCaption(20027), dt.AddMonths(1).ToString("dd.MM.yyyy HH:mm"));

            DateTime dt1 = Tools.ParseStp32hex(strs[1]);

            JournalEventYearBreak jedu = new JournalEventYearBreak(Tools.HexParse(strs[0]), dt1, (long)Tools.HexUint32Parse(strs[2]), (long)Tools.HexUint32Parse(strs[3]), des);
            _list.AddEvent(jedu);
        }
    }
}
