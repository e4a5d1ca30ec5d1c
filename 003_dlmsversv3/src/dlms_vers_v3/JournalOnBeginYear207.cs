/*
 * Turns rows of a profile into journal fields, one output slot per register in a fixed table. The
 * constructor clears the event list, stores the OBIS and counts, and flags that capture objects
 * are needed. LoadCaptureObjects then fills prfObjs with the profile's capture list, and this has
 * to happen before GetJournalEventDesc runs: with a null or empty list every lookup misses and
 * every value comes out as 0. For each event, GetJournalEventDesc walks the table, finds each
 * item's column with FindValueIdInJournalObises, scales the raw number and writes it to the slot
 * with the same index.
 */
using System.Collections.Generic;
using Zaltetra.Journal;
using Zaltetra;
using CosemConst;

namespace dlms_vers_v3
{
    //класс для опроса журнала событий 
    //используется для получения действия по записи результата опроса сырого журнала
    class JournalOnBeginYear207:JournalSpodes
    {
        /// <summary>
        /// The profile's capture list. Its order gives the column of each value, and each entry
        /// carries the decimal scaler applied to that column.
        /// </summary>
        private PrfCaptureObjects prfObjs;
        private byte scaler;
        public JournalOnBeginYear207(int CaptionID, int SourceID, string obis, int valCnt, int firstCaptEventId, int maxEvent)
        {
            this.Init(CaptionID, SourceID);
            list = new JournalEventList();
            list.ClearList();
            this.obis = obis;
            this.ValueCnt = valCnt;//колличество параметров
            this.MaxEvent = maxEvent;//максимальное колличество событий
            this.CaptEventId = firstCaptEventId;//первый идент. в Ресурсе
            // Marks this journal as needing its capture objects. GetJournalEventDesc finds nothing
            // without the list that LoadCaptureObjects puts into prfObjs.
            this.NeedLoadCaptureObj = true;
            this.prfObjs = new PrfCaptureObjects();
            this.scaler = 1;
        }

        // загрузка объектов захвата профиля со множителями регистров
        protected override void LoadCaptureObjects(SESSION Session)
        {
            // Fills prfObjs.captureList, the only list that GetJournalEventDesc searches. Events
            // described before this call get 0 for every value.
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
            // The table is rebuilt on every call. Its order fixes where each value goes: item i is
            // always written to pValue[i].
            ItemWithCosemObj[] items = CreateOnEndYear207Obises();
            // Stops at whichever is smaller, the 43 table items or Count. When Count is below 43,
            // the trailing items are not written, and that includes the work time.
            for (int i = 0; i < items.Length && i < Count; i++)
            {
                // Index of the capture entry whose OBIS and attribute match the item, or -1 when
                // the profile has no such entry.
                int col = FindValueIdInJournalObises(prfObjs.captureList, items[i]);
                // Example: a raw value of 12345, a register scaler of -2 and an item Scaler of
                // 1000 give 12345 × 10^-2 / 1000 = 0.12345. A col of -1 fails the range test and
                // yields 0.
                double value = col >= 1 && col <= ev.FloatValues.Length ? ev.FloatValues[col - 1] * System.Math.Pow(10, prfObjs.captureList[col].Scaler) / items[i].Scaler : 0;
                // Every item but the last is stored as a raw double in VBuffer. The last item,
                // whose divisor is 1, is taken as whole seconds, truncated to long and formatted
                // as text by SecToDT.
                if (i < items.Length - 1)
                    *(double*)pValue[i].VBuffer = value;
                else
                    Tools.StrToWchar(SecToDT((long)value), pValue[i].s);
            }
        }

