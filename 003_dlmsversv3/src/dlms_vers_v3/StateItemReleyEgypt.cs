/*
 * Builds and fills the state page of one of four relays. GetItem creates a StateItem with one
 * group, list, flag and integer viewers, and five parameters. It binds the group's value request
 * to the handler for the given relay. Each handler calls GetReleState with its relay index.
 * GetReleState opens the session, reads the relay's disconnect control, mode, register monitor and
 * output logic, and writes the results into the parameter buffers. Most results are shown as a
 * single byte set to 1 among zeroed bytes, which selects an item of a list viewer.
 */
using System;
using System.Collections.Generic;
using Zaltetra.Config;
using Zaltetra.State;
using dlms_vers;
using CosemConst;
using Zaltetra.Journal;
using Zaltetra;
using static dlms_vers.Prot;

namespace dlms_vers_v3
{
    partial class StateItemReleyEgypt
    {
        /// <summary>
        /// The page is visible by default.
        /// </summary>
        public static StateItem GetItem(Int32 idItem, Int32 captID, int relayNumber)
        {
            return GetItem(idItem, captID, relayNumber, true);
        }

        public static unsafe StateItem GetItem(Int32 idItem, Int32 captID, int relayNumber, Boolean visible)
        {
            StateGroup sg;
            var si = new StateItem(idItem, captID, visible);
            sg = new StateGroup(captID);
            sg.AddValue(6002);
            si.AddGroup(sg);

            // Relay numbers 0 to 3 pick a handler. Any other number attaches none, so the group
            // never gets its values filled.
            switch (relayNumber)
            {
                case 0:
                    sg.OnGetGroupValue += GetReleState_1;
                    break;
                case 1:
                    sg.OnGetGroupValue += GetReleState_2;
                    break;
                case 2:
                    sg.OnGetGroupValue += GetReleState_3;
                    break;
                case 3:
                    sg.OnGetGroupValue += GetReleState_4;
                    break;
            }
            ListEditor vw;

            vw = new ListEditor();
            vw.AddItem(23217, 0);
            vw.AddItem(23218, 0);
            vw.AddItem(23219, 0);
            vw.AddItem(23280, 0);
            vw.AddItem(23281, 0);
            var viewer = si.AddViewer(vw);

            vw = new ListEditor();
            vw.AddItem(20442, 0);
            vw.AddItem(20443, 1);
            vw.AddItem(23243, 3);
            var viewerLogic = si.AddViewer(vw);

            vw = new ListEditor();
            vw.AddItem(23234, 0);
            vw.AddItem(23235, 1);
            vw.AddItem(23237, 1);
            vw.AddItem(23243, 3);
            var viewerOut = si.AddViewer(vw);

            // Only the length of definedWords is used: it makes three flags, items 23173, 23174
            // and 23175.
            int[] definedWords = { 3, 4, 5 };
            FlagsEditor vw2 = new FlagsEditor();
            for (int i = 0; i < definedWords.Length; i++)
            {
                vw2.AddItem((i + 23173), 1);
            }
            var viewerWords = si.AddViewer(vw2);
            var p = new StateParametr(23216, 0);
            p.AddViewer(viewer);
            sg.AddParametr(p);

            p = new StateParametr(23239, 0);
            p.AddViewer(viewerOut);
            sg.AddParametr(p);

            p = new StateParametr(23238, 0);
            p.AddViewer(viewerLogic);
            sg.AddParametr(p);

            p = new StateParametr(23247, -1);
            p.AddViewer(viewerWords);
            sg.AddParametr(p);

            // The control state is shown as a number through an IntegerEditor(0, 50), not through
            // a list.
            var start = new IntegerEditor(0, 50);
            int viewerControlState = si.AddViewer(start);
            p = new StateParametr(23303, -1);
            p.AddViewer(viewerControlState);
            sg.AddParametr(p);
            return si;
        }

