/*
 * Drives one meter's Command, State, Config and Journal sections directly, the way the host does.
 * The objects they work on are set on the meter by OBIS, class and attribute. Each test then
 * checks either the object the section wrote or the values it returned.
 */
using System;
using dlms_vers_v3;
using Xunit;
using Zaltetra;

namespace DlmsModule.Tests
{
	/// <summary>
	/// The first DLMS meter's (Ce208Dlmsv1) own pages and commands, its sections built as
	/// SupportMeters builds them, and the DLMS v1 SMP journal, against the meter stand-in
	/// (address 17, password "12345678").
	/// </summary>
	public unsafe class DlmsV1MeterTests : StandInMeterTest
	{
		/// <summary>
		/// The meter of device "CE208 DLMS v1", taken after CurrentDeviceID is set to 1.
		/// </summary>
		readonly ZALTETRA_Meter m;

		public DlmsV1MeterTests()
		{
			Module1.CurrentDeviceID = 1;
			m = Device("CE208 DLMS v1").Meter;
		}

		/// <summary>
		/// The host's values of one parameter (group, parameter, value 0, 1, … of VType type):
		/// written from texts, or read (texts null) and given as text.
		/// </summary>
		string[] Config(int page, int group, int parameter, byte type, int count, params string[] texts)
		{
			// One VALUE per ValueID, each with its own 128-byte buffer; only ValueID 1 carries the
			// given type, and the rest carry type 0.
			VALUE* values = (VALUE*)Alloc(sizeof(VALUE) * count);
			for (int i = 0; i < count; i++)
			{
				values[i] = new VALUE { ConfigID = page, GroupID = group, ParameterID = parameter, ValueID = i, VType = i == 1 ? type : (byte)0, VSize = 64, VBuffer = (void*)Alloc(128) };
				if (texts.Length > 0)
					CfgValue.SetText(&values[i], texts[i]);
				values[i].State = 0;
			}
			// Mode 1 writes the texts to the meter and mode 0 reads; in both cases the buffers are
			// read back as text afterwards.
			m.Config.ExecuteValue(session, (byte)(texts.Length > 0 ? 1 : 0), values, (uint)count, null);
			string[] read = new string[count];
			for (int i = 0; i < count; i++)
				read[i] = CfgValue.GetText(&values[i]);
			return read;
		}

		[Fact]
		public void ButtonCommandTakesTheRelaysManualDisconnectionAwayAndBack()
		{
			meter.Set("0.2.96.3.10.255", 70, 4, "enum 2");
			COMMAND_VALUE value = new COMMAND_VALUE { ValueID = 0, VType = 0, VSize = 8, VBuffer = (void*)Alloc(8) };
			// Command 22 with the buffer as allocated turns enum 2 into 4; after 1 is written into
			// the buffer, the same command turns it back into 2.
			Assert.Equal(0, m.Command.ExecuteCommand(session, 22, &value, 1));
			Assert.Equal("enum 4", meter.Show("0.2.96.3.10.255", 4));
			*(long*)value.VBuffer = 1;
			Assert.Equal(0, m.Command.ExecuteCommand(session, 22, &value, 1));
			Assert.Equal("enum 2", meter.Show("0.2.96.3.10.255", 4));
		}

		[Fact]
		public void PulseOutputPageShowsBothGearRatiosWithTheirScalers()
		{
			meter.Set("0.0.128.60.2.255", 3, 2, "u32 10");
			meter.Set("0.0.128.60.2.255", 3, 3, "struct(i8 2, enum 255)");
			meter.Set("0.0.128.60.3.255", 3, 2, "u32 5");
			meter.Set("0.0.128.60.3.255", 3, 3, "struct(i8 0, enum 255)");
			VALUE* values = (VALUE*)Alloc(sizeof(VALUE) * 2);
			for (int i = 0; i < 2; i++)
				values[i] = new VALUE { ConfigID = 58, ValueID = i, VType = 1, VSize = 8, VBuffer = (void*)Alloc(8) };
			// Page 58 scales each value by its own register's scaler: 10 × 10^2 = 1000 and 5 ×
			// 10^0 = 5.
			m.State.GetStateValue(session, values, 2, null);
			Assert.Equal(1000.0, *(double*)values[0].VBuffer);
			Assert.Equal(5.0, *(double*)values[1].VBuffer);
		}

		[Fact]
		public void CalendarProfilePageReadsThePassiveWeekAndWritesIt()
		{
			meter.Set("0.0.13.0.0.255", 20, 8, "array(struct(oct \"W1\", u8 1, u8 1, u8 1, u8 1, u8 1, u8 2, u8 2))");
			// Page 24 group 2 reads nine values: a leading "1", the week name, then the seven day
			// ids.
			string[] week = Config(24, 2, 0, 3, 9);
			Assert.Equal(new[] { "1", "W1", "1", "1", "1", "1", "1", "2", "2" }, week);
			Config(24, 2, 0, 3, 9, "1", "W2", "3", "3", "3", "3", "3", "4", "4");
			// The written name lands in the object as octets, followed by the seven new day ids.
			Assert.Equal("array(struct(hex 5732, u8 3, u8 3, u8 3, u8 3, u8 3, u8 4, u8 4))", meter.Show("0.0.13.0.0.255", 8));
		}

		[Fact]
		public void SmpJournalShowsReasonValueAndWorkingTime()
		{
			meter.Set("0.0.99.98.0.255", 7, 2, "array(struct(dt 2026-12-01T10:00:00, u16 1, u32 230, u32 3725))");
			DATETIME from, to, at;
			Tools.SetDateToBuffer(&from, new DateTime(2026, 12, 1));
			Tools.SetDateToBuffer(&to, new DateTime(2026, 12, 2));
			uint count = 0;
			// Journal 56, source 0, over 1–2 Dec finds the single entry of 1 Dec; its description
			// is then fetched by index 0.
			m.Journal.GetJournalEvents(session, 0, 56, from, to, &count, null);
			Assert.Equal(1u, count);
			EVENT_VALUE* values = stackalloc EVENT_VALUE[3];
			for (int i = 0; i < 3; i++)
				values[i] = new EVENT_VALUE { ValueID = i, VBuffer = (void*)Alloc(256), VSize = 256 };
			m.Journal.GetJournalEventDesc(0, 56, 0, &at, values, 3);
			// A working time of 3725 s shows as 1:02:05 (3600 + 120 + 5); 230 is shown as given.
			Assert.Equal(new[] { "C10100", "230", "1:02:05" }, new[] { new string((char*)values[0].VBuffer), new string((char*)values[1].VBuffer), new string((char*)values[2].VBuffer) });
		}
	}
}
