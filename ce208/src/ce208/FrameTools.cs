/*
 * Converts between ASCII digit strings and packed BCD, computes the additive checksum that frames
 * carry, and copies bytes between arrays and raw pointers. ToBCD packs two hex digits per byte and
 * by default reverses byte order, which ToAddress relies on. FromBCD unpacks each byte back into
 * two ASCII digit characters. Frame uses CalcBCC both to build frames and to check replies.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace ce208
{
	public class FrameTools
	{
		/// <summary>
		/// Adds buffer[from] through buffer[length - 1] with byte wraparound; length is an end
		/// index, not a count. Both indexes are held in bytes, so they must stay within 255.
		/// </summary>
		public static byte CalcBCC(int from, byte[] buffer, byte length)
		{
			byte b = 0;
			byte b2 = (byte)from;
			if (b2 < length)
			{
				do
				{
					b = (byte)((int)buffer[(int)b2] + (int)b);
					b2 += 1;
				}
				while (b2 < length);
			}
			return b;
		}

		public static byte[] ToBCD(string str, byte reslength)
		{
			int num = (int)(reslength * 2);
			// Left-pads with '0' to twice reslength digits; a longer string is kept whole and
			// gives more bytes than reslength.
			if (str.Length < num)
			{
				str = new string('0', num - str.Length) + str;
			}
			byte[] bytes = Encoding.ASCII.GetBytes(str);
			byte b = (byte)bytes.Length;
			// Example: "123456789012" gives {0x12, 0x90, 0x78, 0x56, 0x34, 0x12}.
			return FrameTools.ToBCD(bytes, b, true);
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
				// With an odd length, the first pair is read one position early, so the leading
				// digit pairs with an implied zero: "123" packs to 0x01 and 0x23.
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
						// Inserting at the front reverses byte order, while each byte keeps its
						// high-then-low digits.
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

		/// <summary>
		/// length is an end index here: bytes from firstIndex to length - 1 are converted, and
		/// nothing is converted when firstIndex &gt;= length.
		/// </summary>
		public static byte[] FromBCD(byte[] buffer, int firstIndex, byte length, [MarshalAs(UnmanagedType.U1)] bool isotherwise)
		{
			List<byte> list = new List<byte>();
			int num = firstIndex;
			int num2 = (int)length;
			if (firstIndex < num2)
			{
				do
				{
					byte b = buffer[num];
					byte b2 = (byte)(b & 15);
					byte b3 = (byte)((int)b >> 4);
					if (isotherwise)
					{
						// The low digit is inserted before the high one, so each pair still reads
						// high-then-low as the pair order reverses: {0x12, 0x34} gives the
						// characters "3412".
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
		/// Keeps byte order, so {0x12, 0x34} becomes the characters "1234".
		/// </summary>
		public static byte[] FromBCD(byte[] buffer)
		{
			return FrameTools.FromBCD(buffer, (byte)buffer.Length, false);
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
		/// A zero count returns an empty array without touching buffer; otherwise Array.Copy throws
		/// when the range runs past it.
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
		/// Returns the first length bytes in reverse order.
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
		/// Turns an ASCII hex digit into its value: '0'-'9' become 0-9, and 'a'-'f' and 'A'-'F'
		/// become 10-15. Each test adds the byte's distance from '0', 'a' or 'A' modulo 256, which
		/// falls in 0-9 or 0-5 only inside that range. Any other byte comes back unchanged.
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
		/// Copies every byte of buffer to buf, which needs room for buffer.Length bytes, and stores
		/// that count in *len.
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

		public static string ToString(byte[] b, uint length)
		{
			return Encoding.ASCII.GetString(b, 0, (int)length);
		}

		public static string ToString(byte[] b)
		{
			uint num = (uint)b.Length;
			return Encoding.ASCII.GetString(b, 0, (int)num);
		}

		/// <summary>
		/// A null pointer, or a first character of zero, gives an empty string; otherwise the
		/// characters up to the null terminator are read.
		/// </summary>
		public unsafe static string ToString(char* wstr)
		{
			if (wstr == null)
			{
				return "";
			}
			if (*(ushort*)wstr == 0)
			{
				return "";
			}
			return Marshal.PtrToStringUni((IntPtr)((void*)wstr));
		}

		private static byte adrresLength = 12;
	}
}
