/*
 * Builds a configuration page for an automatic display list with a tariff group and an energy
 * group. The tariff group's single parameter packs eleven on/off choices into one word, stored as
 * item 0 at ConfigItemLcdGroups.TariffsObis. ShowBufferWTR unpacks that word for the editor and
 * GetBufferWTR packs it back. Each energy parameter reads and writes one item at
 * ConfigItemLcdGroups.EnergiesObis, indexed by the request's ParameterID. Window parameters made
 * by CreateWinParametrAuto use their Tag as the item index instead.
 */
using Zaltetra;
using System.Collections.Generic;
using Zaltetra.Config;
using dlms_vers;

namespace dlms_vers_v3
{
    partial class ConfigItemLcdAuto : ConfigItem
    {
        private static List<int> _readValueList;
        /// <summary>
        /// Static, so every instance shares it: each constructor replaces it with a new empty list,
        /// and CreateWinParametrAuto appends each window parameter's Tag.
        /// </summary>
        private static List<int> _idValueList;
        private static int _lastWriteParameterIndex;

        /// <summary>
        /// The automatic display list's page: the tariffs it shows and its energies.
        /// </summary>
        public ConfigItemLcdAuto(int idItem, int captionId, bool visible)
        {
            // Becomes true only after both groups are built; if any step throws, finally disposes
            // the item and the exception propagates.
            bool success = false;
            try
            {
                Init(idItem, captionId, visible);
                // Created before the groups are added; CreateWinParametrAuto appends to it.
                _idValueList = new List<int>();
                AddTarifGroup();
                AddEnergyGroup();
                success = true;
            }
            finally
            {
                if (!success)
                    Dispose(true);
            }
        }

        /// <summary>
        /// A window's place in the list (its item, the parameter's Tag, of the display's windows
        /// array); the tariffs the list shows (item 0 of ConfigItemLcdGroups.TariffsObis, as
        /// WTR flags) and its energies (ConfigItemLcdGroups.EnergiesObis, by parameter).
        /// </summary>
        private static unsafe void ReadValueAuto(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.ReadItem(Session, sender.ObisCode, sender.Tag));
        }

        private static unsafe void WriteValueAuto(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.WriteItem(Session, sender.ObisCode, sender.Tag, CfgValue.GetLong(configRequest.GetValue(0)));
        }

        /// <summary>
        /// Skips a missing value; otherwise it unpacks the stored word into the editor's eleven
        /// flag bytes.
        /// </summary>
        private static unsafe void ReadValueWTR(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* value = configRequest.GetValue(0);
            if (value != null)
                ShowBufferWTR((int)CfgValue.ReadItem(Session, ConfigItemLcdGroups.TariffsObis, 0), value);
        }

        private static unsafe void WriteValueWTR(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Packing rebuilds the whole word, so bits 8 to 12 are written as 0.
            CfgValue.WriteItem(Session, ConfigItemLcdGroups.TariffsObis, 0, GetBufferWTR(configRequest.GetValue(0)));
        }

        private static unsafe void ReadValueEnergy(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // The request's ParameterID is used directly as the item index, so the order of
            // parameters in AddEnergyGroup fixes which item each one edits.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.ReadItem(Session, ConfigItemLcdGroups.EnergiesObis, configRequest.ParameterID));
        }

        private static unsafe void WriteValueEnergy(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.WriteItem(Session, ConfigItemLcdGroups.EnergiesObis, configRequest.ParameterID, CfgValue.GetLong(configRequest.GetValue(0)));
        }

        private unsafe void CreateWinParametrAuto(int captionId, int writeGroupNumber, int editor, ConfigGroup group)
        {
            ConfigParametr configParametr = new ConfigParametr(captionId, ParameterAccessType.ReadWrite, 0, "0.0.164.10.1.255");
            configParametr.OnRead += ReadValueAuto;
            configParametr.OnWrite += WriteValueAuto;
            configParametr.AddEditor(editor);
            // Tag carries the item index that ReadValueAuto and WriteValueAuto use for this
            // parameter.
            configParametr.Tag = writeGroupNumber;
            _idValueList.Add(writeGroupNumber);
            group.AddParametr(configParametr);
        }

        private int CreateEditorShowAlways()
        {
            ListEditor editorData = new ListEditor();
            editorData.AddItem(5499, 1);
            return AddEditor(editorData);
        }

        private int CreateEditorShow()
        {
            ListEditor editorData = new ListEditor();
            editorData.AddItem(5498, 0);
            editorData.AddItem(5499, 1);
            return AddEditor(editorData);
        }

        private unsafe void AddTarifGroup()
        {
            ConfigGroup configGroup = new ConfigGroup(5894);
            configGroup.AddValue(6004);
            AddGroup(configGroup);

            // Eleven flags in slot order: captions 5881 to 5888 for slots 0 to 7, then 5891 to
            // 5893 for slots 8 to 10, the order ShowBufferWTR and GetBufferWTR use.
            FlagsEditor tarifEditor = new FlagsEditor();
            for (int i = 0; i < 8; i++)
            {
                tarifEditor.AddItem(i + 5881, 1);
            }
            tarifEditor.AddItem(5891, 1);
            tarifEditor.AddItem(5892, 1);
            tarifEditor.AddItem(5893, 1);
            int editorIndex = AddEditor(tarifEditor);

            // The empty OBIS code is not read by the WTR handlers, which always address
            // TariffsObis.
            ConfigParametr configParametr = new ConfigParametr(5880, ParameterAccessType.ReadWrite, -1, "");
            configParametr.OnRead += ReadValueWTR;
            configParametr.OnWrite += WriteValueWTR;
            configParametr.AddEditor(editorIndex);
            configGroup.AddParametr(configParametr);
        }

