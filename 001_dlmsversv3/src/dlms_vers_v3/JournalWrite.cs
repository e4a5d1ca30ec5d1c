/*
 * Formats one write-journal event into three text cells: an event name chosen from Values[0], a
 * caption from Values[1] and the time from Values[2]. The constructor sets ReadSpdsVers and
 * ReadScop to true, and the name lookup branches on SpdsVers and V0.
 */
using System;
using Zaltetra.Journal;

namespace dlms_vers_v3
{
	internal class JournalWrite : JournalSpodes
	{
		public JournalWrite(Int32 CaptionID, Int32 SourceID, String obis, Int32 valCnt, Int32 maxEvents)
		{
			Init(CaptionID, SourceID);
			list = new Zaltetra.Journal.JournalEventList();
			list.ClearList();
			this.obis = obis;
			this.ValueCnt = valCnt;
			this.MaxEvent = maxEvents;
            this.ReadSpdsVers = true;
            this.ReadScop = true;
        }

		unsafe public override void GetJournalEventDesc(Int32 EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, UInt32 Count)
		{
			byte* pv;
			Zaltetra.Journal.JournalEvent eve = list.GetEvent(EventID);
			Zaltetra.Tools.SetDateToBuffer(pEventDT, eve.DT);
			int emt = (int)eve.Values[0];
			// The codes 0x0400 and 0 are tested first, so 1024 never reaches the general lookup. A
			// negative code, or any SpdsVers above 3, leaves cell 0 unwritten.
			if (emt == 0x0400)
				Zaltetra.Tools.StrToWchar(Zaltetra.Tools.GetCaption(23960), *(int*)((byte*)pValue + 12));
			else if (emt == 0x00)
				Zaltetra.Tools.StrToWchar(Zaltetra.Tools.GetCaption(23499), *(int*)((byte*)pValue + 12));
			else if (emt >= 0x01 )
			{
				if (SpdsVers == 2)
				{
					// With V0 below 10, codes 55 to 69 map to 23480 onward (60 gives 23485) and
					// other codes to emt + 11099, and 148 or 149 are then overwritten with emt +
					// 11100; with V0 of 10 or more and a code above 74, an empty caption falls
					// back to the number itself.
					if (V0 >= 10 && emt > 74)
					{
						string jname = Zaltetra.Tools.GetCaption(emt + 11099);
						if (!string.IsNullOrEmpty(jname))
							Zaltetra.Tools.StrToWchar(jname, *(int*)((byte*)pValue + 12));
						else
							Zaltetra.Tools.StrToWchar(emt.ToString(), *(int*)((byte*)pValue + 12));
					}
					else
					{		
						if (emt >= 55 && emt <= 69)	// 55-69
						{
							pv = (byte*)pValue + 12;
							Zaltetra.Tools.StrToWchar(Zaltetra.Tools.GetCaption(emt - 55 + 23480), *(int*)pv);
						}
						else
						{
							pv = (byte*)pValue + 12;
							Zaltetra.Tools.StrToWchar(Zaltetra.Tools.GetCaption(emt + 11100 - 1), *(int*)pv);
						}

						if( emt==148 || emt==149)
						{
							Zaltetra.Tools.StrToWchar(Zaltetra.Tools.GetCaption(emt + 11100), *(int*)pv);
						}
					}
				}
				if(SpdsVers==3 || SpdsVers<=1)
					Zaltetra.Tools.StrToWchar(Zaltetra.Tools.GetCaption(emt + 11099), *(int*)((byte*)pValue + 12));
			}

			// A positive code maps to caption dm + 4109; zero or negative shows "---", except the
			// zero case handled below.
			int dm = (int)eve.Values[1];
			if (dm > 0)
				Zaltetra.Tools.StrToWchar(Zaltetra.Tools.GetCaption(dm + 4109), *(int*)((byte*)pValue + 28));
			else if (dm == 0 && emt == 0x45 && SpdsVers == 2)
			{
				Zaltetra.Tools.StrToWchar(Zaltetra.Tools.GetCaption(7971), *(int*)((byte*)pValue + 28)); // код администратора V2.0.0.10 - V2.0.0.12				
			}
			else
				Zaltetra.Tools.StrToWchar("---", *(int*)((byte*)pValue + 28));
			Zaltetra.Tools.StrToWchar(SecToDT(eve.Values[2]), *(int*)((byte*)pValue + 44));			
        }
    }
}
