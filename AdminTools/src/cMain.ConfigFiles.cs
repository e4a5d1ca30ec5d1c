/*
 * Builds an in-memory configuration structure from a device description, then stores and restores
 * its values as line-based text files. LoadConfigStruct asks cSetting for the groups, parameters,
 * values and editors and gives two copies, Config and tmpConfig, the same shape; StructType 0
 * picks Config and 1 picks tmpConfig in the reset, load and save methods. Those file methods
 * depend on that shape: a saved file is accepted only if its value count and editor IDs and types
 * match, so LoadConfigStruct must run before any load. Value files go under TMP_FOLDER per module,
 * user files add a hash header line, and page layout files go under SETTING_FOLDER, each named by
 * a hash of device data and the configuration ID. The state structures are reset separately, and
 * viewer descriptions are read through a BSTR buffer.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

namespace AdminTools
{
    public partial class cMain
    {
        //Функция, определяющая запрошенную структуру конфигуратора
        //Соответственно структуре интерфейса который определяет КП устройства
        //DeviceID - ID устройства, ConfigID - ID запрошенной конфигурации из её списка (ConfigList, ConfigCount в cDevice.DEVICE)
        //В случае успеха обе структуры будут содержать запрошенный интерфейс
        public static int LoadConfigStruct(int DeviceID, int ConfigID)
        {
            // iRes keeps the first nonzero status; every loop condition tests it, so the first
            // failing query stops all later queries and its code is what the method returns.
            int iRes = 0, Gi, Pj, Vk;
            cSetting.CONFIG_DESC ConfigDesc = new cSetting.CONFIG_DESC();
            cSetting.GROUP_DESC GroupDesc = new cSetting.GROUP_DESC();
            cSetting.PARAMETER_DESC ParamDesc = new cSetting.PARAMETER_DESC();

            // Runs before the IDs and counters are assigned, so anything it writes to ID or
            // ValueCount is overwritten by the next four lines.
            ConfigStructInit();

            Config.ID = ConfigID;
            tmpConfig.ID = ConfigID;
            // ValueCount is rebuilt from zero below, one per value whose editor lookup succeeds;
            // the file loaders compare it with the first line of a saved file to reject files
            // written for a different shape.
            Config.ValueCount = 0;
            tmpConfig.ValueCount = 0;

            Cursor.Current = Cursors.WaitCursor;

            // Its status gates every description query below; the editor range check further down
            // compares against Editor.Length.
            if(iRes == 0) iRes = LoadConfigEditor(DeviceID, Config.ID);

            if(iRes == 0)
            {
                //Получаем описание конфигурации
                iRes = cSetting.DeviceGetConfigDesc(DeviceID, Config.ID, ref ConfigDesc);
                if(iRes == 0)
                {
                    // The page groups get the same count as the configuration groups, so the page
                    // settings file has one three-line block per configuration group.
                    ConfigPage.Group = new CONFIG_PAGE_GROUP[ConfigDesc.GroupCount];

                    // Config and tmpConfig get separate arrays of identical shape; every field
                    // below is written to both so either can go through the same StructType-based
                    // load and save code.
                    Config.Group = new CONFIG_GROUP[ConfigDesc.GroupCount];
                    tmpConfig.Group = new CONFIG_GROUP[ConfigDesc.GroupCount];

                    for(Gi = 0; Gi < Config.Group.Length && iRes == 0; Gi++)
                    {
                        // Defaults are set before the group query, so a group whose query fails
                        // keeps CaptionID -1 and empty rather than null arrays, and the reset and
                        // save loops can still walk it.
                        Config.Group[Gi].CaptionID = -1;
                        tmpConfig.Group[Gi].CaptionID = -1;
                        Config.Group[Gi].Parameter = new CONFIG_PARAMETER[0];
                        tmpConfig.Group[Gi].Parameter = new CONFIG_PARAMETER[0];
                        Config.Group[Gi].ValueCaptionID = new int[0];
                        tmpConfig.Group[Gi].ValueCaptionID = new int[0];

                        //Получаем описание группы
                        iRes = cSetting.DeviceGetGroupDesc(DeviceID, Config.ID, Gi, ref GroupDesc);
                        if(iRes == 0)
                        {
                            Config.Group[Gi].CaptionID = GroupDesc.CaptionID;
                            tmpConfig.Group[Gi].CaptionID = GroupDesc.CaptionID;
                            Config.Group[Gi].Parameter = new CONFIG_PARAMETER[GroupDesc.ParameterCount];
                            tmpConfig.Group[Gi].Parameter = new CONFIG_PARAMETER[GroupDesc.ParameterCount];
                            // The group's ValueCount sets both the caption array and, below, the
                            // Value array of every parameter in it, so all parameters of a group
                            // have the same number of values.
                            Config.Group[Gi].ValueCaptionID = new int[GroupDesc.ValueCount];
                            tmpConfig.Group[Gi].ValueCaptionID = new int[GroupDesc.ValueCount];

                            for(Pj = 0; Pj < Config.Group[Gi].Parameter.Length && iRes == 0; Pj++)
                            {
                                Config.Group[Gi].Parameter[Pj].CaptionID = -1;
                                tmpConfig.Group[Gi].Parameter[Pj].CaptionID = -1;
                                Config.Group[Gi].Parameter[Pj].ParamType = 0;
                                tmpConfig.Group[Gi].Parameter[Pj].ParamType = 0;
                                Config.Group[Gi].Parameter[Pj].Value = new CONFIG_VALUE[0];
                                tmpConfig.Group[Gi].Parameter[Pj].Value = new CONFIG_VALUE[0];

                                //Получаем описание параметра
                                iRes = cSetting.DeviceGetParameterDesc(DeviceID, Config.ID, Gi, Pj, ref ParamDesc);
                                if(iRes == 0)
                                {
                                    Config.Group[Gi].Parameter[Pj].CaptionID = ParamDesc.CaptionID;
                                    tmpConfig.Group[Gi].Parameter[Pj].CaptionID = ParamDesc.CaptionID;
                                    Config.Group[Gi].Parameter[Pj].ParamType = ParamDesc.ParamType;
                                    tmpConfig.Group[Gi].Parameter[Pj].ParamType = ParamDesc.ParamType;
                                    // Example: a group with ParameterCount 2 and ValueCount 3
                                    // gives each parameter 3 values, and if every editor lookup
                                    // succeeds Config.ValueCount grows by 6 for this group.
                                    Config.Group[Gi].Parameter[Pj].Value = new CONFIG_VALUE[GroupDesc.ValueCount];
                                    tmpConfig.Group[Gi].Parameter[Pj].Value = new CONFIG_VALUE[GroupDesc.ValueCount];

                                    for(Vk = 0; Vk < Config.Group[Gi].Parameter[Pj].Value.Length && iRes == 0; Vk++)
                                    {
                                        Config.Group[Gi].Parameter[Pj].Value[Vk].EditorID = -1;
                                        tmpConfig.Group[Gi].Parameter[Pj].Value[Vk].EditorID = -1;

                                        //Получаем ID редактора для параметра
                                        int ValueEditorID;

                                        // The editor ID is queried separately for each group,
                                        // parameter and value index triple.
                                        iRes = cSetting.DeviceGetValueEditor(DeviceID, Config.ID, Gi, Pj, Vk, out ValueEditorID);
                                        if(iRes == 0)
                                        {
                                            // The counter is raised before the range check, so a
                                            // value with an out-of-range editor is still counted,
                                            // though iRes then turns nonzero and ends the load.
                                            Config.ValueCount++;
                                            tmpConfig.ValueCount++;

                                            // The ID must index the Editor array, because the file
                                            // code looks up Editor[EditorID].EditorType; otherwise
                                            // the fixed status -2000000000 is returned and all
                                            // loops stop.
                                            if(ValueEditorID >= 0 && ValueEditorID < Editor.Length)
                                            {
                                                Config.Group[Gi].Parameter[Pj].Value[Vk].EditorID = ValueEditorID;
                                                tmpConfig.Group[Gi].Parameter[Pj].Value[Vk].EditorID = ValueEditorID;
                                            }
                                            else iRes = -2000000000;
                                        }
                                    }
                                }
                            }
                            if(iRes == 0)
                            {
                                //Определям принадлежность параметра к подгруппе
                                for(Pj = 0; Pj < Config.Group[Gi].Parameter.Length; Pj++)
                                {
                                    // -1 is what the parameter keeps when its subgroup query is
                                    // skipped or fails.
                                    int ParameterGroupIndex = -1;
                                    // After one call fails, iRes stays nonzero, so later
                                    // parameters of this group skip the call and all get SubGroup
                                    // -1.
                                    if(iRes == 0) iRes = cSetting.DeviceGetParameterSubGroupIndex(DeviceID, Config.ID, Gi, Pj, out ParameterGroupIndex);
                                    Config.Group[Gi].Parameter[Pj].SubGroup = ParameterGroupIndex;
                                    tmpConfig.Group[Gi].Parameter[Pj].SubGroup = ParameterGroupIndex;
                                }
                                // Whatever the subgroup queries returned, iRes is forced back to
                                // 0, so a missing subgroup index never fails the load.
                                iRes = 0;   //Технологическая информация только для dll, контроллера и кп устройства
                            }
                            if(iRes == 0)
                            {
                                //Получаем ID комментариев к значениям строем
                                for(Vk = 0; Vk < Config.Group[Gi].ValueCaptionID.Length && iRes == 0; Vk++)
                                {
                                    // The caption ID is written straight into Config through out;
                                    // it is copied into tmpConfig only when the call succeeds.
                                    iRes = cSetting.DeviceGetValueDesc(DeviceID, Config.ID, Gi, Vk, out Config.Group[Gi].ValueCaptionID[Vk]);
                                    if(iRes == 0) tmpConfig.Group[Gi].ValueCaptionID[Vk] = Config.Group[Gi].ValueCaptionID[Vk];
                                }
                            }
                        }
                    }
                }
            }
            // There is no early return above, so the wait cursor is always restored and the last
            // status is returned.
            Cursor.Current = Cursors.Default;
            return iRes;
        }

        //Функция сбрасывает значения просмотрщика
        //Число групп, параметров, и значений не изменяется
        //Остаются и комментарии
        public static void ResetConfigStruct(byte StructType)
        {
            // StructType 0 clears Config and 1 clears tmpConfig; any other value changes nothing.
            int Gi, Pj, Vk;

            if(StructType == 0)
            {
                for(Gi = 0; Gi < Config.Group.Length; Gi++)
                {
                    for(Pj = 0; Pj < Config.Group[Gi].Parameter.Length; Pj++)
                    {
                        // State 0, empty values and zero scroll positions are also what the
                        // loaders fall back to; IDs, captions and editors are kept.
                        Config.Group[Gi].Parameter[Pj].State = 0;
                        for(Vk = 0; Vk < Config.Group[Gi].Parameter[Pj].Value.Length; Vk++)
                            Config.Group[Gi].Parameter[Pj].Value[Vk].Value = "";
                    }
                    Config.Group[Gi].ScrollPos = 0;
                }
                // DateTime.MinValue is also what the loaders assign when a saved date cannot be
                // parsed.
                Config.ExecuteDT = DateTime.MinValue;
                Config.ScrollPos = 0;
            }

            if(StructType == 1)
            {
                for(Gi = 0; Gi < tmpConfig.Group.Length; Gi++)
                {
                    for(Pj = 0; Pj < tmpConfig.Group[Gi].Parameter.Length; Pj++)
                    {
                        tmpConfig.Group[Gi].Parameter[Pj].State = 0;
                        for(Vk = 0; Vk < tmpConfig.Group[Gi].Parameter[Pj].Value.Length; Vk++)
                            tmpConfig.Group[Gi].Parameter[Pj].Value[Vk].Value = "";
                    }
                    tmpConfig.Group[Gi].ScrollPos = 0;
                }
                tmpConfig.ExecuteDT = DateTime.MinValue;
                tmpConfig.ScrollPos = 0;
            }
        }

        //Функция загружает просмотрщик с диска
        //Если не удаётся найти файл с расширениеам .dss, то все значения остаются пустыми
        //Если не удаётся полностью загрузить файл (неверный формат), то тоже
        //просмотрщик остаётся пустым
        //Хэш получаем из ID кп устройства, ID конфигурации и текущей версии выбранного устройства
        public static void LoadConfigFromFile(byte StructType, string DeviceUniqueKey)
        {
            // tmpEditorID holds the editor ID read from the file, compared with the one
            // LoadConfigStruct gave the value.
            int Gi, Pj, Vk, tmpEditorID; string FilePath, FileHash;
            StreamReader fs = null;
            bool FileError = false;

            Cursor.Current = Cursors.WaitCursor;

            // Resetting first means that a missing or unreadable file, or one with a different
            // value count, leaves empty values rather than those of a previous device.
            ResetConfigStruct(StructType);

            // The name comes from DeviceUniqueKey, the letter C and Config.ID, whichever
            // StructType is given; for key K and ID 5 the hashed text is KC5.
            FileHash = CreateHashString(DeviceUniqueKey + "C" + Config.ID.ToString());

            // SaveConfigToFile builds the same path, so a save and a later load with the same key
            // and Config.ID meet on one file.
            FilePath = cMain.TMP_FOLDER + cGroup.ActiveModule.ModuleName + "\\" + FileHash + ".dss";

            // A missing file or a failed open leaves fs null, and the reset structure stays as it
            // is.
            if(File.Exists(FilePath))
            {
                try
                {
                    fs = File.OpenText(FilePath);
                }
                catch
                {
                    fs = null;
                }
            }

            if(fs != null)
            {
                try
                {
                    // The first line must equal ValueCount; if the counts differ the body is
                    // skipped and the values stay empty, and a line that is not a number throws
                    // into the catch.
                    if(StructType == 0 &&
                        ulong.Parse(fs.ReadLine()) == Config.ValueCount)
                    {
                        for(Gi = 0; Gi < Config.Group.Length && !FileError; Gi++)
                        {
                            for(Pj = 0; Pj < Config.Group[Gi].Parameter.Length && !FileError; Pj++)
                            {
                                // The layout per parameter is one State line, then three lines per
                                // value: editor ID, editor type and the value text; byte.Parse
                                // throws for anything outside 0 to 255.
                                Config.Group[Gi].Parameter[Pj].State = byte.Parse(fs.ReadLine());
                                for(Vk = 0; Vk < Config.Group[Gi].Parameter[Pj].Value.Length && !FileError; Vk++)
                                {
                                    // Lines are read in sequence, so once an editor ID or type
                                    // differs, the positions of all later lines are uncertain;
                                    // FileError stops the loops instead of reading on.
                                    tmpEditorID = int.Parse(fs.ReadLine());
                                    // A value whose EditorID is -1 after a failed lookup cannot be
                                    // restored and sets FileError; the savers write -1 as its type
                                    // line.
                                    if(Config.Group[Gi].Parameter[Pj].Value[Vk].EditorID >= 0 &&
                                        Config.Group[Gi].Parameter[Pj].Value[Vk].EditorID < Editor.Length)
                                    {
                                        if(tmpEditorID == Config.Group[Gi].Parameter[Pj].Value[Vk].EditorID)
                                        {
                                            if(byte.Parse(fs.ReadLine()) == Editor[Config.Group[Gi].Parameter[Pj].Value[Vk].EditorID].EditorType)
                                                Config.Group[Gi].Parameter[Pj].Value[Vk].Value = fs.ReadLine();
                                            else FileError = true;
                                        }
                                        else FileError = true;
                                    }
                                    else FileError = true;
                                }
                            }
                            // This still runs once for the group in which FileError was set; a
                            // line that is not a number gives scroll position 0 instead of an
                            // exception.
                            if(!int.TryParse(fs.ReadLine(), out Config.Group[Gi].ScrollPos)) Config.Group[Gi].ScrollPos = 0;
                        }
                        try
                        {
                            // Any exception from Common.DateTimeParse, including on a missing
                            // line, sets the date to MinValue instead of aborting the load.
                            Config.ExecuteDT = Common.DateTimeParse(fs.ReadLine());
                        }
                        catch
                        {
                            Config.ExecuteDT = DateTime.MinValue;
                        }
                        if(!int.TryParse(fs.ReadLine(), out Config.ScrollPos)) Config.ScrollPos = 0;
                    }

                    // When StructType is 0 the && stops before ReadLine, so this second header is
                    // never read from a file already consumed by the first branch.
                    if(StructType == 1 &&
                        ulong.Parse(fs.ReadLine()) == tmpConfig.ValueCount)
                    {
                        for(Gi = 0; Gi < tmpConfig.Group.Length && !FileError; Gi++)
                        {
                            for(Pj = 0; Pj < tmpConfig.Group[Gi].Parameter.Length && !FileError; Pj++)
                            {
                                tmpConfig.Group[Gi].Parameter[Pj].State = byte.Parse(fs.ReadLine());
                                for(Vk = 0; Vk < tmpConfig.Group[Gi].Parameter[Pj].Value.Length && !FileError; Vk++)
                                {
                                    tmpEditorID = int.Parse(fs.ReadLine());
                                    if(tmpConfig.Group[Gi].Parameter[Pj].Value[Vk].EditorID >= 0 &&
                                        tmpConfig.Group[Gi].Parameter[Pj].Value[Vk].EditorID < Editor.Length)
                                    {
                                        if(tmpEditorID == tmpConfig.Group[Gi].Parameter[Pj].Value[Vk].EditorID)
                                        {
                                            if(byte.Parse(fs.ReadLine()) == Editor[tmpConfig.Group[Gi].Parameter[Pj].Value[Vk].EditorID].EditorType)
                                                tmpConfig.Group[Gi].Parameter[Pj].Value[Vk].Value = fs.ReadLine();
                                            else FileError = true;
                                        }
                                        else FileError = true;
                                    }
                                    else FileError = true;
                                }
                            }
                            if(!int.TryParse(fs.ReadLine(), out tmpConfig.Group[Gi].ScrollPos)) tmpConfig.Group[Gi].ScrollPos = 0;
                        }
                        try
                        {
                            tmpConfig.ExecuteDT = Common.DateTimeParse(fs.ReadLine());
                        }
                        catch
                        {
                            tmpConfig.ExecuteDT = DateTime.MinValue;
                        }
                        if(!int.TryParse(fs.ReadLine(), out tmpConfig.ScrollPos)) tmpConfig.ScrollPos = 0;
                    }
                }
                catch
                {
                    // Any exception during parsing, such as int.Parse or byte.Parse on a missing
                    // line, clears the whole selected structure again; a FileError mismatch only
                    // stops reading and keeps what was read before it.
                    ResetConfigStruct(StructType);
                }
                // Called after the try/catch so the reader is released whether or not parsing
                // threw.
                StreamReaderDispose(ref fs);
            }
            Cursor.Current = Cursors.Default;
        }

        //Функция сохраняет просмотрщик на диск
        //Если чего-то такая папка не существует - создаётся
        //и имя файла конструируется, как хэш-строка комбинации
        //кп устройства, id конфиги и текущей версии устройства
        //при этом по формату файл должен один в один совпадать с файлом
        //сгенерированным LoadConfigFromFile
        //Хэш получаем из ID кп устройства, ID конфигурации и текущей версии выбранного устройства
        public static void SaveConfigToFile(byte StructType, string DeviceUniqueKey)
        {
            // The selected structure must have a nonnegative ID; a StructType other than 0 or 1
            // writes nothing.
            if((Config.ID >= 0 && StructType == 0) ||
                (tmpConfig.ID >= 0 && StructType == 1))
            {
                Cursor.Current = Cursors.WaitCursor;
                // CreateDirectory does nothing for folders that already exist, so these calls are
                // safe to repeat before every save.
                Directory.CreateDirectory(TMP_FOLDER);
                Directory.CreateDirectory(TMP_FOLDER + cGroup.ActiveModule.ModuleName + "\\");
                int Gi, Pj, Vk; string FilePath, FileHash; StreamWriter fs;
                // Same hash input as LoadConfigFromFile, so the file written here is the one it
                // looks for.
                FileHash = CreateHashString(DeviceUniqueKey + "C" + Config.ID.ToString());
                FilePath = cMain.TMP_FOLDER + cGroup.ActiveModule.ModuleName + "\\" + FileHash + ".dss";
                try
                {
                    // The file is overwritten, not appended, in UTF-16; File.OpenText in the
                    // loaders detects this from the byte order mark.
                    fs = new StreamWriter(FilePath, false, Encoding.Unicode);
                }
                catch
                {
                    return;
                }

                if(StructType == 0)
                {
                    // The value count line comes first, matching the check the loader makes before
                    // it reads anything else.
                    fs.WriteLine(Config.ValueCount.ToString());
                    for(Gi = 0; Gi < Config.Group.Length; Gi++)
                    {
                        for(Pj = 0; Pj < Config.Group[Gi].Parameter.Length; Pj++)
                        {
                            fs.WriteLine(Config.Group[Gi].Parameter[Pj].State.ToString());
                            if(Config.Group[Gi].Parameter[Pj].Value != null)
                            {
                                for(Vk = 0; Vk < Config.Group[Gi].Parameter[Pj].Value.Length; Vk++)
                                {
                                    fs.WriteLine(Config.Group[Gi].Parameter[Pj].Value[Vk].EditorID.ToString());
                                    // An out-of-range editor still writes a type line of -1, so
                                    // every value keeps exactly three lines and later positions
                                    // stay aligned; the loader rejects such a value.
                                    if(Config.Group[Gi].Parameter[Pj].Value[Vk].EditorID >= 0 &&
                                        Config.Group[Gi].Parameter[Pj].Value[Vk].EditorID < Editor.Length)
                                        fs.WriteLine(Editor[Config.Group[Gi].Parameter[Pj].Value[Vk].EditorID].EditorType.ToString());
                                    else
                                        fs.WriteLine("-1");
                                    fs.WriteLine(Config.Group[Gi].Parameter[Pj].Value[Vk].Value);
                                }
                            }
                        }
                        fs.WriteLine(Config.Group[Gi].ScrollPos.ToString());
                    }
                    // The date is written day-first with a fixed pattern; the loaders read it back
                    // with Common.DateTimeParse and use MinValue if that fails.
                    fs.WriteLine(Config.ExecuteDT.ToString("dd.MM.yyyy HH:mm:ss"));
                    fs.WriteLine(Config.ScrollPos.ToString());
                }

                if(StructType == 1)
                {
                    // Same layout as the Config branch, so the loader reads either kind with the
                    // same line sequence.
                    fs.WriteLine(tmpConfig.ValueCount.ToString());
                    for(Gi = 0; Gi < tmpConfig.Group.Length; Gi++)
                    {
                        for(Pj = 0; Pj < tmpConfig.Group[Gi].Parameter.Length; Pj++)
                        {
                            fs.WriteLine(tmpConfig.Group[Gi].Parameter[Pj].State.ToString());
                            for(Vk = 0; Vk < tmpConfig.Group[Gi].Parameter[Pj].Value.Length; Vk++)
                            {
                                fs.WriteLine(tmpConfig.Group[Gi].Parameter[Pj].Value[Vk].EditorID.ToString());
                                if(tmpConfig.Group[Gi].Parameter[Pj].Value[Vk].EditorID >= 0 &&
                                    tmpConfig.Group[Gi].Parameter[Pj].Value[Vk].EditorID < Editor.Length)
                                    fs.WriteLine(Editor[tmpConfig.Group[Gi].Parameter[Pj].Value[Vk].EditorID].EditorType.ToString());
                                else
                                    fs.WriteLine("-1");
                                fs.WriteLine(tmpConfig.Group[Gi].Parameter[Pj].Value[Vk].Value);
                            }
                        }
                        fs.WriteLine(tmpConfig.Group[Gi].ScrollPos.ToString());
                    }
                    fs.WriteLine(tmpConfig.ExecuteDT.ToString("dd.MM.yyyy HH:mm:ss"));
                    fs.WriteLine(tmpConfig.ScrollPos.ToString());
                }
                // The stream is closed before the cursor is restored; a file left open would hold
                // its buffered lines unwritten.
                StreamWriterDispose(ref fs);
                Cursor.Current = Cursors.Default;
            }
        }

        //Функция загружает с диска конфигурацию пользователя
        //В текущую структуру просмотрщика, при этом всё, что не переписалось,
        //сбрасывается
        //Если файл конфигурации не найден, а значит кто-то пытается
        //сделать с именем файла что-то недоброе, подсовывая не тот
        //файл, то функция вернёт false
        //Если файл попался корректный, но устройство другое
        //Например, просят конфигурацию МКЗА 01П, хотя сейчас
        //выбрали ARM, то функция вернёт false
        public static bool LoadUserConfigFromFile(string FilePath)
        {
            int Gi, Pj, Vk, tmpEditorID;
            // DssHash keeps its initial value when the active module or version index is out of
            // range or Config.ID is negative.
            string DssHash = "";
            StreamReader fs = null;
            bool FileError = false;

            Cursor.Current = Cursors.WaitCursor;

            if(cGroup.ActiveModule.ModuleIdx >= 0 &&
                cGroup.ActiveModule.ModuleIdx < cSetting.DeviceDllList.Length &&
                cGroup.ActiveModule.VersionIdx >= 0 &&
                cGroup.ActiveModule.VersionIdx < cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device.Length &&
                Config.ID >= 0)
                DssHash = CreateHashString(cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device[cGroup.ActiveModule.VersionIdx].Desc + "_C" + Config.ID.ToString());

            // A missing file or a failed open leaves fs null and the method returns false.
            if(File.Exists(FilePath))
            {
                try
                {
                    fs = File.OpenText(FilePath);
                }
                catch
                {
                    fs = null;
                }
            }

            if(fs != null)
            {
                try
                {
                    // The first line must equal the hash and the second the value count; each else
                    // below belongs to the nearer if, and both set FileError.
                    if(DssHash == fs.ReadLine())
                        if(ulong.Parse(fs.ReadLine()) == Config.ValueCount)
                        {
                            // State and values are cleared before reading, so any value not
                            // reached because of a mismatch stays empty rather than keeping the
                            // previous one.
                            for(Gi = 0; Gi < Config.Group.Length; Gi++)
                                for(Pj = 0; Pj < Config.Group[Gi].Parameter.Length; Pj++)
                                {
                                    Config.Group[Gi].Parameter[Pj].State = 0;
                                    for(Vk = 0; Vk < Config.Group[Gi].Parameter[Pj].Value.Length; Vk++)
                                        Config.Group[Gi].Parameter[Pj].Value[Vk].Value = "";
                                }

                            for(Gi = 0; Gi < Config.Group.Length && !FileError; Gi++)
                            {
                                for(Pj = 0; Pj < Config.Group[Gi].Parameter.Length && !FileError; Pj++)
                                {
                                    // Same per-parameter layout as the temporary files: State,
                                    // then editor ID, editor type and text for each value.
                                    Config.Group[Gi].Parameter[Pj].State = byte.Parse(fs.ReadLine());

                                    for(Vk = 0; Vk < Config.Group[Gi].Parameter[Pj].Value.Length && !FileError; Vk++)
                                    {
                                        tmpEditorID = int.Parse(fs.ReadLine());
                                        if(Config.Group[Gi].Parameter[Pj].Value[Vk].EditorID >= 0 &&
                                            Config.Group[Gi].Parameter[Pj].Value[Vk].EditorID < Editor.Length)
                                        {
                                            if(tmpEditorID == Config.Group[Gi].Parameter[Pj].Value[Vk].EditorID)
                                            {
                                                if(byte.Parse(fs.ReadLine()) == Editor[Config.Group[Gi].Parameter[Pj].Value[Vk].EditorID].EditorType)
                                                    Config.Group[Gi].Parameter[Pj].Value[Vk].Value = fs.ReadLine();
                                                else FileError = true;
                                            }
                                            else FileError = true;
                                        }
                                        else FileError = true;
                                    }
                                }
                                // Read once per group even after a mismatch in it, with 0 used
                                // when the line is not a number.
                                if(!int.TryParse(fs.ReadLine(), out Config.Group[Gi].ScrollPos)) Config.Group[Gi].ScrollPos = 0;
                            }

                            try
                            {
                                // A date that cannot be parsed becomes MinValue and does not fail
                                // the load.
                                Config.ExecuteDT = Common.DateTimeParse(fs.ReadLine());
                            }
                            catch
                            {
                                Config.ExecuteDT = DateTime.MinValue;
                            }
                            if(!int.TryParse(fs.ReadLine(), out Config.ScrollPos)) Config.ScrollPos = 0;
                        }
                        else FileError = true;
                    else FileError = true;
                }
                catch
                {
                    // An exception marks the load as failed, but nothing is reset here, so values
                    // read before it stay in Config.
                    FileError = true;
                }
                StreamReaderDispose(ref fs);
            }
            else FileError = true;
            Cursor.Current = Cursors.Default;
            // True only when the file opened, the hash and value count matched, no value
            // mismatched and no exception was thrown.
            return !FileError;
        }

        //Функция сохраняет на диск в запрошенный файл конфигурацию пользователя
        //В качестве ключа конфигурирования используется КП устройства, ID конфиг и текущая версия устройства
        //Функция возвращает false если не удалось создать файл, в противном случае true
        public static bool SaveUserConfigToFile(string FilePath)
        {
            // Without a valid active module, version and configuration, nothing is written and
            // false is returned.
            if(cGroup.ActiveModule.ModuleIdx >= 0 &&
                cGroup.ActiveModule.ModuleIdx < cSetting.DeviceDllList.Length &&
                cGroup.ActiveModule.VersionIdx >= 0 &&
                cGroup.ActiveModule.VersionIdx < cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device.Length &&
                Config.ID >= 0)
            {
                int Gi, Pj, Vk; StreamWriter fs; string DssHash;
                try
                {
                    // An existing file is overwritten; if it cannot be created the method returns
                    // false before writing anything.
                    fs = new StreamWriter(FilePath, false, Encoding.Unicode);
                }
                catch
                {
                    return false;
                }
                Cursor.Current = Cursors.WaitCursor;
                // Same key as LoadUserConfigFromFile builds, so a file saved here passes its
                // header check for the same device version and configuration.
                DssHash = CreateHashString(cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device[cGroup.ActiveModule.VersionIdx].Desc + "_C" + Config.ID.ToString());
                // The hash line comes before the same body the temporary files hold; for one group
                // of two parameters with three values each the file has 25 lines: hash, count, 2
                // times 10 parameter lines, the group scroll line, date and scroll position.
                fs.WriteLine(DssHash);
                fs.WriteLine(Config.ValueCount.ToString());
                for(Gi = 0; Gi < Config.Group.Length; Gi++)
                {
                    for(Pj = 0; Pj < Config.Group[Gi].Parameter.Length; Pj++)
                    {
                        fs.WriteLine(Config.Group[Gi].Parameter[Pj].State.ToString());
                        for(Vk = 0; Vk < Config.Group[Gi].Parameter[Pj].Value.Length; Vk++)
                        {
                            fs.WriteLine(Config.Group[Gi].Parameter[Pj].Value[Vk].EditorID.ToString());
                            if(Config.Group[Gi].Parameter[Pj].Value[Vk].EditorID >= 0 &&
                                Config.Group[Gi].Parameter[Pj].Value[Vk].EditorID < Editor.Length)
                                fs.WriteLine(Editor[Config.Group[Gi].Parameter[Pj].Value[Vk].EditorID].EditorType.ToString());
                            else
                                fs.WriteLine("-1");
                            // The value text is written as is, one line per value.
                            fs.WriteLine(Config.Group[Gi].Parameter[Pj].Value[Vk].Value);
                        }
                    }
                    fs.WriteLine(Config.Group[Gi].ScrollPos.ToString());
                }
                fs.WriteLine(Config.ExecuteDT.ToString("dd.MM.yyyy HH:mm:ss"));
                fs.WriteLine(Config.ScrollPos.ToString());
                StreamWriterDispose(ref fs);
                Cursor.Current = Cursors.Default;
                return true;
            }
            else return false;
        }

        //Функция сбрасывает страницу настройки конфигурации
        public static void ResetConfigPage()
        {
            // These are also the values LoadConfigPageFromFile falls back to when the page file is
            // missing or unreadable.
            ConfigPage.ActiveGroup = 0;
            ConfigPage.FillType = 0;
            // The group count itself is kept; it was set by LoadConfigStruct.
            for(int Gi = 0; Gi < ConfigPage.Group.Length; Gi++)
            {
                ConfigPage.Group[Gi].ParamNumChecked = false;
                ConfigPage.Group[Gi].ParamNum = "";
                ConfigPage.Group[Gi].TableHeight = 0;
            }
        }

        //Функция загружает страницу настройки конфигурации с конфигуратором
        //Если загрузка не удалась, то страница настроек сбросится
        //Ключ конфигурации формируется из текущей версии устройства и жоменра конфигурации
        //Определяется именем конфигурации
        public static void LoadConfigPageFromFile(int ConfigID)
        {
            int Gi;
            String FilePath, Hash, DeviceDesc;
            StreamReader fs = null;
            bool FileError = false;

            // With no valid active module or version the method returns without resetting the
            // page, so the current page settings stay.
            if(cGroup.ActiveModule.ModuleIdx < 0 ||
               cGroup.ActiveModule.ModuleIdx >= cSetting.DeviceDllList.Length)
                return;
            if(cGroup.ActiveModule.VersionIdx < 0 ||
               cGroup.ActiveModule.VersionIdx >= cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device.Length)
                return;

            DeviceDesc = cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device[cGroup.ActiveModule.VersionIdx].Desc;

            if(ConfigID >= 0)
            {
                Cursor.Current = Cursors.WaitCursor;
                // The reset comes before opening the file, so a missing file leaves the defaults.
                ResetConfigPage();

                // The key is C followed by the device Desc and the configuration ID, for example
                // Desc D and ID 2 hash CD2.
                Hash = CreateHashString("C" + DeviceDesc + ConfigID.ToString());
                // The file sits in a folder named after the device Desc under the interface
                // settings folder, the same path SaveConfigPageToFile writes.
                FilePath = cMain.SETTING_FOLDER + cMain.INTERFACE_SETTING_FOLDER +
                    "\\" + DeviceDesc + "\\" + Hash + ".dss";
                if(File.Exists(FilePath))
                {
                    try
                    {
                        fs = File.OpenText(FilePath);
                    }
                    catch
                    {
                        fs = null;
                    }
                }

                if(fs != null)
                {
                    try
                    {
                        // The layout is the active group, the fill type, then three lines per
                        // group: checked flag, parameter number text and table height.
                        ConfigPage.ActiveGroup = int.Parse(fs.ReadLine());
                        ConfigPage.FillType = byte.Parse(fs.ReadLine());
                        // An active group at or past the group count, for example 5 with 3 groups,
                        // falls back to the first group.
                        if(ConfigPage.ActiveGroup >= ConfigPage.Group.Length)
                        {
                            ConfigPage.ActiveGroup = 0;
                        }
                        for(Gi = 0; Gi < ConfigPage.Group.Length && !FileError; Gi++)
                        {
                            // bool.Parse accepts the True and False text written by bool.ToString;
                            // any parse failure or missing line resets the whole page in the
                            // catch.
                            ConfigPage.Group[Gi].ParamNumChecked = bool.Parse(fs.ReadLine());
                            ConfigPage.Group[Gi].ParamNum = fs.ReadLine();
                            ConfigPage.Group[Gi].TableHeight = int.Parse(fs.ReadLine());
                        }
                    }
                    catch
                    {
                        ResetConfigPage();
                    }
                    // Released after the try/catch so the reader is closed whether or not parsing
                    // threw.
                    StreamReaderDispose(ref fs);
                }
                Cursor.Current = Cursors.Default;
            }
        }

        //Сохраняет страницу настроек конфигурации на диск, с именем файла
        //определяемым ID КП устройства, id конфигурации и именем файла
        public static void SaveConfigPageToFile(int ConfigID)
        {
            // A negative configuration ID saves nothing.
            if(ConfigID >= 0)
            {
                Cursor.Current = Cursors.WaitCursor;
                int Gi;
                String FilePath, Hash, DeviceDesc;
                StreamWriter fs;

                // Saving needs the same valid module and version as loading, because the file name
                // and folder come from the version's Desc.
                if(cGroup.ActiveModule.ModuleIdx < 0 ||
                   cGroup.ActiveModule.ModuleIdx >= cSetting.DeviceDllList.Length)
                    return;
                if(cGroup.ActiveModule.VersionIdx < 0 ||
                   cGroup.ActiveModule.VersionIdx >= cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device.Length)
                    return;

                DeviceDesc = cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device[cGroup.ActiveModule.VersionIdx].Desc;

                // Each folder level is created in turn before the file is opened; existing folders
                // are left as they are.
                Directory.CreateDirectory(cMain.SETTING_FOLDER);
                Directory.CreateDirectory(cMain.SETTING_FOLDER + cMain.INTERFACE_SETTING_FOLDER + "\\");
                Directory.CreateDirectory(cMain.SETTING_FOLDER + cMain.INTERFACE_SETTING_FOLDER + "\\" +
                    DeviceDesc + "\\");
                Hash = CreateHashString("C" + DeviceDesc + ConfigID.ToString());
                FilePath = cMain.SETTING_FOLDER + cMain.INTERFACE_SETTING_FOLDER +
                     "\\" + DeviceDesc + "\\" + Hash + ".dss";

                // The lines are written in the same order LoadConfigPageFromFile reads them: two
                // header lines, then three per group.
                fs = new StreamWriter(FilePath, false, Encoding.Unicode);
                fs.WriteLine(ConfigPage.ActiveGroup.ToString());
                fs.WriteLine(ConfigPage.FillType.ToString());
                for(Gi = 0; Gi < ConfigPage.Group.Length; Gi++)
                {
                    fs.WriteLine(ConfigPage.Group[Gi].ParamNumChecked.ToString());
                    fs.WriteLine(ConfigPage.Group[Gi].ParamNum);
                    fs.WriteLine(ConfigPage.Group[Gi].TableHeight.ToString());
                }
                StreamWriterDispose(ref fs);
                Cursor.Current = Cursors.Default;
            }
        }

        //Функция сбрасывает структуру мниторинга состояния устройства
        public static void StateStructInit()
        {
            // Both state copies get ID -1 and empty groups, the same shape Config and tmpConfig
            // get from ConfigStructInit.
            State.ID = -1;
            tmpState.ID = -1;
            State.ValueCount = 0;
            tmpState.ValueCount = 0;
            State.Group = new STATE_GROUP[0];
            tmpState.Group = new STATE_GROUP[0];
            State.ExecuteDT = DateTime.MinValue;
            tmpState.ExecuteDT = DateTime.MinValue;
            StatePage.ActiveGroup = 0;
            StatePage.Group = new STATE_PAGE_GROUP[0];
        }

        //Функция определяет структуру просмотрщика состояния устройства
        //соответственно запрошенному ID состояния
        //Указанному DeviceID (ID кп устройства)
        //ViewerList- поле в cDevice.DEVICE содержит список возможных для запроса ID
        public static int LoadStateViewer(int DeviceID, int StateID)
        {
            int Vi, Ij, iRes, ViewerCount;
            cSetting.VIEWER_DESC ViewerDesc = new cSetting.VIEWER_DESC();

            // Viewer is emptied first, so if the count query fails the caller sees no viewers
            // rather than the previous device's list.
            Viewer = new VIEWER[0];

            iRes = cSetting.DeviceGetViewerCount(DeviceID, StateID, out ViewerCount);

            if(iRes == 0)
            {
                // One entry per viewer, each filled with defaults before its own query so a
                // failing viewer keeps type 0, empty format and no captions.
                Viewer = new VIEWER[ViewerCount];

                for(Vi = 0; Vi < Viewer.Length && iRes == 0; Vi++)
                {
                    Viewer[Vi].ViewerType = 0;
                    Viewer[Vi].Format = "";
                    Viewer[Vi].CaptionID = new int[0];

                    int CaptionID;
                    // A BSTR is allocated from cConst.MAX_STRING and passed in Format; after the
                    // call the text is read back from that pointer with PtrToStringUni.
                    string szTmp = cConst.MAX_STRING;

                    ViewerDesc.ViewerType = 0;
                    ViewerDesc.Format = Marshal.StringToBSTR(szTmp);
                    ViewerDesc.ItemCount = 0;

                    // The description is queried per viewer index; ItemCount then sets how many
                    // caption IDs are read.
                    iRes = cSetting.DeviceGetViewerDesc(DeviceID, StateID, Vi, ref ViewerDesc);
                    if(iRes == 0)
                    {
                        Viewer[Vi].ViewerType = ViewerDesc.ViewerType;
                        Viewer[Vi].Format = Marshal.PtrToStringUni(ViewerDesc.Format);
                        Viewer[Vi].CaptionID = new int[ViewerDesc.ItemCount];

                        // This loop does not test iRes, so every item is queried; a failing item
                        // keeps -1, and only the last item's status stays in iRes to decide
                        // whether the outer loop goes on.
                        for(Ij = 0; Ij < Viewer[Vi].CaptionID.Length; Ij++)
                        {
                            Viewer[Vi].CaptionID[Ij] = -1;
                            iRes = cSetting.DeviceGetViewerItemDesc(DeviceID, StateID, Vi, Ij, out CaptionID);
                            if(iRes == 0) Viewer[Vi].CaptionID[Ij] = CaptionID;
                        }
                    }
                    // The BSTR is freed every pass, whether or not the description call succeeded,
                    // since a new one is allocated for each viewer.
                    Marshal.FreeBSTR(ViewerDesc.Format);
                }
            }
            // Returns 0 only if the count query, each viewer description and the last item query
            // of each viewer all succeeded.
            return iRes;
        }
    }
}
