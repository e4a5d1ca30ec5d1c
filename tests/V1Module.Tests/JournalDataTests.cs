/*
 * Checks what the host sees when it reads journal events and data values from a meter whose
 * request answers each test puts in Meter.Table. The constructor resets the shared Meter state and
 * loads the module. Events and Data then call the meter's Journal and Data sections the same way
 * the host does. Show and Values turn the filled buffers into short strings, so each test can
 * compare them to one expected line. Caption writes "C" and the caption id as text, which is why
 * expected journal texts contain values such as "C5353".
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using IecProt;
using Xunit;
using Zaltetra;
using Zaltetra.Data;
using Zaltetra.Journal;
using static ce308.Prot;

namespace V1Module.Tests
{
	/// <summary>
	/// The v1 module's journals and data read as the host reads them, from the IEC meter stand-in
	/// holding the records each test puts in it.
	/// </summary>
	public unsafe class JournalDataTests
	{
		/// <summary>
		/// xUnit creates a new class instance for each test, so items added with AddItem last only
		/// for that test.
		/// </summary>
		ZALTETRA_Meter meter = new ZALTETRA_Meter();
		/// <summary>
		/// Every test's setup assigns this one shared delegate instance to Tools.CaptionText.
		/// </summary>
		static readonly Tools.GetCaptionTextHandler Captions = Caption;

		static int Caption(byte type, int id, char* text, uint length, char* res, uint resLength)
		{
			// Writes caption id 5353 as "C5353". Because of this, the expected strings show which
			// caption a record chose, not its text.
			Tools.StrToWchar("C" + id, text);
			return 0;
		}

		public JournalDataTests()
		{
			// Meter's settings and table are static and shared by all tests, so each test starts
			// by clearing them.
			Meter.Address = "";
			Meter.GroupRead = false;
			Meter.Table.Clear();
			// Ce308 setup answer. ProtTests.ScsdIntoCssd shows its fields being copied into
			// dll.Info.Skop.
			Meter.Table["SCSD_()"] = "(15,1,3081,0,6,0)";
			Tools.CaptionText = Captions;
			// Data closes the session through dll.CloseSes when GetData reports it left one open.
			ModuleSession.Close = s => dll.CloseSes();
			// The module loads its communication library from the test assembly's path and must
			// return 0 for the tests to run.
			fixed (char* file = typeof(Meter).Assembly.Location)
				Assert.Equal(0, dll.LoadComm(file));
		}

		static DateTime D(int month, int day, int hour = 0)
		{
			// The year is fixed at 2021, so tests give only month, day and hour.
			return new DateTime(2021, month, day, hour, 0, 0);
		}

		/// <summary>
		/// A meter time stamp: seconds from 2000 as 32-bit hex.
		/// </summary>
		static string T(DateTime dt)
		{
			// For example, 2000-01-02 is 86400 seconds after 2000-01-01, which gives "00015180".
			return ((uint)(dt - new DateTime(2000, 1, 1)).TotalSeconds).ToString("X8");
		}

		static DATETIME H(DateTime dt)
		{
			DATETIME h;
			// Converts to the host's DATETIME struct, as GetJournalEvents and DATA.DT expect.
			Tools.SetDateToBuffer(&h, dt);
			return h;
		}

		/// <summary>
		/// A source's events over a range, each "time|value|value…" as the host shows them.
		/// </summary>
		List<string> Events(int journal, int source, DateTime from, DateTime to)
		{
			int n;
			// Asks the journal how many values each event has. This count n sizes every buffer
			// below.
			meter.Journal.GetEventValueCount(journal, &n);
			EVENT_VALUE_DESC[] descs = new EVENT_VALUE_DESC[n];
			// Each descriptor gets its own 16-char area for the format text that GetEventValueDesc
			// writes.
			char* formats = stackalloc char[16 * n];
			for (int i = 0; i < n; i++)
			{
				EVENT_VALUE_DESC d = new EVENT_VALUE_DESC { DateFormat = formats + 16 * i };
				meter.Journal.GetEventValueDesc(journal, i, &d);
				descs[i] = d;
			}
			uint count = 0;
			// This first call only counts the source's events in the range. The events are then
			// fetched one by one by index k.
			meter.Journal.GetJournalEvents(new SESSION(), journal, source, H(from), H(to), &count, null);
			List<string> events = new List<string>();
			EVENT_VALUE* values = stackalloc EVENT_VALUE[n];
			// Each value gets 1024 bytes, at offset i * 1024.
			byte* buffers = (byte*)Marshal.AllocHGlobal(n * 1024);
			try
			{
				for (int k = 0; k < count; k++)
				{
					// All buffers are zeroed before each event. Otherwise a shorter string or list
					// could carry over bytes from the event before it.
					for (int i = 0; i < n * 1024; i++)
						buffers[i] = 0;
					for (int i = 0; i < n; i++)
						values[i] = new EVENT_VALUE { ValueID = i, VBuffer = buffers + i * 1024, VSize = 1024 };
					DATETIME dt;
					// Fills the time and all n values of event k. The line then starts with the
					// time, followed by each value after a "|".
					meter.Journal.GetJournalEventDesc(journal, source, k, &dt, values, (uint)n);
					string line = Tools.ToDateTime(dt).ToString("dd.MM.yyyy HH:mm:ss");
					for (int i = 0; i < n; i++)
						line += "|" + Show(descs[i], values[i].VBuffer);
					events.Add(line);
				}
			}
			finally
			{
				Marshal.FreeHGlobal((IntPtr)buffers);
			}
			return events;
		}

		static string Show(EVENT_VALUE_DESC desc, void* buffer)
		{
			switch ((JEventValue.ViewerTypes)desc.type)
			{
			case JEventValue.ViewerTypes.Int64TextBox:
				return (*(long*)buffer).ToString();
			case JEventValue.ViewerTypes.DoubleTextBox:
				// A non-empty format from the descriptor is applied to the double in invariant
				// culture, as in "230.00". An empty one gives the default text.
				return (*(double*)buffer).ToString(desc.DateFormat[0] == 0 ? "" : new string(desc.DateFormat), System.Globalization.CultureInfo.InvariantCulture);
			case JEventValue.ViewerTypes.DateTimePicker:
				return Tools.ToDateTime(*(DATETIME*)buffer).ToString("dd.MM.yyyy HH:mm:ss.fff");
			case JEventValue.ViewerTypes.ListBox:
				string items = "";
				// Each of desc.count bytes is written in decimal with no separator. For example,
				// bytes 0,1,0,0,1 give "01001".
				for (int i = 0; i < desc.count; i++)
					items += ((byte*)buffer)[i];
				return items;
			default:
				// Any other viewer type is read as a null-terminated wide string.
				return new string((char*)buffer);
			}
		}

		[Fact]
		public void LogJournalsGiveTheirLogsRecordsInTheRange()
		{
			// GELUP(2,k) and GELUP(1,k) answers are the records of the two logs, in the order the
			// journals request them.
			Meter.Table["GELUP(2,1)"] = "(0005-14-0003," + T(D(3, 5, 12)) + ",02,)";
			Meter.Table["GELUP(2,2)"] = "(0004-1C-0002," + T(D(3, 4)) + ",05,0000000A)";
			Meter.Table["GELUP(2,3)"] = "(0003-0B-0001," + T(D(3, 3)) + ",03,000001F4)";
			Meter.Table["GELUP(2,4)"] = "(0002-14-0001," + T(D(3, 1)) + ",00,)";
			Meter.Table["GELUP(2,5)"] = "(0001)";
			Meter.Table["GELUP(1,1)"] = "(0009-02-0001," + T(D(3, 5, 10)) + ",40,0A3B5C00)";
			Meter.Table["GELUP(1,2)"] = "(0008)";
			meter.AddItem(v1.JJournalsDlmsV1.CreateJournalTimeSync(505));
			meter.AddItem(v1.JJournalsDlmsV1.CreateJournalElPl(512));
			meter.AddItem(v1.JJournalsDlmsV1.CreateJournalQual_UnderVoltaQ(532));

			// The range 2–6 March takes only the 5 March 12:00 record of source 1. Widening it to
			// start on 1 March also takes the 00:00 record of that day, giving 2 in the next line.
			Assert.Equal(new[] { "05.03.2021 12:00:00|3|C5353" }, Events(505, 1, D(3, 2), D(3, 6)));
			Assert.Equal(2, Events(505, 1, D(3, 1), D(3, 6)).Count);
			Assert.StartsWith("05.03.2021 10:00:00|1|C5030 ", Events(505, 0, D(3, 1), D(3, 6))[0]);
			Assert.Equal(new[] { "04.03.2021 00:00:00|2|01001|10" }, Events(512, 56, D(3, 1), D(3, 6)));
			Assert.Equal(new[] { "03.03.2021 00:00:00|1|C7866|C7857; C1211; C1212; C7865 0:00:05.000" }, Events(532, 0, D(3, 1), D(3, 6)));
			// A range with no records returns no events at all.
			Assert.Empty(Events(505, 1, D(4, 1), D(5, 1)));
		}

		[Fact]
		public void CachesGiveAllTheirRecords()
		{
			Meter.Table["GELUP(2,1)"] = "(0005-14-0003," + T(D(3, 5, 12)) + ",02,)";
			Meter.Table["GELUP(2,2)"] = "(0004)";
			// GLLUP answers feed journal 525, and GELUP(2,k) answers feed the cache journal 600.
			Meter.Table["GLLUP(0,1)"] = "(0002-21-0007," + T(D(3, 4)) + ",C0,)";
			Meter.Table["GLLUP(0,2)"] = "(0001-01-0001," + T(D(2, 1)) + ",00,)";
			meter.AddItem(v1.JournalCash.GetEventJournal(600));
			meter.AddItem(v3.JournalCashSpodes.GetJournal(525));

			Assert.Equal(new[] { "05.03.2021 12:00:00|5|C4848|3|C5353" }, Events(600, 0, D(3, 1), D(3, 6)));
			Assert.Equal(new[] { "04.03.2021 00:00:00|2|C3492|C5004|7|000100|0000" }, Events(525, 0, D(3, 1), D(3, 6)));
		}

		[Fact]
		public void QualityJournalsReadByNameInGroupsOrBatches()
		{
			Meter.Table["LLQ01()"] = "(2," + T(D(3, 5)) + ",23000,5,3E8,7D0,BB8,FA0,1388,64)";
			Meter.Table["LLQ07(1,50)"] = "(1," + T(D(3, 4)) + "," + T(D(3, 4, 1)) + ",3E8,7D0,BB8,FA0,1F4,0,19)";
			Meter.Table["LLQ09(1,50)"] = "(3," + T(D(3, 1)) + ",E10,2,15.03.21)";
			meter.AddItem(v3.JournalsQualityNewGost.CreateJournalDiffU_308(526));
			meter.AddItem(v3.JournalsQualityNewGost.CreateJournalUpU(527));
			meter.AddItem(v3.JournalsQualityNewGost.CreateJournalMonthsViolationCount(530));

			// With GroupRead on, journal 526 gets its answer through a group read. The later
			// journals are read name by name.
			Meter.GroupRead = true;
			Assert.Equal(new[] { "05.03.2021 00:00:00|05.03.2021 00:00:00.050|100000|00|230.00|1.000|2.000|3.000|4.000|5.000|1.00|000|2" },
				Events(526, 0, D(3, 1), D(3, 6)));
			Meter.GroupRead = false;
			Assert.Equal(new[] { "04.03.2021 00:00:00|04.03.2021 00:00:00.000 - 04.03.2021 01:00:00.250|1.000|2.000|3.000|4.000|5.00" },
				Events(527, 0, D(3, 1), D(3, 6)));
			// The source record's time on 1 March is outside neither range. The range starting in
			// February takes it, and its date field becomes the two billing dates shown.
			Assert.Equal(new[] { "01.03.2021 00:00:00|2|C20026 15.02.2021 00:00 C20027 15.03.2021 00:00|3" }, Events(530, 0, D(2, 1), D(3, 6)));
			// a billing day past the end of the month before: that month's last day
			Meter.Table["LLQ09(1,50)"] = "(3," + T(D(3, 1)) + ",E10,2,31.03.21)";
			Assert.Equal(new[] { "01.03.2021 00:00:00|2|C20026 28.02.2021 00:00 C20027 28.03.2021 00:00|3" }, Events(530, 0, D(2, 1), D(3, 6)));
			// Journal 527's only record is on 4 March, so a range starting on 5 March is empty.
			Assert.Empty(Events(527, 0, D(3, 5), D(3, 6)));
		}

		/// <summary>
		/// The values of channels × tariffs of a data page at one time, as the host asks for them
		/// (state int.MinValue: not read), after the page's description.
		/// </summary>
		DATA[] Data(int dataID, DateTime dt, int[] channels, int tariffs)
		{
			DATA_DESC desc;
			// GetDataDesc is called before GetData, just as the host reads the page description
			// first.
			meter.Data.GetDataDesc(dataID, &desc);
			DATA[] datas = new DATA[channels.Length * tariffs];
			for (int i = 0; i < datas.Length; i++)
				datas[i] = new DATA { DataID = dataID, MCID = channels[i / tariffs], TariffID = i % tariffs, State = int.MinValue, DT = H(dt) };
			bool isOpen = false;
			fixed (DATA* p = datas)
				meter.Data.GetData(new SESSION(), p, (uint)datas.Length, null, &isOpen);
			// If GetData left a session open, it is closed here so the next call starts without
			// one.
			if (isOpen)
				dll.CloseSes();
			return datas;
		}

		static string Values(DATA[] datas)
		{
			List<string> values = new List<string>();
			foreach (DATA d in datas)
				values.Add(d.State == int.MinValue ? "-" : d.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + (d.State == 0 ? "" : "/" + d.State));
			return string.Join(" ", values);
		}

		static string Answers(int first, int count)
		{
			string answer = "";
			// For example, Answers(0, 3) gives "(0)(1)(2)". These are numbered answers whose
			// position shows which one an item took.
			for (int i = 0; i < count; i++)
				answer += "(" + (first + i) + ")";
			return answer;
		}

		[Fact]
		public void EnergiesCurrentArchivesAndMaxima()
		{
			Meter.Table["ECRPE()"] = "(100.5)(60.25)(40.25)";
			Meter.Table["ECRQI()"] = "(7)";
			// Supplies 36 numbered answers for each archive request.
			Meter.Table["0010(0321,3)"] = Answers(0, 36);
			Meter.Table["0011(050321,3)"] = Answers(100, 36);
			Meter.Table["MXMPI(0321)"] = "(5.5)(3.5)";
			meter.AddItem(new v1.ReadDataCurrent().CreateItemCuba(8, 1307));
			v1.ReadDataArhiv archives = new v1.ReadDataArhiv();
			meter.AddItem(archives.CreateItemCuba(9, 1301, 4, 3, true));
			meter.AddItem(archives.CreateItemCuba(10, 1303, 5, 3, true));
			meter.AddItem(new v1.ReadDataMax().CreateItemSPODES(15, 1306));

			// Channel 0 takes the three ECRPE answers for tariffs 0–2. Channel 3 takes ECRQI's one
			// answer for tariff 0 and leaves tariffs 1 and 2 unread.
			Assert.Equal("100.5 60.25 40.25 7 - -", Values(Data(8, D(3, 5), new[] { 0, 3 }, 3)));
			// The expected values show each requested channel starting 9 answers after the one
			// before: channel 2 at 18 and channel 3 at 27.
			Assert.Equal("0 1 18 19 27 28", Values(Data(9, D(3, 1), new[] { 0, 2, 3 }, 2)));
			Assert.Equal("109 110", Values(Data(10, D(3, 5), new[] { 1 }, 2)));
			Assert.Equal("- - 5.5 3.5", Values(Data(15, D(3, 1), new[] { 0, 1 }, 2)));
			// A date with no table answer leaves both entries unread.
			Assert.Equal("- -", Values(Data(9, D(4, 1), new[] { 0 }, 2)));
		}

		[Fact]
		public void ProfileByIntervalsWithTheirQuality()
		{
			Meter.Table["PROFI()"] = "(1E:01.02.03.04.05.06)";
			// PRF00 answers for 5 March give the half-hour intervals of channel 1. The second
			// answer carries a state besides its value.
			Meter.Table["PRF00(050321)"] = "(1.5)(2.5,2)";
			meter.AddItem(new v1.ReadDataPrfSpds().CreateItem(18, 7910, true));
			DATA[] taver = Data(18, D(3, 5, 1), new[] { 0 }, 1);
			DATA[] first = Data(18, D(3, 5).AddMinutes(30), new[] { 1 }, 1);
			DATA[] second = Data(18, D(3, 5, 1), new[] { 1 }, 1);
			DATA[] missing = Data(18, D(3, 5, 2), new[] { 1 }, 1);
			// Channel 0 gives the interval length 30. The 2:00 interval has no answer, so it comes
			// back as 0 with state 1.
			Assert.Equal("30 1.5 2.5/16 0/1", Values(new[] { taver[0], first[0], second[0], missing[0] }));

			MC_INFO info = new MC_INFO { DataID = 18, MCID = 2 };
			bool isOpen = false;
			// The channel's quality type is read separately from its values, through GetMCInfo.
			meter.Data.GetMCInfo(new SESSION(), &info, 1, null, &isOpen);
			Assert.Equal(3, info.PQType);
		}

		[Fact]
		public void QualityInOneGroupOrNameByName()
		{
			Meter.Table["Q2401()"] = "(230.5)";
			Meter.Table["Q2402()"] = "(229.75)";
			Meter.Table["Q10817()"] = "(49.9)";
			v1.ReadDataQual quality = new v1.ReadDataQual();
			meter.AddItem(quality.CreateItemCe308Spds(16));
			meter.AddItem(quality.CreateQualityItem(30));

			// In group mode, both answered names fill channels 0 and 1. Channel 2 has no answer
			// and stays "-".
			Meter.GroupRead = true;
			Assert.Equal("230.5 229.75 -", Values(Data(16, D(3, 5), new[] { 0, 1, 2 }, 1)));
			Meter.GroupRead = false;
			// Read name by name, only the Q10817 answer is present, so channel 1 stays unread.
			Assert.Equal("49.9 -", Values(Data(30, D(3, 5), new[] { 0, 1 }, 1)));
		}
	}
}
