using System;
using System.Collections.Generic;

using Zaltetra;
using Zaltetra.Config;


using dlms_vers;
using static dlms_vers.Prot;

namespace dlms_vers_v3
{
    partial class ConfigItem307Lcd : ConfigItem
    {
        public ConfigItem307Lcd(int idItem, int captId, bool visible) : base()
        {
            // Same pattern as the other items. On any exception before bCreate is set, the item is
            // disposed in finally.
            bool bCreate = false;
            try
            {
                Init(idItem, captId, visible);
                int i;
                // Single-choice editor holding only caption 22487 with value 1.
                ConfigCustomEditorStringV cDay = new ConfigCustomEditorStringV();
                cDay.AddItem(22487, 1);               
                int dayEditorr_ID = AddEditor(cDay);

                // Two-choice editor: caption 22486 maps to 0 and 22487 maps to 1.
                ConfigCustomEditorStringV cStr = new ConfigCustomEditorStringV();
                cStr.AddItem(22486, 0);              
                cStr.AddItem(22487, 1);               
                // cStrShow is the same instance as cStr, not a copy.
                ConfigCustomEditorStringV cStrShow = cStr;
                int strEditorr_ID = AddEditor(cStrShow);

                // Builds six show groups with indexes 0 to 5. Only group 0 gets a default of true,
                // because defVal is 1 only when i is 0.
                for (i = 0; i < 6; i++)
                {
                    Byte defVal = (Byte)(i == 0 ? 1 : 0);
                    AddShowGroup(i, defVal != 0, dayEditorr_ID, strEditorr_ID);
                }

                bCreate = true;
            }
            finally
            {
                if (bCreate == false)
                    base.Dispose(true);
            }
        }


