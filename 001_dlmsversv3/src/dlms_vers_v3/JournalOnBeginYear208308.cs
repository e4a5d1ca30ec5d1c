/*
 * Keeps the settings for a capture-object journal together with a 55-item table that covers eight
 * tariffs and six energy groups. The constructor sets NeedLoadCaptureObj to true and
 * MaxReadByIndex to 1, creates a PrfCaptureObjects instance and starts the scaler at 1.
 * CreateOnEndYear207Obises returns the table. FindValueIdInJournalObises maps one table item to
 * its position in a capture list by OBIS code and attribute index, returning -1 when nothing
 * matches.
 */
using System;
using Zaltetra.Journal;

namespace dlms_vers_v3
{
	internal class JournalOnBeginYear208308 : JournalSpodes
	{
		private PrfCaptureObjects prfObjs;
		private byte scaler;

		public JournalOnBeginYear208308(Int32 CaptionID, Int32 SourceID, String obis, Int32 valCnt, Int32 firstCaptEventId, Int32 maxEvent)
		{
			Init(CaptionID, SourceID);
			list = new JournalEventList();
			list.ClearList();
			this.obis = obis;
			this.ValueCnt = valCnt;
			this.MaxEvent = maxEvent;
			this.CaptEventId = firstCaptEventId;
			this.NeedLoadCaptureObj = true;

			this.prfObjs = new PrfCaptureObjects();
			this.scaler = 1;
			// Of the journal constructors shown, only this one assigns MaxReadByIndex.
			this.MaxReadByIndex = 1;
		}

