using System;
using System.Runtime.InteropServices;
using Xunit;
using Zaltetra;

namespace DlmsModule.Tests
{
	/// <summary>
	/// The Ce308Egypt meter's own commands, its sections built as SupportMeters builds them,
	/// against the meter stand-in (address 17, password "12345678").
	/// </summary>
	public unsafe class EgyptMeterTests : StandInMeterTest
	{
		[Fact]
		public void PushFilterCommandSetsTheTickedBitsWithBit27Last()
		{
			ZALTETRA_Meter egypt = Device("CE308 Egypt").Meter;
			meter.Set("0.0.25.9.7.255", 3, 2, "u32 0");
			EDITOR_DESC desc;
			egypt.Command.GetCommandEditorDesc(1093, 0, &desc);
			Assert.Equal(15, desc.ItemCount);
			byte[] flags = new byte[15];
			flags[0] = flags[13] = flags[14] = 1;
			IntPtr buffer = Alloc(flags.Length);
			Marshal.Copy(flags, 0, buffer, flags.Length);
			COMMAND_VALUE value = new COMMAND_VALUE { ValueID = 0, VType = 4, VSize = (uint)flags.Length, VBuffer = (void*)buffer };
			Assert.Equal(0, egypt.Command.ExecuteCommand(session, 1093, &value, 1));
			Assert.Equal("u32 " + (1 | 1 << 13 | 1 << 27), meter.Show("0.0.25.9.7.255", 2));
		}
	}
}
