/*
 * Journal type for a profile whose register table runs to T8 in each energy group. The constructor
 * clears the event list and stores the OBIS, value count, event limit and first caption ID. It
 * also flags that capture objects are needed, creates an empty PrfCaptureObjects holder and sets
 * MaxReadByIndex to 1. CreateOnEndYear207Obises builds a fixed 55-item table of registers in
 * output order. FindValueIdInJournalObises finds an item's position in a given capture list by
 * matching OBIS and attribute index.
 */
using System.Collections.Generic;
using Zaltetra.Journal;
using Zaltetra;
using CosemConst;

namespace dlms_vers_v3
{
    //класс для опроса журнала событий 
    //используется для получения действия по записи результата опроса сырого журнала
    class JournalOnBeginYear208308:JournalSpodes
    {
        /// <summary>
        /// Holder for the profile's capture objects. The constructor only creates it and loads
        /// nothing into it.
        /// </summary>
        private PrfCaptureObjects prfObjs;
        private byte scaler;
        public JournalOnBeginYear208308(int CaptionID, int SourceID, string obis, int valCnt, int firstCaptEventId, int maxEvent)
        {
            this.Init(CaptionID, SourceID);
            list = new JournalEventList();
            list.ClearList();
            this.obis = obis;
            this.ValueCnt = valCnt;//колличество параметров
            this.MaxEvent = maxEvent;//максимальное колличество событий
            this.CaptEventId = firstCaptEventId;//первый идент. в Ресурсе
            // Marks this journal as one that needs its capture objects, the list that column
            // lookups search.
            this.NeedLoadCaptureObj = true;
            this.prfObjs = new PrfCaptureObjects();
            this.scaler = 1;
            // Sets MaxReadByIndex to 1, a field that none of the other constructors shown here
            // assign.
            this.MaxReadByIndex = 1;
        }

