using System;
using System.IO;
using System.Xml.Serialization;

namespace AdminTools
{
	/// <summary>
	/// The network the requests run over: objects, each with its devices (module, version,
	/// address, session settings, check flag and last exchange state), the protocol, comm channel
	/// and storage modules with their saved settings, and the settings each device module last
	/// used. Kept in SETTING\network.xml so that it survives a restart.
	/// </summary>
	public class cGroup
	{
		private cGroup()
		{
		}

		// Типы модулей
		public const byte DEVICE_TYPE = 2;
		public const byte PROTOCOL_TYPE = 3;
		public const byte COMMCHAN_TYPE = 4;
		public const byte STORAGE_TYPE = 5;
		// Основной модуль типа (1 - дополнительный)
		public const byte MAIN_DLL = 0;
		// Загрузка / выгрузка
		public const byte ACTION_LOAD = 0;
		public const byte ACTION_FREE = 1;
		// Чтение настроек модуля в буфер (ExecuteSetting)
		public const byte SESSION_LOAD = 0;
		public const byte SESSION_SAVE = 1;
		public const byte NO_CONNECTED = 0;
		// Элемент раздела (не группа)
		public const byte ITEM_TYPE = 1;

		// Разделы устройства, номера как в DeviceGetItemsCount
		public const byte COMMAND_SECT = 0;
		public const byte CONFIG_SECT = 1;
		public const byte STATE_SECT = 2;
		public const byte DATA_SECT = 3;
		public const byte JOURNAL_SECT = 4;
		public const byte COMM_FUNC_SECT = 5;

		// Номера картинок дерева
		public const int PROJECT_IMAGE_TYPE = 0;
		public const int MODULE_IMAGE_TYPE = 1;
		public const int VERSION_IMAGE_TYPE = 2;
		public const int SECTION_IMAGE_TYPE = 3;
		public const int DATETIME_IMAGE_TYPE = 4;
		public const int INFO_IMAGE_TYPE = 5;
		public const int DEVICE_OTHER_IMAGE_TYPE = 6;
		public const int COMMAND_IMAGE_TYPE = 7;
		public const int COMMAND_GROUP_IMAGE_TYPE = 8;
		public const int COMMAND_ITEM_IMAGE_TYPE = 9;
		public const int CONFIG_IMAGE_TYPE = 10;
		public const int CONFIG_GROUP_IMAGE_TYPE = 11;
		public const int CONFIG_ITEM_IMAGE_TYPE = 12;
		public const int STATE_IMAGE_TYPE = 13;
		public const int STATE_GROUP_IMAGE_TYPE = 14;
		public const int STATE_ITEM_IMAGE_TYPE = 15;
		public const int DATA_IMAGE_TYPE = 16;
		public const int DATA_GROUP_IMAGE_TYPE = 17;
		public const int DATA_ITEM_IMAGE_TYPE = 18;
		public const int JOURNAL_IMAGE_TYPE = 19;
		public const int JOURNAL_GROUP_IMAGE_TYPE = 20;
		public const int JOURNAL_ITEM_IMAGE_TYPE = 21;
		public const int COMM_FUNC_GROUP_IMAGE_TYPE = 22;
		public const int COMM_FUNC_ITEM_IMAGE_TYPE = 23;

		public const string NETWORK_FILE = "network.xml";

		/// <summary>
		/// A protocol, comm channel or storage of the network: its module name and the settings
		/// saved for it (main and additional module).
		/// </summary>
		public struct TYPE_DESC
		{
			public int ID;
			public string Description;
			public byte[] Setting;
			public byte[] AddSetting;
		}

		public struct DEVICE
		{
			public string Caption;
			public bool Checked;
			public string UniqueKey;
			public string ModuleDesc;
			public string VersionDesc;
			public uint Address;
			public string Identifier;
			public string SerialNumber;
			public int ProtocolID;
			public int CommChanID;
			public int StorageID;
			public bool UseSessionParam;
			public string UserName;
			public string UserPass;
			public uint SessionTimeOut;
			public int SessionState;
			public int ExchangeState;
			public string ErrorDescription;
		}

		public struct OBJECT
		{
			public string Caption;
			public uint Address;
			public uint ComputerAddress;
			public int CommChanID;
			public int StorageID;
			public DEVICE[] Devices;
		}

		public class NETWORK
		{
			public OBJECT[] Objects = new OBJECT[0];
			public TYPE_DESC[] Protocol = new TYPE_DESC[0];
			public TYPE_DESC[] CommChan = new TYPE_DESC[0];
			public TYPE_DESC[] Storage = new TYPE_DESC[0];
			public DEVICE_SETTING[] DeviceSetting = new DEVICE_SETTING[0];
			public int ExchangeMode;
		}

