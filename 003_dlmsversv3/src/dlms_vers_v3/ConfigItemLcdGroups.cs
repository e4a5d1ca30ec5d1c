/*
 * Configuration support for the meter display, read and written over a DLMS session by OBIS code.
 * ReadValueToStruct returns all integer values of an array attribute. The WTR handlers move one
 * array element at a time: on read the element is unpacked into eleven flag bytes of the editor
 * value, and on write those bytes are packed back into one integer. AddWTRGroup registers one
 * group with two parameters that share a single flag editor and these handlers. The CreateEditor*
 * helpers build choice editors and return the index AddEditor assigns to them.
 */
using System.Collections.Generic;
using Zaltetra.Config;
using dlms_vers;
using static dlms_vers.Prot;
using Zaltetra;
using System.Windows.Forms;
namespace dlms_vers_v3
{
    partial class ConfigItemLcdGroups : ConfigItem
    {
        /// <summary>
        /// These fields are static, so they are shared by every instance and subclass of this
        /// class.
        /// </summary>
        protected static List<int> _readValueList;
        protected static List<int> _idValueList;
        protected static int _lastWriteParameterIndex;
        /// <summary>
        /// Reads attribute 2 of interface class 1, the value of a DLMS/COSEM Data object, and
        /// converts each of the ValuesCount entries to int. A count of 0 gives an empty list.
        /// </summary>
        static public unsafe List<int> ReadValueToStruct(SESSION Session, string obisCode)
        {
            int i;
            VarValue* Value;
            List<int> valuesRead = new List<int>();
            ///Читаем сначало битовые маски отображения
            DLMSClasses* ReadResult = dll.dlms_GetData(Session, obisCode, 1, 2);
            Value = ReadResult->Value;
            // Value advances by pointer in step with i, so entries are returned in array order.
            for (i = 0; i < ReadResult->ValuesCount; i++, Value++)
            {
                valuesRead.Add((int)new VARVALUE_CS(*Value).IntValue);
            }
            return valuesRead;
        }
        /// <summary>
        /// The display's settings, data objects of the manufacturer's range: the tariffs each
        /// list shows (an array of WTR words, 0 the automatic list, 1 the manual one) and the
        /// energies shown (an array of flags, one an energy).
        /// </summary>
        internal const string TariffsObis = "0.0.164.10.3.255";
        internal const string EnergiesObis = "0.0.164.10.4.255";
        /// <summary>
        /// The time, in seconds, a window is shown in each list (an array, as TariffsObis).
        /// </summary>
        internal const string TimesObis = "0.0.164.10.5.255";
        /// <summary>
        /// The display's windows (an array, one item a window): 1 where it is shown on battery,
        /// and the show groups holding it (bit i for group i).
        /// </summary>
        internal const string WindowsObis = "0.0.164.10.1.255";
        internal const string ShowGroupsObis = "0.0.164.10.2.255";

        public ConfigItemLcdGroups()
		{
		}

        /// <summary>
        /// The WTR parameter n is the tariffs of list n.
        /// </summary>
        protected static unsafe void ReadValueWTR(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // With no value slot the read is skipped and nothing is shown.
            VALUE* value = configRequest.GetValue(0);
            if (value != null)
                ShowBufferWTR((int)CfgValue.ReadItem(Session, TariffsObis, configRequest.ParameterID), value);
        }

