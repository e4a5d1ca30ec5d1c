using System;
using System.Collections;

/// <summary>
/// The journals' formatters of event contents (hex8, hex32 of a record): the first set for
/// byte contents, the second (V2) for the SPODES journals.
/// </summary>
internal partial class Module1
{
	internal static string FormatStartTime(string hex32)
	{
		// The hex value is seconds counted from 2000-01-01 00:00.
		return Zaltetra.Tools.GetCaption(5030) + " " + new DateTime(2000, 1, 1, 0, 0, 0).AddSeconds(Zaltetra.Tools.HexParse(hex32));
	}

	internal static string FormatFlags(byte hex8, string hex32, int capt_V0, int capt_none)
	{
		string text = "";
		if (hex8 == 0)
		{
			text = Zaltetra.Tools.GetCaption(capt_none);
		}
		else
		{
			// Only the low 8 bits are examined; caption IDs capt_V0 to capt_V0+7 name each bit. A
			// caption of a single space marks a bit that is not shown.
			BitArray bitArray = new BitArray(new int[] { (int)hex8 });
			bool[] array = new bool[bitArray.Count];
			bitArray.CopyTo(array, 0);
			for (int i = 0; i < 8; i++)
			{
				if (array[i])
				{
					string caption = Zaltetra.Tools.GetCaption(i + capt_V0);
					if (caption != " ")
					{
						if (text != "")
						{
							text += "; ";
						}
						text += caption;
					}
				}
			}
		}
		string text2;
		if (hex32 == "")
		{
			text2 = text;
		}
		else
		{
			text2 = text + "; " + hex32;
		}
		return text2;
	}

	internal static string FormatCaption(byte hex8, string hex32, int capt_V0)
	{
		if (hex32 != "")
		{
			return Zaltetra.Tools.GetCaption((int)hex8 + capt_V0) + "; " + hex32;
		}
		return Zaltetra.Tools.GetCaption((int)hex8 + capt_V0);
	}

	internal static string FormatPhaseCounter(byte hex8, string hex32)
	{
		// Bits 0–1 choose one of four captions starting at 5113, bit 2 adds 5117, and the hex
		// value is printed as a decimal counter after caption 5121.
		int num = (int)(hex8 & 3);
		bool flag = (hex8 & 4) > 0;
		string text = Zaltetra.Tools.GetCaption(num + 5113);
		if (flag)
		{
			if (text != "")
			{
				text += "; ";
			}
			text += Zaltetra.Tools.GetCaption(5117);
		}
		if (text != "")
		{
			text += "; ";
		}
		text += Zaltetra.Tools.GetCaption(5121);
		return text + ": " + Zaltetra.Tools.HexParse(hex32);
	}

	internal static string FormatStatusCode(byte hex8)
	{
		// With bit 7 set, the low seven bits are a code: 64 and 0 have their own captions, and any
		// other value is offset by 5600. Without it, 64 has its own caption and others are offset
		// by 5361.
		if ((hex8 & 128) > 0)
		{
			hex8 &= 127;
			if (hex8 == 64)
			{
				return Zaltetra.Tools.GetCaption(5365);
			}
			if (hex8 == 0)
			{
				return Zaltetra.Tools.GetCaption(5359);
			}
			return Zaltetra.Tools.GetCaption(5360) + ": " + Zaltetra.Tools.GetCaption((int)(hex8 + 5600));
		}
		else
		{
			if (hex8 == 64)
			{
				return Zaltetra.Tools.GetCaption(5366);
			}
			return Zaltetra.Tools.GetCaption((int)(hex8 + 5361));
		}
	}

	internal static string FormatDuration(ulong sec)
	{
		// Splits seconds into h:mm:ss with the hours not capped at 24: 3725 gives "1:02:05".
		return string.Format("{0}:{1:D2}:{2:D2}", sec / 3600UL, (sec - sec / 3600UL * 3600UL) / 60UL, sec - sec / 60UL * 60UL);
	}

	internal static string FormatOutage(byte hex8, string hex32)
	{
		string text = "";
		// From V4 version 6 the outage kind is always the 7854 caption; before that, bit 0 chooses
		// between 7853 and 7854.
		if (ce308.Prot.dll.Info.Skop.V4 >= 6)
		{
			text += Zaltetra.Tools.GetCaption(7854);
		}
		else if ((hex8 & 1) > 0)
		{
			text += Zaltetra.Tools.GetCaption(7853);
		}
		else
		{
			text += Zaltetra.Tools.GetCaption(7854);
		}
		string text2;
		if (hex32 == "")
		{
			text2 = text;
		}
		else
		{
			text2 = text + "; " + Zaltetra.Tools.GetCaption(7865) + " " + FormatDuration((ulong)Zaltetra.Tools.HexParse(hex32));
		}
		return text2;
	}

