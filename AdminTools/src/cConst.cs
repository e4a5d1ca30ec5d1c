/*
 * Holds the shared numbers, captions and lookup tables that the rest of the program reads in place
 * of literals: small enums for device kinds, 7E1 detection, message display, UI languages and
 * weekdays, then the cConst class. Many constants are defined from others, such as the REQ_
 * numbers taken from RequestType and INFORMATION_CONNECT from STORAGE_DEVICE_ID, so renumbering a
 * source value moves every alias with it. REQUEST_DESC is read by request number minus one, as
 * ucProgress.AddToProgress does. The TaskAction*Access tables are read by an eTYPE_ACTION row and
 * an eEXECUTE_ACTION column. The static arrays are shared by all readers, and their elements can
 * be changed at run time even where the field is readonly.
 */
using System;
using System.Windows.Forms;

namespace AdminTools
{
    [CLSCompliant(false)]
    public enum DeviceType : byte
    {
        /// <summary>
        /// Members take 0, 1 and 2 in order, but DeviceCount is given explicitly, so a member added
        /// above must also raise it.
        /// </summary>
        METER,
        CONCENTRATOR,
        OTHER_DEVICE,
        /// <summary>
        /// Equals the number of members above, so it can serve as an array size.
        /// </summary>
        DeviceCount = 3
    }
    [CLSCompliant(false)]
    public enum ProtocolUse7E1Status : byte
    {
        /// <summary>
        /// NotDetected is 0, the default of an unset field, so a new ProtocolUse7E1Status value
        /// reads as not yet detected rather than True or False.
        /// </summary>
        NotDetected,
        True,
        False
    }

    public enum TaskShowMessagesType : byte
    {
        /// <summary>
        /// True is 0 and False is 1, the reverse of the usual bool-to-number order, so converting a
        /// bool to a number does not give the matching member. ShowMessagesCount is 2, the number
        /// of members before it.
        /// </summary>
        True,
        False,
        ShowMessagesCount
    }

    public enum LanguageiIds : uint
    {
        /// <summary>
        /// These are Windows locale identifiers (LCIDs), so they can be passed where the platform
        /// expects a culture number.
        /// </summary>
        Russian = 1049, English = 1033, Spanish = 1034
    } 
}

namespace SupportClassLibrary
{
    public enum eWEEK_DAY
    {
        /// <summary>
        /// Because the order matches DayOfWeek, a cast such as (eWEEK_DAY)DayOfWeek.Wednesday gives
        /// WD_WED, value 3.
        /// </summary>
        WD_SUN,
        WD_MON,
        WD_TUE,
        WD_WED,
        WD_THU,
        WD_FRI,
        WD_SAT,
        /// <summary>
        /// Sunday is 0, as in DayOfWeek, and WeekDayCount equals 7.
        /// </summary>
        WeekDayCount
    };
}

namespace AdminTools
{
	/// <summary>
	/// The program's constants: captions, module type numbers, request numbers and the tables the
	/// requests and tasks read.
	/// </summary>
	public class cConst
	{
		/// <summary>
		/// The private constructor keeps other code from creating instances; every member is const
		/// or static, so none is needed.
		/// </summary>
		private cConst()
		{
		}

		// Типы модулей (номера, которыми модули загружаются в setting)
		public const byte SOURCE_DEVICE_ID = 2;
		/// <summary>
		/// INFORMATION_CONNECT and SESSION_CONNECT below reuse these numbers, so changing one here
		/// changes which connection they test.
		/// </summary>
		public const byte PROTOCOL_ID = 3;
		public const byte COMMCHAN_DEVICE_ID = 4;
		public const byte STORAGE_DEVICE_ID = 5;
		// Соединения, которые проверяет и открывает информация и сессия
		public const byte INFORMATION_CONNECT = STORAGE_DEVICE_ID;
		public const byte SESSION_CONNECT = COMMCHAN_DEVICE_ID;
		public const byte SETTING_CONNECT_LAN_P2P_INTERFACE = 0;
		// Типы модулей монитора обмена
		public const byte NET_ADAPTER = 1;
		/// <summary>
		/// These share values with the module-type numbers above (CONNECTION and COMMCHAN_DEVICE_ID
		/// are both 4, IO_PROTOCOL and SOURCE_DEVICE_ID are both 2), so a bare number does not tell
		/// which set it belongs to.
		/// </summary>
		public const byte CONNECTION = 4;
		public const byte LINE_PROTOCOL = 3;
		public const byte IO_PROTOCOL = 2;

