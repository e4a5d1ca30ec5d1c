/*
 * Reads three kinds of meter journals into event lists and later writes a single event's fields
 * into the caller's value buffers. Each GetJournalEvents clears its list and opens the session
 * only if the shared JournalSection.isOpenSes flag is still false. It then reads records from the
 * start time and keeps those whose second comma field, parsed as a hex time, is not after the end
 * time. Finally it sorts the list (or calls Revers) and reports the count. GetJournalEventDesc
 * looks events up by ID in that same list, so it only makes sense after GetJournalEvents has
 * filled it.
 */
using System;
using System.Collections.Generic;
using Zaltetra.Journal;
using Zaltetra;

namespace v3
{
    /// <summary>
    /// The voltage deviation journals LLQ01…LLQ06 (index 0…5; a meter without one answers
    /// "ERR"), read as v1.Journal_ElPL.ReadRecords reads a journal by name; records
    /// "index,time,value,msec,v1…v5,v6" (see SetReadValue). An event shows its start, its journal,
    /// its seven values and its record index.
    /// </summary>
    partial class JournalDifU
    {
        /// <summary>
        /// Set by GetJournalEvents before the six journal reads, so SetReadValues can filter
        /// against it without being passed the end time.
        /// </summary>
        protected DateTime endDT;

        public JournalDifU(int CaptionID, int SourceID)
            : base(CaptionID, SourceID)
        {
            _list = new Zaltetra.Journal.JournalEventDiffList();
        }

        public override unsafe void GetJournalEvents(SESSION Session, DATETIME StartDT, DATETIME EndDT, uint* pCount, void* pProcessCallBack)
        {
            _list.ClearList();
            // The flag is shared by every journal in this file, so only the first journal read in
            // a session opens it and the others reuse that session.
            if (!JournalSection.isOpenSes)
            {
                ce308.Prot.dll.OpenSesWhithIdentif(Session, true);
                JournalSection.isOpenSes = true;
            }
            endDT = Tools.ToDateTime(EndDT);
            // Indexes 0…5 are read in turn into the one list, which is sorted only after all six
            // journals have been read.
            for (int index = 0; index < 6; index++)
                GetOneJournal(Session, index, Tools.ToDateTime(StartDT), pProcessCallBack);
            _list.Sort();
            *pCount = (uint)_list.GetCount();
        }

        protected unsafe void ReadGroupOneJournal(SESSION Session, int index, DateTime start, void* pProcessCallBack)
        {
            // The journal name is the index plus one in two digits: index 0 gives "LLQ01" and
            // index 5 gives "LLQ06".
            SetReadValues(v1.Journal_ElPL.ReadGroupRecords(Session, string.Format("LLQ{0:D2}", index + 1), start), index);
        }

        protected unsafe void ReadNormalOneJournal(int count, SESSION Session, int index, DateTime start, void* pProcessCallBack)
        {
            SetReadValues(v1.Journal_ElPL.ReadNormalRecords(count, string.Format("LLQ{0:D2}", index + 1), start), index);
        }

        private void SetReadValues(List<string> records, int index)
        {
            // Field 1 of a record is its time; a record exactly at endDT is kept and a later one
            // is dropped.
            foreach (string record in records)
                if (Tools.ParseStp32hex(record.Split(',')[1]) <= endDT)
                    SetReadValue(record, index);
        }

        /// <summary>
        /// The 308 journal's values: start, journal, a list, seven values, a list, index; the 208
        /// journal has no journal list and six values.
        /// </summary>
        public override unsafe void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            JournalEventDifU ev = _list.GetEvent(EventID);
            Tools.SetDateToBuffer(pEventDT, ev.StartDT);
            // MSec counts hundredths of a second, so MSec 37 puts this value 370 ms after StartDT.
            Tools.SetDateToBuffer((DATETIME*)pValue[0].VBuffer, ev.StartDT.AddMilliseconds(ev.MSec * 10));
            int v = 1;
            // With 12 slots the layout is start, journal list, list, seven values, list, index;
            // with 10 it is start, list, six values, list, index. The value loop stops two slots
            // before the end either way.
            if (Count == 12)
            {
                SetItems(pValue[v++], 6, ev.JournalIndex);
            }
            // An index of -1 matches no item, so every flag of this list is cleared.
            SetItems(pValue[v++], 2, -1);
            for (int i = 0; v < Count - 2; i++)
                *(double*)pValue[v++].VBuffer = ev.Values[i];
            SetItems(pValue[v++], 3, -1);
            *(long*)pValue[v].VBuffer = ev.Index;
        }

