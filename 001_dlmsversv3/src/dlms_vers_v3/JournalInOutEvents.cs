/*
 * Turns one stored journal event into three two-byte flag cells and a time cell. Bits 0x0100,
 * 0x0200 and 0x0400 of Values[0] drive cells 0 to 2, and SecToDT formats Values[1] into cell 3;
 * each cell's buffer address is read at offset 12 plus 16 per cell.
 */
using System;

namespace dlms_vers_v3
{
	internal class JournalInOutEvents : JournalSpodes
	{
		public JournalInOutEvents(Int32 CaptionID, Int32 SourceID, String obis, Int32 valCnt, Int32 maxEvents, int captID)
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
			int t = (int)eve.Values[0];

			// A set bit writes bytes 0,1 and a clear bit writes 1,0, so exactly one of the two
			// bytes is 1; t = 0x0300 gives set, set, clear for cells 0 to 2.
			byte* pv = (byte*)*(int*)((byte*)pValue + 12);
			if ((t & 0x0100) == 0x0100)
			{
				*pv = 0;
				*(pv + 1) = 1;
			}
			else
			{
				*pv = 1;
				*(pv + 1) = 0;
			}

			pv = (byte*)*(int*)((byte*)pValue + 28);
			if ((t & 0x0200) == 0x0200)
			{
				*pv = 0;
				*(pv + 1) = 1;
			}
			else
			{
				*pv = 1;
				*(pv + 1) = 0;
			}

			pv = (byte*)*(int*)((byte*)pValue + 44);
			if ((t & 0x0400) == 0x0400)
			{
				*pv = 0;
				*(pv + 1) = 1;
			}
			else
			{
				*pv = 1;
				*(pv + 1) = 0;
			}

			Zaltetra.Tools.StrToWchar(SecToDT(eve.Values[1]), *(int*)((byte*)pValue + 60));
        }
    }
}