		public const string APLICATION = "AdminTools";
		public const string AUDIT_LIB_FILE = "audit";

		// Результаты
		public const int OK = 0;
		/// <summary>
		/// OK and RES_OK are both 0 and can be used interchangeably; CHECK_ERROR, RES_ERROR and
		/// UNDEFINED are all distinct from them.
		/// </summary>
		public const int CHECK_ERROR = -10000;
		public const int RES_OK = 0;
		public const int RES_ERROR = 1;
		public const int UNDEFINED = -1;
		public const byte YES = 1;
		public const byte NO = 0;
		public const byte CHECKED = 1;
		public const byte READED = 2;
		public const char CHAR_PLUS = '+';
		public const string SIGN_PLUS = "+";

		// Строки
		public const int MAX_STRING_LENGTH = 255;
		/// <summary>
		/// Built once, when cConst is first used. Its Length equals MAX_STRING_LENGTH, 255 spaces.
		/// </summary>
		public static readonly string MAX_STRING = new string(' ', MAX_STRING_LENGTH);
		/// <summary>
		/// 65536 is 2^16, which is 64 KiB.
		/// </summary>
		public const uint MAIN_MEMORY_SIZE = 65536;
		/// <summary>
		/// ERR_YEAR_OUGHT_TO_BE_MORE_THEN_2001 quotes the same year in its text, so the two must
		/// change together.
		/// </summary>
		public const int MINIMAL_JOURNAL_YEAR = 2001;
		/// <summary>
		/// 86400 is 24 × 60 × 60, the number of seconds in a day.
		/// </summary>
		public const ulong LAST_INDEX_SEC = 86400;

		// Запросы: номера равны номерам RequestType
		public const int STOP = (int)RequestType.Cancel;
		/// <summary>
		/// Each REQ_ number is the position of a RequestType member, so reordering that enum
		/// renumbers all of them. For example, REQ_SESS_START is Connect, 2, and REQUEST_DESC[2 -
		/// 1] is its caption.
		/// </summary>
		public const int REQ_SESS_KEEP_ALIVE = (int)RequestType.Search;
		public const int REQ_SESS_START = (int)RequestType.Connect;
		public const int REQ_SESS_CLOSE = (int)RequestType.Disconnect;
		public const int REQ_VALS = (int)RequestType.GetTime;
		public const int REQ_CURRENT_PHASE = (int)RequestType.SetTime;
		public const int REQ_ENERGY_TARIFF = (int)RequestType.СorrectionTime;
		public const int REQ_INFOS = (int)RequestType.GetInfoUSO;
		public const int REQ_SET_COMM_PARAMS = (int)RequestType.GetInfoAll;
		public const int REQ_CMD_EXEC = (int)RequestType.SetCommand;
		public const int REQ_CFGS = (int)RequestType.GetConfigUSO;
		public const int REQ_SET_CFGS = (int)RequestType.GetConfigCalcAct;
		public const int REQ_STATE = (int)RequestType.GetStateUSO;
		public const int REQ_SET_STATE = (int)RequestType.GetStateCalcAct;
		public const int REQ_DATA_VALS = (int)RequestType.GetDataCalc;
		public const int REQ_DATA_VALS_AND_SETTINGS = (int)RequestType.GetDataSetting;
		public const int REQ_DATA_SETTING = (int)RequestType.SetDataParams;
		public const int REQ_JOURNAL_VALS = (int)RequestType.GetEvents;
		public const int REQ_JOURNAL_CLEAR = (int)RequestType.GetEventSetting;
		/// <summary>
		/// Wait is 26, and REQUEST_DESC[25] is REQ_WAIT_TIMER_DESC.
		/// </summary>
		public const int REQ_WAIT = (int)RequestType.Wait;

