using System;
using Zaltetra;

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

			// Cells 0..65 take FloatValues[1..66]; FloatValues[0] is never shown here, and cells
			// past the array length show "---".
			for (int i = 1; i < 67; i++)
			{
				if (eve.FloatValues.Length > i)
				{
					// Raw values are scaled by 1/100000 and printed with four decimals, e.g.
					// 123456789 becomes "1234.5679".
					var value = eve.FloatValues[i] / 100000.0;
					Zaltetra.Tools.StrToWchar(value.ToString("F4"), pValue[i - 1].s);
				}
				else
					Zaltetra.Tools.StrToWchar("---", pValue[i - 1].s);
			}
			// Cell 66, right after the last value cell, holds the time from Values[0].
			Zaltetra.Tools.StrToWchar(SecToDT(eve.Values[0]), pValue[66].s);
        }
    }
}
