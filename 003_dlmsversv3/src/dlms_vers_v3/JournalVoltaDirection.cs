/*
 * Describes events of a filtered journal. DirectionFilter keeps raw records whose first value is
 * below 7, or is 35 or 36. GetJournalEventDesc turns each kept event's code into a caption or a
 * plain number, and formats its fifth value as a time string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zaltetra;
using Zaltetra.Journal;
using CosemConst;

namespace dlms_vers_v3
{
    //класс для опроса журнала событий 
    //используется для получения действия по записи результата опроса сырого журнала
    class JournalVoltaDirection:JournalSpodesWIthFilter
    {
        public JournalVoltaDirection(int CaptionID, int SourceID, string obis, int valCnt, int firstCaptEventId, int maxEvent)
        {
            this.Init(CaptionID, SourceID);
            list = new JournalEventList();
            list.ClearList();
            this.obis = obis;
            this.ValueCnt = valCnt;//колличество параметров
            this.MaxEvent = maxEvent;//максимальное колличество событий
            this.CaptEventId = firstCaptEventId;//первый идент. в Ресурсе

        }

        /// <summary>
        /// An empty value list is rejected. Zero and negative codes pass, because the only lower
        /// test is the &lt; 7 check.
        /// </summary>
        public unsafe static bool DirectionFilter(DateTime dt, int numbVal, List<Int64> eventValue, List<Double> floatValuesArray, string textValue)
        {
            if (eventValue.Count > 0)
            {
                Int64 numberEvent = eventValue.ToArray()[0];

                if (numberEvent < 7)
                    return true;
                if (numberEvent == 35)
                    return true;
                if (numberEvent == 36)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Returns Values[4], the same fifth value that GetJournalEventDesc formats as the event
        /// time.
        /// </summary>
        static Int64 GetWorkTime(JournalEvent ev)
        {
            return ev.Values[4];
        }
        public unsafe override void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            JournalEvent p = list.GetEvent(EventID);
            Tools.SetDateToBuffer(pEventDT, p.DT);
            int v = (int)p.Values[0];
            // Codes 1 to MaxEvent map to captions that start at CaptEventId; with CaptEventId 500,
            // code 3 gives caption 502. Any other code, including one passed by the filter such as
            // 35, is printed as its number.
            if ((v >= 1) && (v <= MaxEvent))
			{
                Tools.StrToWchar(Tools.GetCaption(v + CaptEventId - 1), pValue[0].s);
			}
			else
				Tools.StrToWchar(v.ToString(), pValue[0].s);
            

            Tools.StrToWchar(JournalSpodes.SecToDT(p.Values[4]), pValue[1].s);
        }

    }
}
