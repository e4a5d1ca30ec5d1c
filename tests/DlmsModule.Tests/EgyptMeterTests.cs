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
	/// The Ce308Egypt meter's own commands, its sections built as SupportMeters builds them,
	/// against the meter stand-in (address 17, password "12345678").
	/// </summary>
	public unsafe class EgyptMeterTests : IDisposable
	{
		readonly List<IntPtr> memory = new List<IntPtr>();
		readonly Ce308Egypt egypt = new Ce308Egypt();
		Meter meter;
		SESSION session;

		public EgyptMeterTests()
		{
			fixed (char* file = typeof(Library).Assembly.Location)
			{
			Assert.Equal(0, dlms_vers.Prot.dll.LoadComm(file));
			}
			Meters.All.Clear();
			meter = Meters.Add(17, "12345678");
			session = new SESSION { dAddress = 17, UserPass = (char*)Alloc("12345678") };
			egypt.CreateCommandSection();
			egypt.CreateConfigSection();
			egypt.CreateDataSection();
			egypt.CreateInfoSection();
			egypt.CreateJournalSection();
			egypt.CreateStateSection();
			egypt.CreateTimeSection();
			egypt.CreateFuncSection();
		}

		public void Dispose()
		{
			foreach (IntPtr p in memory)
				Marshal.FreeHGlobal(p);
		}

		IntPtr Alloc(string text)
		{
			IntPtr p = Marshal.StringToHGlobalUni(text);
			memory.Add(p);
			return p;
		}

		[Fact]
		public void PushFilterCommandSetsTheTickedBitsWithBit27Last()
		{
			meter.Set("0.0.25.9.7.255", 3, 2, "u32 0");
			EDITOR_DESC desc;
			egypt.Meter.Command.GetCommandEditorDesc(1093, 0, &desc);
			Assert.Equal(15, desc.ItemCount);
			byte[] flags = new byte[15];
			flags[0] = flags[13] = flags[14] = 1;
			IntPtr buffer = Marshal.AllocHGlobal(flags.Length);
			memory.Add(buffer);
			Marshal.Copy(flags, 0, buffer, flags.Length);
			COMMAND_VALUE value = new COMMAND_VALUE { ValueID = 0, VType = 4, VSize = (uint)flags.Length, VBuffer = (void*)buffer };
			Assert.Equal(0, egypt.Meter.Command.ExecuteCommand(session, 1093, &value, 1));
			Assert.Equal("u32 " + (1 | 1 << 13 | 1 << 27), meter.Show("0.0.25.9.7.255", 2));
		}
	}
}
