/*
 * Sends any control code and data to the given address and answers true from IsRequest. The data
 * array is kept rather than copied, so later changes to it are sent.
 */
using System.Runtime.InteropServices;

namespace ce208
{
	internal class FreeFrame : IDataFrame
	{
		public FreeFrame(string Address, byte CC, byte[] data)
		{
			this.CC = CC;
			this.SetAddress(FrameTools.ToAddress(Address), true, false);
			this.sendData = data;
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
			return true;
		}

		private byte CC;

		private byte[] sendData;
	}
}