        /// <summary>
        /// Reads the relay's mode, output and control state (ReadOutputState; a relay whose
        /// disconnect control the meter lacks is not available), the bits of its register
        /// monitor and its output logic (bit relayNumb of 0.0.96.3.2.255), and fills the page's
        /// five parameters: mode, output, logic, monitor bits, control state.
        /// </summary>
        static unsafe void GetReleState(object sender, Int32 relayNumb, SESSION Session, List<IntPtr> values, void* pProcessCallBack, Boolean* IsOpenSes)
        {
            // Both tables are indexed by relayNumb, so relayNumb must be 0 to 3.
            CosemObjectM[] monitors = { CeX07_Obises.CeX07.REGISTR_MONITOR_REL_S1, CeX07_Obises.CeX07.REGISTR_MONITOR_REL_S2, CeX07_Obises.CeX07.REGISTR_MONITOR_REL_S3, CeX07_Obises.CeX07.REGISTR_MONITOR_REL_S4 };
            CosemObjectM[] pss = { CeX07_Obises.CeX07.DISCONNECT_CTRL_REL_S1, CeX07_Obises.CeX07.DISCONNECT_CTRL_REL_S2, CeX07_Obises.CeX07.DISCONNECT_CTRL_REL_S3, CeX07_Obises.CeX07.DISCONNECT_CTRL_REL_S4 };
            StateValue.Open(Session, IsOpenSes);
            // A null attribute 2 of the relay's disconnect control marks the relay as not
            // available.
            Boolean releAvailable = dlms_vers.Prot.dll.dlms_GetDataWithoutErrOnNullData(Session, pss[relayNumb], (Byte)2) != null;
            Int32 modeTM, controlState, outputState;
            ReadOutputState(Session, relayNumb, releAvailable, &modeTM, &controlState, &outputState);
            VARVALUE_CS monitor = StateValue.Read(Session, monitors[relayNumb]);
            VARVALUE_CS logic = StateValue.Read(Session, new CosemObjectM(1, new ObisCodeM(0, 0, 96, 3, 2, 255), 0));
            foreach (IntPtr p in values)
            {
                VALUE* value = StateSection.GetValue(p);
                Byte* buffer = (Byte*)value->VBuffer;
                // Bytes are zeroed only for values of VType 4, so the one byte set afterwards
                // stands alone.
                for (int i = 0; i < value->VSize && value->VType == 4; i++)
                    buffer[i] = 0;
                switch (value->ParameterID)
                {
                    case 0:
                        SetOutputValue(modeTM, buffer);
                        break;
                    case 1:
                        SetOutputValue(outputState, buffer);
                        break;
                    case 2:
                        // Without a logic reading, index 2 is set. Otherwise bit relayNumb is
                        // used; for example, logic 6 and relay 1 give (6 >> 1) & 1 = 1.
                        SetLogicValue(logic == null ? 2 : (Int32)(logic.IntValue >> relayNumb) & 1, buffer);
                        break;
                    case 3:
                        // With no monitor reading, continue leaves State unchanged for this value.
                        if (monitor == null)
                            continue;
                        SetMonitorValue((UInt32)monitor.IntValue, buffer);
                        break;
                    case 4:
                        // The control state is written as a number, and continue skips the State
                        // assignment below.
                        CfgValue.SetLong(value, controlState);
                        continue;
                }
                // Marks the value as filled for each case that reaches this line.
                value->State = 1;
            }
        }

        static unsafe void GetReleState_1(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, Boolean* IsOpenSes)
        {
            GetReleState(sender, 0, Session, values, pProcessCallBack, IsOpenSes);
        }

        static unsafe void GetReleState_2(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, Boolean* IsOpenSes)
        {
            GetReleState(sender, 1, Session, values, pProcessCallBack, IsOpenSes);
        }

        static unsafe void GetReleState_3(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, Boolean* IsOpenSes)
        {
            GetReleState(sender, 2, Session, values, pProcessCallBack, IsOpenSes);
        }

        static unsafe void GetReleState_4(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, Boolean* IsOpenSes)
        {
            GetReleState(sender, 3, Session, values, pProcessCallBack, IsOpenSes);
        }

        /// <summary>
        /// Turns the relay's mode into three codes. Every case without a real reading uses control
        /// state 3 and output state 2.
        /// </summary>
        static unsafe void ReadOutputState(SESSION Session, Int32 relayNumb, Boolean releAvailable, Int32* modeTM, Int32* controlState, Int32* outputState)
        {
            CosemObjectM[] pss = new CosemObjectM[4];
            pss[0] = CeX07_Obises.CeX07.DISCONNECT_CTRL_REL_S1;
            pss[1] = CeX07_Obises.CeX07.DISCONNECT_CTRL_REL_S2;
            pss[2] = CeX07_Obises.CeX07.DISCONNECT_CTRL_REL_S3;
            pss[3] = CeX07_Obises.CeX07.DISCONNECT_CTRL_REL_S4;

            if (releAvailable)
            {
                Int32 mdTM = ReadModeTm(Session, relayNumb);
                *modeTM = mdTM;

                // Mode 9 shows as 2 and reads the states from the event-mode objects. Mode 0 stays
                // 0 and takes the output state from attribute 2. Mode 255 shows as 4, any other
                // mode shows as 1, and an unavailable relay shows as 3. Example: mode 255 makes
                // SetOutputValue set byte 4.
                if (mdTM == 9)
                {
                    *modeTM = 2;
                    ReadRelayStateInEventMode(Session, relayNumb, controlState, outputState);
                }
                else if (mdTM == 0)
                {
                    *controlState = 3;
                    DLMSClasses* DLMS_out = dlms_vers.Prot.dll.dlms_GetDataWithoutErrOnNullData(Session, pss[relayNumb], (Byte)2);
                    *outputState = DLMS_out->Disconnect.OutputState;
                }
                else if(mdTM == 255)
                {
                    *modeTM = 4;
                    *controlState = 3;
                    *outputState = 2;
                }
                else
                {
                    *modeTM = 1;
                    *controlState = 3;
                    *outputState = 2;
                }
            }
            else
            {
                *modeTM = 3;
                *controlState = 3;
                *outputState = 2;
            }
        }

