/*
 * Builds parts of an automatic display configuration page and converts between an integer flag
 * word and a per-flag byte buffer held by a native VALUE structure. The two static lists and the
 * write index are shared by every instance. CreateWinParametrAuto appends to _idValueList, so that
 * list must exist before it runs, and entries accumulate across calls. Native data is reached at
 * fixed byte offsets (24, 28, 32 and 40), with pointers read as 32-bit integers, so those layouts
 * must match the native side.
 */
using System.Collections.Generic;
using ZALTETRA_Config = Zaltetra.Config;

namespace dlms_vers_v3
{
    partial class ConfigItemLcdAuto:ZALTETRA_Config.ConfigItem
    {
        private static List<int> _readValueList;
        private static List<int> _idValueList;
        private static int _lastWriteParameterIndex;

        private void CreateWinParametrAuto(int captionId, int writeGroupNumber, int editor, ZALTETRA_Config.ConfigGroup group)
        {
            ZALTETRA_Config.ConfigParametr cPar;            
            // Every window parameter uses this same OBIS code; the parameters differ only by
            // caption, editor and Tag.
            cPar = new ZALTETRA_Config.ConfigParametr(captionId, ZALTETRA_Config.ParameterAccessType.ReadWrite, 0, "0.0.164.10.1.255");
            cPar.OnRead += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(ReadValueAuto);
            cPar.OnWrite += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(WriteValueAuto);
            cPar.AddEditor(editor);
            cPar.Tag = writeGroupNumber;
            // The group number is kept both in the Tag and in the shared list, in the order the
            // parameters are created.
            _idValueList.Add(writeGroupNumber);
            group.AddParametr(cPar);
        }

        private int CreateEditorShowAlways()
        {
            ZALTETRA_Config.EditorYesNo yes;
            yes = new ZALTETRA_Config.EditorYesNo();
            yes.AddItem(5499, 1U);
            return AddEditor(yes);
        }

        private int CreateEditorShow()
        {
            ZALTETRA_Config.EditorYesNo yes;
            yes = new ZALTETRA_Config.EditorYesNo();
            yes.AddItem(5498, 0U);
            yes.AddItem(5499, 1U);
            return AddEditor(yes);
        }

        private void AddTarifGroup()
        {
            ZALTETRA_Config.ConfigGroup cGroup;
            ZALTETRA_Config.ConfigParametr cCfgP;
            ZALTETRA_Config.EditorCheckBoxs chkb;
            int i;
            int idx;
            cGroup = new ZALTETRA_Config.ConfigGroup(5894);
            cGroup.AddValue(6004);
            AddGroup(cGroup);
            chkb = new ZALTETRA_Config.EditorCheckBoxs();
            i = 0;
            do
            {
                // Items get captions 5881 to 5888 for the first eight flags, and two more follow,
                // giving ten checkboxes: the same count that ShowBufferWTR and GetBufferWTR
                // handle.
                chkb.AddItem(i + 5881, 1U);
                i++;
            }
            while (i < 8);
            chkb.AddItem(5891, 1U);
            chkb.AddItem(5896, 1U);
            idx = AddEditor(chkb);
            cCfgP = new ZALTETRA_Config.ConfigParametr(5880, ZALTETRA_Config.ParameterAccessType.ReadWrite, -1, "");
            cCfgP.OnRead += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(ReadValueWTR);
            cCfgP.OnWrite += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(WriteValueWTR);
            cCfgP.AddEditor(idx);
            cGroup.AddParametr(cCfgP);
        }

