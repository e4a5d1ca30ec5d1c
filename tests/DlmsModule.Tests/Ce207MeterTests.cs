using dlms_vers_v3;
using Xunit;
using Zaltetra;

namespace DlmsModule.Tests
{
	/// <summary>
	/// The CE207 meter as SupportMeters builds it under its description, its voltage quality page
	/// (CPkeItem1_9, item 30) read and written through its configuration section against the
	/// meter stand-in (address 21, password "33333333").
	/// </summary>
	public unsafe class Ce207MeterTests : StandInMeterTest
	{
		public Ce207MeterTests() : base(21, "33333333")
		{
		}

		[Fact]
		public void PkePageReadsAndWritesTheDipThresholdWithItsScaler()
		{
			meter.Set("1.0.12.31.0.255", 3, 2, "u16 900");
			meter.Set("1.0.12.31.0.255", 3, 3, "struct(i8 -1, enum 56)");
			// each meter under the device ID that its description names
			IMeter ce207 = Device("CE207");
			Assert.IsType<Ce207_2>(ce207);
			Assert.IsType<Ce307_2>(Device("CE307"));

			VALUE value = new VALUE { ConfigID = 30, GroupID = 0, ParameterID = 1, VType = 1, VSize = 8, VBuffer = (void*)Alloc(128) };
			ce207.Meter.Config.ExecuteValue(session, 0, &value, 1, null);
			Assert.Equal(90.0, CfgValue.GetDouble(&value));
			CfgValue.SetDouble(&value, 85.5);
			value.State = 0;
			ce207.Meter.Config.ExecuteValue(session, 1, &value, 1, null);
			Assert.Equal("u16 855", meter.Show("1.0.12.31.0.255", 2));
		}
	}
}
