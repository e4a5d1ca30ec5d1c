using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.Win32;

namespace ModemTools
{
    static class Program
    {
        /// <summary>
        /// Точка входа приложения.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new fMain());
        }
    }

    /// <summary>
    /// Параметры выполнения процедуры установки связи со счётчиком.
    /// </summary>
    public class PnpExecuteParams
    {
        /// <summary>
        /// Позиция DLMS (для СПОДЭС-счётчиков) в списке возможных протоколов для определения счётчика (в программе ModemTools 2012.02).
        /// </summary>
        public int ProtPosTeltavan;
        
        /// <summary>
        /// Позиция МЭК (для СЕ-счётчиков) в списке возможных протоколов для определения счётчика (в программе ModemTools 2012.02).
        /// </summary>
        public int ProtPosMak;
        
        /// <summary>
        /// Список протоколов обмена, поддерживаемых счётчиком.
        /// </summary>
        public List<PNP_METERS_PROTOCOLS> Protocols;
        
        /// <summary>
        /// Флаг того, что необходимо считывать заводской номер счётчика.
        /// </summary>
        public bool ReadMeterFacNum;
        
        /// <summary>
        /// Флаг того, что необходимо считывать сетевой адрес счётчика.
        /// </summary>
        public bool ReadMeterAddress;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public PnpExecuteParams()
        {
            ProtPosTeltavan = 0;
            // -1 here means MAK is not given a position in the protocol list, while TELTAVAN is placed
            // first and is the only protocol added by default.
            ProtPosMak = -1;
            Protocols = new List<PNP_METERS_PROTOCOLS>();
            Protocols.Add(PNP_METERS_PROTOCOLS.TELTAVAN);
            ReadMeterFacNum = true;
            ReadMeterAddress = true;
        }
    }

    /// <summary>
    /// Структура настроек программы.
    /// </summary>
    public class All_Settings
    {
        // Константы по умолчанию
        //-----------------------------------------------------------------
        /// <summary>
        /// Дополнительное время ожидания ответа на посылку в ms для ОБЫЧНОГО СОЕДИНЕНИЯ.
        /// </summary>
        public const uint WaitAnswerAddTimeOut_Def = 0;

        /// <summary>
        /// Кол-во спрашиваемых счётчиков с количественным ответом в одной посылке (минимальное значение).
        /// </summary>
        public const byte NodesInPackMinVal = 2;

        /// <summary>
        /// Кол-во спрашиваемых счётчиков с количественным ответом в одной посылке (максимальное значение).
        /// </summary>
        public const byte NodesInPackMaxVal = 10;

        /// <summary>
        /// Кол-во спрашиваемых счётчиков с количественным ответом в одной посылке (значение по умолчанию).
        /// </summary>
        public const byte NodesInPackDefVal = 10;
        
        /// <summary>
        /// Кол-во байт в тестовом пакете счетчику (минимальное значение).
        /// </summary>
        public const byte TestBytesNMinVal = 1;

        /// <summary>
        /// Кол-во байт в тестовом пакете счетчику (максимальное значение).
        /// </summary>
        public const byte TestBytesNMaxVal = 180;

        /// <summary>
        /// Кол-во байт в тестовом пакете счетчику (значение по умолчанию).
        /// </summary>
        public const byte TestBytesNDefVal = 180;

        /// <summary>
        /// Настройки связанные с портом и модемом.
        /// </summary>
        public COM_Settings ComSettings;
        
        /// <summary>
        /// Дополнительное время ожидания ответа на посылку в ms для ОБЫЧНОГО СОЕДИНЕНИЯ.
        /// </summary>
        public uint WaitAnswerAddTimeOut;

        /// <summary>
        /// Параметры выполнения процедуры установки связи со счётчиком.
        /// </summary>
        public PnpExecuteParams PnpExecutePars;

        /// <summary>
        /// Кол-во спрашиваемых счётчиков с количественным ответом в одной посылке.
        /// </summary>
        private int _NodesInPack;
        /// <summary>
        /// Out-of-range values are clamped to 2..10 instead of rejected. So the range checks in
        /// CheckSettings hold for any value set through this property.
        /// </summary>
        public int NodesInPack
        {
            get { return _NodesInPack; }
            set
            {
                if (value > NodesInPackMaxVal)
                {
                    value = NodesInPackMaxVal;
                }
                else
                {
                    if (value < NodesInPackMinVal)
                    {
                        value = NodesInPackMinVal;
                    }
                }
                _NodesInPack = value;
            }
        }

        /// <summary>
        /// Кол-во байт без учета служебных в тестовом пакете счетчику.
        /// </summary>
        private int _TestBytesN;
        /// <summary>
        /// Clamped to 1..180 in the same way as NodesInPack.
        /// </summary>
        public int TestBytesN
        {
            get { return _TestBytesN; }
            set
            {
                if (value > TestBytesNMaxVal)
                {
                    value = TestBytesNMaxVal;
                }
                else
                {
                    if (value < TestBytesNMinVal)
                    {
                        value = TestBytesNMinVal;
                    }
                }
                _TestBytesN = value;                
            }
        }

        /// <summary>
        /// ComSettings, NodesInPack and TestBytesN are left at their field defaults here. Until a
        /// load or SetDefSettings runs, NodesInPack and TestBytesN stay 0, which is below their
        /// minimums.
        /// </summary>
        public All_Settings()
        {
            PnpExecutePars = new PnpExecuteParams();

        }

        /// <summary>
        /// Resets the port settings, the extra timeout, NodesInPack and TestBytesN. PnpExecutePars
        /// keeps whatever values it already holds.
        /// </summary>
        public void SetDefSettings()
        {
            Com.SetPortDefSettings(ref ComSettings);
            WaitAnswerAddTimeOut = WaitAnswerAddTimeOut_Def;
            NodesInPack = NodesInPackDefVal;
            TestBytesN = TestBytesNDefVal;
        }

        /// <summary>
        /// Because the setters clamp, the range checks below can fail only if the backing fields
        /// were never set through the properties, e.g. still 0 after construction.
        /// </summary>
        public bool CheckSettings()
        {
            if (!Com.CheckPortSettings(ref ComSettings))
            {
                return false;
            }

            // Both limits are checked separately, so a value just inside either bound (2 or 10)
            // passes.
            if (NodesInPack > NodesInPackMaxVal)
            {
                return false;
            }

            if (NodesInPack < NodesInPackMinVal)
            {
                return false;
            }

            if (TestBytesN > TestBytesNMaxVal)
            {
                return false;
            }

            if (TestBytesN < TestBytesNMinVal)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Функции работы с установками программы.
    /// </summary>
    public class ProgramSettings
    {
        // Константы по умолчанию
        //------------------------------------------------------
        const string C_UserName_Def = "";
        const string C_UserPass_Def = "";
        
        // значение по умолчанию для флага "Групиировать ответ с учетом подсетей".
        const bool C_SubNetGrouping_Def = true;


        // Названия параметров в реестре 
        //-------------------------------------------------------
        //COM-порта и модема
        public const string PortModemBaudRate  = "PortModemBaudRate";
        public const string PortModemByteSize  = "PortModemByteSize";
        public const string PortModemCOMNumber = "PortModemCOMNumber";
        public const string PortModemFlowControl   = "PortModemFlowControl";
        public const string PortModemParity    = "PortModemParity";
        public const string PortModemStopBits  = "PortModemStopBits";        

        //Настроек программы прочих
        public const string WaitAnswerAddTimeOut = "WaitAnswerAddTimeOut";

        //Счетчика.
        public const string ProtPosTeltavan         = "ProtPosTeltavan";
        public const string ProtPosMak         = "ProtPosMak";
        public const string ReadMeterFacNum    = "ReadMeterFacNum";
        public const string ReadMeterAddress   = "ReadMeterAddress";
        
        public const string NodesInPack        = "NodesInPack";
        public const string TestBytesN         = "TestBytesN";
        

        // Путь размещения параметров
        //------------------------------------------------------
        public const string RegPath  = "Software\\ModemTools";


        // Процедура считывания установок из реестра
        //------------------------------------------------------
        public static bool LoadSettingsFromRegistry(ref All_Settings Set)
        {
            // Kept outside the try so the catch can close a key that was opened before a
            // conversion failed.
            RegistryKey RC_Key = null;

            COM_Settings def_ComSettings = new COM_Settings();
            Com.SetPortDefSettings(ref def_ComSettings);
            PnpExecuteParams pnpExParsDef = new PnpExecuteParams();

            try
            {
                // A missing key means nothing was ever saved. Defaults are applied and false is
                // returned, so callers can tell stored settings from defaults.
                RC_Key = Registry.CurrentUser.OpenSubKey(RegPath);

                if (RC_Key == null)
                {
                    Set.SetDefSettings();
                    return false;
                }

                // параметры порта и модема

                Set.ComSettings.m_BaudRate         = Convert.ToUInt32(RC_Key.GetValue(PortModemBaudRate         , def_ComSettings.m_BaudRate));
                Set.ComSettings.m_ByteSize         = Convert.ToByte(RC_Key.GetValue  (PortModemByteSize         , def_ComSettings.m_ByteSize));
                Set.ComSettings.m_COMNumber        = Convert.ToUInt16(RC_Key.GetValue(PortModemCOMNumber        , def_ComSettings.m_COMNumber));
                Set.ComSettings.m_FlowControl      = Convert.ToByte(RC_Key.GetValue  (PortModemFlowControl      , def_ComSettings.m_FlowControl));
                Set.ComSettings.m_Parity           = Convert.ToByte(RC_Key.GetValue  (PortModemParity           , def_ComSettings.m_Parity));
                Set.ComSettings.m_StopBits         = Convert.ToByte(RC_Key.GetValue  (PortModemStopBits         , def_ComSettings.m_StopBits));
                
                // общие параметры для программы и плг для связи

                Set.WaitAnswerAddTimeOut   = Convert.ToUInt32(RC_Key.GetValue(WaitAnswerAddTimeOut    , All_Settings.WaitAnswerAddTimeOut_Def));

                // параметры проверки связи
                Set.PnpExecutePars.ProtPosTeltavan       = Convert.ToInt32(RC_Key.GetValue(ProtPosTeltavan, pnpExParsDef.ProtPosTeltavan));
                Set.PnpExecutePars.ProtPosMak       = Convert.ToInt32(RC_Key.GetValue(ProtPosMak, pnpExParsDef.ProtPosMak));
                // Booleans are written by SetValue as the strings "True"/"False", which
                // Convert.ToBoolean parses back.
                Set.PnpExecutePars.ReadMeterFacNum  = Convert.ToBoolean(RC_Key.GetValue(ReadMeterFacNum, pnpExParsDef.ReadMeterFacNum));
                Set.PnpExecutePars.ReadMeterAddress = Convert.ToBoolean(RC_Key.GetValue(ReadMeterAddress, pnpExParsDef.ReadMeterAddress));                
                // Protocols in their stored order, as PnpParams lists them
                Set.PnpExecutePars.Protocols.Clear();
                for (int pos = 0; pos < (int)PNP_METERS_PROTOCOLS.N; pos++)
                {
                    if (Set.PnpExecutePars.ProtPosTeltavan == pos) Set.PnpExecutePars.Protocols.Add(PNP_METERS_PROTOCOLS.TELTAVAN);
                    if (Set.PnpExecutePars.ProtPosMak == pos) Set.PnpExecutePars.Protocols.Add(PNP_METERS_PROTOCOLS.MAK);
                }
                
                // параметры для массовой идентификации
                Set.NodesInPack                      = Convert.ToInt32(RC_Key.GetValue(NodesInPack, All_Settings.NodesInPackDefVal));
                Set.TestBytesN                       = Convert.ToInt32(RC_Key.GetValue(TestBytesN, All_Settings.TestBytesNDefVal));

                // Closed before validation so the key is released even when defaults are applied
                // below.
                RC_Key.Close();

                // On failure the port settings, timeout, NodesInPack and TestBytesN are reset.
                // Other values already read from the registry stay in Set.
                if (!Set.CheckSettings())
                {
                    Set.SetDefSettings();
                    return false;
                }
                return true;
            }
            catch
            {
                try
                {
                    // Close can throw inside this handler. It is swallowed so the reset to
                    // defaults still runs.
                    if (RC_Key != null)
                    {
                        RC_Key.Close();
                    }
                }
                catch
                {
                }
                Set.SetDefSettings();
                return false;
            }
        }

        // ==================== Процедура записи установок в реестр ==============
        public static bool SaveSettingsToRegistry(All_Settings set)
        {
            RegistryKey RC_Key = null;

            try
            {
                // CreateSubKey opens the key if it exists, so saving overwrites values in place
                // under the current user.
                RC_Key = Registry.CurrentUser.CreateSubKey(RegPath);

                if (RC_Key == null)
                {
                    return false;
                }

                // параметры порта и модема
                RC_Key.SetValue(PortModemBaudRate        , set.ComSettings.m_BaudRate);
                RC_Key.SetValue(PortModemByteSize        , set.ComSettings.m_ByteSize);
                RC_Key.SetValue(PortModemCOMNumber       , set.ComSettings.m_COMNumber);
                RC_Key.SetValue(PortModemFlowControl     , set.ComSettings.m_FlowControl);
                RC_Key.SetValue(PortModemParity          , set.ComSettings.m_Parity);
                RC_Key.SetValue(PortModemStopBits        , set.ComSettings.m_StopBits);

                // общие параметры для программы 
                RC_Key.SetValue(WaitAnswerAddTimeOut     , set.WaitAnswerAddTimeOut);
                
                // параметры проверки связи
                RC_Key.SetValue(ProtPosTeltavan       , set.PnpExecutePars.ProtPosTeltavan);
                RC_Key.SetValue(ProtPosMak       , set.PnpExecutePars.ProtPosMak);
                // Stored as "True"/"False" strings, matching the Convert.ToBoolean read in
                // LoadSettingsFromRegistry.
                RC_Key.SetValue(ReadMeterFacNum  , set.PnpExecutePars.ReadMeterFacNum);
                RC_Key.SetValue(ReadMeterAddress , set.PnpExecutePars.ReadMeterAddress);
                
                // параметры для плг mass_identification dll
                RC_Key.SetValue(NodesInPack , set.NodesInPack);
                RC_Key.SetValue(TestBytesN  , set.TestBytesN);
                
                RC_Key.Close();
                // Cleared after closing so the catch below cannot close the same key twice.
                RC_Key = null;

                return true;
            }
            catch
            {
                try
                {
                    if (RC_Key != null)
                    {
                        RC_Key.Close();
                    }
                }
                catch
                {
                }
                // Values written before the failure remain in the registry, so a failed save can
                // leave a mix of old and new settings.
                return false;
            }
        }
    }
}
