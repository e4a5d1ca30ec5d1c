/*
 * Sends the given data to the meter address under control code 52 and answers false from
 * IsRequest.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ce208
{
	internal class FrameWriteithSubsequentData : IDataFrame
	{
		public FrameWriteithSubsequentData(string ceAddress, byte[] data)
		{
			this.SetAddress(FrameTools.ToAddress(ceAddress), true, false);
			// Copied, so changes to the caller's array after construction are not sent.
			this.writeData = new List<byte>(data);
		}

		public override byte[] GetSendData()
		{
			return this.writeData.ToArray();
		}

		public override byte GetCodeOperation()
		{
			return 52;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool IsRequest()
		{
			return false;
		}

		private static byte CCSend = 52;

		private static byte CCGet = 180;

		private static byte CCError = 212;

		private List<byte> writeData;
	}
}
