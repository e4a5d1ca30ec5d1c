/*
 * Builds a display settings page of three yes/no parameters that all address the same OBIS code
 * and differ only in caption, editor and Tag. The read and write handlers use the Tag as the index
 * of an element in that object's value, so each parameter moves one element as a long. If building
 * fails, the finally block disposes the item and the exception propagates.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ZALTETRA_Config = Zaltetra.Config;

namespace dlms_vers_v3
{    
    partial class ConfigItemLcdBat_V10 : ZALTETRA_Config.ConfigItem
    {
        private static List<int> _readValueList;
        
        public unsafe ConfigItemLcdBat_V10(int idItem, int captionID, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            ZALTETRA_Config.ConfigParametr cParam, cParam2, cParam3;
            ZALTETRA_Config.ConfigGroup cGroup;
            int editYesNoOne, editEnaDis;
            ZALTETRA_Config.EditorYesNo yes;
            bool deposit = false;
            try
            {
                Init(idItem, captionID, visible);
                // editYesNoOne offers only 22487 with value 1. editEnaDis offers 22486 as 0 and
                // 22487 as 1, and the second and third parameters share it.
                yes = new ZALTETRA_Config.EditorYesNo();
                yes.AddItem(22487, 1U);
                editYesNoOne = AddEditor(yes);
                yes = new ZALTETRA_Config.EditorYesNo();
                yes.AddItem(22486, 0U);
                yes.AddItem(22487, 1U);
                editEnaDis = AddEditor(yes);
                cGroup = new ZALTETRA_Config.ConfigGroup(22527);
                AddGroup(cGroup);
                cGroup.AddValue(22485);
                cParam3 = new ZALTETRA_Config.ConfigParametr(5400, ZALTETRA_Config.ParameterAccessType.ReadWrite, 0, "0.0.164.10.1.255");
                cParam3.OnRead += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(ReadValueLcdBat);
                cParam3.OnWrite += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(WriteValueLcdBat);
                cParam3.AddEditor(editYesNoOne);
                // Tags 1, 10 and 48 pick the elements this page reads and writes; changing a Tag
                // moves its parameter to a different element.
                cParam3.Tag = 1;
                cGroup.AddParametr(cParam3);
                cParam2 = new ZALTETRA_Config.ConfigParametr(5409, ZALTETRA_Config.ParameterAccessType.ReadWrite, 0, "0.0.164.10.1.255");
                cParam2.OnRead += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(ReadValueLcdBat);
                cParam2.OnWrite += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(WriteValueLcdBat);
                cParam2.AddEditor(editEnaDis);
                cParam2.Tag = 10;
                cGroup.AddParametr(cParam2);
                cParam = new ZALTETRA_Config.ConfigParametr(5447, ZALTETRA_Config.ParameterAccessType.ReadWrite, 0, "0.0.164.10.1.255");
                cParam.OnRead += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(ReadValueLcdBat);
                cParam.OnWrite += new ZALTETRA_Config.ConfigParametr.ExecuteValueHandler(WriteValueLcdBat);
                cParam.AddEditor(editEnaDis);
                cParam.Tag = 48;
                cGroup.AddParametr(cParam);
                // Set only after every parameter is added; an exception before this point leaves
                // it false, so the item is disposed.
                deposit = true;
            }
            finally
            {
                if (!deposit)
                {
                    Dispose(true);                    
                }
            }
        }

        /// <summary>
        /// The display's windows (0.0.164.10.1.255, class 1: an array, one number a window, 0
        /// not shown); a parameter's Tag is its window.
        /// </summary>
        private static unsafe void ReadValueLcdBat(ZALTETRA_Config.ConfigParametr sender, Zaltetra.SESSION Session, ZALTETRA_Config.ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Reads element Tag from the object at the parameter's OBIS code and stores it as a
            // long in the request's first value.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.ReadItem(Session, sender.ObisCode, sender.Tag));
        }

        private static unsafe void WriteValueLcdBat(ZALTETRA_Config.ConfigParametr sender, Zaltetra.SESSION Session, ZALTETRA_Config.ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Takes the request's first value as a long and writes it back to element Tag of the
            // same object.
            CfgValue.WriteItem(Session, sender.ObisCode, sender.Tag, CfgValue.GetLong(configRequest.GetValue(0)));
        }
    }
}
