/*
 * Decodes one write-journal event into three text slots. The first value picks a caption by code
 * range and by SpdsVers and V0. The second value picks a caption counted from 4109, or a fixed
 * one. The third value goes through SecToDT.
 */
using System;
using Zaltetra.Journal;
using Zaltetra;
using Zaltetra.UStruct;

namespace dlms_vers_v3
{
    class JournalWrite : JournalSpodes
    {
        public JournalWrite(int CaptionID, int SourceID, string obis, int valCnt, int maxEvents)
        {
            Init(CaptionID, SourceID);
            list = new JournalEventList();
            list.ClearList();
            this.obis = obis;
            ValueCnt = valCnt;
            MaxEvent = maxEvents;
            ReadSpdsVers = true;
            ReadScop = true;
        }

        public unsafe override void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            JournalEvent res = list.GetEvent(EventID);
            Tools.SetDateToBuffer(pEventDT, res.DT);

            int val0 = (int)res.Values[0];
            int val1 = (int)res.Values[1];

            // 0x400 (1024) and 0 get fixed captions first, so 1024 never reaches the code-range
            // logic. Negative codes leave slot 1 unwritten.
            if (val0 == 0x400)
                Tools.StrToWchar(Tools.GetCaption(23960), pValue[1].line);
            else if ((val0 == 0))
                Tools.StrToWchar(Tools.GetCaption(23499), pValue[1].line);
            else if (val0 >= 1) //когда есть событие
            {
                if (SpdsVers == 2)
                {
                    // Under version 2 with V0 of at least 10, codes above 74 use caption val0 +
                    // 11099; code 80 gives 11179. An empty caption falls back to the code as a
                    // number.
                    if (V0 >= (byte)10 && val0 > 74)
                    {
                        string infoStr = Tools.GetCaption(val0 + 11099);
                        if (!String.IsNullOrEmpty(infoStr))
                            Tools.StrToWchar(infoStr, pValue[1].line);
                        else
                            Tools.StrToWchar(val0.ToString(), pValue[1].line);
                    }
                    else
                    {
                        // Codes 55 to 69 are counted from 23425, so 55 gives 23480; other codes
                        // are counted from 11099. Codes 148 and 149 are then overwritten with the
                        // 11100 offset, so 148 gives 11248.
                        if ((val0 > 54) && (val0 <= 54+15))
                            Tools.StrToWchar(Tools.GetCaption(val0 + 23425), pValue[1].line);
                        else
                            Tools.StrToWchar(Tools.GetCaption(val0 + 11099), pValue[1].line);
                        if (val0 == 148 || val0 == 149)
                            Tools.StrToWchar(Tools.GetCaption(val0 + 11100), pValue[1].line);
                    }
                }
                // Versions 3 and below 2 always use the 11099 offset. Any other version, such as
                // 4, leaves slot 1 unwritten for positive codes.
                if (SpdsVers == 3 || SpdsVers <=1)
                    Tools.StrToWchar(Tools.GetCaption(val0 + 11099), pValue[1].line);
            }
            // A positive second value is counted from 4109. A zero paired with code 69 under
            // version 2 shows caption 7971. Anything else shows "---".
            if (val1 > 0)
                Tools.StrToWchar(Tools.GetCaption(val1 + 4109), pValue[2].line);
            else if (val1 == 0 && val0 == 69 && SpdsVers == 2)
                Tools.StrToWchar(Tools.GetCaption(7971), pValue[2].line);
            else
                Tools.StrToWchar("---", pValue[2].line);
            Tools.StrToWchar(SecToDT(res.Values[2]), pValue[3].line);
        }
    }
}
