/*
 * Turns one stored communication-journal event into display slots. The event date goes to the date
 * buffer. The first value selects a caption counted from CaptEventId, and the second selects a
 * caption counted from 4109. The third value is printed as a number, and the fourth is passed
 * through SecToDT. The constructor starts an empty event list and stores the OBIS code, value
 * count, event limit and first caption id.
 */
using Zaltetra.Journal;
using Zaltetra;
using Zaltetra.UStruct;

namespace dlms_vers_v3
{
    class JournalCommEvents : JournalSpodes
    {

        public JournalCommEvents(int CaptionID, int SourceID, string obis, int valCnt, int maxEvents, int captID)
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

            int val0 = (int)res.Values[0];
            int val1 = (int)res.Values[1];

            // A first value of zero or less leaves slot 1 unwritten. Value 1 shows caption
            // CaptEventId itself, and value 2 shows CaptEventId + 1.
            if (val0 > 0)
                Tools.StrToWchar(Tools.GetCaption(val0 + CaptEventId - 1), pValue[1].line);
            Tools.StrToWchar(Tools.GetCaption(val1 + 4109), pValue[2].line);
            //количество неуспешных попыток
            long valL1 = (long)res.Values[2];
            Tools.StrToWchar(valL1.ToString(), pValue[3].line);
            Tools.StrToWchar(SecToDT(res.Values[3]), pValue[4].line);
        }
    }
}
