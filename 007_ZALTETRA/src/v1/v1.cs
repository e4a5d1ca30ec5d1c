/*
 * Assembles the sections of one device variant and defines the configuration item they hold.
 * Sections creates each section object once, and the configuration section receives a single
 * CJKIItem. That item registers its editors first, then three groups whose parameters are wired
 * through event handlers to the static read, write and pre-write routines defined here. Those
 * routines move values between a request's VALUE and the device's parameter text, where a write
 * takes the form "NAME(text)". The display settings pack many parameters into one hexadecimal
 * register, one bit each.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


using CE901_TELTAVAN;
using Protocols;
using Zaltetra.Command;
using Zaltetra.Config;
using Zaltetra.Information;
using Zaltetra.Journal;
using Zaltetra.State;
using Zaltetra;
using System.Collections;
namespace v1
{
    unsafe class Config_v1
    {
        public ConfigSection Config_section;
        public Config_v1()
        {

            Config_section = new ConfigSection();

            // Item ID 0, section type 1, parent -1; CJKIItem registers its editors and groups
            // inside its own constructor.
            Config_section.AddItem(new CJKIItem(0, 1, -1));
            
        }
    }
    unsafe class Journal_v1
    {
        public JournalSection jsection;
        public Journal_v1()
        {
            jsection = new JournalSection();
        }
    }
    unsafe class FuncSection_v1
    {
        public Section funcSection;
        public FuncSection_v1()
        {
            funcSection = new Section();
        }

    }
    unsafe class State_v1
    {
        public StateSection sSection;
        public State_v1()
        {
            sSection = new StateSection();
        }
    }
    unsafe class Commands_v1
    {
        public CommandSection ConfigSection;
        public Commands_v1()
        {
            ConfigSection = new CommandSection();
        }
    }
    unsafe class Sections
    {
        /// <summary>
        /// Static initializers run once, in the order written, before Sections is first used, so
        /// each section exists only once.
        /// </summary>
        public static Config_v1 ConfigSectionv1 = new Config_v1();
        public static Journal_v1 JournalSectionv1 = new Journal_v1();
        public static Info_v1 InfoSectionv1 = new Info_v1();
        public static Commands_v1 CommandSectionv1 = new Commands_v1();
        public static State_v1 StateSectionv1 = new State_v1();        
        public static FuncSection_v1 FuncSectionv1 = new FuncSection_v1();
    }

    unsafe class InfoItemSimple : InfoItem, IDisposable
    {
        byte* param;

        /// <summary>
        /// param is freed only when Dispose is called explicitly.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Module1.delete(param);
            }
        }

        #region Освобождение управляемых ресурсов
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
    unsafe class InfoSNItemSimple : InfoItem, IDisposable
    {
        byte* param;

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Module1.delete(param);
            }
        }

        #region Освобождение управляемых ресурсов
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
    /// <summary>
    /// A number the meter holds under the parameter's name: "NAME(decimal)".
    /// </summary>
    unsafe class CIntParametr
    {
        public static void ReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Takes the first field the device returns for this name and stores it as the text of
            // the request's first value.
            ParamValue.SetText(configRequest.GetValue(0), ParamValue.ReadFields(sender.paramName)[0]);
        }

        public static void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* value = configRequest.GetValue(0);
            // For example, the name "04.00.03.F2" with text "15" writes "04.00.03.F2(15)".
            ParamValue.Write(value, string.Format("{0}({1})", sender.paramName, ParamValue.GetText(value)));
        }
    }

    /// <summary>
    /// A text the meter holds under the parameter's name, and the checks before the protected
    /// settings are written: the session must hold the password, and an identifier has the length
    /// in hexadecimal digits that the item gives in the parameter's index.
    /// </summary>
    unsafe class CWriteStringParametr
    {
        public static void BeforeWrite(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Checks only the password; the form of the value is not checked.
            ParamValue.CheckPassword(Session, sender.paramName);
        }

        /// <summary>
        /// The password check comes first, and a null value skips the identifier check. With
        /// paramIndex0 at 12, "0123456789AB" passes, "12345" fails on length, and "0123456789AG"
        /// fails on parsing. Twelve hexadecimal digits always fit in a long.
        /// </summary>
        public static void BeforeWriteIdent(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ParamValue.CheckPassword(Session, sender.paramName);
            VALUE* value = configRequest.GetValue(0);
            long ident;
            if (value != null && (ParamValue.GetText(value).Length != sender.paramIndex0 || !long.TryParse(ParamValue.GetText(value), System.Globalization.NumberStyles.HexNumber, null, out ident)))
                throw new ArgumentException(string.Format("{0}: an identifier is {1} hexadecimal digits", sender.paramName, sender.paramIndex0));
        }

        public static void ReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ParamValue.SetText(configRequest.GetValue(0), ParamValue.ReadFields(sender.paramName)[0]);
        }

        public static void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* value = configRequest.GetValue(0);
            ParamValue.Write(value, string.Format("{0}({1})", sender.paramName, ParamValue.GetText(value)));
        }
    }

   /// <summary>
   /// The display settings: each parameter is one bit of the hexadecimal register the parameters
   /// name, the bit of the parameter's place in its group.
   /// </summary>
   unsafe class CShowParametr
    {
        public static void ReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // The register text is parsed as hexadecimal, and bit 0 is the lowest bit. For
            // example, "5" sets bits 0 and 2, so ParameterID 2 reads 1 and ParameterID 1 reads 0.
            // A ParameterID of 32 or more throws.
            int register = Convert.ToInt32(ParamValue.ReadFields(sender.paramName)[0], 16);
            ParamValue.SetNumber(configRequest.GetValue(0), GetBittArray(register)[configRequest.ParameterID] ? 1 : 0);
        }

        public static void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // The current register is read first so the other bits keep their values. For example,
            // register 5 with ParameterID 1 set to a nonzero value becomes 7, and "04.00.03.F0(7)"
            // is written.
            VALUE* value = configRequest.GetValue(0);
            BitArray bits = GetBittArray(Convert.ToInt32(ParamValue.ReadFields(sender.paramName)[0], 16));
            bits[configRequest.ParameterID] = ParamValue.GetNumber(value) != 0;
            int[] register = new int[1];
            // Copying into an int array puts bit 0 into the lowest bit of register[0].
            bits.CopyTo(register, 0);
            ParamValue.Write(value, string.Format("{0}({1:X})", sender.paramName, register[0]));
        }

        /// <summary>
        /// Возвращает массив битов из байта, начиная с нулевого
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static BitArray GetBittArray(int val)
        {
            // The result holds 32 bits, one for each bit of val, with bit 0 being the lowest.
            BitArray bitArray = new BitArray(new int[] { val });
            bool[] baux = new bool[bitArray.Count];
            bitArray.CopyTo(baux, 0);
            return bitArray;
        }

        /// <summary>
        /// Возвращает байтовое представление массива битов
        /// </summary>
        /// <param name="bitArray"></param>
        /// <returns></returns>
        public static byte ConvertToByte(BitArray bitArray)
        {
            // The bit array must have at most 8 bits; a longer one makes CopyTo throw
            // ArgumentException.
            byte[] ConvertArray = new byte[1];
            bitArray.CopyTo(ConvertArray, 0);
            return ConvertArray[0];
        }

        /// <summary>
        /// Создает BitArray из 8 неопределенных, выключенных битов.
        /// </summary>
        /// <returns></returns>
        public static BitArray CreateBitArray()
        {
            // Returns eight cleared bits, a size that ConvertToByte accepts.
            BitArray val = new BitArray (8);
            for (int i = 0; i < 8; i++)
            {
                val[i] = false;
            }
            return val;
        }
    }

    unsafe partial class CJKIItem : ConfigItem
    {
        public CJKIItem(int idItem, byte sectionType, int parentId )
        {
            Boolean bInitializingSuccessfully = false;
            try
            {
                // Sets caption 1002, visible 1 and item type 1 before InitDop adds anything. If
                // either call throws, Dispose(true) runs before the exception propagates.
                Init(idItem, 1002, 1, parentId, 1, sectionType);

                InitDop();
                bInitializingSuccessfully = true;
            }
            finally
            {
                if (!bInitializingSuccessfully)
                    Dispose(true);
            }
        }

        /// <summary>
        /// With InitDop's arguments, the identifier parameter gets editor 0 and the length check,
        /// and the password parameter gets editor 1 and only the password check. The numbers at F2
        /// and F3 both use the editor passed as eREP_TIME_ID, which is 2.
        /// </summary>
        public void CreateGroupActiv(int CaptionID, int eMAK_ID, int eMAK_PSW_ID, int eREP_TIME_ID, int eREP_ID)
        {
            ConfigGroup group = new ConfigGroup(CaptionID);

            group.AddValue(1003);
            
            ConfigParametr pParam;
            pParam = new ConfigParametr(1004, 2, -1, "04.00.04.01", 12);
            pParam.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(CWriteStringParametr.BeforeWriteIdent);
            pParam.OnRead += new ConfigParametr.ExecuteValueHandler(CWriteStringParametr.ReadValue);
            pParam.OnWrite += new ConfigParametr.ExecuteValueHandler(CWriteStringParametr.WriteValue);
            pParam.AddEditor(eMAK_ID);
            group.AddParametr(pParam);

            ConfigParametr Parametr2;
            Parametr2 = new ConfigParametr(1005, 1, -1, "04.00.03.F4");
            Parametr2.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(CWriteStringParametr.BeforeWrite);
            Parametr2.OnRead += new ConfigParametr.ExecuteValueHandler(CWriteStringParametr.ReadValue);
            Parametr2.OnWrite += new ConfigParametr.ExecuteValueHandler(CWriteStringParametr.WriteValue);
            Parametr2.AddEditor(eMAK_PSW_ID);
            group.AddParametr(Parametr2);


            ConfigParametr REP_TIME;
            REP_TIME = new ConfigParametr(1008, 2, -1, "04.00.03.F2");
            REP_TIME.paramLength = 2;
            REP_TIME.OnRead += new ConfigParametr.ExecuteValueHandler(CIntParametr.ReadValue);
            REP_TIME.OnWrite += new ConfigParametr.ExecuteValueHandler(CIntParametr.WriteValue); 
            REP_TIME.AddEditor(eREP_TIME_ID);
            group.AddParametr(REP_TIME);
            ConfigParametr REP_;
            REP_ = new ConfigParametr(1009, 2, -1, "04.00.03.F3");
            REP_.paramLength = 2;
            REP_.OnRead += new ConfigParametr.ExecuteValueHandler(CIntParametr.ReadValue);
            REP_.OnWrite += new ConfigParametr.ExecuteValueHandler(CIntParametr.WriteValue); 
            REP_.AddEditor(eREP_TIME_ID);
            group.AddParametr(REP_);

            // InitDop adds this group before the others, so it sits at list position 0.
            AddGroup(group);
        }

        /// <summary>
        /// Every editor is registered before any group, and the order fixes the IDs. Range gets 0,
        /// spin 1 and the 1 to 99 toggle 2; the choice lists get 3, 4 and 5, and the check editor
        /// 6. The remaining editors take 7 to 12 in order. Changing this order changes every ID the
        /// groups receive.
        /// </summary>
        public void InitDop()
        {
            int eMAK;
            int eFRAME;
            int eREP_TIME;
            int eREP;
            int eMAK_PSW;
            RangeEditor eMAK_PSW_Edit = new RangeEditor(12, 12);
            eMAK_PSW = AddEditor(eMAK_PSW_Edit);

            int eMAK_r;
            SpinEditor eMAK_PSW_r_Edit = new SpinEditor(4, 4);
            eMAK_r = AddEditor(eMAK_PSW_r_Edit);

            int eREP_TIME_r;
            ToggleEditor eREP_TIME_PSW_r_Edit = new ToggleEditor(1, 99);
            eREP_TIME_r = AddEditor(eREP_TIME_PSW_r_Edit);

            ChoiceListEditor pMAK = new ChoiceListEditor();
            for (int j = 0; j < 3; j++)
            {
                // Three choices with captions 1106 to 1108, each with value 1.
                pMAK.AddItem(1106 + j, 1);
            }
            eMAK = AddEditor(pMAK);

            ChoiceListEditor pFRAME = new ChoiceListEditor();
            for (int i = 0; i < 4; i++)
            {
                // Captions 1105 to 1108.
                pFRAME.AddItem(1105 + i, 1);
            }
            eFRAME = AddEditor(pFRAME);
            //***************************************
            ChoiceListEditor pREP_TIME = new ChoiceListEditor();
            for (int i = 0; i < 5; i++)
            {
                // Captions 1100 to 1104.
                pREP_TIME.AddItem(1100 + i, 1);
            }
            eREP_TIME = AddEditor(pREP_TIME);
            //***************************************

            CheckEditor pREP = new CheckEditor();
            eREP = AddEditor(pREP);

            ToggleEditor pDigitTmp1 = new ToggleEditor(1, 99);
            int eADDR1_1 = AddEditor(pDigitTmp1);

            ToggleEditor pDigitTmp2 = new ToggleEditor(0, 2);
            int eAMOUNT_OF_DEVICE = AddEditor(pDigitTmp2);

            ToggleEditor pDigitTmp3 = new ToggleEditor(1, 99);
            int ePHYSICAL_ADDR = AddEditor(pDigitTmp3);

            ToggleEditor pDigit_MAX_PERIOD = new ToggleEditor(10, 60);
            int eMAX_PERIOD = AddEditor(pDigit_MAX_PERIOD);

            ChoiceComboEditor pInterface = new ChoiceComboEditor();
            for (int i = 0; i < 1; i++)
            {
                pInterface.AddItem(1033 + i, 1);
            }
            int eInterface = AddEditor(pInterface);

            ChoiceListEditor pREP_TIME_CTRH = new ChoiceListEditor();
            for (int i = 1; i < 5; i++)
            {
                // Starting at 1 gives captions 1101 to 1104.
                pREP_TIME_CTRH.AddItem(1100 + i, 1);
            }
            int eREP_TIME_CTRH = AddEditor(pREP_TIME_CTRH);


            /* добавление группы */
            CreateGroupActiv(1006, eMAK_PSW, eMAK_r, eREP_TIME_r, ePHYSICAL_ADDR);

            /* добавление группы Show*/
            CreateGroupShow(1010, eADDR1_1, eAMOUNT_OF_DEVICE, eMAX_PERIOD, ePHYSICAL_ADDR);

            /* добавление группы WND*/
            CreateGroupWND(1016, eMAK, eFRAME, eREP_TIME, eREP, eREP_TIME_CTRH, eInterface);

        }

        /// <summary>
        /// The network settings the module shows: address, number of devices, longest period and
        /// physical address, numbers at 04.00.03.F5 to F8.
        /// </summary>
        public void CreateGroupShow(int CaptionID, int eADDR_ID, int eAMOUNT_ID, int eMAX_PERIOD_ID, int ePHYSICAL_ADDR_ID)
        {
            ConfigGroup group = new ConfigGroup(CaptionID);
            group.AddValue(1003);
            // With InitDop's arguments, these are editor IDs 7, 8, 10 and 9, in that order.
            int[] edit_id = { eADDR_ID, eAMOUNT_ID, eMAX_PERIOD_ID, ePHYSICAL_ADDR_ID };
            for (int i = 0; i < 4; i++)
            {
                // Caption and name follow from CaptionID and i. With 1010, i = 0 gives 1011 and
                // "04.00.03.F5", and i = 3 gives 1014 and "04.00.03.F8".
                ConfigParametr Parametr = new ConfigParametr(CaptionID + 1 + i, 2, -1, string.Format("04.00.03.F{0}", 5 + i));
                Parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CIntParametr.ReadValue);
                Parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(CIntParametr.WriteValue);
                Parametr.AddEditor(edit_id[i]);
                group.AddParametr(Parametr);
            }
            AddGroup(group);
        }

        public void CreateGroupWND(int CaptionID, int eFaze_ID, int eFazeSum_ID, int eTar_ID, int eCheck_ID, int eTar1_ID, int eTarSum_ID)
        {


            ConfigGroup group = new ConfigGroup(CaptionID);
            group.AddValue(1033);
            // Parameter i uses editor edit_id[i]. With InitDop's arguments, parameter 0 uses the
            // combo editor 11 and parameter 1 uses 12. Parameters 2, 3 and 5 use 3; 4 and 6 to 11
            // use 4; 12 to 14 use 5; and 15 and 16 use the check editor 6.
            int[] edit_id = new int[17];
            edit_id[0] = eTarSum_ID;
            edit_id[1] = eTar1_ID;
            edit_id[2] = eFaze_ID;
            edit_id[3] = eFaze_ID;
            edit_id[4] = eFazeSum_ID;
            edit_id[5] = eFaze_ID;
            edit_id[6] = eFazeSum_ID;
            edit_id[7] = eFazeSum_ID;
            edit_id[8] = eFazeSum_ID;
            edit_id[9] = eFazeSum_ID;
            edit_id[10] = eFazeSum_ID;
            edit_id[11] = eFazeSum_ID;
            edit_id[12] = eTar_ID;
            edit_id[13] = eTar_ID;
            edit_id[14] = eTar_ID;
            edit_id[15] = eCheck_ID;
            edit_id[16] = eCheck_ID;
            for (int i = 0; i < 17; i++)
            {
                ConfigParametr Parametr;
                int _captionID = i + 1416;
                // All 17 parameters name the same register, so each one is a single bit of it; the
                // captions run from 1416 to 1432.
                Parametr = new ConfigParametr(_captionID, 2, 0, "04.00.03.F0");
                Parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CShowParametr.ReadValue);
                Parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(CShowParametr.WriteValue);
                Parametr.AddEditor(edit_id[i]);
                group.AddParametr(Parametr);
            }

            AddGroup(group);
        }
    }
}
