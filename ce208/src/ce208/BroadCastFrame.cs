/*
 * Sends a caller-chosen control code and data to the given address, marks the frame as a broadcast
 * and answers false from IsRequest.
 */
using System.Runtime.InteropServices;

namespace ce208
{
	internal class BroadCastFrame : IDataFrame
	{
		public BroadCastFrame(string Address, byte CC, byte[] data)
		{
			this.CC = CC;
			this.SetAddress(FrameTools.ToAddress(Address), true, false);
			// Kept by reference, so changes made to data before Send are sent.
			this.sendData = data;
			this.isBroadCast = true;
		}

		public override byte[] GetSendData()
		{
			return this.sendData;
		}

		public override byte GetCodeOperation()
		{
			return this.CC;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool IsRequest()
		{
			return false;
		}

		private byte CC;

		private byte[] sendData;
	}
}
