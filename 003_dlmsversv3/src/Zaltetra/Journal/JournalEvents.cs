/*
 * Holds meter journal records in memory. JournalEvent covers general and event entries,
 * JournalEventDifU records carry up to ten numbers, and JournalEventYearBreak keeps a time and
 * count per date; each type has a list wrapper. JournalEventList appends in most AddEvent
 * overloads. Its interval-filtered overload and the other two lists insert at the front, so they
 * hold the last added first until Revers flips them. Each record type has an InInterval test that
 * includes both ends, and JournalEventDiffList can sort by start time.
 */
using System;
using System.Collections.Generic;

namespace Zaltetra.Journal
{
    /// <summary>
    /// One journal record. Which fields are filled depends on the constructor used; the others keep
    /// their default values.
    /// </summary>
    class JournalEvent
    {
        public DateTime DT;
        public Int32 NumbVal;
        public Int64[] Values;
        public Double[] FloatValues;
        public String TextValue;

        /// <summary>
        /// Values and FloatValues become one-element arrays holding 0, so they are not null after
        /// this form. The two v1 constructors chain here and get the same arrays.
        /// </summary>
        public JournalEvent(DateTime dt, Int32 numbVal, String textValue)
        {
            DT = dt;
            NumbVal = numbVal;
            Values = new Int64[] { 0 };
            FloatValues = new Double[] { 0 };
            TextValue = textValue;
        }

        public JournalEvent(DateTime dt, Int32 numbVal, Int64 value, Double floatValue, String textValue)
        {
            DT = dt;
            NumbVal = numbVal;
            Values = new Int64[] { value };
            FloatValues = new Double[] { floatValue };
            TextValue = textValue;
        }

        /// <summary>
        /// The lists are copied into new arrays, so later changes to the lists do not reach the
        /// event. A null list throws.
        /// </summary>
        public JournalEvent(DateTime dt, Int32 numbVal, List<Int64> valuesArray, List<Double> floatValuesArray, String textValue)
        {
            DT = dt;
            NumbVal = numbVal;
            Values = valuesArray.ToArray();
            FloatValues = floatValuesArray.ToArray();
            TextValue = textValue;
        }

        // The v1 journals' events: the end of the event, its identification, content and switch
        // reason, or the cache record it was read from.
        public DateTime DTEnd;
        public UInt32 Identification;
        public UInt32 Event_or_content;
        public UInt64 Switch_reason;
        public UInt32 Cashhex;
        public Int32 RecordNumber;
        public Int32 Hex8;
        public String Hex32;

        public JournalEvent(DateTime dt, Int32 numbVal, DateTime dtEnd, UInt32 identification, UInt32 event_or_content, UInt64 switch_reason)
            : this(dt, numbVal, "")
        {
            DTEnd = dtEnd;
            Identification = identification;
            Event_or_content = event_or_content;
            Switch_reason = switch_reason;
        }

        /// <summary>
        /// The journal number goes into NumbVal, and hex32 fills both TextValue and Hex32.
        /// </summary>
        public JournalEvent(UInt32 cashhex, Int32 journalNumber, DateTime dt, Int32 recordNumber, Int32 hex8, String hex32)
            : this(dt, journalNumber, hex32)
        {
            Cashhex = cashhex;
            RecordNumber = recordNumber;
            Hex8 = hex8;
            Hex32 = hex32;
        }

        public DateTime GetDT() { return DT; }
        public DateTime GetDTEnd() { return DTEnd; }
        public Int32 GetNumbVal() { return NumbVal; }
        public UInt32 GetIdentification() { return Identification; }
        public UInt32 GetEvent_or_content() { return Event_or_content; }
        public UInt64 GetSwitch_reason() { return Switch_reason; }
        public UInt32 GetCashhex() { return Cashhex; }
        public Int32 GetRecordNumber() { return RecordNumber; }
        public Int32 Gethex8() { return Hex8; }
        public String Gethex32() { return Hex32; }

        /// <summary>
        /// Both ends are inclusive, so an event dated exactly EndDT is inside.
        /// </summary>
        public Boolean InInterval(DateTime StartDT, DateTime EndDT)
        {
            return DT >= StartDT && DT <= EndDT;
        }
    }