	/// <summary>
	/// A voltage limit event: its caption, the phases of bits 0–2 of hex8 and, after the
	/// capt_duration caption, how long it lasted (hex32 seconds).
	/// </summary>
	internal static string FormatLimitDuration(byte hex8, string hex32, int capt_duration, int capt_event)
	{
		string text = Zaltetra.Tools.GetCaption(capt_event);
		for (int i = 0; i < 3; i++)
		{
			if ((hex8 >> i & 1) > 0)
			{
				text += "; " + Zaltetra.Tools.GetCaption(1211 + i);
			}
		}
		if (hex32 == "")
		{
			return text;
		}
		return text + "; " + Zaltetra.Tools.GetCaption(capt_duration) + " " + FormatDuration((ulong)Zaltetra.Tools.HexParse(hex32));
	}

	internal static string FormatFlagsMerged(byte hex8, string hex32, int capt_V0, int capt_none)
	{
		string text = "";
		if (hex8 == 0)
		{
			text = Zaltetra.Tools.GetCaption(capt_none);
		}
		else
		{
			BitArray bitArray = new BitArray(new int[] { (int)hex8 });
			bool[] array = new bool[bitArray.Count];
			bitArray.CopyTo(array, 0);
			int num = -1;
			// Bits 4 and 5 are reported as a single caption (3568 both, 3564 only 4, 3565 only 5),
			// written in bit 4's place; bit 5 itself is never printed.
			bool flag = array[4];
			if (flag && array[5])
			{
				num = 3568;
			}
			else if (flag)
			{
				num = 3564;
			}
			else if (array[5])
			{
				num = 3565;
			}
			for (int i = 0; i < 8; i++)
			{
				switch (i)
				{
				case 4:
					if (num >= 0)
					{
						string caption = Zaltetra.Tools.GetCaption(num);
						if (caption != " ")
						{
							if (text != "")
							{
								text += "; ";
							}
							text += caption;
						}
					}
					break;
				case 5:
					break;
				default:
					if (array[i])
					{
						string caption2 = Zaltetra.Tools.GetCaption(i + capt_V0);
						if (caption2 != " ")
						{
							if (text != "")
							{
								text += "; ";
							}
							text += caption2;
						}
					}
					break;
				}
			}
		}
		string text2;
		if (hex32 == "")
		{
			text2 = text;
		}
		else
		{
			text2 = text + "; " + hex32;
		}
		return text2;
	}

	internal static string FormatLineStates(byte hex8)
	{
		// Each 2-bit field selects a caption from 7840 up. The fourth field takes the top two bits
		// unmasked, which still gives 0–3 for a byte.
		return string.Format("{0}: {1}; {2}: {3}; {4}: {5}; {6}: {7}", new object[]
		{
			Zaltetra.Tools.GetCaption(1211),
			Zaltetra.Tools.GetCaption((int)((hex8 & 3) + 7840)),
			Zaltetra.Tools.GetCaption(1212),
			Zaltetra.Tools.GetCaption((int)((hex8 >> 2 & 3) + 7840)),
			Zaltetra.Tools.GetCaption(1213),
			Zaltetra.Tools.GetCaption((int)((hex8 >> 4 & 3) + 7840)),
			Zaltetra.Tools.GetCaption(2441),
			Zaltetra.Tools.GetCaption((int)((hex8 >> 6) + 7840))
		});
	}

	internal static string FormatPhaseStates(byte hex8)
	{
		return string.Format("{0}: {1}; {2}: {3}; {4}: {5}", new object[]
		{
			Zaltetra.Tools.GetCaption(1211),
			Zaltetra.Tools.GetCaption((int)((hex8 & 3) + 7840)),
			Zaltetra.Tools.GetCaption(1212),
			Zaltetra.Tools.GetCaption((int)((hex8 >> 2 & 3) + 7840)),
			Zaltetra.Tools.GetCaption(1213),
			Zaltetra.Tools.GetCaption((int)((hex8 >> 4 & 3) + 7840))
		});
	}

