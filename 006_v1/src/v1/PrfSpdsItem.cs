/*
 * Builds the configuration page for the averaging period and six channel profiles, and wires the
 * callbacks that read and write them. The constructor adds every editor first, and the two groups
 * then attach those editors by the indices AddEditor returned. A profile read takes the PROFI()
 * answer from dll.groupValues, fetching and caching it there if absent, and hands entry n to
 * profile n. A profile write sends one PROFI command per profile. The TAVER parameter delegates
 * all four of its hooks to CPRF_TAVER_Parametr.
 */
using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;
using static ce308.Prot;

namespace v1
{
    unsafe partial class PrfSpdsItem : ConfigItem
    {
        /// <summary>
        /// Nonzero gives every ConfigParametr a second argument of 0 and a last argument of 1; zero
        /// gives 2 and 0.
        /// </summary>
        private int group;

        public PrfSpdsItem(int idItem, int group)
            : base()
        {
            Init(idItem, 4502, true);
            this.group = group;
            // Runs after group is assigned because both group builders read it.
            InitBuff();
        }

        /// <summary>
        /// Builds the single TAVER parameter (ID 4305) whose read, write and parse handlers all
        /// come from CPRF_TAVER_Parametr, not from this class.
        /// </summary>
        /// <summary>
        /// The page's editors and groups: the averaging period, and the six profiles, each with the
        /// number of the value it records, its phase and whether it records.
        /// </summary>
        private void InitBuff()
        {
            ComboBoxEditor taverEditor = new ComboBoxEditor();
            // Item i pairs 4306+i with minutes[i], so 1 goes with 4306 and 60 with 4312.
            int[] minutes = { 1, 3, 5, 10, 15, 30, 60 };
            for (int i = 0; i < minutes.Length; i++)
                taverEditor.AddItem(4306 + i, minutes[i]);
            int eTAVER = AddEditor(taverEditor);
            int eNameProf = AddEditor(new IntegerEditor(0, 255));
            ComboBoxEditor phaseEditor = new ComboBoxEditor();
            // Phase choices 0 to 3 pair with 4365 to 4368.
            for (int i = 0; i < 4; i++)
                phaseEditor.AddItem(4365 + i, i);
            int eIdFaz = AddEditor(phaseEditor);
            ComboBoxEditor condEditor = new ComboBoxEditor();
            condEditor.AddItem(4369, 0);
            condEditor.AddItem(4370, 1);
            int eCondProf = AddEditor(condEditor);
            // Editor indices are passed on because parameters attach editors by index, not by
            // object.
            AddGroup(CreateGroupTAVER(eTAVER));
            AddGroup(CreateGroupPRF(eNameProf, eIdFaz, eCondProf));
        }

        private ConfigGroup CreateGroupTAVER(int eTAVER_ID)
        {
            ConfigParametr cTAVER = new ConfigParametr(4305/*ID_PRF_SPODES_TAVER_ParmID*/, (byte)((group != 0) ? 0 : 2), -1, "TAVER", (group != 0) ? 1 : 0);
            ConfigGroup cgProf1 = new ConfigGroup(4305/*ID_PRF_SPODES_GroupID*/);
            cgProf1.AddValue(6002/*eMonitorTar_ID*/);
            cTAVER.OnRead += CPRF_TAVER_Parametr.ReadValue;
            cTAVER.OnWrite += CPRF_TAVER_Parametr.WriteValue;
            cTAVER.OnGetToRead += CPRF_TAVER_Parametr.GetToReadParam;
            cTAVER.OnSetReadData += CPRF_TAVER_Parametr.SetReadValue;
            cTAVER.AddEditor(eTAVER_ID);
            cgProf1.AddParametr(cTAVER);
            return cgProf1;
        }

        private ConfigGroup CreateGroupPRF(int eNameProf_ID, int eIdFaz_ID, int eCondProf_ID)
        {
            ConfigParametr cPRF;
            ConfigGroup cgProf1 = new ConfigGroup(4364/*ID_PRF_SPODES_PRF_GroupID*/);
            cgProf1.AddValue(4361/*ID_PRF_SPODES*/);
            cgProf1.AddValue(4362/*ID_PRF_SPODES_fail_GroupID*/);
            cgProf1.AddValue(4363/*ID_PRF_SPODES_VALUE_GroupID*/);

            // Parameters get IDs 4510 to 4515, but the read and write handlers index profiles by
            // configRequest.ParameterID.
            for (int i = 0; i < 6; i++)
            {
                cPRF = new ConfigParametr(4510 /*ID_ProfilSpds*/ + i, (byte)((group != 0) ? 0 : 2), 0, "", (group != 0) ? 1 : 0);
                cPRF.OnRead += ReadValue;
                cPRF.OnWrite += WriteValue;
                cPRF.OnGetToRead += GetToReadParam;
                cPRF.OnSetReadData += SetReadValue;
                // The editor order here (value number, phase, record flag) is the field order the
                // handlers use for values 0, 1 and 2.
                cPRF.AddEditor(eNameProf_ID);
                cPRF.AddEditor(eIdFaz_ID);
                cPRF.AddEditor(eCondProf_ID);
                cgProf1.AddParametr(cPRF);
            }
            return cgProf1;
        }

