/*
 * Uses the same seven-column layout and event-number switch as JournalVolta, in a filtered
 * journal, and adds three filters on the first event value. Its getters and setters index
 * FloatValues and Values directly, with no length checks or try/catch. An event with too few
 * values therefore raises IndexOutOfRangeException out of GetJournalEventDesc instead of showing
 * 0.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Zaltetra;
using Zaltetra.Journal;

namespace dlms_vers_v3
{
    class JournalVoltaUp : JournalSpodesWIthFilter // Для журналов напряжения
    {

        public JournalVoltaUp( int CaptionID, int SourceID, string obis, int valCnt, int firstCaptEventId, int maxEvent )// Конструктор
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
        /// The dashes in columns 1 to 5 remain for any column the event type does not fill.
        /// </summary>
        static unsafe void SetAllNull(JournalEvent ev, EVENT_VALUE* pValue, uint Count)
        {
            Zaltetra.Tools.StrToWchar("----", pValue[1].s);
            Zaltetra.Tools.StrToWchar("----", pValue[2].s);
            Zaltetra.Tools.StrToWchar("----", pValue[3].s);
            Zaltetra.Tools.StrToWchar("----", pValue[4].s);
            Zaltetra.Tools.StrToWchar("----", pValue[5].s);
        }

        static unsafe void SetLimU(JournalEvent ev, EVENT_VALUE* pValue, uint Count)
        {
            // Column 1 gets FloatValues[1] with four decimals; Count is not consulted.
            double volta = ev.FloatValues[1];
            Zaltetra.Tools.StrToWchar(volta.ToString("F4"), pValue[1].s);
        }

        static unsafe void SetLim(JournalEvent ev, EVENT_VALUE* pValue, uint Count)
        {
            double volta = ev.FloatValues[2];
            Zaltetra.Tools.StrToWchar(volta.ToString("F4"), pValue[2].s);
        }
        static unsafe void SetValueU(JournalEvent ev, EVENT_VALUE* pValue, uint Count)
        {
            // Column 3 repeats FloatValues[1], the value that other event types show in column 1.
            double valueU = ev.FloatValues[1];
            Zaltetra.Tools.StrToWchar(valueU.ToString("F4"), pValue[3].s);
        }

        static unsafe void SetDepth(JournalEvent ev, EVENT_VALUE* pValue, uint Count)
        {
            double depth = ev.FloatValues[2];
            Zaltetra.Tools.StrToWchar(depth.ToString("F4"), pValue[4].s);
        }

        static unsafe void SetTime(JournalEvent ev, EVENT_VALUE* pValue, uint Count)
        {
            // Column 5 gets the duration, FloatValues[3], with two decimals.
            double time = ev.FloatValues[3];
            Zaltetra.Tools.StrToWchar(time.ToString("F2"), pValue[5].s);
        }

        static double GetVolta(JournalEvent ev)
        {
            return ev.FloatValues[1];
        }

        static double GetLim(JournalEvent ev)
        {
            return ev.FloatValues[2];
        }

        static double GetDuration(JournalEvent ev)
        {
            return ev.FloatValues[3];
        }

        static long GetWorkTime(JournalEvent ev)
        {
            return ev.Values[4];
        }
             

        // чтение журнала 
        public unsafe override void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            // передача даты пинка    
            JournalEvent ev = list.GetEvent(EventID);
            Zaltetra.Tools.SetDateToBuffer(pEventDT, ev.DT);
            int nEv = (int)ev.Values[0]; // Поэтому получаем напрямую через ev.Value[0]

            // Numbers 1 to MaxEvent map to caption nEv + CaptEventId - 1, so CaptEventId 400 with
            // nEv 7 gives caption 406. Other numbers show as is.
            if (nEv >= 1 && nEv <= MaxEvent)
                Zaltetra.Tools.StrToWchar(Zaltetra.Tools.GetCaption(nEv + CaptEventId - 1), pValue[0].s);
            else
            {
                Zaltetra.Tools.StrToWchar(nEv.ToString(), pValue[0].s);
            }

            SetAllNull(ev, pValue, Count);

            // Odd event numbers up to 23, except 11, fill columns 1 and 2. Even numbers up to 24,
            // except 12, go to columns 3 to 5. Numbers 11, 12, 25 and 26 fill column 1 only.
            // Unlisted numbers also go to columns 3 to 5.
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
        // Filled on every path: column 6 shows the Values[4] seconds as hours:minutes:seconds
        // through the inherited SecToDT.
        OUT:
            Zaltetra.Tools.StrToWchar(SecToDT(ev.Values[4]), pValue[6].s );
        }

        /// <summary>
        /// Passes only events whose first value is 7 or 8, and an empty list fails. The list is
        /// copied to an array before the count check, which for an empty list just gives an empty
        /// array.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool DirectionUpFilter(DateTime dt, int numbVal, List<long> eventValue, List<double> floatValuesArray, string textValue)
        {
            bool filtr;
            long[] values = eventValue.ToArray();
            if (eventValue.Count > 0 )
            {
                long limit = values[0];
                if (limit == 7 || limit == 8)
                    filtr = true;
                else
                    filtr = false;

                return filtr;
            }
            return false;
        }

        /// <summary>
        /// Passes only first values 25 or 26. Here the copy to an array happens after the count
        /// check.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool DirectionPhaseErr(DateTime dt, int numbVal, List<long> eventValue, List<double> floatValuesArray, string textValue)
        {
            if (eventValue.Count > 0)
            {
                long[] values = eventValue.ToArray();
                bool filtr;
                long limit = values[0];
                if (limit == 25 || limit == 26)
                    filtr = true;
                else
                    filtr = false;

                return filtr;
            }
            return false;
        }

        /// <summary>
        /// Passes first values 1 to 6, 9, 10, 19 to 24, 27 and 28, so 9 passes and 7 fails. Any
        /// other value, or an empty list, fails.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool DirectionDownFilter(DateTime dt, int numbVal, List<long> eventValue, List<double> floatValuesArray, string textValue)
        {
            long[] values = eventValue.ToArray();
            if (eventValue.Count > 0)
            {
                long limit = values[0];
                switch (limit)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 9:
                    case 10:
                    case 19:
                    case 20:
                    case 21:
                    case 22:
                    case 23:
                    case 24:
                    case 27:
                    case 28:
                        return true;
                    default:
                        return false;
                }
            }
            return false;
        }
    }
}
