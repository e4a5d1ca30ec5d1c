using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DlmsProt;
using dlms_vers_v3;
using Xunit;
using Zaltetra;

namespace DlmsModule.Tests
{
	/// <summary>
	/// The SPODES meters' relay and communication pages, each meter's sections built as
	/// SupportMeters builds them, read and written through its configuration section against the
	/// meter stand-in (address 17, password "12345678").
	/// </summary>
	public unsafe class SpodesMeterTests : IDisposable
	{
		readonly List<IntPtr> memory = new List<IntPtr>();
		Meter meter;

		public SpodesMeterTests()
		{
			fixed (char* file = typeof(Library).Assembly.Location)
			{
			Assert.Equal(0, dlms_vers.Prot.dll.LoadComm(file));
			}
			Meters.All.Clear();
			meter = Meters.Add(17, "12345678");
		}

		public void Dispose()
		{
			foreach (IntPtr p in memory)
				Marshal.FreeHGlobal(p);
		}

		static ZALTETRA_Meter Build(IMeter m)
		{
			m.CreateCommandSection();
			m.CreateConfigSection();
			m.CreateDataSection();
			m.CreateInfoSection();
			m.CreateJournalSection();
			m.CreateStateSection();
			m.CreateTimeSection();
			m.CreateFuncSection();
			return m.Meter;
		}

		/// <summary>
		/// Reads (write null) or writes one integer value of the page's group and parameter as the
		/// host does; gives the text read.
		/// </summary>
		string Execute(ZALTETRA_Meter m, int page, int group, int parameter, string write)
		{
			IntPtr buffer = Marshal.AllocHGlobal(128), pass = Marshal.StringToHGlobalUni("12345678");
			memory.Add(buffer);
			memory.Add(pass);
			VALUE value = new VALUE { ConfigID = page, GroupID = group, ParameterID = parameter, VSize = 64, VBuffer = (void*)buffer };
			if (write != null)
				CfgValue.SetText(&value, write);
			value.State = 0;
			m.Config.ExecuteValue(new SESSION { dAddress = 17, UserPass = (char*)pass }, (byte)(write == null ? 0 : 1), &value, 1, null);
			return write == null ? CfgValue.GetText(&value) : null;
		}

		[Fact]
		public void TeltavanLoadRelayPageReadsAndWritesTheDisconnectControlMode()
		{
			meter.Set("0.0.96.3.10.255", 70, 4, "enum 4");
			ZALTETRA_Meter m = Build(new Ce208Teltavan());
			Assert.Equal("4", Execute(m, 42, 0, 0, null));
			Execute(m, 42, 0, 0, "129");
			Assert.Equal("enum 129", meter.Show("0.0.96.3.10.255", 4));
		}

		[Fact]
		public void CommunicationPageHoldsEachPortAsAGroup()
		{
			meter.Set("0.3.22.0.0.255", 23, 8, "u16 120");
			ZALTETRA_Meter m = Build(new Ce208Spodes());
			Assert.Equal("120", Execute(m, 50, 3, 4, null));
			Execute(m, 50, 3, 4, "60");
			Assert.Equal("u16 60", meter.Show("0.3.22.0.0.255", 8));
		}
	}
}
