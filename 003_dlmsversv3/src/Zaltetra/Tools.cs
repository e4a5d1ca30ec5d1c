using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Zaltetra
{
	/// <summary>
	/// Helpers the device modules share: captions, text and date buffers, hex and bit conversions.
	/// </summary>
	public static unsafe class Tools
	{
		public delegate int GetCaptionTextHandler(byte ModuleType, int CaptionID, char* pTextDesc, uint TextLength, char* pResDesc, uint ResLength);

		/// <summary>
		/// The host's caption source (its GetCaptionText callback), handed over with SetLanguage,
		/// and the module type the host keeps the device module's captions under.
		/// </summary>
		public static GetCaptionTextHandler CaptionText;
		public static byte CaptionModuleType;

		/// <summary>
		/// Takes the host's caption source, handed over to SetLanguage as a function pointer. Mono
		/// gives back the host's own delegate for a pointer made of one: it is called with the
		/// addresses as IntPtr.
		/// </summary>
		public static void SetCaptionText(void* fGetCaptionText)
		{
			Delegate host = Marshal.GetDelegateForFunctionPointer((IntPtr)fGetCaptionText, typeof(GetCaptionTextHandler));
			CaptionText = host as GetCaptionTextHandler ?? ((type, id, text, length, res, resLength) =>
				(int)host.DynamicInvoke(type, id, (IntPtr)text, length, (IntPtr)res, resLength));
		}

		const int CaptionLength = 1024;

		public static string GetCaption(int CaptionID)
		{
			char* buffer = stackalloc char[CaptionLength];
			buffer[0] = '\0';
			CaptionText(CaptionModuleType, CaptionID, buffer, CaptionLength, null, 0);
			return new string(buffer);
		}

		/// <summary>
		/// Copies the text with its terminating zero into a buffer the host supplies; null copies
		/// as an empty text.
		/// </summary>
		public static void StrToWchar(string str, char* pBuffer)
		{
			int i = 0;
			if (str != null)
			{
				for (; i < str.Length; i++)
				{
					pBuffer[i] = str[i];
				}
			}
			pBuffer[i] = '\0';
		}

		public static string ToString(char* pBuffer)
		{
			return new string(pBuffer);
		}

		/// <summary>
		/// The first len bytes as one character each.
		/// </summary>
		public static string ToString(byte[] arr, uint len)
		{
			char[] chars = new char[len];
			for (uint i = 0; i < len; i++)
			{
				chars[i] = (char)arr[i];
			}
			return new string(chars);
		}

		public static void SetDateToBuffer(DATETIME* buffer, DateTime dt)
		{
			buffer->Year = (ushort)dt.Year;
			buffer->Month = (ushort)dt.Month;
			buffer->Day = (ushort)dt.Day;
			buffer->Hour = (ushort)dt.Hour;
			buffer->Min = (ushort)dt.Minute;
			buffer->Sec = (ushort)dt.Second;
			buffer->MSec = (ushort)dt.Millisecond;
		}

		public static DateTime ToDateTime(DATETIME dt)
		{
			return new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Min, dt.Sec, dt.MSec);
		}

		/// <summary>
		/// The day a time stamp belongs to.
		/// </summary>
		public static DateTime GetDay(DateTime dt)
		{
			return dt.Date;
		}

		public static int HexParse(string str)
		{
			return int.Parse(str, NumberStyles.HexNumber);
		}

		public static uint HexUint32Parse(string str)
		{
			return uint.Parse(str, NumberStyles.HexNumber);
		}

		/// <summary>
		/// A meter time stamp: seconds since 1 January 2000 as 32-bit hex, e.g. "00000E10" is
		/// 01.01.2000 01:00:00.
		/// </summary>
		public static DateTime ParseStp32hex(string str)
		{
			return new DateTime(2000, 1, 1).AddSeconds(HexUint32Parse(str));
		}

		/// <summary>
		/// A serial number reply holds the serial number and the technological text joined by '=',
		/// e.g. "3HE22123=F*0410-B"; without '=' both parts are the whole reply.
		/// </summary>
		public static string GetSnumbPart(string snumb)
		{
			int i = snumb.IndexOf('=');
			return i < 0 ? snumb : snumb.Substring(0, i);
		}

		public static string GetTechnol(string snumb)
		{
			int i = snumb.IndexOf('=');
			return i < 0 ? snumb : snumb.Substring(i + 1);
		}

		/// <summary>
		/// 59 gives 0x59.
		/// </summary>
		public static int DecToBCD(int dec)
		{
			int bcd = 0;
			for (int shift = 0; dec > 0; shift += 4)
			{
				bcd |= (dec % 10) << shift;
				dec /= 10;
			}
			return bcd;
		}

		/// <summary>
		/// One byte (0 or 1) per bit, lowest bit first.
		/// </summary>
		public static byte[] IntToBits(ulong value)
		{
			byte[] bits = new byte[64];
			for (int i = 0; i < bits.Length; i++)
			{
				bits[i] = (byte)((value >> i) & 1);
			}
			return bits;
		}

		public static byte[] IntToBinArray(uint value)
		{
			byte[] bits = new byte[32];
			for (int i = 0; i < bits.Length; i++)
			{
				bits[i] = (byte)((value >> i) & 1);
			}
			return bits;
		}

		public static ulong BitsToInt(byte[] bits)
		{
			ulong value = 0;
			for (int i = 0; i < bits.Length; i++)
			{
				if (bits[i] != 0)
				{
					value |= 1UL << i;
				}
			}
			return value;
		}

		public static int GetSetBitsCount(int value)
		{
			int count = 0;
			for (uint v = (uint)value; v != 0; v >>= 1)
			{
				count += (int)(v & 1);
			}
			return count;
		}
	}
}
