/*
 * Describes events of a filtered journal and offers two static filters, both keyed on the raw
 * record's first value. DirectionPhaseErr keeps codes 25 and 26. DirectionDownFilter keeps 1–6, 9,
 * 10, 19–24, 27 and 28. GetJournalEventDesc prints each event's code as a caption and its fifth
 * value as a time.
 */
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
    class JournalVoltaPhaseErr:JournalSpodesWIthFilter 
    {
        public JournalVoltaPhaseErr(int CaptionID, int SourceID, string obis, int valCnt, int firstCaptEventId, int maxEvent)
        {
            this.Init(CaptionID, SourceID);
            list = new JournalEventList();
            list.ClearList();
            this.obis = obis;
            this.ValueCnt = valCnt;//колличество параметров
            this.MaxEvent = maxEvent;//максимальное колличество событий
            this.CaptEventId = firstCaptEventId;//первый идент. в Ресурсе



        }
        public unsafe override void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            //установка время события
            JournalEvent journalEvent = list.GetEvent(EventID);
            // The event timestamp goes to pEventDT. Values[4] is formatted on its own as a second
            // time field in pValue[1].
            Tools.SetDateToBuffer(pEventDT, journalEvent.DT);

            //получение обозначения события
            int numberEvent = (int)journalEvent.Values[0];
            // Every positive code maps to caption CaptEventId + code - 1, with no upper check
            // against MaxEvent; with CaptEventId 700, code 4 gives caption 703. Zero and negative
            // codes are printed as numbers.
            if (numberEvent >= 1 )
            {
                Tools.StrToWchar(Tools.GetCaption(numberEvent + CaptEventId - 1), pValue[0].s);
            }
            else
            {
                Tools.StrToWchar(numberEvent.ToString(), pValue[0].s);
            }
        
            //Источник события - Время события
            Tools.StrToWchar(JournalSpodes.SecToDT(journalEvent.Values[4]), pValue[1].s);
        
        }

        public static bool DirectionPhaseErr(DateTime dt, int numbVal, List<Int64> eventValue, List<Double> floatValuesArray, string textValue)
        {
            // An empty value list returns false. Otherwise only codes 25 and 26 pass.
            if (eventValue.Count > 0)
            {
                Int64 numberEvent = eventValue.ToArray()[0];
                int res;
                if (numberEvent == 25 || numberEvent == 26)
                    res = 1;
                else
                    res = 0;
                return res!=0;
            }
            return false;
        }

        // функция фильтра общего списка событий
        public static bool DirectionDownFilter(DateTime dt, int numbVal, List<Int64> eventValue, List<Double> floatValuesArray, string textValue)
        {
           
            // An empty list fails. Codes 0, 7, 8, 11–18, 25, 26 and anything above 28 are
            // rejected. Codes 25 and 26 are exactly the ones DirectionPhaseErr keeps, so the two
            // filters never accept the same record.
            if (eventValue.Count > 0)
            {
                Int64 numberEvent = eventValue.ToArray()[0];

                switch (numberEvent)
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
                  
                }
            }
            return false;
        }

    }
}
