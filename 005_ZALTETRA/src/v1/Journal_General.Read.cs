using System;
using Zaltetra;
using Zaltetra.Journal;
using static ce308.Prot;

namespace v1
{
	delegate bool EqualSkopEventHandler(Int32 value0);

	unsafe delegate void GetJournalEventDescEventHandler(JournalEvent ev, DATETIME* pEventDT, EVENT_VALUE* pValue, UInt32 Count);

	/// <summary>
	/// The journal is named by the four bytes of param: its records are read as "NAME(i)", i = 1
	/// the newest, up to maxCount of them, until one older than the range or an answer holding
	/// "ERR". A record is "time,end,identification,content,reason" (a state journal) or
	/// "time,end,identification,value" (a threshold journal, the value with pointpos decimals):
	/// times as 32-bit hex seconds from 2000, the content in hex where isHexContent, else decimal.
	/// With ReadSKOP the meter's SCSD_() is read first and the journal only where OnEqualSkopEvent
	/// takes its V4.
	/// </summary>
	partial class Journal_General
	{
		private unsafe void ReadStatesJournalEvents(SESSION Session, DATETIME StartDT, DATETIME EndDT, UInt32* pCount, void* pProcessCallBack)
		{
			ReadJournalEvents(Session, StartDT, EndDT, pCount, pProcessCallBack, true);
		}

		private unsafe void ReadLimJournalEvents(SESSION Session, DATETIME StartDT, DATETIME EndDT, UInt32* pCount, void* pProcessCallBack)
		{
			ReadJournalEvents(Session, StartDT, EndDT, pCount, pProcessCallBack, false);
		}

		private unsafe void ReadJournalEvents(SESSION Session, DATETIME StartDT, DATETIME EndDT, UInt32* pCount, void* pProcessCallBack, bool withReason)
		{
			list.ClearList();
			*pCount = 0;
			if (!JournalSection.isOpenSes)
			{
				dll.OpenSesWhithIdentif(Session, true);
				JournalSection.isOpenSes = true;
			}
			if (ReadSKOP)
			{
				dll.Read("SCSD_()");
				dll.Info.Skop = new ce308.CSSD(dll.valuesArr[0]);
				if (!raise_OnEqualSkopEvent(dll.Info.Skop.V4))
					return;
			}
			string name = "";
			for (int i = 0; i < 4 && param[i] != 0; i++)
				name += (char)param[i];
			DateTime start = Tools.ToDateTime(StartDT), end = Tools.ToDateTime(EndDT);
			for (int i = 1; i <= maxCount; i++)
			{
				dll.ReadAllWithError(string.Format("{0}({1})", name, i));
				string[] fields = dll.valuesArr.Count > 0 ? dll.valuesArr[0].Split(',') : new string[0];
				if (fields.Length < 4 || dll.valuesArr[0].Contains("ERR"))
					break;
				DateTime dt = Tools.ParseStp32hex(fields[0]);
				if (dt < start)
					break;
				if (dt > end)
					continue;
				uint content = isHexContent ? Tools.HexUint32Parse(fields[3]) : uint.Parse(fields[3]);
				ulong reason = withReason && fields.Length > 4 ? Tools.HexUint32Parse(fields[4]) : 0;
				SetReadData(dt, i, Tools.ParseStp32hex(fields[1]), Tools.HexUint32Parse(fields[2]), content, reason, pCount, pProcessCallBack);
			}
		}

		/// <summary>
		/// The event's time, and its values as the OnGetJournalEventDesc handler gives them.
		/// </summary>
		public override unsafe void GetJournalEventDesc(int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, UInt32 Count)
		{
			JournalEvent ev = list.GetEvent(EventID);
			Tools.SetDateToBuffer(pEventDT, ev.GetDT());
			raise_OnGetJournalEventDesc(ev, pEventDT, pValue, Count);
		}
	}
}
