using System;
using System.Runtime.InteropServices;
using DlmsProt;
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
	public unsafe class Ce207MeterTests
	{
		static readonly Tools.GetCaptionTextHandler Captions = (type, id, text, length, res, resLength) =>
		{
			Tools.StrToWchar("C" + id, text);
			return 0;
		};

		[Fact]
		public void PkePageReadsAndWritesTheDipThresholdWithItsScaler()
		{
			fixed (char* file = typeof(Library).Assembly.Location)
			{
			Assert.Equal(0, dlms_vers.Prot.dll.LoadComm(file));
			}
			Tools.CaptionText = Captions;
			Meters.All.Clear();
			Meter meter = Meters.Add(21, "33333333");
			meter.Set("1.0.12.31.0.255", 3, 2, "u16 900");
			meter.Set("1.0.12.31.0.255", 3, 3, "struct(i8 -1, enum 56)");
			// each meter under the device ID that its description names
			IMeter ce207 = SupportMeters.GetMeter(Array.IndexOf(Module1.DeviceDescs, "CE207"));
			Assert.IsType<Ce207_2>(ce207);
			Assert.IsType<Ce307_2>(SupportMeters.GetMeter(Array.IndexOf(Module1.DeviceDescs, "CE307")));

			IntPtr buffer = Marshal.AllocHGlobal(128), pass = Marshal.StringToHGlobalUni("33333333");
			try
			{
				VALUE value = new VALUE { ConfigID = 30, GroupID = 0, ParameterID = 1, VType = 1, VSize = 8, VBuffer = (void*)buffer };
				SESSION session = new SESSION { dAddress = 21, UserPass = (char*)pass };
				ce207.Meter.Config.ExecuteValue(session, 0, &value, 1, null);
				Assert.Equal(90.0, CfgValue.GetDouble(&value));
				CfgValue.SetDouble(&value, 85.5);
				value.State = 0;
				ce207.Meter.Config.ExecuteValue(session, 1, &value, 1, null);
				Assert.Equal("u16 855", meter.Show("1.0.12.31.0.255", 2));
			}
			finally
			{
				Marshal.FreeHGlobal(buffer);
				Marshal.FreeHGlobal(pass);
			}
		}
	}
}
