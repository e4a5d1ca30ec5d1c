using System;
using System.Runtime.InteropServices;

namespace Zaltetra
{
	// The structures the host passes to a device module, laid out as the host lays them out
	// (AdminTools cSetting). Where the module files name one field in several ways, the names
	// share one offset.

	public unsafe struct SESSION
	{
		public uint sNetAddress;
		public uint sAddress;
		public uint dNetAddress;
		public uint dAddress;
		public char* Identifier;
		public byte UserType;
		public char* UserName;
		public char* UserPass;
		public uint TimeOut;
	}

	[StructLayout(LayoutKind.Explicit)]
	public struct DATETIME
	{
		[FieldOffset(0)] public ushort Year;
		[FieldOffset(2)] public ushort Month;
		[FieldOffset(4)] public ushort Day;
		[FieldOffset(6)] public ushort Hour;
		[FieldOffset(8)] public ushort Min;
		[FieldOffset(10)] public ushort Sec;
		[FieldOffset(12)] public ushort MSec;
		[FieldOffset(0)] public short year;
		[FieldOffset(2)] public short month;
		[FieldOffset(4)] public short day;
		[FieldOffset(6)] public short hour;
		[FieldOffset(8)] public short minute;
		[FieldOffset(10)] public short second;
	}

	public struct DATETIME_EX
	{
		public ushort Year;
		public ushort Month;
		public ushort Day;
		public ushort Hour;
		public ushort Min;
		public ushort Sec;
		public ushort MSec;
		public byte Season;
	}

	/// <summary>
	/// The host's DEV_DT: a date and time with the day of the week.
	/// </summary>
	public struct DT
	{
		public ushort Year;
		public ushort Month;
		public ushort Day;
		public ushort Hour;
		public ushort Min;
		public ushort Sec;
		public ushort MSec;
		public ushort DayOfWeek;
	}

	[StructLayout(LayoutKind.Explicit)]
	public struct ITEM_DESC
	{
		[FieldOffset(0)] public bool Visible;
		[FieldOffset(0)] public bool visible;
		[FieldOffset(4)] public int ParentID;
		[FieldOffset(4)] public int parentID;
		[FieldOffset(4)] public int ParentItemID;
		[FieldOffset(4)] public int ParentTreeIndex;
		[FieldOffset(8)] public int CaptionID;
		[FieldOffset(8)] public int captionID;
		[FieldOffset(12)] public byte type;
		[FieldOffset(12)] public sbyte m_Type;
		[FieldOffset(16)] public int ID;
		[FieldOffset(16)] public int id;
		[FieldOffset(16)] public int ItemID;
	}

	[StructLayout(LayoutKind.Explicit)]
	public struct ITEM_DESC40
	{
		[FieldOffset(0)] public bool Visible;
		[FieldOffset(0)] public bool visible;
		[FieldOffset(4)] public int ParentID;
		[FieldOffset(4)] public int parentID;
		[FieldOffset(4)] public int ParentItemID;
		[FieldOffset(4)] public int ParentTreeIndex;
		[FieldOffset(8)] public int CaptionID;
		[FieldOffset(8)] public int captionID;
		[FieldOffset(12)] public byte type;
		[FieldOffset(12)] public sbyte m_Type;
		[FieldOffset(16)] public int ID;
		[FieldOffset(16)] public int id;
		[FieldOffset(16)] public int ItemID;
		[FieldOffset(20)] public byte section;
		[FieldOffset(20)] public sbyte Section_Type;
	}

	public struct GROUP_DESC
	{
		public int CaptionID;
		public int ParameterCount;
		public int ValueCount;
	}

	public struct GROUP_DESC40
	{
		public int CaptionID;
		public int ParameterCount;
		public int ValueCount;
		public sbyte Visible;
		public sbyte Enable;
	}

	public struct STATE_GROUP_DESC
	{
		public int CaptionID;
		public int ParameterCount;
		public int ValueCount;
	}

	public struct PARAMETER_DESC
	{
		public int CaptionID;
		public byte ParamType;
	}

	public struct PARAMETER_DESC40
	{
		public int CaptionID;
		public byte ParamType;
		public byte Visible;
		public byte Enable;
	}

	[StructLayout(LayoutKind.Explicit)]
	public struct CONFIG_DESC
	{
		[FieldOffset(0)] public int GroupCount;
		[FieldOffset(0)] public int GroupsCount;
		[FieldOffset(0)] public int cCount;
	}

