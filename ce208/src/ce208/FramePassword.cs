/*
 * Builds a control code 24 write. Its data is four fixed bytes, then pa as one BCD byte, password
 * as three, npa as one and newpassword as three, each packed byte-reversed.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ce208
{
	internal class FramePassword : IDataFrame
	{
		public FramePassword(string ceAddress, string pa, string password, string npa, string newpassword)
		{
			this.SetAddress(FrameTools.ToAddress(ceAddress), true, false);
			List<byte> list = new List<byte>();
			this.writeData = list;
			list.Add(1);
			this.writeData.Add(12);
			this.writeData.Add(0);
			this.writeData.Add(4);
			this.writeData.AddRange(FrameTools.ToBCD(pa, 1));
			// Example: "123456" becomes {0x56, 0x34, 0x12}. A value longer than its width adds
			// bytes and shifts the fields after it.
			this.writeData.AddRange(FrameTools.ToBCD(password, 3));
			this.writeData.AddRange(FrameTools.ToBCD(npa, 1));
			this.writeData.AddRange(FrameTools.ToBCD(newpassword, 3));
		}

		public override byte[] GetSendData()
		{
			return this.writeData.ToArray();
		}

		public override byte GetCodeOperation()
		{
			return 24;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool IsRequest()
		{
			return false;
		}

		private static byte CCSend = 24;

		private static byte CCGet = 152;

		private static byte CCError = 216;

		private List<byte> writeData;
	}
}
