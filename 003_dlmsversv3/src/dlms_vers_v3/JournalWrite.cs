/*
 * Turns events into three text fields. The first is an event caption, chosen by the event code and
 * by SpdsVers and V0. The second is a source caption, and the third is a time built from the third
 * value. The constructor sets ReadSpdsVers and ReadScop, and GetJournalEventDesc picks its caption
 * offsets according to SpdsVers.
 */
using Zaltetra.Journal;
using CosemConst;
using Zaltetra;

namespace dlms_vers_v3
{
    //класс для опроса журнала событий 
    //используется для получения действия по записи результата опроса сырого журнала
    class JournalWrite : JournalSpodes
    {

        public JournalWrite(int CaptionID, int SourceID, string obis, int valCnt, int maxEvents)
        {
            this.Init(CaptionID, SourceID);
            list = new JournalEventList();
            list.ClearList();
            this.obis = obis;
            this.ValueCnt = valCnt;//колличество параметров
            this.MaxEvent = maxEvents;//максимальное колличество событий
            // Unlike the other journal types here, this one sets ReadSpdsVers and ReadScop.
            this.ReadSpdsVers = true;
            this.ReadScop = true;


        }
        public unsafe override void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            //установка время события
            JournalEvent journalEvent = list.GetEvent(EventID);
            Tools.SetDateToBuffer(pEventDT, journalEvent.DT);

            //получение обозначения события
            int numberEvent = (int)journalEvent.Values[0];
            // Codes 1024 and 0 get fixed captions, whatever SpdsVers is.
            if (numberEvent == 1024)
            {
                Tools.StrToWchar(Tools.GetCaption(23960), pValue[0].s);
            }
            else if (numberEvent == 0)
            {
                Tools.StrToWchar(Tools.GetCaption(23499), pValue[0].s);
            }
            else if (numberEvent >= 1)
            {
                // When SpdsVers is 2 and V0 is at least 10, codes above 74 use caption code +
                // 11099 and fall back to the number if that caption is empty. Otherwise codes
                // 55–69 use code + 23425 (60 gives 23485), and the rest use code + 11099.
                if (SpdsVers == 2)
                {
                    if ((V0 >= 10) && (numberEvent > 74))
                    {
                        string ss = Tools.GetCaption(numberEvent + 11099);
                        if (!string.IsNullOrEmpty(ss))
                        {
                            Tools.StrToWchar(ss, pValue[0].s);
                        }
                        else
                        {
                            Tools.StrToWchar(numberEvent.ToString(), pValue[0].s);
                        }
                    }
                    else
                    {
                        if ((numberEvent >= 55)
                            && (numberEvent <= 69))
                        {
                            Tools.StrToWchar(Tools.GetCaption(numberEvent + 23425), pValue[0].s);
                        }
                        else
                        {
                            Tools.StrToWchar(Tools.GetCaption(numberEvent + 11099), pValue[0].s);
                        }
                        // Overwrites the caption just written. With V0 below 10, code 148 first
                        // gets 11247 and then 11248.
                        if ((numberEvent == 148) || (numberEvent == 149))
                        {
                            Tools.StrToWchar(Tools.GetCaption(numberEvent + 11100), pValue[0].s);
                        }
                    }
                }
                // SpdsVers 3, or 1 and below, always uses code + 11099. Any other version, like a
                // negative code, leaves the first field unwritten.
                if ((SpdsVers == 3) || (SpdsVers <= 1))
                {
                    Tools.StrToWchar(Tools.GetCaption(numberEvent + 11099), pValue[0].s);
                }
            }

            //Источник события - Время события
            int sourceEvent = (int)journalEvent.Values[1];
            // A positive source maps to caption source + 4109. Source 0 gets caption 7971 only for
            // code 69 under SpdsVers 2, and anything else prints "---".
            if (sourceEvent > 0)
                Tools.StrToWchar(Tools.GetCaption(sourceEvent + 4109), pValue[1].s);
            else if ((sourceEvent == 0) && (numberEvent == 69) && (SpdsVers == 2))
                Tools.StrToWchar(Tools.GetCaption(7971), pValue[1].s);
            else
                Tools.StrToWchar("---", pValue[1].s);

            Tools.StrToWchar(JournalSpodes.SecToDT(journalEvent.Values[2]), pValue[2].s);
        }

    }
}
