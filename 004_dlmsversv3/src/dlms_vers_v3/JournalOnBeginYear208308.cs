/*
 * Shows a yearly profile record as a fixed list of 67 energy and work-time values.
 * LoadCaptureObjects fills prfObjs with the profile's capture objects and their register scalers.
 * For each event, GetJournalEventDesc walks the item table from CreateOnEndYear207Obises and finds
 * each item's column through FindValueIdInJournalObises by OBIS and attribute index. It then
 * scales the stored number into the slot with the same index as the item. The capture list must be
 * loaded before events are described; with a null or empty list every lookup fails and every value
 * shows as 0.
 */
using System.Collections.Generic;
using Zaltetra.Journal;
using Zaltetra;
using CosemConst;
using CeX07_Obises;

namespace dlms_vers_v3
{
    class JournalOnBeginYear208308 : JournalSpodes
    {
        /// <summary>
        /// Holds the capture list loaded per session. GetJournalEventDesc reads both the column
        /// positions and each column's decimal scaler from it.
        /// </summary>
        PrfCaptureObjects prfObjs;
        byte scaler;  //масштабный коэффициент для профильной

        public JournalOnBeginYear208308(int CaptionID, int SourceID, string obis, int valCnt, int firstCaptEventId, int maxEvent)
        {
            Init(CaptionID, SourceID);
            list = new JournalEventList();
            list.ClearList();
            this.obis = obis;
            ValueCnt = valCnt;
            MaxEvent = maxEvent;
            CaptEventId = firstCaptEventId;
            // Requests the capture-object load, which is what fills prfObjs.captureList with the
            // scalers used when decoding.
            NeedLoadCaptureObj = true;
            prfObjs = new PrfCaptureObjects();
            scaler = 1;
            MaxReadByIndex = 1;
        }

        // загрузка объектов захвата профиля со множителями регистров
        protected override void LoadCaptureObjects(SESSION Session)
        {
            prfObjs.LoadCaptureList(Session, ProfileObject(), true);
        }

        /// <summary>
        /// Each item's value from the profile column that holds its object: the raw number scaled
        /// by its register's scaler and divided by the item's divisor, 0 when the profile lacks
        /// the object; the last item, the work time, is shown as hours, minutes and seconds.
        /// </summary>
        public unsafe override void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
        {
            JournalEvent ev = list.GetEvent(EventID);
            Tools.SetDateToBuffer(pEventDT, ev.DT);
            // The table is rebuilt on every call, and its array order alone fixes which output
            // slot each value goes to.
            ItemWithCosemObj[] items = CreateOnEndYear207Obises();
            // Stops at whichever is smaller, 67 items or Count slots. With fewer slots the
            // trailing items, including the work time, are not written.
            for (int i = 0; i < items.Length && i < Count; i++)
            {
                int col = FindValueIdInJournalObises(prfObjs.captureList, items[i]);
                // A column of 0 or past the stored values yields 0, and so does -1 for "not
                // found". The value comes from FloatValues[col - 1], while the scaler comes from
                // captureList[col]. With a raw 12345, a register scaler of -1 and a divisor of
                // 1000, the result is 12345 × 0.1 / 1000 = 1.2345.
                double value = col >= 1 && col <= ev.FloatValues.Length ? ev.FloatValues[col - 1] * System.Math.Pow(10, prfObjs.captureList[col].Scaler) / items[i].Scaler : 0;
                // Every item but the last is written as a binary double into VBuffer. The last one
                // is truncated to a whole number and written as text through SecToDT.
                if (i < items.Length - 1)
                    *(double*)pValue[i].VBuffer = value;
                else
                    Tools.StrToWchar(SecToDT((long)value), pValue[i].s);
            }
        }