        private ConfigGroup CreateGroupPRF_List(int eProfi_ID)
        {
            ConfigParametr cPRF;
            ConfigGroup cgProf1 = new ConfigGroup(4364/*ID_PRF_SPODES_PRF_GroupID*/);
            cgProf1.AddValue(6002/*ID_TYPE_TARIF_ParmID*/);

            for (int i = 0; i < 6; i++)
            {
                cPRF = new ConfigParametr(4510 /*ID_ProfilSpds*/ + i, (byte)((group != 0) ? 0 : 2), 0, "", (group != 0) ? 1 : 0);
                cPRF.AddEditor(eProfi_ID);
                cgProf1.AddParametr(cPRF);
            }

            return cgProf1;
        }

        static unsafe void ReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ParamValue.Read(sender, Session, configRequest, pProcessCallBack);
        }

        /// <summary>
        /// Profile n is entry n of PROFI()'s answer, "(value,phase,state)(...)"; read alone when
        /// the group read did not hold it.
        /// </summary>
        static unsafe void SetReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            string[] entries;
            // The first profile read fills the cache under "PROFI", so the other five reuse one
            // answer instead of sending PROFI() again.
            if (!dll.groupValues.TryGetValue("PROFI", out entries))
            {
                dll.Read("PROFI()");
                entries = dll.valuesArr.ToArray();
                dll.groupValues["PROFI"] = entries;
            }
            // A missing entry leaves the values untouched; fields past the third are ignored, so
            // entry "12,1,0" sets 12, 1 and 0.
            if (configRequest.ParameterID >= entries.Length)
                return;
            string[] fields = entries[configRequest.ParameterID].Split(',');
            for (int i = 0; i < 3 && i < fields.Length; i++)
                ParamValue.SetText(configRequest.GetValue(i), fields[i]);
        }

        /// <summary>
        /// Writes profile n as PROFI(n,value,phase,state), n from 1.
        /// </summary>
        static unsafe void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            string[] fields = new string[3];
            for (int i = 0; i < 3; i++)
                fields[i] = ParamValue.GetText(configRequest.GetValue(i));
            // Example: ParameterID 2 with fields 12, 1, 0 sends PROFI(3,12,1,0). The whole command
            // goes through value 0, so values 1 and 2 are only marked with State 1.
            ParamValue.Write(configRequest.GetValue(0), string.Format("PROFI({0},{1})", configRequest.ParameterID + 1, string.Join(",", fields)));
            configRequest.GetValue(1)->State = 1;
            configRequest.GetValue(2)->State = 1;
        }

        /// <summary>
        /// Returns the commands to send before reading. If an entry exists for (ConfigID, 0, 0, 0),
        /// it returns MODEL() only when the bool at byte offset 24 of this parameter's value is
        /// false. Otherwise it returns nothing when that bool is true or ParameterID is above 0.
        /// Only parameter 0 with the bool false gets both MODEL() and PROFI().
        /// </summary>
        static unsafe List<string> GetToReadParam(ConfigParametr sender, SESSION Session, int ConfigID, int GroupID, int ParameterID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {
            List<string> prfObj = new List<string>();

            if (ConfigSection.GetValueFomDict(cValueList, ConfigID, 0,/*ВСЕГДА*/ 0,/*ВСЕГДА*/ 0) != null)
            {
                if (*(bool*)((byte*)ConfigSection.GetValueFomDict(cValueList, ConfigID, GroupID, ParameterID, 0) + 24) != true)
                {
                    prfObj.Add("MODEL()");
                }
                return prfObj;
            }
            else if (*(bool*)((byte*)ConfigSection.GetValueFomDict(cValueList, ConfigID, GroupID, ParameterID, 0) + 24) == true) //если можно прочитать
                return prfObj;
            else if (ParameterID > 0)
            {
                return prfObj;
            }

            prfObj.Add("MODEL()");
            prfObj.Add("PROFI()");

            return prfObj;
        }
    }

}
