using System;
using System.IO;
using System.Runtime.InteropServices;

namespace AdminTools
{
	public partial class cMain
	{
		/// <summary>
		/// What the loaded protocol module reported about 7E1 framing; handed on to the comm
		/// channel by CommChan_SetSpecSettings.
		/// </summary>
		public static ProtocolUse7E1Status ProtocolUse7E1 = ProtocolUse7E1Status.NotDetected;

		/// <summary>
		/// The module name of a module file: its file name without folder and extension.
		/// </summary>
		public static string GetDllNameFromPath(string DllPath)
		{
			if (DllPath == null)
				return "";
			int Start = Math.Max(DllPath.LastIndexOf('\\'), DllPath.LastIndexOf('/')) + 1;
			string Name = DllPath.Substring(Start);
			int Dot = Name.LastIndexOf('.');
			return Dot > 0 ? Name.Substring(0, Dot) : Name;
		}

		/// <summary>
		/// The file of the protocol, comm channel or storage module of that name in the module
		/// lists; "" when there is none.
		/// </summary>
		public static string GetDllPathByName(byte DllType, string DllName)
		{
			cSetting.DLL_DESC[] DllList;

			switch (DllType)
			{
				case cGroup.PROTOCOL_TYPE:
					DllList = cSetting.ProtocolDllList;
					break;
				case cGroup.COMMCHAN_TYPE:
					DllList = cSetting.CommDllList;
					break;
				case cGroup.STORAGE_TYPE:
					DllList = cSetting.StorageDllList;
					break;
				default:
					return "";
			}
			if (DllList == null || DllName == null || DllName == "")
				return "";
			for (int i = 0; i < DllList.Length; i++)
			{
				if (GetDllNameFromPath(DllList[i].DllPath) == DllName)
					return DllList[i].DllPath;
			}
			return "";
		}