		/// <summary>
		/// What a device module was last used with: its protocol, comm channel, storage, focused
		/// device and the session fields of the panel.
		/// </summary>
		public struct DEVICE_SETTING
		{
			public string ModuleDesc;
			public int ProtocolID;
			public int CommChanID;
			public int StorageID;
			public int ObjectIndex;
			public int DeviceIndex;
			public uint ObjectAddress;
			public string ObjectIdentifier;
			public uint ComputerAddress;
			public uint DeviceAddress;
			public string DeviceIdentifier;
			public string UserName;
			public string UserPass;
			public uint SessionTimeOut;
			public bool ShowObjAddress;
			public bool ShowObjIdentifier;
			public bool ShowCompAddress;
			public bool ShowDevAddress;
			public bool ShowDevIdentifier;
			public bool ShowUserName;
			public bool ShowUserPass;
			public bool ShowSessionTimeOut;
		}

		/// <summary>
		/// The loaded device module and version, and the choices made for it.
		/// </summary>
		public struct ACTIVE_MODULE
		{
			public string ModuleName;
			public int ModuleIdx;
			public int VersionIdx;
			public int ProtocolID;
			public int CommChanID;
			public int StorageID;
			public int ObjectIndex;
			public int DeviceIndex;
			public bool SettingSet;
			public uint ObjectAddress;
			public string ObjectIdentifier;
			public uint ComputerAddress;
			public uint DeviceAddress;
			public string DeviceIdentifier;
			public string UserName;
			public string UserPass;
			public uint SessionTimeOut;
			public bool ShowObjAddress;
			public bool ShowObjIdentifier;
			public bool ShowCompAddress;
			public bool ShowDevAddress;
			public bool ShowDevIdentifier;
			public bool ShowUserName;
			public bool ShowUserPass;
			public bool ShowSessionTimeOut;
		}

		public struct SELECTED_DEVICE
		{
			public bool Result;
			public int ObjIdx;
			public int DevIdx;
		}

		public static NETWORK Network = new NETWORK();
		public static ACTIVE_MODULE ActiveModule = NewActiveModule();

		/// <summary>
		/// 0: a device's ModuleDesc holds the module path; otherwise its module name.
		/// </summary>
		public static int ExchangeMode
		{
			get { return Network.ExchangeMode; }
			set { Network.ExchangeMode = value; }
		}

		// The module and version that GetSelectedDevice filters by, set by GetSelectedDeviceCount.
		private static string SelModuleDesc = "";
		private static string SelVersionDesc = "";

		private static ACTIVE_MODULE NewActiveModule()
		{
			ACTIVE_MODULE am = new ACTIVE_MODULE();
			am.ModuleName = "";
			am.ModuleIdx = -1;
			am.VersionIdx = -1;
			am.ProtocolID = -1;
			am.CommChanID = -1;
			am.StorageID = -1;
			am.ObjectIndex = -1;
			am.DeviceIndex = -1;
			return am;
		}

		private static string FilePath()
		{
			return cMain.SETTING_FOLDER + NETWORK_FILE;
		}

		/// <summary>
		/// Reads the network from the SETTING folder; a missing or unreadable file leaves an empty
		/// network.
		/// </summary>
		public static bool LoadNetwork()
		{
			Network = new NETWORK();
			if (!File.Exists(FilePath()))
				return false;
			try
			{
				using (StreamReader sr = new StreamReader(FilePath()))
				{
					Network = (NETWORK)new XmlSerializer(typeof(NETWORK)).Deserialize(sr);
				}
			}
			catch (Exception)
			{
				Network = new NETWORK();
				return false;
			}
			return true;
		}