    /// <summary>
    /// The forms that fill Values always make it ten long. The parameterless form leaves it null.
    /// </summary>
    class JournalEventDifU
    {
        public Int32 Index;
        public DateTime StartDT;
        public DateTime EndDT;
        public Double[] Values;

        public JournalEventDifU(DateTime startDT, DateTime endDT, Double[] values)
        {
            StartDT = startDT;
            EndDT = endDT;
            Values = new Double[10];
            // Copies element by element. A shorter input leaves the rest at 0; an input longer
            // than ten throws IndexOutOfRangeException.
            for (Int32 i = 0; i < values.Length; i++)
            {
                Values[i] = values[i];
            }
        }

        public JournalEventDifU(DateTime startDT, Int32 index, Double[] values)
        {
            Index = index;
            StartDT = startDT;
            Values = new Double[10];
            for (Int32 i = 0; i < values.Length; i++)
            {
                Values[i] = values[i];
            }
        }

        /// <summary>
        /// The v1 forms: the record number first; the second also keeps the journal read and the
        /// milliseconds of the start.
        /// </summary>
        public JournalEventDifU(Int32 index, DateTime startDT, DateTime endDT, Double[] values)
            : this(startDT, endDT, values)
        {
            Index = index;
        }

        public Int32 JournalIndex;
        public Int32 MSec;

        public JournalEventDifU(Int32 index, DateTime startDT, Int32 journalIndex, Int32 msec, Double[] values)
            : this(startDT, index, values)
        {
            JournalIndex = journalIndex;
            MSec = msec;
        }

        public JournalEventDifU(DateTime startDT, DateTime endDT)
        {
            StartDT = startDT;
            EndDT = endDT;
            Values = new Double[10];
        }

        public JournalEventDifU()
        {
        }

        /// <summary>
        /// Tests StartDT only, with both ends inclusive. The parameters share the field names, so
        /// the field is reached through this.
        /// </summary>
        public Boolean InInterval(DateTime StartDT, DateTime EndDT)
        {
            return this.StartDT >= StartDT && this.StartDT <= EndDT;
        }
    }

    class JournalEventYearBreak
    {
        public Int64 BreakTime;
        public Int64 BreakCount;
        public DateTime Dt;

        public JournalEventYearBreak(DateTime date, Int64 breakTime, Int64 breakCount)
        {
            BreakTime = breakTime;
            BreakCount = breakCount;
            Dt = date;
        }

        public JournalEventYearBreak()
        {
        }

        public Int32 Index;
        public String Description;

        public JournalEventYearBreak(Int32 index, DateTime date, Int64 breakTime, Int64 breakCount, String description)
            : this(date, breakTime, breakCount)
        {
            Index = index;
            Description = description;
        }

        public Boolean InInterval(DateTime StartDT, DateTime EndDT)
        {
            return Dt >= StartDT && Dt <= EndDT;
        }
    }

    /// <summary>
    /// Most AddEvent overloads append and keep the order of addition. The interval overload inserts
    /// at the front.
    /// </summary>
    class JournalEventList
    {
        private List<JournalEvent> eventsList;
        private static UInt32 valID = 0xFFFFFFFF;

        public JournalEventList()
        {
            eventsList = new List<JournalEvent>();
        }

        public void AddEvent(DateTime dt, Int32 numbVal, String textValue)
        {
            eventsList.Add(new JournalEvent(dt, numbVal, textValue));
        }

        /// <summary>
        /// The Int32 value is widened to Int64 for the event.
        /// </summary>
        public void AddEvent(DateTime dt, Int32 numbVal, Int32 value, Double floatValue, String textValue)
        {
            eventsList.Add(new JournalEvent(dt, numbVal, value, floatValue, textValue));
        }

        public void AddEvent(DateTime dt, Int32 numbVal, List<Int64> valuesArray, List<Double> floatValuesArray, String textValue)
        {
            eventsList.Add(new JournalEvent(dt, numbVal, valuesArray, floatValuesArray, textValue));
        }

