/*
 * Expands the low 16 bits of an event's Values[0] into 16 two-byte flag cells, then writes the
 * time from Values[1] into cell 16, whose buffer address is at offset 268 = 12 + 16 × 16.
 */
using System;

namespace dlms_vers_v3
{
	internal class JournalInOutEvents2 : JournalSpodes
	{
		public JournalInOutEvents2(Int32 CaptionID, Int32 SourceID, String obis, Int32 valCnt, Int32 maxEvents, int captID)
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

			for (int i = 0; i < 16; i++ )
			{
				byte* tm = (byte*)*(int*)((byte*)pValue + 12 + i * 16);
				// ev is 1 when bit i is clear, so a set bit yields bytes 0,1; for t = 5, cells 0
				// and 2 get 0,1 and cell 1 gets 1,0.
				byte ev = (byte)(~(t >> i) & 1);
				*(byte*)(tm) = ev;
				*(byte*)(tm + 1) = (byte)(ev == 0 ? 1 : 0);
			}

			Zaltetra.Tools.StrToWchar(SecToDT(eve.Values[1]), *(int*)((byte*)pValue + 268));
        }
    }
}
