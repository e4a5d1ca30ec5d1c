/*
 * Builds a control code 10 request to the fixed address "999999999999", whose data is the given
 * address as six byte-reversed BCD bytes.
 */
using System.Collections.Generic;

namespace ce305
{
	internal class FrameAddress : IDataFrame
	{
		public FrameAddress(string ceAddress)
		{
			this.SetAddress(FrameTools.ToAddress("999999999999"), true, false);
			List<byte> list = new List<byte>();
			list.AddRange(FrameTools.ToBCD(ceAddress, 6));
			this.parametrCode = list.ToArray();
		}

		public override byte[] GetSendData()
		{
			return this.parametrCode;
		}

		public override byte GetCodeOperation()
		{
			return 10;
		}

		private static byte CCSend = 10;

		private static byte CCWithoutNext = 138;

		private static byte CCError = 202;

		private byte[] parametrCode;
	}
}