        /// <summary>
        /// Show group i (caption 22582 + i): one parameter a window the meter has (those of
        /// ConfigItem307LcdBat.GetGroupConfig), shown in the group or not; a group shown by
        /// default offers only "shown".
        /// </summary>
        private unsafe void AddShowGroup(int i, bool defVal, int dayEditorID, int strEditorID)
        {
            ConfigGroup group = new ConfigGroup(22582 + i);
            group.AddValue(22485);
            foreach (int window in ConfigItem307LcdBat.GetGroupConfig())
            {
                ConfigParametr parametr = new ConfigParametr(window + 22476, ParameterAccessType.ReadWrite, 0, ConfigItemLcdGroups.ShowGroupsObis);
                parametr.Tag = window;
                parametr.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueShow);
                parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueShow);
                parametr.AddEditor(defVal ? dayEditorID : strEditorID);
                group.AddParametr(parametr);
            }
            AddGroup(group);
        }

        /// <summary>
        /// Window Tag in show group n (the group's place): bit n of the window's item.
        /// </summary>
        private static unsafe void ReadValueShow(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.ReadItem(Session, sender.ObisCode, sender.Tag) >> configRequest.GroupID & 1);
        }

        private static unsafe void WriteValueShow(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            long item = CfgValue.ReadItem(Session, sender.ObisCode, sender.Tag) & ~(1L << configRequest.GroupID);
            CfgValue.WriteItem(Session, sender.ObisCode, sender.Tag, item | (CfgValue.GetLong(configRequest.GetValue(0)) & 1) << configRequest.GroupID);
        }

        /// <summary>
        /// Reads attribute 2 of the object with class 1 at obisCode. Returns one int per element,
        /// in device order.
        /// </summary>
        private static List<int> ReadValueJkiStruct(SESSION Session, string obisCode)
        {
            unsafe{
                List<int> dlmsData = new List<int>();
                // The returned block is used without a null check, so the call must succeed for
                // this method to work.
                DLMSClasses* classS = Prot.dll.dlms_GetData(Session, obisCode, 1, 2);
                VarValue* ptr_cur = classS->val;

                // countValue gives the number of VarValue entries. When it is 0, the result is an
                // empty list.
                for (uint i = 0; i < classS->countValue; i++)
                {
                    // IntValue is cast to int, so wider values are truncated to 32 bits.
                    dlmsData.Add((int)(new VARVALUE_CS(*ptr_cur)).IntValue);
                    // Moves to the next VarValue. The entries are laid out next to each other.
                    ptr_cur++;
                }
                return dlmsData;
            }
        }
    }
    
    partial class ConfigItem307LcdBat : ConfigItem
    {
        public unsafe ConfigItem307LcdBat(int idItem, int captId, bool visible)
            : base()
        {
            bool bCreate = false;
            try
            {
                // Init must come before AddEditor and AddGroup.
                Init(idItem, captId, visible);

                ConfigCustomEditorStringV cDay = new ConfigCustomEditorStringV();
                cDay.AddItem(22487, 1);
                int dayEditorr_ID = AddEditor(cDay);
                
                ConfigCustomEditorStringV cStr = new ConfigCustomEditorStringV();
                cStr.AddItem(22486, 0);
                cStr.AddItem(22487, 1);
                ConfigCustomEditorStringV cStrShow = cStr;
                int strEditorr_ID = AddEditor(cStrShow);

                // The group is added to the item before it is filled with parameters.
                ConfigGroup cGr = new ConfigGroup(22527);
                AddGroup(cGr);

                cGr.AddValue(22485);

                // Holds the screen indexes 0 to 7 whose captions are defined, in ascending order.
                // When it is empty, the group has no parameters.
                List<int> LccD = GetGroupConfig();
                for (int i = 0; i < LccD.Count; i++)
                {
                    // The parameter id is the index plus 22476, the same base as the captions in
                    // GetGroupConfig, so the id and the caption refer to the same screen. For
                    // example, index 3 gives id 22479.
                    ConfigParametr parameter = new ConfigParametr(LccD[i] + 22476, ParameterAccessType.ReadWrite, 0, "");

                    int editor_id;
                    // Only the first entry in the list gets the single-choice editor. That is the
                    // lowest defined index, which is not necessarily index 0. All later entries
                    // get the two-choice editor.
                    editor_id = (i == 0) ? dayEditorr_ID : strEditorr_ID;

                    parameter.AddEditor(editor_id);
                    parameter.Tag = LccD[i];
                    parameter.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueBAT);
                    parameter.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueBAT);
                    cGr.AddParametr(parameter);
                }

                bCreate = true;
            }
            finally
            {
                if (bCreate == false)
                    base.Dispose(true);
            }
        }

        /// <summary>
        /// Window Tag shown on battery: its item of the display's windows.
        /// </summary>
        private static unsafe void ReadValueBAT(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.ReadItem(Session, ConfigItemLcdGroups.WindowsObis, sender.Tag));
        }

        private static unsafe void WriteValueBAT(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.WriteItem(Session, ConfigItemLcdGroups.WindowsObis, sender.Tag, CfgValue.GetLong(configRequest.GetValue(0)));
        }

        /// <summary>
        /// Returns the indexes among 0 to 7 whose caption (22476 plus the index) differs from
        /// caption 22499. Caption 22499 marks an undefined screen.
        /// </summary>
        internal static List<int> GetGroupConfig()
        {
            ////Получить группу.
            List<int> groupConfig = new List<int>(10);
            String def_lcd_v = Tools.GetCaption(22499);
            for (int leter = 0; leter < 8; leter++)
            {
                // This compares caption text, so a caption whose text equals caption 22499 is
                // skipped even if it is defined.
                if (Tools.GetCaption(22476 + leter) != def_lcd_v)
                    groupConfig.Add(leter);
            }
            return groupConfig;
        }
    }

    partial class CItem_x07_LcdGen : ConfigItem
    {
        public CItem_x07_LcdGen(int idItem, int captId) : this(idItem, captId, true)
        {
        }

        /// <summary>
        /// The season change group, as CLcdGenItem's.
        /// </summary>
        private unsafe void AddCDWinGr()
        {
            IntegerEditor editor = new IntegerEditor();
            editor.AddItem(0x1692, 0L);
            editor.AddItem(0x1693, 1L);
            ConfigGroup group = new ConfigGroup(0x1690);
            group.AddValue(0x1772);
            ConfigParametr parametr = new ConfigParametr(0x1691, ParameterAccessType.ReadWrite, -1, "0.0.1.0.0.255");
            parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CLcdGenItem.ReadValueCDWin);
            parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(CLcdGenItem.WriteValueCDWin);
            parametr.AddEditor(AddEditor(editor));
            group.AddParametr(parametr);
            AddGroup(group);
        }

        /// <summary>
        /// The time a window is shown in list n (the parameter; seconds) and the tariffs list n
        /// shows, as CLcdGenItem's.
        /// </summary>
        private static unsafe void ReadValueWTI(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.ReadItem(Session, ConfigItemLcdGroups.TimesObis, configRequest.ParameterID));
        }

        private static unsafe void WriteValueWTI(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.WriteItem(Session, ConfigItemLcdGroups.TimesObis, configRequest.ParameterID, CfgValue.GetLong(configRequest.GetValue(0)));
        }

        private static unsafe void ReadValueWTR(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* value = configRequest.GetValue(0);
            if (value != null)
                ShowBufferWTR((int)CfgValue.ReadItem(Session, ConfigItemLcdGroups.TariffsObis, configRequest.ParameterID), value);
        }

        private static unsafe void WriteValueWTR(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.WriteItem(Session, ConfigItemLcdGroups.TariffsObis, configRequest.ParameterID, GetBufferWTR(configRequest.GetValue(0)));
        }

        public CItem_x07_LcdGen(int idItem, int captId, bool visible) : base()
        {
            bool bCreate = false;

            try
            {
                // Init must come first. The three groups are added in the order they are called.
                Init(idItem, captId, visible);

                AddCDWinGr();
                AddWTIGroup();
                AddWTRGroup();
                bCreate = true;
            }
            finally
            {
                if (bCreate == false)
                    base.Dispose(true);
            }
        }

        private unsafe void AddWTIGroup()
        {
            // The names do not follow the ids: confPar_WIT_2 is 5788 and confPar_WTI_1 is 5789.
            // 5788 is added to the group first.
            ConfigParametr confPar_WTI_1, confPar_WIT_2;
            ConfigGroup confGr_WTI = new ConfigGroup(5787);
            confGr_WTI.AddValue(6002);
            //
            int wtiEditor;
            // Text editor built with arguments 5 and 30. Both WTI parameters share it through one
            // id.
            ConfigCustomEditorText wti_cyrillic = new ConfigCustomEditorText(5, 30);
            wtiEditor = AddEditor(wti_cyrillic);

            confPar_WIT_2 = new ConfigParametr(5788, ParameterAccessType.ReadWrite, 0, "");
            confPar_WIT_2.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueWTI);
            confPar_WIT_2.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueWTI);
            confPar_WIT_2.AddEditor(wtiEditor);
            confGr_WTI.AddParametr(confPar_WIT_2);

            confPar_WTI_1 = new ConfigParametr(5789, ParameterAccessType.ReadWrite, 0, "");
            confPar_WTI_1.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueWTI);
            confPar_WTI_1.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueWTI);
            confPar_WTI_1.AddEditor(wtiEditor);
            confGr_WTI.AddParametr(confPar_WTI_1);
            //  
            this.AddGroup(confGr_WTI);
        }
        private unsafe void AddWTRGroup()
        {
            ConfigParametr confPar_WTR_1, confPar_WTR_2;
            ConfigGroup confGr_WTR = new ConfigGroup(5880);
            confGr_WTR.AddValue(6004);
            //
            int wtrEditor;
            // Four-choice editor using captions 5881 to 5884, each with value 1. Both WTR
            // parameters share it.
            ConfigCustomEditorStringV wtr_sensor = new ConfigCustomEditorStringV();

            for (int sens = 0; sens < 4; sens++)
                wtr_sensor.AddItem(5881 + sens, 1);

            wtrEditor = AddEditor(wtr_sensor);

            // The parameter ids 5798 and 5799 are separate from the editor caption ids 5881 to
            // 5884.
            confPar_WTR_1 = new ConfigParametr(5798, ParameterAccessType.ReadWrite, 0, "");
            confPar_WTR_1.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueWTR);
            confPar_WTR_1.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueWTR);
            confPar_WTR_1.AddEditor(wtrEditor);
            confGr_WTR.AddParametr(confPar_WTR_1);

            confPar_WTR_2 = new ConfigParametr(5799, ParameterAccessType.ReadWrite, 0, "");
            confPar_WTR_2.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueWTR);
            confPar_WTR_2.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueWTR);
            confPar_WTR_2.AddEditor(wtrEditor);
            confGr_WTR.AddParametr(confPar_WTR_2);
            //

            this.AddGroup(confGr_WTR);
        }

        /// <summary>
        /// Unpacks val into one byte per bit, least significant bit first, for BitCount bytes. For
        /// example, val 5 with BitCount 3 writes 1, 0, 1. Bits at BitCount and above are dropped.
        /// The data buffer must hold at least BitCount bytes.
        /// </summary>
        static unsafe void ShowBufferWTR(int val, VALUE* valueAuto)
        {
            Byte* value_ptr = (Byte*)valueAuto->data;
            for (uint i = 0; i < valueAuto->BitCount; i++)
                *(value_ptr + i) = (Byte)((val >> (int)i) & 1);
            // Marks the value as filled so that it is displayed.
            valueAuto->isShow = 1;
        }
        /// <summary>
        /// The reverse of ShowBufferWTR: it packs one byte per bit back into an int, least
        /// significant bit first. For example, the bytes 1, 0, 1 give 1 + 0 + 4 = 5. When BitCount
        /// is 0, the result is 0.
        /// </summary>
        static unsafe int GetBufferWTR(VALUE* valueAuto)
        {
            int magnit_12 = 0;
            int magnit_24 = 0;
            int wtr = 0;
            Byte* value_ptr = (Byte*)valueAuto->data;
            uint i;
            // Even positions add to magnit_12 and odd positions add to magnit_24. The sum is the
            // same as shifting each byte into place. The bytes are expected to be 0 or 1, because
            // larger bytes would spill into the neighbouring bits.
            for (i = 0; (uint)i + 1 < (uint)valueAuto->BitCount; i += 2)
            {
                magnit_12 += (*(value_ptr + i)) << (int)i;
                magnit_24 += (*(value_ptr + i + 1)) << ((int)i + 1);
            }
            // When BitCount is odd, the last position has no pair and is added on its own.
            if ((uint)i < (uint)valueAuto->BitCount)
                wtr = (*(value_ptr + i)) << (int)i;
            return magnit_24 + magnit_12 + wtr;
        }
    }


    /// <summary>
    /// The host's group, multiplier and quantity of a measuring channel (MC_INFO) that a profile
    /// object names; the numbers are those PrfObject gives (group 3, kilo 10, no quantity 0).
    /// </summary>
    public enum PQGROUPES { PROFILE = 3 }
    public enum PQMSUS { NONE = 0, KILO = 10 }
    public enum PqTypes { NONE = 0 }

    /// <summary>
    /// Константы для формирования профайлов.
    /// </summary>
    public class PrfDataObject
    {
        public CosemConst.CosemObjectM CosemObj;
        public int AttrIndex;
        public PQGROUPES Group;
        public PQMSUS Kilo;

        public PqTypes Pqtype;

        public PrfDataObject()
        {
        }
        /// <summary>
        /// Sets all five fields. An instance made with the empty constructor keeps null and default
        /// values until the fields are assigned.
        /// </summary>
        public static PrfDataObject Create(CosemConst.CosemObjectM obj, int attrIndex, PQGROUPES group, PQMSUS kilo, PqTypes pqtype)
        {
            PrfDataObject pqObj = new PrfDataObject();
            pqObj.CosemObj = obj;
            pqObj.Group = group;
            pqObj.Kilo = kilo;
            pqObj.Pqtype = pqtype;
            pqObj.AttrIndex = attrIndex;
            return pqObj;
        }
    }
    /// <summary>
    /// Константы для формирования профайлов.
    /// </summary>
    public class PrfDataObjects
    {
        //////////////////
        //////////////////
        /// <summary>
        /// Энергия  A+.
        /// </summary>
        public static PrfDataObject ENERGY_P_PLUS;
        /// <summary>
        /// Энергия  А-.
        /// </summary>
        public static PrfDataObject ENERGY_P_MINUS;
        /// <summary>
        /// Энергия R+.
        /// </summary>
        public static PrfDataObject ENERGY_Q_PLUS;
        /// <summary>
        /// Энергия R-.
        /// </summary>
        public static PrfDataObject ENERGY_Q_MINUS;
        /// <summary>
        /// Энергия S+.
        /// </summary>
        public static PrfDataObject ENERGY_S_PLUS;
        /// <summary>
        /// Энергия S-.
        /// </summary>
        public static PrfDataObject ENERGY_S_MINUS;
        //////////////////
        //////////////////
        /// <summary>
        /// Минимальная частота сети.
        /// </summary>
        public static PrfDataObject FREQU_MIN;
        /// <summary>
        /// Средняя частота сети.
        /// </summary>
        public static PrfDataObject FREQU_MID;
        /// <summary>
        /// Средняя значимая частота сети.
        /// </summary>
        public static PrfDataObject FREQU_MID_KV;
        /// <summary>
        /// Максимальная частота сети.
        /// </summary>
        public static PrfDataObject FREQU_MAX;
        //////////////////
        /// <summary>
        /// Минимальное действующее значение напряжения L1.
        /// </summary>
        public static PrfDataObject VOLTA_MIN_L1;
        /// <summary>
        /// Cреднее действующее значение напряжения L1.
        /// </summary>
        public static PrfDataObject VOLTA_MID_L1;
        /// <summary>
        /// Среднее значимое действующее значение напряжения L1.
        /// </summary>
        public static PrfDataObject VOLTA_MID_KV_L1;
        /// <summary>
        /// Максимальное действующее значение напряжения L1.
        /// </summary>
        public static PrfDataObject VOLTA_MAX_L1;
        //////////////////
        /// <summary>
        /// Минимальное действующее значение напряжения L2.
        /// </summary>
        public static PrfDataObject VOLTA_MIN_L2;
        /// <summary>
        /// Cреднее действующее значение напряжения L2.
        /// </summary>
        public static PrfDataObject VOLTA_MID_L2;
        /// <summary>
        /// Среднее значимое действующее значение напряжения L2.
        /// </summary>
        public static PrfDataObject VOLTA_MID_KV_L2;
        /// <summary>
        /// Максимальное действующее значение напряжения L2.
        /// </summary>
        public static PrfDataObject VOLTA_MAX_L2;
        //////////////////
        /// <summary>
        /// Минимальное действующее значение напряжения L3.
        /// </summary>
        public static PrfDataObject VOLTA_MIN_L3;
        /// <summary>
        /// Cреднее действующее значение напряжения L3.
        /// </summary>
        public static PrfDataObject VOLTA_MID_L3;
        /// <summary>
        /// Среднее значимое действующее значение напряжения L3.
        /// </summary>
        public static PrfDataObject VOLTA_MID_KV_L3;
        /// <summary>
        /// Максимальное действующее значение напряжения L3.
        /// </summary>
        public static PrfDataObject VOLTA_MAX_L3;
        //////////////////
        //////////////////
        /// <summary>
        /// Минимальное действующее значение силы тока L1.
        /// </summary>
        public static PrfDataObject CURRE_MIN_L1;
        /// <summary>
        /// Cреднее действующее значение силы тока L1.
        /// </summary>
        public static PrfDataObject CURRE_MID_L1;
        /// <summary>
        /// Среднее значимое действующее значение силы тока L1.
        /// </summary>
        public static PrfDataObject CURRE_MID_KV_L1;
        /// <summary>
        /// Максимальное действующее значение силы тока L1.
        /// </summary>
        public static PrfDataObject CURRE_MAX_L1;
        //////////////////
        /// <summary>
        /// Минимальное действующее значение силы тока L2.
        /// </summary>
        public static PrfDataObject CURRE_MIN_L2;
        /// <summary>
        /// Cреднее действующее значение силы тока L2.
        /// </summary>
        public static PrfDataObject CURRE_MID_L2;
        /// <summary>
        /// Среднее значимое действующее значение силы тока L2.
        /// </summary>
        public static PrfDataObject CURRE_MID_KV_L2;
        /// <summary>
        /// Максимальное действующее значение силы тока L2.
        /// </summary>
        public static PrfDataObject CURRE_MAX_L2;
        //////////////////
        //////////////////
        /// <summary>
        /// Минимальное действующее значение силы тока L3.
        /// </summary>
        public static PrfDataObject CURRE_MIN_L3;
        /// <summary>
        /// Cреднее действующее значение силы тока L3.
        /// </summary>
        public static PrfDataObject CURRE_MID_L3;
        /// <summary>
        /// Среднее значимое действующее значение силы тока L3.
        /// </summary>
        public static PrfDataObject CURRE_MID_KV_L3;
        /// <summary>
        /// Максимальное действующее значение силы тока L3.
        /// </summary>
        public static PrfDataObject CURRE_MAX_L3;

        //////////////////
        /// <summary>
        /// Минимальное значение коэффициента мощности.
        /// </summary>        
        public static PrfDataObject COS_MIN;
        /// <summary>
        /// Cреднее значение коэффициента мощности.
        /// </summary>
        public static PrfDataObject COS_MID;
        /// <summary>
        /// Cреднее значимое значение коэффициента мощности.
        /// </summary>
        public static PrfDataObject COS_MID_KV;
        /// <summary>
        /// Максимальное значение коэффициента мощности.
        /// </summary>
        public static PrfDataObject COS_MAX;
        //////////////////
        /// <summary>
        /// Минимальное значение коэффициента мощности L1.
        /// </summary>        
        public static PrfDataObject COS_MIN_L1;
        /// <summary>
        /// Cреднее значение коэффициента мощности L1.
        /// </summary>
        public static PrfDataObject COS_MID_L1;
        /// <summary>
        /// Cреднее значимое значение коэффициента мощности L1.
        /// </summary>
        public static PrfDataObject COS_MID_KV_L1;
        /// <summary>
        /// Максимальное значение коэффициента мощности L1.
        /// </summary>
        public static PrfDataObject COS_MAX_L1;
        //////////////////
        /// <summary>
        /// Минимальное значение коэффициента мощности L2.
        /// </summary>        
        public static PrfDataObject COS_MIN_L2;
        /// <summary>
        /// Cреднее значение коэффициента мощности L2.
        /// </summary>
        public static PrfDataObject COS_MID_L2;
        /// <summary>
        /// Cреднее значимое значение коэффициента мощности L2.
        /// </summary>
        public static PrfDataObject COS_MID_KV_L2;
        /// <summary>
        /// Максимальное значение коэффициента мощности L2.
        /// </summary>
        public static PrfDataObject COS_MAX_L2;
        //////////////////
        //////////////////
        /// <summary>
        /// Минимальное значение коэффициента мощности L3.
        /// </summary>        
        public static PrfDataObject COS_MIN_L3;
        /// <summary>
        /// Cреднее значение коэффициента мощности L3.
        /// </summary>
        public static PrfDataObject COS_MID_L3;
        /// <summary>
        /// Cреднее значимое значение коэффициента мощности L3.
        /// </summary>
        public static PrfDataObject COS_MID_KV_L3;
        /// <summary>
        /// Максимальное значение коэффициента мощности L3.
        /// </summary>
        public static PrfDataObject COS_MAX_L3;

        //////////////////
        //////////////////
        /// <summary>
        /// Минимальное мощностей P.
        /// </summary>
        public static PrfDataObject POWER_P_MIN;
        /// <summary>
        /// Cреднее мощностей P.
        /// </summary>
        public static PrfDataObject POWER_P_MID;
        /// <summary>
        /// Максимальное мощностей P.
        /// </summary>
        public static PrfDataObject POWER_P_MAX;
        /// <summary>
        /// Cреднее значимое мощностей P.
        /// </summary>
        public static PrfDataObject POWER_P_MID_KV;
        //////////////////
        /// <summary>
        /// Минимальное мощностей P L1.
        /// </summary>
        public static PrfDataObject POWER_P_MIN_L1;
        /// <summary>
        /// Cреднее мощностей P L1.
        /// </summary>
        public static PrfDataObject POWER_P_MID_L1;
        /// <summary>
        /// Cреднее значимое мощностей P L1.
        /// </summary>
        public static PrfDataObject POWER_P_MID_KV_L1;
        /// <summary>
        /// Максимальное мощностей P L1.
        /// </summary>
        public static PrfDataObject POWER_P_MAX_L1;
        //////////////////
        /// <summary>
        /// Минимальное мощностей P L2.
        /// </summary>
        public static PrfDataObject POWER_P_MIN_L2;
        /// <summary>
        /// Cреднее мощностей P L2.
        /// </summary>
        public static PrfDataObject POWER_P_MID_L2;
        /// <summary>
        /// Cреднее значимое мощностей P L2.
        /// </summary>
        public static PrfDataObject POWER_P_MID_KV_L2;
        /// <summary>
        /// Максимальное мощностей P L2.
        /// </summary>
        public static PrfDataObject POWER_P_MAX_L2;
        //////////////////
        //////////////////
        /// <summary>
        /// Минимальное мощностей P L3.
        /// </summary>
        public static PrfDataObject POWER_P_MIN_L3;
        /// <summary>
        /// Cреднее мощностей P L3.
        /// </summary>
        public static PrfDataObject POWER_P_MID_L3;
        /// <summary>
        /// Cреднее значимое словарь мощностей P L3.
        /// </summary>
        public static PrfDataObject POWER_P_MID_KV_L3;
        /// <summary>
        /// Максимальное мощностей P L3.
        /// </summary>
        public static PrfDataObject POWER_P_MAX_L3;
        //////////////////
        //////////////////
        //////////////////
        /// <summary>
        /// Минимальное мощностей Q.
        /// </summary>
        public static PrfDataObject POWER_Q_MIN;
        /// <summary>
        /// Cреднее мощностей Q.
        /// </summary>
        public static PrfDataObject POWER_Q_MID;
        /// <summary>
        /// Cреднее значимое мощностей Q.
        /// </summary>
        public static PrfDataObject POWER_Q_MID_KV;
        /// <summary>
        /// Максимальное мощностей Q.
        /// </summary>
        public static PrfDataObject POWER_Q_MAX;
        //////////////////
        /// <summary>
        /// Минимальное мощностей Q L1.
        /// </summary>
        public static PrfDataObject POWER_Q_MIN_L1;
        /// <summary>
        /// Cреднее мощностей Q L1.
        /// </summary>
        public static PrfDataObject POWER_Q_MID_L1;
        /// <summary>
        /// Cреднее значимое словарь мощностей Q L1.
        /// </summary>
        public static PrfDataObject POWER_Q_MID_KV_L1;
        /// <summary>
        /// Максимальное мощностей Q L1.
        /// </summary>
        public static PrfDataObject POWER_Q_MAX_L1;
        //////////////////
        /// <summary>
        /// Минимальное мощностей Q L2.
        /// </summary>
        public static PrfDataObject POWER_Q_MIN_L2;
        /// <summary>
        /// Cреднее мощностей Q L2.
        /// </summary>
        public static PrfDataObject POWER_Q_MID_L2;
        /// <summary>
        /// Cреднее значимое словарь мощностей Q L2.
        /// </summary>
        public static PrfDataObject POWER_Q_MID_KV_L2;
        /// <summary>
        /// Максимальное мощностей Q L2.
        /// </summary>
        public static PrfDataObject POWER_Q_MAX_L2;
        //////////////////
        //////////////////
        /// <summary>
        /// Минимальное мощностей Q L3.
        /// </summary>
        public static PrfDataObject POWER_Q_MIN_L3;
        /// <summary>
        /// Cреднее мощностей Q L3.
        /// </summary>
        public static PrfDataObject POWER_Q_MID_L3;
        /// <summary>
        /// Cреднее значимое словарь мощностей Q L3.
        /// </summary>
        public static PrfDataObject POWER_Q_MID_KV_L3;
        /// <summary>
        /// Максимальное мощностей Q L3.
        /// </summary>
        public static PrfDataObject POWER_Q_MAX_L3;

        //////////////////
        //////////////////
        //////////////////
        /// <summary>
        /// Минимальная полная мощность S.
        /// </summary>
        public static PrfDataObject POWER_FULL_MIN;
        /// <summary>
        /// Cреднее полная мощность S.
        /// </summary>
        public static PrfDataObject POWER_FULL_MID;
        /// <summary>
        /// Максимальная полная мощность S.
        /// </summary>
        public static PrfDataObject POWER_FULL_MAX;
        /// <summary>
        /// Cреднее значимое полная мощность S.
        /// </summary>
        public static PrfDataObject POWER_FULL_MID_KV;
        //////////////////
        /// <summary>
        /// Минимальная полная мощность S L1.
        /// </summary>
        public static PrfDataObject POWER_FULL_MIN_L1;
        /// <summary>
        /// Cреднее полная мощность S L1.
        /// </summary>
        public static PrfDataObject POWER_FULL_MID_L1;
        /// <summary>
        /// Cреднее значимое полная мощность S L1.
        /// </summary>
        public static PrfDataObject POWER_FULL_MID_KV_L1;
        /// <summary>
        /// Максимальная полная мощность S L1.
        /// </summary>
        public static PrfDataObject POWER_FULL_MAX_L1;
        //////////////////
        /// <summary>
        /// Минимальная полная мощность S L2.
        /// </summary>
        public static PrfDataObject POWER_FULL_MIN_L2;
        /// <summary>
        /// Cреднее полная мощность S L2.
        /// </summary>
        public static PrfDataObject POWER_FULL_MID_L2;
        /// <summary>
        /// Cреднее значимое полная мощность S L2.
        /// </summary>
        public static PrfDataObject POWER_FULL_MID_KV_L2;
        /// <summary>
        /// Максимальная полная мощность S L2.
        /// </summary>
        public static PrfDataObject POWER_FULL_MAX_L2;
        //////////////////
        //////////////////
        //////////////////
        /// <summary>
        /// Минимальная полная мощность S L3.
        /// </summary>
        public static PrfDataObject POWER_FULL_MIN_L3;
        /// <summary>
        /// Cреднее полная мощность S L3.
        /// </summary>
        public static PrfDataObject POWER_FULL_MID_L3;
        /// <summary>
        /// Cреднее значимое полная мощность S L3.
        /// </summary>
        public static PrfDataObject POWER_FULL_MID_KV_L3;
        /// <summary>
        /// Максимальная полная мощность S L3.
        /// </summary>
        public static PrfDataObject POWER_FULL_MAX_L3;
        //////////////////
        //////////////////
        //////////////////
        /// <summary>
        /// Энергия P+ на фаза L1.
        /// </summary>
        public static PrfDataObject ENERGY_P_PLUS_L1;
        /// <summary>
        /// Энергия P+ на фаза L2.
        /// </summary>
        public static PrfDataObject ENERGY_P_PLUS_L2;
        /// <summary>
        /// Энергия P+ на фаза L3.
        /// </summary>
        public static PrfDataObject ENERGY_P_PLUS_L3;

        /// <summary>
        /// Энергия P- на фаза L1.
        /// </summary>
        public static PrfDataObject ENERGY_P_MINUS_L1;
        /// <summary>
        /// Энергия P- на фаза L2.
        /// </summary>
        public static PrfDataObject ENERGY_P_MINUS_L2;
        /// <summary>
        /// Энергия P- на фаза L3.
        /// </summary>
        public static PrfDataObject ENERGY_P_MINUS_L3;
        //////////////////

        /// <summary>
        /// Энергия Q+ на фаза L1.
        /// </summary>
        public static PrfDataObject ENERGY_Q_PLUS_L1;
        /// <summary>
        /// Энергия Q+ на фаза L2.
        /// </summary>
        public static PrfDataObject ENERGY_Q_PLUS_L2;
        /// <summary>
        /// Энергия Q+ на фаза L3.
        /// </summary>
        public static PrfDataObject ENERGY_Q_PLUS_L3;

        /// <summary>
        /// Энергия Q- на фаза L1.
        /// </summary>
        public static PrfDataObject ENERGY_Q_MINUS_L1;
        /// <summary>
        /// Энергия Q- на фаза L2.
        /// </summary>
        public static PrfDataObject ENERGY_Q_MINUS_L2;
        /// <summary>
        /// Энергия Q- на фаза L3.
        /// </summary>
        public static PrfDataObject ENERGY_Q_MINUS_L3;
        //////////////////
        /// <summary>
        /// Энергия S+ на фаза L1.
        /// </summary>
        public static PrfDataObject ENERGY_S_PLUS_L1;
        /// <summary>
        /// Энергия S+ на фаза L2.
        /// </summary>
        public static PrfDataObject ENERGY_S_PLUS_L2;
        /// <summary>
        /// Энергия S+ на фаза L3.
        /// </summary>
        public static PrfDataObject ENERGY_S_PLUS_L3;

        /// <summary>
        /// Энергия S- на фаза L1.
        /// </summary>
        public static PrfDataObject ENERGY_S_MINUS_L1;
        /// <summary>
        /// Энергия S- на фаза L2.
        /// </summary>
        public static PrfDataObject ENERGY_S_MINUS_L2;
        /// <summary>
        /// Энергия S- на фаза L3.
        /// </summary>
        public static PrfDataObject ENERGY_S_MINUS_L3;
        //////////////////
        //////////////////
        /// <summary>
        /// Cреднее мощностей P по энергиям P+.
        /// </summary>
        public static PrfDataObject POWER_P_FROM_EN;
        /// <summary>
        /// Cреднее мощностей P по энергиям P-.
        /// </summary>
        public static PrfDataObject POWER_P_MINUS_FROM_EN;
        /// <summary>
        /// Cреднее мощностей Q по энергиям Q+.
        /// </summary>
        public static PrfDataObject POWER_Q_FROM_EN;
        /// <summary>
        /// Cреднее мощностей Q по энергиям Q-.
        /// </summary>
        public static PrfDataObject POWER_Q_MINUS_FROM_EN;
        /// <summary>
        /// Cреднее мощностей S по энергиям S+.
        /// </summary>
        public static PrfDataObject POWER_S_PLUS;
        /// <summary>
        /// Cреднее мощностей S по энергиям S-.
        /// </summary>
        public static PrfDataObject POWER_S_MINUS;
        //////////////////
        /// <summary>
        /// Cреднее мощностей P на L1 по энергиям P+.
        /// </summary>
        public static PrfDataObject POWER_P_FROM_EN_L1;
        /// <summary>
        /// Cреднее мощностей P на L1 по энергиям P-.
        /// </summary>
        public static PrfDataObject POWER_P_MINUS_FROM_EN_L1;
        /// <summary>
        /// Cреднее мощностей Q на L1 по энергиям Q+.
        /// </summary>
        public static PrfDataObject POWER_Q_FROM_EN_L1;
        /// <summary>
        /// Cреднее мощностей Q на L1 по энергиям Q-.
        /// </summary>
        public static PrfDataObject POWER_Q_MINUS_FROM_EN_L1;
        /// <summary>
        /// Cреднее мощностей S на L1 по энергиям S+.
        /// </summary>
        public static PrfDataObject POWER_S_PLUS_L1;
        /// <summary>
        /// Cреднее мощностей S на L1 по энергиям S-.
        /// </summary>
        public static PrfDataObject POWER_S_MINUS_L1;
        //////////////////
        /// <summary>
        /// Cреднее мощностей P на L2 по энергиям P+.
        /// </summary>
        public static PrfDataObject POWER_P_FROM_EN_L2;
        /// <summary>
        /// Cреднее мощностей P на L2 по энергиям P-.
        /// </summary>
        public static PrfDataObject POWER_P_MINUS_FROM_EN_L2;
        /// <summary>
        /// Cреднее мощностей Q на L2 по энергиям Q+.
        /// </summary>
        public static PrfDataObject POWER_Q_FROM_EN_L2;
        /// <summary>
        /// Cреднее мощностей Q на L2 по энергиям Q-.
        /// </summary>
        public static PrfDataObject POWER_Q_MINUS_FROM_EN_L2;
        /// <summary>
        /// Cреднее мощностей S на L2 по энергиям S+.
        /// </summary>
        public static PrfDataObject POWER_S_PLUS_L2;
        /// <summary>
        /// Cреднее мощностей S на L2 по энергиям S-.
        /// </summary>
        public static PrfDataObject POWER_S_MINUS_L2;
        //////////////////
        //////////////////
        /// <summary>
        /// Cреднее мощностей P на L3 по энергиям P+.
        /// </summary>
        public static PrfDataObject POWER_P_FROM_EN_L3;
        /// <summary>
        /// Cреднее мощностей P на L3 по энергиям P-.
        /// </summary>
        public static PrfDataObject POWER_P_MINUS_FROM_EN_L3;
        /// <summary>
        /// Cреднее мощностей Q на L3 по энергиям Q+.
        /// </summary>
        public static PrfDataObject POWER_Q_FROM_EN_L3;
        /// <summary>
        /// Cреднее мощностей Q на L3 по энергиям Q-.
        /// </summary>
        public static PrfDataObject POWER_Q_MINUS_FROM_EN_L3;
        /// <summary>
        /// Cреднее мощностей S на L3 по энергиям S+.
        /// </summary>
        public static PrfDataObject POWER_S_PLUS_L3;
        /// <summary>
        /// Cреднее мощностей S на L3 по энергиям S-.
        /// </summary>
        public static PrfDataObject POWER_S_MINUS_L3;

        /// <summary>
        /// Like every static field in this class, this is not assigned here and stays null until
        /// set elsewhere.
        /// </summary>
        public static PrfDataObject PRF_OFF;

        /// <summary>
        /// All members are static, so instances of this class hold no state.
        /// </summary>
        public PrfDataObjects()
        {
        }
    }
}
