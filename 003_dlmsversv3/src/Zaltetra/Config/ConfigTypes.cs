namespace Zaltetra.Config
{
	/// <summary>
	/// How the host treats a parameter (PARAMETER_DESC.ParamType): 0 read, 1 write, 2 read and
	/// write.
	/// </summary>
	public enum ParameterAccessType : byte
	{
		Read = 0,
		Write = 1,
		ReadWrite = 2
	}

	/// <summary>
	/// The host's editor types (EDITOR_DESC.type): 0 check box, 1 to 4 lists, 5 integer, 6 real,
	/// 7 and 8 text, 9 date and time, 10 to 13 flag sets.
	/// </summary>
	public enum EDITOR_TYPE : sbyte
	{
		EDITOR_CHECK = 0,
		EDITOR_SL = 1,
		EDITOR_SL64 = 2,
		EDITOR_N = 5,
		EDITOR_D = 6,
		EDITOR_S = 7,
		EDITOR_DT = 9,
		EDITOR_FLAGS = 10
	}

	/// <summary>
	/// The host's viewer types (VIEWER_DESC.type): 0 integer, 1 real, 2 text, 3 date and time,
	/// 4 list.
	/// </summary>
	public enum VIEWER_TYPE : sbyte
	{
		VIEWER_N = 0,
		VIEWER_UD = 1,
		vt_DoubleFormated = 1,
		VIEWER_S = 2,
		VIEWER_DT = 3,
		VIEWER_SL = 4
	}

	public static class EditorType
	{
		public const sbyte Check = 0;
		public const sbyte Enum = 1;
		public const sbyte Integer = 5;
		public const sbyte Double = 6;
		public const sbyte String = 7;
		public const sbyte DateTime = 9;
		public const sbyte Flags = 10;
	}

	public static class ViewerType
	{
		public const sbyte Integer = 0;
		public const sbyte Double = 1;
		public const sbyte Text = 2;
		public const sbyte DateTime = 3;
		public const sbyte List = 4;
	}
}