        private unsafe void AddEnergyGroup()
        {
            ConfigGroup configGroup = new ConfigGroup(24181);
            AddGroup(configGroup);
            configGroup.AddValue(22485);

            // The first energy offers only value 1, so it cannot be switched off; the next three
            // use the two-choice 0/1 list.
            ListEditor showAlways = new ListEditor();
            showAlways.AddItem(5499, 1);
            int editorIndexAlways = AddEditor(showAlways);
            int editorIndex = CreateEditorShow();

            ConfigParametr configParametr = new ConfigParametr(24182, ParameterAccessType.ReadWrite, 1, "");
            configParametr.OnRead += ReadValueEnergy;
            configParametr.OnWrite += WriteValueEnergy;
            configParametr.AddEditor(editorIndexAlways);
            configGroup.AddParametr(configParametr);

            for (int i = 0; i < 3; i++)
            {
                ConfigParametr configParametr2 = new ConfigParametr(i + 24183, ParameterAccessType.ReadWrite, 1, "");
                configParametr2.OnRead += ReadValueEnergy;
                configParametr2.OnWrite += WriteValueEnergy;
                configParametr2.AddEditor(editorIndex);
                configGroup.AddParametr(configParametr2);
            }
        }

        /// <summary>
        /// Splits the word into one 0/1 byte per choice: bits 0 to 7 go to slots 0 to 7, and bits
        /// 13 to 15 go to slots 8 to 10. Bits 8 to 12 are dropped. For example, 0x8005 sets slots
        /// 0, 2 and 10. The value is marked present afterwards.
        /// </summary>
        private static unsafe void ShowBufferWTR(int val, VALUE* valueAuto)
        {
            byte* ptr = valueAuto->ValueServicePart;
            *(sbyte*)ptr = (sbyte)((byte)val & 1);
            *(sbyte*)(ptr + 1) = (sbyte)(val >> 1 & 1);
            *(sbyte*)(ptr + 2) = (sbyte)(val >> 2 & 1);
            *(sbyte*)(ptr + 3) = (sbyte)(val >> 3 & 1);
            *(sbyte*)(ptr + 4) = (sbyte)(val >> 4 & 1);
            *(sbyte*)(ptr + 5) = (sbyte)(val >> 5 & 1);
            *(sbyte*)(ptr + 6) = (sbyte)(val >> 6 & 1);
            *(sbyte*)(ptr + 7) = (sbyte)(val >> 7 & 1);
            *(sbyte*)(ptr + 8) = (sbyte)(val >> 13 & 1);
            *(sbyte*)(ptr + 9) = (sbyte)(val >> 14 & 1);
            *(sbyte*)(ptr + 10) = (sbyte)(val >> 15 & 1);
            valueAuto->HaveValue = 1;
        }

        /// <summary>
        /// Reads attribute 2 of the class 1 object at obisCode as an array of native VarValue
        /// entries and collects each entry's IntValue in order; a count of 0 returns an empty list.
        /// </summary>
        private unsafe static List<int> ReadValueToStruct(SESSION Session, string obisCode)
        {
            List<int> list = new List<int>();
            DLMSClasses* ptr = dlms_vers.Prot.dll.dlms_GetData(Session, obisCode, 1, 2);
            VarValue* ptr2 = ptr->val;
            uint num = 0;
            if (0u < ptr->countValue)
            {
                VarValue* ptr3 = ptr2;
                do
                {
                    list.Add((int)new VARVALUE_CS(*ptr3).IntValue);
                    num++;
                    ptr3++;
                }
                while (num < ptr->countValue);
            }
            return list;
        }

        private unsafe static int GetBufferWTR(VALUE* valueAuto)
        {
            byte* ptr = valueAuto->ValueServicePart;
            // Horner form: each step doubles and adds the next lower slot, so slots 7 down to 0
            // become bits 7 to 0. Each slot byte is taken to be 0 or 1.
            int num = ((((((*(ptr + 7) * 2 + *(ptr + 6)) * 2 + *(ptr + 5)) * 2 + *(ptr + 4)) * 2 + *(ptr + 3)) * 2 + *(ptr + 2)) * 2 + *(ptr + 1)) * 2 + *ptr;
            // Slots 10 to 8 form a 3-bit number shifted left by 13 (times 8192). With slots 0, 2
            // and 10 set, num is 5 and the result is 4 * 8192 + 5 = 0x8005, the inverse of
            // ShowBufferWTR.
            return ((*(ptr + 10) * 2 + *(ptr + 9)) * 2 + *(ptr + 8)) * 8192 + num;
        }
    }
}
