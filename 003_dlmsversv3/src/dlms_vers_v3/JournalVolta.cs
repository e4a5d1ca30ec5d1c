/*
 * Shows voltage journal events in seven columns: the event name, five values chosen by event
 * number, and a work time. Each description first fills columns 1 to 5 with "----" and then lets
 * the switch on nEv - 1 overwrite some of them, so columns an event type has no value for keep the
 * dashes. Each setter reads its float through a getter that returns 0 when the event has too few
 * values, and writes "0.00" if formatting throws.
 */
using System;
using Zaltetra;
using Zaltetra.Journal;
using static dlms_vers.Prot;
using dlms_vers;

namespace dlms_vers_v3
{
    class JournalVolta : JournalSpodes // Для журналов возникновения и исчезновения и напряжения
    {

        public JournalVolta( int CaptionID, int SourceID, string obis, int valCnt, int firstCaptEventId, int maxEvent ) // Конструктор
        {
            Init(CaptionID, SourceID);
            list = new JournalEventList();
            //чистка накопленного списка 
            list.ClearList();
            this.obis = obis;
            this.ValueCnt = valCnt;
            this.MaxEvent = maxEvent;
            this.CaptEventId = firstCaptEventId;
        }

        /// <summary>
        /// Placeholder for every value column. It must run before the type-specific setters, which
        /// overwrite only their own columns.
        /// </summary>
        static unsafe void SetAllNull(JournalEvent ev, EVENT_VALUE* pValue, uint Count)
        {            
            Zaltetra.Tools.StrToWchar("----", pValue[1].s);   // Загиб
            Zaltetra.Tools.StrToWchar("----", pValue[2].s);   // Предел
            Zaltetra.Tools.StrToWchar("----", pValue[3].s);   // Напряжение
            Zaltetra.Tools.StrToWchar("----", pValue[4].s);   // Глубина
            Zaltetra.Tools.StrToWchar("----", pValue[5].s);   // Длительность
        }

        static unsafe void SetLimU(JournalEvent ev, EVENT_VALUE* pValue, uint Count)
        {
            try
            {
                // Column 1 gets FloatValues[1] with four decimals; the "0.00" fallback is guarded
                // by Count > 1.
                double volta = GetVolta(ev);
                Zaltetra.Tools.StrToWchar(volta.ToString("F4"), pValue[1].s);
            }
            catch (Exception)
            {
                if (Count > 1)
                    Zaltetra.Tools.StrToWchar("0.00", pValue[1].s);
            }
        }

        static unsafe void SetLim(JournalEvent ev, EVENT_VALUE* pValue, uint Count)
        {
            try
            {
                double volta = GetLim(ev);
                Zaltetra.Tools.StrToWchar(volta.ToString("F4"), pValue[2].s);
            }
            catch (Exception)
            {
                if (Count > 2)
                    Zaltetra.Tools.StrToWchar("0.00", pValue[2].s);
            }
        }

        static unsafe void SetValueU(JournalEvent ev, EVENT_VALUE* pValue, uint Count)
        {
            try
            {
                // Column 3 gets the same float as column 1, FloatValues[1], for the other group of
                // event types.
                double valueU = GetVolta(ev);
                Zaltetra.Tools.StrToWchar(valueU.ToString("F4"), pValue[3].s);
            }
            catch (Exception)
            {
                if (Count > 3)
                    Zaltetra.Tools.StrToWchar("0.00", pValue[3].s);
            }
        }

        static unsafe void SetDepth(JournalEvent ev, EVENT_VALUE* pValue, uint Count)
        {
            try
            {
                // Column 4 reuses FloatValues[2], the same value SetLim puts in column 2.
                double depth = GetLim(ev);
                Zaltetra.Tools.StrToWchar(depth.ToString("F4"), pValue[4].s);
            }
            catch (Exception)
            {
                if (Count > 4)
                    Zaltetra.Tools.StrToWchar("0.00", pValue[4].s);
            }
        }

        static unsafe void SetTime(JournalEvent ev, EVENT_VALUE* pValue, uint Count)
        {
            try
            {
                // Column 5 gets FloatValues[3] with two decimals.
                double time = GetDuration(ev);
                Zaltetra.Tools.StrToWchar(time.ToString("F2"), pValue[5].s);
            }
            catch (Exception)
            {
                if (Count > 5)
                    Zaltetra.Tools.StrToWchar("0.00", pValue[5].s);
            }
        }

        static double GetVolta(JournalEvent ev)
        {
            double[] vals = ev.FloatValues;
            // Fewer than two floats yields 0, which displays as "0.0000" rather than reaching the
            // catch.
            if (vals.Length < 2)
                return 0;
            return vals[1];
        }

        static double GetLim(JournalEvent ev)
        {
            double[] vals = ev.FloatValues;
            if (vals.Length < 3)
                return 0;
            return vals[2];
        }

        static double GetDuration(JournalEvent ev)
        {
            double[] vals = ev.FloatValues;
            if (vals.Length < 4)
                return 0;
            return vals[3];
        }

        static long GetWorkTime(JournalEvent ev)
        {
            long[] vals = ev.Values;
            // The work time comes from the integer values at index 4. With fewer than five values
            // it is 0 and shows as "0:00:00".
            if (vals.Length < 5)
                return 0;
            return vals[4];
        }

        // чтение журнала 
        public unsafe override void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            // передача даты пинка    
            JournalEvent ev = list.GetEvent(EventID);
            Zaltetra.Tools.SetDateToBuffer(pEventDT, ev.DT);
            int nEv = (int)ev.Values[0]; // Поэтому получаем напрямую через ev.Value[0]

            // Numbers 1 to MaxEvent take a caption counted from CaptEventId, and other numbers
            // show as is. Unlike the base class, an empty caption is not replaced by the number.
            if (nEv >= 1 && nEv <= MaxEvent)
                Zaltetra.Tools.StrToWchar(Zaltetra.Tools.GetCaption(nEv + CaptEventId - 1), pValue[0].s);
            else
            {
                Zaltetra.Tools.StrToWchar(nEv.ToString(), pValue[0].s);
            }

            SetAllNull(ev, pValue, Count);

            // Odd event numbers up to 23, except 11, fill columns 1 and 2. Even numbers up to 24,
            // except 12, fall through to columns 3 to 5. Numbers 11, 12, 25 and 26 fill column 1
            // only. Unlisted numbers such as 0 or 27 also reach columns 3 to 5.
            switch (nEv - 1)
            {
                case 0:
                case 2:
                case 4:
                case 6:
                case 8:
                case 12:
                case 14:
                case 16:
                case 18:
                case 20:
                case 22:
                    SetLimU(ev, pValue, Count);
                    SetLim(ev, pValue, Count);
                    goto OUT;

                case 1:
                case 3:
                case 5:
                case 7:
                case 9:
                case 13:
                case 15:
                case 17:
                case 19:
                case 21:
                case 23:
                    break;

                case 10:
                case 11:
                case 24:
                case 25:
                    SetLimU(ev, pValue, Count);
                    goto OUT;
            }           
            SetValueU(ev, pValue, Count);
            SetDepth(ev, pValue, Count);
            SetTime(ev, pValue, Count);
        // Reached by every path, so column 6 always receives the work time.
        OUT:
            Zaltetra.Tools.StrToWchar(SecToDT(GetWorkTime(ev)), pValue[6].s);

        }
    }
}