	internal static string FormatStartTimeV2(string hex32)
	{
		return Zaltetra.Tools.GetCaption(5030) + " " + new DateTime(2000, 1, 1, 0, 0, 0).AddSeconds(Zaltetra.Tools.HexParse(hex32));
	}

	internal static string FormatFlagsV2(int hex8, string hex32, int capt_V0, int capt_none)
	{
		string text = "";
		if (hex8 == 0)
		{
			text = Zaltetra.Tools.GetCaption(capt_none);
		}
		else
		{
			BitArray bitArray = new BitArray(new int[] { hex8 });
			bool[] array = new bool[bitArray.Count];
			bitArray.CopyTo(array, 0);
			for (int i = 0; i < 8; i++)
			{
				if (array[i])
				{
					string caption = Zaltetra.Tools.GetCaption(i + capt_V0);
					if (caption != " ")
					{
						if (text != "")
						{
							text += "; ";
						}
						text += caption;
					}
				}
			}
		}
		string text2;
		if (hex32 == "")
		{
			text2 = text;
		}
		else
		{
			text2 = text + "; " + hex32;
		}
		return text2;
	}

	internal static string FormatCaptionV2(int hex8, string hex32, int capt_V0)
	{
		if (hex32 != "")
		{
			return Zaltetra.Tools.GetCaption(hex8 + capt_V0) + "; " + hex32;
		}
		return Zaltetra.Tools.GetCaption(hex8 + capt_V0);
	}

	internal static string FormatPhaseCounterV2(int hex8, string hex32)
	{
		int num = hex8 & 3;
		bool flag = (hex8 & 4) > 0;
		string text = Zaltetra.Tools.GetCaption(num + 5113);
		if (flag)
		{
			if (text != "")
			{
				text += "; ";
			}
			text += Zaltetra.Tools.GetCaption(5117);
		}
		if (text != "")
		{
			text += "; ";
		}
		text += Zaltetra.Tools.GetCaption(5121);
		return text + ": " + Zaltetra.Tools.HexParse(hex32);
	}

	internal static string FormatStatusCodeV2(int hex8)
	{
		if ((hex8 & 128) > 0)
		{
			hex8 &= 127;
			if (hex8 == 64)
			{
				return Zaltetra.Tools.GetCaption(5365);
			}
			if (hex8 == 0)
			{
				return Zaltetra.Tools.GetCaption(5359);
			}
			return Zaltetra.Tools.GetCaption(5360) + ": " + Zaltetra.Tools.GetCaption(hex8 + 5600);
		}
		else
		{
			if (hex8 == 64)
			{
				return Zaltetra.Tools.GetCaption(5366);
			}
			return Zaltetra.Tools.GetCaption(hex8 + 5361);
		}
	}

	internal static string FormatDurationV2(ulong sec, ulong ms)
	{
		ulong num = sec / 3600UL;
		ulong num2 = (sec - num * 3600UL) / 60UL;
		ulong num3 = sec - sec / 60UL * 60UL;
		// From V4 version 6 milliseconds are appended as three digits.
		if (ce308.Prot.dll.Info.Skop.V4 >= 6)
		{
			return string.Format("{0}:{1:D2}:{2:D2}.{3:D3}", new object[] { num, num2, num3, ms });
		}
		return string.Format("{0}:{1:D2}:{2:D2}", num, num2, num3);
	}

	internal static string FormatOutageV2(int hex8, string hex32)
	{
		string text = "";
		int num = 0;
		if (ce308.Prot.dll.Info.Skop.V4 >= 6)
		{
			// On V4 version 6 and up, hex8 holds hundredths of a second; multiplying by 10 gives
			// milliseconds, e.g. 45 gives ".450".
			num = hex8 * 10;
			text += Zaltetra.Tools.GetCaption(7854);
		}
		else if ((hex8 & 1) > 0)
		{
			text += Zaltetra.Tools.GetCaption(7853);
		}
		else
		{
			text += Zaltetra.Tools.GetCaption(7854);
		}
		string text2;
		if (hex32 == "")
		{
			text2 = text;
		}
		else
		{
			text2 = text + "; " + Zaltetra.Tools.GetCaption(7865) + " " + FormatDurationV2((ulong)Zaltetra.Tools.HexParse(hex32), (ulong)((long)num));
		}
		return text2;
	}

