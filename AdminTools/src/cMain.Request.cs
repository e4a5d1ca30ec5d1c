/*
 * Runs one request type against every checked device. ExecuteRequest checks the selection and the
 * request, switches the protocol, channel or storage DLLs for each device, and opens the links. It
 * then hands each device to ExecuteDeviceRequest, which calls the matching routine and records the
 * outcome on the device. ChangeActiveCommChan and ChangeActiveStorage swap a loaded DLL only when
 * its type description changes, otherwise they just reapply settings, and LoadDefaultSetting
 * restores the active module's own IDs after a multi-device run. The static RequestType is shared
 * by all of these: a No answer in an error dialog sets it to Cancel, and the loops and
 * ProcessCallBack stop when they see that.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AdminTools
{
    public partial class cMain
    {
        /// <summary>
        /// Makes channel NewCommChanID the active one in DLL index 4, given the channel currently
        /// loaded. A negative new ID releases the current DLL and returns Code -10000 with the
        /// not-set text. An unchanged ID reloads nothing. Different IDs with equal type
        /// descriptions keep the same DLL and only reload its settings. Different descriptions free
        /// the old DLL and load the new one.
        /// </summary>
        public static RESULT ChangeActiveCommChan(int NewCommChanID, int CurrentCommChanID)
        {
            RESULT tResult;

            tResult = new RESULT();

            // Code starts at 0, and only the failing branches below overwrite it.
            tResult.Code = 0;
            tResult.Description = "";

            if (NewCommChanID >= 0)
            {
                if (NewCommChanID != CurrentCommChanID)
                {
                    string NewDllName, CurDllName;

                    // Two IDs can map to the same type description and so to the same DLL file;
                    // comparing descriptions avoids an unload and reload in that case. For
                    // example, channels 2 and 5 with one description only get their settings
                    // reapplied.
                    NewDllName = cGroup.GetTypeDesctiptionByID(cGroup.Network.CommChan, NewCommChanID);
                    CurDllName = cGroup.GetTypeDesctiptionByID(cGroup.Network.CommChan, CurrentCommChanID);

                    if (NewDllName != CurDllName)
                    {
                        // Clearing SettingSet makes ExecuteRequest call SetProtocolAndCommChan
                        // again before the next exchange, because the newly loaded DLL has not
                        // been configured with the pair yet.
                        cGroup.ActiveModule.SettingSet = false;

                        // A negative current ID means nothing is loaded at index 4, so there is no
                        // connection to end and no DLL to free. ExecuteRequest passes -1 here
                        // after a failed change.
                        if (CurrentCommChanID >= 0)
                        {
                            // If CheckConnection reports 1, SetConnection is called with first
                            // argument 1 before FreeDll, so the old DLL's connection is handled
                            // before its library is released.
                            if (cSetting.CheckConnection(4) == 1)
                                cSetting.SetConnection(1, 4, false, false, ParentControl.Handle);

                            cSetting.FreeDll(4, 0);
                        }

                        // The path of the new DLL is looked up from the new ID's type description.
                        if (cSetting.LoadActiveDll(4, GetDllPathByName(4, cGroup.GetTypeDesctiptionByID(cGroup.Network.CommChan, NewCommChanID)), false))
                        {
                            // SetDllSetting runs only when LoadDllSettingFromNetwork reports that
                            // it loaded settings for this ID.
                            if (LoadDllSettingFromNetwork(4, 0, NewCommChanID))
                                cSetting.SetDllSetting(4, 0);
                        }
                        else
                        {
                            // A failed load frees the index again so nothing half-loaded stays
                            // behind, and -10000 makes ExecuteRequest set its current channel ID
                            // to -1.
                            tResult.Code = -10000;
                            tResult.Description = cConst.COMM_DLL_LOAD_ERR_CAP;
                            cSetting.FreeDll(4, 0);
                        }
                    }
                    else
                    {
                        // Same DLL file but a different ID: only this ID's stored settings are
                        // applied, and SettingSet is left as it was.
                        if (LoadDllSettingFromNetwork(4, 0, NewCommChanID))
                            cSetting.SetDllSetting(4, 0);
                    }
                }

                // Runs for every non-negative new ID, including the unchanged case, so the
                // channel-specific settings are reapplied even when no DLL work was done.
                CommChan_SetSpecSettings();
            }
            else
            {
                // A negative new ID counts as no channel configured: the current DLL is released
                // and an error is returned, so the caller skips the exchange for this device.
                cGroup.ActiveModule.SettingSet = false;

                if (CurrentCommChanID >= 0)
                {
                    if (cSetting.CheckConnection(4) == 1)
                        cSetting.SetConnection(1, 4, false, false, ParentControl.Handle);
                    cSetting.FreeDll(4, 0);
                }

                tResult.Code = -10000;
                tResult.Description = cConst.COMM_DLL_NOT_SET;
            }

            return tResult;
        }

        /// <summary>
        /// Storage counterpart of ChangeActiveCommChan, using DLL index 5 and the Storage type
        /// list. The branches and return codes are the same, but SettingSet is not touched and
        /// there is no channel-specific settings step.
        /// </summary>
        public static RESULT ChangeActiveStorage(int NewStorageID, int CurrentStorageID)
        {
            RESULT tResult;

            tResult = new RESULT();

            tResult.Code = 0;
            tResult.Description = "";

            if (NewStorageID >= 0)
            {
                if (NewStorageID != CurrentStorageID)
                {
                    string NewDllName, CurDllName;

                    NewDllName = cGroup.GetTypeDesctiptionByID(cGroup.Network.Storage, NewStorageID);
                    CurDllName = cGroup.GetTypeDesctiptionByID(cGroup.Network.Storage, CurrentStorageID);

                    // Equal descriptions keep the loaded storage DLL and only reapply the new ID's
                    // settings.
                    if (NewDllName != CurDllName)
                    {
                        // A negative current ID means index 5 holds nothing to disconnect or free.
                        if (CurrentStorageID >= 0)
                        {
                            if (cSetting.CheckConnection(5) == 1)
                                cSetting.SetConnection(1, 5, false, false, ParentControl.Handle);

                            cSetting.FreeDll(5, 0);
                        }

                        if (cSetting.LoadActiveDll(5, GetDllPathByName(5, cGroup.GetTypeDesctiptionByID(cGroup.Network.Storage, NewStorageID)), false))
                        {
                            if (LoadDllSettingFromNetwork(5, 0, NewStorageID))
                                cSetting.SetDllSetting(5, 0);
                        }
                        else
                        {
                            // On a failed load the index is freed, and -10000 makes ExecuteRequest
                            // set CurrentStorageID to -1.
                            tResult.Code = -10000;
                            tResult.Description = cConst.STORAGE_DLL_LOAD_ERR_CAP;
                            cSetting.FreeDll(5, 0);
                        }
                    }
                    else
                    {
                        if (LoadDllSettingFromNetwork(5, 0, NewStorageID))
                            cSetting.SetDllSetting(5, 0);
                    }
                }
            }
            else
            {
                // A negative new storage ID releases the current DLL and returns the not-set
                // error.
                if (CurrentStorageID >= 0)
                {
                    if (cSetting.CheckConnection(5) == 1)
                        cSetting.SetConnection(1, 5, false, false, ParentControl.Handle);
                    cSetting.FreeDll(5, 0);
                }

                tResult.Code = -10000;
                tResult.Description = cConst.STORAGE_DLL_NOT_SET;
            }

            return tResult;
        }

        /// <summary>
        /// Switches back to the protocol, channel and storage configured on the active module. The
        /// IDs the last run left loaded are passed as the current ones, so each Change call can
        /// decide whether to swap, reload or do nothing. The returned RESULT values are not
        /// inspected here.
        /// </summary>
        public static void LoadDefaultSetting(
            int CurrentProtocolID,
            int CurrentCommChanID,
            int CurrentStorageID
        )
        {
            ChangeActiveProtocol(
                cGroup.ActiveModule.ProtocolID,
                CurrentProtocolID
            );
            ChangeActiveCommChan(
                cGroup.ActiveModule.CommChanID,
                CurrentCommChanID
            );
            ChangeActiveStorage(
                cGroup.ActiveModule.StorageID,
                CurrentStorageID
            );
        }

        /// <summary>
        /// Checks request ReqType and runs it on every checked device, returning the last device's
        /// code. It returns 0 when no device qualifies, and -10000 when the parameter check or a
        /// Check routine fails. RunOnce decides whether this call creates and closes the progress
        /// dialog, and whether the final device closes its link.
        /// </summary>
        public static int ExecuteRequest(int ReqType, bool RunOnce)
        {
            double CompTotal;
            int i;
            int CurrentProtocolID;
            int CurrentCommChanID;
            int CurrentStorageID;
            bool CheckFl = true;
            bool LastDeviceFl = false;
            // One SESSION value is reused for every device; its fields, including the BSTR
            // pointers, are refilled at the top of each iteration.
            cSetting.SESSION tSession = new cSetting.SESSION();
            int iErr = 0;
            byte StorageTypeFromRequest;
            string l_ChangeErr = "";
            cGroup.SELECTED_DEVICE SelectedDevice;
            RESULT tResult;
            string l_UserName = "", l_UserPass = "";
            // Default timeout, kept only until the loop fills in a device's own value or the
            // global one.
            UInt32 l_UserTimeout = 100;

            // RequestCount and CheckCount are shared statics read by ExecuteDeviceRequest and the
            // progress code, so they are cleared before any early return.
            RequestCount = 0;
            CheckCount = 0;

            // When a specific device is active in the tree, it must itself be checked. Otherwise
            // the user is warned and nothing runs, returning 0.
            if (cGroup.ActiveModule.ObjectIndex >= 0 && cGroup.ActiveModule.DeviceIndex >= 0
                && !cGroup.Network.Objects[cGroup.ActiveModule.ObjectIndex].Devices[cGroup.ActiveModule.DeviceIndex].Checked)
            {
                Common.ShowWar(cConst.UNABLE_TO_EXECUTE_DEICE_ISNT_SELECT);
                return 0;
            }

            // CheckCount is the number of checked devices with the same module and version as the
            // active device, or else the same as the active ModuleIdx/VersionIdx entry of
            // DeviceDllList. The bounds checks stop an out-of-range index from reaching the
            // arrays; in that case CheckCount stays 0.
            if (cGroup.ActiveModule.ObjectIndex >= 0 && cGroup.ActiveModule.DeviceIndex >= 0)
            {
                CheckCount = cGroup.GetSelectedDeviceCount(
                    cGroup.Network.Objects[cGroup.ActiveModule.ObjectIndex].Devices[cGroup.ActiveModule.DeviceIndex].ModuleDesc,
                    cGroup.Network.Objects[cGroup.ActiveModule.ObjectIndex].Devices[cGroup.ActiveModule.DeviceIndex].VersionDesc);
            }
            else
            {
                if (cGroup.ActiveModule.ModuleIdx >= 0
                    && cGroup.ActiveModule.ModuleIdx < cSetting.DeviceDllList.Length
                    && cGroup.ActiveModule.VersionIdx >= 0
                    && cGroup.ActiveModule.VersionIdx < cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device.Length)
                    CheckCount = cGroup.GetSelectedDeviceCount(
                        cGroup.ActiveModule.ModuleName,
                        cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device[cGroup.ActiveModule.VersionIdx].Desc);
            }

            // No matching devices ends the call with 0, and the error box appears only when
            // MasterWorkShowErrors is set.
            if (CheckCount == 0)
            {
                if (MasterWorkShowErrors)
                    MessageBox.Show(
                        cConst.NO_CHECK_DEVICE,
                        cConst.ERROR_CAPTION,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1);

                return 0;
            }

            // RequestType is the shared value that the device loop, ExecuteDeviceRequest and
            // ProcessCallBack test for Cancel. Assigning ReqType here starts the run in a
            // non-cancelled state.
            RequestType = ReqType;

            // Проверка запуска
            StorageTypeFromRequest = GetStorageTypeFromRequest(ReqType);

            if (CheckFl)
            {
                // The numeric groups here (7–9, 10, 11–15, 16–18, 19–22, 23–25) choose which
                // snapshot is saved under DeviceDesc.UniqueKey before the run. The matching Load
                // calls after the run read it back.
                if (ReqType == 7 || ReqType == 8 || ReqType == 9)
                {
                    SaveInfoToFile(DeviceDesc.UniqueKey);
                }

                if (ReqType == 10)
                {
                    SaveCommandToFile(DeviceDesc.UniqueKey);
                }

                if (ReqType == 11 || ReqType == 12 || ReqType == 13 || ReqType == 14 || ReqType == 15)
                {
                    // Configuration requests need at least one parameter with State 1. With none,
                    // the user sees an error and -10000 is returned before anything is saved or
                    // sent.
                    if (GetSelectedParamsCount() == 0)
                    {
                        MessageBox.Show(
                            cConst.INCOR_PARAMS_COUNT_CAP,
                            cConst.ERROR_CAPTION,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error,
                            MessageBoxDefaultButton.Button1);

                        return -10000;
                    }

                    SaveConfigToFile(0, DeviceDesc.UniqueKey);
                }

                if (ReqType == 16 || ReqType == 17 || ReqType == 18)
                {
                    SaveStateToFile(0, DeviceDesc.UniqueKey);
                }

                if (ReqType == 19 || ReqType == 20 || ReqType == 21 || ReqType == 22)
                {
                    SaveDataToFile(0, DeviceDesc.UniqueKey);
                }

                if (ReqType == 23 || ReqType == 24 || ReqType == 25)
                {
                    SaveJournalToFile(DeviceDesc.UniqueKey);
                }

                // Each case either sets RequestCount directly or sets CheckFl from its Check
                // routine. The device loop runs only when CheckFl is true and RequestCount ends up
                // positive.
                switch (RequestType)
                {
                    case (int)cConst.RequestType.Search:
                    case (int)cConst.RequestType.Connect:
                    case (int)cConst.RequestType.Disconnect:
                    case (int)cConst.RequestType.GetTime:
                        {
                            // One exchange per device for these requests.
                            RequestCount = 1;
                            break;
                        }
                    case (int)cConst.RequestType.SetTime:
                    case (int)cConst.RequestType.СorrectionTime:
                        {
                            // Two exchanges per device: ExecuteDeviceRequest sets or corrects the
                            // time and then reads it back with GetDateTime, so the progress total
                            // counts both.
                            RequestCount = 2;
                            break;
                        }
                    case (int)cConst.RequestType.GetInfoUSO:
                    case (int)cConst.RequestType.GetInfoCalc:
                    case (int)cConst.RequestType.GetInfoAll:
                        {
                            CheckFl = CheckInformation(0, CheckCount);
                            break;
                        }
                    case (int)cConst.RequestType.SetCommand:
                        {
                            CheckFl = CheckCommand(0, CheckCount);
                            break;
                        }
                    case (int)cConst.RequestType.GetConfigUSO:
                        {
                            CheckFl = CheckConfiguration(0, StorageTypeFromRequest, 0, CheckCount);
                            break;
                        }
                    case (int)cConst.RequestType.GetConfigCalcAct:
                        {
                            CheckFl = CheckConfiguration(1, StorageTypeFromRequest, 0, CheckCount);
                            break;
                        }
                    case (int)cConst.RequestType.UpdateConfigUSO:
                        {
                            // Forced to 1, so both this check and the device loop below take the
                            // storage path through ChangeActiveStorage.
                            StorageTypeFromRequest = 1;
                            CheckFl = CheckConfiguration(0, StorageTypeFromRequest, 0, CheckCount);
                            break;
                        }
                    case (int)cConst.RequestType.SetConfigCalc:
                    case (int)cConst.RequestType.ParamsFromFile:
                        {
                            StorageTypeFromRequest = 1;
                            CheckFl = CheckConfiguration(1, StorageTypeFromRequest, 0, CheckCount);
                            break;
                        }
                    case (int)cConst.RequestType.GetStateUSO:
                        {
                            CheckFl = CheckState(0, StorageTypeFromRequest, 0, CheckCount);
                            break;
                        }
                    case (int)cConst.RequestType.GetStateCalc:
                        {
                            CheckFl = CheckState(0, StorageTypeFromRequest, 0, CheckCount);
                            break;
                        }
                    case (int)cConst.RequestType.GetStateCalcAct:
                        {
                            CheckFl = CheckState(1, StorageTypeFromRequest, 0, CheckCount);
                            break;
                        }
                    case (int)cConst.RequestType.GetDataCalc:
                        {
                            CheckFl = CheckData(1, 0, CheckCount);
                            break;
                        }
                    case (int)cConst.RequestType.GetDataDaily:
                    case (int)cConst.RequestType.GetDataSetting:
                        {
                            // Daily and setting data need both checks to pass; a failed
                            // CheckDataSetting skips CheckData and fails the run.
                            if (CheckDataSetting(1, 0, CheckCount))
                                CheckFl = CheckData(1, 0, CheckCount);
                            else
                                CheckFl = false;

                            break;
                        }
                    case (int)cConst.RequestType.SetDataParams:
                        {
                            CheckFl = CheckDataSetting(1, 0, CheckCount);
                            break;
                        }
                    case (int)cConst.RequestType.GetEvents:
                    case (int)cConst.RequestType.GetAlarms:
                    case (int)cConst.RequestType.GetEventSetting:
                        {
                            CheckFl = CheckJournal(1, 0, CheckCount);
                            break;
                        }
                }
            }
            // Проверка запуска

            // Если проверка запуска прошла, то проводим обработку запроса
            if (CheckFl && RequestCount > 0)
            {
                // Total units for the progress dialog. For example, 3 checked devices with
                // RequestCount 2 give CompTotal 6.
                if (CheckCount > 0)
                    CompTotal = (double)CheckCount * (double)RequestCount;
                else
                    CompTotal = RequestCount;

                // With RunOnce false, no dialog is created or closed here. The finally block
                // closes it even if an exception leaves the loop.
                if (RunOnce)
                    CreateProgressDlg(CompTotal, RequestCount);

                try
                {
                    // Local copies of the IDs now loaded. The loop updates them as it switches
                    // DLLs per device, and after the loop they are written back or passed to
                    // LoadDefaultSetting.
                    CurrentProtocolID = cGroup.ActiveModule.ProtocolID;
                    CurrentCommChanID = cGroup.ActiveModule.CommChanID;
                    CurrentStorageID = cGroup.ActiveModule.StorageID;

                    // Reset once per run. From the second device on, FirstTimeFl is false, so
                    // ExecuteDeviceRequest stops calling Add, and ActiveIndex, reset to 0 for each
                    // device, walks the entries added during the first device.
                    ConfigMessagesObj.Reset();

                    // The loop also stops as soon as a dialog answer sets RequestType to Cancel.
                    for (i = 0; (i < CheckCount) && (RequestType != (int)cConst.RequestType.Cancel); i++)
                    {
                        if (i == 1)
                            ConfigMessagesObj.FirstTimeFl = false;

                        ConfigMessagesObj.ActiveIndex = 0;
                        // GetSelectedDevice maps the i-th checked device to object and device
                        // indexes. A false Result skips it without touching progress or device
                        // state.
                        SelectedDevice = cGroup.GetSelectedDevice(i);

                        if (SelectedDevice.Result)
                        {
                            // True only for the final device of a RunOnce call. It decides whether
                            // the device session is closed after the request, and it is passed
                            // negated to ShowExchangeErrorDlg.
                            LastDeviceFl = (i == (CheckCount - 1)) && RunOnce;

                            // заполняем структуру с параметрами устройств для отображения сообщения об ошибках
                            DeviceDesc.UniqueKey = cGroup.Network.Objects[SelectedDevice.ObjIdx].Devices[SelectedDevice.DevIdx].UniqueKey;
                            DeviceDesc.ObjectName = cGroup.Network.Objects[SelectedDevice.ObjIdx].Caption;
                            DeviceDesc.DeviceName = cGroup.Network.Objects[SelectedDevice.ObjIdx].Devices[SelectedDevice.DevIdx].Caption;
                            DeviceDesc.sObjAddress = cGroup.Network.Objects[SelectedDevice.ObjIdx].Address;
                            DeviceDesc.dObjAddress = cGroup.Network.Objects[SelectedDevice.ObjIdx].Address;
                            DeviceDesc.sAddress = cGroup.Network.Objects[SelectedDevice.ObjIdx].ComputerAddress;
                            DeviceDesc.dAddress = cGroup.Network.Objects[SelectedDevice.ObjIdx].Devices[SelectedDevice.DevIdx].Address;
                            DeviceDesc.Identifier = cGroup.Network.Objects[SelectedDevice.ObjIdx].Devices[SelectedDevice.DevIdx].Identifier;
                            DeviceDesc.SerialNumber = cGroup.Network.Objects[SelectedDevice.ObjIdx].Devices[SelectedDevice.DevIdx].SerialNumber;
                            DeviceDesc.VersionDesc = cGroup.Network.Objects[SelectedDevice.ObjIdx].Devices[SelectedDevice.DevIdx].VersionDesc;
                            // ExecuteDeviceRequest reads this copied SessionState to decide
                            // whether a session is open, and restores it on cancel.
                            DeviceDesc.SessionState = cGroup.Network.Objects[SelectedDevice.ObjIdx].Devices[SelectedDevice.DevIdx].SessionState;
                            DeviceDesc.State = cGroup.Network.Objects[SelectedDevice.ObjIdx].Devices[SelectedDevice.DevIdx].ExchangeState;
                            DeviceDesc.ErrorDescription = cGroup.Network.Objects[SelectedDevice.ObjIdx].Devices[SelectedDevice.DevIdx].ErrorDescription;

                            // The device's stored user, password and timeout are used, except for
                            // a Connect on a device without its own session parameters outside
                            // DLLPath mode. That Connect uses the global SessionParam, and a
                            // successful one copies those values onto the device in
                            // ExecuteDeviceRequest.
                            if ((RequestType != (int)cConst.RequestType.Connect) ||
                                cGroup.Network.Objects[SelectedDevice.ObjIdx].Devices[SelectedDevice.DevIdx].UseSessionParam || cGroup.ExchangeMode == (int)cConst.ExchangeMode.DLLPath)
                            {
                                l_UserName = cGroup.Network.Objects[SelectedDevice.ObjIdx].Devices[SelectedDevice.DevIdx].UserName;
                                l_UserPass = cGroup.Network.Objects[SelectedDevice.ObjIdx].Devices[SelectedDevice.DevIdx].UserPass;
                                l_UserTimeout = cGroup.Network.Objects[SelectedDevice.ObjIdx].Devices[SelectedDevice.DevIdx].SessionTimeOut;
                            }
                            else
                            {
                                l_UserName = SessionParam.UserName;
                                l_UserPass = SessionParam.UserPass;
                                l_UserTimeout = SessionParam.TimeOut;
                            }
                            // Source addresses come from the object's address and computer
                            // address; destination addresses come from the object's and the
                            // device's address.
                            tSession.sNetAddress = DeviceDesc.sObjAddress;
                            tSession.sAddress = DeviceDesc.sAddress;
                            tSession.dNetAddress = DeviceDesc.dObjAddress;
                            tSession.dAddress = DeviceDesc.dAddress;
                            // StringToBSTR allocates unmanaged strings for the session. They are
                            // released with FreeBSTR at the end of this iteration, after
                            // ExecuteDeviceRequest and any device disconnect have used them.
                            tSession.Identifier = Marshal.StringToBSTR(DeviceDesc.Identifier);
                            tSession.UserType = User.Type;
                            tSession.UserName = Marshal.StringToBSTR(l_UserName);
                            tSession.UserPass = Marshal.StringToBSTR(l_UserPass);
                            tSession.TimeOut = l_UserTimeout;

                            // Marks the start of this device in the progress dialog. iErr and
                            // ExchangeState are reset so the previous device's result does not
                            // carry over.
                            AddToProgressDlg(0, true);
                            iErr = 0;
                            int ExchangeState = (int)cConst.ExchangeState.None;

                            // Type 0 requests go through the protocol and channel DLLs.
                            if (StorageTypeFromRequest == 0)
                            {
                                int ProtocolID;
                                int CommChanID;

                                // A non-negative device ID wins, and the protocol falls back to
                                // the active module. The channel falls back from device to object
                                // to active module; for example, device -1 and object 3 give
                                // channel 3.
                                if (cGroup.Network.Objects[SelectedDevice.ObjIdx].Devices[SelectedDevice.DevIdx].ProtocolID >= 0)
                                    ProtocolID = cGroup.Network.Objects[SelectedDevice.ObjIdx].Devices[SelectedDevice.DevIdx].ProtocolID;
                                else
                                    ProtocolID = cGroup.ActiveModule.ProtocolID;

                                if (cGroup.Network.Objects[SelectedDevice.ObjIdx].Devices[SelectedDevice.DevIdx].CommChanID >= 0)
                                    CommChanID = cGroup.Network.Objects[SelectedDevice.ObjIdx].Devices[SelectedDevice.DevIdx].CommChanID;
                                else if (cGroup.Network.Objects[SelectedDevice.ObjIdx].CommChanID >= 0)
                                    CommChanID = cGroup.Network.Objects[SelectedDevice.ObjIdx].CommChanID;
                                else
                                    CommChanID = cGroup.ActiveModule.CommChanID;

                                tResult = ChangeActiveProtocol(ProtocolID, CurrentProtocolID);

                                // On failure the current ID becomes -1, so the next device's
                                // Change call reloads from scratch and does not try to end a
                                // connection on, or free, the failed index.
                                if (tResult.Code == (int)cSetting.eResult.mrOk)
                                    CurrentProtocolID = ProtocolID;
                                else
                                    CurrentProtocolID = -1;

                                // The channel is switched only after the protocol succeeded;
                                // otherwise tResult keeps the protocol error for the report below.
                                if (tResult.Code == (int)cSetting.eResult.mrOk)
                                {
                                    tResult = ChangeActiveCommChan(CommChanID, CurrentCommChanID);

                                    if (tResult.Code == (int)cSetting.eResult.mrOk)
                                        CurrentCommChanID = CommChanID;
                                    else
                                        CurrentCommChanID = -1;
                                }

                                iErr = tResult.Code;
                                l_ChangeErr = tResult.Description;

                                // SetProtocolAndCommChan pairs the loaded protocol and channel. It
                                // is skipped on later devices until a DLL change clears
                                // SettingSet, and a failure replaces the description with
                                // GetError's text.
                                if ((iErr == (int)cSetting.eResult.mrOk) && (!cGroup.ActiveModule.SettingSet))
                                {
                                    iErr = cSetting.SetProtocolAndCommChan(CurrentProtocolID, CurrentCommChanID, false);

                                    if (iErr == (int)cSetting.eResult.mrOk)
                                        cGroup.ActiveModule.SettingSet = true;
                                    else
                                        l_ChangeErr = cSetting.GetError(iErr);
                                }

                                if (iErr == (int)cSetting.eResult.mrOk)
                                {
                                    // The channel connection at index 4 is opened only when
                                    // CheckConnection does not already report 1, so consecutive
                                    // devices share one connection.
                                    if (cSetting.CheckConnection(4) != 1)
                                        iErr = cSetting.SetConnection(0, 4, false, false, ParentControl.Handle);

                                    if (iErr == (int)cSetting.eResult.mrOk)
                                    {
                                        // Opens the session to the device itself. Setting
                                        // ExchangeState to Connected records that this iteration
                                        // must close it later.
                                        iErr = cSetting.CommConnectToDevice(1, tSession, ParentControl.Handle);

                                        if (iErr == (int)cSetting.eResult.mrOk)
                                            ExchangeState = (int)cConst.ExchangeState.Connected;
                                        else
                                            l_ChangeErr = cSetting.GetError(iErr);
                                    }
                                    else
                                        l_ChangeErr = cSetting.GetError(iErr);
                                }
                            }

                            // Type 1 requests go through the storage DLL instead. The storage ID
                            // falls back from device to object to active module.
                            if (StorageTypeFromRequest == 1)
                            {
                                int StorageID;

                                if (cGroup.Network.Objects[SelectedDevice.ObjIdx].Devices[SelectedDevice.DevIdx].StorageID >= 0)
                                    StorageID = cGroup.Network.Objects[SelectedDevice.ObjIdx].Devices[SelectedDevice.DevIdx].StorageID;
                                else if (cGroup.Network.Objects[SelectedDevice.ObjIdx].StorageID >= 0)
                                    StorageID = cGroup.Network.Objects[SelectedDevice.ObjIdx].StorageID;
                                else
                                    StorageID = cGroup.ActiveModule.StorageID;

                                // As with the protocol, a failed change leaves CurrentStorageID at
                                // -1 for the next device.
                                tResult = ChangeActiveStorage(StorageID, CurrentStorageID);

                                if (tResult.Code == (int)cSetting.eResult.mrOk)
                                    CurrentStorageID = StorageID;
                                else
                                    CurrentStorageID = -1;

                                iErr = tResult.Code;
                                l_ChangeErr = tResult.Description;

                                if (iErr == (int)cSetting.eResult.mrOk)
                                {
                                    // Opens the storage connection at index 5 if CheckConnection
                                    // does not report it open. A failure replaces the change
                                    // description with GetError's text.
                                    if (cSetting.CheckConnection(5) != 1)
                                        iErr = cSetting.SetConnection(0, 5, false, false, ParentControl.Handle);

                                    if (iErr != (int)cSetting.eResult.mrOk)
                                        l_ChangeErr = cSetting.GetError(iErr);
                                }
                            }

                            // After a successful setup the request runs. Otherwise the failure is
                            // audited, the device is marked Fail with the setup text, and a No
                            // answer in the dialog cancels the remaining devices.
                            if (iErr == (int)cSetting.eResult.mrOk)
                            {
                                iErr = ExecuteDeviceRequest(
                                    RequestType,
                                    tSession,
                                    SelectedDevice.ObjIdx,
                                    SelectedDevice.DevIdx,
                                    LastDeviceFl,
                                    true
                                );

                                // The device session stays open between devices. It is closed with
                                // CommConnectToDevice(0) only after the final device of a RunOnce
                                // call or after a cancel, and only if this iteration opened it.
                                if (StorageTypeFromRequest == 0 && ExchangeState == (int)cConst.ExchangeState.Connected && (LastDeviceFl || RequestType == (int)cConst.RequestType.Cancel))
                                    cSetting.CommConnectToDevice(0, tSession, ParentControl.Handle);
                            }
                            else
                            {
                                AddAuditEvent(iErr, l_ChangeErr, ReqType);
                                if (ShowExchangeErrorDlg(l_ChangeErr, !LastDeviceFl) == DialogResult.No)
                                    RequestType = (int)cConst.RequestType.Cancel;

                                cGroup.SetExchangeState(SelectedDevice.ObjIdx, SelectedDevice.DevIdx, (int)cConst.ExchangeState.Fail);
                                cGroup.SetErrorDescription(SelectedDevice.ObjIdx, SelectedDevice.DevIdx, l_ChangeErr);
                            }

                            // Frees the three BSTRs allocated for this device, on both the success
                            // and the failure branch.
                            Marshal.FreeBSTR((IntPtr)tSession.Identifier);
                            Marshal.FreeBSTR((IntPtr)tSession.UserName);
                            Marshal.FreeBSTR((IntPtr)tSession.UserPass);
                        }
                    }
                }
                finally
                {
                    if (RunOnce)
                        CloseProgressDlg();
                }

                // With a single device, the IDs loaded for it become the active module's IDs;
                // storage is written back only for storage requests. With several devices,
                // LoadDefaultSetting switches back to the module's configured DLLs.
                if (CheckCount == 1)
                {
                    cGroup.ActiveModule.ProtocolID = CurrentProtocolID;
                    cGroup.ActiveModule.CommChanID = CurrentCommChanID;
                    if (StorageTypeFromRequest == 1)
                        cGroup.ActiveModule.StorageID = CurrentStorageID;
                }
                else
                {
                    LoadDefaultSetting(CurrentProtocolID, CurrentCommChanID, CurrentStorageID);
                }
            }

            // Загружаем настроенные параметры для выбранного устройства
            if (cGroup.ActiveModule.ObjectIndex >= 0 && cGroup.ActiveModule.DeviceIndex >= 0)
            {
                // заполняем структуру с параметрами устройств для отображения сообщения об ошибках
                DeviceDesc.UniqueKey = cGroup.Network.Objects[cGroup.ActiveModule.ObjectIndex].Devices[cGroup.ActiveModule.DeviceIndex].UniqueKey;
                // DeviceDesc is refilled from the active device, because the loop left it
                // describing the last processed device.
                DeviceDesc.ObjectName = cGroup.Network.Objects[cGroup.ActiveModule.ObjectIndex].Caption;
                DeviceDesc.DeviceName = cGroup.Network.Objects[cGroup.ActiveModule.ObjectIndex].Devices[cGroup.ActiveModule.DeviceIndex].Caption;
                DeviceDesc.sObjAddress = cGroup.Network.Objects[cGroup.ActiveModule.ObjectIndex].Address;
                DeviceDesc.dObjAddress = cGroup.Network.Objects[cGroup.ActiveModule.ObjectIndex].Address;
                DeviceDesc.sAddress = cGroup.Network.Objects[cGroup.ActiveModule.ObjectIndex].ComputerAddress;
                DeviceDesc.dAddress = cGroup.Network.Objects[cGroup.ActiveModule.ObjectIndex].Devices[cGroup.ActiveModule.DeviceIndex].Address;
                DeviceDesc.Identifier = cGroup.Network.Objects[cGroup.ActiveModule.ObjectIndex].Devices[cGroup.ActiveModule.DeviceIndex].Identifier;
                DeviceDesc.SerialNumber = cGroup.Network.Objects[cGroup.ActiveModule.ObjectIndex].Devices[cGroup.ActiveModule.DeviceIndex].SerialNumber;
                DeviceDesc.VersionDesc = cGroup.Network.Objects[cGroup.ActiveModule.ObjectIndex].Devices[cGroup.ActiveModule.DeviceIndex].VersionDesc;
                DeviceDesc.SessionState = cGroup.Network.Objects[cGroup.ActiveModule.ObjectIndex].Devices[cGroup.ActiveModule.DeviceIndex].SessionState;
                DeviceDesc.State = cGroup.Network.Objects[cGroup.ActiveModule.ObjectIndex].Devices[cGroup.ActiveModule.DeviceIndex].ExchangeState;
                DeviceDesc.ErrorDescription = cGroup.Network.Objects[cGroup.ActiveModule.ObjectIndex].Devices[cGroup.ActiveModule.DeviceIndex].ErrorDescription;

                // Reads back, for the active device, the snapshot that matches ReqType. The groups
                // mirror the Save calls made before the run, plus 4–6 for date and time.
                if (ReqType == 4 || ReqType == 5 || ReqType == 6)
                    LoadDateTimeFromFile(DeviceDesc.UniqueKey);

                if (ReqType == 7 || ReqType == 8 || ReqType == 9)
                    LoadInfoFromFile(DeviceDesc.UniqueKey);

                if (ReqType == 10)
                    LoadCommandFromFile(DeviceDesc.UniqueKey);

                if (ReqType == 11 || ReqType == 12 || ReqType == 13 || ReqType == 14 || ReqType == 15)
                    LoadConfigFromFile(0, DeviceDesc.UniqueKey);

                if (ReqType == 16 || ReqType == 17 || ReqType == 18)
                    LoadStateFromFile(0, DeviceDesc.UniqueKey);

                if (ReqType == 19 || ReqType == 20 || ReqType == 21 || ReqType == 22)
                    LoadDataFromFile(0, DeviceDesc.UniqueKey);

                if (ReqType == (int)cConst.RequestType.GetEvents || ReqType == (int)cConst.RequestType.GetAlarms || ReqType == (int)cConst.RequestType.GetEventSetting)
                    LoadJournalFromFile(DeviceDesc.UniqueKey);
            }

            // A failed check overrides the code with -10000, even though no device was contacted.
            if (!CheckFl)
                iErr = -10000;

            return iErr;
        }

        /// <summary>
        /// Counts parameters with State 1 across every group of Config. For example, groups with
        /// states {1,0,1} and {1} give 3.
        /// </summary>
        private static int GetSelectedParamsCount()
        {
            int MaskCounter = 0;

            for (int CompIndex = 0; CompIndex < Config.Group.Length; CompIndex++)
            {
                for (int ParamIndex = 0; ParamIndex < Config.Group[CompIndex].Parameter.Length; ParamIndex++)
                {
                    if (Config.Group[CompIndex].Parameter[ParamIndex].State == 1)
                        MaskCounter++;
                }
            }

            return MaskCounter;
        }

        /// <summary>
        /// Runs one request on one device over an already prepared Session and records the outcome
        /// on the device. It writes the exchange state and error text, and for Search, Connect and
        /// Disconnect also the serial number, version and session state. It returns the routine's
        /// code, or 1 when no session allows the request. LastDevice and ShowError control the
        /// error dialogs.
        /// </summary>
        public static int ExecuteDeviceRequest(int ReqType, cSetting.SESSION Session, int ObjIdx, int DevIdx, bool LastDevice, bool ShowError)
        {
            int iErr = 0;
            int ii;
            byte StorageTypeFromRequest;
            string ResultDesc = "";
            int DevDesc = -1;

            RequestType = ReqType;
            AddToProgressDlg(0, false);

            StorageTypeFromRequest = GetStorageTypeFromRequest(ReqType);

            // Storage requests bracket the work with SetStorageDeviceDll(0) here and
            // SetStorageDeviceDll(1) at the end, on both the normal path and the session-error
            // path.
            if (StorageTypeFromRequest == 1)
            {
                cSetting.SetStorageDeviceDll(0);
            }

            // The request runs only if one of these holds: the copied SessionState is above 0, the
            // module description contains CE805M, the request is Connect or Search, or the request
            // is served from storage. Anything else goes to the session-error branch.
            if (DeviceDesc.SessionState > 0 || cGroup.Network.Objects[ObjIdx].Devices[DevIdx].ModuleDesc.IndexOf(CE805M) >= 0 || ReqType == (int)cConst.RequestType.Connect || ReqType == (int)cConst.RequestType.Search || StorageTypeFromRequest == 1 || StorageTypeFromRequest == 2)
            {
                cGroup.SetExchangeState(ObjIdx, DevIdx, (int)cConst.ExchangeState.Exchange);
                cGroup.SetErrorDescription(ObjIdx, DevIdx, "");
                // DoEvents lets queued UI messages, including the state change just made, be
                // handled before the request call.
                Application.DoEvents();

                string sModuleDesc = "";

                // Finds the DLL list entry whose ModulePath (ExchangeMode 0) or ModuleName equals
                // the device's module description, then the version whose Desc matches; that
                // version's ID becomes DevDesc. The first module match ends the search, and
                // DevDesc stays -1 if no version matches.
                for (ii = 0; ii < cSetting.DeviceDllList.Length; ii++)
                {
                    if (cGroup.ExchangeMode == 0)
                        sModuleDesc = cSetting.DeviceDllList[ii].ModulePath;
                    else
                        sModuleDesc = cSetting.DeviceDllList[ii].ModuleName;

                    if (sModuleDesc == cGroup.Network.Objects[ObjIdx].Devices[DevIdx].ModuleDesc)
                    {
                        for (int jj = 0; jj < cSetting.DeviceDllList[ii].Device.Length; jj++)
                        {
                            if (cSetting.DeviceDllList[ii].Device[jj].Desc == cGroup.Network.Objects[ObjIdx].Devices[DevIdx].VersionDesc)
                            {
                                DevDesc = cSetting.DeviceDllList[ii].Device[jj].ID;
                                break;
                            }
                        }
                        break;
                    }
                }

                switch (ReqType)
                {
                    case (int)cConst.RequestType.Search:
                        // When VersionDesc equals this literal, the Ex routines are called; they
                        // take no DevDesc.
                        if (cGroup.Network.Objects[ObjIdx].Devices[DevIdx].VersionDesc == "__________")
                            iErr = SearchEx(Session);
                        else
                            iErr = Search(Session, DevDesc);
                        break;

                    case (int)cConst.RequestType.Connect:
                        // Connect also uses ConnectEx when CheckFunction(2, 0, "ConnectEx")
                        // returns 0.
                        if (cGroup.Network.Objects[ObjIdx].Devices[DevIdx].VersionDesc == "__________")
                            iErr = ConnectEx(Session);
                        else if (cSetting.CheckFunction(2, 0, "ConnectEx") == 0)
                            iErr = ConnectEx(Session);
                        else
                            iErr = Connect(Session, DevDesc);
                        break;

                    case (int)cConst.RequestType.Disconnect:
                        iErr = Disconnect(Session, DevDesc);
                        break;

                    case (int)cConst.RequestType.GetTime:
                        iErr = GetDateTime(Session, DevDesc);
                        break;

                    // A successful write is followed by GetDateTime, which is the second of the
                    // two requests counted for this type.
                    case (int)cConst.RequestType.SetTime:
                        iErr = SetDateTime(Session, DevDesc);
                        if (iErr == 0)
                            iErr = GetDateTime(Session, DevDesc);
                        break;

                    case (int)cConst.RequestType.СorrectionTime:
                        iErr = CorrectionTime(Session, DevDesc);
                        if (iErr == 0)
                            iErr = GetDateTime(Session, DevDesc);
                        break;

                    case 27:
                        iErr = ExecuteInformation(Session, 2, DevDesc, StorageTypeFromRequest);
                        break;

                    case (int)cConst.RequestType.GetInfoUSO:
                    case (int)cConst.RequestType.GetInfoCalc:
                        iErr = ExecuteInformation(Session, 0, DevDesc, StorageTypeFromRequest);
                        break;

                    case (int)cConst.RequestType.GetInfoAll:
                        iErr = ExecuteInformation(Session, 1, DevDesc, StorageTypeFromRequest);
                        break;

                    case (int)cConst.RequestType.SetCommand:
                        iErr = ExecuteCommand(Session, DevDesc);
                        break;

                    case (int)cConst.RequestType.GetConfigUSO:
                    case (int)cConst.RequestType.UpdateConfigUSO:
                        {
                            // During the first device only, a message slot is added before each
                            // configuration call. ActiveIndex advances after every call, so later
                            // devices use the same slots in the same order.
                            if (ConfigMessagesObj.FirstTimeFl)
                                ConfigMessagesObj.Add();

                            iErr = ExecuteConfiguration(Session, 0, DevDesc, StorageTypeFromRequest, MasterWorkShowErrors && ShowError);

                            ConfigMessagesObj.ActiveIndex += 1;
                            break;
                        }
                    case (int)cConst.RequestType.GetConfigCalcAct:
                    case (int)cConst.RequestType.SetConfigCalc:
                        {
                            if (ConfigMessagesObj.FirstTimeFl)
                                ConfigMessagesObj.Add();

                            iErr = ExecuteConfiguration(Session, 1, DevDesc, StorageTypeFromRequest, MasterWorkShowErrors && ShowError);

                            ConfigMessagesObj.ActiveIndex += 1;
                            break;
                        }
                    case (int)cConst.RequestType.ParamsFromFile:
                        // Parameters from file pass storage type 2 instead of the computed value.
                        iErr = ExecuteConfiguration(Session, 1, DevDesc, 2, MasterWorkShowErrors && ShowError);
                        break;

                    case (int)cConst.RequestType.GetStateUSO:
                    case (int)cConst.RequestType.GetStateCalc:
                        iErr = ExecuteState(Session, 0, DevDesc, StorageTypeFromRequest);
                        break;

                    case (int)cConst.RequestType.GetStateCalcAct:
                        iErr = ExecuteState(Session, 1, DevDesc, StorageTypeFromRequest);
                        break;

                    case (int)cConst.RequestType.GetDataCalc:
                        iErr = ExecuteData(Session, 0, DevDesc, StorageTypeFromRequest);
                        break;

                    case (int)cConst.RequestType.SetDataParams:
                        iErr = ExecuteDataSetting(Session, 0, DevDesc, StorageTypeFromRequest);
                        break;

                    // ExecuteData runs only if ExecuteDataSetting returned 0. The mode argument, 0
                    // here and 1 for setting data, goes unchanged to both calls.
                    case (int)cConst.RequestType.GetDataDaily:
                        iErr = ExecuteDataSetting(Session, 0, DevDesc, StorageTypeFromRequest);
                        if (iErr == 0)
                            iErr = ExecuteData(Session, 0, DevDesc, StorageTypeFromRequest);
                        break;

                    case (int)cConst.RequestType.GetDataSetting:
                        iErr = ExecuteDataSetting(Session, 1, DevDesc, StorageTypeFromRequest);
                        if (iErr == 0)
                            iErr = ExecuteData(Session, 1, DevDesc, StorageTypeFromRequest);
                        break;

                    case (int)cConst.RequestType.GetEvents:
                    case (int)cConst.RequestType.GetAlarms:
                        iErr = ExecuteJournal(Session, 0, DevDesc, StorageTypeFromRequest);
                        break;

                    case (int)cConst.RequestType.GetEventSetting:
                        iErr = ExecuteJournal(Session, 1, DevDesc, StorageTypeFromRequest);
                        break;
                }

                // RequestType is read again because it may have been set to Cancel while the
                // routine ran.
                if (RequestType != (int)cConst.RequestType.Cancel)
                {
                    if (iErr == 0)
                    {
                        ResultDesc = cConst.REQ_OK_CAP;
                        cGroup.SetExchangeState(ObjIdx, DevIdx, (int)cConst.ExchangeState.Success);

                        // A successful Search stores the serial number and version that the
                        // routine left in DeviceDesc; Connect also marks the session as opened.
                        if (ReqType == (int)cConst.RequestType.Search)
                        {
                            cGroup.SetSerialNumber(ObjIdx, DevIdx, DeviceDesc.SerialNumber);
                            cGroup.SetVersionDesc(ObjIdx, DevIdx, DeviceDesc.VersionDesc);
                        }
                        else if (ReqType == (int)cConst.RequestType.Connect)
                        {
                            cGroup.SetSessionState(ObjIdx, DevIdx, (int)cConst.SessionStates.OpenedConn);
                            cGroup.SetSerialNumber(ObjIdx, DevIdx, DeviceDesc.SerialNumber);
                            cGroup.SetVersionDesc(ObjIdx, DevIdx, DeviceDesc.VersionDesc);
                            // When Connect used the global SessionParam, those credentials are
                            // copied onto the device, so later requests take the device branch in
                            // ExecuteRequest.
                            if (!cGroup.Network.Objects[ObjIdx].Devices[DevIdx].UseSessionParam && (cGroup.ExchangeMode != (int)cConst.ExchangeMode.DLLPath))
                            {
                                cGroup.SetSessionUserName(ObjIdx, DevIdx, SessionParam.UserName);
                                cGroup.SetSessionUserPass(ObjIdx, DevIdx, SessionParam.UserPass);
                                cGroup.SetSessionTimeOut(ObjIdx, DevIdx, SessionParam.TimeOut);
                            }
                        }
                        else if (ReqType == (int)cConst.RequestType.Disconnect)
                            cGroup.SetSessionState(ObjIdx, DevIdx, (int)cConst.SessionStates.NoConnection);
                    }
                    else
                    {
                        ResultDesc = cSetting.GetError(iErr);

                        // A failed Search resets the device to no connection and exchange state
                        // None rather than Fail. It shows the error only on the last call of a
                        // single-device run with errors enabled.
                        if (ReqType == (int)cConst.RequestType.Search)
                        {
                            cGroup.SetSerialNumber(ObjIdx, DevIdx, DeviceDesc.SerialNumber);
                            cGroup.SetVersionDesc(ObjIdx, DevIdx, DeviceDesc.VersionDesc);
                            cGroup.SetSessionState(ObjIdx, DevIdx, (int)cConst.SessionStates.NoConnection);
                            cGroup.SetExchangeState(ObjIdx, DevIdx, (int)cConst.ExchangeState.None);
                            if (CheckCount == 1 && LastDevice && ShowError && MasterWorkShowErrors)
                                ShowExchangeErrorDlg(ResultDesc, false);
                        }
                        else
                        {
                            if (ReqType == (int)cConst.RequestType.Connect)
                            {
                                cGroup.SetSerialNumber(ObjIdx, DevIdx, DeviceDesc.SerialNumber);
                                cGroup.SetVersionDesc(ObjIdx, DevIdx, DeviceDesc.VersionDesc);
                                cGroup.SetSessionState(ObjIdx, DevIdx, (int)cConst.SessionStates.NoConnection);
                            }

                            if (ReqType == (int)cConst.RequestType.Disconnect)
                                cGroup.SetSessionState(ObjIdx, DevIdx, (int)cConst.SessionStates.NoConnection);

                            cGroup.SetExchangeState(ObjIdx, DevIdx, (int)cConst.ExchangeState.Fail);
                            // In MasterWork mode this error text triggers one extra Connect request on
                            // the same device before the error dialog.
                            if (MasterWork && ResultDesc == "Не открыт сеанс связи")
                            {
                                // The nested call assigns Connect to RequestType, so the original
                                // type is put back afterwards unless that call ended in Cancel.
                                ExecuteDeviceRequest((int)cConst.RequestType.Connect, Session, ObjIdx, DevIdx, LastDevice, ShowError);
                                if (RequestType != (int)cConst.RequestType.Cancel)
                                    RequestType = ReqType;
                            }

                            // A No answer cancels the remaining devices of the run.
                            if (ShowError && MasterWorkShowErrors && ShowExchangeErrorDlg(ResultDesc, !LastDevice) == DialogResult.No)
                                RequestType = (int)cConst.RequestType.Cancel;
                        }
                    }

                    // The success caption or the error text is stored on the device for both
                    // outcomes.
                    cGroup.SetErrorDescription(ObjIdx, DevIdx, ResultDesc);
                }
                else
                {
                    // On cancel the device keeps the session state copied into DeviceDesc and is
                    // marked Success with the cancel caption, so a cancelled device does not show
                    // as failed.
                    ResultDesc = cConst.REQ_CANCEL_CAP;
                    cGroup.SetSessionState(ObjIdx, DevIdx, DeviceDesc.SessionState);
                    cGroup.SetExchangeState(ObjIdx, DevIdx, (int)cConst.ExchangeState.Success);
                    cGroup.SetErrorDescription(ObjIdx, DevIdx, ResultDesc);
                }
            }
            else
            {
                // Nothing is sent. Code 1 is returned, and progress advances by the full
                // RequestCount so the bar still reaches its total.
                iErr = 1;
                ResultDesc = cConst.SESSION_ERR_CAP;
                AddToProgressDlg(RequestCount, false);

                if (ShowError && ShowExchangeErrorDlg(ResultDesc, !LastDevice) == DialogResult.No)
                    RequestType = (int)cConst.RequestType.Cancel;

                cGroup.SetExchangeState(ObjIdx, DevIdx, (int)cConst.ExchangeState.Fail);
                cGroup.SetErrorDescription(ObjIdx, DevIdx, ResultDesc);
            }

            // Every outcome, including cancel and session errors, is written to the audit log.
            AddAuditEvent(iErr, ResultDesc, ReqType);

            if (StorageTypeFromRequest == 1)
            {
                cSetting.SetStorageDeviceDll(1);
            }

            return iErr;
        }

        /// <summary>
        /// Maps a request type to 1 when it is served through the storage DLL and to 0 otherwise.
        /// ExecuteRequest uses the result to choose between ChangeActiveStorage and the
        /// protocol-and-channel path.
        /// </summary>
        private static byte GetStorageTypeFromRequest(int ReqType)
        {
            byte StorageTypeFromRequest;

            switch (ReqType)
            {
                case (int)cConst.RequestType.GetInfoCalc:
                case (int)cConst.RequestType.GetInfoAll:
                case (int)cConst.RequestType.UpdateConfigUSO:
                case (int)cConst.RequestType.SetConfigCalc:
                case (int)cConst.RequestType.ParamsFromFile:
                case (int)cConst.RequestType.GetStateCalc:
                case (int)cConst.RequestType.GetStateCalcAct:
                case (int)cConst.RequestType.GetDataDaily:
                case (int)cConst.RequestType.GetDataSetting:
                case (int)cConst.RequestType.GetAlarms:
                case (int)cConst.RequestType.GetEventSetting:
                    {
                        StorageTypeFromRequest = 1;
                        break;
                    }
                default:
                    {
                        StorageTypeFromRequest = 0;
                        break;
                    }
            }

            return StorageTypeFromRequest;
        }

        /// <summary>
        /// Progress callback that receives a completed count. It returns 0 when RequestType is
        /// Cancel and 1 otherwise.
        /// </summary>
        public static byte ProcessCallBack(UInt32 ExecuteCount)
        {
            // Checked both before and after DoEvents, because handling queued UI messages can set
            // Cancel in between.
            if (RequestType == (int)cConst.RequestType.Cancel)
                return 0;

            Application.DoEvents();

            if (RequestType == (int)cConst.RequestType.Cancel)
                return 0;

            // Journal requests add 0, and other non-data requests add ExecuteCount as it is. Data
            // requests convert steps to a percentage of the time span: 3600 s per step, 12 steps
            // and 86400 s in total give 3600×12×100/86400 = 50.
            if (RequestType != (int)cConst.RequestType.GetEvents &&
                RequestType != (int)cConst.RequestType.GetAlarms &&
                RequestType != (int)cConst.RequestType.GetEventSetting)
            {
                    if ((RequestType == (int)cConst.RequestType.GetDataCalc) ||
                        (RequestType == (int)cConst.RequestType.GetDataDaily) ||
                        (RequestType == (int)cConst.RequestType.GetDataSetting))
                        AddToProgressDlg(((double)DataIntervalSecondCount * (double)ExecuteCount * 100) / (double)DataAllSecondCount, false);
                    else
                        AddToProgressDlg(ExecuteCount, false);
            }
            else
                AddToProgressDlg(0, false);

            return 1;
        }
    }
}
