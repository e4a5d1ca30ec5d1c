/*
 * Base class for the meter journals. It keeps read events in list and shows each one as an event
 * name and a duration. GetJournalEvents reads by index for device IDs 4 and 5 or over a LoRa link,
 * and by date range otherwise.
 */
using Zaltetra;
using Zaltetra.Journal;
using static dlms_vers.Prot;
using dlms_vers;

namespace dlms_vers_v3
{
    partial class JournalSpodes : JSource
    {
        #region Поля
        protected string obis;
        protected uint lastIndex = 0;
        protected JournalEventList list;
        protected int ValueCnt;
        protected int MaxEvent;
        protected int CaptEventId;
        protected bool NeedLoadCaptureObj = false;
        protected bool ReadSpdsVers = false;
        protected int SpdsVers = -1;
        protected bool ReadScop = false;

        protected int V0 = -1;
        protected int V1 = -1;
        protected int MaxReadByIndex;
        #endregion

        public static string SecToDT(long sec)
        {
            // convert hours
            long hour = sec / 3600;
            // Hours are not wrapped at 24, and minutes and seconds take two digits: 3725 gives
            // "1:02:05" and 90000 gives "25:00:00".
            string value = string.Format("{0}:{1:D2}:{2:D2}", hour, (sec - hour * 3600) / 60, sec - sec / 60 * 60);
            return value;
        }

        public unsafe override void GetJournalEvents(SESSION Session, DATETIME StartDT, DATETIME EndDT, uint* pCount, void* pProcessCallBack)
        {
            if (Module1.CurrentDeviceID != 4 && Module1.CurrentDeviceID != 5 && !dlms_vers.Prot.dll.IsLora())
                GetJournalEventsByRange(Session, StartDT, EndDT, pCount, pProcessCallBack);
            
            else GetJournalEventsByIndex(Session, StartDT, EndDT, pCount, pProcessCallBack);
        }

        // чтение журнала 
        public unsafe override void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            // передача даты пинка
            JournalEvent ev = list.GetEvent(EventID);
            Zaltetra.Tools.SetDateToBuffer(pEventDT, ev.DT);
         
            int nEv = (int)ev.Values[0];

            // Event numbers here start at 1, so number 1 maps to caption CaptEventId. Zero or
            // below, or a number with an empty caption, is shown as the bare number.
            if (nEv >= 1)
            {
                string reason = Zaltetra.Tools.GetCaption(nEv + this.CaptEventId - 1);
                if (string.IsNullOrEmpty(reason))
                    Zaltetra.Tools.StrToWchar(nEv.ToString(), pValue[0].s);
                else
                    Zaltetra.Tools.StrToWchar(reason, pValue[0].s);
            }
            else
            {
                Zaltetra.Tools.StrToWchar(nEv.ToString(), pValue[0].s);
            }                       

            // Column 1 shows Values[1], a count of seconds, as hours:minutes:seconds.
            Zaltetra.Tools.StrToWchar(SecToDT(ev.Values[1]), pValue[1].s);
        }

        // чтение кода
        public unsafe override void GetJournalEventCode(int EventID, DATETIME* pEventDT, long* pCode)
        {
            JournalEvent ev = list.GetEvent(EventID);
            // The low byte carries the event number, so SourceID 2 with event 5 gives 517. Numbers
            // above 255 overflow into the source bits.
            Zaltetra.Tools.SetDateToBuffer(pEventDT, ev.DT);
            //код - считывается не с прибора, а прога сама это номер источника и номер меропр/причины
            *pCode = ev.Values[0] + (SourceID << 8);
        }
    }
}