        //инициализация объектов чтения журнала
        private ItemWithCosemObj[] CreateOnEndYear207Obises()
        {
            // Fifty-five items in output order. Each of the six energy groups has a SUMM entry,
            // then T1–T4, then T5–T8. WORK_TIME comes last and is the only item whose final
            // argument is 1 rather than 1000. The first two numbers repeat between the T1–T4 and
            // T5–T8 entries (both A_PLUS_T1 and A_PLUS_T5 use 1,1), so they do not identify an
            // item on their own. Columns are matched by OBIS and attribute index instead. Any
            // reader that maps values by position depends on this exact order.
            ItemWithCosemObj[] res = new ItemWithCosemObj[]
            {
        	    new ItemWithCosemObj(0,0,CeX07_Obises.CeX07.ENERGY_A_PLUS_SUMM,2,1000),
                new ItemWithCosemObj(1,1,CeX07_Obises.CeX07.ENERGY_A_PLUS_T1,2,1000),
                new ItemWithCosemObj(2,2,CeX07_Obises.CeX07.ENERGY_A_PLUS_T2,2,1000),
                new ItemWithCosemObj(3,3,CeX07_Obises.CeX07.ENERGY_A_PLUS_T3,2,1000),
                new ItemWithCosemObj(4,4,CeX07_Obises.CeX07.ENERGY_A_PLUS_T4,2,1000),
                new ItemWithCosemObj(1,1,CeX07_Obises.CeX07.ENERGY_A_PLUS_T5,2,1000),
                new ItemWithCosemObj(2,2,CeX07_Obises.CeX07.ENERGY_A_PLUS_T6,2,1000),
                new ItemWithCosemObj(3,3,CeX07_Obises.CeX07.ENERGY_A_PLUS_T7,2,1000),
                new ItemWithCosemObj(4,4,CeX07_Obises.CeX07.ENERGY_A_PLUS_T8,2,1000),

                new ItemWithCosemObj(5,0,CeX07_Obises.CeX07.ENERGY_A_MINUS_SUMM,2,1000),
                new ItemWithCosemObj(6,1,CeX07_Obises.CeX07.ENERGY_A_MINUS_T1,2,1000),
                new ItemWithCosemObj(7,2,CeX07_Obises.CeX07.ENERGY_A_MINUS_T2,2,1000),
                new ItemWithCosemObj(8,3,CeX07_Obises.CeX07.ENERGY_A_MINUS_T3,2,1000),
                new ItemWithCosemObj(9,4,CeX07_Obises.CeX07.ENERGY_A_MINUS_T4,2,1000),
                new ItemWithCosemObj(6,1,CeX07_Obises.CeX07.ENERGY_A_MINUS_T5,2,1000),
                new ItemWithCosemObj(7,2,CeX07_Obises.CeX07.ENERGY_A_MINUS_T6,2,1000),
                new ItemWithCosemObj(8,3,CeX07_Obises.CeX07.ENERGY_A_MINUS_T7,2,1000),
                new ItemWithCosemObj(9,4,CeX07_Obises.CeX07.ENERGY_A_MINUS_T8,2,1000),

                new ItemWithCosemObj(10,0,CeX07_Obises.CeX07.ENERGY_R_PLUS_SUMM,2,1000),
                new ItemWithCosemObj(11,1,CeX07_Obises.CeX07.ENERGY_R_PLUS_T1,2,1000),
                new ItemWithCosemObj(12,2,CeX07_Obises.CeX07.ENERGY_R_PLUS_T2,2,1000),
                new ItemWithCosemObj(13,3,CeX07_Obises.CeX07.ENERGY_R_PLUS_T3,2,1000),
                new ItemWithCosemObj(14,4,CeX07_Obises.CeX07.ENERGY_R_PLUS_T4,2,1000),
                new ItemWithCosemObj(11,1,CeX07_Obises.CeX07.ENERGY_R_PLUS_T5,2,1000),
                new ItemWithCosemObj(12,2,CeX07_Obises.CeX07.ENERGY_R_PLUS_T6,2,1000),
                new ItemWithCosemObj(13,3,CeX07_Obises.CeX07.ENERGY_R_PLUS_T7,2,1000),
                new ItemWithCosemObj(14,4,CeX07_Obises.CeX07.ENERGY_R_PLUS_T8,2,1000),

                new ItemWithCosemObj(15,0,CeX07_Obises.CeX07.ENERGY_R_MINUS_SUMM,2,1000),
                new ItemWithCosemObj(16,1,CeX07_Obises.CeX07.ENERGY_R_MINUS_T1,2,1000),
                new ItemWithCosemObj(17,2,CeX07_Obises.CeX07.ENERGY_R_MINUS_T2,2,1000),
                new ItemWithCosemObj(18,3,CeX07_Obises.CeX07.ENERGY_R_MINUS_T3,2,1000),
                new ItemWithCosemObj(19,4,CeX07_Obises.CeX07.ENERGY_R_MINUS_T4,2,1000),
                new ItemWithCosemObj(16,1,CeX07_Obises.CeX07.ENERGY_R_MINUS_T5,2,1000),
                new ItemWithCosemObj(17,2,CeX07_Obises.CeX07.ENERGY_R_MINUS_T6,2,1000),
                new ItemWithCosemObj(18,3,CeX07_Obises.CeX07.ENERGY_R_MINUS_T7,2,1000),
                new ItemWithCosemObj(19,4,CeX07_Obises.CeX07.ENERGY_R_MINUS_T8,2,1000),

                new ItemWithCosemObj(20,0,CeX07_Obises.CeX07.ENERGY_LEP_SUMM,2,1000),
                new ItemWithCosemObj(21,0,CeX07_Obises.CeX07.ENERGY_LEP_T1,2,1000),
                new ItemWithCosemObj(22,1,CeX07_Obises.CeX07.ENERGY_LEP_T2,2,1000),
                new ItemWithCosemObj(23,2,CeX07_Obises.CeX07.ENERGY_LEP_T3,2,1000),
                new ItemWithCosemObj(24,3,CeX07_Obises.CeX07.ENERGY_LEP_T4,2,1000),

                new ItemWithCosemObj(21,0,CeX07_Obises.CeX07.ENERGY_LEP_T5,2,1000),
                new ItemWithCosemObj(22,1,CeX07_Obises.CeX07.ENERGY_LEP_T6,2,1000),
                new ItemWithCosemObj(23,2,CeX07_Obises.CeX07.ENERGY_LEP_T7,2,1000),
                new ItemWithCosemObj(24,3,CeX07_Obises.CeX07.ENERGY_LEP_T8,2,1000),

                new ItemWithCosemObj(25,4,CeX07_Obises.CeX07.ENERGY_TRANS_SUMM,2,1000),
                new ItemWithCosemObj(26,5,CeX07_Obises.CeX07.ENERGY_TRANS_T1,2,1000),
                new ItemWithCosemObj(27,4,CeX07_Obises.CeX07.ENERGY_TRANS_T2,2,1000),
                new ItemWithCosemObj(28,5,CeX07_Obises.CeX07.ENERGY_TRANS_T3,2,1000),
                new ItemWithCosemObj(29,4,CeX07_Obises.CeX07.ENERGY_TRANS_T4,2,1000),

                new ItemWithCosemObj(26,5,CeX07_Obises.CeX07.ENERGY_TRANS_T5,2,1000),
                new ItemWithCosemObj(27,4,CeX07_Obises.CeX07.ENERGY_TRANS_T6,2,1000),
                new ItemWithCosemObj(28,5,CeX07_Obises.CeX07.ENERGY_TRANS_T7,2,1000),
                new ItemWithCosemObj(29,4,CeX07_Obises.CeX07.ENERGY_TRANS_T8,2,1000),

                new ItemWithCosemObj(30,5,CeX07_Obises.CeX07.WORK_TIME,2,1)
            };

            return res;
        }

        //Метод, который формирует порядок, структуру и показатели в журнале
        private int FindValueIdInJournalObises(List<CaptureObject> captureList, ItemWithCosemObj itemobis)
        {
            // A null item cannot be matched and returns -1 at once.
            if (itemobis == null)
                return -1;

            // A null capture list also returns -1, the same result as an empty list or a register
            // the profile does not hold.
            if (captureList == null)
                return -1;

            // Linear scan over the capture list. Both the OBIS and the attribute index must match,
            // so the same OBIS captured under a different attribute is skipped. When several
            // entries match, the first index is returned.
            for (int i = 0; i < captureList.Count; i++)
            {
                CaptureObject captObj = captureList[i];
                if ((captObj.CosemObject.Obis.IsEqual(itemobis.CosemObj.Obis)) &&
                     (captObj.AttrIndex == itemobis.AttrIndex))
                {
                    return i;
                }
            }
            // -1 means no column in the profile holds this item's value.
            return -1;
        }
    }
}
