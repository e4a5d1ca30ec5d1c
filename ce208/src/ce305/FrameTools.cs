/*
 * Converts ASCII digit strings to packed BCD and back, computes the additive frame checksum, and
 * copies bytes between arrays and raw pointers. ToBCD reverses byte order unless told not to, and
 * ToAddress relies on that for frame headers. FromBCD turns each byte back into two ASCII digits.
 * Frame uses CalcBCC both to build frames and to check replies.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace ce305
{
	public class FrameTools
	{
		/// <summary>
		/// Sums buffer[0] through buffer[length - 1] with byte wraparound; a zero length gives 0.
		/// </summary>
		public static byte CalcBCC(byte[] buffer, byte length)
		{
			byte b = 0;
			byte b2 = 0;
			if (0u < length)
			{
				do
				{
					b = (byte)((int)buffer[(int)b2] + (int)b);
					b2 += 1;
				}
				while ((int)b2 < (int)length);
			}
			return b;
		}

		public static byte[] ToBCD(string str, byte reslength)
		{
			int num = (int)(reslength * 2);
			// Pads with '0' to twice reslength digits; a longer string is kept whole.
			if (str.Length < num)
			{
				str = new string('0', num - str.Length) + str;
			}
			byte[] bytes = Encoding.ASCII.GetBytes(str);
			byte b = (byte)bytes.Length;
			return FrameTools.ToBCD(bytes, b, true);
		}

		/// <summary>
		/// Like the two-argument form, but the caller picks the byte order: "123456" with length 3
		/// gives {0x12, 0x34, 0x56} when oterwise is false and {0x56, 0x34, 0x12} when it is true.
		/// </summary>
		public static byte[] ToBCD(string str, byte reslength, [MarshalAs(UnmanagedType.U1)] bool oterwise)
		{
			int num = (int)(reslength * 2);
			if (str.Length < num)
			{
				str = new string('0', num - str.Length) + str;
			}
			byte[] bytes = Encoding.ASCII.GetBytes(str);
			return FrameTools.ToBCD(bytes, (byte)bytes.Length, oterwise);
		}

		public static byte[] ToBCD(byte[] buffer, byte length)
		{
			return FrameTools.ToBCD(buffer, length, true);
		}

		public static byte[] ToBCD(byte[] buffer, byte length, [MarshalAs(UnmanagedType.U1)] bool isotherwise)
		{
			List<byte> list = new List<byte>();
			int num = 0;
			int num2 = (int)length;
			int num3 = num2;
			if (0 < num2)
			{
				num2 = (int)length;
				// An odd length pairs the first digit with an implied zero, so "123" packs to 0x01
				// and then 0x23 before any reversal.
				int num4 = num2 % 2;
				do
				{
					int num5 = num;
					if (num4 != 0)
					{
						num5--;
					}
					byte b = (num5 >= 0) ? FrameTools.ToByte(buffer[num5]) : (byte)0;
					byte b2 = FrameTools.ToByte(buffer[num5 + 1]);
					int num6 = 0;
					if (0 <= num5)
					{
						num6 = ((int)b & 15) << 4;
					}
					byte b3 = (byte)((b2 & 15) + (byte)num6);
					if (isotherwise)
					{
						// Front insertion reverses byte order, while the digits inside each byte
						// stay high-then-low.
						list.Insert(0, b3);
					}
					else
					{
						list.Add(b3);
					}
					num += 2;
				}
				while (num < num3);
			}
			return list.ToArray();
		}

		public static byte[] FromBCD(byte[] buffer, byte length)
		{
			return FrameTools.FromBCD(buffer, length, true);
		}

		public static byte[] FromBCD(byte[] buffer, byte length, [MarshalAs(UnmanagedType.U1)] bool isotherwise)
		{
			List<byte> list = new List<byte>();
			int num = 0;
			int num2 = (int)length;
			if (0 < num2)
			{
				do
				{
					byte b = buffer[num];
					byte b2 = (byte)(b & 15);
					byte b3 = (byte)((int)b >> 4);
					if (isotherwise)
					{
						// Inserting the low digit first keeps each pair high-then-low while
						// reversing pair order: {0x12, 0x34} gives the characters "3412".
						list.Insert(0, (byte)(b2 + 48));
						list.Insert(0, (byte)(b3 + 48));
					}
					else
					{
						list.Add((byte)(b3 + 48));
						list.Add((byte)(b2 + 48));
					}
					num++;
				}
				while (num < num2);
			}
			return list.ToArray();
		}

		/// <summary>
		/// The 12-digit meter address as six byte-reversed BCD bytes, the form a frame header
		/// carries.
		/// </summary>
		public static byte[] ToAddress(string address)
		{
			return FrameTools.ToBCD(address, 6);
		}

		/// <summary>
		/// A zero count returns an empty array; otherwise Array.Copy throws for a range past the
		/// buffer.
		/// </summary>
		public static byte[] GetRange(byte[] buffer, int index, int count)
		{
			if (count != 0)
			{
				byte[] array = new byte[count];
				Array.Copy(buffer, index, array, 0, count);
				return array;
			}
			return new byte[0];
		}

		/// <summary>
		/// Returns the first length bytes reversed.
		/// </summary>
		public static byte[] Otherwise(byte[] buffer, byte length)
		{
			List<byte> list = new List<byte>();
			int num = 0;
			int num2 = (int)length;
			if (0 < num2)
			{
				do
				{
					list.Insert(0, buffer[num]);
					num++;
				}
				while (num < num2);
			}
			return list.ToArray();
		}

		/// <summary>
		/// Maps '0'-'9' to 0-9 and 'a'-'f' or 'A'-'F' to 10-15 by testing each byte's distance from
		/// '0', 'a' and 'A' modulo 256; any other byte is returned unchanged.
		/// </summary>
		public static byte ToByte(byte b)
		{
			if ((byte)(b + 208) <= 9)
			{
				b -= 48;
			}
			if ((byte)(b + 159) <= 5)
			{
				b -= 87;
			}
			if ((byte)(b + 191) <= 5)
			{
				b -= 55;
			}
			return b;
		}

		/// <summary>
		/// Copies every byte of buffer to buf, which needs room for buffer.Length bytes, and writes
		/// that count to *len.
		/// </summary>
		public unsafe static void SetArray(byte[] buffer, byte* buf, uint* len)
		{
			int num = 0;
			if (0 < buffer.Length)
			{
				do
				{
					*(byte*)(num + buf) = buffer[num];
					num++;
				}
				while (num < buffer.Length);
			}
			*(int*)len = buffer.Length;
		}

		/// <summary>
		/// Copies len bytes starting at buf into a new array.
		/// </summary>
		public unsafe static byte[] GetArray(byte* buf, uint len)
		{
			uint num = 0U;
			byte[] array = new byte[(int)len];
			num = 0U;
			if (0U < len)
			{
				do
				{
					array[(int)num] = *(byte*)((int)num + buf);
					num += 1U;
				}
				while (num < len);
			}
			return array;
		}

		private static byte adrresLength = 12;
	}
}