        protected static unsafe void WriteValueWTR(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Packs the eleven flag bytes into one integer and writes it to the array element
            // numbered by ParameterID in the tariffs object.
            CfgValue.WriteItem(Session, TariffsObis, configRequest.ParameterID, GetBufferWTR(configRequest.GetValue(0)));
        }
        /// <summary>
        /// Offers value 0 (item 5498), then values 2 to 15 with item numbers 5482 to 5495. Value 1
        /// is not among the choices.
        /// </summary>
        protected int CreateEditorGroupNumber()
        {
            Ccfg_Grps cfg_Grps = new Ccfg_Grps();
            cfg_Grps.AddItem(5498, 0L);
            for (int i = 2; i < 16; i++)
            {
                cfg_Grps.AddItem(i + 5480, (long)i);
            }
            return base.AddEditor(cfg_Grps);
        }
        /// <summary>
        /// Single-choice editors: ShowAlways offers only 1, ShowNever only 0, and Show offers both.
        /// </summary>
        protected int CreateEditorShowAlways()
        {
            Ccfg_Grps cfg_Grps = new Ccfg_Grps();
            cfg_Grps.AddItem(5499, 1L);
            return base.AddEditor(cfg_Grps);
        }
        protected int CreateEditorShowNever()
        {
            Ccfg_Grps cfg_Grps = new Ccfg_Grps();
            cfg_Grps.AddItem(5498, 0L);
            return base.AddEditor(cfg_Grps);
        }
        protected int CreateEditorShow()
        {
            Ccfg_Grps cfg_Grps = new Ccfg_Grps();
            cfg_Grps.AddItem(5498, 0L);
            cfg_Grps.AddItem(5499, 1L);
            return base.AddEditor(cfg_Grps);
        }
        protected unsafe void AddWTRGroup()
        {
            ConfigGroup configGroup = new ConfigGroup(5880);
            configGroup.AddValue(6004);

            // Eleven flag items: 5881 to 5888 for the eight low bits, then 5891 to 5893 for the
            // three high bits that GetBufferWTR places at bits 13 to 15.
            Ccfg_WTR CcfgWtr = new Ccfg_WTR();
            for (int i = 0; i < 8; i++)
            {
                CcfgWtr.AddItem(i + 5881, 1);
            }
            CcfgWtr.AddItem(5891, 1);
            CcfgWtr.AddItem(5892, 1);
            CcfgWtr.AddItem(5893, 1);
            // One editor index is shared by both parameters below.
            int obj = AddEditor(CcfgWtr);
            ConfigParametr finalParam;
            finalParam = new ConfigParametr(5798, ParameterAccessType.Write);
            finalParam.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueWTR);
            finalParam.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueWTR);
            finalParam.AddEditor(obj);
            configGroup.AddParametr(finalParam);
            // The second parameter repeats the first under another number. The shared handlers
            // tell the two apart only by configRequest.ParameterID.
            finalParam = new ConfigParametr(5799, ParameterAccessType.Write);
            finalParam.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueWTR);
            finalParam.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueWTR);
            finalParam.AddEditor(obj);
            configGroup.AddParametr(finalParam);
            // The group is registered only after both parameters are attached.
            AddGroup(configGroup);
        }
        protected static unsafe void BeforeWriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
        }
        /// <summary>
        /// Packs the bytes in base 2: bytes 0 to 7 become bits 0 to 7 with byte 7 highest, and
        /// bytes 8 to 10 become bits 13 to 15, leaving bits 8 to 12 zero. Example: bytes 0, 2 and 8
        /// set give 5 + 1 × 8192 = 8197. Bytes are expected to be 0 or 1; a value of 2 carries into
        /// the next bit.
        /// </summary>
        protected static unsafe int GetBufferWTR(VALUE* valueAuto)
        {
            byte* ValueServicePart = valueAuto->ValueServicePart;
            int num = ((((((int)ValueServicePart[7] * 2 + (int)ValueServicePart[6]) * 2 + (int)ValueServicePart[5]) * 2 + (int)ValueServicePart[4]) * 2 + (int)ValueServicePart[3]) * 2 + (int)ValueServicePart[2]) * 2 + (int)ValueServicePart[1];
            num = num * 2 + (int)(*ValueServicePart);
            int num2 = ((int)ValueServicePart[10] * 2 + (int)ValueServicePart[9]) * 2 + (int)ValueServicePart[8];
            return num2 * 8192 + num;
        }
        /// <summary>
        /// Does the reverse of GetBufferWTR, so 8197 sets bytes 0, 2 and 8. Bits 8 to 12 and bits
        /// above 15 are dropped, so a read followed by a write clears them.
        /// </summary>
        protected static unsafe void ShowBufferWTR(int val, VALUE* valueAuto)
        {
            byte* ValueServicePart = valueAuto->ValueServicePart;
            *ValueServicePart = (byte)(val & 1);
            ValueServicePart[1] = (byte)(val >> 1 & 1);
            ValueServicePart[2] = (byte)(val >> 2 & 1);
            ValueServicePart[3] = (byte)(val >> 3 & 1);
            ValueServicePart[4] = (byte)(val >> 4 & 1);
            ValueServicePart[5] = (byte)(val >> 5 & 1);
            ValueServicePart[6] = (byte)(val >> 6 & 1);
            ValueServicePart[7] = (byte)(val >> 7 & 1);
            ValueServicePart[8] = (byte)(val >> 13 & 1);
            ValueServicePart[9] = (byte)(val >> 14 & 1);
            ValueServicePart[10] = (byte)(val >> 15 & 1);
            // Marks the slot as holding a value.
            valueAuto->HaveValue = 1;
        }
    }
}