		// Аргументы проверок Check*: действие, источник и число устройств
		public const byte CFG_USER = 0;
		/// <summary>
		/// Several of these share a value (CFG_USER, CFG_ACT, WRITE_ACTION, BUFFER_GET and
		/// INFO_STORAGE_DEVICE are all 0), so the meaning comes from which check receives the
		/// number, not from the number alone.
		/// </summary>
		public const byte CFG_SET = 1;
		public const byte CFG_ACT = 0;
		public const int CFG_GET = 1;
		public const byte DATA_VAL = 2;
		public const byte JOURNAL_VAL = 2;
		public const byte JOURNAL_SET = 1;
		public const int INFORMATION_GET = 1;
		public const int CMD_EXEC = 1;
		public const byte READ_ACTION = 1;
		public const byte WRITE_ACTION = 0;
		public const byte BUFFER_GET = 0;
		public const byte BUFFER_SET = 1;
		public const byte BUTTON_DEEP = 1;
		public const byte INFO_STORAGE_DEVICE = 0;
		public const byte INFO_STORAGE_CUSTOM = 1;
		public const byte VAL_PARAM = 7;
		/// <summary>
		/// ExchangeState.Fail is 3.
		/// </summary>
		public const int EXCHANGE_ERROR = (int)ExchangeState.Fail;

		// Разделы устройства
		public const int SECTION_DT = 1;
		/// <summary>
		/// Sections run from 1 to 8. They are not eTYPE_ACTION numbers, where DT is 2 and INFO is
		/// 3.
		/// </summary>
		public const int SECTION_INFO = 2;
		public const int SECTION_CMD = 3;
		public const int SECTION_CONFIG = 4;
		public const int SECTION_STATE = 5;
		public const int SECTION_DATA = 6;
		public const int SECTION_JOURNAL = 7;
		public const int SECT_USBREADER = 8;

		// Периоды
		public const byte PER_SECOND = 0;
		public const byte PER_MINUTE = 1;
		public const byte PER_HOUR = 2;
		public const byte PER_DAY = 3;
		public const byte PER_MONTH = 4;
		public const byte PER_YEAR = 5;
		/// <summary>
		/// The *_INDEX aliases below equal these codes, so a period code can be used directly as an
		/// index; PER_DAY gives 3.
		/// </summary>
		public const byte PER_ALL = 6;
		public const byte PERIOD_SECOND_INDEX = PER_SECOND;
		public const byte PERIOD_MIN_INDEX = PER_MINUTE;
		public const byte PERIOD_HOUR_INDEX = PER_HOUR;
		public const byte PERIOD_DAY_INDEX = PER_DAY;
		public const byte PERIOD_MONTH_INDEX = PER_MONTH;
		public const byte PERIOD_YEAR_INDEX = PER_YEAR;
		public const byte PERIOD_LAST_INDEX = PER_ALL;

		// Типы значений событий журнала: коды вида, которые модуль устройства отдаёт в
		// EVENT_VALUE_DESC.type (JEventValue.GetViewerType)
		public const byte TYPE_INTEGER = 0;
		public const byte TYPE_DOUBLE = 1;
		public const byte TYPE_STRING = 2;
		public const byte TYPE_PERIOD = 3;
		public const byte TYPE_STATE = 4;

		// Состояния записи данных; STATE_WRITING - значение ещё не прочитано (модули устройств ждут 0x80000000)
		public const int STATE_WRITING = int.MinValue;
		/// <summary>
		/// 0x80 is 128, bit 7 set on its own.
		/// </summary>
		public const int SAVED_TO_BD = 0x80;

