using System;
using Xunit;
using Zaltetra;

namespace DlmsModule.Tests
{
	/// <summary>
	/// The pages and the journal that the 1.9 meters (Ce208Spds1_9, Ce308Spds1_9) add, each
	/// meter's sections built as SupportMeters builds them, run through its sections against the
	/// meter stand-in (address 17, password "12345678").
	/// </summary>
	public unsafe class Spds19MeterTests : StandInMeterTest
	{
		[Fact]
		public void RelayGeneralPageReadsAndWritesTheAlgorithmAndTheLoadLimitersAction()
		{
			meter.Set("0.0.164.170.4.255", 1, 2, "u8 1");
			meter.Set("0.0.17.0.2.255", 71, 11, "struct(struct(hex 000000000000, u16 0), struct(hex 000000000000, u16 0))");
			ZALTETRA_Meter m = Device("CE208 SPODES 1.9").Meter;
			Assert.Equal("1", Execute(m, 146, 0, 0, 0, null));
			Execute(m, 146, 0, 0, 0, "2");
			Execute(m, 146, 1, 2, 0, "1");
			Assert.Equal("u8 2", meter.Show("0.0.164.170.4.255", 2));
			Assert.Equal("struct(struct(hex 00000A00C8FF, u16 1), struct(hex 000000000000, u16 0))", meter.Show("0.0.17.0.2.255", 11));
			Assert.Equal("1", Execute(m, 146, 1, 2, 0, null));
		}

		[Fact]
		public void EnergyOutputPageReadsAndWritesTheLedRatiosWithTheirScaler()
		{
			meter.Set("0.0.128.60.3.255", 3, 2, "u32 16");
			meter.Set("0.0.128.60.3.255", 3, 3, "struct(i8 1, enum 255)");
			ZALTETRA_Meter m = Device("CE208 SPODES 1.9").Meter;
			Assert.Equal("160", Execute(m, 154, 0, 1, 1, null));
			Execute(m, 154, 0, 1, 1, "320");
			Assert.Equal("u32 32", meter.Show("0.0.128.60.3.255", 2));
		}

		[Fact]
		public void TariffOtherPageReadsTheActiveCalendarsNameAndWritesThePassiveOne()
		{
			meter.Set("0.0.13.0.0.255", 20, 2, "oct \"Winter\"");
			meter.Set("0.0.13.0.0.255", 20, 6, "oct \"\"");
			ZALTETRA_Meter m = Device("CE308 SPODES 1.9").Meter;
			Assert.Equal("Winter", Execute(m, 158, 0, 0, 3, null));
			Execute(m, 158, 0, 1, 3, "Summer");
			Assert.Equal("hex 53756D6D6572", meter.Show("0.0.13.0.0.255", 6));
		}

		[Fact]
		public void Journal2041GivesTheEventsOfItsProfileFromIndex0()
		{
			meter.Set("0.0.99.98.19.255", 7, 2, "array(struct(dt 2026-12-01T10:00:00, u16 0, u32 61), struct(dt 2026-12-05T10:00:00, u16 1, u32 0))");
			ZALTETRA_Meter m = Device("CE308 SPODES 1.9").Meter;
			Module1.CurrentDeviceID = 1;
			DATETIME from, to, dt;
			Tools.SetDateToBuffer(&from, new DateTime(2026, 12, 1));
			Tools.SetDateToBuffer(&to, new DateTime(2026, 12, 2));
			uint count = 0;
			m.Journal.GetJournalEvents(session, 2041, 0, from, to, &count, null);
			Assert.Equal(1u, count);
			EVENT_VALUE* values = stackalloc EVENT_VALUE[2];
			for (int i = 0; i < 2; i++)
				values[i] = new EVENT_VALUE { ValueID = i, VBuffer = (void*)Alloc(256), VSize = 256 };
			m.Journal.GetJournalEventDesc(2041, 0, 0, &dt, values, 2);
			Assert.Equal(new DateTime(2026, 12, 1, 10, 0, 0), Tools.ToDateTime(dt));
			Assert.Equal("C24105|0:01:01", new string((char*)values[0].VBuffer) + "|" + new string((char*)values[1].VBuffer));
		}
	}
}
