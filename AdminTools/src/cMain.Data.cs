/*
 * Builds batches of data request records and passes them to device or storage calls in cSetting,
 * and converts journal values between strings and unmanaged buffers. ExecuteData loads tmpData for
 * the current device and optionally refreshes its types and season flag from the device. It checks
 * the period settings, then walks every checked MC, every checked tariff and every time interval,
 * filling a 15000-entry staging buffer. Each full or final batch is sent to the device or storage.
 * On write, the answers are appended to a hashed .dss file under TMP_FOLDER; on read, records from
 * that file are merged in before sending to storage. The journal helpers compute and check the
 * journal's start and end times.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using audit;

namespace AdminTools
{
    public partial class cMain
    {
        /// <summary>
        /// Returns err: 0, or the status of the cSetting call that stopped the work. The validation
        /// exits show a message box and return err while it is still 0. A read with no .dss file
        /// saves tmpData and returns 0 without sending anything. Progress, cancellation
        /// (RequestType) and the working data (tmpData) all live in static members shared with the
        /// rest of cMain.
        /// </summary>
        public static unsafe int ExecuteData(cSetting.SESSION Session, Byte Action, int DeviceID, Byte StorageType)
        {
            // Opened only for WRITE_ACTION (created or truncated) or READ_ACTION (existing file).
            // For any other Action it stays null and no file work is done.
            FileStream MyDataFile = null;
            int i; //Common counter
            // err is part of every loop condition, so the first nonzero status ends batch building
            // and stops the outer loop after that batch.
            int err = 0, j, c;
            byte tmpPeriodType;
            // These cursors are kept across passes of the outer loop. A batch that fills up at
            // 15000 records therefore resumes at the same MC, tariff and time step on the next
            // pass.
            int DataMCIndex=0, DataTariffIndex=0, DateTimeIndex=0;
            // Number of records in the current batch. It is capped at 15000 to match ptrBuffer and
            // the request arrays, and reset to 0 after each batch is sent.
            uint ReceivedDataCount = 0;
            cSetting.DATA_INFO infoPart = new cSetting.DATA_INFO();
            // Zero-length; DeviceGetSeasonInfo is given a length of 0, and afterwards only the
            // change byte is examined.
            cSetting.SEASON_CHANGE_DT[] SeasonChange  = new  cSetting.SEASON_CHANGE_DT[0];
            // Both request arrays start empty; only the one matching the storage mode is resized
            // to 15000 once validation has passed.
            cSetting.REQ_DATA[] req_data  = new  cSetting.REQ_DATA[0];
            cSetting.REQ_DATA_EX[] req_data_ex = new cSetting.REQ_DATA_EX[0];

            cSetting.FILE_DATA stb = new cSetting.FILE_DATA();
            // Staging buffer: one entry per MC, tariff and interval record. Its in-memory bytes
            // are also exactly what one .dss file record holds.
            cSetting.FILE_DATA[] ptrBuffer = new cSetting.FILE_DATA[15000];

            // Identifies the device to StorageExecuteData by the session's network address,
            // address and identifier.
            cSetting.STORAGE_DEVICE StorageDevice = new cSetting.STORAGE_DEVICE();

            DateTime tmpTimeStamp = DateTime.MinValue;

            StorageDevice.dNetAddress = Session.dNetAddress;
            StorageDevice.dAddress = Session.dAddress;
            StorageDevice.pIdentifier = Session.Identifier;

            // Fills tmpData for this device key. The matching SaveDataToFile(1, ...) runs at the
            // end of the method and on the missing-file read path.
            LoadDataFromFile(1, DeviceDesc.UniqueKey);

            // With FixedTypes set, the loaded ValType, PeriodType and PeriodCount are used as they
            // are and neither info call is made.
            if (!tmpData.FixedTypes)
            {
                // Only Action 0 against device storage asks the device for data info; every other
                // combination just advances the progress dialog by 1.
                if (    (Action == 0) &&
                        (StorageType == 0)  )
                {
                    infoPart.DataID = tmpData.ID;
                    infoPart.ValType = tmpData.ValType;
                    infoPart.PeriodType = tmpData.PeriodType;
                    infoPart.PeriodCount = tmpData.PeriodCount;
                    // infoPart is filled in place for a count of 1. On success the device's
                    // ValType, PeriodType and PeriodCount replace the loaded ones.
                    err = cSetting.DeviceGetDataInfo(Session, DeviceID, &infoPart, 1);
                    if (err == 0)
                    {
                        tmpData.ValType = infoPart.ValType;
                        tmpData.PeriodType = infoPart.PeriodType;
                        tmpData.PeriodCount = infoPart.PeriodCount;
                        AddToProgressDlg(1, false);
                    }
                }
                else
                {
                    AddToProgressDlg(1, false);
                }
                // Season info is requested only after a successful info step and only when
                // SeasonRead is set.
                if (err == 0 && (tmpData.SeasonRead))
                {
                    byte change = 0;
                    fixed (cSetting.SEASON_CHANGE_DT* ptrSeasonChange = SeasonChange)
                    {
                        err = cSetting.DeviceGetSeasonInfo(Session, DeviceID, &change, ptrSeasonChange, (uint)SeasonChange.Length);
                    }
                    // SeasonChange is true only for a successful call reporting change > 0. A
                    // failed call also clears it, but the nonzero err then skips all further
                    // processing.
                    if (err == 0 && (change > 0))
                    {
                        tmpData.SeasonChange = true;
                    }
                    else
                    {
                        tmpData.SeasonChange = false;
                    }
                }
            }

            if (err == 0)
            {
                // ValType 7 forces PERIOD_LAST_INDEX whatever PeriodType is stored. Every other
                // type uses the stored PeriodType. The result drives validation, the time steps
                // and file matching below.
                switch (tmpData.ValType)
                {
                    case 7:
                        tmpPeriodType = (int)cConst.PERIOD_LAST_INDEX;
                        break;
                    default:
                        tmpPeriodType = tmpData.PeriodType;
                        break;
                } //tmp is common for gui and dll
                // A period count of 0 is rejected for every period type except last-index, which
                // uses no count.
                if ((tmpPeriodType != (int)cConst.PERIOD_LAST_INDEX) && (tmpData.PeriodCount == 0))
                {
                    MessageBox.Show(cConst.PERIOD_ERR_CAP, cConst.ERROR_SET_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return err;
                }
                else if (
                            (tmpPeriodType == (int)cConst.PERIOD_SECOND_INDEX) && ((86400 % tmpData.PeriodCount) > 0) ||
                            (tmpPeriodType == (int)cConst.PERIOD_MIN_INDEX) && ((1440 % tmpData.PeriodCount) > 0) ||
                            (tmpPeriodType == (int)cConst.PERIOD_HOUR_INDEX) && ((24 % tmpData.PeriodCount) > 0) ||
                            (tmpPeriodType == (int)cConst.PERIOD_MONTH_INDEX) && ((12 % tmpData.PeriodCount) > 0)

                        )
                {
                    // Reached when PeriodCount does not divide its enclosing unit evenly: 86400
                    // seconds or 1440 minutes or 24 hours per day, or 12 months per year. For
                    // example, 15 minutes passes (1440 % 15 = 0), while 7 minutes fails (1440 % 7
                    // = 5). Day and year periods are not checked here.
                    MessageBox.Show(cConst.PERIOD_ERR_CAP, cConst.ERROR_SET_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return err;
                }

                // The number of time steps between StartDT and EndDT. It bounds the inner time
                // loop for each checked MC and tariff pair, so an empty range or one above 100000
                // steps is refused before any request is made.
                int intervalCount = CountDataPeriods(tmpData.StartDT, tmpData.EndDT, tmpPeriodType, tmpData.PeriodCount);
                if (intervalCount == 0)
                {
                    MessageBox.Show(cConst.INTERVAL_NULL_ERR_CAP, cConst.ERROR_SET_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return err;
                }
                if (intervalCount > 100000)
                {
                    MessageBox.Show(cConst.INTERVAL_MAX_ERR_CAP, cConst.ERROR_SET_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return err;
                }
                // The season-aware extended records are used only for device storage with
                // SeasonRead. File storage and non-season reads use plain REQ_DATA.
                if (tmpData.SeasonRead && (StorageType == 0))
                {
                    req_data_ex = new cSetting.REQ_DATA_EX[15000];
                }
                else
                {
                    req_data = new cSetting.REQ_DATA[15000];
                }

                if (tmpPeriodType != (int)cConst.PERIOD_LAST_INDEX)
                {
                    // Span in seconds from the OLE Automation day difference, truncated toward
                    // zero. For example, a span of 1.5 days gives 129600.
                    DataAllSecondCount = (ulong)((tmpData.EndDT.ToOADate() - tmpData.StartDT.ToOADate()) * 86400);
                }
                else
                {
                    DataAllSecondCount = cConst.LAST_INDEX_SEC;
                }

                if (intervalCount > 0)
                {
                    // Mean seconds per interval; the checks above guarantee intervalCount is at
                    // least 1 here. For example, 86400 seconds over 96 intervals gives 900.
                    DataIntervalSecondCount = DataAllSecondCount / (ulong)intervalCount;
                }

                //Data Create Dir
                Directory.CreateDirectory(TMP_FOLDER);
                //Inside device dir
                Directory.CreateDirectory(TMP_FOLDER + cGroup.ActiveModule.ModuleName + "\\");
                // The file name is a hash of the device key, "D" and Data.ID. The same device and
                // data item therefore always map to the same .dss file in the module's subfolder.
                string fName = CreateHashString(DeviceDesc.UniqueKey + "D" + Data.ID.ToString());
                string FullPathDataFile = TMP_FOLDER + cGroup.ActiveModule.ModuleName + "\\" + fName + ".dss";

                // Write recreates the file for every run. Read needs a file from an earlier write;
                // without one it saves tmpData and returns 0.
                if (Action == cConst.WRITE_ACTION)
                {
                    MyDataFile = new System.IO.FileStream(FullPathDataFile, System.IO.FileMode.Create);
                }
                else if (Action == cConst.READ_ACTION)
                {
                    if (File.Exists(FullPathDataFile))
                    {
                        MyDataFile = new System.IO.FileStream(FullPathDataFile, System.IO.FileMode.Open);
                    }
                    else
                    {
                        SaveDataToFile(1, DeviceDesc.UniqueKey);
                        return 0;
                    }
                }
                
                // One buffer the size of a FILE_DATA struct. Records are written and read as raw
                // struct bytes, so the file layout is the struct's memory layout.
                Byte[] dataByte = new Byte[sizeof(cSetting.FILE_DATA)];

                // Each pass gathers up to 15000 records, sends them, and repeats. A pass that
                // gathers nothing, or a stop request, ends the loop through the break below.
                while (true)
                {
                    // The loop leaves early when the batch is full, on error, or on STOP.
                    // DataMCIndex is left pointing at the unfinished MC.
                    while (       (DataMCIndex < tmpData.MCCount) &&
                                (ReceivedDataCount < 15000) &&
                                 (err == 0) &&
                                 (RequestType != cConst.STOP)    )
                    {
                        // Checked MCs produce records; unchecked ones are skipped, with progress
                        // credited as described in the else branch.
                        if (tmpData.MC[DataMCIndex].Checked)
                        {
                            while (   (DataTariffIndex < tmpData.TariffCount) && 
                                    (ReceivedDataCount < 15000) && 
                                    (err == 0) &&
                                    RequestType != cConst.STOP
                                )
                            {
                                if (tmpData.Tariff[DataTariffIndex].Checked)
                                {
                                    // Lets the form process pending messages once per tariff
                                    // series, so the dialog keeps responding during long runs.
                                    System.Windows.Forms.Application.DoEvents();
                                    // DateTimeIndex 0 means a new MC and tariff series, so the
                                    // timestamp rewinds to StartDT. Second and minute periods are
                                    // floored to a multiple of PeriodCount; other period types
                                    // keep StartDT here.
                                    if (DateTimeIndex == 0)
                                    {
                                        tmpTimeStamp = tmpData.StartDT;
                                        if (tmpPeriodType == (int)cConst.PERIOD_SECOND_INDEX)
                                        {
                                            //Ïðèâåäåíèå ê íà÷àëó ñåêóíäû
                                            tmpTimeStamp = tmpTimeStamp.AddMilliseconds(-tmpTimeStamp.Millisecond);

                                            // Example: 10:37:47 with a PeriodCount of 10 seconds.
                                            // Milliseconds are cleared, 47 seconds are removed,
                                            // then 47/10*10 = 40 is added back, giving 10:37:40.
                                            i = tmpTimeStamp.Second;
                                            tmpTimeStamp = tmpTimeStamp.AddSeconds(-i);

                                            //Âîçâðàò âðåìåíè êî âðåìåíè íà÷àëà ïåðèîäà - 1 ñåêóíäà
                                            i = i / tmpData.PeriodCount * tmpData.PeriodCount;
                                            tmpTimeStamp = tmpTimeStamp.AddSeconds(i);
                                        }
                                        else if (tmpPeriodType == (int)cConst.PERIOD_MIN_INDEX)
                                        {
                                            //Ïðèâåäåíèå ê íà÷àëó ìèíóòû
                                            tmpTimeStamp = tmpTimeStamp.AddMilliseconds(-tmpTimeStamp.Millisecond);
                                            tmpTimeStamp = tmpTimeStamp.AddSeconds(-tmpTimeStamp.Second);

                                            // Example: 10:37:20 with a PeriodCount of 15 minutes.
                                            // Clearing milliseconds and seconds gives 10:37:00;
                                            // removing 37 and adding 37/15*15 = 30 gives 10:30:00.
                                            j = tmpTimeStamp.Minute;
                                            tmpTimeStamp = tmpTimeStamp.AddMinutes(-j);

                                            //Âîçâðàò âðåìåíè êî âðåìåíè íà÷àëà ïåðèîäà - 1 ìèíóòà
                                            j = j / tmpData.PeriodCount * tmpData.PeriodCount;
                                            tmpTimeStamp = tmpTimeStamp.AddMinutes(j);
                                        }
                                    }

                                    // One record per time step, until the series ends, the batch
                                    // fills, an error occurs or STOP is set.
                                    while (   (DateTimeIndex < intervalCount) &&
                                        (ReceivedDataCount < 15000) && 
                                        (err == 0) &&
                                        RequestType != cConst.STOP
                                        )
                                    {

                                        // The timestamp passes through RaundDTAndAddPeriod before
                                        // it is stored, so each record takes the value returned
                                        // for the previous record's timestamp.
                                        tmpTimeStamp = RaundDTAndAddPeriod(tmpTimeStamp, tmpPeriodType, tmpData.PeriodCount);

                                        // The C and D timestamps start out equal. C is the
                                        // requested time, later used as the match key for file
                                        // records. D, Value and State are overwritten from the
                                        // response.
                                        ptrBuffer[ReceivedDataCount].MCID = tmpData.MC[DataMCIndex].ID;
                                        ptrBuffer[ReceivedDataCount].TariffID = tmpData.Tariff[DataTariffIndex].ID;

                                        ptrBuffer[ReceivedDataCount].CYear = (ushort)tmpTimeStamp.Year;
                                        ptrBuffer[ReceivedDataCount].CMonth = (byte)tmpTimeStamp.Month;
                                        ptrBuffer[ReceivedDataCount].CDay = (byte)tmpTimeStamp.Day;
                                        ptrBuffer[ReceivedDataCount].CHour = (byte)tmpTimeStamp.Hour;
                                        ptrBuffer[ReceivedDataCount].CMin = (byte)tmpTimeStamp.Minute;
                                        ptrBuffer[ReceivedDataCount].CSec = (byte)tmpTimeStamp.Second;
                                        ptrBuffer[ReceivedDataCount].CSeason = 0;

                                        ptrBuffer[ReceivedDataCount].DYear = (ushort)tmpTimeStamp.Year;
                                        ptrBuffer[ReceivedDataCount].DMonth = (byte)tmpTimeStamp.Month;
                                        ptrBuffer[ReceivedDataCount].DDay = (byte)tmpTimeStamp.Day;
                                        ptrBuffer[ReceivedDataCount].DHour = (byte)tmpTimeStamp.Hour;
                                        ptrBuffer[ReceivedDataCount].DMin = (byte)tmpTimeStamp.Minute;
                                        ptrBuffer[ReceivedDataCount].DSec = (byte)tmpTimeStamp.Second;
                                        ptrBuffer[ReceivedDataCount].DSeason = 0;

                                        ptrBuffer[ReceivedDataCount].Value = 0;
                                        // STATE_WRITING marks a record that has not been answered
                                        // yet. Records still in this state after the call are not
                                        // written to the .dss file.
                                        ptrBuffer[ReceivedDataCount].State = cConst.STATE_WRITING;

                                        ReceivedDataCount++;
                                        DateTimeIndex++;
                                    }
                                    // A finished series moves on to the next tariff. If the batch
                                    // filled mid-series, DateTimeIndex stays nonzero and the next
                                    // pass continues the series without rewinding.
                                    if (DateTimeIndex == intervalCount)
                                    {
                                        DateTimeIndex = 0;
                                        DataTariffIndex++;
                                        if (intervalCount == 0) AddToProgressDlg(100, false);
                                    }
                                }
                                else
                                {
                                    // Unchecked tariffs are skipped with no progress credit.
                                    DataTariffIndex++;
                                }
                            } //While Tariff
                            // Only after every tariff of this MC is done does the MC index
                            // advance. A batch cut off mid-tariff resumes at the same MC.
                            if (DataTariffIndex == tmpData.TariffCount)
                            {
                                DataTariffIndex = 0;
                                DataMCIndex++;
                            }
                        }
                        else
                        {
                            // A skipped MC still credits 100 progress units per checked tariff,
                            // but only when APCount is above 0.
                            if (tmpData.APCount > 0)
                            {
                                for (i = 0; i < tmpData.TariffCount; i++)
                                {
                                    if (tmpData.Tariff[i].Checked)
                                    {
                                        AddToProgressDlg(100, false);
                                    }
                                }
                            }
                            DataMCIndex++;
                        }
                    } //While MC

                    // Sends the batch only when it has records and no stop was requested;
                    // otherwise the outer loop ends.
                    if (ReceivedDataCount > 0 && RequestType != cConst.STOP)
                    {
                        //Writing Data
                        if (Action == cConst.WRITE_ACTION)
                        {
                            // Copies the staging buffer into the request array chosen earlier.
                            // Extended records carry both C and D timestamps with season and MSec
                            // 0; plain records carry only the C timestamp.
                            for (i = 0; i < (int)ReceivedDataCount; i++)
                            {
                                if (tmpData.SeasonRead && (StorageType == 0))
                                {
                                    req_data_ex[i].DataID = tmpData.ID;
                                    req_data_ex[i].MCID = ptrBuffer[i].MCID;
                                    req_data_ex[i].TariffID = ptrBuffer[i].TariffID;
                                    req_data_ex[i].CDT.Year = ptrBuffer[i].CYear;
                                    req_data_ex[i].CDT.Month = ptrBuffer[i].CMonth;
                                    req_data_ex[i].CDT.Day = ptrBuffer[i].CDay;
                                    req_data_ex[i].CDT.Hour = ptrBuffer[i].CHour;
                                    req_data_ex[i].CDT.Min = ptrBuffer[i].CMin;
                                    req_data_ex[i].CDT.Sec = ptrBuffer[i].CSec;
                                    req_data_ex[i].CDT.MSec = 0;
                                    req_data_ex[i].CDT.Season = ptrBuffer[i].CSeason;
                                    req_data_ex[i].DDT.Year = ptrBuffer[i].DYear;
                                    req_data_ex[i].DDT.Month = ptrBuffer[i].DMonth;
                                    req_data_ex[i].DDT.Day = ptrBuffer[i].DDay;
                                    req_data_ex[i].DDT.Hour = ptrBuffer[i].DHour;
                                    req_data_ex[i].DDT.Min = ptrBuffer[i].DMin;
                                    req_data_ex[i].DDT.Sec = ptrBuffer[i].DSec;
                                    req_data_ex[i].DDT.MSec = 0;
                                    req_data_ex[i].DDT.Season = ptrBuffer[i].DSeason;
                                    req_data_ex[i].Value = ptrBuffer[i].Value;
                                    req_data_ex[i].State = ptrBuffer[i].State;
                                }
                                else
                                {
                                    req_data[i].DataID = tmpData.ID;
                                    req_data[i].MCID = ptrBuffer[i].MCID;
                                    req_data[i].TariffID = ptrBuffer[i].TariffID;

                                    req_data[i].DT.Year = ptrBuffer[i].CYear;
                                    req_data[i].DT.Month = ptrBuffer[i].CMonth;
                                    req_data[i].DT.Day = ptrBuffer[i].CDay;
                                    req_data[i].DT.Hour = ptrBuffer[i].CHour;
                                    req_data[i].DT.Min = ptrBuffer[i].CMin;
                                    req_data[i].DT.Sec = ptrBuffer[i].CSec;

                                    req_data[i].Value = ptrBuffer[i].Value;

                                    req_data[i].State = ptrBuffer[i].State;
                                }

                            }
                            // Device storage (0) calls DeviceGetDataEx or DeviceGetData depending
                            // on SeasonRead, with fProcessCallBack passed through.
                            if (StorageType == 0)
                            {//Device
                                if (tmpData.SeasonRead)
                                {
                                    fixed (cSetting.REQ_DATA_EX* ptrReqDataEx = req_data_ex)
                                    {
                                        err = cSetting.DeviceGetDataEx(Session,
                                                                        DeviceID,
                                                                        ptrReqDataEx,
                                                                        ReceivedDataCount,
                                                                        fProcessCallBack);
                                    }

                                }
                                else
                                {
                                    fixed (cSetting.REQ_DATA* ptrReqData = req_data)
                                    {
                                        err = cSetting.DeviceGetData(Session,
                                                                        DeviceID,
                                                                        ptrReqData,
                                                                        ReceivedDataCount,
                                                                        fProcessCallBack);
                                    }
                                }
                                // ExecuteDT is stamped after the call whether or not err is 0.
                                tmpData.ExecuteDT = DateTime.Now;
                            }
                           
                            // File storage (1) always uses the plain REQ_DATA array, matching its
                            // allocation above.
                            if (StorageType == 1)
                            {//File
                                fixed (cSetting.REQ_DATA* ptrReqData = req_data)
                                {
                                    err = cSetting.StorageExecuteData(  Action,
                                                                        StorageDevice,
                                                                        ptrReqData,
                                                                        ReceivedDataCount,
                                                                        fProcessCallBack);
                                }
                            }
                            // Copies the results back into the staging entries' D time, Value and
                            // State. The plain path has no season, so DSeason becomes 0.
                            for (i = 0; i < (int)ReceivedDataCount; i++)
                            {
                                if (tmpData.SeasonRead && (StorageType == 0))
                                {
                                    ptrBuffer[i].DYear = req_data_ex[i].DDT.Year;
                                    ptrBuffer[i].DMonth = (byte)req_data_ex[i].DDT.Month;
                                    ptrBuffer[i].DDay = (byte)req_data_ex[i].DDT.Day;
                                    ptrBuffer[i].DHour = (byte)req_data_ex[i].DDT.Hour;
                                    ptrBuffer[i].DMin = (byte)req_data_ex[i].DDT.Min;
                                    ptrBuffer[i].DSec = (byte)req_data_ex[i].DDT.Sec;
                                    ptrBuffer[i].DSeason = req_data_ex[i].DDT.Season;
                                    ptrBuffer[i].State = req_data_ex[i].State;
                                    ptrBuffer[i].Value = req_data_ex[i].Value;
                                }
                                else
                                {
                                    ptrBuffer[i].DYear = req_data[i].DT.Year;
                                    ptrBuffer[i].DMonth = (byte)req_data[i].DT.Month;
                                    ptrBuffer[i].DDay = (byte)req_data[i].DT.Day;
                                    ptrBuffer[i].DHour = (byte)req_data[i].DT.Hour;
                                    ptrBuffer[i].DMin = (byte)req_data[i].DT.Min;
                                    ptrBuffer[i].DSec = (byte)req_data[i].DT.Sec;
                                    ptrBuffer[i].DSeason = 0;
                                    ptrBuffer[i].State = req_data[i].State;
                                    ptrBuffer[i].Value = req_data[i].Value;
                                }
                            }
                            // Serializes each record's raw bytes. Only records whose State is no
                            // longer STATE_WRITING and lacks the SAVED_TO_BD bit are appended. For
                            // example, an unanswered record, or one with SAVED_TO_BD set, is
                            // skipped.
                            for (i = 0; i < (int)ReceivedDataCount; i++)
                            {
                                // Copies one byte per step, pinning the record each time, until
                                // the whole struct is in dataByte.
                                for (c = 0; c < dataByte.Length; c++)
                                {//Can be bitblt
                                    unsafe
                                    {
                                        fixed (cSetting.FILE_DATA* ptrdata = &ptrBuffer[i])
                                        {
                                            dataByte[c] = ((byte*)ptrdata)[c];
                                        }
                                    }
                                }
                                if ((ptrBuffer[i].State != cConst.STATE_WRITING) && ((ptrBuffer[i].State & cConst.SAVED_TO_BD) == 0))
                                {
                                    MyDataFile.Write(dataByte, 0, dataByte.Length);
                                }
                            }
                        }//Writing to file buffer
                        // For reads, only file storage does work here. The .dss records are merged
                        // into the batch, which is then sent with StorageExecuteData.
                        if (Action == cConst.READ_ACTION)
                        {
                            if (StorageType == 1)
                            {
                                // The whole file is scanned from the start for every batch. Each
                                // read overlays the next record's bytes onto stb.
                                MyDataFile.Position = 0;
                                while ((MyDataFile.Position < (MyDataFile.Length - 1)) && RequestType != cConst.STOP)
                                {
                                    MyDataFile.Read(dataByte, 0, dataByte.Length);
                                    for (i = 0; i < dataByte.Length; i++)
                                    {
                                        unsafe
                                        {
                                            ((byte*)&stb)[i] = dataByte[i];
                                        }
                                    }
                                    // Each file record is matched against the batch. For
                                    // last-index periods, MC and tariff alone are enough and every
                                    // field is copied, C time included. Otherwise MC, tariff and
                                    // the full C time with season must match, and only D time,
                                    // Value and State are copied. Only the first match is updated,
                                    // and a later file record with the same key overwrites an
                                    // earlier one.
                                    for (i = 0; (i < (int)ReceivedDataCount) && RequestType != cConst.STOP; i++)
                                    {
                                        if (  (tmpPeriodType == (int)cConst.PERIOD_LAST_INDEX) &&
                                                (stb.MCID == ptrBuffer[i].MCID) && 
                                                (stb.TariffID == ptrBuffer[i].TariffID))
                                        {
                                            //Íàêîï. òîëüêî è èõ èíäåêñ ñòîáîé
                                            ptrBuffer[i].CYear = stb.CYear;
                                            ptrBuffer[i].CMonth = stb.CMonth;
                                            ptrBuffer[i].CDay = stb.CDay;
                                            ptrBuffer[i].CHour = stb.CHour;
                                            ptrBuffer[i].CMin = stb.CMin;
                                            ptrBuffer[i].CSec = stb.CSec;
                                            ptrBuffer[i].CSeason = stb.CSeason;
                                            ptrBuffer[i].DYear = stb.DYear;
                                            ptrBuffer[i].DMonth = stb.DMonth;
                                            ptrBuffer[i].DDay = stb.DDay;
                                            ptrBuffer[i].DHour = stb.DHour;
                                            ptrBuffer[i].DMin = stb.DMin;
                                            ptrBuffer[i].DSec = stb.DSec;
                                            ptrBuffer[i].DSeason = stb.DSeason;
                                            ptrBuffer[i].Value = stb.Value;
                                            ptrBuffer[i].State = stb.State;
                                            break;
                                        }
                                        else if (
                                                (stb.MCID == ptrBuffer[i].MCID) && 
                                                (stb.TariffID == ptrBuffer[i].TariffID) &&
                                                (stb.CYear == ptrBuffer[i].CYear) &&
                                                (stb.CMonth == ptrBuffer[i].CMonth) &&
                                                (stb.CDay == ptrBuffer[i].CDay) &&
                                                (stb.CHour == ptrBuffer[i].CHour) &&
                                                (stb.CMin == ptrBuffer[i].CMin) &&
                                                (stb.CSec == ptrBuffer[i].CSec) &&
                                                (stb.CSeason == ptrBuffer[i].CSeason))
                                        {
                                            //Íàêîï è è èõ èíäåêñ
                                            ptrBuffer[i].DYear = stb.DYear;
                                            ptrBuffer[i].DMonth = stb.DMonth;
                                            ptrBuffer[i].DDay = stb.DDay;
                                            ptrBuffer[i].DHour = stb.DHour;
                                            ptrBuffer[i].DMin = stb.DMin;
                                            ptrBuffer[i].DSec = stb.DSec;
                                            ptrBuffer[i].DSeason = stb.DSeason;
                                            ptrBuffer[i].Value = stb.Value;
                                            ptrBuffer[i].State = stb.State;
                                            break;
                                        }
                                    }

                                }
                                // Rebuilds plain requests from the merged buffer and sends them to
                                // storage, unless a stop was requested during the scan.
                                if (RequestType  != cConst.STOP)
                                {
                                    for (i = 0; i < ReceivedDataCount; i++)
                                    {
                                        req_data[i].DataID = tmpData.ID;
                                        req_data[i].MCID = ptrBuffer[i].MCID;
                                        req_data[i].TariffID = ptrBuffer[i].TariffID;

                                        req_data[i].DT.Year = ptrBuffer[i].CYear;
                                        req_data[i].DT.Month = ptrBuffer[i].CMonth;
                                        req_data[i].DT.Day = ptrBuffer[i].CDay;
                                        req_data[i].DT.Hour = ptrBuffer[i].CHour;
                                        req_data[i].DT.Min = ptrBuffer[i].CMin;
                                        req_data[i].DT.Sec = ptrBuffer[i].CSec;

                                        req_data[i].Value = ptrBuffer[i].Value;

                                        req_data[i].State = ptrBuffer[i].State;
                                    }

                                    fixed (cSetting.REQ_DATA* ptrReqData = req_data)
                                    {
                                        err = cSetting.StorageExecuteData(Action,
                                                                        StorageDevice,
                                                                        ptrReqData,
                                                                        ReceivedDataCount,
                                                                        fProcessCallBack);
                                    }

                                }
                            }
                        }
                        // Empties the batch for the next pass; the MC, tariff and time cursors
                        // keep their positions.
                        ReceivedDataCount = 0;
                    } //ReceivedDataCount > 0
                    else
                    {
                        break;
                    }
                }
            }
            // The file is open only for read or write actions that got past validation.
            if (MyDataFile != null)
            {//Close file
                MyDataFile.Close();
            }
            // Persists tmpData, including any updated types, season flag and ExecuteDT.
            SaveDataToFile(1, DeviceDesc.UniqueKey);
            return err;
        }

        /// <summary>
        /// Packs one journal value into an EXT_VALUE whose VType is chosen by the value's
        /// ViewerType. With BUFFER_SET, Value is parsed and its bytes are written. Otherwise a
        /// zero-filled buffer of the right size is returned for a reply. The memory comes from
        /// Marshal.StringToBSTR on a string of VSize NUL characters, so the buffer holds 2*VSize
        /// bytes, at least VSize.
        /// </summary>
        private static cMain.EXT_VALUE WriteJournalValueToBuffer(byte ActionType, int ValueID, string Value)
        {
            int i;
            EXT_VALUE Buffer = new EXT_VALUE();
            string buffString;
            Int64 int_val = 0;
            double double_val = 0;
            string string_val = "";
            // Used when the period text does not parse.
            DateTime date_val = new DateTime(2001, 01, 01);
            cSetting.DATETIME timestamp_val = new cSetting.DATETIME();
            char[] tmpchar;
            Byte[] state_val = new Byte[0];

            if (ActionType == cConst.BUFFER_SET)
            {
                switch (Journal.EventValue[ValueID].ViewerType)
                {
                    case cConst.TYPE_INTEGER:
                        // Parse failures are swallowed, leaving 0; the double case below behaves
                        // the same way.
                        try { int_val = Int64.Parse(Value); }
                        catch { }
                        break;
                    case cConst.TYPE_DOUBLE:
                        try { double_val = Double.Parse(Value); }
                        catch { }
                        break;
                    case cConst.TYPE_STRING:
                        string_val = Value;
                        break;
                    case cConst.TYPE_PERIOD:
                        // A failed parse keeps the default set at declaration. The parsed time is
                        // then split into DATETIME fields down to milliseconds.
                        try { date_val = Common.DateTimeParse(Value); }
                        catch { }
                        timestamp_val.Year = (ushort)date_val.Year;
                        timestamp_val.Month = (ushort)date_val.Month;
                        timestamp_val.Day = (ushort)date_val.Day;
                        timestamp_val.Hour = (ushort)date_val.Hour;
                        timestamp_val.Min = (ushort)date_val.Minute;
                        timestamp_val.Sec = (ushort)date_val.Second;
                        timestamp_val.MSec = (ushort)date_val.Millisecond;
                        break;
                    case cConst.TYPE_STATE:
                        // One byte per ItemCaptionID entry: '+' at position i gives 1, any other
                        // character gives 0. For 3 items, "+-+" gives {1,0,1}. Text shorter than
                        // the item count leaves all bytes 0, while extra characters are ignored.
                        tmpchar = Value.ToCharArray();
                        state_val = new Byte[Journal.EventValue[ValueID].ItemCaptionID.Length];
                        for (i = 0; i < state_val.Length; i++) state_val[i] = 0;
                        if (tmpchar.Length >= state_val.Length)
                        {
                            for (i = 0; i < state_val.Length; i++) if (tmpchar[i] == '+') state_val[i] = 1;
                        }
                        break;
                }
            }
            switch (Journal.EventValue[ValueID].ViewerType)
            {
                case cConst.TYPE_INTEGER:
                    Buffer.VType = 0;
                    Buffer.VSize = Marshal.SizeOf(int_val);
                    buffString = new string('\0', Buffer.VSize);
                    Buffer.VBuffer = Marshal.StringToBSTR(buffString);
                    if (ActionType == cConst.BUFFER_SET)
                    {
                        for (i = 0; i < Marshal.SizeOf(int_val); i++)
                        {
                            // Writes the 8 bytes least significant first. For example, 258 is
                            // stored as 02 01 00 00 00 00 00 00.
                            Marshal.WriteByte(Buffer.VBuffer, i, ((byte)(Int64)(int_val >> i * 8 & 0xFF)));
                        }
                    }
                    break;
                case cConst.TYPE_DOUBLE:
                    Buffer.VType = 1;
                    Buffer.VSize = Marshal.SizeOf(double_val);
                    buffString = new string('\0', Buffer.VSize);
                    Buffer.VBuffer = Marshal.StringToBSTR(buffString);
                    if (ActionType == cConst.BUFFER_SET)
                    {
                        for (i = 0; i < Marshal.SizeOf(double_val); i++)
                        {
                            unsafe
                            {
                                // The double's bytes are copied in their in-memory order.
                                Marshal.WriteByte(Buffer.VBuffer, i, ((byte*)&double_val)[i]);
                            }
                        }
                    }
                    break;
                case cConst.TYPE_STRING:
                    // A get request has no value yet, so the buffer is sized from
                    // cConst.MAX_STRING to leave room for the reply. VSize counts UTF-16 bytes;
                    // for example, 5 characters give 10.
                    if (ActionType == cConst.BUFFER_GET)
                    { //Higher and equal 80 byte * 2 for unicode
                        string_val = cConst.MAX_STRING;
                    }
                    Buffer.VType = 3;
                    Buffer.VSize = string_val.Length * 2;
                    Buffer.VBuffer = Marshal.StringToBSTR(string_val);
                    break;
                case cConst.TYPE_PERIOD:
                    Buffer.VType = 2;
                    // VSize is the marshaled size of DATETIME, and the struct's raw bytes are
                    // copied in for a set.
                    Buffer.VSize = Marshal.SizeOf(timestamp_val);
                    buffString = new string('\0', Buffer.VSize);
                    Buffer.VBuffer = Marshal.StringToBSTR(buffString);
                    if (ActionType == cConst.BUFFER_SET)
                    {
                        for (i = 0; i < Marshal.SizeOf(timestamp_val); i++)
                        {
                            unsafe
                            {
                                Marshal.WriteByte(Buffer.VBuffer, i, ((byte*)&timestamp_val)[i]);
                            }
                        }
                    }
                    break;
                case cConst.TYPE_STATE:
                    Buffer.VType = 4;
                    // One byte per item caption, matching the layout built for BUFFER_SET above.
                    Buffer.VSize = Journal.EventValue[ValueID].ItemCaptionID.Length;
                    buffString = new string('\0', Buffer.VSize);
                    Buffer.VBuffer = Marshal.StringToBSTR(buffString);
                    if (ActionType == cConst.BUFFER_SET)
                    {
                        for (i = 0; i < state_val.Length; i++)
                        {
                            Marshal.WriteByte(Buffer.VBuffer, i, state_val[i]);
                        }
                    }
                    break;
            }
            return Buffer;
        }

        /// <summary>
        /// The reverse of WriteJournalValueToBuffer: reads raw bytes from Buffer by the value's
        /// ViewerType, then formats them as text. Strings are read as NUL-terminated UTF-16. A
        /// ViewerType not listed returns an empty string.
        /// </summary>
        private static string ReadJournalValueFromBuffer(int ValueID, IntPtr Buffer)
        {
            int i;
            string outValue = "";
            Int64 int_val = 0;
            double double_val = 0;
            string string_val = "";
            DateTime date_val;
            cSetting.DATETIME timestamp_val = new cSetting.DATETIME();
            Byte[] state_val = new Byte[0];

            switch (Journal.EventValue[ValueID].ViewerType)
            {
                case cConst.TYPE_INTEGER:
                    // The bytes are rebuilt in memory order, matching how the write side lays them
                    // out.
                    for (i = 0; i < Marshal.SizeOf(int_val); i++)
                    {
                        unsafe
                        {
                            ((byte*)&int_val)[i] = Marshal.ReadByte(Buffer, i);
                        }
                    }
                    break;
                case cConst.TYPE_DOUBLE:
                    for (i = 0; i < Marshal.SizeOf(double_val); i++)
                    {
                        unsafe
                        {
                            ((byte*)&double_val)[i] = Marshal.ReadByte(Buffer, i);
                        }
                    }
                    break;
                case cConst.TYPE_STRING:
                    string_val = Marshal.PtrToStringUni(Buffer);
                    break;
                case cConst.TYPE_PERIOD:
                    for (i = 0; i < Marshal.SizeOf(timestamp_val); i++)
                    {
                        unsafe
                        {
                            ((byte*)&timestamp_val)[i] = Marshal.ReadByte(Buffer, i);
                        }
                    }
                    break;
                case cConst.TYPE_STATE:
                    // Reads exactly one byte per item caption.
                    state_val = new Byte[Journal.EventValue[ValueID].ItemCaptionID.Length];
                    for (i = 0; i < state_val.Length; i++)
                    {
                        state_val[i] = Marshal.ReadByte(Buffer, i);
                    }
                    break;
            }
            switch (Journal.EventValue[ValueID].ViewerType)
            {
                case cConst.TYPE_INTEGER:
                    outValue = int_val.ToString();
                    break;
                case cConst.TYPE_DOUBLE:
                    // The double is formatted with the value's own Format string.
                    outValue = double_val.ToString(Journal.EventValue[ValueID].Format);
                    break;
                case cConst.TYPE_STRING:
                    outValue = string_val;
                    break;
                case cConst.TYPE_PERIOD:
                    // A zero year, month or day gives an empty string. Otherwise the time is built
                    // by adding offsets to DateTime's minimum. For example, year Y, month 3, day
                    // 7: AddYears(Y-1) reaches 1 January of Y, AddMonths(2) reaches 1 March, and
                    // AddDays(6) reaches 7 March.
                    if (timestamp_val.Year > 0 && timestamp_val.Month > 0 && timestamp_val.Day > 0)
                    {
                        date_val = new DateTime();
                        date_val = date_val.AddYears(timestamp_val.Year - 1);
                        date_val = date_val.AddMonths(timestamp_val.Month - 1);
                        date_val = date_val.AddDays(timestamp_val.Day - 1);
                        date_val = date_val.AddHours(timestamp_val.Hour);
                        date_val = date_val.AddMinutes(timestamp_val.Min);
                        date_val = date_val.AddSeconds(timestamp_val.Sec);
                        date_val = date_val.AddMilliseconds(timestamp_val.MSec);
                        outValue = date_val.ToString("dd.MM.yyyy HH:mm:ss");
                    }
                    else
                    {
                        outValue = "";
                    }
                    break;
                case cConst.TYPE_STATE:
                    // Gives one character per item: '-' for 0, '+' for any other byte, the reverse
                    // of the set parsing.
                    for (i = 0; i < state_val.Length; i++)
                    {
                        if (state_val[i] == 0)
                        {
                            outValue += "-";
                        }
                        else
                        {
                            outValue += "+";
                        }
                    }
                    break;
            }
            return outValue;
        }

        /// <summary>
        /// Sets Journal.EndDT to now and StartDT to DeepPeriodCount units of DeepPeriodType
        /// earlier, never before 1 January of MINIMAL_JOURNAL_YEAR. If now is not after that date,
        /// both ends equal it. An unlisted DeepPeriodType leaves StartDT equal to EndDT. In both
        /// cases the interval is empty, which CheckJournal rejects.
        /// </summary>
        public static void SetJournalIntervalFromDeep()
        {
            DateTime minimalDT = new DateTime(cConst.MINIMAL_JOURNAL_YEAR, 1, 1);
            Journal.EndDT = minimalDT;
            Journal.StartDT = Journal.EndDT;
            if (DateTime.Compare(DateTime.Now, minimalDT) > 0)
            {
                Journal.EndDT = DateTime.Now;
                Journal.StartDT = Journal.EndDT;
                switch (Journal.DeepPeriodType)
                {
                    case cConst.PERIOD_SECOND_INDEX:
                        try
                        {
                            // An Add that would fall below DateTime's range throws; the catch then
                            // uses the minimal date instead. For example, a DeepPeriodCount of 90
                            // seconds puts StartDT 90 seconds before now. Each case below follows
                            // the same pattern.
                            Journal.StartDT = Journal.EndDT.AddSeconds(-Journal.DeepPeriodCount);
                        }
                        catch
                        {
                            Journal.StartDT = minimalDT;
                        }
                        if (DateTime.Compare(Journal.StartDT, minimalDT) < 0)
                        {
                            Journal.StartDT = minimalDT;
                        }
                        break;
                    case cConst.PERIOD_MIN_INDEX:
                        try
                        {
                            Journal.StartDT = Journal.EndDT.AddMinutes(-Journal.DeepPeriodCount);
                        }
                        catch
                        {
                            Journal.StartDT = minimalDT;
                        }
                        if (DateTime.Compare(Journal.StartDT, minimalDT) < 0)
                        {
                            Journal.StartDT = minimalDT;
                        }
                        break;
                    case cConst.PERIOD_HOUR_INDEX:
                        try
                        {
                            Journal.StartDT = Journal.EndDT.AddHours(-Journal.DeepPeriodCount);
                        }
                        catch
                        {
                            Journal.StartDT = minimalDT;
                        }
                        if (DateTime.Compare(Journal.StartDT, minimalDT) < 0)
                        {
                            Journal.StartDT = minimalDT;
                        }
                        break;
                    case cConst.PERIOD_DAY_INDEX:
                        try
                        {
                            Journal.StartDT = Journal.EndDT.AddDays(-Journal.DeepPeriodCount);
                        }
                        catch
                        {
                            Journal.StartDT = minimalDT;
                        }
                        if (DateTime.Compare(Journal.StartDT, minimalDT) < 0)
                        {
                            Journal.StartDT = minimalDT;
                        }
                        break;
                    case cConst.PERIOD_MONTH_INDEX:
                        try
                        {
                            Journal.StartDT = Journal.EndDT.AddMonths(-Journal.DeepPeriodCount);
                        }
                        catch
                        {
                            Journal.StartDT = minimalDT;
                        }
                        if (DateTime.Compare(Journal.StartDT, minimalDT) < 0)
                        {
                            Journal.StartDT = minimalDT;
                        }
                        break;
                    case cConst.PERIOD_YEAR_INDEX:
                        try
                        {
                            Journal.StartDT = Journal.EndDT.AddYears(-Journal.DeepPeriodCount);
                        }
                        catch
                        {
                            Journal.StartDT = minimalDT;
                        }
                        if (DateTime.Compare(Journal.StartDT, minimalDT) < 0)
                        {
                            Journal.StartDT = minimalDT;
                        }
                        break;
                }
            }                        
        }


        /// <summary>
        /// Checks the journal settings before a run. It returns false, with a message, when no
        /// source is checked or the interval is empty, and returns false silently for a bad device
        /// range. Each call that gets past the interval check adds the number of checked sources to
        /// RequestCount. CheckType 2, or the BUTTON_DEEP execute type, recomputes the interval
        /// first.
        /// </summary>
        public static bool CheckJournal (byte CheckType, int StartDeviceIndex, int DeviceCount)
        {
            int i;
            bool SourceExist = false;

            for (i = 0; i < Journal.Source.Length; i++)
            {//Atleast one source must be exist
                if (Journal.Source[i].Checked)
                {
                    SourceExist = true;
                    break;
                }
            }
            if (!SourceExist)
            {
                MessageBox.Show(cConst.SOURCE_ERR_CAP, cConst.ERROR_SET_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return false;
            }
            if ((Journal.ExecuteType == cConst.BUTTON_DEEP) || (CheckType == 2))
            { //Need calculate manual interval from deep
                SetJournalIntervalFromDeep();
            }
            if (DateTime.Compare(Journal.StartDT, Journal.EndDT) >= 0)
            {
                MessageBox.Show(cConst.INTERVAL_ERR_CAP, cConst.ERROR_SET_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return false;
            }
            
            // RequestCount grows on every such call; it is not reset here.
            for (i = 0; i < Journal.Source.Length; i++)
            {
                if (Journal.Source[i].Checked)
                {
                    RequestCount++;
                }
            }
            if (CheckCount > 0)  //Èçìåíÿåì çíà÷åíèå òîëüêî åñëè óñòðîéñòâî âûáìðàí, èíà÷å - çàãëóøêà ïóñòîãî ñïèñêà óñòðîéñòâ
            {
                if ((CheckType == 1) || (CheckType == 2))
                {
                    // The requested device range must lie inside CheckCount. For example, with
                    // CheckCount 5, start 3 and count 3, the sum 6 exceeds 5 and the check fails.
                    if ((StartDeviceIndex < 0) || (StartDeviceIndex >= CheckCount) || (StartDeviceIndex + DeviceCount > CheckCount))
                    {
                        return false;
                    }
                    // Saves the journal settings for each selected device in the range, found
                    // through its object and device indexes.
                    for (i = StartDeviceIndex; i < StartDeviceIndex + DeviceCount; i++)
                    {
                        cGroup.SELECTED_DEVICE tmpDevice = cGroup.GetSelectedDevice(i);
                        SaveJournalToFile(cGroup.Network.Objects[tmpDevice.ObjIdx].Devices[tmpDevice.DevIdx].UniqueKey);
                    }
                }
            }
            return true;
        }

    } //cMain

}