        //формирует список порядковых номеров профильной и соответствующих им параметров
        private ItemWithCosemObj[] CreateOnEndYear207Obises()
        {
            // Matching against the capture list uses only each entry's CosemObj OBIS and
            // AttrIndex, so entries may repeat the first two numbers without clashing. The
            // position in this array is the output slot.
            ItemWithCosemObj[] res = new ItemWithCosemObj[67];

            res[0] = new ItemWithCosemObj(0, 0, CeX07.ENERGY_A_PLUS_SUMM, 2, 1000);
            res[1] = new ItemWithCosemObj(1, 1, CeX07.ENERGY_A_PLUS_T1, 2, 1000);
            res[2] = new ItemWithCosemObj(2, 2, CeX07.ENERGY_A_PLUS_T2, 2, 1000);
            res[3] = new ItemWithCosemObj(3, 3, CeX07.ENERGY_A_PLUS_T3, 2, 1000);
            res[4] = new ItemWithCosemObj(4, 4, CeX07.ENERGY_A_PLUS_T4, 2, 1000);
            res[5] = new ItemWithCosemObj(1, 1, CeX07.ENERGY_A_PLUS_T5, 2, 1000);
            res[6] = new ItemWithCosemObj(2, 2, CeX07.ENERGY_A_PLUS_T6, 2, 1000);
            res[7] = new ItemWithCosemObj(3, 3, CeX07.ENERGY_A_PLUS_T7, 2, 1000);
            res[8] = new ItemWithCosemObj(4, 4, CeX07.ENERGY_A_PLUS_T8, 2, 1000);
            res[9] = new ItemWithCosemObj(1, 1, CeX07.ENERGY_A_PLUS_L1, 2, 1000);
            res[10] = new ItemWithCosemObj(2, 2, CeX07.ENERGY_A_PLUS_L2, 2, 1000);
            res[11] = new ItemWithCosemObj(3, 3, CeX07.ENERGY_A_PLUS_L3, 2, 1000);

            res[12] = new ItemWithCosemObj(5, 0, CeX07.ENERGY_A_MINUS_SUMM, 2, 1000);
            res[13] = new ItemWithCosemObj(6, 1, CeX07.ENERGY_A_MINUS_T1, 2, 1000);
            res[14] = new ItemWithCosemObj(7, 2, CeX07.ENERGY_A_MINUS_T2, 2, 1000);
            res[15] = new ItemWithCosemObj(8, 3, CeX07.ENERGY_A_MINUS_T3, 2, 1000);
            res[16] = new ItemWithCosemObj(9, 4, CeX07.ENERGY_A_MINUS_T4, 2, 1000);
            res[17] = new ItemWithCosemObj(6, 1, CeX07.ENERGY_A_MINUS_T5, 2, 1000);
            res[18] = new ItemWithCosemObj(7, 2, CeX07.ENERGY_A_MINUS_T6, 2, 1000);
            res[19] = new ItemWithCosemObj(8, 3, CeX07.ENERGY_A_MINUS_T7, 2, 1000);
            res[20] = new ItemWithCosemObj(9, 4, CeX07.ENERGY_A_MINUS_T8, 2, 1000);
            res[21] = new ItemWithCosemObj(1, 1, CeX07.ENERGY_A_MINUS_L1, 2, 1000);
            res[22] = new ItemWithCosemObj(2, 2, CeX07.ENERGY_A_MINUS_L2, 2, 1000);
            res[23] = new ItemWithCosemObj(3, 3, CeX07.ENERGY_A_MINUS_L3, 2, 1000);

            res[24] = new ItemWithCosemObj(10, 0, CeX07.ENERGY_R_PLUS_SUMM, 2, 1000);
            res[25] = new ItemWithCosemObj(11, 1, CeX07.ENERGY_R_PLUS_T1, 2, 1000);
            res[26] = new ItemWithCosemObj(12, 2, CeX07.ENERGY_R_PLUS_T2, 2, 1000);
            res[27] = new ItemWithCosemObj(13, 3, CeX07.ENERGY_R_PLUS_T3, 2, 1000);
            res[28] = new ItemWithCosemObj(14, 4, CeX07.ENERGY_R_PLUS_T4, 2, 1000);
            res[29] = new ItemWithCosemObj(11, 1, CeX07.ENERGY_R_PLUS_T5, 2, 1000);
            res[30] = new ItemWithCosemObj(12, 2, CeX07.ENERGY_R_PLUS_T6, 2, 1000);
            res[31] = new ItemWithCosemObj(13, 3, CeX07.ENERGY_R_PLUS_T7, 2, 1000);
            res[32] = new ItemWithCosemObj(14, 4, CeX07.ENERGY_R_PLUS_T8, 2, 1000);
            res[33] = new ItemWithCosemObj(1, 1, CeX07.ENERGY_R_PLUS_L1, 2, 1000);
            res[34] = new ItemWithCosemObj(2, 2, CeX07.ENERGY_R_PLUS_L2, 2, 1000);
            res[35] = new ItemWithCosemObj(3, 3, CeX07.ENERGY_R_PLUS_L3, 2, 1000);

            res[36] = new ItemWithCosemObj(15, 0, CeX07.ENERGY_R_MINUS_SUMM, 2, 1000);
            res[37] = new ItemWithCosemObj(16, 1, CeX07.ENERGY_R_MINUS_T1, 2, 1000);
            res[38] = new ItemWithCosemObj(17, 2, CeX07.ENERGY_R_MINUS_T2, 2, 1000);
            res[39] = new ItemWithCosemObj(18, 3, CeX07.ENERGY_R_MINUS_T3, 2, 1000);
            res[40] = new ItemWithCosemObj(19, 4, CeX07.ENERGY_R_MINUS_T4, 2, 1000);
            res[41] = new ItemWithCosemObj(16, 1, CeX07.ENERGY_R_MINUS_T5, 2, 1000);
            res[42] = new ItemWithCosemObj(17, 2, CeX07.ENERGY_R_MINUS_T6, 2, 1000);
            res[43] = new ItemWithCosemObj(18, 3, CeX07.ENERGY_R_MINUS_T7, 2, 1000);
            res[44] = new ItemWithCosemObj(19, 4, CeX07.ENERGY_R_MINUS_T8, 2, 1000);
            res[45] = new ItemWithCosemObj(1, 1, CeX07.ENERGY_R_MINUS_L1, 2, 1000);
            res[46] = new ItemWithCosemObj(2, 2, CeX07.ENERGY_R_MINUS_L2, 2, 1000);
            res[47] = new ItemWithCosemObj(3, 3, CeX07.ENERGY_R_MINUS_L3, 2, 1000);

            res[48] = new ItemWithCosemObj(20, 0, CeX07.ENERGY_LEP_SUMM, 2, 1000);
            res[49] = new ItemWithCosemObj(21, 0, CeX07.ENERGY_LEP_T1, 2, 1000);
            res[50] = new ItemWithCosemObj(22, 1, CeX07.ENERGY_LEP_T2, 2, 1000);
            res[51] = new ItemWithCosemObj(23, 2, CeX07.ENERGY_LEP_T3, 2, 1000);
            res[52] = new ItemWithCosemObj(24, 3, CeX07.ENERGY_LEP_T4, 2, 1000);
            res[53] = new ItemWithCosemObj(21, 0, CeX07.ENERGY_LEP_T5, 2, 1000);
            res[54] = new ItemWithCosemObj(22, 1, CeX07.ENERGY_LEP_T6, 2, 1000);
            res[55] = new ItemWithCosemObj(23, 2, CeX07.ENERGY_LEP_T7, 2, 1000);
            res[56] = new ItemWithCosemObj(24, 3, CeX07.ENERGY_LEP_T8, 2, 1000);

            res[57] = new ItemWithCosemObj(25, 4, CeX07.ENERGY_TRANS_SUMM, 2, 1000);
            res[58] = new ItemWithCosemObj(26, 5, CeX07.ENERGY_TRANS_T1, 2, 1000);
            res[59] = new ItemWithCosemObj(27, 4, CeX07.ENERGY_TRANS_T2, 2, 1000);
            res[60] = new ItemWithCosemObj(28, 5, CeX07.ENERGY_TRANS_T3, 2, 1000);
            res[61] = new ItemWithCosemObj(29, 4, CeX07.ENERGY_TRANS_T4, 2, 1000);
            res[62] = new ItemWithCosemObj(26, 5, CeX07.ENERGY_TRANS_T5, 2, 1000);
            res[63] = new ItemWithCosemObj(27, 4, CeX07.ENERGY_TRANS_T6, 2, 1000);
            res[64] = new ItemWithCosemObj(28, 5, CeX07.ENERGY_TRANS_T7, 2, 1000);
            res[65] = new ItemWithCosemObj(29, 4, CeX07.ENERGY_TRANS_T8, 2, 1000);
            // This entry must stay last, because GetJournalEventDesc formats the final item as a
            // duration instead of a number.
            res[66] = new ItemWithCosemObj(30, 5, CeX07.WORK_TIME, 2, 1);

            return res;
        }

        /// <summary>
        /// Returns the index of the first capture object whose OBIS and attribute index both equal
        /// the item's. It returns -1 for a null item, a null list or no match. When an object
        /// appears twice, the earlier column wins.
        /// </summary>
        private int FindValueIdInJournalObises(List<CaptureObject> captureList, ItemWithCosemObj itemobis)
        {
            if (itemobis == null)
            {
                return -1;
            }
            if (captureList == null)
            {
                return -1;
            }

            for (int i = 0; i < captureList.Count; i++)
            {
                CaptureObject captObj = captureList[i];
                // Both must match, so the same object captured with another attribute is not taken
                // as this item's column.
                if (captObj.CosemObject.Obis.IsEqual(itemobis.CosemObj.Obis)
                    && captObj.AttrIndex == itemobis.AttrIndex)
                {
                    return i;
                }
            }

            return -1;
        }

    }
}