        private void AddEnergyGroup()
        {
            ZALTETRA_Config.ConfigParametr cCfgP;
            int i;
            ZALTETRA_Config.EditorYesNo yes;
            int idxShw, idxShwAlw;
            ZALTETRA_Config.ConfigGroup cGroup;
            cGroup = new ZALTETRA_Config.ConfigGroup(24181);
            AddGroup(cGroup);
            cGroup.AddValue(22485);
            yes = new ZALTETRA_Config.EditorYesNo();
            yes.AddItem(5499, 1U);
            idxShwAlw = AddEditor(yes);
            idxShw = CreateEditorShow();            
            // The first energy parameter uses the editor that offers only the value 1. The three
            // after it (captions 24183 to 24185) use the editor offering 0 and 1.
            cCfgP = new ZALTETRA_Config.ConfigParametr(24182, ZALTETRA_Config.ParameterAccessType.ReadWrite, 1, "");
            cCfgP.OnRead += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(ReadValueEnergy);
            cCfgP.OnWrite += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(WriteValueEnergy);
            cCfgP.AddEditor(idxShwAlw);
            cGroup.AddParametr(cCfgP);
            i = 0;
            do
            {
                cCfgP = new ZALTETRA_Config.ConfigParametr(i + 24183, ZALTETRA_Config.ParameterAccessType.ReadWrite, 1, "");
                cCfgP.OnRead += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(ReadValueEnergy);
                cCfgP.OnWrite += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(WriteValueEnergy);
                cCfgP.AddEditor(idxShw);
                cGroup.AddParametr(cCfgP);
                i++;
            }
            while (i < 3);
        }

        private static unsafe void ShowBufferWTR(int val, VALUE* valueAuto)
        {
            sbyte* tempBuf;
            tempBuf = (sbyte*)(*(int*)((byte*)valueAuto + 28));
            // Bits 0 to 7 fill bytes 0 to 7, bits 13 and 14 fill bytes 8 and 9, and all other bits
            // are dropped. For val = 8197 (bits 0, 2 and 13) the buffer becomes
            // 1,0,1,0,0,0,0,0,1,0.
            tempBuf[0] = (sbyte)((byte)val & 1);
            tempBuf[1] = (sbyte)((val>>1) & 1);
            tempBuf[2] = (sbyte)((val>>2) & 1);
            tempBuf[3] = (sbyte)((val>>3) & 1);
            tempBuf[4] = (sbyte)((val>>4) & 1);
            tempBuf[5] = (sbyte)((val>>5) & 1);
            tempBuf[6] = (sbyte)((val>>6) & 1);
            tempBuf[7] = (sbyte)((val>>7) & 1);
            tempBuf[8] = (sbyte)((val>>13) & 1);
            tempBuf[9] = (sbyte)((val>>14) & 1);            
            *(sbyte*)((byte*)valueAuto + 24) = 1;
        }

        private static unsafe List<int> ReadValueToStruct(SESSION Session, string obisCode)
        {
            DLMSClasses* dClass;
            int n;
            VarValue* vals;
            List<int> iVals;
            iVals = new List<int>();
            dClass = dlms_vers.Prot.dll.dlms_GetData(Session, obisCode, 1, 2);
            // The pointer at offset 32 is the array of returned values, and the count at offset 40
            // bounds the loop. A count of zero or less yields an empty list.
            vals = (VarValue*)*(int*)((byte*)dClass + 32);
            n = 0;
            if (n < *(int*)((byte*)dClass + 40))
            {
                do
                {
                    iVals.Add((int)new dlms_vers.VARVALUE_CS(vals[n]).IntValue);
                    n++;
                }
                while (n < *(int*)((byte*)dClass + 40));
            }
            return iVals;
        }

        private static unsafe int GetBufferWTR(VALUE* valueAuto)
        {
            int c1, c2;
            byte* tempVal;
            tempVal = (byte*)(*(int*)((byte*)valueAuto + 28));
            // Rebuilds the flag word from the ten bytes, each expected to be 0 or 1. Bytes 0 to 7
            // give bits 0 to 7 by doubling, and bytes 8 and 9 are scaled by 8192 into bits 13 and
            // 14. For example, the buffer 1,0,1,0,0,0,0,0,1,0 gives c1 = 5 and c2 = 8192, so 8197,
            // which is the inverse of ShowBufferWTR.
            c1 = (((((((tempVal[7] * 2 + tempVal[6]) * 2 + tempVal[5]) * 2 + tempVal[4]) * 2 + tempVal[3]) * 2 + tempVal[2]) * 2 + tempVal[1]) * 2 + tempVal[0]);
            c2 = (int)(tempVal[9] * 2 + tempVal[8]) * 8192;
            return c2 + c1;
        }
    }
}
