/*
 * Holds the settings for a journal whose values come from capture objects, plus two helpers for
 * matching a fixed set of COSEM items against a capture list. The constructor sets
 * NeedLoadCaptureObj to true, creates a PrfCaptureObjects instance and starts the scaler at 1.
 * CreateOnEndYear207Obises builds a table of 21 items. FindValueIdInJournalObises finds the
 * position of one such item in a capture list by OBIS code and attribute index.
 */
using System;
using Zaltetra.Journal;

namespace dlms_vers_v3
{
	internal class JournalOnBeginYear207 : JournalSpodes
	{
		private PrfCaptureObjects prfObjs;
		private byte scaler;

		public JournalOnBeginYear207(Int32 CaptionID, Int32 SourceID, String obis, Int32 valCnt, Int32 firstCaptEventId, Int32 maxEvent)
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
		}

		private CosemConst.ItemWithCosemObj[] CreateOnEndYear207Obises()
		{
			// Twenty energy entries in four groups of five (sum, then T1 to T4) take first
			// arguments 0 to 19 and second arguments cycling 0 to 4, with 2 and 1000 after the
			// OBIS; index 20 uses 30, 5, WORK_TIME, 2 and 1.
			CosemConst.ItemWithCosemObj[] itemobjs = new CosemConst.ItemWithCosemObj[21];
			itemobjs[0] = new CosemConst.ItemWithCosemObj(0, 0, CeX07_Obises.CeX07.ENERGY_A_PLUS_SUMM, 2, (int)1000);
			itemobjs[1] = new CosemConst.ItemWithCosemObj(1, 1, CeX07_Obises.CeX07.ENERGY_A_PLUS_T1, 2, (int)1000);
			itemobjs[2] = new CosemConst.ItemWithCosemObj(2, 2, CeX07_Obises.CeX07.ENERGY_A_PLUS_T2, 2, (int)1000);
			itemobjs[3] = new CosemConst.ItemWithCosemObj(3, 3, CeX07_Obises.CeX07.ENERGY_A_PLUS_T3, 2, (int)1000);
			itemobjs[4] = new CosemConst.ItemWithCosemObj(4, 4, CeX07_Obises.CeX07.ENERGY_A_PLUS_T4, 2, (int)1000);
			itemobjs[5] = new CosemConst.ItemWithCosemObj(5, 0, CeX07_Obises.CeX07.ENERGY_A_MINUS_SUMM, 2, (int)1000);
			itemobjs[6] = new CosemConst.ItemWithCosemObj(6, 1, CeX07_Obises.CeX07.ENERGY_A_MINUS_T1, 2, (int)1000);
			itemobjs[7] = new CosemConst.ItemWithCosemObj(7, 2, CeX07_Obises.CeX07.ENERGY_A_MINUS_T2, 2, (int)1000);
			itemobjs[8] = new CosemConst.ItemWithCosemObj(8, 3, CeX07_Obises.CeX07.ENERGY_A_MINUS_T3, 2, (int)1000);
			itemobjs[9] = new CosemConst.ItemWithCosemObj(9, 4, CeX07_Obises.CeX07.ENERGY_A_MINUS_T4, 2, (int)1000);
			itemobjs[10] = new CosemConst.ItemWithCosemObj(10, 0, CeX07_Obises.CeX07.ENERGY_R_PLUS_SUMM, 2, (int)1000);
			itemobjs[11] = new CosemConst.ItemWithCosemObj(11, 1, CeX07_Obises.CeX07.ENERGY_R_PLUS_T1, 2, (int)1000);
			itemobjs[12] = new CosemConst.ItemWithCosemObj(12, 2, CeX07_Obises.CeX07.ENERGY_R_PLUS_T2, 2, (int)1000);
			itemobjs[13] = new CosemConst.ItemWithCosemObj(13, 3, CeX07_Obises.CeX07.ENERGY_R_PLUS_T3, 2, (int)1000);
			itemobjs[14] = new CosemConst.ItemWithCosemObj(14, 4, CeX07_Obises.CeX07.ENERGY_R_PLUS_T4, 2, (int)1000);
			itemobjs[15] = new CosemConst.ItemWithCosemObj(15, 0, CeX07_Obises.CeX07.ENERGY_R_MINUS_SUMM, 2, (int)1000);
			itemobjs[16] = new CosemConst.ItemWithCosemObj(16, 1, CeX07_Obises.CeX07.ENERGY_R_MINUS_T1, 2, (int)1000);
			itemobjs[17] = new CosemConst.ItemWithCosemObj(17, 2, CeX07_Obises.CeX07.ENERGY_R_MINUS_T2, 2, (int)1000);
			itemobjs[18] = new CosemConst.ItemWithCosemObj(18, 3, CeX07_Obises.CeX07.ENERGY_R_MINUS_T3, 2, (int)1000);
			itemobjs[19] = new CosemConst.ItemWithCosemObj(19, 4, CeX07_Obises.CeX07.ENERGY_R_MINUS_T4, 2, (int)1000);
			itemobjs[20] = new CosemConst.ItemWithCosemObj(30, 5, CeX07_Obises.CeX07.WORK_TIME, 2, (int)1);

			return itemobjs;
		}

		private Int32 FindValueIdInJournalObises(System.Collections.Generic.List<CosemConst.CaptureObject> captureList, CosemConst.ItemWithCosemObj itemobis)
		{
			if (itemobis == null)
				return -1;

			if (captureList == null)
				return -1;

			// Linear scan that returns the first position matching both the OBIS (via IsEqual) and
			// AttrIndex, so among duplicates the earliest wins; a null argument, an empty list or
			// no match gives -1.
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
