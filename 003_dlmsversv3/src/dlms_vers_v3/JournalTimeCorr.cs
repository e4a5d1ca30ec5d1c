using Zaltetra.Journal;
using Zaltetra;
using CosemConst;

namespace dlms_vers_v3
{
    //класс для опроса журнала событий 
    //используется для получения действия по записи результата опроса сырого журнала
    class JournalTimeCorr:JournalSpodes
    {
        /// <summary>
        /// This journal has no caption block or event limit: its text comes straight from the
        /// record.
        /// </summary>
        public JournalTimeCorr(int CaptionID, int SourceID, string obis, int valCnt)
        {
            this.Init(CaptionID, SourceID);
            list = new JournalEventList();
            list.ClearList();
            this.obis = obis;
            this.ValueCnt = valCnt;//колличество параметров
        }

        public unsafe override void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            //установка время события
            JournalEvent journalEvent = list.GetEvent(EventID);
            Tools.SetDateToBuffer(pEventDT, journalEvent.DT);

            // The stored text is shown as is; the time is read from Values[0].
            Tools.StrToWchar(journalEvent.TextValue, pValue[0].s);
         
            //Источник события - Время события
            Tools.StrToWchar(JournalSpodes.SecToDT(journalEvent.Values[0]), pValue[1].s);
         
        
        }

    }
}
