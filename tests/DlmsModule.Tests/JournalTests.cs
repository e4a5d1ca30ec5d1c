/*
 * Builds journals with the factory methods of Module1 and the quality classes, and adds each one
 * to a single ZALTETRA_Meter. Each journal is read through that meter's Journal section the way
 * the host does. First come the value count and descriptions, then GetJournalEvents for the count
 * in a range, then GetJournalEventDesc per event index. Every event is flattened to "dd.MM
 * HH:mm|value|…", with each value rendered by its declared viewer type, so tests compare whole
 * lines. Event profiles are set on the meter as class-7 buffers, and some journals also read other
 * objects such as the software version.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;
using Zaltetra;
using Zaltetra.Journal;
using dlms_vers_v3;

namespace DlmsModule.Tests
{
	/// <summary>
	/// The DLMS module's journals, built by Module1's builders and read through the framework's
	/// JournalSection.GetJournalEvents/GetJournalEventDesc as the host calls them, from event
	/// profiles (class 7) the meter stand-in (address 17) holds.
	/// </summary>
	public unsafe class JournalTests : StandInMeterTest
	{
		/// <summary>
		/// One meter gathers every journal a test reads; the added set makes sure each journal is
		/// added to it only once.
		/// </summary>
		ZALTETRA_Meter zmeter = new ZALTETRA_Meter();
		HashSet<JJournal> added = new HashSet<JJournal>();

		public JournalTests()
		{
			// Invariant culture, so double formats print with a point whatever the machine's
			// culture.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			// Device 1 unless a test switches it before building its journal; the indexed and
			// Ce308 journals are built under 4 and 5.
			Module1.CurrentDeviceID = 1;
		}

		static DATETIME H(DateTime dt)
		{
			DATETIME h;
			Tools.SetDateToBuffer(&h, dt);
			return h;
		}

		/// <summary>
		/// All test dates fall in December 2026, and the hour defaults to midnight, so D(4) ends a
		/// range at the start of 4 Dec.
		/// </summary>
		static DateTime D(int day, int hour = 0)
		{
			return new DateTime(2026, 12, day, hour, 0, 0);
		}

		/// <summary>
		/// A profile of entries "time, values…" in the stand-in's syntax.
		/// </summary>
		void Profile(string obis, params string[] entries)
		{
			// Each entry becomes struct(dt …), so the capture time is always the first element of
			// a row.
			for (int i = 0; i < entries.Length; i++)
				entries[i] = "struct(dt " + entries[i] + ")";
			meter.Set(obis, 7, 2, "array(" + string.Join(", ", entries) + ")");
		}

		/// <summary>
		/// The journal's events over a range, each "time|value|value…" as the host shows them.
		/// </summary>
		List<string> Events(JJournal journal, int source, DateTime from, DateTime to)
		{
			int id = journal.ItemID;
			// HashSet.Add returns false for a journal already added, so a second Events call on
			// the same journal does not add it to zmeter again.
			if (added.Add(journal))
				zmeter.AddItem(journal);
			int n;
			// The value count sizes every buffer below; the formats get 16 chars per value, filled
			// by GetEventValueDesc and used by Show for doubles.
			zmeter.Journal.GetEventValueCount(id, &n);
			EVENT_VALUE_DESC[] descs = new EVENT_VALUE_DESC[n];
			char* formats = stackalloc char[16 * n];
			for (int i = 0; i < n; i++)
			{
				EVENT_VALUE_DESC d = new EVENT_VALUE_DESC { DateFormat = formats + 16 * i };
				zmeter.Journal.GetEventValueDesc(id, i, &d);
				descs[i] = d;
			}
			uint count = 0;
			// Only the count comes back here; the events are then fetched one by one, by index 0
			// to count-1, with the same id and source.
			zmeter.Journal.GetJournalEvents(session, id, source, H(from), H(to), &count, null);
			List<string> events = new List<string>();
			EVENT_VALUE* values = stackalloc EVENT_VALUE[n];
			// One 256-byte slot per value, reused for every event.
			byte* buffers = (byte*)Marshal.AllocHGlobal(n * 256);
			try
			{
				for (int k = 0; k < count; k++)
				{
					// Zeroed per event, so a text shorter than the previous one still ends in a
					// null char.
					for (int i = 0; i < n * 256; i++)
						buffers[i] = 0;
					for (int i = 0; i < n; i++)
						values[i] = new EVENT_VALUE { ValueID = i, VBuffer = buffers + i * 256, VSize = 256 };
					DATETIME dt;
					zmeter.Journal.GetJournalEventDesc(id, source, k, &dt, values, (uint)n);
					string line = Tools.ToDateTime(dt).ToString("dd.MM HH:mm");
					for (int i = 0; i < n; i++)
						line += "|" + Show(descs[i], values[i].VBuffer);
					events.Add(line);
				}
			}
			finally
			{
				// Freed even when a call inside the loop throws.
				Marshal.FreeHGlobal((IntPtr)buffers);
			}
			return events;
		}

		static string Show(EVENT_VALUE_DESC desc, void* buffer)
		{
			// How a value is read from its buffer depends on the viewer type the journal declared
			// for it, not on the data.
			switch ((JEventValue.ViewerTypes)desc.type)
			{
			case JEventValue.ViewerTypes.Int64TextBox:
				return (*(long*)buffer).ToString();
			case JEventValue.ViewerTypes.DoubleTextBox:
				// The number format comes from the DateFormat text the description filled; the
				// voltage limits print as 250.0000 while a count prints as 12.00.
				return (*(double*)buffer).ToString(new string(desc.DateFormat));
			case JEventValue.ViewerTypes.DateTimePicker:
				return Tools.ToDateTime(*(DATETIME*)buffer).ToString("dd.MM HH:mm:ss");
			case JEventValue.ViewerTypes.ListBox:
				// desc.count bytes are written as digits side by side; in the input/output journal
				// each column is two bytes, shown as 01 or 10.
				string items = "";
				for (int i = 0; i < desc.count; i++)
					items += ((byte*)buffer)[i];
				return items;
			default:
				// Any other type is a null-terminated UTF-16 text, such as a caption like C10100.
				return new string((char*)buffer);
			}
		}

		[Fact]
		public void EventJournalGivesTheEventsOfTheRangeWithCaptionsAndTimes()
		{
			// The range 1–4 Dec keeps the 1 Dec and 3 Dec entries and drops 5 Dec. 90061 s shows
			// as 25:01:01 (25 × 3600 + 61), so hours do not wrap at 24.
			Profile("0.0.99.98.4.255", "2026-12-01T10:00:00, u16 1, u32 3725", "2026-12-03T08:00:00, u16 4, u32 90061", "2026-12-05T00:00:00, u16 2, u32 0");
			JJournal journal = Module1.CreateSpodesJournal4(2008, 10004, true);

			Assert.Equal(new[] { "01.12 10:00|C10300|1:02:05", "03.12 08:00|C10303|25:01:01" }, Events(journal, 0, D(1), D(4)));
			// A range after every entry gives no events.
			Assert.Empty(Events(journal, 0, D(6), D(9)));
		}

		[Fact]
		public void IndexedDevicesReadEntriesBackToTheRangesStart()
		{
			Profile("0.0.99.98.2.255", "2026-12-01T10:00:00, u16 1, u32 1", "2026-12-02T10:00:00, u16 3, u32 2", "2026-12-04T10:00:00, u16 99, u32 3");
			// Under device 4, the range 2–5 Dec drops the 1 Dec entry and keeps the entries of 2
			// and 4 Dec.
			Module1.CurrentDeviceID = 4;

			Assert.Equal(new[] { "02.12 10:00|C10252|0:00:02", "04.12 10:00|C10348|0:00:03" }, Events(Module1.CreateCe207SpodesJournal2(2014, 23112, true), 0, D(2), D(5)));
		}

		[Fact]
		public void EmptyJournalGivesNoEvents()
		{
			// An empty buffer yields zero events for both the plain and the Ce308 variant.
			meter.Set("0.0.99.98.7.255", 7, 2, "array()");

			Assert.Empty(Events(Module1.CreateSpodesJournal7(2025, 20947, true), 0, D(1), D(30)));
			Module1.CurrentDeviceID = 5;
			Assert.Empty(Events(Module1.CreateCe308SpodesJournal7(2026, 20947, true), 0, D(1), D(30)));
		}

		[Fact]
		public void FilteredJournalsKeepOnlyTheirEvents()
		{
			Profile("0.0.99.98.2.255", "2026-12-01T10:00:00, u16 2, u32 1", "2026-12-01T11:00:00, u16 3, u32 2", "2026-12-01T12:00:00, u16 16, u32 3");
			Profile("0.0.99.98.1.255", "2026-12-01T10:00:00, u16 37, u32 1", "2026-12-01T11:00:00, u16 5, u32 2", "2026-12-01T12:00:00, u16 36, u32 3");

			// The journals share profiles but each keeps only its own codes. The relay journal
			// keeps code 3 of profile 2, the current-off journal keeps code 37 of profile 1, and
			// the direction journal, read as source 1, keeps codes 5 and 36.
			Assert.Equal(new[] { "01.12 11:00|C10252|0:00:02" }, Events(Module1.CreateRelayJournal(2012, 20935, true), 0, D(1), D(2)));
			Assert.Equal(new[] { "01.12 10:00|C10186|0:00:01" }, Events(Module1.CreateCe207RelayCurrentOffJournal(2031, 20944, true), 0, D(1), D(2)));
			Assert.Equal(new[] { "01.12 11:00|C10154|0:00:02", "01.12 12:00|C10185|0:00:03" }, Events(Module1.CreateCe207DirectionJournal(2027, 20940, true), 1, D(1), D(2)));
		}

		[Fact]
		public void VoltageJournalShowsLimitsOrValueDepthAndDuration()
		{
			Profile("0.0.99.98.0.255", "2026-12-01T10:00:00, u16 1, u32 250, u32 253, u32 0, u32 60", "2026-12-01T11:00:00, u16 2, u32 180, u32 20, u32 12, u32 3600");

			// Code 1 fills the two limit columns and dashes the value, depth and count columns,
			// while code 2 does the reverse. The last u32 is the duration: 60 s gives 0:01:00 and
			// 3600 s gives 1:00:00.
			Assert.Equal(new[] { "01.12 10:00|C10100|250.0000|253.0000|----|----|----|0:01:00", "01.12 11:00|C10101|----|----|180.0000|20.0000|12.00|1:00:00" },
				Events(Module1.CreateVoltageJournal(2020, 10000, true), 0, D(1), D(2)));
		}

		[Fact]
		public void WriteJournalNamesTheEventAndItsSourceByTheSpodesVersion()
		{
			meter.Set("0.0.96.1.2.255", 1, 2, "oct \"CE2085:1\"");
			meter.Set("0.0.96.1.6.255", 1, 2, "oct \"2.0\"");
			// With software version 2.0 set above, code 60 with source 2 gets a caption for both.
			// Code 1024 with source 0 shows --- as its source.
			Profile("0.0.99.98.3.255", "2026-12-01T10:00:00, u16 60, u16 2, u32 5", "2026-12-01T11:00:00, u16 1024, u16 0, u32 6");

			Assert.Equal(new[] { "01.12 10:00|C23485|C4111|0:00:05", "01.12 11:00|C23960|---|0:00:06" }, Events(Module1.CreateWriteJournal(2011, 20934, true), 0, D(1), D(2)));
		}

		[Fact]
		public void CommunicationAndInputOutputJournalsDecodeTheirColumns()
		{
			Profile("0.0.99.98.5.255", "2026-12-01T10:00:00, u8 2, u8 1, u32 7, u32 61");
			Profile("0.0.99.98.10.255", "2026-12-01T10:00:00, u16 5, u32 2");

			Assert.Equal(new[] { "01.12 10:00|C10424|C4110|7|0:01:01" }, Events(Module1.CreateCe308CommEventsJournal5(2015, 10005, true), 0, D(1), D(2)));
			// u16 5 has bits 0 and 2 set, so those columns show 01; the other thirteen of the
			// sixteen columns show 10.
			Assert.Equal(new[] { "01.12 10:00|01|10|01|" + string.Concat(System.Linq.Enumerable.Repeat("10|", 13)) + "0:00:02" },
				Events(Module1.CreateInOutEventsJournal(2026, 10010, true), 0, D(1), D(2)));
		}

		[Fact]
		public void BitIndexedTimeAndTanJournalsDecodeTheirColumns()
		{
			Profile("0.0.99.98.16.255", "2026-12-01T10:00:00, u32 5, u32 1");
			Profile("0.0.99.98.18.255", "2026-12-01T10:00:00, u16 0, u32 2");
			Profile("0.0.99.98.13.255", "2026-12-01T10:00:00, dt 2026-12-01T09:59:30, u32 3");
			Profile("0.0.99.98.12.255", "2026-12-01T10:00:00, f32 0.75, u32 4");

			// u32 5 shows as 101, and u16 0 maps to a caption. The time-correction journal, read
			// as source 1, shows the logged time in full, and f32 0.75 prints as 0.7500.
			Assert.Equal(new[] { "01.12 10:00|101|0:00:01" }, Events(Module1.CreateEventBitsJournal(2036, 23113, true), 0, D(1), D(2)));
			Assert.Equal(new[] { "01.12 10:00|C20958|0:00:02" }, Events(Module1.CreateCe207IndexedJournal18(2040, 20957, true), 0, D(1), D(2)));
			Assert.Equal(new[] { "01.12 10:00|01.12.2026 09:59:30|0:00:03" }, Events(Module1.CreateTimeCorrectionJournal(2010, 23106, true), 1, D(1), D(2)));
			Assert.Equal(new[] { "01.12 10:00|0.7500|0:00:04" }, Events(Module1.CreateTanLimitJournal(2022, 20946, true), 1, D(1), D(2)));
		}

		[Fact]
		public void QualityJournalsDecodeTheirEntries()
		{
			Profile("0.0.99.98.9.255", "2026-12-01T10:00:00, u8 3, u32 4", "2026-12-01T11:00:00, u8 0, u32 5");
			Profile("0.0.99.98.26.255", "2026-12-01T10:00:00, dt 2026-12-01T10:00:30, u16 2305, u16 2290, u16 2310, u16 12, u16 30");
			Profile("0.0.99.98.27.255", "2026-12-01T10:00:00, dt 2026-12-01T10:00:02");
			Profile("0.0.99.98.28.255", "2026-12-01T00:00:00, u32 3725, u16 7");

			// The quality journal shows the u8 as an eleven-character flag text. The voltage
			// journal shows its u16s unscaled (2305 gives 2305.000), and break times of 3725 s
			// show as 1:02:05.
			Assert.Equal(new[] { "01.12 10:00|00010000000|0:00:04", "01.12 11:00|10000000000|0:00:05" }, Events(JournalQual.CreateJournal(2002), 0, D(1), D(2)));
			Assert.Equal(new[] { "01.12 10:00|01.12 10:00:30|2305.000|2290.000|2310.000|12.000|30.00" }, Events(JournalsQualityNewGost.CreateJournalUpU(2004, 20001), 0, D(1), D(2)));
			Assert.Equal(new[] { "01.12 10:00|01.12 10:00:02" }, Events(JournalsQualityNewGost.CreateJournalBreakU(2005, 20002), 0, D(1), D(2)));
			Assert.Equal(new[] { "01.12 00:00|1:02:05" }, Events(JournalsQualityNewGost.CreateJournalBreakTimes(2007, 20036), 0, D(1), D(2)));
			Assert.Equal(new[] { "01.12 00:00|7" }, Events(JournalsQualityNewGost.CreateJournalBreakCounts(2006, 20037), 0, D(1), D(2)));
			// Another journal from the same factory, read over a range with no entries, gives
			// none.
			Assert.Empty(Events(JournalsQualityNewGost.CreateJournalUpU(2014, 20001), 0, D(2), D(3)));
		}

		[Fact]
		public void BeginYearJournalPlacesEachObjectsValueByTheProfilesColumns()
		{
			// Settings go to a fresh temp file with an empty list, so the test starts with no
			// stored meter settings.
			CosemConst.MeterSettList.FileName = System.IO.Path.GetTempFileName();
			CosemConst.MeterSettList.Settings.SList.Clear();
			meter.Set("0.0.96.1.1.255", 1, 2, "oct \"Oblatia\"");
			meter.Set("0.0.96.1.2.255", 1, 2, "oct \"CE2085:1\"");
			meter.Set("1.0.1.8.0.255", 3, 3, "struct(i8 0, enum 30)");
			meter.Set("1.0.1.8.1.255", 3, 3, "struct(i8 1, enum 30)");
			// Profile columns are the clock, 1.0.1.8.1, 1.0.1.8.0, then 0.0.96.8.2; the journal
			// places each value by matching these, not by position.
			meter.Set("0.0.99.98.14.255", 7, 3, "array(struct(u16 8, hex 0000010000FF, i8 2, u16 0), struct(u16 3, hex 0100010801FF, i8 2, u16 0), struct(u16 3, hex 0100010800FF, i8 2, u16 0), struct(u16 3, hex 0000600802FF, i8 2, u16 0))");
			Profile("0.0.99.98.14.255", "2027-01-01T00:00:00, u32 5000, u32 1234567, u32 3725");

			// Source 1 over 31 Dec to 2 Jan; the single 1 Jan entry is split into its columns.
			string[] columns = Events(Module1.CreateBeginYearJournal(2019, 23111, true), 1, new DateTime(2026, 12, 31), new DateTime(2027, 1, 2))[0].Split('|');
			// Column 1 is 1.0.1.8.0, so 1234567 × 10^0 / 1000 = 1234.567. Column 2 is 1.0.1.8.1,
			// so 5000 × 10^1 / 1000 = 50. Column 3 shows 0.0000, and the 3725 s of the last
			// profile column land in column 43 as 1:02:05.
			Assert.Equal(new[] { "01.01 00:00", "1234.5670", "50.0000", "0.0000" }, new[] { columns[0], columns[1], columns[2], columns[3] });
			Assert.Equal("1:02:05", columns[43]);
		}
	}
}