        /// <summary>
        /// Builds the logical name from the relay index, e.g. relay 2 gives "0.2.96.4.2.255".
        /// </summary>
        static unsafe int ReadModeTm(SESSION Session, Int32 relayNumb)
        {
            string disconnectCtrl = "0." + relayNumb + ".96.4.2" + ".255";
            DLMSClasses* DLMS_outMode = dlms_vers.Prot.dll.dlms_GetData(Session, disconnectCtrl, 1, 2);
            VARVALUE_CS mdTm = new VARVALUE_CS(DLMS_outMode->VarValue);
            return (int)mdTm.IntValue;
        }

        static unsafe void ReadRelayStateInEventMode(SESSION Session, Int32 relayNumb, Int32* outputOn, Int32* controlState)
        {
            CosemObjectM[] pss = new CosemObjectM[4];
            pss[0] = CeX07_Obises.CeX07.DISCONNECT_CTRL_REL_S1;
            pss[1] = CeX07_Obises.CeX07.DISCONNECT_CTRL_REL_S2;
            pss[2] = CeX07_Obises.CeX07.DISCONNECT_CTRL_REL_S3;
            pss[3] = CeX07_Obises.CeX07.DISCONNECT_CTRL_REL_S4;

            // Bit relayNumb of this value is compared with the output state. Output state 1 copies
            // the bit into controlState; any other output state inverts it. Example: value 5,
            // relay 2 and output state 0 give bit 1, so the result is 0.
            DLMSClasses* DLMS_out = dlms_vers.Prot.dll.dlms_GetData(Session, "0.0.96.4.4.255", 1, 2);
            VARVALUE_CS onMode = new VARVALUE_CS(DLMS_out->VarValue);
            Int32 onOffState = ((Int32)onMode.IntValue >> (int)relayNumb) & 1;

            DLMSClasses* DLMS_outLoc = dlms_vers.Prot.dll.dlms_GetDataWithoutErrOnNullData(Session, pss[relayNumb], (Byte)2);
            if (DLMS_outLoc->Disconnect.OutputState == 1)
            {
                Int32 valControlState = onOffState == 1 ? 1 : 0;
                *controlState = valControlState;
            }
            else
            {
                Int32 valControlState = onOffState == 1 ? 0 : 1;
                *controlState = valControlState;
            }
         
            // A second read, of attribute 3, supplies the control state.
            DLMS_outLoc = dlms_vers.Prot.dll.dlms_GetDataWithoutErrOnNullData(Session, pss[relayNumb], (Byte)3);
            *outputOn = DLMS_outLoc->Disconnect.ControlState;
        }

        /// <summary>
        /// Bits 0, 1 and 2 of the monitor value go to bytes 0, 1 and 2 as 0 or 1. Example: 5 gives
        /// 1, 0, 1.
        /// </summary>
        static unsafe void SetMonitorValue(UInt32 monitorValue, Byte* buffer)
        {
            Int32 wordState = (monitorValue & 1) == 1 ? 1 : 0;
            ((SByte*)buffer)[0] = ((SByte)wordState);

            Int32 powerSupplyState = (monitorValue & 2) == 2 ? 1 : 0;
            ((SByte*)buffer)[1] = ((SByte)powerSupplyState);

            Int32 timeState = (monitorValue & 4) == 4 ? 1 : 0;
            ((SByte*)buffer)[2] = ((SByte)timeState);
        }

        /// <summary>
        /// Sets only the byte at valueOutput, so the code must lie inside the buffer the caller
        /// passes.
        /// </summary>
        static unsafe void SetOutputValue(Int32 valueOutput, Byte* buffer)
        {
            ((SByte*)buffer)[valueOutput] = 1;
        }

        /// <summary>
        /// The same single-byte marking, for a logic code of 0, 1 or 2.
        /// </summary>
        static unsafe void SetLogicValue(Int32 valueLogic, Byte* buffer)
        {
            ((SByte*)buffer)[(Int32)valueLogic] = 1;
        }

        static unsafe void SetControlStateValue(Int32 valueControlState, Byte* buffer)
        {
            ((SByte*)buffer)[(Int32)valueControlState] = 1;
        }
    }
}
