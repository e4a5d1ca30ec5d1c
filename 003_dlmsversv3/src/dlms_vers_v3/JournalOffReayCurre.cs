using System;
using System.Collections.Generic;
using System.Linq;
using Zaltetra.Journal;
using Zaltetra;
using CosemConst;

namespace dlms_vers_v3
{
    //класс для опроса журнала событий 
    //используется для получения действия по записи результата опроса сырого журнала
    class JournalOffReayCurre:JournalSpodesWIthFilter
    {
        /// <summary>
        /// Same setup as the other filtered journals; MaxEvent bounds the caption lookup below.
        /// </summary>
        public JournalOffReayCurre(int CaptionID, int SourceID, string obis, int valCnt, int firstCaptEventId, int maxEvent)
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
        /// Unlike the voltage journals, the time here comes from Values[1], not Values[4].
        /// </summary>
        public unsafe override void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            //установка время события
            JournalEvent journalEvent = list.GetEvent(EventID);
            Tools.SetDateToBuffer(pEventDT, journalEvent.DT);

            //получение обозначения события
            int numberEvent = (int)journalEvent.Values[0];
            // A code outside 1..MaxEvent is printed as a number rather than read past the caption
            // block.
            if ((numberEvent >= 1) && (numberEvent <= MaxEvent))
			{
                Tools.StrToWchar(Tools.GetCaption(numberEvent + CaptEventId - 1), pValue[0].s);
			}
			else
				Tools.StrToWchar(numberEvent.ToString(), pValue[0].s);
        
            //Источник события - Время события
            Tools.StrToWchar(JournalSpodes.SecToDT(journalEvent.Values[1]), pValue[1].s);
        
        }

        // функция фильтра общего списка событий
        public static bool Filter(DateTime dt, int numbVal, List<Int64> eventValue, List<Double> floatValuesArray, string textValue)
        {
           
            // Passes only codes 37 and 38; an empty value list is rejected.
            if (eventValue.Count > 0)
            {
                Int64 numberEvent = eventValue.ToArray()[0];

                if (numberEvent == 37)
                    return true;
                if (numberEvent == 38)
                    return true;
            }
            return false;
        }


    }
}
