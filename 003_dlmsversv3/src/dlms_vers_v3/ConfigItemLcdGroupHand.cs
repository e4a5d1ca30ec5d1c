/*
 * Builds the page for the meter's manual display list: which tariffs it shows and which energies.
 * The tariff group has one parameter whose check table of 11 flags is packed into one integer and
 * stored as item 1 of ConfigItemLcdGroups.TariffsObis. The energy group has four parameters, each
 * read and written as the item of ConfigItemLcdGroups.EnergiesObis at its ParameterID.
 * GetBufferWTR and ShowBufferWTR convert between the flag buffer and the integer.
 */
using Zaltetra;
using System;
using System.Collections.Generic;
using static Zaltetra.Tools;
using Zaltetra.Config;

namespace dlms_vers_v3
{
    partial class ConfigItemLcdGroupHand:ConfigItem
    {
        static List<int> _readValueList;
        static List<int> _idValueList;
        static int _lastWriteParameterIndex;

        /// <summary>
        /// The manual display list's page: the tariffs it shows and its energies.
        /// </summary>
        public unsafe ConfigItemLcdGroupHand(Int32 idItem, Int32 captionId, bool visible)
        {
            // Set only when both groups are built; otherwise the finally block disposes the item
            // and the exception propagates.
            bool success = false;
            try
            {
                Init(idItem, captionId, visible);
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
        /// The tariffs the manual list shows (item 1 of ConfigItemLcdGroups.TariffsObis, as WTR
        /// flags) and its energies (ConfigItemLcdGroups.EnergiesObis, by parameter).
        /// </summary>
        static unsafe void ReadValueWTR(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* value = configRequest.GetValue(0);
            // With no value slot from the host, nothing is read.
            if (value != null)
                ShowBufferWTR((int)CfgValue.ReadItem(Session, ConfigItemLcdGroups.TariffsObis, 1), value);
        }

        static unsafe void WriteValueWTR(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.WriteItem(Session, ConfigItemLcdGroups.TariffsObis, 1, GetBufferWTR(configRequest.GetValue(0)));
        }

        static unsafe void ReadValueEnergy(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.ReadItem(Session, ConfigItemLcdGroups.EnergiesObis, configRequest.ParameterID));
        }

        static unsafe void WriteValueEnergy(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.WriteItem(Session, ConfigItemLcdGroups.EnergiesObis, configRequest.ParameterID, CfgValue.GetLong(configRequest.GetValue(0)));
        }

        int CreateEditorGroupNumber()
        {
            ConfigEditorLookupTable tmpTable = new ConfigEditorLookupTable();
            tmpTable.AddItem(5498, 0);
            // Offers 0, then 2 to 15 with captions 5482 to 5495; 1 is not among the values.
            for (int i = 2; i < 16; i++)
            {
                tmpTable.AddItem(i + 5480, i);
            };

            return this.AddEditor(tmpTable);

        }

        int CreateEditorShowAlways()
        {
            ConfigEditorLookupTable tmpTable = new ConfigEditorLookupTable();
            tmpTable.AddItem(5499, 1);
            return this.AddEditor(tmpTable);

        }

        int CreateEditorShowNever()
        {
            ConfigEditorLookupTable tmpTable = new ConfigEditorLookupTable();
            tmpTable.AddItem(5498, 0);
            return this.AddEditor(tmpTable);
        }

        int CreateEditorShow()
        {
            ConfigEditorLookupTable tmpTable = new ConfigEditorLookupTable();
            tmpTable.AddItem(5498, 0);
            tmpTable.AddItem(5499, 1);
            return this.AddEditor(tmpTable);
        }

        unsafe void AddTarifGroup()
        {


            ConfigParametr Diactiv;

            ConfigEditorCheckTable EditorCheckTable = new ConfigEditorCheckTable();
            // Eleven flags, all with value 1; their order is the buffer order GetBufferWTR and
            // ShowBufferWTR use, the first eight as bits 0 to 7 and the last three as bits 13 to
            // 15.
            for (int i = 0; i < 8; i++)
            {
                EditorCheckTable.AddItem(i + 5881, 1);
            };
            EditorCheckTable.AddItem(5891, 1);
            EditorCheckTable.AddItem(5892, 1);
            EditorCheckTable.AddItem(5893, 1);
            int LookupTable = this.AddEditor(EditorCheckTable);
            ConfigGroup gr = new ConfigGroup(5895);
            gr.AddValue(6004);

            Diactiv = new ConfigParametr(5880, ParameterAccessType.ReadWrite, 0, "");
            Diactiv.OnRead += ReadValueWTR;
            Diactiv.OnWrite += WriteValueWTR;
            Diactiv.AddEditor(LookupTable);

            gr.AddParametr(Diactiv);

            this.AddGroup(gr);
        }

        unsafe void AddEnergyGroup()
        {
            ConfigParametr tmpParam;
            Int32 iCount;

            ConfigGroup Gr = new ConfigGroup(24190);
            this.AddGroup(Gr);
            Gr.AddValue(22485);
            // The first energy parameter's editor offers only the value 1; the three after it
            // offer 0 or 1.
            ConfigEditorLookupTable Editor2 = new ConfigEditorLookupTable();
            Editor2.AddItem(5499, 1);
            int LookupTable = AddEditor(Editor2);
            int LookupTable2 = CreateEditorShow();
            tmpParam = new ConfigParametr(24182, ParameterAccessType.ReadWrite, 1, "");
            tmpParam.OnRead += ReadValueEnergy;
            tmpParam.OnWrite += WriteValueEnergy;
            tmpParam.AddEditor(LookupTable);
            Gr.AddParametr(tmpParam);
            iCount = 0;
            do
            {
                // Parameters 24183 to 24185; with 24182 before them, the group holds four energy
                // items.
                tmpParam = new ConfigParametr((iCount + 24183), ParameterAccessType.ReadWrite, 1, "");
                tmpParam.OnRead += ReadValueEnergy;
                tmpParam.OnWrite += WriteValueEnergy;
                tmpParam.AddEditor(LookupTable2);
                Gr.AddParametr(tmpParam);
                iCount++;
            } while (iCount < 3);
        }

        static unsafe int GetBufferWTR(VALUE* valueAuto)
        {
            byte* buffer = (byte*)(valueAuto->buffer);
            // Each buffer byte is taken as one bit, bytes 0 to 7 as bits 0 to 7, built in Horner
            // form with byte 7 highest.
            int value = ((((((buffer[7] * 2 + buffer[6]) * 2 + buffer[5]) * 2 + buffer[4]) * 2 + buffer[3]) * 2 + buffer[2]) * 2 + buffer[1]) * 2 + buffer[0];
            // Bytes 8 to 10 land on bits 13 to 15 through the factor 8192. Example: flags 0, 2 and
            // 8 set give 1 + 4 + 8192 = 8197.
            return value + ((buffer[10] * 2 + buffer[9]) * 2 + buffer[8]) * 8192;
        }

        static unsafe void ShowBufferWTR(int val, VALUE* valueAuto)
        {
            // The inverse of GetBufferWTR: bits 0 to 7 go to bytes 0 to 7, and bits 13 to 15 to
            // bytes 8 to 10. Bits 8 to 12 have no byte, so they are not shown, and GetBufferWTR
            // returns them as 0.
            sbyte* buffer = (sbyte*)(valueAuto->buffer);
            buffer[0] = (SByte)(val & 1);
            buffer[1] = (SByte)(val >> 1 & 1);
            buffer[2] = (SByte)(val >> 2 & 1);
            buffer[3] = (SByte)(val >> 3 & 1);
            buffer[4] = (SByte)(val >> 4 & 1);
            buffer[5] = (SByte)(val >> 5 & 1);
            buffer[6] = (SByte)(val >> 6 & 1);
            buffer[7] = (SByte)(val >> 7 & 1);
            buffer[8] = (SByte)(val >> 13 & 1);
            buffer[9] = (SByte)(val >> 14 & 1);
            buffer[10] = (SByte)(val >> 15 & 1);
            // Marks the value as holding data once all eleven bytes are set.
            valueAuto->HaveValue = 1;
        }
    }
}
