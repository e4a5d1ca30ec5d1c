/*
 * Sends the ce208 frame classes straight to the simulator over RenteNex.Comm and checks the reply
 * codes and data. Each test starts ce208_sim.py with a fixed address and password option, plus any
 * register it needs, and points the shared port name at the simulator's link before any frame is
 * built. Within a test, frames run in order on one simulator, so earlier writes, password changes
 * and address changes affect later frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ce208;
using Tests;
using Xunit;

namespace Ce208.Tests
{
	public class Ce208Tests
	{
		private const string Address = "123456789012";

		/// <summary>
		/// The register identifier as 4 BCD bytes; the simulator is loaded with its content through
		/// --reg 00010000.
		/// </summary>
		private static readonly byte[] Di = FrameTools.ToBCD("00010000", 4);

		private static Simulator Start(string args = "")
		{
			// RenteNex.Comm.PortName is static, so every frame built afterwards uses this
			// simulator.
			Simulator simulator = new Simulator("ce208_sim.py", "--address " + Address + " --password 0:000000 " + args);
			RenteNex.Comm.PortName = simulator.Port;
			return simulator;
		}

		/// <summary>
		/// Laid out as Di, one BCD byte of "00", the password as 3 BCD bytes, four zero bytes, then
		/// the value bytes.
		/// </summary>
		private static byte[] WriteData(string password, params byte[] value)
		{
			return Di.Concat(FrameTools.ToBCD("00", 1)).Concat(FrameTools.ToBCD(password, 3)).Concat(new byte[4]).Concat(value).ToArray();
		}

		[Fact]
		public void ReadParameterFollowsNextFrames()
		{
			// Forty bytes (1 to 40) are read across several frames. The first reply has code 0xB1
			// and drops 4 leading bytes; each later frame drops 4 leading bytes and its last one,
			// until the final code is 0x92.
			byte[] value = Enumerable.Range(1, 40).Select(i => (byte)i).ToArray();
			using (Start("--reg 00010000=" + BitConverter.ToString(value).Replace("-", "")))
			{
				FrameRead read = new FrameRead(Address, Di);
				List<byte> data = new List<byte>();
				read.Send();
				Assert.Equal(0xB1, read.GetReciveCode());
				data.AddRange(read.GetReadData().Skip(4));
				while (read.IsNextFrame())
				{
					read.Send();
					byte[] next = read.GetReadData();
					data.AddRange(next.Skip(4).Take(next.Length - 5));
				}
				Assert.Equal(0x92, read.GetReciveCode());
				Assert.Equal(value, data.ToArray());
			}
		}

		[Fact]
		public void WriteNeedsThePassword()
		{
			using (Start("--reg 00010000=00"))
			{
				// A wrong password gives 0xD8 and the write that follows gives 0xD4; after the
				// correct password and a level-1 password, a write (0x94) and a write with
				// subsequent data (0xB4) leave 7, 8, 9 in the register.
				FramePassword wrong = new FramePassword(Address, "00", "111111", "00", "123456");
				wrong.Send();
				Assert.Equal(0xD8, wrong.GetReciveCode());
				FrameWrite refused = new FrameWrite(Address, WriteData("123456", 7));
				refused.Send();
				Assert.Equal(0xD4, refused.GetReciveCode());
				new FramePassword(Address, "00", "000000", "00", "123456").Send();
				FramePasswordN level1 = new FramePasswordN(Address, "00", "123456", "01", "222222");
				level1.Send();
				Assert.Equal(0x98, level1.GetReciveCode());
				FrameWrite write = new FrameWrite(Address, WriteData("123456", 7, 8));
				write.Send();
				Assert.Equal(0x94, write.GetReciveCode());
				FrameWriteithSubsequentData more = new FrameWriteithSubsequentData(Address, WriteData("123456", 9));
				more.Send();
				Assert.Equal(0xB4, more.GetReciveCode());
				FrameRead read = new FrameRead(Address, Di);
				read.Send();
				Assert.Equal(new byte[] { 7, 8, 9 }, read.GetReadData().Skip(4).ToArray());
			}
		}

		[Fact]
		public void AddressAndBroadcastFrames()
		{
			using (Start())
			{
				// The address read back equals the simulator's. After FrameSetAdderess it is 77,
				// and every later frame addresses "77".
				FrameGetAdderess get = new FrameGetAdderess();
				get.Send();
				Assert.Equal(FrameTools.ToAddress(Address), get.GetCEAddress());
				FrameSetAdderess set = new FrameSetAdderess("aaaaaaaaaaaa", "000000000077");
				set.Send();
				Assert.Equal(0x95, set.GetReciveCode());
				get.Send();
				Assert.Equal(FrameTools.ToAddress("77"), get.GetCEAddress());
				new FrameTimeCorrection(0x30, 0x01, 0x02, 0x03, 0x04, 0x05).Send();
				FrameRead time = new FrameRead("77", new byte[] { 2, 1, 0, 4 });
				time.Send();
				Assert.Equal(new byte[] { 0x04, 0x03 }, time.GetReadData().Skip(5).ToArray());
				FreeFrame free = new FreeFrame("77", 0x13, new byte[0]);
				free.Send();
				Assert.Equal(0x93, free.GetReciveCode());
				// A broadcast gets no reply, so its receive code stays 0.
				BroadCastFrame broadcast = new BroadCastFrame("999999999999", 0x08, new byte[] { 0, 0, 0, 1, 1, 0x31 });
				broadcast.Send();
				Assert.Equal(0, broadcast.GetReciveCode());
			}
		}

		[Fact]
		public void Ce305AddressFrameSelectsOnlyThatMeter()
		{
			using (Start())
			{
				// A ce305 address frame for another meter gets no reply (code 0); the meter's own
				// address is answered with 0x8A.
				ce305.FrameAddress other = new ce305.FrameAddress("000000000001");
				other.Send();
				Assert.Equal(0, other.GetReciveCode());
				ce305.FrameAddress select = new ce305.FrameAddress(Address);
				select.Send();
				Assert.Equal(0x8A, select.GetReciveCode());
			}
		}
	}
}
