/*
 * Saves the static Data, tmpData, DataPage, Journal and JournalPage structures as
 * one-field-per-line UTF-16 text files, reloads them, and fills Journal from the device library.
 * Query state lives in TMP_FOLDER under the active module's name. Page layout lives under
 * SETTING_FOLDER and INTERFACE_SETTING_FOLDER, per device description. Each loader resets its
 * structure, reads fields in exactly the order its saver writes them, and resets again on any
 * parse failure. Array sections load only when the counts stored in the file match the current
 * sizes, so IDs and sizes must be set first. LoadJournalStruct sets Journal.ID and Journal.Source
 * before the journal loaders run.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace AdminTools
{
    public partial class cMain
    {
        /// <summary>
        /// Restores Data (StructType 0) or tmpData (StructType 1) from the file SaveDataToFile
        /// wrote for the same DeviceUniqueKey. Both choices name the file from Data.ID, so tmpData
        /// is loaded from the file of the current Data record. Any other StructType opens the file
        /// but reads nothing. If the file is absent or cannot be opened, the structure keeps the
        /// values set by ResetDataStruct.
        /// </summary>
        public static void LoadDataFromFile(byte StructType, string DeviceUniqueKey)
        {
            StreamReader sr = null;
            string FileName, HashStr;
            int i, j, k, n;

            Cursor.Current = Cursors.WaitCursor;

            // Resetting first supplies the structure's values for every field the file does not
            // provide, including the item flags when the stored counts do not match.
            ResetDataStruct(StructType);

            //File name

            HashStr = CreateHashString(DeviceUniqueKey + "DC" + Data.ID.ToString());
            // The name must be built exactly as in SaveDataToFile; changing the key string, the
            // "DC" tag or the use of Data.ID leaves files saved earlier unreachable.
            FileName = cGroup.ActiveModule.ModuleName + "\\" + HashStr + ".dss";
            FileName = TMP_FOLDER + FileName;

            // Both the existence check and the catch below leave sr null, which skips loading
            // entirely and keeps the reset values.
            if (File.Exists(FileName))
            {
                try
                {
                    sr = File.OpenText(FileName);
                }
                catch
                {
                    sr = null;
                }
            }

            if (sr != null)
            {
                try
                {
                    // Lines are read in the order SaveDataToFile writes them. ReadLine returns
                    // null past the end of the file, parsing that null as a byte, int or bool
                    // throws, and the catch turns the exception into a full reset.
                    if (StructType == 0)
                    {
                        Data.ExecuteType = byte.Parse(sr.ReadLine());
                        Data.StartDT = Common.DateTimeParse(sr.ReadLine());
                        Data.EndDT = Common.DateTimeParse(sr.ReadLine());
                        Data.DeepPeriodType = byte.Parse(sr.ReadLine());
                        Data.DeepPeriodCount = ushort.Parse(sr.ReadLine());
                        Data.ExecuteSetting = bool.Parse(sr.ReadLine());
                        // The saver always writes ValType, PeriodType and PeriodCount. When
                        // FixedTypes is set, these three lines are consumed but discarded, so the
                        // values already in the structure stay and the following fields remain
                        // aligned.
                        if (Data.FixedTypes == false)
                        {
                            Data.ValType = byte.Parse(sr.ReadLine());
                            Data.PeriodType = byte.Parse(sr.ReadLine());
                            Data.PeriodCount = ushort.Parse(sr.ReadLine());
                        }
                        else
                        {
                            sr.ReadLine();
                            sr.ReadLine();
                            sr.ReadLine();
                        }
                        Data.SeasonChange = bool.Parse(sr.ReadLine());
                        Data.SummerStartDT = Common.DateTimeParse(sr.ReadLine());
                        Data.WinterStartDT = Common.DateTimeParse(sr.ReadLine());

                        // The stored counts for AP, MC and Tariff are compared with the current
                        // ones. If any differs, none of the per-item lines are read and the item
                        // flags keep their reset values. ExecuteDT is then read from the line
                        // right after the three counts, and if that line does not parse, the catch
                        // resets the whole structure.
                        n = int.Parse(sr.ReadLine());
                        j = int.Parse(sr.ReadLine());
                        k = int.Parse(sr.ReadLine());

                        if (n == Data.APCount && j == Data.MCCount && k == Data.TariffCount)
                        {
                            for (i = 0; i < Data.APCount; i++)
                            {
                                Data.AP[i].Checked = bool.Parse(sr.ReadLine());
                                // MCIndex is reallocated with the length stored in the file, so
                                // its size can differ from what the reset produced. An entry saved
                                // as "True", "2", "4", "7" yields Checked true and MCIndex {4, 7}.
                                Data.AP[i].MCIndex = new int[int.Parse(sr.ReadLine())];
                                for (j = 0; j < Data.AP[i].MCIndex.Length; j++)
                                {
                                    Data.AP[i].MCIndex[j] = int.Parse(sr.ReadLine());
                                }
                            }
                            for (i = 0; i < Data.MCCount; i++)
                            {
                                Data.MC[i].Checked = bool.Parse(sr.ReadLine());
                                Data.MCInfo[i].PQGroup = int.Parse(sr.ReadLine());
                                Data.MCInfo[i].PQType = int.Parse(sr.ReadLine());
                                Data.MCInfo[i].PQMSU = int.Parse(sr.ReadLine());

                                Data.MCDevice[i].ID = uint.Parse(sr.ReadLine());
                                Data.MCDevice[i].NetAddress = uint.Parse(sr.ReadLine());
                                Data.MCDevice[i].Address = uint.Parse(sr.ReadLine());
                                // Identifier is taken as the raw line; a null Identifier was
                                // written as an empty line and comes back as an empty string.
                                Data.MCDevice[i].Identifier = sr.ReadLine();
                            }

                            for (i = 0; i < Data.TariffCount; i++)
                            {
                                Data.Tariff[i].Checked = bool.Parse(sr.ReadLine());
                            }
                        }

                        Data.ExecuteDT = Common.DateTimeParse(sr.ReadLine());
                    }

                    //tmpData

                    if (StructType == 1)
                    {
                        // Same layout as the Data branch; keep the two in step with each other and
                        // with the tmpData branch of SaveDataToFile.
                        tmpData.ExecuteType = byte.Parse(sr.ReadLine());
                        tmpData.StartDT = Common.DateTimeParse(sr.ReadLine());
                        tmpData.EndDT = Common.DateTimeParse(sr.ReadLine());
                        tmpData.DeepPeriodType = byte.Parse(sr.ReadLine());
                        tmpData.DeepPeriodCount = ushort.Parse(sr.ReadLine());
                        tmpData.ExecuteSetting = bool.Parse(sr.ReadLine());
                        if (tmpData.FixedTypes == false)
                        {
                            tmpData.ValType = byte.Parse(sr.ReadLine());
                            tmpData.PeriodType = byte.Parse(sr.ReadLine());
                            tmpData.PeriodCount = ushort.Parse(sr.ReadLine());
                        }
                        else
                        {
                            sr.ReadLine();
                            sr.ReadLine();
                            sr.ReadLine();
                        }
                        tmpData.SeasonChange = bool.Parse(sr.ReadLine());
                        tmpData.SummerStartDT = Common.DateTimeParse(sr.ReadLine());
                        tmpData.WinterStartDT = Common.DateTimeParse(sr.ReadLine());

                        n = int.Parse(sr.ReadLine());
                        j = int.Parse(sr.ReadLine());
                        k = int.Parse(sr.ReadLine());

                        // The counts of tmpData, not Data, are compared here, although the file
                        // name came from Data.ID.
                        if (n == tmpData.APCount && j == tmpData.MCCount && k == tmpData.TariffCount)
                        {
                            for (i = 0; i < tmpData.APCount; i++)
                            {
                                tmpData.AP[i].Checked = bool.Parse(sr.ReadLine());
                                tmpData.AP[i].MCIndex = new int[int.Parse(sr.ReadLine())];
                                for (j = 0; j < tmpData.AP[i].MCIndex.Length; j++)
                                {
                                    tmpData.AP[i].MCIndex[j] = int.Parse(sr.ReadLine());
                                }
                            }
                            for (i = 0; i < tmpData.MCCount; i++)
                            {
                                tmpData.MC[i].Checked = bool.Parse(sr.ReadLine());
                                tmpData.MCInfo[i].PQGroup = int.Parse(sr.ReadLine());
                                tmpData.MCInfo[i].PQType = int.Parse(sr.ReadLine());
                                tmpData.MCInfo[i].PQMSU = int.Parse(sr.ReadLine());

                                tmpData.MCDevice[i].ID = uint.Parse(sr.ReadLine());
                                tmpData.MCDevice[i].NetAddress = uint.Parse(sr.ReadLine());
                                tmpData.MCDevice[i].Address = uint.Parse(sr.ReadLine());
                                tmpData.MCDevice[i].Identifier = sr.ReadLine();
                            }

                            for (i = 0; i < tmpData.TariffCount; i++)
                            {
                                tmpData.Tariff[i].Checked = bool.Parse(sr.ReadLine());
                            }
                        }

                        tmpData.ExecuteDT = Common.DateTimeParse(sr.ReadLine());
                    }
                }
                catch
                {
                    // A failure anywhere discards everything read so far, including header fields
                    // that parsed before the failing line.
                    ResetDataStruct(StructType);
                }

                StreamReaderDispose(ref sr);
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Writes Data (StructType 0) or tmpData (StructType 1) to the per-module temporary file
        /// keyed by DeviceUniqueKey and Data.ID, overwriting any earlier content. Nothing is
        /// written when Data.ID is negative, whichever StructType is given. The output is UTF-16
        /// with a byte order mark, which File.OpenText in LoadDataFromFile detects when reading it
        /// back.
        /// </summary>
        public static void SaveDataToFile(byte StructType, string DeviceUniqueKey)
        {
            StreamWriter sw;
            string HashStr;
            int i, j;

            if (Data.ID >= 0)
            {
                Cursor.Current = Cursors.WaitCursor;

                // CreateDirectory does nothing for a folder that already exists, so repeated saves
                // are harmless and the module subfolder is in place before the writer opens the
                // file.
                Directory.CreateDirectory(cMain.TMP_FOLDER);
                Directory.CreateDirectory(cMain.TMP_FOLDER + cGroup.ActiveModule.ModuleName + "\\");

                HashStr = CreateHashString(DeviceUniqueKey + "DC" + Data.ID.ToString());

                // Passing false for append truncates the file, so a shorter record never leaves
                // stale lines from a longer one behind.
                sw = new StreamWriter(cMain.TMP_FOLDER + cGroup.ActiveModule.ModuleName + "\\" + HashStr + ".dss", false, Encoding.Unicode);

                if (StructType == 0)
                {
                    sw.WriteLine(Data.ExecuteType.ToString());
                    // An unset start or end date is replaced with the current time. This changes
                    // Data itself, not only the file.
                    if (Data.StartDT == DateTime.MinValue) Data.StartDT = DateTime.Now;
                    if (Data.EndDT == DateTime.MinValue) Data.EndDT = DateTime.Now;
                    // Dates are written in this fixed pattern with seconds precision, so
                    // milliseconds are lost; the loader reads them back with Common.DateTimeParse.
                    sw.WriteLine(Data.StartDT.ToString("dd.MM.yyyy HH:mm:ss"));
                    sw.WriteLine(Data.EndDT.ToString("dd.MM.yyyy HH:mm:ss"));
                    sw.WriteLine(Data.DeepPeriodType.ToString());
                    sw.WriteLine(Data.DeepPeriodCount.ToString());
                    // bool.ToString gives "True" or "False", which bool.Parse in the loader reads
                    // back.
                    sw.WriteLine(Data.ExecuteSetting.ToString());
                    // These three are written even when FixedTypes is set, because the loader
                    // always reads or skips exactly three lines at this point.
                    sw.WriteLine(Data.ValType.ToString());
                    sw.WriteLine(Data.PeriodType.ToString());
                    sw.WriteLine(Data.PeriodCount.ToString());
                    sw.WriteLine(Data.SeasonChange.ToString());
                    sw.WriteLine(Data.SummerStartDT.ToString("dd.MM.yyyy HH:mm:ss"));
                    sw.WriteLine(Data.WinterStartDT.ToString("dd.MM.yyyy HH:mm:ss"));

                    // The counts come before the item sections so the loader can check them
                    // against its current sizes before reading any items.
                    sw.WriteLine(Data.APCount.ToString());
                    sw.WriteLine(Data.MCCount.ToString());
                    sw.WriteLine(Data.TariffCount.ToString());

                    // Each AP entry takes 2 + MCIndex.Length lines: its flag, the index count and
                    // then the indices. For example, an unchecked entry with MCIndex {3} writes
                    // "False", "1", "3".
                    for (i = 0; i < Data.APCount; i++)
                    {
                        sw.WriteLine(Data.AP[i].Checked.ToString());
                        sw.WriteLine(Data.AP[i].MCIndex.Length.ToString());
                        for (j = 0; j < Data.AP[i].MCIndex.Length; j++)
                        {
                            sw.WriteLine(Data.AP[i].MCIndex[j].ToString());
                        }
                    }

                    // Each MC entry takes exactly eight lines, in the order the loader reads them.
                    for (i = 0; i < Data.MCCount; i++)
                    {
                        sw.WriteLine(Data.MC[i].Checked.ToString());
                        sw.WriteLine(Data.MCInfo[i].PQGroup.ToString());
                        sw.WriteLine(Data.MCInfo[i].PQType.ToString());
                        sw.WriteLine(Data.MCInfo[i].PQMSU.ToString());

                        sw.WriteLine(Data.MCDevice[i].ID.ToString());
                        sw.WriteLine(Data.MCDevice[i].NetAddress.ToString());
                        sw.WriteLine(Data.MCDevice[i].Address.ToString());
                        // A null Identifier produces an empty line, which keeps the line count
                        // intact.
                        sw.WriteLine(Data.MCDevice[i].Identifier);
                    }

                    for (i = 0; i < Data.TariffCount; i++)
                    {
                        sw.WriteLine(Data.Tariff[i].Checked.ToString());
                    }

                    sw.WriteLine(Data.ExecuteDT.ToString("dd.MM.yyyy HH:mm:ss"));
                }

                //tmpData

                if (StructType == 1)
                {
                    // Mirrors the Data branch but writes MinValue dates unchanged; the loader's
                    // tmpData branch reads this same layout.
                    sw.WriteLine(tmpData.ExecuteType.ToString());
                    sw.WriteLine(tmpData.StartDT.ToString("dd.MM.yyyy HH:mm:ss"));
                    sw.WriteLine(tmpData.EndDT.ToString("dd.MM.yyyy HH:mm:ss"));
                    sw.WriteLine(tmpData.DeepPeriodType.ToString());
                    sw.WriteLine(tmpData.DeepPeriodCount.ToString());
                    sw.WriteLine(tmpData.ExecuteSetting.ToString());
                    sw.WriteLine(tmpData.ValType.ToString());
                    sw.WriteLine(tmpData.PeriodType.ToString());
                    sw.WriteLine(tmpData.PeriodCount.ToString());
                    sw.WriteLine(tmpData.SeasonChange.ToString());
                    sw.WriteLine(tmpData.SummerStartDT.ToString("dd.MM.yyyy HH:mm:ss"));
                    sw.WriteLine(tmpData.WinterStartDT.ToString("dd.MM.yyyy HH:mm:ss"));
                    
                    sw.WriteLine(tmpData.APCount.ToString());
                    sw.WriteLine(tmpData.MCCount.ToString());
                    sw.WriteLine(tmpData.TariffCount.ToString());

                    for (i = 0; i < tmpData.APCount; i++)
                    {
                        sw.WriteLine(tmpData.AP[i].Checked.ToString());
                        sw.WriteLine(tmpData.AP[i].MCIndex.Length.ToString());
                        for (j = 0; j < tmpData.AP[i].MCIndex.Length; j++)
                        {
                            sw.WriteLine(tmpData.AP[i].MCIndex[j].ToString());
                        }
                    }

                    for (i = 0; i < tmpData.MCCount; i++)
                    {
                        sw.WriteLine(tmpData.MC[i].Checked.ToString());
                        sw.WriteLine(tmpData.MCInfo[i].PQGroup.ToString());
                        sw.WriteLine(tmpData.MCInfo[i].PQType.ToString());
                        sw.WriteLine(tmpData.MCInfo[i].PQMSU.ToString());

                        sw.WriteLine(tmpData.MCDevice[i].ID.ToString());
                        sw.WriteLine(tmpData.MCDevice[i].NetAddress.ToString());
                        sw.WriteLine(tmpData.MCDevice[i].Address.ToString());
                        sw.WriteLine(tmpData.MCDevice[i].Identifier);
                    }

                    for (i = 0; i < tmpData.TariffCount; i++)
                    {
                        sw.WriteLine(tmpData.Tariff[i].Checked.ToString());
                    }

                    sw.WriteLine(tmpData.ExecuteDT.ToString("dd.MM.yyyy HH:mm:ss"));
                }
                
                StreamWriterDispose(ref sw);

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Restores DataPage defaults. On PLATFORM 1 it also builds one colour per MC and Tariff
        /// pair, so Data.MCCount and Data.TariffCount must be set before calling. Other platforms
        /// get an empty colour array, whose stored colour section LoadDataPageFromFile accepts only
        /// when the stored count is zero.
        /// </summary>
        public static void ResetDataPage()
        {
            int i, j;

            DataPage.FillType = 0;
            DataPage.ActiveCP = 0;
            DataPage.APListWidth = 0;
            DataPage.MCListHeight = 0;
            DataPage.ValueFormat = "F4";
            DataPage.ShowState = true;
            DataPage.ViewType = 0;

            if (PLATFORM == 1)
            {
                // Each colour takes palette index j, which restarts at 0 when it reaches the
                // palette length or, with more than one tariff, the tariff count. With 2 MC and 3
                // tariffs, the six entries take indices 0,1,2,0,1,2, so each tariff keeps its
                // colour across MC entries. With one tariff, each MC entry takes the next palette
                // colour. If the tariff count exceeds the palette length, indices wrap at the
                // palette length and no longer line up with tariffs.
                DataPage.GraphicColor = new int[Data.MCCount * Data.TariffCount];
                j = 0;
                for (i = 0; i < DataPage.GraphicColor.Length; i++)
                {
                    // Colours are stored as ARGB integers so they can be written to and read from
                    // the page file as plain numbers.
                    DataPage.GraphicColor[i] = cConst.DefaultColor[j].ToArgb();

                    j++;
                    if (Data.TariffCount > 1)
                    {
                        if (j >= cConst.DefaultColor.Length || j >= Data.TariffCount) j = 0;
                    }
                    else
                    {
                        if (j >= cConst.DefaultColor.Length) j = 0;
                    }
                }
            }
            else
            {
                DataPage.GraphicColor = new int[0];
            }
        }

        /// <summary>
        /// Restores DataPage for the active device description and DataID from the interface
        /// settings folder. It returns without touching DataPage when the active module or version
        /// index is outside cSetting.DeviceDllList, or when DataID is negative.
        /// </summary>
        public static void LoadDataPageFromFile(int DataID)
        {
            StreamReader sr = null;
            string FileName, HashStr, DeviceName;
            int i;

            if (cGroup.ActiveModule.ModuleIdx < 0 || cGroup.ActiveModule.ModuleIdx >= cSetting.DeviceDllList.Length) return;
            if (cGroup.ActiveModule.VersionIdx < 0 || cGroup.ActiveModule.VersionIdx >= cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device.Length) return;

            DeviceName = cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device[cGroup.ActiveModule.VersionIdx].Desc;

            if (DataID >= 0)
            {
                Cursor.Current = Cursors.WaitCursor;

                // The reset sizes GraphicColor for the current counts before the file is read, and
                // that size decides whether the stored colours are used.
                ResetDataPage();
                
                //File name

                HashStr = CreateHashString("DC" + DeviceName + DataID.ToString());
                // Unlike the data file, this name uses DeviceName and DataID without
                // DeviceUniqueKey, so every device with the same description shares one page
                // layout per DataID.
                FileName = cMain.SETTING_FOLDER + cMain.INTERFACE_SETTING_FOLDER + "\\" + DeviceName + "\\" + HashStr + ".dss";

                if (File.Exists(FileName))
                {
                    try
                    {
                        sr = File.OpenText(FileName);
                    }
                    catch
                    {
                        sr = null;
                    }
                }

                if (sr != null)
                {
                    try
                    {
                        DataPage.FillType = byte.Parse(sr.ReadLine());
                        DataPage.ActiveCP = int.Parse(sr.ReadLine());
                        DataPage.APListWidth = int.Parse(sr.ReadLine());
                        DataPage.MCListHeight = int.Parse(sr.ReadLine());
                        DataPage.ValueFormat = sr.ReadLine();
                        DataPage.ShowState = bool.Parse(sr.ReadLine());
                        DataPage.ViewType = byte.Parse(sr.ReadLine());

                        // Stored colours are used only when their count equals the current
                        // GraphicColor length. Otherwise the palette defaults from ResetDataPage
                        // stay, for example after the MC or tariff count has changed.
                        if (int.Parse(sr.ReadLine()) == DataPage.GraphicColor.Length)
                        {
                            for (i = 0; i < DataPage.GraphicColor.Length; i++)
                            {
                                DataPage.GraphicColor[i] = int.Parse(sr.ReadLine());
                            }
                        }
                    }
                    catch
                    {
                        // Any parse failure restores all defaults, including fields that were read
                        // successfully before it.
                        ResetDataPage();
                    }

                    StreamReaderDispose(ref sr);
                }

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Writes DataPage to the interface settings file that LoadDataPageFromFile reads for the
        /// same DataID and active device description. Nothing is written for a negative DataID or
        /// for an out-of-range module or version index.
        /// </summary>
        public static void SaveDataPageToFile(int DataID)
        {
            StreamWriter sw;
            string FileName, HashStr;
            string DeviceName;
            int i;

            if (DataID >= 0)
            {
                Cursor.Current = Cursors.WaitCursor;

                if (cGroup.ActiveModule.ModuleIdx < 0 || cGroup.ActiveModule.ModuleIdx >= cSetting.DeviceDllList.Length) return;
                if (cGroup.ActiveModule.VersionIdx < 0 || cGroup.ActiveModule.VersionIdx >= cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device.Length) return;

                DeviceName = cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device[cGroup.ActiveModule.VersionIdx].Desc;

                // Each level of the folder path is created in turn; CreateDirectory ignores
                // folders that already exist.
                Directory.CreateDirectory(cMain.SETTING_FOLDER);
                Directory.CreateDirectory(cMain.SETTING_FOLDER + cMain.INTERFACE_SETTING_FOLDER + "\\");
                Directory.CreateDirectory(cMain.SETTING_FOLDER + cMain.INTERFACE_SETTING_FOLDER + "\\" + DeviceName + "\\");

                HashStr = CreateHashString("DC" + DeviceName + DataID.ToString());
                FileName = cMain.SETTING_FOLDER + cMain.INTERFACE_SETTING_FOLDER + "\\" + DeviceName + "\\" + HashStr + ".dss";

                sw = new StreamWriter(FileName, false, Encoding.Unicode);
                sw.WriteLine(cMain.DataPage.FillType.ToString());
                sw.WriteLine(cMain.DataPage.ActiveCP.ToString());
                sw.WriteLine(cMain.DataPage.APListWidth.ToString());
                sw.WriteLine(cMain.DataPage.MCListHeight.ToString());
                sw.WriteLine(cMain.DataPage.ValueFormat);
                sw.WriteLine(cMain.DataPage.ShowState.ToString());
                sw.WriteLine(DataPage.ViewType.ToString());

                // The colour count is written first so the loader can check it against its own
                // GraphicColor length before reading any colours.
                sw.WriteLine(cMain.DataPage.GraphicColor.Length);
                for (i = 0; i < cMain.DataPage.GraphicColor.Length; i++)
                {
                    sw.WriteLine(cMain.DataPage.GraphicColor[i].ToString());
                }

                StreamWriterDispose(ref sw);

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Puts Journal into its empty state: ID -1, start at today's midnight, end one day later,
        /// and zero-length Source and EventValue arrays, so code reading their lengths never meets
        /// a null array. SaveJournalToFile writes nothing while the ID stays -1.
        /// </summary>
        public static void JournalStructInit()
        {
            Journal.ID = -1;
            Journal.ExecuteType = 0;

            Journal.StartDT = DateTime.Now;
            Journal.StartDT = Common.ResetTime(Journal.StartDT);
            // Adding a zero TimeSpan to Date keeps the value at midnight of the same day.
            Journal.StartDT = Journal.StartDT.Date + new TimeSpan(0, 0, 0);
            Journal.EndDT = Journal.StartDT.AddDays(1);

            Journal.DeepPeriodType = 3;
            Journal.DeepPeriodCount = 1;

            Journal.Source = new JOURNAL_SOURCE[0];
            Journal.EventValue = new EVENT_VALUE[0];

            Journal.ExecuteDT = DateTime.MinValue;
        }

        /// <summary>
        /// Builds Journal's source and event value tables for JournalID by querying the device
        /// library for DeviceID. It returns the status of the last call made, where 0 means
        /// success. A failing source count leaves both arrays empty. Failed source descriptions are
        /// marked with -1 and do not stop the loop. Event value loading stops at the first failing
        /// description or item call.
        /// </summary>
        public static unsafe int LoadJournalStruct(int DeviceID, int JournalID)
        {
            int i, j, k, n, res;
            cSetting.JOURNAL_SOURCE_DESC js = default(cSetting.JOURNAL_SOURCE_DESC);
            cSetting.EVENT_VALUE_DESC ev = default(cSetting.EVENT_VALUE_DESC);
            String str;

            // Initialising first means a failed query leaves empty arrays rather than those of a
            // previous journal. The ID is set afterwards because the initialisation puts -1 there.
            JournalStructInit();
            Journal.ID = JournalID;

            Cursor.Current = Cursors.WaitCursor;

            res = cSetting.DeviceGetJournalSourceCount(DeviceID, Journal.ID, &n);
            if (res == 0)
            {
                Journal.Source = new JOURNAL_SOURCE[n];
                for (i = 0; i < n; i++)
                {
                    res = cSetting.DeviceGetJournalSourceDesc(DeviceID, Journal.ID, i, &js);
                    if (res == 0)
                    {
                        Journal.Source[i].CaptionID = js.CaptionID;
                        Journal.Source[i].ID = js.SourceID;
                    }
                    else
                    {
                        // -1 marks a source whose description could not be read. The loop goes on,
                        // and this failure code is replaced by the result of the event value count
                        // call below, so it never reaches the return value.
                        Journal.Source[i].CaptionID = -1;
                        Journal.Source[i].ID = -1;
                    }
                }

                res = cSetting.DeviceGetEventValueCount(DeviceID, Journal.ID, &n);
                if (res == 0)
                {
                    Journal.EventValue = new EVENT_VALUE[n];
                    // The res == 0 test ends the loop at the first failure. Entries after it keep
                    // the contents the array was created with and never receive the -1 defaults
                    // set below.
                    for (i = 0; i < n && res == 0; i++)
                    {
                        Journal.EventValue[i].CaptionID = -1;
                        Journal.EventValue[i].ViewerType = 0;
                        Journal.EventValue[i].Format = "";
                        Journal.EventValue[i].ItemCaptionID = new int[0];

                        // Before each call, ev.Format is given a new BSTR made from
                        // cConst.MAX_STRING. After a successful call, it is read back as a
                        // null-terminated UTF-16 string.
                        str = cConst.MAX_STRING;
                        ev.Format = Marshal.StringToBSTR(str);

                        res = cSetting.DeviceGetEventValueDesc(DeviceID, Journal.ID, i, &ev);
                        if (res == 0)
                        {
                            Journal.EventValue[i].CaptionID = ev.CaptionID;
                            Journal.EventValue[i].ViewerType = ev.ViewerType;
                            Journal.EventValue[i].Format = Marshal.PtrToStringUni(ev.Format);

                            Journal.EventValue[i].ItemCaptionID = new int[ev.ItemCount];

                            // All item captions are first set to -1 so that any item not reached
                            // after a failure stays marked.
                            for (j = 0; j < ev.ItemCount; j++)
                            {
                                Journal.EventValue[i].ItemCaptionID[j] = -1;
                            }

                            for (j = 0; j < ev.ItemCount && res == 0; j++)
                            {
                                // The item caption comes back through k. A failure stops this loop
                                // and, because res is shared, the outer event value loop too.
                                res = cSetting.DeviceGetEventValueItemDesc(DeviceID, Journal.ID, i, j, &k);
                                if (res == 0)
                                {
                                    Journal.EventValue[i].ItemCaptionID[j] = k;
                                }
                            }
                        }

                        // The BSTR made above is freed on every pass, whatever the call returned,
                        // so exactly one is allocated and freed per event value visited.
                        Marshal.FreeBSTR(ev.Format);
                    }
                }
            }

            Cursor.Current = Cursors.Default;

            // Zero only when every count, event value and item call succeeded; source description
            // failures do not affect it, as noted above.
            return res;
        }

        /// <summary>
        /// Returns Journal's query settings to defaults without reallocating its arrays or changing
        /// ID or EventValue. The start is the current time, or 1 January 2000 when the clock reads
        /// earlier, passed through Common.ResetTime; the end is one day later. All sources are
        /// unchecked, except that a journal with exactly one source has that source checked.
        /// </summary>
        public static void ResetJournalStruct()
        {
            int i;
            DateTime MinDT;

            MinDT = new DateTime(2000, 1, 1, 0, 0, 0, 0);

            Journal.ExecuteType = 0;

            Journal.StartDT = DateTime.Now;
            Journal.StartDT = MinDT;
            // DateTime.Compare returns a positive value when now is later than MinDT. With a clock
            // set to 1999, for example, the start stays at 2000-01-01.
            if (DateTime.Compare(DateTime.Now, MinDT) > 0) Journal.StartDT = DateTime.Now;
            Journal.StartDT = Common.ResetTime(Journal.StartDT);
            Journal.EndDT = Journal.StartDT.AddDays(1);

            Journal.DeepPeriodType = 3;
            Journal.DeepPeriodCount = 1;

            for (i = 0; i < Journal.Source.Length; i++)
            {
                Journal.Source[i].Checked = false;
            }
            if (Journal.Source.Length == 1) Journal.Source[0].Checked = true;

            Journal.ExecuteDT = DateTime.MinValue;
        }

        /// <summary>
        /// Restores Journal's query settings from the temporary file SaveJournalToFile wrote for
        /// DeviceUniqueKey and Journal.ID. Journal.ID and Journal.Source should already be set, for
        /// example by LoadJournalStruct, because the file name and the flag count check depend on
        /// them. Without a readable file, Journal keeps the values from ResetJournalStruct.
        /// </summary>
        public static void LoadJournalFromFile(string DeviceUniqueKey)
        {
            StreamReader sr = null;
            string FileName;
            string HashStr;
            int i;

            Cursor.Current = Cursors.WaitCursor;

            try
            {
                ResetJournalStruct();

                //File name

                HashStr = CreateHashString(DeviceUniqueKey + "JC" + Journal.ID.ToString());
                // Built exactly as in SaveJournalToFile, with the "JC" tag keeping journal files
                // apart from the "DC" data files of the same ID.
                FileName = cGroup.ActiveModule.ModuleName + "\\" + HashStr + ".dss";
                FileName = TMP_FOLDER + FileName;

                if (File.Exists(FileName))
                {
                    try
                    {
                        sr = File.OpenText(FileName);
                    }
                    catch
                    {
                        sr = null;
                    }
                }

                // Returning here still runs the finally block, which disposes the reader and
                // restores the cursor.
                if (sr == null) return;

                try
                {
                    Journal.ExecuteType = byte.Parse(sr.ReadLine());
                    Journal.StartDT = Common.DateTimeParse(sr.ReadLine());
                    Journal.EndDT = Common.DateTimeParse(sr.ReadLine());
                    Journal.DeepPeriodType = byte.Parse(sr.ReadLine());
                    Journal.DeepPeriodCount = ushort.Parse(sr.ReadLine());
                    // Source flags are read only when the stored count equals
                    // Journal.Source.Length. Otherwise the flags from the reset stay, and
                    // ExecuteDT is read from the line right after the count.
                    if (int.Parse(sr.ReadLine()) == Journal.Source.Length)
                    {
                        for (i = 0; i < Journal.Source.Length; i++)
                        {
                            Journal.Source[i].Checked = bool.Parse(sr.ReadLine());
                        }
                    }
                    Journal.ExecuteDT = Common.DateTimeParse(sr.ReadLine());
                }
                catch
                {
                    // Any parse failure discards the dates and flags read so far and restores the
                    // reset values.
                    ResetJournalStruct();
                }
            }
            finally
            {
                StreamReaderDispose(ref sr);

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Writes Journal's query settings to the temporary module file keyed by DeviceUniqueKey
        /// and Journal.ID, overwriting earlier content. Nothing is written while Journal.ID is
        /// negative, as it is after JournalStructInit. On an exception, the finally block still
        /// disposes the writer and restores the cursor before the exception reaches the caller.
        /// </summary>
        public static void SaveJournalToFile(string DeviceUniqueKey)
        {
            StreamWriter sw = null;
            string HashStr;
            int i;

            if (Journal.ID < 0) return;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                Directory.CreateDirectory(cMain.TMP_FOLDER);
                Directory.CreateDirectory(cMain.TMP_FOLDER + cGroup.ActiveModule.ModuleName + "\\");

                HashStr = CreateHashString(DeviceUniqueKey + "JC" + Journal.ID.ToString());
                sw = new StreamWriter(cMain.TMP_FOLDER + cGroup.ActiveModule.ModuleName + "\\" + HashStr + ".dss", false, Encoding.Unicode);

                sw.WriteLine(Journal.ExecuteType.ToString());
                sw.WriteLine(Journal.StartDT.ToString("dd.MM.yyyy HH:mm:ss"));
                sw.WriteLine(Journal.EndDT.ToString("dd.MM.yyyy HH:mm:ss"));
                sw.WriteLine(Journal.DeepPeriodType.ToString());
                sw.WriteLine(Journal.DeepPeriodCount.ToString());

                // The source count comes before the flags so the loader can match it against its
                // own Source array.
                sw.WriteLine(Journal.Source.Length.ToString());
                for (i = 0; i < Journal.Source.Length; i++)
                {
                    sw.WriteLine(Journal.Source[i].Checked.ToString());
                }

                sw.WriteLine(Journal.ExecuteDT.ToString("dd.MM.yyyy HH:mm:ss"));
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                StreamWriterDispose(ref sw);

                Cursor.Current = Cursors.Default;
            }
        }

        public static void ResetJournalPage()
        {
            JournalPage.SourceAlign = 0;
            JournalPage.SourceWidth = 0;
            JournalPage.SourceHeight = 0;
        }

        /// <summary>
        /// Restores JournalPage for the active device description and JournalID from the interface
        /// settings folder. Out-of-range module or version indices and a negative JournalID return
        /// before the cursor changes and leave JournalPage untouched.
        /// </summary>
        public static void LoadJournalPageFromFile(int JournalID)
        {
            StreamReader sr = null;
            string FileName, HashStr, DeviceName;

            if (cGroup.ActiveModule.ModuleIdx < 0 || cGroup.ActiveModule.ModuleIdx >= cSetting.DeviceDllList.Length) return;
            if (cGroup.ActiveModule.VersionIdx < 0 || cGroup.ActiveModule.VersionIdx >= cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device.Length) return;

            DeviceName = cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device[cGroup.ActiveModule.VersionIdx].Desc;

            if (JournalID < 0) return;
            
            Cursor.Current = Cursors.WaitCursor;
            
            try
            {
                ResetJournalPage();

                //File name
                HashStr = CreateHashString("JC" + DeviceName + JournalID.ToString());
                // Keyed by "JC", DeviceName and JournalID without DeviceUniqueKey, so the layout
                // is shared by every device with the same description.
                FileName = cMain.SETTING_FOLDER + cMain.INTERFACE_SETTING_FOLDER + "\\" + DeviceName + "\\" + HashStr + ".dss";

                if (File.Exists(FileName))
                {
                    try
                    {
                        sr = File.OpenText(FileName);
                    }
                    catch
                    {
                        sr = null;
                    }
                }

                if (sr != null)
                {
                    try
                    {
                        JournalPage.SourceAlign = byte.Parse(sr.ReadLine());
                        JournalPage.SourceWidth = int.Parse(sr.ReadLine());
                        JournalPage.SourceHeight = int.Parse(sr.ReadLine());
                    }
                    catch
                    {
                        // A parse failure restores all three zero defaults, even for values read
                        // before it.
                        ResetJournalPage();
                    }
                }
            }
            finally
            {
                StreamReaderDispose(ref sr);

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Writes JournalPage to the file LoadJournalPageFromFile reads for JournalID and the
        /// active device description. The index checks return inside the try block, so the finally
        /// block still restores the cursor.
        /// </summary>
        public static void SaveJournalPageToFile(int JournalID)
        {
            StreamWriter sw = null;
            string FileName, HashStr, DeviceName;

            if (JournalID < 0) return;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                if (cGroup.ActiveModule.ModuleIdx < 0 || cGroup.ActiveModule.ModuleIdx >= cSetting.DeviceDllList.Length) return;
                if (cGroup.ActiveModule.VersionIdx < 0 || cGroup.ActiveModule.VersionIdx >= cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device.Length) return;

                DeviceName = cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device[cGroup.ActiveModule.VersionIdx].Desc;

                Directory.CreateDirectory(cMain.SETTING_FOLDER);
                Directory.CreateDirectory(cMain.SETTING_FOLDER + cMain.INTERFACE_SETTING_FOLDER + "\\");
                Directory.CreateDirectory(cMain.SETTING_FOLDER + cMain.INTERFACE_SETTING_FOLDER + "\\" + DeviceName + "\\");

                HashStr = CreateHashString("JC" + DeviceName + JournalID.ToString());
                FileName = cMain.SETTING_FOLDER + cMain.INTERFACE_SETTING_FOLDER + "\\" + DeviceName + "\\" + HashStr + ".dss";

                sw = new StreamWriter(FileName, false, Encoding.Unicode);
                // The three values are written in the order LoadJournalPageFromFile reads them.
                sw.WriteLine(cMain.JournalPage.SourceAlign.ToString());
                sw.WriteLine(cMain.JournalPage.SourceWidth.ToString());
                sw.WriteLine(cMain.JournalPage.SourceHeight.ToString());
            }
            finally
            {
                StreamWriterDispose(ref sw);

                Cursor.Current = Cursors.Default;
            }
        }
    }
}
