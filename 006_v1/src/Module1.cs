/*
 * Answers a host program's calls for a meter: device state, request parsing, fixed information
 * values, and event text built from captions. State and settings go through the shared
 * ce308.Prot.dll object; each Read replaces its valuesArr, so a reply must be parsed before the
 * next Read. The archive helpers filter and count data records and build request strings and
 * channel masks. The Format methods turn event bytes and hex fields into "; "-joined caption text.
 * From V4 version 6 on, several of them change their duration units.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;
using System.Windows.Forms;
using v1;
using v2;
using Zaltetra;

internal partial class Module1
{
	/// <summary>
	/// Model and status come from two reads. In the second field of the status reply, bit 0x10
	/// selects 257 or 258 for num2 and bit 0x20 does the same for num3, so b = 0x30 gives 257 for
	/// both. Bit 3 of the model number then picks between these values and 260 per request type.
	/// </summary>
	internal unsafe static void GetState308Iec(ST_PAGE_REQ* reqStruct, STATE_REPLY_STRUCT* stateStruct, int count)
	{
		ce308.Prot.dll.Read("MODEL()");
		// Parsed now because the STAT_() read on the next line replaces valuesArr.
		int num = int.Parse(ce308.Prot.dll.valuesArr[0]);
		ce308.Prot.dll.Read("STAT_()");
		// Takes the second comma-separated field as a decimal byte. A reply with no comma throws
		// IndexOutOfRangeException, and a value above 255 throws OverflowException.
		byte b = byte.Parse(ce308.Prot.dll.valuesArr[0].Split(new char[] { ',' })[1]);
		int num2 = (((b & 0x10) > 0) ? 257 : 258);
		int num3 = (((b & 0x20) > 0) ? 257 : 258);
		// Requests and replies are both records {page, group, type|state}; reply i answers
		// request i.
		for (int i = 0; i < count; i++)
		{
			// Only group 1 entries get a state; every other reply entry keeps whatever State the
			// caller's buffer held.
			if (reqStruct[i].Group == 1)
			{
				switch (reqStruct[i].Type)
				{
				case 16:
					// Type 16 reports num2 when model bit 3 is set, and types 32 and 33 report it
					// when the bit is clear, so the two cases are never both 260.
					stateStruct[i].State = (((num & 8) != 0) ? num2 : 260);
					break;
				case 32:
				case 33:
					stateStruct[i].State = (((num & 8) == 0) ? num2 : 260);
					break;
				case 34:
					if ((num & 8) != 0)
					{
						stateStruct[i].State = 260;
					}
					else
					{
						// Preset so the entry holds 260 if the REL_2() read throws before the
						// reply is parsed.
						stateStruct[i].State = 260;
						ce308.Prot.dll.ReadAllWithError("REL_2()");
						// Any "ERR" in the reply gives 260; otherwise the relay state comes from
						// bit 0x20 of the status byte.
						stateStruct[i].State = (ce308.Prot.dll.valuesArr[0].Contains("ERR") ? 260 : num3);
					}
					break;
				}
			}
		}
	}

	internal unsafe static void GetState208Iec(ST_PAGE_REQ* reqStruct, STATE_REPLY_STRUCT* stateStruct, int count)
	{
		ce308.Prot.dll.Read("STAT_()");
		// The status reply is read as hexadecimal, so "8001" gives 0x8001 with bit 15 set, and
		// type 16 in group 1 reports 257.
		bool flag = (int.Parse(ce308.Prot.dll.valuesArr[0], NumberStyles.HexNumber) & 0x8000) > 0;
		for (int i = 0; i < count; i++)
		{
			if (reqStruct[i].Group == 1 && reqStruct[i].Type == 16)
			{
				int num3 = ((!flag) ? 258 : 257);
				stateStruct[i].State = num3;
			}
		}
	}

	/// <summary>
	/// "0x1F" gives 31 and "16" gives 16. Text that is not a number throws FormatException.
	/// </summary>
	internal static int GetValueFromString(string str)
	{
		if (str.Contains("0x"))
		{
			return int.Parse(str.Replace("0x", ""), NumberStyles.HexNumber);
		}
		return int.Parse(str);
	}

	/// <summary>
	/// Splitting on both parentheses turns "(Page 0)(Group 1)(Type 0x10)(Type 32)" into key/value
	/// pieces. Page and Group only update the current values, which stay 0 until seen. Each Type
	/// writes one record, so this example yields {0,1,16} and {0,1,32} with Count = 2. The caller's
	/// buffer must have room for one entry per Type piece.
	/// </summary>
	internal unsafe static int DeSerializeRequestState2(string StRequest, ST_PAGE_REQ* ST_Req, int* Count)
	{
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		string[] array = StRequest.Split(new char[] { ')', '(' }, StringSplitOptions.RemoveEmptyEntries);
		int num4 = 0;
		if (0 < array.Length)
		{
			do
			{
				string[] array2 = array[num4].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				// Pieces that do not split into exactly two tokens are skipped.
				if (array2.Length == 2)
				{
					if (array2[0].Contains("Page"))
					{
						num = GetValueFromString(array2[1]);
					}
					else if (array2[0].Contains("Group"))
					{
						num2 = GetValueFromString(array2[1]);
					}
					else if (array2[0].Contains("Type"))
					{
						ST_Req[num3].Page = num;
						ST_Req[num3].Group = num2;
						ST_Req[num3].Type = GetValueFromString(array2[1]);
						num3++;
					}
				}
				num4++;
			}
			while (num4 < array.Length);
		}
		*Count = num3;
		return 0;
	}

	internal unsafe static int SendCommand2(CMD_STRUCT cmdStruct, uint* CmdResult)
	{
		// Forwards to the overload using the module's ThisSession.
		return SendCommand2(ThisSession, cmdStruct, CmdResult);
	}

	internal unsafe static int GetStateSize2(char* StRequest, char* SerialNumber, int* strStructCount)
	{
		*strStructCount = 4096;
		return 0;
	}

	internal unsafe static int GetDllType(byte* DllType)
	{
		*(sbyte*)DllType = 2;
		return 0;
	}

	internal unsafe static int GetDllDescription(int* CaptionID)
	{
		*CaptionID = 11001;
		return 0;
	}

	internal unsafe static int SetUserType(byte Type, char* pName, char* pPass)
	{
		// Ignores the user type, name and password and reports success.
		return 0;
	}

	internal unsafe static int SetProtocol(char* pFileName)
	{
		// Passes the file name to the protocol object and returns its result unchanged.
		return ce308.Prot.dll.LoadComm(pFileName);
	}

	internal unsafe static int SetCommunications(char* pFileName)
	{
		return ce308.Prot.dll.SetCommDll(pFileName);
	}

	internal unsafe static int GetDllInfo(ushort* pConception)
	{
		*(short*)pConception = 1;
		return 0;
	}

	internal unsafe static int GetDeviceDllInfo(byte* pDeviceType)
	{
		*(sbyte*)pDeviceType = 0;
		return 0;
	}

	internal unsafe static int ShowSetting(void* pApp, HWND__* MainHWND)
	{
		// Shows the dialog modally, so the call returns only after it is closed.
		new ce308.About().ShowDialog();
		return 0;
	}

	/// <summary>
	/// Counts distinct MCID values with a linear IndexOf per record. MCIDs 0,1,0,3 give 3, and an
	/// empty list gives 0.
	/// </summary>
	internal static int CountChannels(List<Zaltetra.Data.CData> datas)
	{
		List<int> list = new List<int>();
		for (int i = 0; i < datas.Count; i++)
		{
			if (list.IndexOf(datas[i].MCID) < 0)
			{
				list.Add(datas[i].MCID);
			}
		}
		int num = list.Count;
		list.Clear();
		return num;
	}

	/// <summary>
	/// Counts distinct TariffID values, just as CountChannels counts MCIDs.
	/// </summary>
	internal static int CountTariffs(List<Zaltetra.Data.CData> datas)
	{
		List<int> list = new List<int>();
		for (int i = 0; i < datas.Count; i++)
		{
			if (list.IndexOf(datas[i].TariffID) < 0)
			{
				list.Add(datas[i].TariffID);
			}
		}
		int num = list.Count;
		list.Clear();
		return num;
	}

	/// <summary>
	/// Tariff 0 is skipped. Tariffs 1 to 10 set index id-1, and tariff 11 and above set index id+2,
	/// so tariffs 1, 3 and 11 set indexes 0, 2 and 13, and no tariff sets indexes 10 to 12.
	/// </summary>
	internal static byte[] GetTariffBits(List<Zaltetra.Data.CData40> datas)
	{
		byte[] array = Zaltetra.Tools.IntToBinArray(0U);
		for (int i = 0; i < datas.Count; i++)
		{
			int tariffID = datas[i].TariffID;
			if (tariffID != 0)
			{
				if (tariffID < 11)
				{
					array[tariffID - 1] = 1;
				}
				else
				{
					array[tariffID + 2] = 1;
				}
			}
		}
		return array;
	}

	internal unsafe static List<Zaltetra.Data.CData> FilterByTime(List<Zaltetra.Data.CData> datas, DateTime dt, int mcid)
	{
		List<Zaltetra.Data.CData> list = new List<Zaltetra.Data.CData>();
		for (int i = 0; i < datas.Count; i++)
		{
			// Only records whose State equals int.MinValue are kept; the same marker is tested in
			// FilterByDay and GetChannelMask.
			if (datas[i].pdata->State == int.MinValue && datas[i].MCID == mcid && datas[i].DT == dt)
			{
				list.Add(datas[i]);
			}
		}
		return list;
	}

	internal unsafe static List<Zaltetra.Data.CData> FilterByDay(List<Zaltetra.Data.CData> datas, DateTime dt, int mcid, int taver)
	{
		List<Zaltetra.Data.CData> list = new List<Zaltetra.Data.CData>();
		for (int i = 0; i < datas.Count; i++)
		{
			if (datas[i].pdata->State == int.MinValue && datas[i].MCID == mcid)
			{
				// The record time is moved back by taver minutes before the day is compared. With
				// taver 30, a record at 00:00 becomes 23:30 and counts for the previous day.
				DateTime start = datas[i].DT.AddMinutes((double)(-taver));
				if (start.Year == dt.Year && start.Month == dt.Month && start.Day == dt.Day)
				{
					list.Add(datas[i]);
				}
			}
		}
		return list;
	}

	internal static string FormatArchiveDate(DateInArhiv dateInArhiv, DateTime dt, int tarifs)
	{
		switch (dateInArhiv)
		{
		case DateInArhiv.mmyy:
			// Month, two-digit year and tariffs in hex, so March 2021 with tarifs 10 gives
			// "03210A". Years before 2000 give a negative year field.
			return string.Format("{0:D2}{1:D2}{2:X2}", dt.Month, dt.Year - 2000, tarifs);
		case DateInArhiv.ddmmyy:
			return string.Format("{0:D2}{1:D2}{2:D2}{3:X2}", new object[] { dt.Day, dt.Month, dt.Year - 2000, tarifs });
		default:
			// Any other date layout gives an empty string.
			return "";
		}
	}

	internal static string FormatArchiveRequest(DateInArhiv dateInArhiv, DateTime dt)
	{
		// Every layout except ddmmyy uses code 10 with month and year. ddmmyy uses code 11, so 5
		// March 2021 gives "0011(050321)".
		if (dateInArhiv != DateInArhiv.ddmmyy)
		{
			return string.Format("00{0:D2}({1:D2}{2:D2})", 10, dt.Month, dt.Year - 2000);
		}
		return string.Format("00{0:D2}({1:D2}{2:D2}{3:D2})", new object[] { 11, dt.Day, dt.Month, dt.Year - 2000 });
	}

	/// <summary>
	/// The prefix comes from the pair: mmyy gives "11" for DPS and "12" for com, and ddmmyy gives
	/// "13" and "14". The channel count follows as two hex digits, so mmyy, com and 5 channels give
	/// "1205". Any other pair leaves only the hex digits.
	/// </summary>
	internal static string FormatArchiveCode(DateInArhiv dateInArhiv, EnergyInArhiv energyInInterval, int chanels)
	{
		string text = "";
		if (dateInArhiv != DateInArhiv.mmyy)
		{
			if (dateInArhiv == DateInArhiv.ddmmyy)
			{
				if (energyInInterval != EnergyInArhiv.com)
				{
					if (energyInInterval == EnergyInArhiv.DPS)
					{
						text = "13";
					}
				}
				else
				{
					text = "14";
				}
			}
		}
		else if (energyInInterval != EnergyInArhiv.com)
		{
			if (energyInInterval == EnergyInArhiv.DPS)
			{
				text = "11";
			}
		}
		else
		{
			text = "12";
		}
		return string.Format("{0}{1:X2}", text, chanels);
	}

	internal static string FormatTariffParam(string param, DateTime dt, int mcid, int tarifid)
	{
		string[] array = new string[] { "PE", "PI", "QE", "QI" };
		return string.Format("{0}{1}({2}.{3}.0.{4})", new object[]
		{
			param,
			array[mcid],
			dt.Month,
			dt.Year - 2000,
			tarifid
		});
	}

	internal unsafe static int GetChannelMask(int min, int max, List<Zaltetra.Data.CData> datas)
	{
		// The FindAll predicate reads these static bounds, so they are set before the search.
		ReadDataTools.minMC = min;
		ReadDataTools.maxMC = max;
		List<Zaltetra.Data.CData> list = datas.FindAll(ReadDataTools.FindMCIDbyInterval);
		if (list.Count == 0)
		{
			// -1 means no record in the range, and callers then add no request.
			return -1;
		}
		byte[] array = new byte[] { 0, 0, 0, 0, 0, 0 };
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].pdata->State == int.MinValue)
			{
				// The offset from min is mapped to a bit whose place depends on the span. Span 3
				// sends offsets 0,1,2,3 to bits 3,0,1,2. Span 4 sends 0 and 1 to bits 3 and 4 and
				// offsets 2 to 4 to bits 0 to 2. Span 1 and any span above 4 use bit 0, and span 2
				// uses the offset itself.
				int num = list[i].MCID - min;
				int num2;
				switch (max - min)
				{
				case 0:
					// A single-channel range returns 0 at the first marked record, and callers
					// then issue one request without a mask.
					return 0;
				case 1:
					num2 = 0;
					break;
				case 2:
					num2 = num;
					break;
				case 3:
					num2 = ((num == 0) ? 3 : (num - 1));
					break;
				case 4:
					if (num == 0)
					{
						num2 = 3;
					}
					else if (num == 1)
					{
						num2 = 4;
					}
					else
					{
						num2 = num - 2;
					}
					break;
				default:
					num2 = 0;
					break;
				}
				if (num2 == -1)
				{
					return 0;
				}
				array[num2] = 1;
			}
		}
		return (int)Zaltetra.Tools.BitsToInt(array);
	}

	internal static void AddGroupRequests(string paramName, int min, int max, int maxlength, int lpack, ref GroupIecOld.OldGroupReading read, List<Zaltetra.Data.CData> datas)
	{
		// Each masked channel costs maxlength+2 in the reply, and a batch holds as many as fit in
		// lpack-4. With maxlength 10 and lpack 40, a batch is 3 channels. Mask 0x1F then becomes
		// "P(07)", expecting 40, and "P(18)", expecting 28.
		int num = GetChannelMask(min, max, datas);
		if (num >= 0)
		{
			if (num == 0)
			{
				read.AddToList(string.Format("{0}()", paramName), maxlength + 6);
				return;
			}
			int num2 = maxlength + 2;
			// If lpack-4 cannot fit one channel, num3 is 0. num5 never equals it, so every set bit
			// goes into the single request added after the loop.
			int num3 = Math.Min((lpack - 4) / num2, Zaltetra.Tools.GetSetBitsCount(num));
			int num4 = 0;
			int num5 = 0;
			byte[] array = Zaltetra.Tools.IntToBits((ulong)((long)num));
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] == 1)
				{
					num5++;
					// Bit position i in the array is taken as weight 1<<i when the mask of each
					// batch is rebuilt.
					num4 += 1 << i;
					if (num5 == num3)
					{
						read.AddToList(string.Format("{0}({1:X2})", paramName, num4), num5 * num2 + 4);
						num5 = 0;
						num4 = 0;
					}
				}
			}
			if (num5 > 0)
			{
				read.AddToList(string.Format("{0}({1:X2})", paramName, num4), num5 * num2 + 4);
			}
		}
	}

	internal static string FormatStartTime(string hex32)
	{
		// The hex field counts seconds from the fixed base in the code, so "3C" is one minute
		// after it. The DateTime is appended in the current culture's default format.
		return Zaltetra.Tools.GetCaption(5030) + " " + new DateTime(2000, 1, 1, 0, 0, 0).AddSeconds(Zaltetra.Tools.HexParse(hex32));
	}

	/// <summary>
	/// Zero gives the capt_none caption. Otherwise each set bit i from 0 to 7 adds caption
	/// capt_V0+i, skipping captions that equal " ", so 0x05 gives capt_V0 and capt_V0+2. A
	/// non-empty hex32 is appended as is.
	/// </summary>
	internal static string FormatFlags(byte hex8, string hex32, int capt_V0, int capt_none)
	{
		string text = "";
		if (hex8 == 0)
		{
			text = Zaltetra.Tools.GetCaption(capt_none);
		}
		else
		{
			// BitArray built from an int holds 32 bits with bit 0 first, so array[i] is bit i of
			// hex8.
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
			// The byte is used directly as an offset from capt_V0.
			return Zaltetra.Tools.GetCaption((int)hex8 + capt_V0) + "; " + hex32;
		}
		return Zaltetra.Tools.GetCaption((int)hex8 + capt_V0);
	}

	internal static string FormatPhaseCounter(byte hex8, string hex32)
	{
		// Bits 0 and 1 pick one of the four captions from 5113, and bit 2 adds caption 5117. Value
		// 6 gives 5115 and 5117, then caption 5121 and the decimal counter.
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
		// With bit 7 set, the low seven bits select the text: 64 gives 5365, 0 gives 5359, and
		// other codes give 5360 plus caption 5600+code, so 0x85 shows caption 5605. With bit 7
		// clear, 64 gives 5366 and 3 gives 5364.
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
		// Hours are not padded, so 3725 seconds gives "1:02:05".
		return string.Format("{0}:{1:D2}:{2:D2}", sec / 3600UL, (sec - sec / 3600UL * 3600UL) / 60UL, sec - sec / 60UL * 60UL);
	}

	internal static string FormatOutage(byte hex8, string hex32)
	{
		string text = "";
		// From V4 version 6 the caption is 7854 whatever bit 0 holds. Earlier versions choose 7853
		// or 7854 from bit 0.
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
			// Bits 0 to 2 add the captions 1211 to 1213, which FormatLineStates uses as its first
			// three labels.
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

	/// <summary>
	/// Works like FormatFlags, except bits 4 and 5 become one caption shown in bit 4's place: 3568
	/// when both are set, 3564 for bit 4 alone and 3565 for bit 5 alone. 0x31 gives capt_V0 then
	/// 3568.
	/// </summary>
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
		// Each two-bit field, 0 to 3, selects a caption from 7840 to 7843. 0x1B gives 7843, 7842,
		// 7841 and 7840 for labels 1211, 1212, 1213 and 2441.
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
		// Only the three low fields are shown; bits 6 and 7 are ignored.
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

	/// <summary>
	/// Takes an int, but only bits 0 to 7 are checked, as in FormatFlags.
	/// </summary>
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

	/// <summary>
	/// Gives the same results as FormatStatusCode for codes up to 255.
	/// </summary>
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

	/// <summary>
	/// Milliseconds are added only from V4 version 6 on, so 3725 and 250 give "1:02:05.250". ms is
	/// printed as given, with no range check.
	/// </summary>
	internal static string FormatDurationV2(ulong sec, ulong ms)
	{
		ulong num = sec / 3600UL;
		ulong num2 = (sec - num * 3600UL) / 60UL;
		ulong num3 = sec - sec / 60UL * 60UL;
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
			// From V4 version 6 the byte counts tens of milliseconds, so 25 gives 250 ms for
			// FormatDurationV2.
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
	/// From V4 version 6 the value is in hundredths of a second. 372512 splits into 3725 s and
	/// 12*10 = 120 ms, giving " 1:02:05.120". The leading space is there because
	/// FormatLimitDurationV2 appends this with no separator.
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

	/// <summary>
	/// Same merging of bits 4 and 5 as FormatFlagsMerged.
	/// </summary>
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

	internal static Zaltetra.Data.DataSection GetDataSection(int DeviceID)
	{
		// Looks up the meter by DeviceID and returns its data section.
		return SupportMeters.GetMeter(DeviceID).Meter.Data;
	}

	internal unsafe static int GetAPCount(int DeviceID, int DataID, int* pCount)
	{
		*pCount = 0;
		return 0;
	}

	internal unsafe static int GetAPDesc(int DeviceID, int DataID, int Index, AP_DESC* pDesc)
	{
		*(int*)pDesc = 100;
		*(int*)((byte*)pDesc + 4) = Index;
		return 0;
	}

	internal unsafe static int GetSeasonInfo(SESSION Session, int DeviceID, byte* SeasonChange, SEASON_CHANGE_DT* SeasonChangeDT, uint Count)
	{
		// Leaves the season buffers untouched and reports success.
		return 0;
	}

	internal unsafe static int GetDataEx(SESSION Session, int DeviceID, DATA_EX* pData, uint Count, void* pProcessCallBack)
	{
		return 0;
	}

	internal unsafe static int GetDeviceDescription(int* pCaptionID, int* SupportDeviceCount)
	{
		*pCaptionID = 11001;
		*SupportDeviceCount = 3;
		return 0;
	}

	internal unsafe static int SearchEx(SESSION Session, DEVICE_INFORMATION* Information)
	{
		// Searching is done by connecting with the same information.
		return ConnectEx(Session, Information);
	}

	internal static int Disconnect(SESSION Session, int DeviceID)
	{
		// Closes the protocol session whatever DeviceID is passed.
		ce308.Prot.dll.CloseSes();
		return 0;
	}
}
