/*
 * A journal whose event numbers start at 0, unlike the base class. Only the caption lookup in the
 * description differs; everything else comes from JournalSpodes.
 */
using Zaltetra;
using Zaltetra.Journal;
using static dlms_vers.Prot;
using dlms_vers;

namespace dlms_vers_v3
{
    class JournalSpodesEventIndexFrom0 : JournalSpodes
    {
        /// <summary>
        /// The default constructor calls no Init, so the caption and source are left unset.
        /// </summary>
        public JournalSpodesEventIndexFrom0()
        {
            list = new JournalEventList();
            //чистка накопленного списка 
            list.ClearList();
            NeedLoadCaptureObj = false;
        }

        public JournalSpodesEventIndexFrom0( int CaptionID, int SourceID, string obis, int valCnt, int firstCaptEventId, int maxEvent) // Конструктор
        {
            Init(CaptionID, SourceID);
            list = new JournalEventList();
            //чистка накопленного списка 
            list.ClearList();
            this.obis = obis;
            this.ValueCnt = valCnt;
            this.MaxEvent = maxEvent;
            this.CaptEventId = firstCaptEventId;
            NeedLoadCaptureObj = false;
        }


        public unsafe override void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            // передача даты пинка
            JournalEvent ev = list.GetEvent(EventID);
            Zaltetra.Tools.SetDateToBuffer(pEventDT, ev.DT);

            int nEv = (int)ev.Values[0]; // Поэтому получаем напрямую через ev.Value[0]
            
            // Number 0 maps to caption CaptEventId itself, so with CaptEventId 500, event 3 uses
            // caption 503. A negative number or an empty caption shows the bare number.
            if (nEv >= 0)
            {
                string reason = Zaltetra.Tools.GetCaption(this.CaptEventId + nEv);
                if (string.IsNullOrEmpty(reason))
                    Zaltetra.Tools.StrToWchar(nEv.ToString(), pValue[0].s);
                else
                    Zaltetra.Tools.StrToWchar(reason, pValue[0].s);
            }
            else
            {
                    Zaltetra.Tools.StrToWchar(nEv.ToString(), pValue[0].s);
            }

            Zaltetra.Tools.StrToWchar(JournalSpodes.SecToDT(ev.Values[1]), pValue[1].s);
        }

    }
}
