/*
 * Decodes one input/output event whose first value carries sixteen state bits. Each bit fills one
 * slot from 2 to 17 as a complementary byte pair, and the second value goes through SecToDT into
 * slot 18.
 */
using System;
using Zaltetra.Journal;
using Zaltetra;
using Zaltetra.UStruct;

namespace dlms_vers_v3
{
    class JournalInOutEvents2 : JournalSpodes
    {
        public JournalInOutEvents2(int CaptionID, int SourceID, string obis, int valCnt, int maxEvents, int captID)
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
            int j = 0;
            // Bit j lands in slot 2 + j, with a first byte of 1 when the bit is clear. For val0 =
            // 5, slots 2 and 4 get 0,1, slot 3 gets 1,0, and slots 5 to 17 get 1,0.
            do
            {
                byte* pTmp = pValue[2 + j].line;
                *pTmp = (byte)(~(val0 >> j) & 1);
                *(pTmp + 1) = (byte)(*pTmp == 1 ? 0 : 1);
                j++;
            }
            while (j < 16);
            //событие DT
            Tools.StrToWchar(SecToDT(res.Values[1]), pValue[18].line);
        }
    }
}
