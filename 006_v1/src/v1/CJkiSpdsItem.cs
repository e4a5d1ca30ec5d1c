/*
 * Builds the same CDWIN, DEP, WTI, WEN and WTR groups as CJKIItem, with the same group, parameter
 * and editor IDs and limits, plus a CDAUX group whose two-choice editor stores 0 or 1. The
 * constructor only initialises the base; CreateItem then adds all six groups, while CreateItemCuba
 * adds four, leaving out WEN and WTR. The CDWIN read list and all four CDAUX handlers live here:
 * CDAUX reads through ParamValue and writes the command paramName(number). BeforeExecuteItem opens
 * a session, reads SCSD_(), stores a CSSD built from the first returned value in
 * Prot.dll.Info.Skop and closes the session.
 */
using System;
using System.Collections.Generic;
using Zaltetra.Config;
using Zaltetra;
using ce308;

namespace v1
{
    partial class CJkiSpdsItem : ConfigItem 
    {
        /// <summary>
        /// Construction and group building are separate: the constructor only initialises the base,
        /// then AddGroups adds all six groups before the item is returned.
        /// </summary>
        public static ConfigItem CreateItem(int idItem)
        {
            CJkiSpdsItem CItem = new CJkiSpdsItem(idItem);
            CItem.AddGroups();
            return CItem;
        }
        /// <summary>
        /// Adds the same four groups, in the same order, as AddGroupsCuba, by calling the builders
        /// directly; the WEN and WTR groups are left out.
        /// </summary>
        unsafe public static ConfigItem CreateItemCuba(int idItem)
        {
            CJkiSpdsItem CItem = new CJkiSpdsItem(idItem);
            CItem.AddCDWinGr();
            CItem.AddDEPGR();
            CItem.AddWTIGroup();
            CItem.AddLngGr();
            return CItem;
        }

        public CJkiSpdsItem(Int32 idItem)
        {
            bool success = false;
            try
            {
                // Unlike CJKIItem, the constructor adds no groups, so an item built with new has
                // none until a factory or AddGroups runs; 5720 equals the 0x1658 used there.
                Init(idItem, 5720, true);
                success = true;
            }
            finally
            {
                // If Init threw, success is still false, so the base is disposed while the
                // exception propagates.
                if (!success)
                    Dispose(true);
            }
        }

        void AddGroups()
        {
            // Same order as CJKIItem.InitItem, with the CDAUX group added last.
            AddCDWinGr();
            AddDEPGR();
            AddWTIGroup();
            AddWENGroup();
            AddWTRGroup();
            AddLngGr();
        }

        void AddGroupsCuba()
        {
            AddCDWinGr();
            AddDEPGR();
            AddWTIGroup();
            AddLngGr();
        }