        /// <summary>
        /// Each event read counts in *pCount.
        /// </summary>
        public unsafe void AddEvent(DateTime dt, Int32 numbVal, DateTime dtEnd, UInt32 identification, UInt32 event_or_content, UInt64 switch_reason, UInt32* pCount, void* pProcessCallBack)
        {
            // Raises the caller's counter at pCount by one for each event added. The pointer must
            // be valid for the length of the call.
            eventsList.Add(new JournalEvent(dt, numbVal, dtEnd, identification, event_or_content, switch_reason));
            (*pCount)++;
        }

        public void AddEvent(UInt32 cashhex, Int32 journalNumber, DateTime dt, Int32 recordNumber, Int32 hex8, String hex32)
        {
            eventsList.Add(new JournalEvent(cashhex, journalNumber, dt, recordNumber, hex8, hex32));
        }

        /// <summary>
        /// Adds only events whose DT lies in [StartDT, EndDT], placing them at position 0, and
        /// reports whether it added. Calling Revers after a run of these adds restores the order in
        /// which they were read.
        /// </summary>
        public Boolean AddEvent(JournalEvent ev, DateTime StartDT, DateTime EndDT)
        {
            if (ev.InInterval(StartDT, EndDT))
            {
                eventsList.Insert(0, ev);
                return true;
            }
            return false;
        }

        public void ClearList()
        {
            eventsList.Clear();
        }

        public Int32 GetCount()
        {
            return eventsList.Count;
        }

        public JournalEvent GetEvent(Int32 indexEvent)
        {
            // An index past the end returns a placeholder event with a fixed date, number 0 and
            // text "----" instead of throwing. A negative index still throws from the list.
            if (indexEvent >= eventsList.Count)
            {
                return new JournalEvent(new DateTime(2014, 1, 12, 0, 0, 0), 0, 0, 0, "----");
            }
            return eventsList[indexEvent];
        }

        public void Revers()
        {
            eventsList.Reverse();
        }

        private static Boolean FindByID(JournalEvent entity)
        {
            return entity.NumbVal == (Int32)valID;
        }
    }

    /// <summary>
    /// Year-break records, each added at the front. GetEvent throws for an index outside the list.
    /// </summary>
    class JournalEventYearBreakList
    {
        private List<JournalEventYearBreak> eventsList;

        public JournalEventYearBreakList()
        {
            eventsList = new List<JournalEventYearBreak>();
        }

        public void AddEvent(JournalEventYearBreak ev)
        {
            eventsList.Insert(0, ev);
        }

        public void ClearList()
        {
            eventsList.Clear();
        }

        public Int32 GetCount()
        {
            return eventsList.Count;
        }

        public JournalEventYearBreak GetEvent(Int32 indexEvent)
        {
            return eventsList[indexEvent];
        }

        public void Revers()
        {
            eventsList.Reverse();
        }
    }

    /// <summary>
    /// JournalEventDifU records, each added at the front.
    /// </summary>
    class JournalEventDiffList
    {
        private List<JournalEventDifU> eventsList;

        public JournalEventDiffList()
        {
            eventsList = new List<JournalEventDifU>();
        }

        public void AddEvent(JournalEventDifU ev)
        {
            eventsList.Insert(0, ev);
        }

        public void ClearList()
        {
            eventsList.Clear();
        }

        public Int32 GetCount()
        {
            return eventsList.Count;
        }

        public JournalEventDifU GetEvent(Int32 indexEvent)
        {
            return eventsList[indexEvent];
        }

        public void Revers()
        {
            eventsList.Reverse();
        }

        public void Sort()
        {
            eventsList.Sort(CompareByDate);
        }

        /// <summary>
        /// Orders the newest StartDT first by negating the date comparison; equal times fall back
        /// to Index in ascending order. Example: starts at 10:00 and 11:00 sort as 11:00, then
        /// 10:00. Two records at 10:00 with Index 5 and 2 sort as 2, then 5.
        /// </summary>
        private static Int32 CompareByDate(JournalEventDifU x, JournalEventDifU y)
        {
            Int32 result = DateTime.Compare(x.StartDT, y.StartDT);
            if (result != 0)
            {
                return -result;
            }
            if (x.Index == y.Index)
            {
                return 0;
            }
            return x.Index > y.Index ? 1 : -1;
        }
    }
}
