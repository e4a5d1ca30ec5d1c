/*
 * Builds a write frame for a device address parsed from a string, keeping its own copy of the
 * payload and handing out a fresh array of it each time the frame is sent.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ce208
{
	/// <summary>
	/// Writes writeData with code 20; no reply is expected.
	/// </summary>
	internal class FrameWrite : IDataFrame
	{
		public FrameWrite(string ceAddress, byte[] data)
		{
			this.SetAddress(FrameTools.ToAddress(ceAddress), true, false);
			// Copying into a new list means later changes to the caller's array do not alter what
			// gets sent; a null array throws here.
			this.writeData = new List<byte>(data);
		}

		public override byte[] GetSendData()
		{
			return this.writeData.ToArray();
		}

		public override byte GetCodeOperation()
		{
			return 20;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool IsRequest()
		{
			return false;
		}

		private static byte CCSend = 20;

		private static byte CCGet = 148;

		private static byte CCError = 212;

		private List<byte> writeData;
	}
}
