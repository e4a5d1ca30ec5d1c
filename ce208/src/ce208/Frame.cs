/*
 * Builds a framed request from an address, a control code and data, sends it over the shared
 * serial link and parses the reply. Send calls CreateSendBuffer, copies the bytes to unmanaged
 * memory for Comm.Send, appends the reply bytes and runs ParseReceiveBuffer. After that,
 * GetResiveCode and GetResiveData hold the result. Every outgoing data byte is raised by 51 and
 * every reply data byte lowered by 51. The address-check flag is static, so all Frame instances
 * share it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ce208
{
	internal class Frame : IDisposable
	{
		public Frame(byte[] address, byte controlCode, byte[] data, [MarshalAs(UnmanagedType.U1)] bool isValidateAddress)
		{
			this.receiveControlCode = 0;
			this.receiveBytes = new List<byte>(255);
			this.adrres = new byte[6];
			// Only the first six address bytes are kept, and a shorter address leaves the rest
			// zero.
			Array.Copy(address, this.adrres, Math.Min(address.Length, 6));
			this.sendControlCode = controlCode;
			// Cloned, so changes to the caller's array after construction are not sent.
			this.sendData = (byte[])data.Clone();
			this.receiveData = new List<byte>();
			// Static, so the frame constructed last decides address validation for all of them.
			Frame.isValidateAddress = isValidateAddress;
		}

		private void Cleanup()
		{
			this.receiveBytes.Clear();
			this.receiveData.Clear();
			IDisposable disposable = this.receiveBytes as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			IDisposable disposable2 = this.receiveData as IDisposable;
			if (disposable2 != null)
			{
				disposable2.Dispose();
			}
			this.sendData = null;
			this.adrres = null;
		}

		public byte[] GetResiveData()
		{
			return this.receiveData.ToArray();
		}

		public byte GetResiveCode()
		{
			return this.receiveControlCode;
		}

		public unsafe void Send()
		{
			List<byte> list = this.CreateSendBuffer();
			IntPtr intPtr = Marshal.AllocHGlobal(list.Count);
			int num = 0;
			if (num < list.Count)
			{
				do
				{
					*((byte*)intPtr.ToPointer() + num) = list[num];
					num++;
				}
				while (num < list.Count);
			}
			// The finally block frees the unmanaged copy even if opening or writing the port
			// throws.
			try
			{
				RenteNex.Comm_Dll.dll.Send((byte*)intPtr.ToPointer(), (uint)list.Count);
			}
			finally
			{
				Marshal.FreeHGlobal(intPtr);
			}
			// Read at once, because the next Comm.Send clears this shared reply buffer.
			this.receiveBytes.AddRange(RenteNex.Comm_Dll.dll.GetReceiveBytes());
			this.ParseReceiveBuffer();
		}

		/// <summary>
		/// Finds the reply frame in receiveBytes and keeps its control code and its data shifted
		/// back by 51; a reply with a wrong checksum, terminator or (when validated) address is
		/// dropped.
		/// </summary>
		private void ParseReceiveBuffer()
		{
			byte[] array = this.receiveBytes.ToArray();
			// Tries every start offset that leaves room for a 12-byte minimum frame, so bytes
			// ahead of the reply are skipped and the first valid frame wins.
			for (int i = 0; i + 12 <= array.Length; i++)
			{
				if (array[i] != startCharacter || array[i + 7] != startCharacter)
				{
					continue;
				}
				int num = (int)array[i + 9];
				// Example: a frame at offset 2 with 3 data bytes puts the checksum at 15 and the
				// terminator at 16, so at least 17 bytes are needed, and the checksum sums bytes 2
				// to 14.
				int num2 = i + 10 + num;
				if (num2 + 2 > array.Length || array[num2 + 1] != terminator || FrameTools.CalcBCC(i, array, (byte)num2) != array[num2])
				{
					continue;
				}
				if (isValidateAddress)
				{
					bool flag = true;
					for (int j = 0; j < 6; j++)
					{
						flag &= (array[i + 1 + j] == this.adrres[j]);
					}
					if (!flag)
					{
						continue;
					}
				}
				this.receiveControlCode = array[i + 8];
				// Cleared so the data reflects only the accepted frame; if no frame is accepted,
				// the code stays 0 and the data stays empty.
				this.receiveData.Clear();
				for (int k = 0; k < num; k++)
				{
					this.receiveData.Add((byte)(array[i + 10 + k] - sendAdd));
				}
				return;
			}
		}

		private List<byte> CreateSendBuffer()
		{
			// Layout is start, six address bytes, start, control code, data length, shifted data,
			// checksum and terminator, which is 12 bytes plus the data.
			List<byte> list = new List<byte>(this.sendData.Length + 12);
			list.Add(startCharacter);
			int num = 0;
			// 12 >> 1 gives six address bytes; the guard skips the loop only when the length is
			// below 2.
			if (0u < (adrresLength & 254))
			{
				do
				{
					list.Add(this.adrres[num]);
					num++;
				}
				while (num < (adrresLength >> 1));
			}
			list.Add(startCharacter);
			list.Add(this.sendControlCode);
			list.Add((byte)this.sendData.Length);
			int num2 = 0;
			byte[] array = this.sendData;
			if (0 < array.Length)
			{
				do
				{
					int num3 = (int)array[num2];
					// Each byte is raised by 51 modulo 256, so 0xF0 goes out as 0x23.
					list.Add((byte)(sendAdd + num3));
					num2++;
					array = this.sendData;
				}
				while (num2 < array.Length);
			}
			// The checksum is the byte sum, modulo 256, of everything added so far, including the
			// first start character.
			list.Add(FrameTools.CalcBCC(0, list.ToArray(), (byte)list.Count));
			list.Add(terminator);
			return list;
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

		private static byte startCharacter = 104;

		private static byte adrresLength = 12;

		private static byte terminator = 22;

		private static bool isValidateAddress = true;

		private static byte sendAdd = 51;

		private byte[] adrres;

		private List<byte> receiveBytes;

		private byte sendControlCode;

		private byte[] sendData;

		private byte receiveControlCode;

		private List<byte> receiveData;
	}
}
