/*
 * Builds a configuration item with two groups: an access group holding IDPAS, ADLMS and two
 * password parameters, and a group of two CMDDI parameters. InitProt registers every editor with
 * the item first and hands the IDs to CreateACSESSGroup, which returns the access group, then
 * builds the CMDDI group inline; the access group is added first. Reading and writing go through
 * string, hex and CCMDDI_Parametr handlers, and CPSWParametr supplies before-execute handlers for
 * IDPAS and the passwords.
 */
using System;
using Zaltetra.Config;
using Zaltetra;

namespace v1
{
    class CProtocolGeneralItem : ConfigItem
    {
        public CProtocolGeneralItem(Int32 idItem)
        {
            bool success = false;
            try
            {
                // Init runs before InitProt, which adds the editors and both groups; if either
                // throws, the finally block disposes the base.
                Init(idItem, 0x100a, true);
                InitProt();
                success = true;
            }
            finally
            {
                if (!success)
                    Dispose(true);
            }
        }

        unsafe ConfigGroup CreateACSESSGroup(int eIDPAS_ID, int ePSW_ID, int eADLMS_ID, int ePSW_User_ID)
        {
            ConfigParametr PADLMS;
            ConfigParametr PPSW1;
            ConfigGroup eGroup = new ConfigGroup(0x1005);
            eGroup.AddValue(0x1772);

            // IDPAS uses string handlers and also runs CPSWParametr.BeforeWriteIdpas before
            // execution.
            var pIDPAS = new ConfigParametr(0x1006, (byte)GroupType.GT_sparity, -1, "IDPAS", -1);
            pIDPAS.OnRead += new ConfigParametr.ExecuteValueHandler(CStringParametr.ReadValue);
            pIDPAS.OnWrite += new ConfigParametr.ExecuteValueHandler(CStringParametr.WriteValue);
            pIDPAS.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CStringParametr.GetToReadParam);
            pIDPAS.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CStringParametr.SetReadValue);
            pIDPAS.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(CPSWParametr.BeforeWriteIdpas);
            pIDPAS.AddEditor(eIDPAS_ID);
            eGroup.AddParametr(pIDPAS);

            PADLMS = new ConfigParametr(0x1009, (byte)GroupType.GT_sparity, -1, "ADLMS", -1);
            PADLMS.OnRead += new ConfigParametr.ExecuteValueHandler(CHexParametr.ReadValue);
            PADLMS.OnWrite += new ConfigParametr.ExecuteValueHandler(CHexParametr.WriteValue);
            PADLMS.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CHexParametr.GetToReadParam);
            PADLMS.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CHexParametr.SetReadValue);
            PADLMS.AddEditor(eADLMS_ID);
            eGroup.AddParametr(PADLMS);

            // The two password parameters share the name PSW0 and GT_count and differ by ID
            // (0x1007, 0x1008), editor and the last constructor argument, 1 and 2; they get only
            // before-execute and write handlers, no read handlers.
            var pPSW0 = new ConfigParametr(0x1007, (byte)GroupType.GT_count, -1, "PSW0", 1);
            pPSW0.AddEditor(ePSW_ID);
            pPSW0.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(CPSWParametr.BeforeWritePassw);
            pPSW0.OnWrite += new ConfigParametr.ExecuteValueHandler(CPSWParametr.WriteValue);
            eGroup.AddParametr(pPSW0);


            PPSW1 = new ConfigParametr(0x1008, (byte)GroupType.GT_count, -1, "PSW0", 2);
            PPSW1.AddEditor(ePSW_User_ID);
            PPSW1.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(CPSWParametr.BeforeWritePassw);
            PPSW1.OnWrite += new ConfigParametr.ExecuteValueHandler(CPSWParametr.WriteValue);
            eGroup.AddParametr(PPSW1);

            return eGroup;
        }

        unsafe void InitProt()
        {
            ConfigParametr PTIME_SYNCRO;
            ConfigParametr PCMDFI;

            // Editors are registered first so their IDs can be passed to CreateACSESSGroup; the
            // numeric password editors take 1 to 9 and 0 to 9.
            var selected_ID = AddEditor(new IntegerEditor(0, 0x11));
            var selIDPAS = AddEditor(new IntegerEditor(0x10, 0x3FFD, "X4"));
            var ePSW_ID = AddEditor(new NumericEditor(1L,9L));
            var ePSW_User_ID = AddEditor(new NumericEditor(0L, 9L));

            // Arguments bind by position: IDPAS gets the editor with limits 0 and 0x11, ADLMS the
            // one with 0x10, 0x3FFD and format X4.
            AddGroup(CreateACSESSGroup(selected_ID, ePSW_ID, selIDPAS, ePSW_User_ID));

            var eCMDDI_SELECTED = new IntegerEditor(0x5, 0xff);
            IntegerEditor eeCMDDI_SELECTED = new IntegerEditor();
            eeCMDDI_SELECTED.AddItem(0x101a, 0);
            eeCMDDI_SELECTED.AddItem(0x101b, 1);
            eeCMDDI_SELECTED.AddItem(0x1020, 2);
            // The 5 to 0xff editor goes to the first CMDDI parameter and the three-choice editor,
            // storing 0, 1 or 2, to the second.
            var cmdd_id = AddEditor(eCMDDI_SELECTED);
            var selected_ID1 = AddEditor(eeCMDDI_SELECTED);
            var CMDFIGroup = new ConfigGroup(0x101c);
            CMDFIGroup.AddValue(0x1772);

            // Both parameters in this group are named CMDDI, use GT_count with third argument 1
            // and the CCMDDI_Parametr handlers, and differ only by ID (0x101D, 0x101E) and editor.
            PCMDFI = new ConfigParametr(0x101d, (byte)GroupType.GT_count, 1, "CMDDI", -1);
            PCMDFI.OnRead += new ConfigParametr.ExecuteValueHandler(CCMDDI_Parametr.ReadValue);
            PCMDFI.OnWrite += new ConfigParametr.ExecuteValueHandler(CCMDDI_Parametr.WriteValue);
            PCMDFI.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CCMDDI_Parametr.GetToReadParam);
            PCMDFI.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CCMDDI_Parametr.SetReadValue);
            PCMDFI.AddEditor(cmdd_id);
            CMDFIGroup.AddParametr(PCMDFI);

            PTIME_SYNCRO = new ConfigParametr(0x101e, (byte)GroupType.GT_count, 1, "CMDDI", -1);
            PTIME_SYNCRO.OnRead += new ConfigParametr.ExecuteValueHandler(CCMDDI_Parametr.ReadValue);
            PTIME_SYNCRO.OnWrite += new ConfigParametr.ExecuteValueHandler(CCMDDI_Parametr.WriteValue);
            PTIME_SYNCRO.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CCMDDI_Parametr.GetToReadParam);
            PTIME_SYNCRO.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CCMDDI_Parametr.SetReadValue);
            PTIME_SYNCRO.AddEditor(selected_ID1);
            CMDFIGroup.AddParametr(PTIME_SYNCRO);
            AddGroup(CMDFIGroup);
        }
    }

}
