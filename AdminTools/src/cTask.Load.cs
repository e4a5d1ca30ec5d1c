/*
 * Loads one saved task for a device type from a line-based text file into the shared ActiveTask,
 * either by index into the Tasks list or from an external file path. LoadTaskSettingFromFile
 * checks the header line, reads the task description, and then reads eight action sections in a
 * fixed order: Session, DT, Info, Command, Config, State, Data and Journal. Each section's length
 * comes from a count in the header, and each action begins with the same five lines (caption,
 * queue, path, execute type, wait timer) before its type-specific data. ReadActionCaption supplies
 * those captions and hands over one line that may already have been read in place of the optional
 * ShowMessages field. The file format is purely positional, so every read must stay in the same
 * order as the code that writes these files.
 */
namespace AdminTools
{
    using System;
    using System.Windows.Forms;

    public partial class cTask
    {
        /// <summary>
        /// Returns true only when the file opens, its first line matches the hash of DevTypeDesc,
        /// the header agrees with Tasks[Index] (for list loads) and every action section parses.
        /// For an external file the task gets a new ID and file name instead of being compared with
        /// the list. Parse failures are not caught here: the finally block closes the file and
        /// restores the cursor, and then the exception reaches the caller.
        /// </summary>
        public static bool LoadTaskSettingFromFile(string DevTypeDesc, int Index, bool ExtFileLoad, string ExtFilePath)
        {
            // Stays false on every early exit, so callers can treat false as "nothing usable was
            // loaded".
            bool result = false;
            // i, j, k and m index the four nesting levels: action, editor/group/item,
            // parameter/editor item, and config value.
            int i;
            int j;
            int k;
            int m;
            // These counts are read from the file just before each nested array and are reused at
            // every level, so each one is only valid until the next count line is read.
            int editorCount = 0;
            int groupCount = 0;
            int valueCount = 0;
            int itemCount = 0;
            // Stays null when the file is missing or cannot be opened, which skips all reading and
            // returns false.
            System.IO.StreamReader reader = null;
            // Starts true so that the external-file path, which never compares against the list,
            // goes straight on to read the actions.
            bool settingsMatch = true;
            string path = "";
            // The reset runs before any validation, so even a call that fails leaves ActiveTask
            // reset rather than holding the previously loaded task.
            ResetActiveTaskSetting();
            // An empty device type can't produce the expected header hash, so the method stops
            // before touching the file system.
            if (DevTypeDesc == "")
            {
                return result;
            }
            if (!ExtFileLoad)
            {
                // Guards the Tasks[Index] lookups here and in the comparison further down; an
                // out-of-range index returns false rather than throwing.
                if ((Index < 0) || (Index >= Tasks.Length))
                {
                    return result;
                }
                // For list loads the file name stored in the list entry is the only source of the
                // path.
                path = Tasks[Index].FileName;
            }
            else
            {
                path = ExtFilePath;
            }
            // A missing file is not an error here: the reader stays null and the method returns
            // false.
            if (System.IO.File.Exists(path))
            {
                try
                {
                    reader = System.IO.File.OpenText(path);
                }
                catch
                {
                    // Any exception from opening the file is swallowed, so an unreadable file is
                    // treated the same as a missing one.
                    reader = null;
                }
            }
            // extraLine holds the line read where ShowMessages is expected; extraLineIsCaption
            // records whether that line must be used as the first action's caption.
            string extraLine = "";
            bool extraLineIsCaption = false;
            if (reader != null)
            {
                // The wait cursor is reset in the finally block, so it is restored even when a
                // Parse call throws.
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    // The first line must equal the hash of DevTypeDesc, which ties the file to
                    // one device type. An empty file gives null from ReadLine, which never
                    // matches, so the method returns false after closing the file.
                    if (reader.ReadLine() == cMain.CreateHashString(DevTypeDesc))
                    {
                        // Records where the task came from; for an external load this is replaced
                        // further down by a generated name inside the task folder.
                        ActiveTask.Desc.FileName = path;
                        // From here on the header is read by position, one field per line. A
                        // missing line gives null, and a value that doesn't fit its type makes
                        // Parse throw, which ends the load through the finally block.
                        ActiveTask.Desc.ID = uint.Parse(reader.ReadLine());
                        ActiveTask.Desc.Caption = reader.ReadLine();
                        ActiveTask.Desc.Description = reader.ReadLine();
                        ActiveTask.Desc.RequestType = byte.Parse(reader.ReadLine());
                        ActiveTask.Desc.Queue = uint.Parse(reader.ReadLine());
                        ActiveTask.Desc.Priority = byte.Parse(reader.ReadLine());
                        ActiveTask.Desc.StartPoint = byte.Parse(reader.ReadLine());
                        ActiveTask.Desc.PeriodType = byte.Parse(reader.ReadLine());
                        ActiveTask.Desc.PeriodCount = ushort.Parse(reader.ReadLine());
                        // These eight counts decide how many actions each section below reads; a
                        // count of zero or less skips its section entirely.
                        ActiveTask.Desc.SessionActionCount = int.Parse(reader.ReadLine());
                        ActiveTask.Desc.DTActionCount = int.Parse(reader.ReadLine());
                        ActiveTask.Desc.InfoActionCount = int.Parse(reader.ReadLine());
                        ActiveTask.Desc.CommandActionCount = int.Parse(reader.ReadLine());
                        ActiveTask.Desc.ConfigActionCount = int.Parse(reader.ReadLine());
                        ActiveTask.Desc.StateActionCount = int.Parse(reader.ReadLine());
                        ActiveTask.Desc.DataActionCount = int.Parse(reader.ReadLine());
                        ActiveTask.Desc.JournalActionCount = int.Parse(reader.ReadLine());
                        // ShowMessages is optional: a file that ends right after the counts simply
                        // gets 0.
                        if (reader.EndOfStream)
                        {
                            ActiveTask.Desc.ShowMessages = 0;
                        }
                        else
                        {
                            // If this line is not a byte, it is taken to be the caption of the
                            // first action that follows. It is kept in extraLine so it can be used
                            // there instead of being lost.
                            extraLine = reader.ReadLine();
                            // byte.TryParse accepts 0 to 255 with surrounding white space. If the
                            // line is in that range it is taken as ShowMessages; if not,
                            // ShowMessages becomes 0 and the line is kept as the first caption.
                            // For example, if the line after JournalActionCount reads "Login" and
                            // SessionActionCount is 1, the session action's caption becomes
                            // "Login" and no extra line is consumed.
                            if (!byte.TryParse(extraLine, out ActiveTask.Desc.ShowMessages))
                            {
                                ActiveTask.Desc.ShowMessages = 0;
                                extraLineIsCaption = true;
                            }
                        }
                        // A task loaded from the list must match its list entry field for field,
                        // ShowMessages included; any difference stops the load before the actions
                        // are read.
                        if (!ExtFileLoad)
                        {
                            if ((ActiveTask.Desc.ID != Tasks[Index].ID) || 
                                (ActiveTask.Desc.Caption != Tasks[Index].Caption) || 
                                (ActiveTask.Desc.Description != Tasks[Index].Description) || 
                                (ActiveTask.Desc.RequestType != Tasks[Index].RequestType) || 
                                (ActiveTask.Desc.Queue != Tasks[Index].Queue) || 
                                (ActiveTask.Desc.Priority != Tasks[Index].Priority) || 
                                (ActiveTask.Desc.StartPoint != Tasks[Index].StartPoint) || 
                                (ActiveTask.Desc.PeriodType != Tasks[Index].PeriodType) || 
                                (ActiveTask.Desc.PeriodCount != Tasks[Index].PeriodCount) || 
                                (ActiveTask.Desc.SessionActionCount != Tasks[Index].SessionActionCount) || 
                                (ActiveTask.Desc.DTActionCount != Tasks[Index].DTActionCount) || 
                                (ActiveTask.Desc.InfoActionCount != Tasks[Index].InfoActionCount) || 
                                (ActiveTask.Desc.CommandActionCount != Tasks[Index].CommandActionCount) || 
                                (ActiveTask.Desc.ConfigActionCount != Tasks[Index].ConfigActionCount) || 
                                (ActiveTask.Desc.StateActionCount != Tasks[Index].StateActionCount) || 
                                (ActiveTask.Desc.DataActionCount != Tasks[Index].DataActionCount) || 
                                (ActiveTask.Desc.JournalActionCount != Tasks[Index].JournalActionCount) || 
                                (ActiveTask.Desc.ShowMessages != Tasks[Index].ShowMessages))
                            {
                                // The header values already read remain in ActiveTask.Desc, but no
                                // actions are loaded and the method returns false.
                                settingsMatch = false;
                            }
                        }
                        else
                        {
                            // An imported task gets the first ID from 1 upward for which
                            // FindIDInTaskList returns false. For example, if it returns true for
                            // 1 and 2 and false for 3, the task gets ID 3. The loop has no upper
                            // bound of its own and ends only when such an ID is found.
                            int newId = 1;
                            while (true)
                            {
                                if (!FindIDInTaskList(newId))
                                {
                                    uint taskId = (uint) newId;
                                    // The file name is the hash of the device type joined to the
                                    // ID, for example DevTypeDesc "Meter" and ID 3 hash the text
                                    // "Meter_3". The full path is TASK_FOLDER + "Meter\" + that
                                    // hash + ".tks", which replaces the external path stored
                                    // earlier. No file is written here.
                                    string fileName = cMain.CreateHashString(DevTypeDesc + "_" + taskId.ToString());
                                    ActiveTask.Desc.FileName = cMain.TASK_FOLDER + DevTypeDesc + @"\" + fileName + ".tks";
                                    ActiveTask.Desc.ID = taskId;
                                    break;
                                }
                                newId++;
                            }
                        }
                        // When this is false the reader is still positioned after the header, and
                        // it is closed without reading further.
                        if (settingsMatch)
                        {
                            // Sections are read in exactly this order: Session, DT, Info, Command,
                            // Config, State, Data, Journal. A count that doesn't match the number
                            // of actions in the file shifts every later read onto the wrong lines.
                            if (ActiveTask.Desc.SessionActionCount > 0)
                            {
                                // count - 1 + 1 equals count, so a SessionActionCount of 2 creates
                                // two elements, indexed 0 and 1.
                                ActiveTask.Actions.Session = new TASK_SESSION_ACTION[ActiveTask.Desc.SessionActionCount - 1 + 1];
                                i = 0;
                                while (i < ActiveTask.Actions.Session.Length)
                                {
                                    // Every section gets its caption through ReadActionCaption, so
                                    // a caption held back from the ShowMessages line goes to
                                    // whichever section with a positive count comes first.
                                    ActiveTask.Actions.Session[i].ActionDesc.Caption = ReadActionCaption(reader, ref extraLineIsCaption, extraLine);
                                    ActiveTask.Actions.Session[i].ActionDesc.Queue = uint.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Session[i].ActionDesc.Path = reader.ReadLine();
                                    ActiveTask.Actions.Session[i].ActionDesc.ExecuteType = byte.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Session[i].ActionDesc.WaitTimer = uint.Parse(reader.ReadLine());
                                    // After the five shared action lines, a session action adds
                                    // four more: user type, user name, password and timeout.
                                    ActiveTask.Actions.Session[i].Desc.UserType = byte.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Session[i].Desc.UserName = reader.ReadLine();
                                    ActiveTask.Actions.Session[i].Desc.UserPass = reader.ReadLine();
                                    ActiveTask.Actions.Session[i].Desc.TimeOut = uint.Parse(reader.ReadLine());
                                    i++;
                                }
                            }
                            // DT actions carry only the five shared lines, so each one takes
                            // exactly five lines of the file.
                            if (ActiveTask.Desc.DTActionCount > 0)
                            {
                                ActiveTask.Actions.DT = new TASK_DT_ACTION[ActiveTask.Desc.DTActionCount - 1 + 1];
                                i = 0;
                                while (i < ActiveTask.Actions.DT.Length)
                                {
                                    ActiveTask.Actions.DT[i].ActionDesc.Caption = ReadActionCaption(reader, ref extraLineIsCaption, extraLine);
                                    ActiveTask.Actions.DT[i].ActionDesc.Queue = uint.Parse(reader.ReadLine());
                                    ActiveTask.Actions.DT[i].ActionDesc.Path = reader.ReadLine();
                                    ActiveTask.Actions.DT[i].ActionDesc.ExecuteType = byte.Parse(reader.ReadLine());
                                    ActiveTask.Actions.DT[i].ActionDesc.WaitTimer = uint.Parse(reader.ReadLine());
                                    i++;
                                }
                            }
                            // Each Info action has the shared lines, a number flag and a number
                            // string, then a counted list of items with two lines each.
                            if (ActiveTask.Desc.InfoActionCount > 0)
                            {
                                ActiveTask.Actions.Info = new TASK_INFO_ACTION[ActiveTask.Desc.InfoActionCount - 1 + 1];
                                i = 0;
                                while (i < ActiveTask.Actions.Info.Length)
                                {
                                    ActiveTask.Actions.Info[i].ActionDesc.Caption = ReadActionCaption(reader, ref extraLineIsCaption, extraLine);
                                    ActiveTask.Actions.Info[i].ActionDesc.Queue = uint.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Info[i].ActionDesc.Path = reader.ReadLine();
                                    ActiveTask.Actions.Info[i].ActionDesc.ExecuteType = byte.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Info[i].ActionDesc.WaitTimer = uint.Parse(reader.ReadLine());
                                    // bool.Parse accepts only "True" or "False" (any letter case,
                                    // with surrounding white space); anything else throws.
                                    ActiveTask.Actions.Info[i].Desc.NumberCheck = bool.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Info[i].Desc.NumberStr = reader.ReadLine();
                                    // A count of 0 gives an empty Items array and the inner loop
                                    // reads nothing. A negative count makes the array allocation
                                    // throw.
                                    itemCount = int.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Info[i].Desc.Items = new TASK_INFO_ITEM[itemCount - 1 + 1];
                                    j = 0;
                                    while (j < ActiveTask.Actions.Info[i].Desc.Items.Length)
                                    {
                                        ActiveTask.Actions.Info[i].Desc.Items[j].CaptionID = int.Parse(reader.ReadLine());
                                        ActiveTask.Actions.Info[i].Desc.Items[j].State = byte.Parse(reader.ReadLine());
                                        j++;
                                    }
                                    i++;
                                }
                            }
                            // Each Command action nests three levels deep: the ID, a counted list
                            // of editors (each with its own counted item list), and then a counted
                            // list of values.
                            if (ActiveTask.Desc.CommandActionCount > 0)
                            {
                                ActiveTask.Actions.Command = new TASK_COMMAND_ACTION[ActiveTask.Desc.CommandActionCount - 1 + 1];
                                i = 0;
                                while (i < ActiveTask.Actions.Command.Length)
                                {
                                    ActiveTask.Actions.Command[i].ActionDesc.Caption = ReadActionCaption(reader, ref extraLineIsCaption, extraLine);
                                    ActiveTask.Actions.Command[i].ActionDesc.Queue = uint.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Command[i].ActionDesc.Path = reader.ReadLine();
                                    ActiveTask.Actions.Command[i].ActionDesc.ExecuteType = byte.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Command[i].ActionDesc.WaitTimer = uint.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Command[i].Desc.ID = int.Parse(reader.ReadLine());
                                    // For example, an editorCount of 2 where the first editor has
                                    // 3 items reads 4 + 1 + 3×2 = 11 lines for that editor before
                                    // the second editor starts.
                                    editorCount = int.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Command[i].Desc.Editor = new cMain.EDITOR[editorCount - 1 + 1];
                                    j = 0;
                                    while (j < ActiveTask.Actions.Command[i].Desc.Editor.Length)
                                    {
                                        ActiveTask.Actions.Command[i].Desc.Editor[j].EditorType = byte.Parse(reader.ReadLine());
                                        ActiveTask.Actions.Command[i].Desc.Editor[j].Format = reader.ReadLine();
                                        ActiveTask.Actions.Command[i].Desc.Editor[j].MinLimit = reader.ReadLine();
                                        ActiveTask.Actions.Command[i].Desc.Editor[j].MaxLimit = reader.ReadLine();
                                        // Reuses itemCount for the editor's own items; the value
                                        // count is read separately after all editors.
                                        itemCount = int.Parse(reader.ReadLine());
                                        ActiveTask.Actions.Command[i].Desc.Editor[j].Item = new cMain.EDITOR_ITEM_DESC[itemCount - 1 + 1];
                                        k = 0;
                                        while (k < ActiveTask.Actions.Command[i].Desc.Editor[j].Item.Length)
                                        {
                                            ActiveTask.Actions.Command[i].Desc.Editor[j].Item[k].CaptionID = int.Parse(reader.ReadLine());
                                            ActiveTask.Actions.Command[i].Desc.Editor[j].Item[k].Value = reader.ReadLine();
                                            k++;
                                        }
                                        j++;
                                    }
                                    // Each command value is three lines: caption ID, editor ID and
                                    // the value text.
                                    itemCount = int.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Command[i].Desc.Value = new TASK_COMMAND_VALUE[itemCount - 1 + 1];
                                    j = 0;
                                    while (j < ActiveTask.Actions.Command[i].Desc.Value.Length)
                                    {
                                        ActiveTask.Actions.Command[i].Desc.Value[j].CaptionID = int.Parse(reader.ReadLine());
                                        ActiveTask.Actions.Command[i].Desc.Value[j].EditorID = int.Parse(reader.ReadLine());
                                        ActiveTask.Actions.Command[i].Desc.Value[j].Value = reader.ReadLine();
                                        j++;
                                    }
                                    i++;
                                }
                            }
                            // Config actions use the same editor block as commands, followed by
                            // the active group, a ulong value count and a counted list of groups.
                            if (ActiveTask.Desc.ConfigActionCount > 0)
                            {
                                ActiveTask.Actions.Config = new TASK_CONFIG_ACTION[ActiveTask.Desc.ConfigActionCount - 1 + 1];
                                i = 0;
                                while (i < ActiveTask.Actions.Config.Length)
                                {
                                    ActiveTask.Actions.Config[i].ActionDesc.Caption = ReadActionCaption(reader, ref extraLineIsCaption, extraLine);
                                    ActiveTask.Actions.Config[i].ActionDesc.Queue = uint.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Config[i].ActionDesc.Path = reader.ReadLine();
                                    ActiveTask.Actions.Config[i].ActionDesc.ExecuteType = byte.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Config[i].ActionDesc.WaitTimer = uint.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Config[i].Desc.ID = int.Parse(reader.ReadLine());
                                    editorCount = int.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Config[i].Desc.Editor = new cMain.EDITOR[editorCount - 1 + 1];
                                    j = 0;
                                    while (j < ActiveTask.Actions.Config[i].Desc.Editor.Length)
                                    {
                                        ActiveTask.Actions.Config[i].Desc.Editor[j].EditorType = byte.Parse(reader.ReadLine());
                                        ActiveTask.Actions.Config[i].Desc.Editor[j].Format = reader.ReadLine();
                                        ActiveTask.Actions.Config[i].Desc.Editor[j].MinLimit = reader.ReadLine();
                                        ActiveTask.Actions.Config[i].Desc.Editor[j].MaxLimit = reader.ReadLine();
                                        itemCount = int.Parse(reader.ReadLine());
                                        ActiveTask.Actions.Config[i].Desc.Editor[j].Item = new cMain.EDITOR_ITEM_DESC[itemCount - 1 + 1];
                                        k = 0;
                                        while (k < ActiveTask.Actions.Config[i].Desc.Editor[j].Item.Length)
                                        {
                                            ActiveTask.Actions.Config[i].Desc.Editor[j].Item[k].CaptionID = int.Parse(reader.ReadLine());
                                            ActiveTask.Actions.Config[i].Desc.Editor[j].Item[k].Value = reader.ReadLine();
                                            k++;
                                        }
                                        j++;
                                    }
                                    // ActiveGroup and ValueCount are stored as read; this method
                                    // does not check them against the group array that follows.
                                    ActiveTask.Actions.Config[i].Desc.ActiveGroup = int.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Config[i].Desc.ValueCount = ulong.Parse(reader.ReadLine());
                                    // Each group holds a caption ID, a parameter-number flag and
                                    // text, a counted parameter list, and a counted list of value
                                    // caption IDs.
                                    groupCount = int.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Config[i].Desc.Group = new TASK_CONFIG_GROUP[groupCount - 1 + 1];
                                    j = 0;
                                    while (j < ActiveTask.Actions.Config[i].Desc.Group.Length)
                                    {
                                        ActiveTask.Actions.Config[i].Desc.Group[j].CaptionID = int.Parse(reader.ReadLine());
                                        ActiveTask.Actions.Config[i].Desc.Group[j].ParamNumChecked = bool.Parse(reader.ReadLine());
                                        ActiveTask.Actions.Config[i].Desc.Group[j].ParamNum = reader.ReadLine();
                                        itemCount = int.Parse(reader.ReadLine());
                                        ActiveTask.Actions.Config[i].Desc.Group[j].Parameter = new TASK_CONFIG_PARAM[itemCount - 1 + 1];
                                        k = 0;
                                        while (k < ActiveTask.Actions.Config[i].Desc.Group[j].Parameter.Length)
                                        {
                                            ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].CaptionID = int.Parse(reader.ReadLine());
                                            ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].SubGroup = int.Parse(reader.ReadLine());
                                            ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].ParamType = byte.Parse(reader.ReadLine());
                                            ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].State = byte.Parse(reader.ReadLine());
                                            // Each parameter has its own counted value list of
                                            // editor-ID/value line pairs, which is the fourth
                                            // nesting level and the only use of m.
                                            valueCount = int.Parse(reader.ReadLine());
                                            ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].Value = new TASK_CONFIG_VALUE[valueCount - 1 + 1];
                                            m = 0;
                                            while (m < ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].Value.Length)
                                            {
                                                ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].Value[m].EditorID = int.Parse(reader.ReadLine());
                                                ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].Value[m].Value = reader.ReadLine();
                                                m++;
                                            }
                                            k++;
                                        }
                                        // The caption-ID list is read after all of the group's
                                        // parameters, so its count line follows the last
                                        // parameter's last value.
                                        itemCount = int.Parse(reader.ReadLine());
                                        ActiveTask.Actions.Config[i].Desc.Group[j].ValueCaptionID = new int[itemCount - 1 + 1];
                                        k = 0;
                                        while (k < ActiveTask.Actions.Config[i].Desc.Group[j].ValueCaptionID.Length)
                                        {
                                            ActiveTask.Actions.Config[i].Desc.Group[j].ValueCaptionID[k] = int.Parse(reader.ReadLine());
                                            k++;
                                        }
                                        j++;
                                    }
                                    i++;
                                }
                            }
                            // State actions mirror the Config group layout without editors or
                            // values: each parameter is caption ID, subgroup and checked flag.
                            if (ActiveTask.Desc.StateActionCount > 0)
                            {
                                ActiveTask.Actions.State = new TASK_STATE_ACTION[ActiveTask.Desc.StateActionCount - 1 + 1];
                                i = 0;
                                while (i < ActiveTask.Actions.State.Length)
                                {
                                    ActiveTask.Actions.State[i].ActionDesc.Caption = ReadActionCaption(reader, ref extraLineIsCaption, extraLine);
                                    ActiveTask.Actions.State[i].ActionDesc.Queue = uint.Parse(reader.ReadLine());
                                    ActiveTask.Actions.State[i].ActionDesc.Path = reader.ReadLine();
                                    ActiveTask.Actions.State[i].ActionDesc.ExecuteType = byte.Parse(reader.ReadLine());
                                    ActiveTask.Actions.State[i].ActionDesc.WaitTimer = uint.Parse(reader.ReadLine());
                                    ActiveTask.Actions.State[i].Desc.ID = int.Parse(reader.ReadLine());
                                    ActiveTask.Actions.State[i].Desc.ActiveGroup = int.Parse(reader.ReadLine());
                                    groupCount = int.Parse(reader.ReadLine());
                                    ActiveTask.Actions.State[i].Desc.Group = new TASK_STATE_GROUP[groupCount - 1 + 1];
                                    j = 0;
                                    while (j < ActiveTask.Actions.State[i].Desc.Group.Length)
                                    {
                                        ActiveTask.Actions.State[i].Desc.Group[j].CaptionID = int.Parse(reader.ReadLine());
                                        ActiveTask.Actions.State[i].Desc.Group[j].ParamNumChecked = bool.Parse(reader.ReadLine());
                                        ActiveTask.Actions.State[i].Desc.Group[j].ParamNum = reader.ReadLine();
                                        itemCount = int.Parse(reader.ReadLine());
                                        ActiveTask.Actions.State[i].Desc.Group[j].Parameter = new TASK_STATE_PARAM[itemCount - 1 + 1];
                                        k = 0;
                                        while (k < ActiveTask.Actions.State[i].Desc.Group[j].Parameter.Length)
                                        {
                                            ActiveTask.Actions.State[i].Desc.Group[j].Parameter[k].CaptionID = int.Parse(reader.ReadLine());
                                            ActiveTask.Actions.State[i].Desc.Group[j].Parameter[k].SubGroup = int.Parse(reader.ReadLine());
                                            ActiveTask.Actions.State[i].Desc.Group[j].Parameter[k].Checked = bool.Parse(reader.ReadLine());
                                            k++;
                                        }
                                        j++;
                                    }
                                    i++;
                                }
                            }
                            // Each Data action has the shared lines, seven scalar settings, then
                            // three counted lists read in the fixed order AP, MC, Tariff.
                            if (ActiveTask.Desc.DataActionCount > 0)
                            {
                                ActiveTask.Actions.Data = new TASK_DATA_ACTION[ActiveTask.Desc.DataActionCount - 1 + 1];
                                i = 0;
                                while (i < ActiveTask.Actions.Data.Length)
                                {
                                    ActiveTask.Actions.Data[i].ActionDesc.Caption = ReadActionCaption(reader, ref extraLineIsCaption, extraLine);
                                    ActiveTask.Actions.Data[i].ActionDesc.Queue = uint.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Data[i].ActionDesc.Path = reader.ReadLine();
                                    ActiveTask.Actions.Data[i].ActionDesc.ExecuteType = byte.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Data[i].ActionDesc.WaitTimer = uint.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Data[i].Desc.ID = int.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Data[i].Desc.FixedTypes = bool.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Data[i].Desc.ValType = byte.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Data[i].Desc.PeriodType = byte.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Data[i].Desc.PeriodCount = ushort.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Data[i].Desc.DeepPeriodType = byte.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Data[i].Desc.DeepPeriodCount = ushort.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Data[i].Desc.ExecuteSetting = bool.Parse(reader.ReadLine());
                                    // All three lists use TASK_DATA_ITEM with three lines per
                                    // entry: checked flag, caption ID and ID.
                                    itemCount = int.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Data[i].Desc.AP = new TASK_DATA_ITEM[itemCount - 1 + 1];
                                    j = 0;
                                    while (j < ActiveTask.Actions.Data[i].Desc.AP.Length)
                                    {
                                        ActiveTask.Actions.Data[i].Desc.AP[j].Checked = bool.Parse(reader.ReadLine());
                                        ActiveTask.Actions.Data[i].Desc.AP[j].CaptionID = int.Parse(reader.ReadLine());
                                        ActiveTask.Actions.Data[i].Desc.AP[j].ID = int.Parse(reader.ReadLine());
                                        j++;
                                    }
                                    itemCount = int.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Data[i].Desc.MC = new TASK_DATA_ITEM[itemCount - 1 + 1];
                                    j = 0;
                                    while (j < ActiveTask.Actions.Data[i].Desc.MC.Length)
                                    {
                                        ActiveTask.Actions.Data[i].Desc.MC[j].Checked = bool.Parse(reader.ReadLine());
                                        ActiveTask.Actions.Data[i].Desc.MC[j].CaptionID = int.Parse(reader.ReadLine());
                                        ActiveTask.Actions.Data[i].Desc.MC[j].ID = int.Parse(reader.ReadLine());
                                        j++;
                                    }
                                    itemCount = int.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Data[i].Desc.Tariff = new TASK_DATA_ITEM[itemCount - 1 + 1];
                                    j = 0;
                                    while (j < ActiveTask.Actions.Data[i].Desc.Tariff.Length)
                                    {
                                        ActiveTask.Actions.Data[i].Desc.Tariff[j].Checked = bool.Parse(reader.ReadLine());
                                        ActiveTask.Actions.Data[i].Desc.Tariff[j].CaptionID = int.Parse(reader.ReadLine());
                                        ActiveTask.Actions.Data[i].Desc.Tariff[j].ID = int.Parse(reader.ReadLine());
                                        j++;
                                    }
                                    i++;
                                }
                            }
                            // Journal is the last section. Each action has the shared lines, an ID
                            // and a deep-period pair, then a counted source list of three lines
                            // per entry.
                            if (ActiveTask.Desc.JournalActionCount > 0)
                            {
                                ActiveTask.Actions.Journal = new TASK_JOURNAL_ACTION[ActiveTask.Desc.JournalActionCount - 1 + 1];
                                i = 0;
                                while (i < ActiveTask.Actions.Journal.Length)
                                {
                                    ActiveTask.Actions.Journal[i].ActionDesc.Caption = ReadActionCaption(reader, ref extraLineIsCaption, extraLine);
                                    ActiveTask.Actions.Journal[i].ActionDesc.Queue = uint.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Journal[i].ActionDesc.Path = reader.ReadLine();
                                    ActiveTask.Actions.Journal[i].ActionDesc.ExecuteType = byte.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Journal[i].ActionDesc.WaitTimer = uint.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Journal[i].Desc.ID = int.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Journal[i].Desc.DeepPeriodType = byte.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Journal[i].Desc.DeepPeriodCount = ushort.Parse(reader.ReadLine());
                                    itemCount = int.Parse(reader.ReadLine());
                                    ActiveTask.Actions.Journal[i].Desc.Source = new TASK_JOURNAL_SOURCE[itemCount - 1 + 1];
                                    j = 0;
                                    while (j < ActiveTask.Actions.Journal[i].Desc.Source.Length)
                                    {
                                        ActiveTask.Actions.Journal[i].Desc.Source[j].Checked = bool.Parse(reader.ReadLine());
                                        ActiveTask.Actions.Journal[i].Desc.Source[j].CaptionID = int.Parse(reader.ReadLine());
                                        ActiveTask.Actions.Journal[i].Desc.Source[j].ID = int.Parse(reader.ReadLine());
                                        j++;
                                    }
                                    i++;
                                }
                            }
                            // Reached only after every section has parsed without throwing. Lines
                            // left after the Journal section are ignored.
                            result = true;
                        }
                    }
                }
                finally
                {
                    // Runs on success, on a header mismatch and on any Parse exception, so the
                    // file is always closed once it has been opened.
                    reader.Close();
                    Cursor.Current = Cursors.Default;
                }
            }
            // false here covers every failure that doesn't throw: empty device type, bad index,
            // missing or unopenable file, wrong header hash, and a mismatch with the list entry.
            return result;
        }

        /// <summary>
        /// The first action's caption may already have been read as the optional ShowMessages
        /// line. It is used once, and every later caption comes from the file.
        /// </summary>
        private static string ReadActionCaption(System.IO.StreamReader reader, ref bool extraLineIsCaption, string extraLine)
        {
            // extraLineIsCaption is set only when the ShowMessages line failed to parse as a byte,
            // so in most files every caption is read straight from the reader.
            if (extraLineIsCaption)
            {
                // The flag is passed by ref, so clearing it here clears the caller's variable too,
                // and later calls from any section fall through to reader.ReadLine.
                extraLineIsCaption = false;
                return extraLine;
            }
            // This returns null at the end of the stream; the caption is stored as null and the
            // next Parse call in the caller then throws.
            return reader.ReadLine();
        }
    }
}
