using Xunit;
using Zaltetra;

namespace DlmsModule.Tests
{
	/// <summary>
	/// The SPODES meters' relay and communication pages, each meter's sections built as
	/// SupportMeters builds them, read and written through its configuration section against the
	/// meter stand-in (address 17, password "12345678").
	/// </summary>
	public unsafe class SpodesMeterTests : StandInMeterTest
	{
		[Fact]
		public void TeltavanLoadRelayPageReadsAndWritesTheDisconnectControlMode()
		{
			meter.Set("0.0.96.3.10.255", 70, 4, "enum 4");
			ZALTETRA_Meter m = Device("CE208 Teltavan").Meter;
			Assert.Equal("4", Execute(m, 42, 0, 0, 0, null));
			Execute(m, 42, 0, 0, 0, "129");
			Assert.Equal("enum 129", meter.Show("0.0.96.3.10.255", 4));
		}

		[Fact]
		public void CommunicationPageHoldsEachPortAsAGroup()
		{
			meter.Set("0.3.22.0.0.255", 23, 8, "u16 120");
			ZALTETRA_Meter m = Device("CE208 SPODES").Meter;
			Assert.Equal("120", Execute(m, 50, 3, 4, 0, null));
			Execute(m, 50, 3, 4, 0, "60");
			Assert.Equal("u16 60", meter.Show("0.3.22.0.0.255", 8));
		}
	}
}