		/// <summary>
		/// Takes the settings the network keeps for the protocol, comm channel or storage ID into
		/// cMain's setting blob of that module; false when the network holds none.
		/// </summary>
		public static bool LoadDllSettingFromNetwork(byte DllType, byte DllKind, int ID)
		{
			cGroup.TYPE_DESC[] TypeList;

			switch (DllType)
			{
				case cGroup.PROTOCOL_TYPE:
					TypeList = cGroup.Network.Protocol;
					break;
				case cGroup.COMMCHAN_TYPE:
					TypeList = cGroup.Network.CommChan;
					break;
				case cGroup.STORAGE_TYPE:
					TypeList = cGroup.Network.Storage;
					break;
				default:
					return false;
			}
			for (int i = 0; i < TypeList.Length; i++)
			{
				if (TypeList[i].ID == ID)
				{
					byte[] Setting = DllKind == 0 ? TypeList[i].Setting : TypeList[i].AddSetting;
					if (Setting == null || Setting.Length == 0)
						return false;

					DLL_SETTING DllSetting = new DLL_SETTING();
					DllSetting.SettingSize = (uint)Setting.Length;
					DllSetting.SettingStruct = (byte[])Setting.Clone();
					switch (DllType)
					{
						case cGroup.PROTOCOL_TYPE:
							if (DllKind == 0) ProtocolSetting = DllSetting; else AddProtocolSetting = DllSetting;
							break;
						case cGroup.COMMCHAN_TYPE:
							if (DllKind == 0) CommSetting = DllSetting; else AddCommSetting = DllSetting;
							break;
						case cGroup.STORAGE_TYPE:
							if (DllKind == 0) StorageSetting = DllSetting; else AddStorageSetting = DllSetting;
							break;
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Asks the loaded protocol module whether it uses 7E1 framing.
		/// </summary>
		public static void ProtocolGetDllInfo()
		{
			cSetting.PROTOCOL_DLL_INFO_PARAMS Params = new cSetting.PROTOCOL_DLL_INFO_PARAMS();
			Params.Reserv = new byte[cSetting.ProtocolDllInfo_ReservBytesN];

			ProtocolUse7E1 = ProtocolUse7E1Status.NotDetected;
			try
			{
				if (cSetting.ProtocolGetDllInfo(ref Params) == cError.OK)
					ProtocolUse7E1 = Params.Use7E1 == 1 ? ProtocolUse7E1Status.True : ProtocolUse7E1Status.False;
			}
			catch (EntryPointNotFoundException)
			{
			}
		}

		/// <summary>
		/// Hands what the protocol reported to the loaded comm channel.
		/// </summary>
		public static void CommChan_SetSpecSettings()
		{
			if (ProtocolUse7E1 == ProtocolUse7E1Status.NotDetected || cGroup.ActiveModule.CommChanID < 0)
				return;

			cSetting.COMMCHAN_SPECSETIINGS_PARAMS Params = new cSetting.COMMCHAN_SPECSETIINGS_PARAMS();
			Params.Use7E1 = (byte)(ProtocolUse7E1 == ProtocolUse7E1Status.True ? 1 : 0);
			Params.Reserv = new byte[cSetting.SetSpecSettings_ReservBytesN];
			try
			{
				cSetting.SetSpecSettings(ref Params);
			}
			catch (EntryPointNotFoundException)
			{
			}
		}

		/// <summary>
		/// Reads the configuration editors of ConfigID from the device module into Editor.
		/// </summary>
		public unsafe static int LoadConfigEditor(int DeviceID, int ConfigID)
		{
			int Count = 0;
			cSetting.EDITOR_DESC Desc;
			cSetting.EDITOR_ITEM_DESC ItemDesc;

			Editor = new EDITOR[0];
			int iRes = cSetting.DeviceGetEditorCount(DeviceID, ConfigID, &Count);
			if (iRes == 0)
			{
				Editor = new EDITOR[Count];
				for (int i = 0; i < Editor.Length && iRes == 0; i++)
				{
					Desc = new cSetting.EDITOR_DESC();
					Desc.Format = Marshal.StringToBSTR(cConst.MAX_STRING);
					Desc.MinLimit = Marshal.StringToBSTR(cConst.MAX_STRING);
					Desc.MaxLimit = Marshal.StringToBSTR(cConst.MAX_STRING);
					iRes = cSetting.DeviceGetEditorDesc(DeviceID, ConfigID, i, &Desc);
					if (iRes == 0)
					{
						Editor[i] = NewEditor(Desc.EditorType, Desc.Format, Desc.MinLimit, Desc.MaxLimit, Desc.ItemCount);
						for (int j = 0; j < Editor[i].Item.Length && iRes == 0; j++)
						{
							ItemDesc = new cSetting.EDITOR_ITEM_DESC();
							ItemDesc.ValueBuffer = Marshal.StringToBSTR(cConst.MAX_STRING);
							iRes = cSetting.DeviceGetEditorItemDesc(DeviceID, ConfigID, i, j, &ItemDesc);
							Editor[i].Item[j].CaptionID = ItemDesc.CaptionID;
							Editor[i].Item[j].Value = iRes == 0 ? Marshal.PtrToStringUni(ItemDesc.ValueBuffer) : "";
							Marshal.FreeBSTR(ItemDesc.ValueBuffer);
						}
					}
					Marshal.FreeBSTR(Desc.Format);
					Marshal.FreeBSTR(Desc.MinLimit);
					Marshal.FreeBSTR(Desc.MaxLimit);
				}
			}
			return iRes;
		}

		/// <summary>
		/// Reads the editors of the command CommandID from the device module into CommandEditor.
		/// </summary>
		public unsafe static int LoadCommandEditor(int DeviceID, int CommandID)
		{
			int Count = 0;
			cSetting.COMMAND_EDITOR_DESC Desc;
			cSetting.COMMAND_EDITOR_ITEM_DESC ItemDesc;

			CommandEditor = new EDITOR[0];
			int iRes = cSetting.DeviceGetCommandEditorCount(DeviceID, CommandID, &Count);
			if (iRes == 0)
			{
				CommandEditor = new EDITOR[Count];
				for (int i = 0; i < CommandEditor.Length && iRes == 0; i++)
				{
					Desc = new cSetting.COMMAND_EDITOR_DESC();
					Desc.Format = Marshal.StringToBSTR(cConst.MAX_STRING);
					Desc.MinLimit = Marshal.StringToBSTR(cConst.MAX_STRING);
					Desc.MaxLimit = Marshal.StringToBSTR(cConst.MAX_STRING);
					iRes = cSetting.DeviceGetCommandEditorDesc(DeviceID, CommandID, i, &Desc);
					if (iRes == 0)
					{
						CommandEditor[i] = NewEditor(Desc.EditorType, Desc.Format, Desc.MinLimit, Desc.MaxLimit, Desc.ItemCount);
						for (int j = 0; j < CommandEditor[i].Item.Length && iRes == 0; j++)
						{
							ItemDesc = new cSetting.COMMAND_EDITOR_ITEM_DESC();
							ItemDesc.ValueBuffer = Marshal.StringToBSTR(cConst.MAX_STRING);
							iRes = cSetting.DeviceGetCommandEditorItemDesc(DeviceID, CommandID, i, j, &ItemDesc);
							CommandEditor[i].Item[j].CaptionID = ItemDesc.CaptionID;
							CommandEditor[i].Item[j].Value = iRes == 0 ? Marshal.PtrToStringUni(ItemDesc.ValueBuffer) : "";
							Marshal.FreeBSTR(ItemDesc.ValueBuffer);
						}
					}
					Marshal.FreeBSTR(Desc.Format);
					Marshal.FreeBSTR(Desc.MinLimit);
					Marshal.FreeBSTR(Desc.MaxLimit);
				}
			}
			return iRes;
		}

		private static EDITOR NewEditor(byte EditorType, IntPtr Format, IntPtr MinLimit, IntPtr MaxLimit, int ItemCount)
		{
			EDITOR NewEd = new EDITOR();
			NewEd.EditorType = EditorType;
			NewEd.Format = Marshal.PtrToStringUni(Format);
			NewEd.MinLimit = Marshal.PtrToStringUni(MinLimit);
			NewEd.MaxLimit = Marshal.PtrToStringUni(MaxLimit);
			NewEd.Item = new EDITOR_ITEM_DESC[ItemCount];
			return NewEd;
		}

		/// <summary>
		/// A direct write goes ahead only when a selected parameter of tmpConfig may be written.
		/// </summary>
		public static bool CheckConfigForPassWritting()
		{
			for (int i = 0; i < tmpConfig.Group.Length; i++)
			{
				for (int j = 0; j < tmpConfig.Group[i].Parameter.Length; j++)
				{
					if (tmpConfig.Group[i].Parameter[j].State == 1 && tmpConfig.Group[i].Parameter[j].ParamType != 0)
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A value as one line of a results file: line breaks become spaces, null becomes "".
		/// </summary>
		public static string CheckValue(string Value)
		{
			if (Value == null)
				return "";
			return Value.Replace("\r", " ").Replace("\n", " ");
		}

		public static void StreamReaderDispose(ref StreamReader Reader)
		{
			if (Reader != null)
			{
				Reader.Dispose();
				Reader = null;
			}
		}

		public static void StreamWriterDispose(ref StreamWriter Writer)
		{
			if (Writer != null)
			{
				Writer.Dispose();
				Writer = null;
			}
		}
	}
}
