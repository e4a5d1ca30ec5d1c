namespace ModemTools
{
    /// <summary>
    /// Набор команд, выполняемых с помощью терминального ПО
    /// </summary>
    public enum COMMAND
    {
        /// <summary>
        /// Открытие сессии
        /// </summary>
        OPEN_SESSION = 0,

        /// <summary>
        /// Установка скорости
        /// </summary>
        SET_RATE,

        /// <summary>
        /// Чтение даты
        /// </summary>
        READ_DATE,

        /// <summary>
        /// Чтение времени
        /// </summary>
        READ_TIME,

        /// <summary>
        /// Чтение заводского номера
        /// </summary>
        READ_FACTORY_NUM,

        /// <summary>
        /// Чтение сетевого адреса
        /// </summary>
        READ_METER_ADDRESS,

        /// <summary>
        /// Чтение модели прибора
        /// </summary>
        READ_METER_TYPE,
        /// <summary>
        /// Count of commands; must stay last so it equals the number of entries.
        /// </summary>
        N
    };

    /// <summary>
    /// Индексы базовых команд
    /// </summary>
    public enum ModemOpsIndex : byte
    {
        START_NET = 0,   //0
        STOP_NET,        //1
        DEL_NET,         //2
        READ_NET,        //3
        NET_STATUS,      //4
        DATA_RATE,       //5
        SERIAL_RATE,     //6
        IO_DELAY,        //7
        FREQ,            //8
        NET_ID,          //9
        TEST,            //10
        SET_LOW_POWER,   //11
        REGNODE,         //12
        PATH,            //13
        VER,             //14
        PNP,             //15
        /// <summary>
        /// Marks where WITLINK operations begin; WITLINK_VER shares its value 16, so range checks
        /// from here cover every WITLINK entry.
        /// </summary>
        WITLINK_FIRST_N, //16
        WITLINK_VER = WITLINK_FIRST_N,       //16
        WITLINK_NET_PARAMS,                  //17
        WITLINK_ChannelNumber,               //18
        WITLINK_NetworkId,                   //19
        WITLINK_NetworkTransmitPower,        //20
        WITLINK_ReadNet,                     //21
        WITLINK_DelNodes,                    //22
        WITLINK_StopNet,                     //23
        WITLINK_StartNet,                    //24
        WITLINK_NodesOnlineN,                //25
        WITLINK_NodesNotOnlineN,             //26
        WITLINK_ReadChannelList,             //27
        WITLINK_ResetCnModule,               //28
        WITLINK_Address,                     //29
        /// <summary>
        /// One past the last WITLINK operation, value 30; add new WITLINK entries above it so N
        /// still bounds the range.
        /// </summary>
        WITLINK_LAST_N,                      //30
        /// <summary>
        /// N aliases WITLINK_LAST_N, so a table sized N has slots 0..29 and no slot for N itself.
        /// </summary>
        N = WITLINK_LAST_N, // 0..max

        // Other names of the same entries, each joined to the entry that sends its modem command.
        DEL_ALL_NODES = DEL_NET,   // DELNET
        ADD_NODE = DEL_NET,        // DELNET
        ADD_NODE_ON = START_NET,   // MTNET
        ADD_NODE_OFF = STOP_NET,   // STOPMT
        STATUS = NET_STATUS,       // STATUS
        NODES = READ_NET,          // RDNODE
        VER_INFO = VER             // VER
    };

    /// <summary>
    /// Перечисление статусов модема в сети (используется в IN <see cref="WMBusSendData"/>)
    /// </summary>
    public enum NODE_STATUS
    {
        /// <summary>
        /// A node may be found on the device, only in the database, or in both.
        /// </summary>
        DEVICE = 0,
        DATABASE,
        DEVICE_DATABASE
    };

    /// <summary>
    /// Перечисление протоколов ПУ.
    /// </summary>
    public enum PNP_METERS_PROTOCOLS
    {

        #region  Квартирные ДЛП в приложении\Справка\ТЕХНИЧЕСКОЕ ЗАДАНИЕ ДЛЯ ПРОГРАММИСТОВ.doc
        /// <summary>
        /// ДЛП
        /// </summary>
        TELTAVAN = 0,   // Меркурий 200 № протокола 1, Sayany (e350).


        /// <summary>
        /// Меркурий 200 № протокола 2
        /// </summary>
        MAK,       // Меркурий 203.2, Iskra Mehanika (e360)
        #endregion




        /// <summary>
        /// Count of protocols, currently 2; keep it last so it stays equal to the number of
        /// entries.
        /// </summary>
        N  // 0..max
    };

    /// <summary>
    /// Виды удаления маршрутов
    /// </summary>
    public enum ROUT_DEL_TYPE
    {
        /// <summary>
        /// Zero means no routes are deleted, so a default value deletes nothing.
        /// </summary>
        NONE = 0,
        AFTER_DETECTION,
        FULL
    };

    /// <summary>
    /// Перечисление видов вариантов выполнения программы
    /// </summary>
    public enum SetDataVisual { ModemNet, NetTable, WCommon, NoSet, Def, Net = ModemNet, Enable = ModemNet };

    /// <summary>
    /// Fields are strings as entered; any parsing happens elsewhere.
    /// </summary>
    public struct ExecuteModulePars
    {
        public string Addr;
        public string NetId;
        public string Freq;
    };

    /// <summary>
    /// Типы радиосетей WITLINK
    /// </summary>
    public enum OPER_TYPE
    {
        /// <summary>
        /// READ is zero, so an unset value means a read.
        /// </summary>
        READ = 0,
        WRITE,
        EXECUTE
    };
}