		// Подписи
		public const string ERROR_CAPTION = "Ошибка";
		public const string ERROR_SET_CAPTION = "Ошибка задания параметров";
		public const string INFO_CAPTION = "Информация";
		public const int UNKNOWN_CAPTION = 1;
		public const string CONTINUE_CAPTION = "Продолжить?";
		public const string CAPTION_NO_NAME = "(Нет названия,";
		public const string ERR_NO_NAME = "(Нет описания ошибки,";
		public const string CODE_CAP = "код";
		public const string ERROR_CODE_CAP = "код ошибки";
		public const string REQ_OK_CAP = "Выполнено";
		public const string REQ_CANCEL_CAP = "Отменено пользователем";
		public const string USER_CANCEL_DESC = "Отмена...";
		public const string STOP_CAP = "Остановить";
		public const string PROGRESS_ALL_CAP = "Всего";
		public const string EXCHANGE_PROCESS_CAP = "Обмен";
		public const string SESSION_ERR_CAP = "Не открыт сеанс связи";
		public const string ACCESS_ERR_CAP = "Недостаточно прав для выполнения действия";
		public const string LANGUAGE_LOAD_ERR_CAP = "Ошибка загрузки языка модуля";
		public const string PROTOCOL_DLL_LOAD_ERR_CAP = "Ошибка загрузки модуля протокола";
		public const string COMM_DLL_LOAD_ERR_CAP = "Ошибка загрузки модуля канала связи";
		public const string STORAGE_DLL_LOAD_ERR_CAP = "Ошибка загрузки модуля архива";
		public const string PROTOCOL_DLL_NOT_SET = "Не выбран протокол";
		public const string COMM_DLL_NOT_SET = "Не выбран канал связи";
		public const string STORAGE_DLL_NOT_SET = "Не выбран архив";
		public const string NO_CHECK_DEVICE = "Не выбрано ни одного устройства";
		public const string UNABLE_TO_EXECUTE_DEICE_ISNT_SELECT = "Невозможно выполнить: устройство не выбрано";
		public const string INCOR_PARAMS_COUNT_CAP = "Не выбрано ни одного параметра";
		public const string TASK_STRUCT_ERROR = "Структура задания не соответствует устройству";
		public const string EDITOR_FILL_ERR_CAP = "Заполните значение";
		public const string VALUE_MIN_ERR_CAP = "Значение меньше минимального";
		public const string VALUE_MAX_ERR_CAP = "Значение больше максимального";
		/// <summary>
		/// This caption, VALUE_STRING_END_ERR_CAP and VALUE_STRING_SIMBOL_ERR_CAP are fragments
		/// meant to be joined in order, with the two length bounds placed between them.
		/// </summary>
		public const string VALUE_LENGTH_ERR_CAP = "Длина строки должна быть от";
		public const string VALUE_STRING_END_ERR_CAP = "до";
		public const string VALUE_STRING_SIMBOL_ERR_CAP = "символов";
		public const string NUMBER_ERR_CAP = "Неверный номер";
		public const string PERIOD_ERR_CAP = "Неверный период";
		public const string INTERVAL_ERR_CAP = "Неверный интервал";
		public const string INTERVAL_NULL_ERR_CAP = "Интервал не задан";
		public const string INTERVAL_MAX_ERR_CAP = "Интервал слишком велик";
		public const string DATA_AP_ERR_CAP = "Не выбрано ни одной точки учета";
		public const string DATA_MC_ERR_CAP = "Не выбрано ни одного канала";
		public const string DATA_MEAS_ERR_CAP = "Не выбран ни один тариф";
		public const string SOURCE_ERR_CAP = "Не выбран ни один источник событий";
		public const string ERR_YEAR_OUGHT_TO_BE_MORE_THEN_2001 = "Год должен быть больше 2001";
		public const string GROUP_CAP = "Группа";
		public const string PARAM_CAP = "Параметр";
		public const string VALUE_CAP = "Значение";
		public const string DEVICE_CAP = "Устройство";
		public const string NO_DT_STR = "--";
		public const string DAYS_SHORT = "дн";
		public const string SECOND_DESC = "с";
		public const string ACTION_PATH_SEPARATOR = " / ";
		/// <summary>
		/// REQUEST_DESC copies this value into its wait entry when the array is built. Rewriting
		/// that entry later does not change this const.
		/// </summary>
		public const string REQ_WAIT_TIMER_DESC = "Ожидание";
		public const string ITEM_SESS_CAP = "Сессия";
		public const string ITEM_DT_CAP = "Дата и время";
		public const string ITEM_INFO_CAP = "Информация";
		public const string ITEM_COMMAND_CAP = "Команды";
		public const string ITEM_CONFIG_CAP = "Параметры";
		public const string ITEM_STATE_CAP = "Состояния";
		public const string ITEM_DATA_CAP = "Данные";
		public const string ITEM_JOURNAL_CAP = "Журналы";
		public const string ITEM_COMM_FUNCS = "Функции связи";