	/// <summary>
	/// An editor: its type, the format text and the two limits (buffers the host supplies), and the
	/// number of its items.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public unsafe struct EDITOR_DESC
	{
		[FieldOffset(0)] public sbyte type;
		[FieldOffset(0)] public byte EditorType;
		[FieldOffset(1)] public byte unused1;
		[FieldOffset(8)] public char* Format;
		[FieldOffset(8)] public char* DateFormat;
		[FieldOffset(16)] public char* MinLimit;
		[FieldOffset(16)] public DATETIME* pMinimum;
		[FieldOffset(24)] public char* MaxLimit;
		[FieldOffset(24)] public DATETIME* pMaximum;
		[FieldOffset(32)] public int ItemCount;
		[FieldOffset(32)] public uint tableCount;
		[FieldOffset(32)] public int enumCount;
		[FieldOffset(32)] public int netocount;
	}

	public unsafe struct EDITOR_ITEM_DESC
	{
		public int CaptionID;
		public char* ValueBuffer;
	}

	/// <summary>
	/// The format text buffer and its length, as some viewers fill them.
	/// </summary>
	public unsafe struct VIEWER_DATA
	{
		public char* pData;
		public int dataLen;
	}

	/// <summary>
	/// A viewer: its type, the format text (a buffer the host supplies) and the number of its
	/// items.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public unsafe struct VIEWER_DESC
	{
		[FieldOffset(0)] public sbyte type;
		[FieldOffset(0)] public sbyte Type;
		[FieldOffset(0)] public byte ViewerType;
		[FieldOffset(1)] public byte unused;
		[FieldOffset(8)] public char* Format;
		[FieldOffset(8)] public char* DateFormat;
		[FieldOffset(8)] public char* IntfcPointer;
		[FieldOffset(8)] public char* Info;
		[FieldOffset(8)] public VIEWER_DATA pData;
		[FieldOffset(16)] public int ItemCount;
		[FieldOffset(16)] public uint count;
		[FieldOffset(16)] public int length;
		[FieldOffset(16)] public int Parameter;
		[FieldOffset(16)] public int numerOfOption;
		[FieldOffset(16)] public char* ShortInfo;
	}

	/// <summary>
	/// One configuration or state value the host asks for (the host's REQ_VALUE).
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public unsafe struct VALUE
	{
		[FieldOffset(0)] public int ID;
		[FieldOffset(0)] public int ConfigID;
		[FieldOffset(4)] public int GroupID;
		[FieldOffset(8)] public int ParameterID;
		[FieldOffset(12)] public int ValueID;
		[FieldOffset(16)] public byte VType;
		[FieldOffset(16)] public byte ucTypeValue;
		[FieldOffset(16)] public byte bufType;
		[FieldOffset(20)] public uint VSize;
		[FieldOffset(20)] public uint BitCount;
		[FieldOffset(24)] public byte State;
		[FieldOffset(24)] public byte HaveValue;
		[FieldOffset(24)] public byte isShow;
		[FieldOffset(32)] public void* VBuffer;
		[FieldOffset(32)] public void* buffer;
		[FieldOffset(32)] public void* data;
		[FieldOffset(32)] public byte* ValueServicePart;

		/// <summary>
		/// The value as an integer, read from its buffer.
		/// </summary>
		public int VALInt
		{
			get { return *(int*)VBuffer; }
			set { *(int*)VBuffer = value; }
		}
	}

	public struct COMMAND_VALUE_DESC
	{
		public int CaptionID;
		public int EditorID;
	}

	public unsafe struct COMMAND_VALUE
	{
		public int ValueID;
		public byte VType;
		public uint VSize;
		public void* VBuffer;
	}

	public struct REFRESH_VIEW
	{
		public byte RefreshPage;
		public byte RefreshBookmarksTree;
		public ITEM_DESC FocusedItemDesc;
		public byte FocusedSectionType;
	}

	[StructLayout(LayoutKind.Explicit)]
	public unsafe struct EVENT_VALUE
	{
		[FieldOffset(0)] public int ValueID;
		[FieldOffset(4)] public byte VType;
		[FieldOffset(8)] public uint VSize;
		[FieldOffset(16)] public void* VBuffer;
		[FieldOffset(16)] public char* line;
		[FieldOffset(16)] public char* s;
	}

	[StructLayout(LayoutKind.Explicit)]
	public unsafe struct EVENT_VALUE_DESC
	{
		[FieldOffset(0)] public int CaptionID;
		[FieldOffset(0)] public int captionID;
		[FieldOffset(4)] public byte ViewerType;
		[FieldOffset(4)] public byte type;
		[FieldOffset(8)] public char* Format;
		[FieldOffset(8)] public char* DateFormat;
		[FieldOffset(16)] public int ItemCount;
		[FieldOffset(16)] public int count;
	}

	[StructLayout(LayoutKind.Explicit)]
	public struct JOURNAL_SOURCE_DESC
	{
		[FieldOffset(0)] public int CaptionID;
		[FieldOffset(0)] public int captionID;
		[FieldOffset(4)] public int SourceID;
		[FieldOffset(4)] public int sourceID;
	}

