/*
 * Builds the same control code 24 password write as FramePassword, except that the first data byte
 * depends on npa.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ce208
{
	internal class FramePasswordN : IDataFrame
	{
		public FramePasswordN(string ceAddress, string pa, string password, string npa, string newpassword)
		{
			this.SetAddress(FrameTools.ToAddress(ceAddress), true, false);
			this.writeData = new List<byte>();
			// Chosen from npa's packed value: "00" or "" gives 1, "01" or "1" gives 3, and
			// anything else gives 5, e.g. "10" packs to 0x10, which is 16.
			int num = (int)FrameTools.ToBCD(npa, 1)[0];
			if (num == 0)
			{
				this.writeData.Add(1);
			}
			else if (num == 1)
			{
				this.writeData.Add(3);
			}
			else
			{
				this.writeData.Add(5);
			}
			this.writeData.Add(12);
			this.writeData.Add(0);
			this.writeData.Add(4);
			// The fields follow as byte-reversed BCD: pa is one byte, password three, npa one and
			// newpassword three.
			this.writeData.AddRange(FrameTools.ToBCD(pa, 1));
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
