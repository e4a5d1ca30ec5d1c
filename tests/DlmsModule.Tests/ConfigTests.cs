/*
 * Reads and writes the DLMS module's configuration pages against the simulated meter. Each test
 * seeds meter objects with meter.Set (logical name, class, attribute, typed text), builds one
 * config item, and runs reads and writes through Execute. It then checks both the texts returned
 * and what meter.Show reports the meter holds. Checks the module makes before it asks the meter
 * surface as an Exception whose message is matched, and the meter's value is then confirmed
 * unchanged. The assembly attribute runs tests one at a time because they share one meter.
 */
using System;
using System.Linq;
using dlms_vers;
using dlms_vers_v3;
using Xunit;
using Zaltetra;
using Zaltetra.Config;

// the test classes share the one meter stand-in and protocol
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DlmsModule.Tests
{
	/// <summary>
	/// The configuration pages of the DLMS module read and written through the framework's
	/// ConfigSection.ExecuteValue as the host calls it, against the meter stand-in (address 17,
	/// password "12345678").
	/// </summary>
	public unsafe class ConfigTests : StandInMeterTest
	{
		/// <summary>
		/// A value the host asks for: group, parameter, value, its VType (0 integer, 1 real,
		/// 2 date, 3 text, 4 flags with Size of them) and, for a write, its text.
		/// </summary>
		struct V
		{
			public int G, P, I, T, Size;
			/// <summary>
			/// The text to write; it stays null for a value that is only read.
			/// </summary>
			public string W;
		}

		/// <summary>
		/// Defaults to value 0, VType 0 (integer) and VSize 64.
		/// </summary>
		static V Val(int g, int p, int i = 0, int t = 0, string w = null, int size = 64)
		{
			return new V { G = g, P = p, I = i, T = t, W = w, Size = size };
		}

		/// <summary>
		/// Runs the host's read (action 0) or write (1) of the values on the item and gives each
		/// value's text (a date as yyyy-MM-dd HH:mm), null for a value the module did not fill.
		/// </summary>
		string[] Execute(ConfigItem item, byte action, string password, params V[] vals)
		{
			// Each call gets its own section holding only this item.
			ConfigSection section = new ConfigSection();
			section.AddItem(item);
			VALUE* values = (VALUE*)Alloc(sizeof(VALUE) * vals.Length);
			for (int i = 0; i < vals.Length; i++)
			{
				// Every value gets a 128-byte buffer whatever its VSize, and ConfigID ties it to
				// the item.
				values[i] = new VALUE { ConfigID = item.ItemID, GroupID = vals[i].G, ParameterID = vals[i].P, ValueID = vals[i].I, VType = (byte)vals[i].T, VSize = (uint)vals[i].Size, VBuffer = (void*)Alloc(128) };
				if (vals[i].W != null)
				{
					// VType 2 takes a parsed date; every other type takes the text. The value's
					// State is set to 0 only when it carries a write text.
					if (vals[i].T == 2)
						CfgValue.SetDate(&values[i], DateTime.Parse(vals[i].W));
					else
						CfgValue.SetText(&values[i], vals[i].W);
					values[i].State = 0;
				}
			}
			// Reads pass a null password; writes pass one, and the meter refuses a wrong one.
			section.ExecuteValue(new SESSION { dAddress = 17, UserPass = (char*)Alloc(password) }, action, values, (uint)vals.Length, null);
			string[] texts = new string[vals.Length];
			for (int i = 0; i < vals.Length; i++)
				texts[i] = values[i].State != 1 ? null : vals[i].T == 2 ? CfgValue.GetDate(&values[i]).ToString("yyyy-MM-dd HH:mm") : CfgValue.GetText(&values[i]);
			return texts;
		}

		[Fact]
		public void TimeZonePageReadsWritesAndRefusesWithoutPassword()
		{
			meter.Set("0.0.1.0.0.255", 8, 3, "i16 -180");
			ConfigItem item = new CTimeZone(1, 1, true);
			Assert.Equal(new[] { "-180" }, Execute(item, 0, null, Val(0, 0)));
			// Writing 60 stores i16 60. The write with 87654321 throws a message containing
			// "password" and leaves 60 in place.
			Execute(item, 1, "12345678", Val(0, 0, 0, 0, "60"));
			Assert.Equal("i16 60", meter.Show("0.0.1.0.0.255", 3));
			Assert.Equal(new[] { "60" }, Execute(item, 0, null, Val(0, 0)));

			Exception e = Assert.Throws<Exception>(() => Execute(item, 1, "87654321", Val(0, 0, 0, 0, "0")));
			Assert.Contains("password", e.Message);
			Assert.Equal("i16 60", meter.Show("0.0.1.0.0.255", 3));

			// daylight saving: switched on, its begin (month, day, hour); the billing day
			meter.Set("0.0.1.0.0.255", 8, 5, "hex FFFF03FF0702000000800000");
			meter.Set("0.0.1.0.0.255", 8, 8, "bool 1");
			meter.Set("0.0.15.0.0.255", 22, 4, "array(struct(hex 00000000, hex FFFFFF01FF))");
			ConfigItem dst = new CItem_x07_TimeSwitch(2), billing = new CItem_x07_BilingDate(3);
			// Values (0,1,0) to (0,1,2) are month, day and hour; the write changes the day to 31
			// and the hour to 3, and the month stays 3.
			Assert.Equal(new[] { "1", "3", "255", "2" }, Execute(dst, 0, null, Val(0, 0), Val(0, 1, 0), Val(0, 1, 1), Val(0, 1, 2)));
			Execute(dst, 1, "12345678", Val(0, 1, 1, 0, "31"), Val(0, 1, 2, 0, "3"));
			Assert.Equal(new[] { "3", "31", "3" }, Execute(dst, 0, null, Val(0, 1, 0), Val(0, 1, 1), Val(0, 1, 2)));
			// The billing day written as 254 reads back as 254.
			Execute(billing, 1, "12345678", Val(0, 0, 0, 0, "254"));
			Assert.Equal(new[] { "254" }, Execute(billing, 0, null, Val(0, 0)));
		}
	

		[Fact]
		public void TariffPagesReadCalendarAndWritePassiveTables()
		{
			// Seeds the active calendar in attributes 3 to 5, empty passive tables in 7 to 9, and
			// an all-FF activation date in 10.
			meter.Set("0.0.13.0.0.255", 20, 3, "array(struct(oct \"1\", hex FFFF0301FF000000FF8000FF, oct \"1\"))");
			meter.Set("0.0.13.0.0.255", 20, 4, "array(struct(oct \"1\", u8 1, u8 1, u8 1, u8 1, u8 1, u8 2, u8 2))");
			meter.Set("0.0.13.0.0.255", 20, 5, "array(struct(u8 1, array(struct(hex 07000000, hex 00000A0064FF, u16 1), struct(hex 17000000, hex 00000A0064FF, u16 2))))");
			meter.Set("0.0.13.0.0.255", 20, 7, "array()");
			meter.Set("0.0.13.0.0.255", 20, 8, "array()");
			meter.Set("0.0.13.0.0.255", 20, 9, "array()");
			meter.Set("0.0.13.0.0.255", 20, 10, "hex FFFFFFFFFFFFFFFFFF8000FF");

			// the active seasons with the days of their week, and a day's switches
			Assert.Equal(new[] { "1", "2000-03-01 00:00", "1", "2", "0" }, Execute(new dlms_vers_v1.CSesonsItem(1, 0), 0, null,
				Val(0, 0, 0), Val(0, 0, 1, 2), Val(0, 0, 2), Val(0, 0, 8), Val(0, 1, 0)));
			// The day profile's two switches read as 07:00 with tariff 1 and 23:00 with tariff 2;
			// the fifth value reads 0.
			Assert.Equal(new[] { "07:00", "1", "23:00", "2", "0" }, Execute(new dlms_vers_v1.CGrfItem(1, 0), 0, null,
				Val(0, 0, 0, 2), Val(0, 0, 1), Val(0, 0, 2, 2), Val(0, 0, 3), Val(0, 0, 5)).Select(t => t.Length > 5 ? t.Substring(11) : t).ToArray());

			// the passive day, season and week written and read back; the activation date set
			ConfigItem grf = new dlms_vers_v1.CGrfItem(1, 1), seasons = new dlms_vers_v1.CSesonsItem(2, 1, true);
			// Only the passive day table, attribute 9, changes: one switch at 08:30 with tariff 3.
			Execute(grf, 1, "12345678", Val(0, 0, 0, 2, "2000-01-01 08:30"), Val(0, 0, 1, 0, "3"));
			Assert.Equal("array(struct(u8 1, array(struct(hex 081E0000, hex 00000A0064FF, u16 3))))", meter.Show("0.0.13.0.0.255", 9));
			// The nine values are the season number, its start date, and seven values of 1; the
			// week written to attribute 8 holds 1 for every day.
			V[] season = { Val(0, 0, 0, 0, "1"), Val(0, 0, 1, 2, "2000-04-15 00:00"), Val(0, 0, 2, 0, "1"), Val(0, 0, 3, 0, "1"), Val(0, 0, 4, 0, "1"), Val(0, 0, 5, 0, "1"), Val(0, 0, 6, 0, "1"), Val(0, 0, 7, 0, "1"), Val(0, 0, 8, 0, "1") };
			Execute(seasons, 1, "12345678", season);
			Assert.Equal("array(struct(hex 31, u8 1, u8 1, u8 1, u8 1, u8 1, u8 1, u8 1))", meter.Show("0.0.13.0.0.255", 8));
			Assert.Equal(new[] { "1", "2000-04-15 00:00" }, Execute(seasons, 0, null, Val(0, 0, 0), Val(0, 0, 1, 2)));
			// Writes the activation flag and date, then reads the same item back.
			Execute(new dlms_vers_v1.CActivateTarifItem(3, true), 1, "12345678", Val(0, 0, 0, 0, "1"), Val(0, 0, 1, 2, "2027-01-01 00:00"));
			Assert.Equal(new[] { "1", "2027-01-01 00:00" }, Execute(new dlms_vers_v1.CActivateTarifItem(3, true), 0, null, Val(0, 0, 0), Val(0, 0, 1, 2)));

			// a season without a day profile, and two tariffs at one time, stop before the meter is asked
			season[8] = Val(0, 0, 8, 0, "0");
			Assert.Contains("суточное", Assert.Throws<Exception>(() => Execute(seasons, 1, "12345678", season)).Message);
			Assert.Contains("тариф", Assert.Throws<Exception>(() => Execute(grf, 1, "12345678", Val(0, 0, 0, 2, "2000-01-01 08:30"), Val(0, 0, 1, 0, "3"), Val(0, 0, 2, 2, "2000-01-01 08:30"), Val(0, 0, 3, 0, "4"))).Message);
			Assert.Equal("array(struct(u8 1, array(struct(hex 081E0000, hex 00000A0064FF, u16 3))))", meter.Show("0.0.13.0.0.255", 9));
		}
	

		[Fact]
		public void RelayPageReadsAndWritesModesControlAndArbitrator()
		{
			meter.Set("0.0.96.4.2.255", 1, 2, "struct(u8 2, u8 3)");
			meter.Set("0.0.96.3.2.255", 1, 2, "u8 0");
			meter.Set("0.1.96.3.10.255", 70, 4, "enum 4");
			meter.Set("0.0.96.4.4.255", 1, 2, "u8 1");
			meter.Set("0.1.96.3.10.255", 12, 3, "array(bits 10000000)");
			meter.Set("0.1.96.3.10.255", 12, 4, "array(struct(u16 1, u16 4))");
			meter.Set("0.1.96.3.10.255", 12, 5, "array(bits 01000000)");
			ConfigItem relay = new CItem_x07_Relay(1, 1, true, RELAY_INDEXES.RELE1);
			// Ten values come from four groups, read from the relay's mode pair, its state, the
			// disconnect mode, and the arbitrator's arrays; the last is four flags shown as a bit
			// string.
			Assert.Equal(new[] { "2", "3", "0", "4", "1", "1", "0", "1", "4", "01000000" }, Execute(relay, 0, null,
				Val(0, 0), Val(0, 1), Val(1, 0), Val(2, 0), Val(2, 1), Val(3, 0, 0), Val(3, 0, 1), Val(3, 0, 2), Val(3, 0, 3), Val(3, 0, 4, 3)));

			// Writing 5 changes only the second byte of the mode pair. 129 becomes the enum at
			// class 70 attribute 4, and value (3,0,1) sets the second bit, giving 11000000.
			Execute(relay, 1, "12345678", Val(0, 1, 0, 0, "5"), Val(1, 0, 0, 0, "1"), Val(2, 0, 0, 0, "129"), Val(3, 0, 1, 0, "1"), Val(3, 0, 3, 0, "8"));
			Assert.Equal("struct(u8 2, u8 5)", meter.Show("0.0.96.4.2.255", 2));
			Assert.Equal("u8 1", meter.Show("0.0.96.3.2.255", 2));
			Assert.Equal("enum 129", meter.Show("0.1.96.3.10.255", 4));
			Assert.Equal("array(bits 11000000)", meter.Show("0.1.96.3.10.255/12", 3));
			Assert.Equal("array(struct(u16 1, u16 8))", meter.Show("0.1.96.3.10.255/12", 4));

			// telemetry mode without its channel stops before the meter is asked
			Assert.Contains("телеметрии", Assert.Throws<Exception>(() => Execute(relay, 1, "12345678", Val(0, 0, 0, 0, "2"), Val(0, 1, 0, 0, "255"))).Message);
			Assert.Equal("struct(u8 2, u8 5)", meter.Show("0.0.96.4.2.255", 2));
		}

		[Fact]
		public void PortPageReadsAndWritesSetupsAndRefusesReadOnlyAndTooFastSpeed()
		{
			meter.Set("0.0.20.0.0.255", 19, 2, "enum 1");
			meter.Set("0.0.135.210.0.255", 1, 2, "u8 2");
			// The fourth argument marks the address attribute, which the later write of value
			// (0,2) is refused on with "denies".
			meter.Set("0.0.22.0.0.255", 23, 9, "u16 16", true);
			meter.Set("0.0.22.0.0.255", 23, 2, "enum 5");
			meter.Set("0.0.22.0.0.255", 23, 8, "u16 120");
			meter.Set("0.0.25.0.0.255", 41, 6, "u16 300");
			ConfigItem port = CCommItemEgypt.CreateItem(1, 1, 0, true);
			// Six values read in order: the port mode, a zero, the address 16, two setup values,
			// and the speed attribute of 41/6.
			Assert.Equal(new[] { "1", "0", "16", "5", "120", "300" }, Execute(port, 0, null, Val(0, 0), Val(0, 1), Val(0, 2), Val(0, 3), Val(0, 4), Val(0, 5)));

			Execute(port, 1, "12345678", Val(0, 0, 0, 0, "2"), Val(0, 3, 0, 0, "6"), Val(0, 5, 0, 0, "600"));
			Assert.Equal("enum 2", meter.Show("0.0.20.0.0.255", 2));
			Assert.Equal("enum 6", meter.Show("0.0.22.0.0.255", 2));
			Assert.Equal("u16 600", meter.Show("0.0.25.0.0.255", 6));

			// the meter's address is read-only; the optical port goes no faster than 19200 baud
			Assert.Contains("denies", Assert.Throws<Exception>(() => Execute(port, 1, "12345678", Val(0, 2, 0, 0, "17"))).Message);
			// Value 9 for the optical speed is refused with "скорость" before the meter is asked,
			// so the enum 6 written earlier stays.
			Assert.Contains("скорость", Assert.Throws<Exception>(() => Execute(port, 1, "12345678", Val(0, 3, 0, 0, "9"))).Message);
			Assert.Equal("enum 6", meter.Show("0.0.22.0.0.255", 2));
		}
	

		[Fact]
		public void LimitsPageReadsAndWritesLimitersAndRegisters()
		{
			meter.Set("0.0.17.0.0.255", 71, 4, "u32 5500");
			meter.Set("0.0.17.0.0.255", 71, 6, "u32 60");
			meter.Set("0.0.17.0.0.255", 71, 7, "u32 30");
			meter.Set("1.0.131.35.0.255", 3, 2, "u16 85");
			meter.Set("1.0.131.35.0.255", 3, 3, "struct(i8 -1, enum 255)");
			ConfigItem limits = new CLimUItem(1, 1, true);
			// The real values read with VType 1 scale by the stored units: u32 5500 reads 5.5, and
			// the register u16 85 with scaler -1 reads 8.5.
			Assert.Equal(new[] { "5.5", "60", "30", "8.5" }, Execute(limits, 0, null, Val(0, 0, 0, 1), Val(1, 0, 0), Val(1, 0, 1), Val(2, 0, 0, 1)));

			// The same scales apply on write: 7.25 is stored as 7250 and 9.1 as 91.
			Execute(limits, 1, "12345678", Val(0, 0, 0, 1, "7.25"), Val(1, 0, 1, 0, "45"), Val(2, 0, 0, 1, "9.1"));
			Assert.Equal("u32 7250", meter.Show("0.0.17.0.0.255", 4));
			Assert.Equal("u32 45", meter.Show("0.0.17.0.0.255", 7));
			Assert.Equal("u16 91", meter.Show("1.0.131.35.0.255", 2));
		}

		[Fact]
		public void AccountingPageReadsAndWritesBitsAndPeriods()
		{
			meter.Set("0.0.164.180.3.255", 1, 2, "u8 1");
			meter.Set("0.0.135.220.0.255", 1, 2, "u8 2");
			meter.Set("1.0.0.4.2.255", 1, 2, "u16 100");
			meter.Set("1.0.1.4.0.255", 5, 8, "u32 1800");
			ConfigItem accounting = new СAccountingItem1_9(1, 1, true, false);
			// The period attribute's 1800 reads as 30; writing 15 stores 900, a factor of 60 each
			// way.
			Assert.Equal(new[] { "1", "0", "100", "1", "30" }, Execute(accounting, 0, null, Val(0, 0), Val(0, 1), Val(1, 0), Val(1, 2), Val(2, 0)));

			// Writing 1 to (0,1) changes 0.0.135.220.0.255 from 2 to 1.
			Execute(accounting, 1, "12345678", Val(0, 1, 0, 0, "1"), Val(1, 2, 0, 0, "0"), Val(2, 0, 0, 0, "15"));
			Assert.Equal("u8 1", meter.Show("0.0.135.220.0.255", 2));
			Assert.Equal("u32 900", meter.Show("1.0.1.4.0.255", 8));
		}

		[Fact]
		public void PushPageReadsAndWritesSetupWindowAndFilter()
		{
			meter.Set("0.0.25.9.0.255", 40, 2, "array(struct(u16 8, hex 0000010000FF, i8 2, u16 0))");
			meter.Set("0.0.25.9.0.255", 40, 3, "struct(enum 0, oct \"\", enum 0)");
			meter.Set("0.0.25.9.0.255", 40, 4, "array(struct(hex FFFFFF01FF080000FF8000FF, hex FFFFFF01FF140000FF8000FF))");
			meter.Set("0.0.25.9.0.255", 40, 6, "u8 3");
			meter.Set("0.0.97.98.10.255", 1, 2, "u32 2048");
			ConfigItem push = new CPushItemSpds2(1, 1, true);
			// Reads the setup's values, the window start time, and a filter flag; the time keeps
			// only HH:mm.
			Assert.Equal(new[] { "0", "3", "4", "1", "08:00", "1" }, Execute(push, 0, null,
				Val(0, 1), Val(0, 2), Val(0, 5), Val(1, 0), Val(1, 3, 0, 2), Val(2, 10)).Select(t => t.Length > 5 ? t.Substring(11) : t).ToArray());

			// The writes rebuild the push object list, change the window end to 21:30, and set bit
			// 0 of the filter, turning 2048 into 2049.
			Execute(push, 1, "12345678", Val(0, 1, 0, 0, "5"), Val(0, 5, 0, 0, "3"), Val(1, 7, 0, 2, "2000-01-01 21:30"), Val(2, 0, 0, 0, "1"));
			Assert.Equal("struct(enum 5, hex , enum 0)", meter.Show("0.0.25.9.0.255", 3));
			Assert.Equal("array(struct(u16 40, hex 0000190900FF, i8 1, u16 0), struct(u16 1, hex 00002A0000FF, i8 2, u16 0))", meter.Show("0.0.25.9.0.255", 2));
			Assert.Equal("array(struct(hex FFFFFF01FF080000FF8000FF, hex FFFFFF01FF151E00FF8000FF))", meter.Show("0.0.25.9.0.255", 4));
			Assert.Equal("u32 2049", meter.Show("0.0.97.98.10.255", 2));

			// a window on the 31st of February stops before the meter is asked
			Assert.Contains("месяце", Assert.Throws<Exception>(() => Execute(push, 1, "12345678", Val(1, 0, 0, 0, "31"), Val(1, 1, 0, 0, "2"))).Message);
		}

		[Fact]
		public void ProfileSettingsPageReadsAndWritesChannelsAndPeriod()
		{
			meter.Set("1.0.99.1.0.255", 7, 3, "array(struct(u16 8, hex 0000010000FF, i8 2, u16 0), struct(u16 3, hex 0000100700FF, i8 2, u16 0))");
			meter.Set("0.0.63.82.0.255", 1, 2, "u8 30");
			ConfigItem profile = new CItem_x07_PrfSettings(1, 1, true);
			// The period reads 30; the first channel reads 0 and the second reads -1.
			Assert.Equal(new[] { "30", "0", "-1" }, Execute(profile, 0, null, Val(0, 0), Val(1, 0), Val(1, 1)));

			// Writing 60 changes the period, and channel 1 is then read as object 1.
			Execute(profile, 1, "12345678", Val(0, 0, 0, 0, "60"), Val(1, 1, 0, 0, "1"));
			Assert.Equal("u8 60", meter.Show("0.0.63.82.0.255", 2));
			Assert.Equal(new[] { "0", "1" }, Execute(profile, 0, null, Val(1, 0), Val(1, 1)));

			// one object in two channels stops before the meter is asked
			Assert.Contains("дважды", Assert.Throws<Exception>(() => Execute(profile, 1, "12345678", Val(1, 0, 0, 0, "1"), Val(1, 1, 0, 0, "1"))).Message);
		}

		[Fact]
		public void AccessPageChangesPasswordsAndRefusesBadCharacters()
		{
			meter.Set("0.0.40.0.2.255", 15, 7, "oct \"11111111\"");
			meter.Set("0.0.40.0.3.255", 15, 1, "hex 0000280003FF");
			ConfigItem access = new СAccessItemPsw(1, 1, true);
			// A password with characters the page refuses is rejected with "недопустимые".
			Assert.Contains("недопустимые", Assert.Throws<Exception>(() => Execute(access, 1, "12345678", Val(1, 0, 0, 3, "1234/678abcdefgh", 32))).Message);

			// A valid 16-character password becomes the meter's password, which the keys page
			// write then has to use.
			Execute(access, 1, "12345678", Val(1, 0, 0, 3, "ABCDEFGH12345678", 32));
			Assert.Equal("ABCDEFGH12345678", meter.Password);
			meter.Set("0.0.43.0.0.255", 64, 2, "enum 0");
			Execute(new СAccessItemKeys(2, 2, true), 1, "ABCDEFGH12345678", Val(1, 0, 0, 0, "36"), Val(2, 0, 0, 3, "AAAABBBBCCCCDDDD", 32));
			Assert.Equal("enum 36", meter.Show("0.0.43.0.0.255", 2));
			Assert.Equal("AAAABBBBCCCCDDDD", System.Text.Encoding.ASCII.GetString(meter.Keys[2]));
			// Reading the password page throws.
			Assert.Throws<Exception>(() => Execute(access, 0, "12345678", Val(0, 0, 0, 3)));
		}
	

		[Fact]
		public void DisplayPagesReadAndWriteTariffWordsEnergiesListsAndWindows()
		{
			meter.Set("0.0.164.10.3.255", 1, 2, "array(u16 8195, u16 1)");
			meter.Set("0.0.164.10.4.255", 1, 2, "array(u8 1, u8 0)");
			meter.Set("0.0.21.0.1.255", 1, 2, "array(u8 1, u8 5)");
			meter.Set("0.0.164.10.1.255", 1, 2, "array(u8 1, u8 0)");
			ConfigItem auto = new ConfigItemLcdAuto(1, 1, true), list = CItemLcdSpds.CreateItemAuto(2, 2, true), windows = new ConfigItemLcdBat_V10(3, 3, true);
			// tariffs 1, 2 and the first extra sign (bits 0, 1, 13) as eleven flags
			Assert.Equal(new[] { "259", "1", "0" }, Execute(auto, 0, null, Val(0, 0, 0, 4, null, 11), Val(1, 0), Val(1, 1)));
			Assert.Equal(new[] { "5", "-1" }, Execute(list, 0, null, Val(0, 1), Val(0, 2)));
			Assert.Equal(new[] { "0" }, Execute(windows, 0, null, Val(0, 0)));

			Execute(auto, 1, "12345678", Val(0, 0, 0, 4, "261", 11), Val(1, 1, 0, 0, "1"));
			Execute(list, 1, "12345678", Val(0, 2, 0, 0, "7"));
			Execute(windows, 1, "12345678", Val(0, 1, 0, 0, "1"));
			Assert.Equal("array(u16 8197, u16 1)", meter.Show("0.0.164.10.3.255", 2));
			Assert.Equal("array(u8 1, u8 1)", meter.Show("0.0.164.10.4.255", 2));
			// The list gains its third entry, 7; the window page stores eleven bytes, with only
			// the first and last set to 1.
			Assert.Equal("array(u8 1, u8 5, u8 7)", meter.Show("0.0.21.0.1.255", 2));
			Assert.Equal("array(u8 1, u8 0, u8 0, u8 0, u8 0, u8 0, u8 0, u8 0, u8 0, u8 0, u8 1)", meter.Show("0.0.164.10.1.255", 2));

			// the x07 display page: season change (the clock's daylight saving switch), window times
			meter.Set("0.0.1.0.0.255", 8, 8, "bool 0");
			meter.Set("0.0.164.10.5.255", 1, 2, "array(u8 10, u8 20)");
			ConfigItem gen = new CItem_x07_LcdGen(4, 4);
			// Writing 1 for the season change sets the clock's daylight saving flag (8/8) to true;
			// the window time written as 15 reads back after the 10.
			Execute(gen, 1, "12345678", Val(0, 0, 0, 0, "1"), Val(1, 1, 0, 0, "15"));
			Assert.Equal("bool 1", meter.Show("0.0.1.0.0.255", 8));
			Assert.Equal(new[] { "10", "15" }, Execute(gen, 0, null, Val(1, 0), Val(1, 1)));

			// one page twice in a list stops before the meter is asked
			Assert.Contains("списке", Assert.Throws<Exception>(() => Execute(list, 1, "12345678", Val(0, 1, 0, 0, "7"), Val(0, 2, 0, 0, "7"))).Message);
		}
	

		[Fact]
		public void ScheduledDaysPagesReadAndWriteSpecialDaysAndFixStopFrame()
		{
			meter.Set("0.0.11.0.0.255", 11, 2, "array(struct(u16 1, hex FFFF0101FF, u8 2))");
			meter.Set("0.0.15.0.128.255", 22, 2, "struct(hex 00000A0080FF, u16 0)");
			meter.Set("0.0.15.0.128.255", 22, 4, "array(struct(hex 17000000, hex FFFFFF01FF))");
			ConfigItem days = new CExdaysItemSPODES(1), frame = new CFixStopCadr(2, 2, true);
			// The first special day reads as index 1 with the stored date parts; 65535 is the year
			// read from the FF bytes.
			Assert.Equal(new[] { "1", "1", "1", "65535", "2", "0" }, Execute(days, 0, null, Val(0, 0, 0), Val(0, 0, 1), Val(0, 0, 2), Val(0, 0, 3), Val(0, 0, 4), Val(0, 1, 0)));
			// Writing to group 1 appends a second entry; a year of 2000 in group 2 is refused with
			// "неверная".
			Execute(days, 1, "12345678", Val(0, 1, 0, 0, "1"), Val(0, 1, 1, 0, "9"), Val(0, 1, 2, 0, "5"), Val(0, 1, 3, 0, "65535"), Val(0, 1, 4, 0, "3"));
			Assert.Equal("array(struct(u16 1, hex FFFF0101FF, u8 2), struct(u16 2, hex FFFF0509FF, u8 3))", meter.Show("0.0.11.0.0.255", 2));
			Assert.Contains("неверная", Assert.Throws<Exception>(() => Execute(days, 1, "12345678", Val(0, 2, 0, 0, "1"), Val(0, 2, 1, 0, "9"), Val(0, 2, 2, 0, "5"), Val(0, 2, 3, 0, "2000"))).Message);

			// The stop frame reads flag 0, a value of 1, and its time 23:00.
			Assert.Equal(new[] { "0", "1", "23:00" }, Execute(frame, 0, null, Val(0, 0), Val(1, 0, 0), Val(1, 0, 4, 2)).Select(t => t.Length > 5 ? t.Substring(11) : t).ToArray());
			// After the write the flag is 1, and the time 00:30 is stored in the schedule.
			Execute(frame, 1, "12345678", Val(0, 0, 0, 0, "1"), Val(1, 0, 0, 0, "15"), Val(1, 0, 4, 2, "2000-01-01 00:30"));
			Assert.Equal("struct(hex 00000A0080FF, u16 1)", meter.Show("0.0.15.0.128.255", 2));
			Assert.Equal("array(struct(hex 001E0000, hex FFFFFF0FFF))", meter.Show("0.0.15.0.128.255", 4));
		}

		[Fact]
		public void RelayEventsPageReadsAndWritesLimiterActionsAndMonitorMasks()
		{
			meter.Set("0.0.17.0.0.255", 71, 11, "struct(struct(hex 00000A00C9FF, u16 1), struct(hex 000000000000, u16 0))");
			meter.Set("0.0.96.91.10.255", 1, 2, "u8 1");
			meter.Set("0.0.96.87.1.1", 3, 2, "u8 0");
			meter.Set("0.0.96.87.1.2", 3, 2, "u8 1");
			meter.Set("0.0.96.87.1.3", 3, 2, "u8 0");
			ConfigItem events = ConfigItemReleyEvent.CreateItem(1, 1, true, false);
			// The limiter's actions read 1 and -1; the three monitor bytes 0, 1, 0 read as the
			// four flags 5.
			Assert.Equal(new[] { "1", "-1", "5" }, Execute(events, 0, null, Val(0, 0, 0), Val(0, 0, 1), Val(1, 0, 0, 4, null, 4)));

			// Writing 0 fills the limiter's second action. Flags 2 set the first monitor to 1, and
			// 0.0.96.91.10.255 changes to 0.
			Execute(events, 1, "12345678", Val(0, 0, 1, 0, "0"), Val(1, 0, 0, 4, "2", 4));
			Assert.Equal("struct(struct(hex 00000A00C9FF, u16 1), struct(hex 00000A00C8FF, u16 1))", meter.Show("0.0.17.0.0.255", 11));
			Assert.Equal("u8 0", meter.Show("0.0.96.91.10.255", 2));
			Assert.Equal("u8 1", meter.Show("0.0.96.87.1.1", 2));
		}

		[Fact]
		public void SmallSettingsPagesReadAndWriteAndRefuseAShortBleCode()
		{
			meter.Set("0.0.164.11.0.255", 1, 2, "oct \"123456\"");
			meter.Set("0.0.96.128.0.255", 1, 2, "u8 0");
			meter.Set("0.0.96.1.10.255", 1, 2, "oct \"Point A\"");
			ConfigItem ble = new CItem_x07_BlePsw(1, 1, true), selfLog = new CSelfLogSettings(2, 2, true), point = new СUserPointItem(3, 3, true);
			// The BLE code is read as text with a VSize of 12, and the point name as text.
			Assert.Equal(new[] { "123456" }, Execute(ble, 0, null, Val(0, 0, 0, 3, null, 12)));
			Assert.Equal(new[] { "0" }, Execute(selfLog, 0, null, Val(0, 0)));
			Assert.Equal(new[] { "Point A" }, Execute(point, 0, null, Val(0, 0, 0, 3)));

			Execute(ble, 1, "12345678", Val(0, 0, 0, 3, "654321", 12));
			Execute(selfLog, 1, "12345678", Val(0, 0, 0, 0, "1"));
			Execute(point, 1, "12345678", Val(0, 0, 0, 3, "Point B", 14));
			// Text values are stored as their ASCII bytes, shown by meter.Show in hex.
			Assert.Equal("hex 363534333231", meter.Show("0.0.164.11.0.255", 2));
			Assert.Equal("u8 1", meter.Show("0.0.96.128.0.255", 2));
			Assert.Equal("hex 506F696E742042", meter.Show("0.0.96.1.10.255", 2));

			// A five-character code is refused with "6 символов".
			Assert.Contains("6 символов", Assert.Throws<Exception>(() => Execute(ble, 1, "12345678", Val(0, 0, 0, 3, "12345", 10))).Message);
		}
	}
}
