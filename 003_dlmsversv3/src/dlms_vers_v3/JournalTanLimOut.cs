using Zaltetra.Journal;
using Zaltetra;
using CosemConst;

namespace dlms_vers_v3
{
    //класс для опроса журнала событий 
    //используется для получения действия по записи результата опроса сырого журнала
    class JournalTanLimOut : JournalSpodes
    {
        /// <summary>
        /// The caption offset and event limit are stored, but the description below does not use
        /// them.
        /// </summary>
        public JournalTanLimOut(int CaptionID, int SourceID, string obis, int valCnt, int firstCaptEventId, int maxEvent)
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
        /// Shows the first float value with four decimals instead of an event caption, so
        /// FloatValues must not be empty.
        /// </summary>
        public unsafe override void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            //установка время события
            JournalEvent journalEvent = list.GetEvent(EventID);
            Tools.SetDateToBuffer(pEventDT, journalEvent.DT);

            //получение обозначения события
            double eventStart = journalEvent.FloatValues[0];
            // "F4" follows the current culture, so the decimal separator depends on the system
            // settings.
            Tools.StrToWchar(eventStart.ToString("F4"), pValue[0].s);

            //Источник события - Время события
            Tools.StrToWchar(JournalSpodes.SecToDT(journalEvent.Values[1]), pValue[1].s);

        }
    }
}
