// Stand-in for AdminTools' storage module (STORAGES folder, reached through cSetting): keeps
// what it is given per device in a text file and gives it back on the reads. The file is
// <folder>/<device module>_<device type>/<net address>_<address>_<identifier>.txt, one
// "key=value" line per item; the folder is the module's setting (default: DATA beside it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace FileStorage
{
	public struct STORAGE_DEVICE
	{
		public IntPtr pIdentifier;
		public uint dNetAddress;
		public uint dAddress;
	}

	public struct DATETIME
	{
		public ushort Year, Month, Day, Hour, Min, Sec, MSec;
	}

	public struct DEVICE_INFORMATION
	{
		public IntPtr Description;
		public IntPtr SerialNumber;
	}

	public struct INFO_DESC
	{
		public int InfoID;
		public byte State;
		public IntPtr Desc;
	}

	public struct REQ_VALUE
	{
		public int ID, GroupID, ParameterID, ValueID;
		public byte VType;
		public uint VSize;
		public byte State;
		public IntPtr VBuffer;
	}

	public struct EVENT_VALUE
	{
		public int ValueID;
		public byte VType;
		public uint VSize;
		public IntPtr VBuffer;
	}

	public struct DATA_INFO
	{
		public int DataID;
		public byte ValType, PeriodType;
		public ushort PeriodCount;
	}

	public struct MC_INFO
	{
		public int DataID, MCID, PQGroup, PQType, PQMSU;
	}

	public struct MC_DEVICE
	{
		public int DataID, MCID;
		public uint ID, NetAddr, Addr;
		public IntPtr pIdentifier;
	}

	public struct STORAGE_TARIFF_DESC
	{
		public int DataID, TariffID;
	}

	public struct REQ_DATA
	{
		public int DataID, MCID, TariffID, State;
		public double Value;
		public DATETIME DT;
	}

	public static unsafe class Module1
	{
		public const int OK = 0;
		public const int ERR_NO_DEVICE = 1;
		public const int ERR_SETTING = 2;
		const byte READ = 0, CHECKED = 1;

		static string Folder = Path.Combine(Path.GetDirectoryName(typeof(Module1).Assembly.Location), "DATA");
		static string Device;
		static bool Active;

		public static int GetDllDescription(IntPtr pCaptionID)
		{
			Marshal.WriteInt32(pCaptionID, 1);
			return OK;
		}

		// Action 0: the folder into the buffer (its size in and out); 1: the folder from it
		public static int ExecuteSetting(byte Action, byte[] SettingStruct, uint* pSize)
		{
			if (Action == 0)
			{
				byte[] Text = Encoding.Unicode.GetBytes(Folder);
				if (SettingStruct == null || Text.Length > *pSize || Text.Length > SettingStruct.Length)
					return ERR_SETTING;
				Array.Copy(Text, SettingStruct, Text.Length);
				*pSize = (uint)Text.Length;
				return OK;
			}
			string F = Encoding.Unicode.GetString(SettingStruct, 0, (int)Math.Min(*pSize, (uint)SettingStruct.Length));
			if (F == "")
				return ERR_SETTING;
			Folder = F;
			return OK;
		}

		public static int Activate(IntPtr ParentHWND)
		{
			Directory.CreateDirectory(Folder);
			Active = true;
			return OK;
		}

		public static int DeActivate()
		{
			Active = false;
			return OK;
		}

		public static int GetConnectionState(byte* pState)
		{
			*pState = (byte)(Active ? 1 : 0);
			return OK;
		}

		// "<device module path>|<device type ID>"
		public static int LoadDevice(char* pFileName)
		{
			string[] F = new string(pFileName).Split('|');
			Device = Path.GetFileNameWithoutExtension(F[0].Replace('\\', '/')) + "_" + (F.Length > 1 ? F[1] : "");
			return OK;
		}

		public static int FreeDevice()
		{
			Device = null;
			return OK;
		}

		static string FilePath(STORAGE_DEVICE Dev)
		{
			string Id = Dev.pIdentifier == IntPtr.Zero ? "" : Marshal.PtrToStringUni(Dev.pIdentifier);
			foreach (char C in Path.GetInvalidFileNameChars())
				Id = Id.Replace(C, '_');
			return Path.Combine(Path.Combine(Folder, Device), Dev.dNetAddress + "_" + Dev.dAddress + "_" + Id + ".txt");
		}

		static SortedDictionary<string, string> Load(STORAGE_DEVICE Dev)
		{
			SortedDictionary<string, string> Items = new SortedDictionary<string, string>(StringComparer.Ordinal);
			string P = FilePath(Dev);
			if (File.Exists(P))
			{
				foreach (string L in File.ReadAllLines(P, Encoding.UTF8))
				{
					int I = L.IndexOf('=');
					if (I > 0)
						Items[L.Substring(0, I)] = L.Substring(I + 1);
				}
			}
			return Items;
		}

		static void Save(STORAGE_DEVICE Dev, SortedDictionary<string, string> Items)
		{
			string P = FilePath(Dev);
			Directory.CreateDirectory(Path.GetDirectoryName(P));
			List<string> Lines = new List<string>();
			foreach (KeyValuePair<string, string> I in Items)
				Lines.Add(I.Key + "=" + I.Value);
			File.WriteAllLines(P, Lines.ToArray(), Encoding.UTF8);
		}

		static string Hex(IntPtr P, uint Size)
		{
			byte[] B = new byte[Size];
			if (Size > 0)
				Marshal.Copy(P, B, 0, (int)Size);
			return BitConverter.ToString(B).Replace("-", "");
		}

		// The stored bytes into the caller's buffer of Size bytes, zeros after them (a stored
		// text is shorter than the buffer for the longest one)
		static void FromHex(string H, IntPtr P, uint Size)
		{
			for (int I = 0; I < Size; I++)
				Marshal.WriteByte(P, I, I < H.Length / 2 ? Convert.ToByte(H.Substring(I * 2, 2), 16) : (byte)0);
		}

		static string Text(IntPtr P)
		{
			return P == IntPtr.Zero ? "" : Marshal.PtrToStringUni(P);
		}

		// A fixed structure of Size bytes, its first Stored bytes kept under the key of its first KeySize bytes
		static int Record(byte Action, STORAGE_DEVICE Dev, string Section, byte* Items, int Size, int Stored, int KeySize, uint Count)
		{
			if (Device == null)
				return ERR_NO_DEVICE;
			SortedDictionary<string, string> All = Load(Dev);
			for (uint I = 0; I < Count; I++)
			{
				IntPtr Item = (IntPtr)(Items + I * Size);
				string Key = Section + "|" + Hex(Item, (uint)KeySize);
				if (Action == READ)
				{
					if (All.ContainsKey(Key))
						FromHex(All[Key], Item, (uint)Stored);
				}
				else
					All[Key] = Hex(Item, (uint)Stored);
			}
			if (Action != READ)
				Save(Dev, All);
			return OK;
		}

		public static int ExecuteDeviceInfo(byte Action, STORAGE_DEVICE Dev, DEVICE_INFORMATION* pInfo)
		{
			if (Device == null)
				return ERR_NO_DEVICE;
			if (Action == READ)
				return OK;
			SortedDictionary<string, string> All = Load(Dev);
			All["Device|Description"] = Text(pInfo->Description);
			All["Device|SerialNumber"] = Text(pInfo->SerialNumber);
			Save(Dev, All);
			return OK;
		}

		public static int ExecuteInformation(byte Action, STORAGE_DEVICE Dev, INFO_DESC* pInfo, uint Count, IntPtr fProcessCallBack)
		{
			if (Device == null)
				return ERR_NO_DEVICE;
			SortedDictionary<string, string> All = Load(Dev);
			for (uint I = 0; I < Count; I++)
			{
				string Key = "Info|" + pInfo[I].InfoID;
				if (Action == READ)
				{
					pInfo[I].State = 0;
					if (All.ContainsKey(Key) && pInfo[I].Desc != IntPtr.Zero)
					{
						// The caller's text buffer is a BSTR: its length stands before it
						int Length = Marshal.ReadInt32(pInfo[I].Desc, -4) / 2;
						string T = All[Key].Length < Length ? All[Key] : All[Key].Substring(0, Math.Max(0, Length - 1));
						Marshal.Copy(T.ToCharArray(), 0, pInfo[I].Desc, T.Length);
						Marshal.WriteInt16(pInfo[I].Desc, T.Length * 2, 0);
						pInfo[I].State = CHECKED;
					}
				}
				else
				{
					All[Key] = Text(pInfo[I].Desc);
					pInfo[I].State = CHECKED;
				}
			}
			if (Action != READ)
				Save(Dev, All);
			return OK;
		}

		static int Values(byte Action, STORAGE_DEVICE Dev, string Section, REQ_VALUE* Value, uint Count)
		{
			if (Device == null)
				return ERR_NO_DEVICE;
			SortedDictionary<string, string> All = Load(Dev);
			for (uint I = 0; I < Count; I++)
			{
				REQ_VALUE* V = Value + I;
				string Key = Section + "|" + V->ID + "|" + V->GroupID + "|" + V->ParameterID + "|" + V->ValueID;
				if (Action == READ)
				{
					V->State = 0;
					if (All.ContainsKey(Key))
					{
						FromHex(All[Key], V->VBuffer, V->VSize);
						V->State = 1;
					}
				}
				else
				{
					All[Key] = Hex(V->VBuffer, V->VSize);
					V->State = 1;
				}
			}
			if (Action != READ)
				Save(Dev, All);
			return OK;
		}

		public static int ExecuteValue(byte Action, STORAGE_DEVICE Dev, REQ_VALUE* Value, uint Count, IntPtr fProcessCallBack)
		{
			return Values(Action, Dev, "Config", Value, Count);
		}

		public static int ExecuteState(byte Action, STORAGE_DEVICE Dev, REQ_VALUE* Value, uint Count, IntPtr fProcessCallBack)
		{
			return Values(Action, Dev, "State", Value, Count);
		}

		// The data item's kept description (DATA_INFO: ID, value type, period type, period count)
		// names current values
		static bool IsCurrent(SortedDictionary<string, string> All, int DataID)
		{
			string Info;
			if (!All.TryGetValue("DataInfo|" + Hex((IntPtr)(&DataID), 4), out Info))
				return false;
			return Convert.ToByte(Info.Substring(8, 2), 16) == 7 || Convert.ToByte(Info.Substring(10, 2), 16) == 6;
		}

		public static int ExecuteDataInfo(byte Action, STORAGE_DEVICE Dev, DATA_INFO* pDataInfo, uint Count)
		{
			return Record(Action, Dev, "DataInfo", (byte*)pDataInfo, sizeof(DATA_INFO), sizeof(DATA_INFO), 4, Count);
		}

		public static int ExecuteMCInfo(byte Action, STORAGE_DEVICE Dev, MC_INFO* pMCInfo, uint Count)
		{
			return Record(Action, Dev, "MCInfo", (byte*)pMCInfo, sizeof(MC_INFO), sizeof(MC_INFO), 8, Count);
		}

		// The identifier is a text of the caller's: it is kept beside the record and not given back
		public static int ExecuteMCDevice(byte Action, STORAGE_DEVICE Dev, MC_DEVICE* pMCDevice, uint Count)
		{
			if (Action != READ && Device != null)
			{
				SortedDictionary<string, string> All = Load(Dev);
				for (uint I = 0; I < Count; I++)
					All["MCDevice|" + pMCDevice[I].DataID + "|" + pMCDevice[I].MCID + "|Identifier"] = Text(pMCDevice[I].pIdentifier);
				Save(Dev, All);
			}
			return Record(Action, Dev, "MCDevice", (byte*)pMCDevice, sizeof(MC_DEVICE), (int)Marshal.OffsetOf(typeof(MC_DEVICE), "pIdentifier"), 8, Count);
		}

		public static int SaveTariffInfo(STORAGE_DEVICE Dev, STORAGE_TARIFF_DESC* pDesc, uint Count)
		{
			return Record(1, Dev, "Tariff", (byte*)pDesc, sizeof(STORAGE_TARIFF_DESC), sizeof(STORAGE_TARIFF_DESC), 8, Count);
		}

		// Kept under data, channel, tariff and time
		public static int ExecuteData(byte Action, STORAGE_DEVICE Dev, REQ_DATA* pReqData, uint Count, IntPtr fProcessCallBack)
		{
			if (Device == null)
				return ERR_NO_DEVICE;
			SortedDictionary<string, string> All = Load(Dev);
			for (uint I = 0; I < Count; I++)
			{
				REQ_DATA* D = pReqData + I;
				// Current values (value type 7 or period type PER_ALL, as AdminTools reads its own
				// cache of them) are one record per channel and tariff, kept with its time; the
				// others are kept under the time of their period
				bool Current = IsCurrent(All, D->DataID);
				string DT = Hex((IntPtr)(&D->DT), (uint)sizeof(DATETIME));
				string Key = "Data|" + D->DataID + "|" + D->MCID + "|" + D->TariffID + "|" + (Current ? "" : DT);
				if (Action == READ)
				{
					if (All.ContainsKey(Key))
					{
						string[] F = All[Key].Split(';');
						D->State = int.Parse(F[0]);
						D->Value = BitConverter.Int64BitsToDouble(long.Parse(F[1]));
						if (Current)
							FromHex(F[2], (IntPtr)(&D->DT), (uint)sizeof(DATETIME));
					}
				}
				else
					All[Key] = D->State + ";" + BitConverter.DoubleToInt64Bits(D->Value) + (Current ? ";" + DT : "");
			}
			if (Action != READ)
				Save(Dev, All);
			return OK;
		}

		public static int ExecuteJournalEvents(STORAGE_DEVICE Dev, int JournalID, int SourceIndex, DATETIME EventDT, EVENT_VALUE* RValue, bool IsLast)
		{
			if (Device == null)
				return ERR_NO_DEVICE;
			SortedDictionary<string, string> All = Load(Dev);
			All["Journal|" + JournalID + "|" + SourceIndex + "|" + Hex((IntPtr)(&EventDT), (uint)sizeof(DATETIME)) + "|" + RValue->ValueID]
				= RValue->VType + ";" + Hex(RValue->VBuffer, RValue->VSize);
			Save(Dev, All);
			return OK;
		}
	}
}
