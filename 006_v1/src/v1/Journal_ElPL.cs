using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Journal;
using static ce308.Prot;

namespace v1
{
    /// <summary>
    /// A journal of the meter's log caches: its events are the records of its log (logNumber) in
    /// the write cache, GELUP(1,i), or the event cache, GELUP(2,i), record i = 1 the newest. A
    /// record is "cash-log-rec,time,hex8,hex32": hex numbers, the time in seconds from 2000 as
    /// 32-bit hex; an answer of one number ends the cache. At most maxCount records of the log are
    /// looked at; with IsReadCssd the meter's SCSD_() is read first, for the decodings that
    /// depend on its V4. The first value of an event is its record number and the last its text; a
    /// write journal of four values shows the writer (hex8 >> 6) in its list. This class itself
    /// is the electricity plan journal: the plan of hex8 in its list (as FormatPhaseCounter) and
    /// the counter of hex32.
    /// </summary>
    class Journal_ElPL : JSource
    {
        protected JournalEventList list;
        protected int logNumber;
        protected bool isWriteJournal;
        protected int maxCount;
        protected bool IsReadCssd;

        public Journal_ElPL()
        {
        }

        public Journal_ElPL(int CaptionID, int SourceID, int logNumber, bool isWriteJournal, int maxCount)
        {
            this.Init(CaptionID, SourceID);
            this.list = new JournalEventList();
            this.logNumber = logNumber;
            this.isWriteJournal = isWriteJournal;
            this.maxCount = maxCount;
        }

        protected void OpenSession(SESSION Session)
        {
            if (!JournalSection.isOpenSes)
            {
                dll.OpenSesWhithIdentif(Session, true);
                JournalSection.isOpenSes = true;
            }
            if (IsReadCssd)
            {
                dll.Read("SCSD_()");
                dll.Info.Skop = new ce308.CSSD(dll.valuesArr[0]);
            }
        }

        public override unsafe void GetJournalEvents(SESSION Session, DATETIME StartDT, DATETIME EndDT, uint* pCount, void* pProcessCallBack)
        {
            list.ClearList();
            OpenSession(Session);
            DateTime start = Tools.ToDateTime(StartDT), end = Tools.ToDateTime(EndDT);
            int found = 0;
            for (int i = 1; found < maxCount; i++)
            {
                dll.ReadAllWithError(string.Format("GELUP({0},{1})", isWriteJournal ? 1 : 2, i));
                string[] fields = dll.valuesArr.Count > 0 ? dll.valuesArr[0].Split(',') : new string[0];
                string[] numbers = fields.Length > 2 ? fields[0].Split(new char[] { '-', '~', '=' }, StringSplitOptions.RemoveEmptyEntries) : fields;
                if (numbers.Length < 3)
                    break;
                if (Tools.HexParse(numbers[1]) != logNumber)
                    continue;
                found++;
                DateTime dt = Tools.ParseStp32hex(fields[1]);
                if (dt < start)
                    break;
                if (dt <= end)
                    list.AddEvent(Tools.HexUint32Parse(numbers[0]), logNumber, dt, Tools.HexParse(numbers[2]), Tools.HexParse(fields[2]), fields.Length > 3 ? fields[3] : "");
            }
            *pCount = (uint)list.GetCount();
        }

        public override unsafe void GetJournalEventCode(int EventID, DATETIME* pEventDT, long* pCode)
        {
            JournalEvent ev = list.GetEvent(EventID);
            Tools.SetDateToBuffer(pEventDT, ev.GetDT());
            *pCode = (uint)(ev.Gethex8() + SourceID * 256);
        }

        public override unsafe void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            JournalEvent ev = list.GetEvent(EventID);
            Tools.SetDateToBuffer(pEventDT, ev.GetDT());
            *(long*)pValue[0].VBuffer = ev.GetRecordNumber();
            SetEventDesc(ev, pValue, Count);
        }

        /// <summary>
        /// The values after the record number.
        /// </summary>
        protected virtual unsafe void SetEventDesc(JournalEvent ev, EVENT_VALUE* pValue, uint Count)
        {
            if (GetType() == typeof(Journal_ElPL))
            {
                SetItems(pValue[1], 5, ev.Gethex8() & 3);
                ((byte*)pValue[1].VBuffer)[4] = (byte)(ev.Gethex8() >> 2 & 1);
                *(long*)pValue[2].VBuffer = Tools.HexParse(ev.Gethex32());
                return;
            }
            if (Count == 4)
            {
                SetItems(pValue[1], 6, ev.Gethex8() >> 6);
                SetItems(pValue[2], 4, -1);
            }
            if (Count == 3)
                Tools.StrToWchar(GetKindText(ev), pValue[1].s);
            Tools.StrToWchar(GetText(ev), pValue[Count - 1].s);
        }

        /// <summary>
        /// The middle text of a journal of three values.
        /// </summary>
        protected virtual string GetKindText(JournalEvent ev)
        {
            return Tools.GetCaption(CaptionID);
        }

        protected virtual string GetText(JournalEvent ev)
        {
            return ev.Gethex32();
        }

        /// <summary>
        /// A list value: one byte for each of its count items, the item at index set.
        /// </summary>
        protected static unsafe void SetItems(EVENT_VALUE value, int count, int index)
        {
            for (int i = 0; i < count; i++)
                ((byte*)value.VBuffer)[i] = (byte)(i == index ? 1 : 0);
        }

        /// <summary>
        /// The records of a journal read by name, newest first, until one older than start: the
        /// whole journal in one group read ("NAME()") where the link reads groups, else in batches
        /// "NAME(i,n)" of n records from the i-th, 10 over PLC and 50 otherwise; an answer holding
        /// "ERR" or fewer than n records ends it. A record is "index,time,…" with the time as in
        /// the caches.
        /// </summary>
        internal static List<string> ReadRecords(SESSION Session, string name, DateTime start)
        {
            if (dll.IsGroupRead)
                return ReadGroupRecords(Session, name, start);
            return ReadNormalRecords(dll.IsPLC ? 10 : 50, name, start);
        }

        internal static List<string> ReadGroupRecords(SESSION Session, string name, DateTime start)
        {
            List<string> records = new List<string>();
            string[] values;
            dll.groupValues.Clear();
            dll.ReadGroup(Session, name + "()");
            if (dll.groupValues.TryGetValue(name, out values))
                AddRecords(records, new List<string>(values), start);
            return records;
        }

        internal static List<string> ReadNormalRecords(int batch, string name, DateTime start)
        {
            List<string> records = new List<string>();
            for (int i = 1; ; i += batch)
            {
                dll.ReadAllWithError(string.Format("{0}({1},{2})", name, i, batch));
                if (!AddRecords(records, dll.valuesArr, start) || dll.valuesArr.Count < batch)
                    return records;
            }
        }

        static bool AddRecords(List<string> records, List<string> values, DateTime start)
        {
            foreach (string value in values)
            {
                string[] fields = value.Split(',');
                if (value.Contains("ERR") || fields.Length < 2 || Tools.ParseStp32hex(fields[1]) < start)
                    return false;
                records.Add(value);
            }
            return true;
        }
    }
}
