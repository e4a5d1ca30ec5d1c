/*
 * Sends control code 8 to an address of six 153 bytes, with the six time bytes in reverse order:
 * seconds first and year last.
 */
using System.Runtime.InteropServices;

namespace ce208
{
	internal class FrameTimeCorrection : IDataFrame
	{
		public FrameTimeCorrection(byte YY, byte MM, byte DD, byte hh, byte mm, byte ss)
		{
			this.SetAddress(new byte[] { 153, 153, 153, 153, 153, 153 }, false, true);
			// The bytes are sent as given, with no BCD conversion here.
			this.sendData = new byte[] { ss, mm, hh, DD, MM, YY };
		}

		public override byte[] GetSendData()
		{
			return this.sendData;
		}

		public override byte GetCodeOperation()
		{
			return 8;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool IsRequest()
		{
			return false;
		}

		private static byte CC = 8;

		private byte[] sendData;
	}
}
