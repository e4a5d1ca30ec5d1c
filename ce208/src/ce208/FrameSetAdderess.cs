/*
 * Sends control code 21 to an address packed from id, with buffer packed to BCD as the data; both
 * keep their own length instead of being padded.
 */
using System.Collections.Generic;

namespace ce208
{
	internal class FrameSetAdderess : IDataFrame
	{
		public FrameSetAdderess(string id, string buffer)
		{
			// id.Length / 2 never pads, so an odd id such as "123" packs to two bytes with a
			// leading zero digit.
			this.SetAddress(FrameTools.ToBCD(id, (byte)(id.Length / 2)), false, false);
			this.writeData = new List<byte>();
			this.writeData.AddRange(FrameTools.ToBCD(buffer, (byte)(buffer.Length / 2)));
		}

		public override byte[] GetSendData()
		{
			return this.writeData.ToArray();
		}

		public override byte GetCodeOperation()
		{
			return 21;
		}

		private static byte CC = 21;

		private static byte CCGet = 22;

		private static byte CCErr = 213;

		private List<byte> writeData;
	}
}
