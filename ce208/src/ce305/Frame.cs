/*
 * Builds, sends and parses frames in the same layout as the ce208 frames over the same shared
 * serial link, but expects the reply to begin at the first received byte. Send builds the buffer,
 * copies it to unmanaged memory for Comm.Send, appends the reply bytes and parses them.
 * GetResiveCode and GetResiveData then hold the result. Address validation is a static flag, set
 * by each constructor and by SetIsValidateAddress.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ce305
{
	internal class Frame : IDisposable
	{
		public Frame(byte[] addresCE, byte controlCode, byte[] data, [MarshalAs(UnmanagedType.U1)] bool isValidateAddress)
		{
			this.receiveControlCode = 0;
			this.receiveBytes = new List<byte>(255);
			this.receiveBytes.Clear();
			// Holds up to 50 address bytes, and a longer address makes CopyTo throw; only the
			// first six are sent or checked.
			this.adrres = new byte[50];
			if (addresCE.Length > 0)
			{
				addresCE.CopyTo(this.adrres, 0);
			}
			this.sendControlCode = controlCode;
			// Copied, so later changes to the caller's array are not sent.
			int num = data.Length;
			if (num > 0)
			{
				byte[] array = new byte[num];
				this.sendData = array;
				Array.Copy(data, array, num);
			}
			else
			{
				byte[] array2 = new byte[0];
				this.sendData = array2;
			}
			this.receiveData = new List<byte>();
			this.receiveData.Clear();
			// Static, so the latest constructor call or SetIsValidateAddress sets validation for
			// all frames.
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
			// The finally block frees the unmanaged copy even if the port open or write throws.
			try
			{
				RenteNex.Comm_Dll.dll.Send((byte*)intPtr.ToPointer(), (uint)list.Count);
			}
			finally
			{
				Marshal.FreeHGlobal(intPtr);
			}
			// Taken right after Send, since the next Comm.Send clears this buffer.
			this.receiveBytes.AddRange(RenteNex.Comm_Dll.dll.GetReceiveBytes());
			this.ParseReceiveBuffer();
		}

		/// <summary>
		/// Takes the reply frame from the start of receiveBytes: its control code, and its data
		/// shifted back by 51. A reply with a wrong checksum, terminator or (when validated)
		/// address is dropped.
		/// </summary>
		private void ParseReceiveBuffer()
		{
			byte[] array = this.receiveBytes.ToArray();
			// There is no search: any byte ahead of the start character, or fewer than 12 bytes,
			// leaves the code 0 and the data empty.
			if (array.Length < 12 || array[0] != startCharacter || array[7] != startCharacter)
			{
				return;
			}
			int num = (int)array[9];
			// Example: 3 data bytes put the checksum at 13 and the terminator at 14, so 15 bytes
			// are needed, and the checksum sums bytes 0 to 12.
			if (array.Length < 12 + num || array[11 + num] != terminator || FrameTools.CalcBCC(array, (byte)(10 + num)) != array[10 + num])
			{
				return;
			}
			for (int i = 0; i < 6; i++)
			{
				// With validation on, bytes 1 to 6 must equal the stored address.
				if (isValidateAddress && array[1 + i] != this.adrres[i])
				{
					return;
				}
			}
			this.receiveControlCode = array[8];
			for (int j = 0; j < num; j++)
			{
				this.receiveData.Add((byte)(array[10 + j] - sendAdd));
			}
		}

		private List<byte> CreateSendBuffer()
		{
			// Start, six address bytes, start, control code, data length, data raised by 51 modulo
			// 256, checksum, terminator.
			List<byte> list = new List<byte>(this.sendData.Length + 12);
			list.Add(startCharacter);
			int num = 0;
			// 12 >> 1 sends six of the 50 address bytes held.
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
					list.Add((byte)(sendAdd + num3));
					num2++;
					array = this.sendData;
				}
				while (num2 < array.Length);
			}
			// The checksum covers every byte so far, starting at the first start character.
			list.Add(FrameTools.CalcBCC(list.ToArray(), (byte)list.Count));
			list.Add(terminator);
			return list;
		}

		/// <summary>
		/// Changes validation for every Frame until the next constructor call overwrites it.
		/// </summary>
		public static void SetIsValidateAddress([MarshalAs(UnmanagedType.U1)] bool state)
		{
			Frame.isValidateAddress = state;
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

		private static byte sendAdd = 51;

		private static bool isValidateAddress = true;

		public bool isreadAddress;

		private byte[] adrres;

		private List<byte> receiveBytes;

		private byte sendControlCode;

		private byte[] sendData;

		private byte receiveControlCode;

		private List<byte> receiveData;
	}
}