        //инициализация объектов чтения журнала
        private ItemWithCosemObj[] CreateOnEndYear207Obises()
        {
            // Forty-three items in output order. Positive and negative active and reactive energy
            // each have SUMM, T1–T4 and L1–L3 entries. Then come two groups of SUMM and T1–T4, and
            // WORK_TIME comes last. GetJournalEventDesc treats the final entry specially, so
            // WORK_TIME must stay at the end.
            ItemWithCosemObj[] res = new ItemWithCosemObj[]
            {
        	    new ItemWithCosemObj(0,0,CeX07_Obises.CeX07.ENERGY_A_PLUS_SUMM,2,1000),
                new ItemWithCosemObj(1,1,CeX07_Obises.CeX07.ENERGY_A_PLUS_T1,2,1000),
                new ItemWithCosemObj(2,2,CeX07_Obises.CeX07.ENERGY_A_PLUS_T2,2,1000),
                new ItemWithCosemObj(3,3,CeX07_Obises.CeX07.ENERGY_A_PLUS_T3,2,1000),
                new ItemWithCosemObj(4,4,CeX07_Obises.CeX07.ENERGY_A_PLUS_T4,2,1000),
                new ItemWithCosemObj(1,1,CeX07_Obises.CeX07.ENERGY_A_PLUS_L1,2,1000),
                new ItemWithCosemObj(2,2,CeX07_Obises.CeX07.ENERGY_A_PLUS_L2,2,1000),
                new ItemWithCosemObj(3,3,CeX07_Obises.CeX07.ENERGY_A_PLUS_L3,2,1000),

                new ItemWithCosemObj(5,0,CeX07_Obises.CeX07.ENERGY_A_MINUS_SUMM,2,1000),
                new ItemWithCosemObj(6,1,CeX07_Obises.CeX07.ENERGY_A_MINUS_T1,2,1000),
                new ItemWithCosemObj(7,2,CeX07_Obises.CeX07.ENERGY_A_MINUS_T2,2,1000),
                new ItemWithCosemObj(8,3,CeX07_Obises.CeX07.ENERGY_A_MINUS_T3,2,1000),
                new ItemWithCosemObj(9,4,CeX07_Obises.CeX07.ENERGY_A_MINUS_T4,2,1000),
                new ItemWithCosemObj(1,1,CeX07_Obises.CeX07.ENERGY_A_MINUS_L1,2,1000),
                new ItemWithCosemObj(2,2,CeX07_Obises.CeX07.ENERGY_A_MINUS_L2,2,1000),
                new ItemWithCosemObj(3,3,CeX07_Obises.CeX07.ENERGY_A_MINUS_L3,2,1000),

                new ItemWithCosemObj(10,0,CeX07_Obises.CeX07.ENERGY_R_PLUS_SUMM,2,1000),
                new ItemWithCosemObj(11,1,CeX07_Obises.CeX07.ENERGY_R_PLUS_T1,2,1000),
                new ItemWithCosemObj(12,2,CeX07_Obises.CeX07.ENERGY_R_PLUS_T2,2,1000),
                new ItemWithCosemObj(13,3,CeX07_Obises.CeX07.ENERGY_R_PLUS_T3,2,1000),
                new ItemWithCosemObj(14,4,CeX07_Obises.CeX07.ENERGY_R_PLUS_T4,2,1000),
                new ItemWithCosemObj(1,1,CeX07_Obises.CeX07.ENERGY_R_PLUS_L1,2,1000),
                new ItemWithCosemObj(2,2,CeX07_Obises.CeX07.ENERGY_R_PLUS_L2,2,1000),
                new ItemWithCosemObj(3,3,CeX07_Obises.CeX07.ENERGY_R_PLUS_L3,2,1000),

                new ItemWithCosemObj(15,0,CeX07_Obises.CeX07.ENERGY_R_MINUS_SUMM,2,1000),
                new ItemWithCosemObj(16,1,CeX07_Obises.CeX07.ENERGY_R_MINUS_T1,2,1000),
                new ItemWithCosemObj(17,2,CeX07_Obises.CeX07.ENERGY_R_MINUS_T2,2,1000),
                new ItemWithCosemObj(18,3,CeX07_Obises.CeX07.ENERGY_R_MINUS_T3,2,1000),
                new ItemWithCosemObj(19,4,CeX07_Obises.CeX07.ENERGY_R_MINUS_T4,2,1000),
                new ItemWithCosemObj(1,1,CeX07_Obises.CeX07.ENERGY_R_MINUS_L1,2,1000),
                new ItemWithCosemObj(2,2,CeX07_Obises.CeX07.ENERGY_R_MINUS_L2,2,1000),
                new ItemWithCosemObj(3,3,CeX07_Obises.CeX07.ENERGY_R_MINUS_L3,2,1000),

                new ItemWithCosemObj(20,0,CeX07_Obises.CeX07.ENERGY_LEP_SUMM,2,1000),
                new ItemWithCosemObj(21,0,CeX07_Obises.CeX07.ENERGY_LEP_T1,2,1000),
                new ItemWithCosemObj(22,1,CeX07_Obises.CeX07.ENERGY_LEP_T2,2,1000),
                new ItemWithCosemObj(23,2,CeX07_Obises.CeX07.ENERGY_LEP_T3,2,1000),
                new ItemWithCosemObj(24,3,CeX07_Obises.CeX07.ENERGY_LEP_T4,2,1000),


                new ItemWithCosemObj(25,4,CeX07_Obises.CeX07.ENERGY_TRANS_SUMM,2,1000),
                new ItemWithCosemObj(26,5,CeX07_Obises.CeX07.ENERGY_TRANS_T1,2,1000),
                new ItemWithCosemObj(27,4,CeX07_Obises.CeX07.ENERGY_TRANS_T2,2,1000),
                new ItemWithCosemObj(28,5,CeX07_Obises.CeX07.ENERGY_TRANS_T3,2,1000),
                new ItemWithCosemObj(29,4,CeX07_Obises.CeX07.ENERGY_TRANS_T4,2,1000),
                new ItemWithCosemObj(30,5,CeX07_Obises.CeX07.WORK_TIME,2,1)
            };

            return res;
        }

        //Метод, который формирует порядок, структуру и показатели в журнале
        private int FindValueIdInJournalObises(List<CaptureObject> captureList, ItemWithCosemObj itemobis)
        {
            // A null item or a null list returns -1, which the caller turns into a value of 0.
            if (itemobis == null)
                return -1;

            if (captureList == null)
                return -1;

            // Linear scan that returns the first entry whose OBIS is equal and whose AttrIndex
            // matches the item's. If two entries match, the earlier one wins.
            for (int i = 0; i < captureList.Count; i++)
            {
                CaptureObject captObj = captureList[i];
                if ((captObj.CosemObject.Obis.IsEqual(itemobis.CosemObj.Obis)) &&
                     (captObj.AttrIndex == itemobis.AttrIndex))
                {
                    return i;
                }
            }
            // No entry matched, so -1 is returned and the caller writes 0 for this item.
            return -1;
        }
    }
}
