/*
 * Decodes one input/output event. Three bits of the first value become yes/no pairs in slots 3, 4
 * and 5, and the second value goes through SecToDT into slot 6. The constructor sets the same read
 * parameters as the other event journals and starts with an empty list.
 */
using System;
using Zaltetra.Journal;
using Zaltetra;

namespace dlms_vers_v3
{
    class JournalInOutEvents : JournalSpodes
    {
        public JournalInOutEvents(int CaptionID, int SourceID, string obis, int valCnt, int maxEvents, int captID)
        {
            Init(CaptionID, SourceID);
            list = new JournalEventList();
            list.ClearList();
            this.obis = obis;
            ValueCnt = valCnt;
            MaxEvent = maxEvents;
            CaptEventId = captID;
        }

        public unsafe override void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            JournalEvent res = list.GetEvent(EventID);
            Tools.SetDateToBuffer(pEventDT, res.DT);
            
            Int32 val0 = (Int32)res.Values[0];
            // Each slot gets two bytes: the first is 1 when the bit is clear, the second is its
            // opposite. With val0 = 0x0300, slots 3 and 4 get 0,1 and slot 5 gets 1,0.
            byte* pTmp = (byte*)pValue[3].line;
            *pTmp = (byte)(((val0 & 0x0100) == 0) ? 1 : 0);
            *(pTmp + 1) = (byte)((((val0 & 0x0100) == 0) ? 1 : 0) == 0 ? 1 : 0);
            byte* pTmp2 = (byte*)pValue[4].line;
            *pTmp2 = (byte)(((val0 & 0x0200) == 0) ? 1 : 0);
            *(pTmp2 + 1) = (byte)((((val0 & 0x0200) == 0) ? 1 : 0) == 0 ? 1 : 0);
            byte* pTmp3 = (byte*)pValue[5].line;
            *pTmp3 = (byte)(((val0 & 0x0400) == 0) ? 1 : 0);
            *(pTmp3 + 1) = (byte)((((val0 & 0x0400) == 0) ? 1 : 0) == 0 ? 1 : 0);
          
            //событие DT
            Tools.StrToWchar(SecToDT(res.Values[1]), pValue[6].line);
        }
    }
}