        /// <summary>
        /// Writes count flag bytes into the buffer, setting 1 only at position index.
        /// </summary>
        internal static unsafe void SetItems(EVENT_VALUE value, int count, int index)
        {
            for (int i = 0; i < count; i++)
                ((byte*)value.VBuffer)[i] = (byte)(i == index ? 1 : 0);
        }
    }

    /// <summary>
    /// The over-voltage (LLQ07) and the outage (LLQ08) journals, after the meter's SCSD_() (its V4
    /// tells whether the records hold milliseconds): an event shows its start and end and, for
    /// LLQ07, its five values.
    /// </summary>
    partial class JournalUpUBreakU
    {
        public JournalUpUBreakU(int CaptionID, int SourceID, string param, bool IsLLQ07)
            : base(CaptionID, SourceID)
        {
            this.param = param;
            this.IsLLQ07 = IsLLQ07;
            _list = new Zaltetra.Journal.JournalEventDiffList();
        }

        public override unsafe void GetJournalEvents(SESSION Session, DATETIME StartDT, DATETIME EndDT, uint* pCount, void* pProcessCallBack)
        {
            _list.ClearList();
            if (!JournalSection.isOpenSes)
            {
                ce308.Prot.dll.OpenSesWhithIdentif(Session, true);
                JournalSection.isOpenSes = true;
            }
            // Read before any record is handled, so Info.Skop holds this meter's current SCSD_()
            // answer for the whole read.
            ce308.Prot.dll.Read("SCSD_()");
            ce308.Prot.dll.Info.Skop = new ce308.CSSD(ce308.Prot.dll.valuesArr[0]);
            foreach (string record in v1.Journal_ElPL.ReadRecords(Session, param, Tools.ToDateTime(StartDT)))
                if (Tools.ParseStp32hex(record.Split(',')[1]) <= Tools.ToDateTime(EndDT))
                    SetReadValue(record);
            _list.Sort();
            *pCount = (uint)_list.GetCount();
        }

        public override unsafe void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            JournalEventDifU ev = _list.GetEvent(EventID);
            Tools.SetDateToBuffer(pEventDT, ev.StartDT);
            // Slot 0 is text rather than a date: start and end, each with milliseconds, joined by
            // " - ".
            Tools.StrToWchar(string.Format("{0:dd.MM.yyyy HH:mm:ss.fff} - {1:dd.MM.yyyy HH:mm:ss.fff}", ev.StartDT, ev.EndDT), pValue[0].s);
            // Slots 1 to Count-1 take Values[0] onward, so Count 6 takes five values.
            for (int i = 1; i < Count; i++)
                *(double*)pValue[i].VBuffer = ev.Values[i - 1];
        }
    }

    /// <summary>
    /// The monthly violation journal LLQ09: an event shows the time out of limits (_jrnType 0) or
    /// the count of violations (1), the month it covers and its index.
    /// </summary>
    partial class JournalMonthsViolation
    {
        public JournalMonthsViolation(int CaptionID, int SourceID, string param, int jrnType)
            : base(CaptionID, SourceID)
        {
            _param = param;
            _jrnType = jrnType;
            _list = new Zaltetra.Journal.JournalEventYearBreakList();
        }

        public override unsafe void GetJournalEvents(SESSION Session, DATETIME StartDT, DATETIME EndDT, uint* pCount, void* pProcessCallBack)
        {
            _list.ClearList();
            if (!JournalSection.isOpenSes)
            {
                ce308.Prot.dll.OpenSesWhithIdentif(Session, true);
                JournalSection.isOpenSes = true;
            }
            foreach (string record in v1.Journal_ElPL.ReadRecords(Session, _param, Tools.ToDateTime(StartDT)))
                if (Tools.ParseStp32hex(record.Split(',')[1]) <= Tools.ToDateTime(EndDT))
                    SetReadValue(record);
            _list.Revers();
            *pCount = (uint)_list.GetCount();
        }

        public override unsafe void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            JournalEventYearBreak ev = _list.GetEvent(EventID);
            Tools.SetDateToBuffer(pEventDT, ev.Dt);
            // Slot 0 is text for type 0 but a long for any other type, so the caller's value
            // layout must match _jrnType.
            if (_jrnType == 0)
                Tools.StrToWchar(Module1.FormatDuration((ulong)ev.BreakTime), pValue[0].s);
            else
                *(long*)pValue[0].VBuffer = ev.BreakCount;
            Tools.StrToWchar(ev.Description, pValue[1].s);
            *(long*)pValue[2].VBuffer = ev.Index;
        }
    }
}
