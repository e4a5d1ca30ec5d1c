/*
 * Declares the nested types and static fields that the other cMain parts share. Each device
 * section has a struct for its values and usually an ExecuteDT, plus a matching page struct of
 * layout fields such as heights, widths and colours, with lists of editors and viewers beside
 * them. Every field is static, so all code reading cMain sees one copy, and holding a second
 * device's data means overwriting the first. Beyond field initialisers nothing runs here: folder
 * strings start empty, and struct-typed fields start at their defaults.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace AdminTools
{
	/// <summary>
	/// The structures and shared state that the cMain parts fill and read: the section data of
	/// the focused device (Config, State, Data, Info, Command, Journal, DT), their page layouts,
	/// the editors and viewers the device module describes, the module setting blobs and the
	/// run flags of a request.
	/// </summary>
	public partial class cMain
	{
		public struct RESULT
		{
			public int Code;
			public string Description;
		}

		/// <summary>
		/// A value in the unmanaged form the modules take: VBuffer holds VSize bytes of type VType.
		/// </summary>
		public struct EXT_VALUE
		{
			public byte VType;
			public int VSize;
			/// <summary>
			/// VBuffer is a raw pointer that the struct only carries; copying an EXT_VALUE copies
			/// the pointer, not the VSize bytes behind it.
			/// </summary>
			public IntPtr VBuffer;
		}

		public struct EDITOR_ITEM_DESC
		{
			public int CaptionID;
			public string Value;
		}

		public struct EDITOR
		{
			public byte EditorType;
			public string Format;
			/// <summary>
			/// The limits are strings, so any numeric comparison has to parse them first. Item
			/// pairs each Value string with a CaptionID.
			/// </summary>
			public string MinLimit;
			public string MaxLimit;
			public EDITOR_ITEM_DESC[] Item;
		}

		public struct VIEWER
		{
			public byte ViewerType;
			public string Format;
			/// <summary>
			/// CaptionID is an array, so one viewer can carry several caption IDs.
			/// </summary>
			public int[] CaptionID;
		}

		public struct MONITOR_PACKAGE
		{
			public byte ModuleType;
			public string ModuleName;
			public byte Action;
			public DateTime DT;
			public byte[] Value;
			public string Description;
		}

		public struct DEVICE_DESC
		{
			public string UniqueKey;
			public string ObjectName;
			public string DeviceName;
			public uint sObjAddress;
			public uint dObjAddress;
			public uint sAddress;
			public uint dAddress;
			public string Identifier;
			public string SerialNumber;
			public string VersionDesc;
			public int SessionState;
			public int State;
			public string ErrorDescription;
		}

		public struct SESSION_PARAM
		{
			public byte UserType;
			public string UserName;
			public string UserPass;
			public uint TimeOut;
		}

		public struct USER_DESC
		{
			public byte Type;
			public string Name;
		}

		public struct DLL_SETTING
		{
			public uint SettingSize;
			/// <summary>
			/// SettingSize is stored apart from SettingStruct and is not derived from the array's
			/// length, so code that fills one has to set the other.
			/// </summary>
			public byte[] SettingStruct;
		}

		// Дата и время
		public struct DT_DESC
		{
			public bool Save;
			public DateTime ExecuteDT;
			public ushort Year;
			public ushort Month;
			public ushort Day;
			public ushort Hour;
			public ushort Min;
			public ushort Sec;
			public ushort MSec;
			/// <summary>
			/// These are signed bytes (-128 to 127), so unlike the ushort fields above they can
			/// hold negative values.
			/// </summary>
			public sbyte DevTZ;
			public sbyte DevDlt;
			public sbyte SysDlt;
			public bool SysTZSupported;
			/// <summary>
			/// The st fields are separate strings, so changing Year through MSec does not update
			/// them; they must be rebuilt to match.
			/// </summary>
			public string stDevDT;
			public string stDevWD;
			public string stDevGmt;
			public string stDevGmtWD;
			public string stSysDT;
			public string stSysWD;
			public string stSysGmt;
			public string stSysGmtWD;
			public string stSysTZ;
			public string stDiff;
			public string stGmtDiff;
		}

		// Информация
		public struct INFO_ITEM
		{
			public int CaptionID;
			public byte State;
			public string Description;
		}

		public struct INFO
		{
			public bool Save;
			public DateTime ExecuteDT;
			public INFO_ITEM[] Items;
		}

		public struct INFO_PAGE
		{
			public bool NumberCheck;
			public string NumberStr;
		}

		// Команды
		public struct COMMAND_VALUE
		{
			public int CaptionID;
			public int EditorID;
			public string Value;
		}

		public struct COMMAND
		{
			public int ID;
			public DateTime ExecuteDT;
			public COMMAND_VALUE[] Value;
		}

		// Параметры
		public struct CONFIG_VALUE
		{
			public int EditorID;
			public string Value;
		}

		public struct CONFIG_PARAMETER
		{
			public int CaptionID;
			public int SubGroup;
			public byte ParamType;
			public byte State;
			public CONFIG_VALUE[] Value;
		}

		public struct CONFIG_GROUP
		{
			public int CaptionID;
			public int ScrollPos;
			public CONFIG_PARAMETER[] Parameter;
			public int[] ValueCaptionID;
		}

		public struct CONFIG
		{
			public int ID;
			public DateTime ExecuteDT;
			public int ScrollPos;
			public ulong ValueCount;
			public CONFIG_GROUP[] Group;
		}

		public struct CONFIG_PAGE_GROUP
		{
			public bool ParamNumChecked;
			public string ParamNum;
			public int TableHeight;
		}

		public struct CONFIG_PAGE
		{
			public int ActiveGroup;
			public byte FillType;
			public CONFIG_PAGE_GROUP[] Group;
		}

		// Состояния
		public struct STATE_VALUE
		{
			public int ViewerID;
			public string Value;
		}

		public struct STATE_PARAMETER
		{
			public int CaptionID;
			public int SubGroup;
			public bool Checked;
			public STATE_VALUE[] Value;
		}

		public struct STATE_GROUP
		{
			public int CaptionID;
			public STATE_PARAMETER[] Parameter;
			public int[] ValueCaptionID;
		}

		public struct STATE
		{
			public int ID;
			public DateTime ExecuteDT;
			public ulong ValueCount;
			public STATE_GROUP[] Group;
		}

		public struct STATE_PAGE_GROUP
		{
			public bool ParamNumChecked;
			public string ParamNum;
			public int TableHeight;
			public int ListWidth;
		}

		public struct STATE_PAGE
		{
			public int ActiveGroup;
			public byte FillType;
			public int ColorPhaseA;
			public int ColorPhaseB;
			public int ColorPhaseC;
			public byte VectorWidth;
			public bool NoBackgroung;
			public STATE_PAGE_GROUP[] Group;
		}

		// Данные
		public struct DATA_ITEM
		{
			public bool Checked;
			public int CaptionID;
			public int ID;
		}

		public struct AP_ITEM
		{
			public bool Checked;
			public int CaptionID;
			public int ID;
			public int[] MCIndex;
		}

		public struct MC_INFO
		{
			public int PQGroup;
			public int PQType;
			public int PQMSU;
		}

		public struct MC_DEVICE
		{
			public uint ID;
			public uint NetAddress;
			public uint Address;
			public string Identifier;
		}

		public struct DATA
		{
			public int ID;
			public DateTime ExecuteDT;
			public bool FixedTypes;
			public byte ExecuteType;
			public byte ValType;
			public byte PeriodType;
			public ushort PeriodCount;
			public byte DeepPeriodType;
			public ushort DeepPeriodCount;
			public bool ExecuteSetting;
			public DateTime StartDT;
			public DateTime EndDT;
			public bool SeasonRead;
			public bool SeasonChange;
			public DateTime SummerStartDT;
			public DateTime WinterStartDT;
			public int APCount;
			public int MCCount;
			public int TariffCount;
			public AP_ITEM[] AP;
			public DATA_ITEM[] MC;
			public MC_INFO[] MCInfo;
			public MC_DEVICE[] MCDevice;
			public DATA_ITEM[] Tariff;
		}

		public struct DATA_PAGE
		{
			public byte FillType;
			public int ActiveCP;
			public int APListWidth;
			public int MCListHeight;
			public string ValueFormat;
			public bool ShowState;
			public byte ViewType;
			public int[] GraphicColor;
		}

		/// <summary>
		/// Which data structure a load or save of data works on.
		/// </summary>
		public static class DataPathType
		{
			/// <summary>
			/// Main is the only value declared. As a const it is compiled into every caller, so
			/// changing it needs those callers rebuilt.
			/// </summary>
			public const byte Main = 1;
		}

		// Журналы
		public struct JOURNAL_SOURCE
		{
			public bool Checked;
			public int CaptionID;
			public int ID;
		}

		public struct EVENT_VALUE
		{
			public int CaptionID;
			public byte ViewerType;
			public string Format;
			public int[] ItemCaptionID;
		}

		public struct JOURNAL
		{
			public int ID;
			public DateTime ExecuteDT;
			public byte ExecuteType;
			public DateTime StartDT;
			public DateTime EndDT;
			public byte DeepPeriodType;
			public ushort DeepPeriodCount;
			public JOURNAL_SOURCE[] Source;
			public EVENT_VALUE[] EventValue;
		}

		public struct JOURNAL_PAGE
		{
			public int SourceWidth;
			public int SourceHeight;
			public byte SourceAlign;
		}

		public delegate void fnNetReportInitProgresDelegate(int Value, int MaxValue);
		public delegate void fnNetReportProgresAddValueDelegate(int Value);

		public static int PLATFORM;
		/// <summary>
		/// cAudit.SaveEvents builds its fallback folder as PROG_FOLDER + @"\AUDIT\". While this is
		/// empty, that gives the rooted path \AUDIT\ on the current drive.
		/// </summary>
		public static string PROG_FOLDER = "";
		public static string TMP_FOLDER = "";
		/// <summary>
		/// cGroup appends "network.xml" directly to this value, so it must end with a separator:
		/// C:\Prog\SETTING\ gives C:\Prog\SETTING\network.xml. While it is empty, the file is
		/// looked for in the working folder.
		/// </summary>
		public static string SETTING_FOLDER = "";
		public static string TASK_FOLDER = "";
		public static string LANGUAGE_FOLDER = "";
		public static string DeviceFolder = "";
		public const string INTERFACE_SETTING_FOLDER = "INTERFACE";
		/// <summary>
		/// Module folders under the program folder, indexed by module type.
		/// </summary>
		public static string[] ModulesPaths = new string[] { "", "", "DEVICES", "PROTOCOLS", "COMMCHANS", "STORAGES" };
		public const int IOCTL_HAL_GET_DEVICEID = 0x01010054;

		public static Control ParentControl;
		/// <summary>
		/// Both sizes read 0 while ParentControl is null instead of throwing.
		/// </summary>
		public static int ParentControlWidth
		{
			get { return ParentControl == null ? 0 : ParentControl.ClientSize.Width; }
		}
		public static int ParentControlHeight
		{
			get { return ParentControl == null ? 0 : ParentControl.ClientSize.Height; }
		}
		public static ucProgress cProgress;
		public static ucProgress_m cProgress_m;

		public static int RequestType;
		public static ulong RequestCount;
		public static int CheckCount;
		public static int SectionID;
		/// <summary>
		/// PageID starts at cConst.UNDEFINED, while the other int fields here start at 0.
		/// </summary>
		public static int PageID = cConst.UNDEFINED;
		public static string TaskActionCaption = "";
		public static bool TaskExecute;
		public static bool ConfigManagerAbort;
		public static bool MasterWork;
		public static bool MasterWorkShowErrors = true;
		public static int[] MasterWorkConfigParameterError = new int[2];
		public static bool ExchangeMonitorActive;
		public static ulong DataAllSecondCount;
		public static ulong DataIntervalSecondCount;
		public static long[] SelValue = new long[0];
		public static bool[] SelItem = new bool[0];

		public static DEVICE_DESC DeviceDesc;
		public static SESSION_PARAM SessionParam;
		public static USER_DESC User;
		/// <summary>
		/// Audit's Folder starts empty, so SaveEvents writes under PROG_FOLDER + \AUDIT\ until
		/// Folder is set.
		/// </summary>
		public static audit.cAudit Audit = new audit.cAudit();
		public static ConfigMessages ConfigMessagesObj = new ConfigMessages();
		public static MONITOR_PACKAGE[] MonitorPackage = new MONITOR_PACKAGE[0];

		/// <summary>
		/// The section structs below start at default values, so arrays inside them such as Items,
		/// Group, Value and Source stay null until filled.
		/// </summary>
		public static DT_DESC DT;
		public static INFO Info;
		public static INFO_PAGE InfoPage;
		public static COMMAND Command;
		public static CONFIG Config;
		/// <summary>
		/// CONFIG is a struct, so tmpConfig = Config copies ID, ExecuteDT, ScrollPos and
		/// ValueCount, but both then share one Group array. Changing Group[i] through either one
		/// changes both.
		/// </summary>
		public static CONFIG tmpConfig;
		public static CONFIG_PAGE ConfigPage;
		public static STATE State;
		/// <summary>
		/// The same sharing of the Group array applies when STATE values are assigned to one
		/// another.
		/// </summary>
		public static STATE tmpState;
		public static STATE_PAGE StatePage;
		public static DATA Data;
		/// <summary>
		/// Likewise, copying a DATA struct shares its AP, MC, MCInfo, MCDevice and Tariff arrays.
		/// </summary>
		public static DATA tmpData;
		public static DATA_PAGE DataPage;
		public static JOURNAL Journal;
		public static JOURNAL_PAGE JournalPage;
		/// <summary>
		/// These start as empty arrays, so Length is 0, not a null dereference, before a module
		/// describes any editor or viewer.
		/// </summary>
		public static EDITOR[] Editor = new EDITOR[0];
		public static EDITOR[] CommandEditor = new EDITOR[0];
		public static VIEWER[] Viewer = new VIEWER[0];

		public static DLL_SETTING ProtocolSetting;
		public static DLL_SETTING AddProtocolSetting;
		public static DLL_SETTING CommSetting;
		public static DLL_SETTING AddCommSetting;
		public static DLL_SETTING StorageSetting;
		public static DLL_SETTING AddStorageSetting;

		/// <summary>
		/// Each delegate is created once by its initialiser, so the same instance is passed on
		/// every use and stays reachable while the class is loaded.
		/// </summary>
		public static cSetting.ptrProcessCallBack fProcessCallBack = ProcessCallBack;
		public static cSetting.ptrMonitorCallBack fMonitorCallBack = MonitorCallBack;
		public static cSetting.ptrGetCaptionText fGetCaptionText = GetCaptionText;
		/// <summary>
		/// These two start null; calling one before it is assigned throws NullReferenceException.
		/// </summary>
		public static fnNetReportInitProgresDelegate fnNetReportInitProgres;
		public static fnNetReportProgresAddValueDelegate fnNetReportProgresAddValue;
	}
}