		/// <summary>
		/// Captions of the requests, indexed by RequestType - 1. The wait entry is rewritten while
		/// a task counts down.
		/// </summary>
		public static string[] REQUEST_DESC = new string[]
		{
			"Поиск", "Установка связи", "Разрыв связи", "Чтение времени", "Установка времени", "Коррекция времени",
			"Чтение информации", "Чтение информации из архива", "Запись информации", "Выполнение команды",
			"Чтение параметров", "Запись параметров", "Обновление параметров из архива", "Запись параметров из архива",
			"Параметры из файла", "Чтение состояний", "Чтение состояний из архива", "Запись состояний",
			"Чтение данных", "Чтение данных из архива", "Запись данных", "Установка параметров данных",
			"Чтение событий", "Чтение событий из архива", "Очистка журналов", REQ_WAIT_TIMER_DESC,
			"Чтение параметров связи"
		};

		/// <summary>
		/// Indexed Sunday first, like eWEEK_DAY, so SYS_WEEK_DAY[(int)DayOfWeek.Monday] is the
		/// Monday caption.
		/// </summary>
		public static readonly string[] SYS_WEEK_DAY = new string[] { "Вс", "Пн", "Вт", "Ср", "Чт", "Пт", "Сб" };
		/// <summary>
		/// Both fields refer to the same array object. A change to an element through either name
		/// shows through the other.
		/// </summary>
		public static readonly string[] DEV_WEEK_DAY = SYS_WEEK_DAY;

		/// <summary>
		/// Where the 16 bytes of the device hash stand among the 256 bytes CreateSNFile writes.
		/// </summary>
		public static readonly byte[] RegByte = new byte[] { 7, 23, 41, 58, 72, 89, 103, 117, 134, 150, 166, 181, 197, 212, 228, 245 };

		/// <summary>
		/// Eight entries, so valid indices are 0 to 7.
		/// </summary>
		public static readonly System.Drawing.Color[] DefaultColor = new System.Drawing.Color[]
		{
			System.Drawing.Color.Blue, System.Drawing.Color.Red, System.Drawing.Color.Green, System.Drawing.Color.Orange,
			System.Drawing.Color.Magenta, System.Drawing.Color.Brown, System.Drawing.Color.Teal, System.Drawing.Color.Black
		};

		// Права на действия задания: [eTYPE_ACTION, eEXECUTE_ACTION]
		public static readonly bool[,] TaskActionUserAccess = new bool[,]
		{
			{ false, false, false, false, false },
			{ true, true, true, true, false },
			{ true, true, false, false, false },
			{ true, true, false, false, false },
			{ true, false, false, false, false },
			{ true, true, true, false, false },
			{ true, true, false, false, false },
			{ true, true, false, false, false },
			{ true, true, false, false, false }
		};
		/// <summary>
		/// Rows 1 to 8 are eTYPE_ACTION values and row 0, with no member, is all false. Columns 0
		/// to 4 are eEXECUTE_ACTION values. For example, COMMAND (row 4) with EXECUTE (column 1) is
		/// true here but false in TaskActionUserAccess.
		/// </summary>
		public static readonly bool[,] TaskActionOperatorAccess = new bool[,]
		{
			{ false, false, false, false, false },
			{ true, true, true, true, false },
			{ true, true, true, true, false },
			{ true, true, true, true, false },
			{ true, true, false, false, false },
			{ true, true, true, true, false },
			{ true, true, true, true, false },
			{ true, true, true, true, false },
			{ true, true, true, false, false }
		};
		/// <summary>
		/// Column 4, FACTORY_RESET, is true only in row 5, CONFIG, and in no row of the user or
		/// operator tables.
		/// </summary>
		public static readonly bool[,] TaskActionAdminAccess = new bool[,]
		{
			{ false, false, false, false, false },
			{ true, true, true, true, false },
			{ true, true, true, true, false },
			{ true, true, true, true, false },
			{ true, true, false, false, false },
			{ true, true, true, true, true },
			{ true, true, true, true, false },
			{ true, true, true, true, false },
			{ true, true, true, true, false }
		};
		/// <summary>
		/// This is the same array object as TaskActionAdminAccess, so the two can never differ.
		/// </summary>
		public static readonly bool[,] TaskActionSAdminAccess = TaskActionAdminAccess;

