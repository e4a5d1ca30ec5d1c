/*
 * Moves one device's data-reading settings between its saved copy (cMain.tmpData, loaded from and
 * saved back to a file keyed by the device's UniqueKey) and either the device or a storage, and
 * checks the settings being edited in cMain.Data. CheckData validates cMain.Data, adds to the
 * shared RequestCount, and can copy the checked selections into the saved file of each selected
 * group device. ExecuteDataSetting loads such a file, runs the data-info, tariff, AP and MC steps
 * in order, each only while ExecuteRes is 0 and RequestType is not Cancel, and then saves tmpData
 * back. SetDataIntervalFromDeep derives the StartDT/EndDT interval that CheckData uses.
 */
using System;

namespace AdminTools
{
    public partial class cMain
    {
        /// <summary>
        /// Action 0 reads into tmpData and Action 1 writes from it. StorageType 0 talks to the
        /// device through Session and DeviceID, and StorageType 1 talks to the storage addressed by
        /// STORAGE_Device. Returns the last native result code, where 0 means success. Any nonzero
        /// code skips the steps after it, and tmpData is still saved to file.
        /// </summary>
        public static unsafe int ExecuteDataSetting(cSetting.SESSION Session, byte Action, int DeviceID, byte StorageType)
        {
            int i, j;
            int ExecuteRes = 0;
            uint MCCount;
            cSetting.STORAGE_DEVICE STORAGE_Device = new cSetting.STORAGE_DEVICE();
            cSetting.DEVICE_INFORMATION DevInfo = new cSetting.DEVICE_INFORMATION();
            cSetting.DATA_INFO DataInfo = new cSetting.DATA_INFO();
            cSetting.AP_INFO[] APInfo = new cSetting.AP_INFO[0];
            uint APCount;
            cSetting.MC_INFO[] MCInfo = new cSetting.MC_INFO[0];
            cSetting.MC_DEVICE[] MCDevice = new cSetting.MC_DEVICE[0];
            cSetting.STORAGE_TARIFF_DESC[] STOR_TARIFF_DESC;
            int k;
            // Used only as the initial identifier string for MC device reads, so the native call
            // has a buffer of that string's length to write into.
            string MCNumberStr = cConst.MAX_STRING;
            char NullChar = '\0';
            uint TarrifID;
            string AllNulls;

            STORAGE_Device.dNetAddress = Session.dNetAddress;
            STORAGE_Device.dAddress = Session.dAddress;
            STORAGE_Device.pIdentifier = Session.Identifier;

            LoadDataFromFile(DataPathType.Main, cMain.DeviceDesc.UniqueKey);

            // The data-info step runs for a read when the types are not fixed, or for a write to
            // storage. A write to the device, or a read with fixed types, skips it and only
            // advances the progress dialog.
            if ((RequestType != (int)cConst.RequestType.Cancel) && (((Action == 0) && !tmpData.FixedTypes) || ((Action == 1) && (StorageType == 1))))
            {
                DataInfo.DataID = tmpData.ID;
                DataInfo.ValType = tmpData.ValType;
                DataInfo.PeriodType = tmpData.PeriodType;
                DataInfo.PeriodCount = tmpData.PeriodCount;
                if ((StorageType == 0) && (Action == 0))
                {
                    // A device read fills DataInfo in place. A storage read gets it from
                    // StorageExecuteDataInfo below instead.
                    ExecuteRes = cSetting.DeviceGetDataInfo(Session, DeviceID, &DataInfo, 1);
                }
                if (StorageType == 1)
                {
                    if (Action == 1)
                    {
                        // The BSTRs are allocated only for the native call and freed straight
                        // after it, whatever result it returns.
                        DevInfo.Description = System.Runtime.InteropServices.Marshal.StringToBSTR(cMain.DeviceDesc.VersionDesc);
                        DevInfo.SerialNumber = System.Runtime.InteropServices.Marshal.StringToBSTR(cMain.DeviceDesc.SerialNumber);
                        ExecuteRes = cSetting.StorageExecuteDeviceInfo(Action, STORAGE_Device, &DevInfo);
                        System.Runtime.InteropServices.Marshal.FreeBSTR(DevInfo.Description);
                        System.Runtime.InteropServices.Marshal.FreeBSTR(DevInfo.SerialNumber);
                    }
                    // For a read, ExecuteRes is still 0 here. For a write, the data info goes to
                    // storage only if the device info was accepted.
                    if (ExecuteRes == 0)
                    {
                        ExecuteRes = cSetting.StorageExecuteDataInfo(Action, STORAGE_Device, &DataInfo, 1);
                    }
                }
                if (ExecuteRes == 0)
                {
                    // Only a read copies the returned value type and period back. A write leaves
                    // tmpData as it was.
                    if (Action == 0)
                    {
                        tmpData.ValType = DataInfo.ValType;
                        tmpData.PeriodType = DataInfo.PeriodType;
                        tmpData.PeriodCount = DataInfo.PeriodCount;
                    }
                    AddToProgressDlg(1.0, false);
                }
            }
            else
            {
                // Advances the progress dialog the same amount as a successful data-info step, so
                // the later steps start from the same position either way.
                AddToProgressDlg(1.0, false);
            }

            if (RequestType != (int)cConst.RequestType.Cancel)
            {
                // Tariff links are written only to storage. Each checked or unchecked tariff in
                // tmpData gets one DataID/TariffID pair, and the array is pinned for the call.
                if ((ExecuteRes == 0) && (Action == 1) && (StorageType == 1))
                {
                    STOR_TARIFF_DESC = new cSetting.STORAGE_TARIFF_DESC[tmpData.TariffCount];
                    for (i = 0; i < tmpData.TariffCount; i++)
                    {
                        STOR_TARIFF_DESC[i].DataID = tmpData.ID;
                        STOR_TARIFF_DESC[i].TariffID = tmpData.Tariff[i].ID;
                    }
                    fixed (cSetting.STORAGE_TARIFF_DESC* pSTOR_TARIFF_DESC = STOR_TARIFF_DESC)
                    {
                        ExecuteRes = cSetting.StorageSaveTariffInfo(STORAGE_Device, pSTOR_TARIFF_DESC, (uint)tmpData.TariffCount);
                    }
                }

                // The AP step runs only when the data has APs. On a read it rebuilds which MCs
                // belong to each checked AP and marks those MCs checked, and the MC step below
                // then works on that set.
                if ((tmpData.APCount > 0) && (ExecuteRes == 0) && (RequestType != (int)cConst.RequestType.Cancel))
                {

                    // Clears all MC selections first, so only MCs reported for checked APs are
                    // checked afterwards. On a write nothing sets them again, so the MC step below
                    // finds no checked MC.
                    for (i = 0; i < tmpData.MCCount; i++) tmpData.MC[i].Checked = false;
                    // Each AP gets a BSTR of tmpData.MCCount zero characters. The native side
                    // marks an MC by writing a nonzero byte at that MC's index.
                    AllNulls = new string(NullChar, tmpData.MCCount);
                    MCCount = 0;
                    // MCCount is reused here to count checked APs. A read also empties each
                    // checked AP's MCIndex, so a failed call leaves no stale links.
                    for (i = 0; i < tmpData.APCount; i++)
                    {
                        if (tmpData.AP[i].Checked)
                        {
                            if (Action == 0)
                                tmpData.AP[i].MCIndex = new int[0];
                            MCCount++;
                        }
                    }

                    //AP
                    APInfo = new cSetting.AP_INFO[MCCount];
                    APCount = 0;
                    for (i = 0; i < tmpData.APCount; i++)
                    {
                        // APInfo has exactly one slot per checked AP. The length guard keeps
                        // APCount inside it.
                        if (tmpData.AP[i].Checked && APCount < APInfo.Length)
                        {
                            APInfo[APCount].DataID = tmpData.ID;
                            APInfo[APCount].APID = tmpData.AP[i].ID;
                            APInfo[APCount].MCNumber = System.Runtime.InteropServices.Marshal.StringToBSTR(AllNulls);
                            APCount++;
                        }
                    }
                    // Only a device read fills the AP buffers. A storage read makes no AP call
                    // here, so its buffers stay zero and each checked AP ends with an empty
                    // MCIndex.
                    if ((StorageType == 0) && (MCCount > 0) && (Action == 0))
                    {
                        fixed (cSetting.AP_INFO* pAPInfo = APInfo)
                        {
                            ExecuteRes = cSetting.DeviceGetAPInfo(Session, DeviceID, pAPInfo, MCCount, fProcessCallBack);
                        }

                    }

                    // Matches each checked AP to its APInfo entry by DataID and APID. It then
                    // scans the first tmpData.MCCount bytes of the entry's buffer twice: once to
                    // size MCIndex and once to fill it. Example: bytes 0,1,0,1 give MCIndex {1,3}
                    // and check MC[1] and MC[3].
                    if ((Action == 0) && (ExecuteRes == 0))
                    {
                        for (i = 0; i < tmpData.APCount; i++)
                        {
                            if (tmpData.AP[i].Checked)
                            {
                                for (j = 0; j < APInfo.Length; j++)
                                {
                                    if ((tmpData.ID == APInfo[j].DataID) && (tmpData.AP[i].ID == APInfo[j].APID))
                                    {
                                        // TarrifID is used only as a running counter in this loop.
                                        TarrifID = 0;
                                        for (k = 0; k < tmpData.MCCount; k++)
                                        {
                                            if (System.Runtime.InteropServices.Marshal.ReadByte(APInfo[j].MCNumber, k) > 0) TarrifID++;
                                        }
                                        tmpData.AP[i].MCIndex = new int[TarrifID];
                                        TarrifID = 0;
                                        for (k = 0; k < tmpData.MCCount; k++)
                                        {
                                            if (System.Runtime.InteropServices.Marshal.ReadByte(APInfo[j].MCNumber, k) > 0)
                                            {
                                                tmpData.AP[i].MCIndex[TarrifID] = k;
                                                tmpData.MC[k].Checked = true;
                                                TarrifID++;
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Frees every AP buffer, including after a failed call, because they were
                    // allocated above in all cases.
                    for (i = 0; i < APInfo.Length; i++)
                    {
                        System.Runtime.InteropServices.Marshal.FreeBSTR(APInfo[i].MCNumber);
                    }

                }
                //MC
                if (ExecuteRes == 0 && RequestType != (int)cConst.RequestType.Cancel)
                {
                    // MCCount now counts checked MCs. After an AP read these are the MCs linked to
                    // checked APs, and without APs they are tmpData's own selection.
                    MCCount = 0;
                    for (i = 0; i < tmpData.MCCount; i++)
                    {

                        if (tmpData.MC[i].Checked) MCCount++;
                    }
                    if (MCCount > 0)
                    {
                        //MC
                        if (fnNetReportInitProgres != null) fnNetReportInitProgres(0, Convert.ToInt32(MCCount * 2));
                        // Both arrays hold one entry per checked MC, in tmpData order, and both
                        // are indexed by the same counter.
                        MCInfo = new cSetting.MC_INFO[MCCount];
                        MCDevice = new cSetting.MC_DEVICE[MCCount];
                        TarrifID = 0;
                        // TarrifID is the next free slot. The guard on both lengths stops the fill
                        // once every checked MC has an entry.
                        for (i = 0; (i < tmpData.MCCount) && ((TarrifID < MCInfo.Length) && (TarrifID < MCDevice.Length)); i++)
                        {
                            if (tmpData.MC[i].Checked)
                            {
                                // For a read, entry i of cMain.Data's MC arrays is cleared: PQ
                                // fields to -1, device fields to zero and an empty identifier. The
                                // request entries still take their starting values from tmpData.
                                if (Action == 0)
                                {
                                    cMain.Data.MCInfo[i].PQGroup = -1;
                                    cMain.Data.MCInfo[i].PQType = -1;
                                    cMain.Data.MCInfo[i].PQMSU = -1;
                                    cMain.Data.MCDevice[i].ID = 0;
                                    cMain.Data.MCDevice[i].NetAddress = 0;
                                    cMain.Data.MCDevice[i].Address = 0;
                                    cMain.Data.MCDevice[i].Identifier = "";
                                }
                                MCInfo[TarrifID].DataID = tmpData.ID;
                                MCInfo[TarrifID].MCID = tmpData.MC[i].ID;
                                MCInfo[TarrifID].PQGroup = tmpData.MCInfo[i].PQGroup;
                                MCInfo[TarrifID].PQType = tmpData.MCInfo[i].PQType;
                                MCInfo[TarrifID].PQMSU = tmpData.MCInfo[i].PQMSU;
                                MCDevice[TarrifID].DataID = tmpData.ID;
                                MCDevice[TarrifID].MCID = tmpData.MC[i].ID;
                                MCDevice[TarrifID].ID = tmpData.MCDevice[i].ID;
                                MCDevice[TarrifID].NetAddr = tmpData.MCDevice[i].NetAddress;
                                MCDevice[TarrifID].Addr = tmpData.MCDevice[i].Address;
                                // A read passes a buffer for the native call to write the
                                // identifier into. A write passes the stored identifier.
                                if (Action == 0)
                                    MCDevice[TarrifID].pIdentifier = System.Runtime.InteropServices.Marshal.StringToBSTR(MCNumberStr);
                                else
                                    MCDevice[TarrifID].pIdentifier = System.Runtime.InteropServices.Marshal.StringToBSTR(tmpData.MCDevice[i].Identifier);
                                TarrifID++;
                            }
                        }
                        // A device read gets the MC info first. It asks for MC devices only when
                        // that worked, the request is not cancelled, and CheckFunction returns 0
                        // for "GetMCDevice".
                        if ((StorageType == 0) && (Action == 0))
                        {
                            fixed (cSetting.MC_INFO* pMCInfo = MCInfo)
                            {
                                ExecuteRes = cSetting.DeviceGetMCInfo(Session, DeviceID, pMCInfo, MCCount, fProcessCallBack);
                            }
                            if ((ExecuteRes == 0) && (RequestType != (int)cConst.RequestType.Cancel) && (cSetting.CheckFunction((byte)2, (byte)0, "GetMCDevice") == 0))
                            {
                                fixed (cSetting.MC_DEVICE* pMCDevice = MCDevice)
                                {
                                    ExecuteRes = cSetting.DeviceGetMCDevice(Session, DeviceID, pMCDevice, MCCount, fProcessCallBack);
                                }
                            }
                        }
                        // Storage reads and writes both handle MC info first and then MC devices.
                        // The device step runs only if the info step returned 0.
                        if (StorageType == 1)
                        {
                            fixed (cSetting.MC_INFO* pMCInfo = MCInfo)
                            {
                                ExecuteRes = cSetting.StorageExecuteMCInfo(Action, STORAGE_Device, pMCInfo, MCCount);
                            }
                            if ((ExecuteRes == 0) && (RequestType != (int)cConst.RequestType.Cancel))
                            {
                                fixed (cSetting.MC_DEVICE* pMCDevice = MCDevice)
                                {
                                    ExecuteRes = cSetting.StorageExecuteMCDevice(Action, STORAGE_Device, pMCDevice, MCCount);
                                }
                            }
                        }
                        // After a read, each checked MC takes its PQ fields and device fields from
                        // the entry with matching DataID and MCID. An MC with no matching entry
                        // keeps its values from tmpData.
                        if (Action == 0)
                        {
                            for (i = 0; i < tmpData.MCCount; i++)
                            {
                                if (tmpData.MC[i].Checked)
                                {
                                    for (j = 0; j < MCInfo.Length; j++)
                                    {
                                        if ((tmpData.ID == MCInfo[j].DataID) && (tmpData.MC[i].ID == MCInfo[j].MCID))
                                        {
                                            tmpData.MCInfo[i].PQGroup = MCInfo[j].PQGroup;
                                            tmpData.MCInfo[i].PQType = MCInfo[j].PQType;
                                            tmpData.MCInfo[i].PQMSU = MCInfo[j].PQMSU;
                                            break;
                                        }
                                    }
                                    for (j = 0; j < MCDevice.Length; j++)
                                    {
                                        if ((tmpData.ID == MCDevice[j].DataID) && (tmpData.MC[i].ID == MCDevice[j].MCID))
                                        {
                                            tmpData.MCDevice[i].ID = MCDevice[j].ID;
                                            tmpData.MCDevice[i].NetAddress = MCDevice[j].NetAddr;
                                            tmpData.MCDevice[i].Address = MCDevice[j].Addr;
                                            // The identifier is read back from the BSTR as a
                                            // UTF-16 string before the BSTR is freed below.
                                            tmpData.MCDevice[i].Identifier = System.Runtime.InteropServices.Marshal.PtrToStringUni(MCDevice[j].pIdentifier);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // Frees every identifier BSTR allocated above, on both success and
                        // failure.
                        for (i = 0; i < MCDevice.Length; i++)
                        {
                            System.Runtime.InteropServices.Marshal.FreeBSTR(MCDevice[i].pIdentifier);
                        }
                    }
                }
            }
            if (fnNetReportInitProgres != null) fnNetReportInitProgres(0, 0);
            // tmpData is saved even after a failure or cancel, so anything a read already copied
            // in is kept.
            SaveDataToFile(DataPathType.Main, cMain.DeviceDesc.UniqueKey);
            return ExecuteRes;
        }

        /// <summary>
        /// Sets cMain.Data.EndDT to the current time and StartDT to EndDT minus DeepPeriodCount
        /// units, chosen by DeepPeriodType. Types 0 to 5 are seconds, minutes, hours, days, months
        /// and years. Example: type 3 with count 7 gives a start seven days before now.
        /// </summary>
        public static void SetDataIntervalFromDeep()
        {
            // 2001-01-01 serves as the floor and as the "no value" date. StartDT never goes below
            // it.
            DateTime NullDateTime = new DateTime(2001, 01, 01);
            cMain.Data.EndDT = NullDateTime;
            cMain.Data.StartDT = cMain.Data.EndDT;
            // If the clock is not past the floor, both ends stay at the floor.
            if (System.DateTime.Compare(System.DateTime.Now, NullDateTime) > 0)
            {
                cMain.Data.EndDT = System.DateTime.Now;
                cMain.Data.StartDT = cMain.Data.EndDT;
                // A DeepPeriodType outside 0 to 5 leaves StartDT equal to EndDT, giving an empty
                // interval.
                switch (cMain.Data.DeepPeriodType)
                {
                    case 0:
                        // A count too large for DateTime makes the Add call throw, and the catch
                        // falls back to the floor. A result earlier than the floor is also clamped
                        // up to it.
                        try { cMain.Data.StartDT = cMain.Data.EndDT.AddSeconds(-cMain.Data.DeepPeriodCount); }
                        catch { cMain.Data.StartDT = NullDateTime; }
                        if (System.DateTime.Compare(cMain.Data.StartDT, NullDateTime) < 0)
                            cMain.Data.StartDT = NullDateTime;
                        break;
                    case 1:
                        try { cMain.Data.StartDT = cMain.Data.EndDT.AddMinutes(-cMain.Data.DeepPeriodCount); }
                        catch { cMain.Data.StartDT = NullDateTime; }
                        if (System.DateTime.Compare(cMain.Data.StartDT, NullDateTime) < 0)
                            cMain.Data.StartDT = NullDateTime;
                        break;
                    case 2:
                        try { cMain.Data.StartDT = cMain.Data.EndDT.AddHours(-cMain.Data.DeepPeriodCount); }
                        catch { cMain.Data.StartDT = NullDateTime; }
                        if (System.DateTime.Compare(cMain.Data.StartDT, NullDateTime) < 0)
                            cMain.Data.StartDT = NullDateTime;
                        break;
                    case 3:
                        try { cMain.Data.StartDT = cMain.Data.EndDT.AddDays(-cMain.Data.DeepPeriodCount); }
                        catch { cMain.Data.StartDT = NullDateTime; }
                        if (System.DateTime.Compare(cMain.Data.StartDT, NullDateTime) < 0)
                            cMain.Data.StartDT = NullDateTime;
                        break;
                    // Months and years use calendar arithmetic. Example: from the 31st, one month
                    // back lands on that month's last valid day.
                    case 4:
                        try { cMain.Data.StartDT = cMain.Data.EndDT.AddMonths(-cMain.Data.DeepPeriodCount); }
                        catch { cMain.Data.StartDT = NullDateTime; }
                        if (System.DateTime.Compare(cMain.Data.StartDT, NullDateTime) < 0)
                            cMain.Data.StartDT = NullDateTime;
                        break;
                    case 5:
                        try { cMain.Data.StartDT = cMain.Data.EndDT.AddYears(-cMain.Data.DeepPeriodCount); }
                        catch { cMain.Data.StartDT = NullDateTime; }
                        if (System.DateTime.Compare(cMain.Data.StartDT, NullDateTime) < 0)
                            cMain.Data.StartDT = NullDateTime;
                        break;
                }
            }
        }

        /// <summary>
        /// Returns false at the first problem, after showing a stop message box for every check
        /// except the device range check. On success it adds to cMain.RequestCount. For CheckType 1
        /// or 2 it also copies the selections into each selected group device's saved file.
        /// </summary>
        public static bool CheckData(byte CheckType, int StartDeviceIndex, int DeviceCount)
        {
            int i, j, k;
            int DataCount = 0;
            bool MCChecked = false, APChecked = false, TariffChecked = false;
            cGroup.SELECTED_DEVICE Selected;
            byte CPeriodType;
            // ValType 7 is handled as period type 6. This skips the period-count checks and the
            // interval-order check below.
            if (cMain.Data.ValType == 7) CPeriodType = 6;
            else CPeriodType = cMain.Data.PeriodType;

            // With APs, at least one AP must be checked. Without APs, at least one MC must be
            // checked.
            if (cMain.Data.APCount > 0)
            {
                for (i = 0; i < cMain.Data.APCount; i++)
                {
                    if (cMain.Data.AP[i].Checked)
                    {
                        APChecked = true;
                        break;
                    }
                }
                if (APChecked == false)
                {
                    System.Windows.Forms.MessageBox.Show(cConst.DATA_AP_ERR_CAP, cConst.ERROR_SET_CAPTION, System.Windows.Forms.MessageBoxButtons.OK,
                                            System.Windows.Forms.MessageBoxIcon.Stop, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    return false;
                }
            }
            else
            {
                for (i = 0; i < cMain.Data.MCCount; i++)
                {
                    if (cMain.Data.MC[i].Checked)
                    {
                        MCChecked = true;
                        break;
                    }
                }
                if (MCChecked == false)
                {
                    System.Windows.Forms.MessageBox.Show(cConst.DATA_MC_ERR_CAP, cConst.ERROR_SET_CAPTION, System.Windows.Forms.MessageBoxButtons.OK,
                                            System.Windows.Forms.MessageBoxIcon.Stop, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    return false;
                }
            }
            // The message lists the captions of the first three tariffs and then "..." if there
            // are more. Example: four tariffs A to D with none checked give "(A, B, C...)". The
            // loop stops at the first checked tariff.
            string ErrMsg = cConst.DATA_MEAS_ERR_CAP + " (";
            for (i = 0; i < cMain.Data.TariffCount; i++)
            {
                if (i < 3)
                {
                    if (i > 0) ErrMsg += ", ";
                    ErrMsg += cSetting.GetCaption(2, 0, cMain.Data.Tariff[i].CaptionID);
                }
                if (i == 3) ErrMsg += "...";
                if (cMain.Data.Tariff[i].Checked)
                {
                    TariffChecked = true;
                    break;
                }
            }
            if (TariffChecked == false)
            {
                ErrMsg += ")";
                System.Windows.Forms.MessageBox.Show(ErrMsg, cConst.ERROR_SET_CAPTION, System.Windows.Forms.MessageBoxButtons.OK,
                                        System.Windows.Forms.MessageBoxIcon.Stop, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                return false;
            }
            // Fixed types need a nonzero period count, except for type 6. The period must also
            // divide evenly into a day (86400 seconds, 1440 minutes, 24 hours) or a year (12
            // months). Example: 15 minutes passes because 1440 % 15 == 0, while 7 minutes fails
            // because the remainder is 5. Types 3 and 5 have no divisibility check.
            if (cMain.Data.FixedTypes)
            {
                if ((CPeriodType != 6) && (cMain.Data.PeriodCount == 0))
                {
                    System.Windows.Forms.MessageBox.Show(cConst.PERIOD_ERR_CAP, cConst.ERROR_SET_CAPTION, System.Windows.Forms.MessageBoxButtons.OK,
                                            System.Windows.Forms.MessageBoxIcon.Stop, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    return false;
                }
                if (((CPeriodType == 0) && ((86400 % cMain.Data.PeriodCount) > 0))
                    || ((CPeriodType == 1) && ((1440 % cMain.Data.PeriodCount) > 0))
                    || ((CPeriodType == 2) && ((24 % cMain.Data.PeriodCount) > 0))
                    || ((CPeriodType == 4) && ((12 % cMain.Data.PeriodCount) > 0)))
                {
                    System.Windows.Forms.MessageBox.Show(cConst.PERIOD_ERR_CAP, cConst.ERROR_SET_CAPTION, System.Windows.Forms.MessageBoxButtons.OK,
                                            System.Windows.Forms.MessageBoxIcon.Stop, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    return false;
                }
            }

            // ExecuteType 1 or CheckType 2 replaces the interval with one counted back from now.
            if ((cMain.Data.ExecuteType == 1) || (CheckType == 2))
            {
                cMain.SetDataIntervalFromDeep();
            }
            
            if ( (CPeriodType != 6) && (System.DateTime.Compare(cMain.Data.StartDT, cMain.Data.EndDT) > 0))
            {
                System.Windows.Forms.MessageBox.Show(cConst.INTERVAL_ERR_CAP, cConst.ERROR_SET_CAPTION, System.Windows.Forms.MessageBoxButtons.OK,
                                        System.Windows.Forms.MessageBoxIcon.Stop, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                return false;
            }
            // The period count is checked only for fixed types. It must be between 1 and 100000.
            DataCount = CountDataPeriods(cMain.Data.StartDT, cMain.Data.EndDT, CPeriodType, cMain.Data.PeriodCount);
            if (cMain.Data.FixedTypes)
            {
                if (DataCount == 0)
                {
                    System.Windows.Forms.MessageBox.Show(cConst.INTERVAL_NULL_ERR_CAP, cConst.ERROR_SET_CAPTION, System.Windows.Forms.MessageBoxButtons.OK,
                                            System.Windows.Forms.MessageBoxIcon.Stop, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    return false;
                }
                if (DataCount > 100000)
                {
                    System.Windows.Forms.MessageBox.Show(cConst.INTERVAL_MAX_ERR_CAP, cConst.ERROR_SET_CAPTION, System.Windows.Forms.MessageBoxButtons.OK,
                                            System.Windows.Forms.MessageBoxIcon.Stop, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    return false;
                }
            }
            else
            {
                // Non-fixed types add one request, and a season read adds one more.
                cMain.RequestCount++;
            }
            if (cMain.Data.SeasonRead)
            {
                cMain.RequestCount++;
            }
            // Each checked tariff adds 100 requests per MC. With APs every MC counts, and without
            // APs only checked MCs count. Example: 4 MCs and 2 checked tariffs in the AP case add
            // 800.
            if (cMain.Data.APCount > 0)
            {
                for (i = 0; i < cMain.Data.MCCount; i++)
                {
                    for (j = 0; j < cMain.Data.TariffCount; j++)
                    {
                        if (cMain.Data.Tariff[j].Checked)
                        {
                            cMain.RequestCount += 100;
                        }
                    }
                }
            }
            else
            {
                for (i = 0; i < cMain.Data.MCCount; i++)
                {
                    if (cMain.Data.MC[i].Checked)
                    {
                        for (j = 0; j < cMain.Data.TariffCount; j++)
                        {
                            if (cMain.Data.Tariff[j].Checked)
                            {
                                cMain.RequestCount += 100;
                            }
                        }
                    }
                }
            }
            // Propagation runs only for group checks. The range StartDeviceIndex to
            // StartDeviceIndex + DeviceCount must lie within CheckCount, otherwise the method
            // returns false with no message.
            if (cMain.CheckCount > 0)
            {
                if ((CheckType == 1) || (CheckType == 2))
                {
                    if ( StartDeviceIndex < 0 || StartDeviceIndex >= cMain.CheckCount || StartDeviceIndex + DeviceCount > cMain.CheckCount) return false;
                    for (i = StartDeviceIndex; i < StartDeviceIndex + DeviceCount ; i++)
                    {
                        Selected = cGroup.GetSelectedDevice(i);
                        // Each selected device's settings are loaded into tmpData, updated from
                        // cMain.Data, and saved back under the same key. This overwrites whatever
                        // tmpData held before.
                        LoadDataFromFile(DataPathType.Main, cGroup.Network.Objects[Selected.ObjIdx].Devices[Selected.DevIdx].UniqueKey);
                        cMain.tmpData.ExecuteType = cMain.Data.ExecuteType;
                        cMain.tmpData.StartDT = cMain.Data.StartDT;
                        cMain.tmpData.EndDT = cMain.Data.EndDT;
                        cMain.tmpData.DeepPeriodType = cMain.Data.DeepPeriodType;
                        cMain.tmpData.DeepPeriodCount = cMain.Data.DeepPeriodCount;
                        cMain.tmpData.FixedTypes = cMain.Data.FixedTypes;
                        // The value type and period are copied only for fixed types. Otherwise
                        // each device keeps its own, to be read from the device.
                        if (cMain.tmpData.FixedTypes)
                        {
                            cMain.tmpData.ValType = cMain.Data.ValType;
                            cMain.tmpData.PeriodType = cMain.Data.PeriodType;
                            cMain.tmpData.PeriodCount = cMain.Data.PeriodCount;
                        }
                        // AP and MC flags are copied by index using tmpData's counts, so a
                        // device's arrays must be no longer than cMain.Data's. With APs, each
                        // device's MC selection is rebuilt from the MCIndex lists stored for its
                        // checked APs.
                        if (cMain.Data.APCount > 0)
                        {
                            for (j = 0; j < cMain.tmpData.MCCount; j++) cMain.tmpData.MC[j].Checked = false;
                            for (j = 0; j < cMain.tmpData.APCount; j++)
                            {
                                cMain.tmpData.AP[j].Checked = cMain.Data.AP[j].Checked;
                                if (cMain.tmpData.AP[j].Checked)
                                {
                                    for (k = 0; k < cMain.tmpData.AP[j].MCIndex.Length; k++)
                                        cMain.tmpData.MC[cMain.tmpData.AP[j].MCIndex[k]].Checked = true;
                                }
                            }
                        }
                        else
                        {
                            for (j = 0; j < cMain.tmpData.MCCount; j++) cMain.tmpData.MC[j].Checked = cMain.Data.MC[j].Checked;
                        }
                        for (j = 0; j < cMain.tmpData.TariffCount; j++)
                            cMain.tmpData.Tariff[j].Checked = cMain.Data.Tariff[j].Checked;
                        // Saves the updated selection so that ExecuteDataSetting finds it when it
                        // loads this device's file.
                        SaveDataToFile(DataPathType.Main, cGroup.Network.Objects[Selected.ObjIdx].Devices[Selected.DevIdx].UniqueKey);
                    }
                }
            }
            // Also reached when there are no checked group devices or CheckType is 0, in which
            // case no device files are touched.
            return true;
        }

    }

}
