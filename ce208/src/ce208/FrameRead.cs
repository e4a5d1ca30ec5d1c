/*
 * Reads the parameter named by the given code bytes, possibly across several reply frames. The
 * first Send uses control code 17. Once a reply signals more frames, GetCodeOperation switches to
 * 18 and the same parameter code is sent again. GetReadData holds only the latest frame's data, so
 * callers collect it after each Send.
 */
using System.Runtime.InteropServices;

namespace ce208
{
	internal class FrameRead : IDataFrame
	{
		public FrameRead(string ceAddress, byte[] parametrCode)
		{
			this.SetAddress(FrameTools.ToAddress(ceAddress), true, false);
			this._parametrCode = parametrCode;
		}

		/// <summary>
		/// Keeps the reply's data; after 177 or 178 more frames follow, so the next Send asks for
		/// the next one.
		/// </summary>
		public override void SetRecive(byte codeOperation, byte[] data)
		{
			base.SetRecive(codeOperation, data);
			// Any other reply code, including 0 when no frame parsed, ends the sequence and sends
			// the next Send back to code 17.
			this._isNextFrame = (codeOperation == CCWithNext || codeOperation == CCLastWithFrame);
			this._readData = data;
		}

		public override byte[] GetSendData()
		{
			return this._parametrCode;
		}

		public override byte GetCodeOperation()
		{
			byte b;
			if (!this._isNextFrame)
			{
				b = 17;
			}
			else
			{
				b = 18;
			}
			return b;
		}

		public override byte[] GetReadData()
		{
			return this._readData;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsNextFrame()
		{
			return this._isNextFrame;
		}

		/// <summary>
		/// Setting false makes the next Send start over with code 17.
		/// </summary>
		public void SetIsNextFrame([MarshalAs(UnmanagedType.U1)] bool val)
		{
			this._isNextFrame = val;
		}

		private static byte CCSend = 17;

		private static byte CCGetNext = 18;

		private static byte CCWithoutNext = 145;

		private static byte CCLastWithoutFrame = 146;

		private static byte CCWithNext = 177;

		private static byte CCLastWithFrame = 178;

		private static byte CCError = 209;

		private static byte CCErrorNext = 210;

		private byte[] _parametrCode;

		private byte[] _readData;

		private bool _isNextFrame;
	}
}