		public static bool SaveNetwork()
		{
			try
			{
				Directory.CreateDirectory(cMain.SETTING_FOLDER);
				using (StreamWriter sw = new StreamWriter(FilePath(), false))
				{
					new XmlSerializer(typeof(NETWORK)).Serialize(sw, Network);
				}
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		private static bool DeviceMatches(DEVICE Device, string ModuleDesc, string VersionDesc)
		{
			return Device.Checked && Device.ModuleDesc == ModuleDesc && Device.VersionDesc == VersionDesc;
		}

		/// <summary>
		/// Counts the checked devices of the given module and version; GetSelectedDevice then walks
		/// the same devices.
		/// </summary>
		public static int GetSelectedDeviceCount(string ModuleDesc, string VersionDesc)
		{
			int Count = 0;

			SelModuleDesc = ModuleDesc;
			SelVersionDesc = VersionDesc;
			for (int i = 0; i < Network.Objects.Length; i++)
			{
				for (int j = 0; j < Network.Objects[i].Devices.Length; j++)
				{
					if (DeviceMatches(Network.Objects[i].Devices[j], ModuleDesc, VersionDesc))
						Count++;
				}
			}
			return Count;
		}

		/// <summary>
		/// The Index-th device counted by the last GetSelectedDeviceCount; Result is false past the
		/// last one.
		/// </summary>
		public static SELECTED_DEVICE GetSelectedDevice(int Index)
		{
			SELECTED_DEVICE Selected = new SELECTED_DEVICE();

			for (int i = 0; i < Network.Objects.Length; i++)
			{
				for (int j = 0; j < Network.Objects[i].Devices.Length; j++)
				{
					if (DeviceMatches(Network.Objects[i].Devices[j], SelModuleDesc, SelVersionDesc))
					{
						if (Index == 0)
						{
							Selected.Result = true;
							Selected.ObjIdx = i;
							Selected.DevIdx = j;
							return Selected;
						}
						Index--;
					}
				}
			}
			return Selected;
		}

		/// <summary>
		/// The module name kept for ID in a protocol, comm channel or storage list; "" when the ID
		/// is not there.
		/// </summary>
		public static string GetTypeDesctiptionByID(TYPE_DESC[] TypeList, int ID)
		{
			for (int i = 0; i < TypeList.Length; i++)
			{
				if (TypeList[i].ID == ID)
					return TypeList[i].Description;
			}
			return "";
		}

		/// <summary>
		/// Restores into ActiveModule what the device module was last used with.
		/// </summary>
		public static bool GetDeviceModuleSetting(string ModuleDesc)
		{
			for (int i = 0; i < Network.DeviceSetting.Length; i++)
			{
				if (Network.DeviceSetting[i].ModuleDesc == ModuleDesc)
				{
					DEVICE_SETTING s = Network.DeviceSetting[i];
					ActiveModule.ProtocolID = s.ProtocolID;
					ActiveModule.CommChanID = s.CommChanID;
					ActiveModule.StorageID = s.StorageID;
					ActiveModule.ObjectIndex = s.ObjectIndex;
					ActiveModule.DeviceIndex = s.DeviceIndex;
					ActiveModule.ObjectAddress = s.ObjectAddress;
					ActiveModule.ObjectIdentifier = s.ObjectIdentifier;
					ActiveModule.ComputerAddress = s.ComputerAddress;
					ActiveModule.DeviceAddress = s.DeviceAddress;
					ActiveModule.DeviceIdentifier = s.DeviceIdentifier;
					ActiveModule.UserName = s.UserName;
					ActiveModule.UserPass = s.UserPass;
					ActiveModule.SessionTimeOut = s.SessionTimeOut;
					ActiveModule.ShowObjAddress = s.ShowObjAddress;
					ActiveModule.ShowObjIdentifier = s.ShowObjIdentifier;
					ActiveModule.ShowCompAddress = s.ShowCompAddress;
					ActiveModule.ShowDevAddress = s.ShowDevAddress;
					ActiveModule.ShowDevIdentifier = s.ShowDevIdentifier;
					ActiveModule.ShowUserName = s.ShowUserName;
					ActiveModule.ShowUserPass = s.ShowUserPass;
					ActiveModule.ShowSessionTimeOut = s.ShowSessionTimeOut;
					return true;
				}
			}
			return false;
		}

		public static void SetDeviceModuleSetting(DEVICE_SETTING Setting)
		{
			int i;

			for (i = 0; i < Network.DeviceSetting.Length; i++)
			{
				if (Network.DeviceSetting[i].ModuleDesc == Setting.ModuleDesc)
					break;
			}
			if (i == Network.DeviceSetting.Length)
				Array.Resize(ref Network.DeviceSetting, i + 1);
			Network.DeviceSetting[i] = Setting;
			SaveNetwork();
		}

		public static void SetExchangeState(int ObjIdx, int DevIdx, int State)
		{
			Network.Objects[ObjIdx].Devices[DevIdx].ExchangeState = State;
		}

		public static void SetSessionState(int ObjIdx, int DevIdx, int State)
		{
			Network.Objects[ObjIdx].Devices[DevIdx].SessionState = State;
		}

		public static void SetErrorDescription(int ObjIdx, int DevIdx, string Description)
		{
			Network.Objects[ObjIdx].Devices[DevIdx].ErrorDescription = Description;
		}

		public static void SetVersionDesc(int ObjIdx, int DevIdx, string VersionDesc)
		{
			Network.Objects[ObjIdx].Devices[DevIdx].VersionDesc = VersionDesc;
		}

		public static void SetSerialNumber(int ObjIdx, int DevIdx, string SerialNumber)
		{
			Network.Objects[ObjIdx].Devices[DevIdx].SerialNumber = SerialNumber;
		}

		public static void SetSessionTimeOut(int ObjIdx, int DevIdx, uint TimeOut)
		{
			Network.Objects[ObjIdx].Devices[DevIdx].SessionTimeOut = TimeOut;
		}

		public static void SetSessionUserName(int ObjIdx, int DevIdx, string UserName)
		{
			Network.Objects[ObjIdx].Devices[DevIdx].UserName = UserName;
		}

		public static void SetSessionUserPass(int ObjIdx, int DevIdx, string UserPass)
		{
			Network.Objects[ObjIdx].Devices[DevIdx].UserPass = UserPass;
		}
	}
}
