/*
 * Fills the description values of journal events. Each handler takes a JournalEvent and an
 * EVENT_VALUE array and writes into the second value, and sometimes the third, either as raw bytes
 * through VBuffer or as a wide string through s. None of the handlers reads pEventDT or Count, so
 * the caller must supply enough slots, up to three, for whichever handler it picks. Captions are
 * fetched by number from ce308.Service.GetCaption. The handlers that print an end time share one
 * pattern: the caption 4009 label, a colon, two-digit day and month, the year unpadded, then
 * two-digit hour, minute and second.
 */
using System;
using Zaltetra;
using Zaltetra.Journal;

namespace v1
{
	internal class JJournalsInits
	{
		public JJournalsInits()
		{
		}

		/// <summary>
		/// Writes the event end time to the buffer of the second value of pValue.
		/// </summary>
		private unsafe void SetDTEndToOneGetEventDesc(JournalEvent ev, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
		{
			DateTime dtend = ev.GetDTEnd();
			Tools.SetDateToBuffer((DATETIME*)pValue[1].VBuffer, dtend);
		}

		/// <summary>
		/// Leaves every value as the caller set it.
		/// </summary>
		private unsafe void NullGetEventDesc(JournalEvent ev, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
		{
		}

		/// <summary>
		/// Splits the low two bits of the event content into two bytes of the second value. Content
		/// 3 gives 1 and 1, content 2 gives 0 then 1, and higher bits are dropped.
		/// </summary>
		private unsafe void Journal_PowerOffGetEventDesc(JournalEvent ev, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
		{
			int num;
			byte* ptr;
			num = (int)ev.GetEvent_or_content();
			ptr = (byte*)pValue[1].VBuffer;
			*(sbyte*)ptr = (sbyte)((byte)num & 1);
			*(sbyte*)(ptr + 1) = (sbyte)(num >> 1 & 1);
		}

		/// <summary>
		/// Writes a caption to the second value and the end time, prefixed by caption
		/// 4009, to the third value.
		/// </summary>
		private unsafe void SetDTEndVoltageNegativeEventDesc(JournalEvent ev, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
		{
			Tools.StrToWchar(ce308.Service.GetCaption(4118), pValue[1].s);
			object[] array = new object[7];
			array[0] = ce308.Service.GetCaption(4009);
			array[1] = ev.GetDTEnd().Day;
			array[2] = ev.GetDTEnd().Month;
			array[3] = ev.GetDTEnd().Year;
			array[4] = ev.GetDTEnd().Hour;
			array[5] = ev.GetDTEnd().Minute;
			array[6] = ev.GetDTEnd().Second;
			// This end-time text is written even when the end year is 2000, unlike in the
			// phase-loss handlers.
			Tools.StrToWchar(string.Format("{0}: {1:D2}.{2:D2}.{3} {4:D2}:{5:D2}:{6:D2}", array), pValue[2].s);
		}

		/// <summary>
		/// The three phase-loss handlers differ only in the caption written to the second value:
		/// 767, 768 or 769.
		/// </summary>
		private unsafe void SetDTEndLossPhase1EventDesc(JournalEvent ev, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
		{
			Tools.StrToWchar(ce308.Service.GetCaption(767), pValue[1].s);
			// If the end date falls in year 2000, only the caption is written and the third value
			// keeps its previous contents.
			if (ev.GetDTEnd().Year != 2000)
			{
				object[] array = new object[7];
				array[0] = ce308.Service.GetCaption(4009);
				array[1] = ev.GetDTEnd().Day;
				array[2] = ev.GetDTEnd().Month;
				array[3] = ev.GetDTEnd().Year;
				array[4] = ev.GetDTEnd().Hour;
				array[5] = ev.GetDTEnd().Minute;
				array[6] = ev.GetDTEnd().Second;
				Tools.StrToWchar(string.Format("{0}: {1:D2}.{2:D2}.{3} {4:D2}:{5:D2}:{6:D2}", array), pValue[2].s);
			}
		}

		private unsafe void SetDTEndLossPhase2EventDesc(JournalEvent ev, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
		{
			Tools.StrToWchar(ce308.Service.GetCaption(768), pValue[1].s);
			if (ev.GetDTEnd().Year != 2000)
			{
				object[] array = new object[7];
				array[0] = ce308.Service.GetCaption(4009);
				array[1] = ev.GetDTEnd().Day;
				array[2] = ev.GetDTEnd().Month;
				array[3] = ev.GetDTEnd().Year;
				array[4] = ev.GetDTEnd().Hour;
				array[5] = ev.GetDTEnd().Minute;
				array[6] = ev.GetDTEnd().Second;
				Tools.StrToWchar(string.Format("{0}: {1:D2}.{2:D2}.{3} {4:D2}:{5:D2}:{6:D2}", array), pValue[2].s);
			}
		}

		private unsafe void SetDTEndLossPhase3EventDesc(JournalEvent ev, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
		{
			Tools.StrToWchar(ce308.Service.GetCaption(769), pValue[1].s);
			if (ev.GetDTEnd().Year != 2000)
			{
				object[] array = new object[7];
				array[0] = ce308.Service.GetCaption(4009);
				array[1] = ev.GetDTEnd().Day;
				array[2] = ev.GetDTEnd().Month;
				array[3] = ev.GetDTEnd().Year;
				array[4] = ev.GetDTEnd().Hour;
				array[5] = ev.GetDTEnd().Minute;
				array[6] = ev.GetDTEnd().Second;
				Tools.StrToWchar(string.Format("{0}: {1:D2}.{2:D2}.{3} {4:D2}:{5:D2}:{6:D2}", array), pValue[2].s);
			}
		}

		/// <summary>
		/// Same layout as the negative-voltage handler but with caption 4106; the end time is
		/// always written.
		/// </summary>
		private unsafe void SetDTEndLossZeroEventDesc(JournalEvent ev, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
		{
			Tools.StrToWchar(ce308.Service.GetCaption(4106), pValue[1].s);
			object[] array = new object[7];
			array[0] = ce308.Service.GetCaption(4009);
			array[1] = ev.GetDTEnd().Day;
			array[2] = ev.GetDTEnd().Month;
			array[3] = ev.GetDTEnd().Year;
			array[4] = ev.GetDTEnd().Hour;
			array[5] = ev.GetDTEnd().Minute;
			array[6] = ev.GetDTEnd().Second;
			Tools.StrToWchar(string.Format("{0}: {1:D2}.{2:D2}.{3} {4:D2}:{5:D2}:{6:D2}", array), pValue[2].s);
		}

		/// <summary>
		/// Same layout again, with caption 4112.
		/// </summary>
		private unsafe void SetDTEndNegaVolta(JournalEvent ev, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
		{
			Tools.StrToWchar(ce308.Service.GetCaption(4112), pValue[1].s);
			object[] array = new object[7];
			array[0] = ce308.Service.GetCaption(4009);
			array[1] = ev.GetDTEnd().Day;
			array[2] = ev.GetDTEnd().Month;
			array[3] = ev.GetDTEnd().Year;
			array[4] = ev.GetDTEnd().Hour;
			array[5] = ev.GetDTEnd().Minute;
			array[6] = ev.GetDTEnd().Second;
			Tools.StrToWchar(string.Format("{0}: {1:D2}.{2:D2}.{3} {4:D2}:{5:D2}:{6:D2}", array), pValue[2].s);
		}

		/// <summary>
		/// Bit 0 of the content adds caption 4180 and bit 1 adds caption 4181, joined by "; " when
		/// both are set. Content 0 writes an empty string.
		/// </summary>
		private unsafe void Journal_PowerOffInfoGetEventDesc(JournalEvent ev, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
		{
			int num = (int)ev.GetEvent_or_content();
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			if ((num & 1) > 0)
			{
				stringBuilder.Append(ce308.Service.GetCaption(4180));
			}
			if ((num & 2) > 0)
			{
				if (stringBuilder.Length > 0)
				{
					stringBuilder.Append("; ");
				}
				stringBuilder.Append(ce308.Service.GetCaption(4181));
			}
			Tools.StrToWchar(stringBuilder.ToString(), pValue[1].s);
		}

		private unsafe void SetDTEndMagnToOneGetEventDesc(JournalEvent ev, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
		{
			// Only the exact moment 2000-01-01 00:00:00 is skipped, while the phase handlers skip
			// any year-2000 end. The text goes to the second value, not the third.
			DateTime dateTime = new DateTime(2000, 1, 1, 0, 0, 0);
			// Any other end time in year 2000 is still written.
			if (ev.GetDTEnd() != dateTime)
			{
				object[] array = new object[7];
				array[0] = ce308.Service.GetCaption(4009);
				array[1] = ev.GetDTEnd().Day;
				array[2] = ev.GetDTEnd().Month;
				array[3] = ev.GetDTEnd().Year;
				array[4] = ev.GetDTEnd().Hour;
				array[5] = ev.GetDTEnd().Minute;
				array[6] = ev.GetDTEnd().Second;
				Tools.StrToWchar(string.Format("{0}: {1:D2}.{2:D2}.{3} {4:D2}:{5:D2}:{6:D2}", array), pValue[1].s);
			}
		}

		/// <summary>
		/// Writes the same two flag bytes as the power-off handler, then writes the end time to the
		/// third value.
		/// </summary>
		private unsafe void Journal_OpenTerminalCoverGetEventDesc(JournalEvent ev, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
		{
			int num = (int)ev.GetEvent_or_content();
			byte* ptr = (byte*)pValue[1].VBuffer;
			*(sbyte*)ptr = (sbyte)((byte)num & 1);
			*(sbyte*)(ptr + 1) = (sbyte)(num >> 1 & 1);
			// The end time is written even when it falls in year 2000.
			Tools.SetDateToBuffer((DATETIME*)pValue[2].VBuffer, ev.GetDTEnd());
		}

		/// <summary>
		/// True for 2 and above, so 1, 0 and negative values give false.
		/// </summary>
		private bool OnOnEqualSkopEvent(int v4)
		{
			return v4 >= 2;
		}
	}
}
