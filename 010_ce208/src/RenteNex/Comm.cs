using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace RenteNex
{
	/// <summary>
	/// Holds the serial handle and the bytes received from it; a single shared instance sits in
	/// Comm_Dll.
	/// </summary>
	internal class Comm : IDisposable
	{
		public Comm()
		{
			this.hComm = new IntPtr(0);
		}

		private void Cleanup()
		{
			// FreeLibrary is called only when the handle is already zero, and the handle is then
			// reset to zero either way.
			if (this.hComm == default(IntPtr))
			{
				Module1.FreeLibrary(0);
			}
			this.hComm = new IntPtr(0);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool IsAllResive()
		{
			// A reply counts as complete once bytes 2 and 3 have both arrived, in any order and
			// anywhere in the buffer.
			return this.receiveBytes.IndexOf(2) >= 0 && this.receiveBytes.IndexOf(3) >= 0;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			if (A_0)
			{
				this.Cleanup();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private IntPtr hComm;

		private List<byte> receiveBytes;
	}
}
