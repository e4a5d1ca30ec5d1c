using System;

namespace dlms_vers_v3
{
	internal class JournalOnBeginYear : JournalSpodes
	{
		public JournalOnBeginYear(Int32 CaptionID, Int32 SourceID, String obis, Int32 valCnt, Int32 firstCaptEventId, Int32 maxEvent)
		{
			Init(CaptionID, SourceID);
			list = new Zaltetra.Journal.JournalEventList();
			list.ClearList();
			this.obis = obis;
			this.ValueCnt = valCnt;
			this.MaxEvent = maxEvent;
			this.CaptEventId = firstCaptEventId;
			this.NeedLoadCaptureObj = true;
		}

		unsafe public override void GetJournalEventDesc(Int32 EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, UInt32 Count)
		{
			Zaltetra.Journal.JournalEvent eve = list.GetEvent(EventID);
			Zaltetra.Tools.SetDateToBuffer(pEventDT, eve.DT);

			// Value cells are 16 bytes apart; the text buffer pointer of each cell is stored 12
			// bytes into it, so cell i starts at 12 + 16*i.
			byte* pv = (byte*)pValue + 12;
			// Cells 1..66 take FloatValues[1..66]; FloatValues[0] is never shown here, and cells
			// past the array length show "---".
			for (int i = 1; i < 67; pv += 16, i++)
			{
				if (eve.FloatValues.Length > i)
				{
					// Raw values are scaled by 1/100000 and printed with four decimals, e.g.
					// 123456789 becomes "1234.5679".
					var value = eve.FloatValues[i] / 100000.0;
					Zaltetra.Tools.StrToWchar(value.ToString("F4"), *(int*)pv);
				}
				else
					Zaltetra.Tools.StrToWchar("---", *(int*)pv);
			}
			// Offset 1068 is cell 66 (12 + 66*16), right after the last value cell; it holds the
			// time from Values[0].
			Zaltetra.Tools.StrToWchar(SecToDT(eve.Values[0]), *(int*)((byte*)pValue + 1068));
        }
    }
}
