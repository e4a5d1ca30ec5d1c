using System;
using System.Collections.Generic;
using System.Text;
using ce208;

namespace ce208.Example
{
	/// <summary>
	/// Talks to one CE208 meter: ce208.Example PORT ADDRESS [DI_HEX VALUE_HEX]. Reads its address,
	/// tries a wrong password, sets a password, writes a parameter with it and reads it back, sets a
	/// new address, corrects the clock by broadcast and selects the meter with the CE305 frame.
	/// </summary>
	internal class Program
	{
		private static int Main(string[] args)
		{
			RenteNex.Comm.PortName = args[0];
			string address = args[1];
			byte[] di = FrameTools.ToBCD((args.Length > 2) ? args[2] : "04000401", 4);
			string text = (args.Length > 3) ? args[3] : "0102030405060708";
			byte[] value = FrameTools.ToBCD(Encoding.ASCII.GetBytes(text), (byte)text.Length, false);
			FrameGetAdderess getAddress = new FrameGetAdderess();
			getAddress.Send();
			Console.WriteLine("address: " + Hex(getAddress.GetCEAddress()));
			FramePassword wrong = new FramePassword(address, "00", "999999", "00", "123456");
			wrong.Send();
			Console.WriteLine("wrong password: code {0:X2}", wrong.GetReciveCode());
			FramePassword password = new FramePassword(address, "00", "000000", "00", "123456");
			password.Send();
			Console.WriteLine("password: code {0:X2}", password.GetReciveCode());
			List<byte> write = new List<byte>(di);
			write.AddRange(FrameTools.ToBCD("00", 1));
			write.AddRange(FrameTools.ToBCD("123456", 3));
			write.AddRange(new byte[4]);
			write.AddRange(value);
			FrameWrite frameWrite = new FrameWrite(address, write.ToArray());
			frameWrite.Send();
			Console.WriteLine("write: code {0:X2}", frameWrite.GetReciveCode());
			Console.WriteLine("read back: " + Read(address, di));
			FrameWriteithSubsequentData append = new FrameWriteithSubsequentData(address, write.ToArray());
			append.Send();
			Console.WriteLine("write subsequent: code {0:X2}, read back: {1}", append.GetReciveCode(), Read(address, di));
			string newAddress = "000000000042";
			FrameSetAdderess setAddress = new FrameSetAdderess("aaaaaaaaaaaa", newAddress);
			setAddress.Send();
			getAddress.Send();
			Console.WriteLine("new address: code {0:X2}, read: {1}", setAddress.GetReciveCode(), Hex(getAddress.GetCEAddress()));
			DateTime now = new DateTime(2024, 5, 17, 10, 20, 30);
			new FrameTimeCorrection(0x24, 0x05, 0x17, 0x10, 0x20, 0x30).Send();
			Console.WriteLine("time after correction to {0:HH:mm:ss}: {1}", now, Read(newAddress, new byte[] { 2, 1, 0, 4 }));
			ce305.FrameAddress select = new ce305.FrameAddress(newAddress);
			select.Send();
			Console.WriteLine("ce305 address frame: code {0:X2}", select.GetReciveCode());
			FreeFrame free = new FreeFrame(newAddress, 0x11, new byte[] { 0, 0, 0, 0x7F });
			free.Send();
			Console.WriteLine("free frame: code {0:X2}", free.GetReciveCode());
			return 0;
		}

		/// <summary>
		/// Reads one parameter with as many next frames as the meter announces.
		/// </summary>
		private static string Read(string address, byte[] di)
		{
			FrameRead read = new FrameRead(address, di);
			List<byte> data = new List<byte>();
			do
			{
				read.Send();
				data.AddRange(read.GetReadData());
			}
			while (read.IsNextFrame());
			return string.Format("code {0:X2} data {1}", read.GetReciveCode(), Hex(data.ToArray()));
		}

		private static string Hex(byte[] data)
		{
			return (data == null) ? "-" : BitConverter.ToString(data);
		}
	}
}
