/*
 * Reads the records of the journal named by name, keeps those up to the end time in a shared list,
 * and gives them to the host one at a time. GetJournalEvents must run first: GetJournalEventDesc
 * looks up events by index in the list it fills.
 */
using System;
using Zaltetra;
using Zaltetra.Journal;

namespace v1
{
    /// <summary>
    /// A journal read by name (Journal_ElPL.ReadRecords) whose records "index,time,f1,…" show
    /// their fields after the index as texts, as many as the journal has: the voltage and power
    /// journal, LLQ10.
    /// </summary>
    class Journal_VOLTAPOW : Journal_ElPL
    {
        /// <summary>
        /// Subclasses set this in their constructor to read another journal.
        /// </summary>
        protected string name = "LLQ10";

        public Journal_VOLTAPOW(int CaptionID, int SourceID)
        {
            this.Init(CaptionID, SourceID);
            this.list = new JournalEventList();
        }

        public override unsafe void GetJournalEvents(SESSION Session, DATETIME StartDT, DATETIME EndDT, uint* pCount, void* pProcessCallBack)
        {
            list.ClearList();
            OpenSession(Session);
            DateTime end = Tools.ToDateTime(EndDT);
            foreach (string record in ReadRecords(Session, name, Tools.ToDateTime(StartDT)))
            {
                string[] fields = record.Split(',');
                DateTime dt = Tools.ParseStp32hex(fields[1]);
                // Only the end time is checked here; the start time goes to ReadRecords.
                if (dt <= end)
                    list.AddEvent(dt, Tools.HexParse(fields[0]), record);
            }
            *pCount = (uint)list.GetCount();
        }

        public override unsafe void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            JournalEvent ev = list.GetEvent(EventID);
            Tools.SetDateToBuffer(pEventDT, ev.GetDT());
            *(long*)pValue[0].VBuffer = ev.GetNumbVal();
            // The whole record was kept as the event's text, so its fields are split again here.
            SetFields(ev.TextValue.Split(','), pValue, Count);
        }

        protected virtual unsafe void SetFields(string[] fields, EVENT_VALUE* pValue, uint Count)
        {
            // Value 0 holds the index, so value i takes field i+1, past the time. For
            // "3,t,220,221" with Count 3, the values are "220" and "221". A missing field gives
            // empty text.
            for (int i = 1; i < Count; i++)
                Tools.StrToWchar(i + 1 < fields.Length ? fields[i + 1] : "", pValue[i].s);
        }
    }
}
