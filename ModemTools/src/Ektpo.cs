using System;

namespace ModemTools
{
	/// <summary>
	/// Communication channel to the modem over the main window's serial port (fMain.SerialPortModem)
	/// with the saved port settings. A read that gets nothing within the port's ReadTimeout throws
	/// TimeoutException.
	/// </summary>
	public class Ektpo
	{
		/// <summary>
		/// Bytes of the last ExecuteCommGetString() call.
		/// </summary>
		public byte[] ReadByteBuf = new byte[WitlinkDevice.CommChannelReadBufLen];

		public void OpenCommChan()
		{
			if (!fMain.rfMain.SerialPortModem.IsOpen)
			{
				PortModem.SetPortSettings();
			}
			PortModem.OpenPort();
		}

		public void PurgeCommChannel()
		{
			fMain.rfMain.SerialPortModem.DiscardInBuffer();
			fMain.rfMain.SerialPortModem.DiscardOutBuffer();
		}

		public void ExecuteCommSendString(string data)
		{
			PortModem.WriteData(data);
		}

		public void ExecuteCommSendString(byte[] data, int len)
		{
			fMain.rfMain.SerialPortModem.Write(data, 0, len);
		}

		/// <summary>
		/// Reads at most count characters into data from offset; each byte is one character.
		/// </summary>
		public int ExecuteCommGetString(char[] data, int offset, int count)
		{
			int n = fMain.rfMain.SerialPortModem.Read(ReadByteBuf, 0, Math.Min(count, ReadByteBuf.Length));
			for (int i = 0; i < n; i++)
			{
				data[offset + i] = (char)ReadByteBuf[i];
			}
			return n;
		}

		public int ExecuteCommGetString()
		{
			return fMain.rfMain.SerialPortModem.Read(ReadByteBuf, 0, ReadByteBuf.Length);
		}
	}
}