		private CosemConst.ItemWithCosemObj[] CreateOnEndYear207Obises()
		{
			// Six groups of nine entries (sum, then T1 to T8) fill indices 0 to 53 in the order
			// A+, A-, R+, R-, LEP and TRANS, and index 54 is WORK_TIME; every energy entry passes
			// 2 and 1000 after the OBIS, while WORK_TIME passes 2 and 1.
			CosemConst.ItemWithCosemObj[] itemobjs = new CosemConst.ItemWithCosemObj[55];
			itemobjs[0] = new CosemConst.ItemWithCosemObj(0, 0, CeX07_Obises.CeX07.ENERGY_A_PLUS_SUMM, 2, (int)1000);
            itemobjs[1] = new CosemConst.ItemWithCosemObj(1, 1, CeX07_Obises.CeX07.ENERGY_A_PLUS_T1, 2, (int)1000);
			itemobjs[2] = new CosemConst.ItemWithCosemObj(2, 2, CeX07_Obises.CeX07.ENERGY_A_PLUS_T2, 2, (int)1000);
			itemobjs[3] = new CosemConst.ItemWithCosemObj(3, 3, CeX07_Obises.CeX07.ENERGY_A_PLUS_T3, 2, (int)1000);
			itemobjs[4] = new CosemConst.ItemWithCosemObj(4, 4, CeX07_Obises.CeX07.ENERGY_A_PLUS_T4, 2, (int)1000);
			// The T5 to T8 entries repeat the first two arguments of T1 to T4, so A+ T5 and A+ T1
			// both carry 1, 1; the same holds in the A-, R+ and R- groups, where only the OBIS
			// tells them apart.
			itemobjs[5] = new CosemConst.ItemWithCosemObj(1, 1, CeX07_Obises.CeX07.ENERGY_A_PLUS_T5, 2, (int)1000);
			itemobjs[6] = new CosemConst.ItemWithCosemObj(2, 2, CeX07_Obises.CeX07.ENERGY_A_PLUS_T6, 2, (int)1000);
			itemobjs[7] = new CosemConst.ItemWithCosemObj(3, 3, CeX07_Obises.CeX07.ENERGY_A_PLUS_T7, 2, (int)1000);
			itemobjs[8] = new CosemConst.ItemWithCosemObj(4, 4, CeX07_Obises.CeX07.ENERGY_A_PLUS_T8, 2, (int)1000);

			// The A- group uses first arguments 5 to 9 with second arguments 0 to 4, and its T5 to
			// T8 entries reuse 6 to 9 with 1 to 4.
			itemobjs[9] = new CosemConst.ItemWithCosemObj(5, 0, CeX07_Obises.CeX07.ENERGY_A_MINUS_SUMM, 2, (int)1000);
			itemobjs[10] = new CosemConst.ItemWithCosemObj(6, 1, CeX07_Obises.CeX07.ENERGY_A_MINUS_T1, 2, (int)1000);
			itemobjs[11] = new CosemConst.ItemWithCosemObj(7, 2, CeX07_Obises.CeX07.ENERGY_A_MINUS_T2, 2, (int)1000);
			itemobjs[12] = new CosemConst.ItemWithCosemObj(8, 3, CeX07_Obises.CeX07.ENERGY_A_MINUS_T3, 2, (int)1000);
			itemobjs[13] = new CosemConst.ItemWithCosemObj(9, 4, CeX07_Obises.CeX07.ENERGY_A_MINUS_T4, 2, (int)1000);
			itemobjs[14] = new CosemConst.ItemWithCosemObj(6, 1, CeX07_Obises.CeX07.ENERGY_A_MINUS_T5, 2, (int)1000);
			itemobjs[15] = new CosemConst.ItemWithCosemObj(7, 2, CeX07_Obises.CeX07.ENERGY_A_MINUS_T6, 2, (int)1000);
			itemobjs[16] = new CosemConst.ItemWithCosemObj(8, 3, CeX07_Obises.CeX07.ENERGY_A_MINUS_T7, 2, (int)1000);
			itemobjs[17] = new CosemConst.ItemWithCosemObj(9, 4, CeX07_Obises.CeX07.ENERGY_A_MINUS_T8, 2, (int)1000);
			
			// R+ uses first arguments 10 to 14 with second arguments 0 to 4, repeated as 11 to 14
			// with 1 to 4 for T5 to T8.
			itemobjs[18] = new CosemConst.ItemWithCosemObj(10, 0, CeX07_Obises.CeX07.ENERGY_R_PLUS_SUMM, 2, (int)1000);
			itemobjs[19] = new CosemConst.ItemWithCosemObj(11, 1, CeX07_Obises.CeX07.ENERGY_R_PLUS_T1, 2, (int)1000);
			itemobjs[20] = new CosemConst.ItemWithCosemObj(12, 2, CeX07_Obises.CeX07.ENERGY_R_PLUS_T2, 2, (int)1000);
			itemobjs[21] = new CosemConst.ItemWithCosemObj(13, 3, CeX07_Obises.CeX07.ENERGY_R_PLUS_T3, 2, (int)1000);
			itemobjs[22] = new CosemConst.ItemWithCosemObj(14, 4, CeX07_Obises.CeX07.ENERGY_R_PLUS_T4, 2, (int)1000);
			itemobjs[23] = new CosemConst.ItemWithCosemObj(11, 1, CeX07_Obises.CeX07.ENERGY_R_PLUS_T5, 2, (int)1000);
			itemobjs[24] = new CosemConst.ItemWithCosemObj(12, 2, CeX07_Obises.CeX07.ENERGY_R_PLUS_T6, 2, (int)1000);
			itemobjs[25] = new CosemConst.ItemWithCosemObj(13, 3, CeX07_Obises.CeX07.ENERGY_R_PLUS_T7, 2, (int)1000);
			itemobjs[26] = new CosemConst.ItemWithCosemObj(14, 4, CeX07_Obises.CeX07.ENERGY_R_PLUS_T8, 2, (int)1000);
			
			// R- follows the same pattern with first arguments 15 to 19.
			itemobjs[27] = new CosemConst.ItemWithCosemObj(15, 0, CeX07_Obises.CeX07.ENERGY_R_MINUS_SUMM, 2, (int)1000);
			itemobjs[28] = new CosemConst.ItemWithCosemObj(16, 1, CeX07_Obises.CeX07.ENERGY_R_MINUS_T1, 2, (int)1000);
			itemobjs[29] = new CosemConst.ItemWithCosemObj(17, 2, CeX07_Obises.CeX07.ENERGY_R_MINUS_T2, 2, (int)1000);
			itemobjs[30] = new CosemConst.ItemWithCosemObj(18, 3, CeX07_Obises.CeX07.ENERGY_R_MINUS_T3, 2, (int)1000);
			itemobjs[31] = new CosemConst.ItemWithCosemObj(19, 4, CeX07_Obises.CeX07.ENERGY_R_MINUS_T4, 2, (int)1000);
			itemobjs[32] = new CosemConst.ItemWithCosemObj(16, 1, CeX07_Obises.CeX07.ENERGY_R_MINUS_T5, 2, (int)1000);
			itemobjs[33] = new CosemConst.ItemWithCosemObj(17, 2, CeX07_Obises.CeX07.ENERGY_R_MINUS_T6, 2, (int)1000);
			itemobjs[34] = new CosemConst.ItemWithCosemObj(18, 3, CeX07_Obises.CeX07.ENERGY_R_MINUS_T7, 2, (int)1000);
			itemobjs[35] = new CosemConst.ItemWithCosemObj(19, 4, CeX07_Obises.CeX07.ENERGY_R_MINUS_T8, 2, (int)1000);

			// LEP breaks the 0 to 4 cycle: the sum and T1 both take second argument 0, and T2 to
			// T4 take 1 to 3; T5 to T8 repeat first arguments 21 to 24 with 0 to 3.
			itemobjs[36] = new CosemConst.ItemWithCosemObj(20, 0, CeX07_Obises.CeX07.ENERGY_LEP_SUMM, 2, (int)1000);
			itemobjs[37] = new CosemConst.ItemWithCosemObj(21, 0, CeX07_Obises.CeX07.ENERGY_LEP_T1, 2, (int)1000);
			itemobjs[38] = new CosemConst.ItemWithCosemObj(22, 1, CeX07_Obises.CeX07.ENERGY_LEP_T2, 2, (int)1000);
			itemobjs[39] = new CosemConst.ItemWithCosemObj(23, 2, CeX07_Obises.CeX07.ENERGY_LEP_T3, 2, (int)1000);
			itemobjs[40] = new CosemConst.ItemWithCosemObj(24, 3, CeX07_Obises.CeX07.ENERGY_LEP_T4, 2, (int)1000);
			itemobjs[41] = new CosemConst.ItemWithCosemObj(21, 0, CeX07_Obises.CeX07.ENERGY_LEP_T5, 2, (int)1000);
			itemobjs[42] = new CosemConst.ItemWithCosemObj(22, 1, CeX07_Obises.CeX07.ENERGY_LEP_T6, 2, (int)1000);
			itemobjs[43] = new CosemConst.ItemWithCosemObj(23, 2, CeX07_Obises.CeX07.ENERGY_LEP_T7, 2, (int)1000);
			itemobjs[44] = new CosemConst.ItemWithCosemObj(24, 3, CeX07_Obises.CeX07.ENERGY_LEP_T8, 2, (int)1000);
			
			// TRANS takes first arguments 25 to 29 and then 26 to 29 again, while the second
			// argument alternates 4 and 5, starting from 4 at the sum and ending on 4 at T8.
			itemobjs[45] = new CosemConst.ItemWithCosemObj(25, 4, CeX07_Obises.CeX07.ENERGY_TRANS_SUMM, 2, (int)1000);
			itemobjs[46] = new CosemConst.ItemWithCosemObj(26, 5, CeX07_Obises.CeX07.ENERGY_TRANS_T1, 2, (int)1000);
			itemobjs[47] = new CosemConst.ItemWithCosemObj(27, 4, CeX07_Obises.CeX07.ENERGY_TRANS_T2, 2, (int)1000);
			itemobjs[48] = new CosemConst.ItemWithCosemObj(28, 5, CeX07_Obises.CeX07.ENERGY_TRANS_T3, 2, (int)1000);
			itemobjs[49] = new CosemConst.ItemWithCosemObj(29, 4, CeX07_Obises.CeX07.ENERGY_TRANS_T4, 2, (int)1000);
			itemobjs[50] = new CosemConst.ItemWithCosemObj(26, 5, CeX07_Obises.CeX07.ENERGY_TRANS_T5, 2, (int)1000);
			itemobjs[51] = new CosemConst.ItemWithCosemObj(27, 4, CeX07_Obises.CeX07.ENERGY_TRANS_T6, 2, (int)1000);
			itemobjs[52] = new CosemConst.ItemWithCosemObj(28, 5, CeX07_Obises.CeX07.ENERGY_TRANS_T7, 2, (int)1000);
			itemobjs[53] = new CosemConst.ItemWithCosemObj(29, 4, CeX07_Obises.CeX07.ENERGY_TRANS_T8, 2, (int)1000);

			// First argument 30 follows the last TRANS number 29; this entry shares second
			// argument 5 with the odd TRANS tariffs and passes 1 instead of 1000.
			itemobjs[54] = new CosemConst.ItemWithCosemObj(30, 5, CeX07_Obises.CeX07.WORK_TIME, 2, (int)1);

			return itemobjs;
		}

		private Int32 FindValueIdInJournalObises(System.Collections.Generic.List<CosemConst.CaptureObject> captureList, CosemConst.ItemWithCosemObj itemobis)
		{
			if (itemobis == null)
				return -1;

			if (captureList == null)
				return -1;

			// Returns the first position whose OBIS compares equal via IsEqual and whose AttrIndex
			// matches, so among duplicates the earliest wins; a null argument, an empty list or no
			// match gives -1. The first two constructor arguments play no part in the match, so
			// the repeated numbers in the table do not affect which position an item gets.
			for (int i = 0; i < captureList.Count; i++)
			{
				CosemConst.CaptureObject capObj = captureList[i];
				if (capObj.CosemObject.Obis.IsEqual(itemobis.CosemObj.Obis) &&
					capObj.AttrIndex == itemobis.AttrIndex)
					return i;
			}

			return -1;
		}
	}
}