        unsafe void AddLngGr()
        {
            // Two-choice editor storing 0 or 1; it is registered before the group exists so its ID
            // can be attached to CDAUX.
            IntegerEditor CELGEN = new IntegerEditor();
            CELGEN.AddItem(0x6433, 0);
            CELGEN.AddItem(0x6434, 1);
            var selID_GEN = AddEditor(CELGEN);

            var PLGEN = new ConfigGroup(0x6432);
            // The group is added to the item before its value and parameter are attached, whereas
            // the other builders call AddGroup last.
            AddGroup(PLGEN);
            PLGEN.AddValue(0x1772);

            // The group and its only parameter share the ID 0x6432, and all four handlers are the
            // CDAUX methods of this class.
            var PCDAUX = new ConfigParametr(0x6432, (byte)GroupType.GT_sparity, -1, "CDAUX", -1);
            PCDAUX.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValueCDAUX);
            PCDAUX.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueCDAUX);
            PCDAUX.OnGetToRead += new ConfigParametr.GetToReadValueHandler(GetToReadParamCDAUX);
            PCDAUX.OnSetReadData += new ConfigParametr.ExecuteValueHandler(SetReadValueCDAUX);
            PCDAUX.AddEditor(selID_GEN);
            PLGEN.AddParametr(PCDAUX);
        }

        static unsafe void BeforeExecuteItem(SESSION Session, byte Action, int ConfigID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {
            var dll = Prot.dll;
            // The Read and the valuesArr access below depend on this session being open; CloseSes
            // ends it afterwards.
            dll.OpenSesWhithIdentif(Session, true);
            dll.Read("SCSD_()");
            // Built from the first element of valuesArr, which the SCSD_() read just above fills.
            Prot.dll.Info.Skop = new CSSD(dll.valuesArr[0]);
            dll.CloseSes();
        }

        /// <summary>
        /// Same logic as CDWIN_Sync_Parametr.GetToReadParam: an empty list when the value at index
        /// 0 for this config, group and parameter has State 1, otherwise paramName(), which is
        /// CDWIN() for the CDWIN parameter.
        /// </summary>
        static unsafe List<string> GetToReadParamCDWIN(ConfigParametr sender, SESSION Session, int ConfigID, int GroupID, int ParameterID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {
            List<string> strCmdAll = new List<string>();

            if (ConfigSection.GetValueFomDict(cValueList, ConfigID, GroupID, ParameterID, 0)->State == 1)
                return strCmdAll;
            strCmdAll.Add(String.Format("{0}()", sender.paramName));
            return strCmdAll;
        }

        /// <summary>
        /// The season change group: whether the meter changes to summer and winter time, CDWIN
        /// 0 (no) or 1 (yes).
        /// </summary>
        private unsafe void AddCDWinGr()
        {
            IntegerEditor editor = new IntegerEditor();
            editor.AddItem(0x1692, 0L);
            editor.AddItem(0x1693, 1L);
            ConfigGroup group = new ConfigGroup(0x1690);
            group.AddValue(0x1772);
            ConfigParametr cdwinParametr = new ConfigParametr(0x1691, 2, -1, "CDWIN", -1);
            cdwinParametr.OnRead += new ConfigParametr.ExecuteValueHandler(CHexParametr.ReadValue);
            cdwinParametr.OnWrite += new ConfigParametr.ExecuteValueHandler(CHexParametr.WriteValue);
            // Here the read list comes from GetToReadParamCDWIN in this class, where CJKIItem uses
            // CDWIN_Sync_Parametr; both return the same command.
            cdwinParametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(GetToReadParamCDWIN);
            cdwinParametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CHexParametr.SetReadValue);
            cdwinParametr.AddEditor(AddEditor(editor));
            group.AddParametr(cdwinParametr);
            AddGroup(group);
        }
        unsafe void AddDEPGR()
        {
            ConfigParametr PPH;
            // Limits per parameter match CJKIItem: DEP01 0 and 99, DEP02 0 and 0x27, DEP03 0 and
            // 9, DEP06 1 and 20, DEP05 0 and 12; each parameter gets its own editor.
            var selHours = new IntegerEditor(0, 99);
            var PSECOND_PHASE = new ConfigParametr(0x1695, (byte)GroupType.GT_sparity, -1, "DEP01", -1);
            PSECOND_PHASE.OnRead += new ConfigParametr.ExecuteValueHandler(CHexParametr.ReadValue);
            PSECOND_PHASE.OnWrite += new ConfigParametr.ExecuteValueHandler(CHexParametr.WriteValue);
            PSECOND_PHASE.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CHexParametr.GetToReadParam);
            PSECOND_PHASE.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CHexParametr.SetReadValue);
            PSECOND_PHASE.AddEditor(AddEditor(selHours));
            var PLDEPGR = new ConfigGroup(0x1694); //ConfigGroup
            PLDEPGR.AddValue(0x1772);
            PLDEPGR.AddParametr(PSECOND_PHASE);

            var selMinute = new IntegerEditor(0, 0x27);
            var PMINUTE = new ConfigParametr(0x1696, (byte)GroupType.GT_sparity, -1, "DEP02", -1);
            PMINUTE.OnRead += new ConfigParametr.ExecuteValueHandler(CHexParametr.ReadValue);
            PMINUTE.OnWrite += new ConfigParametr.ExecuteValueHandler(CHexParametr.WriteValue);
            PMINUTE.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CHexParametr.GetToReadParam);
            PMINUTE.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CHexParametr.SetReadValue);
            PMINUTE.AddEditor(AddEditor(selMinute));
            PLDEPGR.AddParametr(PMINUTE);

            var selSecond = new IntegerEditor(0, 9);
            var PHOUR = new ConfigParametr(0x1697, (byte)GroupType.GT_sparity, -1, "DEP03", -1);
            PHOUR.OnRead += new ConfigParametr.ExecuteValueHandler(CHexParametr.ReadValue);
            PHOUR.OnWrite += new ConfigParametr.ExecuteValueHandler(CHexParametr.WriteValue);
            PHOUR.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CHexParametr.GetToReadParam);
            PHOUR.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CHexParametr.SetReadValue);
            PHOUR.AddEditor(AddEditor(selSecond));
            PLDEPGR.AddParametr(PHOUR);

            var selDay = new IntegerEditor(1, 20);
            PPH = new ConfigParametr(0x169a, (byte)GroupType.GT_sparity, -1, "DEP06", -1);
            // Only DEP06 sets paramIndex3, to 1, as in CJKIItem.
            PPH.paramIndex3 = 1;
            PPH.OnRead += new ConfigParametr.ExecuteValueHandler(CHexParametr.ReadValue);
            PPH.OnWrite += new ConfigParametr.ExecuteValueHandler(CHexParametr.WriteValue);
            PPH.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CHexParametr.GetToReadParam);
            PPH.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CHexParametr.SetReadValue);
            PPH.AddEditor(AddEditor(selDay));
            PLDEPGR.AddParametr(PPH);

            var selMonth = new IntegerEditor(0, 12);
            var pHINT2 = new ConfigParametr(0x1699, (byte)GroupType.GT_sparity, -1, "DEP05", -1);
            pHINT2.OnRead += new ConfigParametr.ExecuteValueHandler(CHexParametr.ReadValue);
            pHINT2.OnWrite += new ConfigParametr.ExecuteValueHandler(CHexParametr.WriteValue);
            pHINT2.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CHexParametr.GetToReadParam);
            pHINT2.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CHexParametr.SetReadValue);
            pHINT2.AddEditor(AddEditor(selMonth));
            // DEP05 is added after DEP06, so the parameter order is DEP01, DEP02, DEP03, DEP06,
            // DEP05.
            PLDEPGR.AddParametr(pHINT2);
            AddGroup(PLDEPGR);
        }

        unsafe void AddWTIGroup()
        {
            ConfigParametr PWTI12;
            ConfigGroup eGroup;
            var pEditor = new IntegerEditor(5, 30);

            eGroup = new ConfigGroup(0x169b); //ConfigGroup
            eGroup.AddValue(0x1772);

            // A single editor with limits 5 and 30 is registered once and shared by WTI01 and
            // WTI02.
            var eID = AddEditor(pEditor);
            var PWTI1 = new ConfigParametr(0x169c, (byte)GroupType.GT_sparity, -1, "WTI01", -1);
            PWTI1.OnRead += new ConfigParametr.ExecuteValueHandler(CHexParametr.ReadValue);
            PWTI1.OnWrite += new ConfigParametr.ExecuteValueHandler(CHexParametr.WriteValue);
            PWTI1.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CHexParametr.GetToReadParam);
            PWTI1.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CHexParametr.SetReadValue);
            PWTI1.AddEditor(eID);
            eGroup.AddParametr(PWTI1);

            PWTI12 = new ConfigParametr(0x169d, (byte)GroupType.GT_sparity, -1, "WTI02", -1);
            PWTI12.OnRead += new ConfigParametr.ExecuteValueHandler(CHexParametr.ReadValue);
            PWTI12.OnWrite += new ConfigParametr.ExecuteValueHandler(CHexParametr.WriteValue);
            PWTI12.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CHexParametr.GetToReadParam);
            PWTI12.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CHexParametr.SetReadValue);
            PWTI12.AddEditor(eID);
            eGroup.AddParametr(PWTI12);
            AddGroup(eGroup);
        }

        unsafe void AddWENGroup()
        {
            ConfigParametr PWEN2;
            ConfigGroup eGroup;
            int num;
            var ecMask01 = new CheckListEditor();
            eGroup = new ConfigGroup(0x169e); //ConfigGroup
            eGroup.AddValue(0x1774);
            num = 0;
            // Adds four entries, 0x169F to 0x16A2 for num 0 to 3, each with value 1; CJKIItem
            // masks the ID with 0xffff, which gives the same IDs for these values.
            do
            {
                ecMask01.AddItem(num + 0x169f, 1);
                ++num;
            }
            while (num < 4);

            // WEN01 and WEN02 share this one checklist editor and use the CWENParametr handlers.
            var eID = AddEditor(ecMask01);
            var PWEN1 = new ConfigParametr(0x16a6, (byte)GroupType.GT_sparity, -1, "WEN01", -1);
            PWEN1.OnRead += new ConfigParametr.ExecuteValueHandler(CWENParametr.ReadValue);
            PWEN1.OnWrite += new ConfigParametr.ExecuteValueHandler(CWENParametr.WriteValue);
            PWEN1.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CWENParametr.GetToReadParam);
            PWEN1.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CWENParametr.SetReadValue);
            PWEN1.AddEditor(eID);
            eGroup.AddParametr(PWEN1);

            PWEN2 = new ConfigParametr(0x16a7, (byte)GroupType.GT_sparity, -1, "WEN02", -1);
            PWEN2.OnRead += new ConfigParametr.ExecuteValueHandler(CWENParametr.ReadValue);
            PWEN2.OnWrite += new ConfigParametr.ExecuteValueHandler(CWENParametr.WriteValue);
            PWEN2.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CWENParametr.GetToReadParam);
            PWEN2.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CWENParametr.SetReadValue);
            PWEN2.AddEditor(eID);
            eGroup.AddParametr(PWEN2);

            AddGroup(eGroup);
        }

        unsafe void AddWTRGroup()
        {
            ConfigParametr PWTR2;
            ConfigGroup eGroup;
            int num;
            var ecMask01 = new CheckListEditor();

            eGroup = new ConfigGroup(0x16f8); //ConfigGroup
            eGroup.AddValue(0x1774);
            num = 0;
            do
            {
                // num 0 to 10 adds 0x16F9 to 0x1703; the two calls after the loop add 0x1704 and
                // 0x1705, so the editor ends with thirteen entries, each with value 1.
                ecMask01.AddItem(num + 0x16f9, 1);
                ++num;
            }
            while (num < 11);
            ecMask01.AddItem(0x1704, 1);
            ecMask01.AddItem(0x1705, 1);
            var eID = AddEditor(ecMask01);
            // WTR01 and WTR02 reuse the parameter IDs 0x16A6 and 0x16A7 of WEN01 and WEN02, in
            // group 0x16F8, with CWTRParametr handlers and one shared editor.
            var PWTR1 = new ConfigParametr(0x16a6, (byte)GroupType.GT_sparity, -1, "WTR01", -1);
            PWTR1.OnRead += new ConfigParametr.ExecuteValueHandler(CWTRParametr.ReadValue);
            PWTR1.OnWrite += new ConfigParametr.ExecuteValueHandler(CWTRParametr.WriteValue);
            PWTR1.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CWTRParametr.GetToReadParam);
            PWTR1.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CWTRParametr.SetReadValue);
            PWTR1.AddEditor(eID);
            eGroup.AddParametr(PWTR1);

            PWTR2 = new ConfigParametr(0x16a7, (byte)GroupType.GT_sparity, -1, "WTR02", -1);
            PWTR2.OnRead += new ConfigParametr.ExecuteValueHandler(CWTRParametr.ReadValue);
            PWTR2.OnWrite += new ConfigParametr.ExecuteValueHandler(CWTRParametr.WriteValue);
            PWTR2.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CWTRParametr.GetToReadParam);
            PWTR2.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CWTRParametr.SetReadValue);
            PWTR2.AddEditor(eID);
            eGroup.AddParametr(PWTR2);
            AddGroup(eGroup);
        }

        /// <summary>
        /// The language of the meter's display, CDAUX 0 or 1.
        /// </summary>
        static unsafe void ReadValueCDAUX(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Reading goes straight to ParamValue.Read with the same sender, session, request and
            // callback.
            ParamValue.Read(sender, Session, configRequest, pProcessCallBack);
        }

        static unsafe void SetReadValueCDAUX(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // ParamValue.SetField gets value 0 of the request, paramName and 0; only that one
            // value of the request is passed.
            ParamValue.SetField(configRequest.GetValue(0), sender.paramName, 0);
        }

        static unsafe void WriteValueCDAUX(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* value = configRequest.GetValue(0);
            // The write command is paramName followed by the number in parentheses: if GetNumber
            // returns 1, the command is CDAUX(1).
            ParamValue.Write(value, string.Format("{0}({1})", sender.paramName, ParamValue.GetNumber(value)));
        }

        static unsafe List<string> GetToReadParamCDAUX(ConfigParametr sender, SESSION Session, int ConfigID, int GroupID, int ParameterID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {
            List<string> strCmdAll = new List<string>();

            // An empty list when the value at index 0 for this config, group and parameter has
            // State 1; otherwise one command, CDAUX() for this parameter.
            if (ConfigSection.GetValueFomDict(cValueList, ConfigID, GroupID, ParameterID, 0)->State == 1)
                return strCmdAll;
            strCmdAll.Add(String.Format("{0}()", sender.paramName));
            return strCmdAll;
        }
    }
}
