using System;
using System.Collections.Generic;
using System.IO.Ports;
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
			this.receiveBytes = new List<byte>();
		}

		/// <summary>
		/// The serial port the frames go out on, e.g. "COM1"; taken from the CE208_PORT
		/// environment variable until the caller sets it.
		/// </summary>
		public static string PortName = Environment.GetEnvironmentVariable("CE208_PORT") ?? "COM1";

		public static int BaudRate = 9600;

		/// <summary>
		/// How long to wait for the first byte of a reply, and for the next byte once one came, in
		/// milliseconds.
		/// </summary>
		public static double AnswerTimeout = 1000.0;

		public static double ByteTimeout = 100.0;

		/// <summary>
		/// Sends len bytes from buf and collects the reply into receiveBytes.
		/// </summary>
		public unsafe void Send(byte* buf, uint len)
		{
			if (this.port == null || this.port.PortName != PortName || !this.port.IsOpen)
			{
				if (this.port != null)
				{
					this.port.Close();
				}
				this.port = new SerialPort(PortName, BaudRate, Parity.None, 8, StopBits.One);
				this.port.ReadTimeout = 1;
				this.port.Open();
			}
			byte[] array = new byte[len];
			Marshal.Copy((IntPtr)buf, array, 0, (int)len);
			this.port.DiscardInBuffer();
			this.receiveBytes.Clear();
			this.port.Write(array, 0, array.Length);
			Timer timer = new Timer();
			while (!this.IsAllResive() && !timer.IsElapsed((this.receiveBytes.Count == 0) ? AnswerTimeout : ByteTimeout))
			{
				int count = this.port.BytesToRead;
				if (count > 0)
				{
					byte[] array2 = new byte[count];
					count = this.port.Read(array2, 0, count);
					for (int i = 0; i < count; i++)
					{
						this.receiveBytes.Add(array2[i]);
					}
					timer.Restart();
				}
				else
				{
					System.Threading.Thread.Sleep(1);
				}
			}
		}

		public byte[] GetReceiveBytes()
		{
			return this.receiveBytes.ToArray();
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

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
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

		private SerialPort port;
	}
}
