/*
 * Formats one stored journal event into four text cells of a caller-supplied value buffer; the
 * constructor first prepares an empty event list and the journal settings. Each cell's
 * wide-character buffer address sits at byte offset 12 plus 16 per cell (12, 28, 44, 60), and
 * StrToWchar fills it.
 */
using System;

namespace dlms_vers_v3
{
	internal class JournalCommEvents : JournalSpodes
	{
		public JournalCommEvents(Int32 CaptionID, Int32 SourceID, String obis, Int32 valCnt, Int32 maxEvents, int captID)
		{
			Init(CaptionID, SourceID);
			list = new Zaltetra.Journal.JournalEventList();
			list.ClearList();
			this.obis = obis;
			this.ValueCnt = valCnt;
			this.MaxEvent = maxEvents;
            this.CaptEventId = captID;
		}

		unsafe public override void GetJournalEventDesc(Int32 EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, UInt32 Count)
		{
			Zaltetra.Journal.JournalEvent eve = list.GetEvent(EventID);
			Zaltetra.Tools.SetDateToBuffer(pEventDT, eve.DT);

			var t = (int)eve.Values[0];
			// A code below 1 leaves cell 0 unwritten; code 3 with CaptEventId 500 shows caption
			// 502.
			if ( t>= 1)
				Zaltetra.Tools.StrToWchar(Zaltetra.Tools.GetCaption((int)(t + CaptEventId - 1)), *(int*)((byte*)pValue + 12));

			Zaltetra.Tools.StrToWchar(Zaltetra.Tools.GetCaption((int)eve.Values[1] + 4109), *(int*)((byte*)pValue + 28));
			var x = eve.Values[2];
			Zaltetra.Tools.StrToWchar(x.ToString(), *(int*)((byte*)pValue + 44));
			Zaltetra.Tools.StrToWchar(SecToDT(eve.Values[3]), *(int*)((byte*)pValue + 60));
        }
    }
}