		public enum RequestType
		{
			Cancel = 0,
			Search,
			Connect,
			Disconnect,
			GetTime,
			SetTime,
			СorrectionTime,
			GetInfoUSO,
			GetInfoCalc,
			GetInfoAll,
			SetCommand,
			GetConfigUSO,
			GetConfigCalcAct,
			UpdateConfigUSO,
			SetConfigCalc,
			ParamsFromFile,
			GetStateUSO,
			GetStateCalc,
			GetStateCalcAct,
			GetDataCalc,
			GetDataDaily,
			GetDataSetting,
			SetDataParams,
			GetEvents,
			GetAlarms,
			GetEventSetting,
			/// <summary>
			/// Wait is 26, the last member, and it sets the highest request number that
			/// REQUEST_DESC is read with.
			/// </summary>
			Wait
		}

		public enum ExchangeState
		{
			None = 0,
			Exchange,
			Success,
			/// <summary>
			/// Fail, 3, is the value of EXCHANGE_ERROR.
			/// </summary>
			Fail,
			Connected
		}

		public enum ExchangeMode
		{
			DLLPath = 0,
			DLLName
		}

		public enum SessionStates
		{
			NoConnection = 0,
			OpenedConn
		}

		/// <summary>
		/// READ, START and EXECUTE share 1, COMPARE and CLOSE share 2, WRITE and OPEN share 3. They
		/// compare equal, and ToString on a shared value may return any of its names. The values 0
		/// to 4 are also the five columns of the access tables.
		/// </summary>
		public enum eEXECUTE_ACTION : byte
		{
			NOT_EXECUTE = 0,
			READ = 1,
			START = 1,
			EXECUTE = 1,
			COMPARE = 2,
			CLOSE = 2,
			WRITE = 3,
			OPEN = 3,
			FACTORY_RESET = 4
		}

		public enum eTYPE_ACTION : byte
		{
			/// <summary>
			/// Starts at 1, so JOURNAL is 8, matching the nine rows (0 to 8) of the access tables.
			/// </summary>
			SESSION = 1,
			DT,
			INFO,
			COMMAND,
			CONFIG,
			STATE,
			DATA,
			JOURNAL
		}

		public enum VALUE_TYPE : byte
		{
			VTInt64 = 0,
			VTDouble,
			VTDateTime,
			VTString,
			VTArray
		}

		public enum EDITOR_TYPE : byte
		{
			ETBool = 0,
			ETCmb,
			ETFuel,
			ETCmbText,
			ETCmbDateTime,
			ETInt,
			ETDouble,
			ETText,
			ETHex,
			ETDateTime,
			ETByteArray,
			ETIntArray,
			ETDoubleArray,
			ETDateTimeArray
		}

		public enum INFO_ACTION
		{
			/// <summary>
			/// These run opposite to READ_ACTION, 1, and WRITE_ACTION, 0, above, so the two sets
			/// must not be mixed.
			/// </summary>
			READ = 0,
			WRITE = 1
		}

		public enum cMONITOR : byte
		{
			CREATE_HANDLE = 0,
			CREATE_HANDLE_ERROR,
			CLOSE_HANDLE,
			START,
			STOP,
			WRITE,
			READ,
			/// <summary>
			/// LAST_ACTION is 7, the number of members before it.
			/// </summary>
			LAST_ACTION
		}

		public enum ePERIOD_TYPE : byte
		{
			/// <summary>
			/// The only named value is 255, the largest byte. Other byte values can still be cast
			/// to this type, since a C# enum accepts values that have no named member.
			/// </summary>
			NONE_TYPE = 0xFF
		}

		public enum eGROUP_VAL_TYPE : byte
		{
			NONE_TYPE = 0xFF
		}
	}
}