	[StructLayout(LayoutKind.Explicit)]
	public struct DATA_DESC
	{
		[FieldOffset(0)] public int MCCount;
		[FieldOffset(4)] public int TariffCount;
		[FieldOffset(4)] public int TarifCount;
		[FieldOffset(8)] public byte EditType;
		[FieldOffset(8)] public sbyte IsFixedPeriod;
		[FieldOffset(9)] public byte ValType;
		[FieldOffset(9)] public byte ValueType;
		[FieldOffset(10)] public byte PeriodType;
		[FieldOffset(12)] public ushort PeriodCount;
	}

	[StructLayout(LayoutKind.Explicit)]
	public struct DATA_INFO
	{
		[FieldOffset(0)] public int DataID;
		[FieldOffset(4)] public byte ValType;
		[FieldOffset(4)] public byte ValueType;
		[FieldOffset(5)] public byte PeriodType;
		[FieldOffset(6)] public ushort PeriodCount;
		[FieldOffset(5)] public byte StAddrMask;
		[FieldOffset(5)] public byte Status;
		[FieldOffset(5)] public byte ResFlags;
		[FieldOffset(4)] public byte Cnt;
		[FieldOffset(4)] public byte FClassIC;
		[FieldOffset(4)] public byte Type;
		[FieldOffset(4)] public byte DateFormat;
		[FieldOffset(6)] public short FStartDate;
		[FieldOffset(6)] public short Time;
		[FieldOffset(6)] public short Interval;
		[FieldOffset(6)] public short IntervalTime;
	}

	public struct MC_DESC
	{
		public int CaptionID;
		public int MCID;
	}

	[StructLayout(LayoutKind.Explicit)]
	public struct MC_INFO
	{
		[FieldOffset(0)] public int DataID;
		[FieldOffset(4)] public int MCID;
		[FieldOffset(8)] public int PQGroup;
		[FieldOffset(8)] public int Group;
		[FieldOffset(12)] public int PQType;
		[FieldOffset(12)] public int Pqtype;
		[FieldOffset(16)] public int PQMSU;
		[FieldOffset(16)] public int Kilo;
	}

	public struct TARIFF_DESC
	{
		public int CaptionID;
		public int TariffID;
	}

	public unsafe struct INFO_DESC
	{
		public int InfoID;
		public byte State;
		public char* Desc;
	}

	public struct AP_DESC
	{
		public int CaptionID;
		public int APID;
	}

	public unsafe struct DEVICE_INFORMATION
	{
		public char* Description;
		public char* SerialNumber;
	}

	public struct CORRECTION
	{
		public DATETIME DT;
		public int Difference;
	}

	public struct SEASON_CHANGE_DT
	{
		public byte SeasonType;
		public ushort Year;
		public ushort Month;
		public ushort Day;
		public ushort Hour;
		public ushort Min;
		public ushort Sec;
		public ushort MSec;
	}

	/// <summary>
	/// One data value the host asks for (the host's REQ_DATA).
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public struct DATA
	{
		[FieldOffset(0)] public int DataID;
		[FieldOffset(4)] public int MCID;
		[FieldOffset(8)] public int TariffID;
		[FieldOffset(12)] public int State;
		[FieldOffset(12)] public int Status;
		[FieldOffset(16)] public double Value;
		[FieldOffset(24)] public DATETIME DT;
		/// <summary>
		/// The value as read through a DATA pointer set on the value itself (pdata +
		/// CData.s_CData_HEADER).
		/// </summary>
		[FieldOffset(0)] public double d_data;
	}

	/// <summary>
	/// One data value with its capture and period dates (the host's REQ_DATA_EX).
	/// </summary>
	public struct DATA_EX
	{
		public int DataID;
		public int MCID;
		public int TariffID;
		public DATETIME_EX CDT;
		public DATETIME_EX DDT;
		public int State;
		public double Value;
	}

	/// <summary>
	/// One state page request: page, group and type.
	/// </summary>
	public struct ST_PAGE_REQ
	{
		public int Page;
		public int Group;
		public int Type;
	}

	/// <summary>
	/// The answer to one state page request: page, group and the state found.
	/// </summary>
	public struct STATE_REPLY_STRUCT
	{
		public int Page;
		public int Group;
		public int State;
	}

	/// <summary>
	/// The host's protocol settings (PROTOCOL_DLL_INFO_PARAMS).
	/// </summary>
	public unsafe struct SET_PROTOCOL_PARAMS
	{
		public byte Use7E1;
		public byte* Reserv;
	}

	/// <summary>
	/// A command the host sends; the module files pass it on whole.
	/// </summary>
	public struct CMD_STRUCT
	{
	}

	/// <summary>
	/// Opaque module and window handles.
	/// </summary>
	public struct HINSTANCE__
	{
		public int unused;
	}

	public struct HWND__
	{
		public int unused;
	}
}