	/// <summary>
	/// From V4 version 6 the input is in hundredths of a second: 12345 gives " 0:02:03.450". Older
	/// versions take whole seconds. The leading space is part of the output.
	/// </summary>
	internal static string FormatHundredthsDuration(ulong sec)
	{
		if (ce308.Prot.dll.Info.Skop.V4 >= 6)
		{
			ulong num = sec / 100UL;
			ulong num2 = (sec - num * 100UL) * 10UL;
			sec = num;
			return string.Format(" {0}:{1:D2}:{2:D2}.{3:D3}", new object[]
			{
				sec / 3600UL,
				(sec - sec / 3600UL * 3600UL) / 60UL,
				sec - sec / 60UL * 60UL,
				num2
			});
		}
		return string.Format(" {0}:{1:D2}:{2:D2}", sec / 3600UL, (sec - sec / 3600UL * 3600UL) / 60UL, sec - sec / 60UL * 60UL);
	}

	/// <summary>
	/// As FormatLimitDuration; from V4 version 6 the duration is in hundredths of a second.
	/// </summary>
	internal static string FormatLimitDurationV2(int hex8, string hex32, int capt_duration, int capt_event)
	{
		string text = Zaltetra.Tools.GetCaption(capt_event);
		for (int i = 0; i < 3; i++)
		{
			if ((hex8 >> i & 1) > 0)
			{
				text += "; " + Zaltetra.Tools.GetCaption(1211 + i);
			}
		}
		if (hex32 == "")
		{
			return text;
		}
		return text + "; " + Zaltetra.Tools.GetCaption(capt_duration) + FormatHundredthsDuration((ulong)Zaltetra.Tools.HexParse(hex32));
	}

	internal static string FormatFlagsMergedV2(byte hex8, string hex32, int capt_V0, int capt_none)
	{
		string text = "";
		if (hex8 == 0)
		{
			text = Zaltetra.Tools.GetCaption(capt_none);
		}
		else
		{
			BitArray bitArray = new BitArray(new int[] { (int)hex8 });
			bool[] array = new bool[bitArray.Count];
			bitArray.CopyTo(array, 0);
			int num = -1;
			bool flag = array[4];
			if (flag && array[5])
			{
				num = 3568;
			}
			else if (flag)
			{
				num = 3564;
			}
			else if (array[5])
			{
				num = 3565;
			}
			for (int i = 0; i < 8; i++)
			{
				switch (i)
				{
				case 4:
					if (num >= 0)
					{
						string caption = Zaltetra.Tools.GetCaption(num);
						if (caption != " ")
						{
							if (text != "")
							{
								text += "; ";
							}
							text += caption;
						}
					}
					break;
				case 5:
					break;
				default:
					if (array[i])
					{
						string caption2 = Zaltetra.Tools.GetCaption(i + capt_V0);
						if (caption2 != " ")
						{
							if (text != "")
							{
								text += "; ";
							}
							text += caption2;
						}
					}
					break;
				}
			}
		}
		string text2;
		if (hex32 == "")
		{
			text2 = text;
		}
		else
		{
			text2 = text + "; " + hex32;
		}
		return text2;
	}

	internal static string FormatLineStatesV2(byte hex8)
	{
		return string.Format("{0}: {1}; {2}: {3}; {4}: {5}; {6}: {7}", new object[]
		{
			Zaltetra.Tools.GetCaption(1211),
			Zaltetra.Tools.GetCaption((int)((hex8 & 3) + 7840)),
			Zaltetra.Tools.GetCaption(1212),
			Zaltetra.Tools.GetCaption((int)((hex8 >> 2 & 3) + 7840)),
			Zaltetra.Tools.GetCaption(1213),
			Zaltetra.Tools.GetCaption((int)((hex8 >> 4 & 3) + 7840)),
			Zaltetra.Tools.GetCaption(2441),
			Zaltetra.Tools.GetCaption((int)((hex8 >> 6) + 7840))
		});
	}

	internal static string FormatPhaseStatesV2(byte hex8)
	{
		return string.Format("{0}: {1}; {2}: {3}; {4}: {5}", new object[]
		{
			Zaltetra.Tools.GetCaption(1211),
			Zaltetra.Tools.GetCaption((int)((hex8 & 3) + 7840)),
			Zaltetra.Tools.GetCaption(1212),
			Zaltetra.Tools.GetCaption((int)((hex8 >> 2 & 3) + 7840)),
			Zaltetra.Tools.GetCaption(1213),
			Zaltetra.Tools.GetCaption((int)((hex8 >> 4 & 3) + 7840))
		});
	}
}
