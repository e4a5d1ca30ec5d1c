/*
 * Writes the static ActiveTask to a line-based text file and edits it in memory.
 * SaveTaskSettingToFile writes one value per line: a header with the task fields and eight
 * per-kind action counts, then the action records kind by kind, with each variable-length list
 * preceded by its length. AddNewTask picks a free caption and the lowest unused ID, resets
 * ActiveTask, saves it to a file under the device type folder and calls LoadTaskListFromFiles.
 * AddNewTaskAction picks a caption unique across all action kinds and a queue position, then hands
 * off to a per-kind method that grows one action array by one element and updates its count.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using audit;

namespace AdminTools
{
    public partial class cTask
    {
        // *** FILE FUNCTIONS *** //
        public static bool SaveTaskSettingToFile(String DevTypeDesc, String FilePath)
        {
            // Only empty strings are rejected here. A null argument passes this check, and a null
            // FilePath then makes the FileInfo constructor throw before anything is written.
            if (DevTypeDesc == "" || FilePath == "")
                return false;
            // The wait cursor is set before any disk work. The finally block puts the default
            // cursor back once the writer has been created.
            Cursor.Current = Cursors.WaitCursor;

            // CreateDirectory does nothing when the folder already exists, so repeated saves are
            // harmless. The second call appends DevTypeDesc directly to TASK_FOLDER, so it only
            // lands inside that folder when TASK_FOLDER ends with a separator. The file itself
            // goes to FilePath, which AddNewTask builds inside this same subfolder.
            Directory.CreateDirectory(cMain.TASK_FOLDER);
            Directory.CreateDirectory(cMain.TASK_FOLDER + DevTypeDesc + "\\");
            FileInfo fi = new FileInfo(FilePath);
            // CreateText creates the file, or truncates an existing one. A save therefore replaces
            // the whole previous content rather than appending to it.
            StreamWriter writer = fi.CreateText();
            try
            {
                // The first line is the result of cMain.CreateHashString for the device type
                // description. After it come the task fields in a fixed order: ID, caption,
                // description, request type, queue, priority, start point, period type and period
                // count.
                writer.WriteLine(cMain.CreateHashString(DevTypeDesc));
                writer.WriteLine(ActiveTask.Desc.ID.ToString());
                writer.WriteLine(ActiveTask.Desc.Caption);
                writer.WriteLine(ActiveTask.Desc.Description);
                writer.WriteLine(ActiveTask.Desc.RequestType.ToString());
                writer.WriteLine(ActiveTask.Desc.Queue.ToString());
                writer.WriteLine(ActiveTask.Desc.Priority.ToString());
                writer.WriteLine(ActiveTask.Desc.StartPoint.ToString());
                writer.WriteLine(ActiveTask.Desc.PeriodType.ToString());
                writer.WriteLine(ActiveTask.Desc.PeriodCount.ToString());
                // The eight action counts follow in the same order as the record sections written
                // below: Session, DT, Info, Command, Config, State, Data, Journal. Because of
                // this, the header states how many records of each kind follow.
                writer.WriteLine(ActiveTask.Desc.SessionActionCount.ToString());
                writer.WriteLine(ActiveTask.Desc.DTActionCount.ToString());
                writer.WriteLine(ActiveTask.Desc.InfoActionCount.ToString());
                writer.WriteLine(ActiveTask.Desc.CommandActionCount.ToString());
                writer.WriteLine(ActiveTask.Desc.ConfigActionCount.ToString());
                writer.WriteLine(ActiveTask.Desc.StateActionCount.ToString());
                writer.WriteLine(ActiveTask.Desc.DataActionCount.ToString());
                writer.WriteLine(ActiveTask.Desc.JournalActionCount.ToString());
                // bool.ToString writes "True" or "False". This line ends the header, and the
                // action records start on the next line.
                writer.WriteLine(ActiveTask.Desc.ShowMessages.ToString());
                // Each section is entered only when its header count is positive, but the loop
                // runs over the array's Length. The AddNew*TaskAction methods keep the two equal
                // by setting the count to the new array length, so the header and the records stay
                // in step. A string field takes exactly one line, so a value containing a line
                // break would shift every field after it.
                if (ActiveTask.Desc.SessionActionCount > 0)
                    for (int i = 0; i < ActiveTask.Actions.Session.Length; i++)
                    {
                        // Every action record of every kind starts with the same five ActionDesc
                        // lines: caption, queue, path, execute type and wait timer. Session
                        // records then add four lines for user type, user name, user password and
                        // time-out.
                        writer.WriteLine(ActiveTask.Actions.Session[i].ActionDesc.Caption);
                        writer.WriteLine(ActiveTask.Actions.Session[i].ActionDesc.Queue.ToString());
                        writer.WriteLine(ActiveTask.Actions.Session[i].ActionDesc.Path);
                        writer.WriteLine(ActiveTask.Actions.Session[i].ActionDesc.ExecuteType.ToString());
                        writer.WriteLine(ActiveTask.Actions.Session[i].ActionDesc.WaitTimer.ToString());
                        writer.WriteLine(ActiveTask.Actions.Session[i].Desc.UserType.ToString());
                        writer.WriteLine(ActiveTask.Actions.Session[i].Desc.UserName);
                        writer.WriteLine(ActiveTask.Actions.Session[i].Desc.UserPass);
                        writer.WriteLine(ActiveTask.Actions.Session[i].Desc.TimeOut.ToString());
                    }
                if (ActiveTask.Desc.DTActionCount > 0)
                    for (int i = 0; i < ActiveTask.Actions.DT.Length; i++)
                    {
                        writer.WriteLine(ActiveTask.Actions.DT[i].ActionDesc.Caption);
                        writer.WriteLine(ActiveTask.Actions.DT[i].ActionDesc.Queue.ToString());
                        writer.WriteLine(ActiveTask.Actions.DT[i].ActionDesc.Path);
                        writer.WriteLine(ActiveTask.Actions.DT[i].ActionDesc.ExecuteType.ToString());
                        writer.WriteLine(ActiveTask.Actions.DT[i].ActionDesc.WaitTimer.ToString());
                    }
                if (ActiveTask.Desc.InfoActionCount > 0)
                    for (int i = 0; i < ActiveTask.Actions.Info.Length; i++)
                    {
                        // An Info record writes the five common lines, then NumberCheck and
                        // NumberStr, then the Items count followed by two lines per item. For
                        // example, an action with 2 items writes "2" and then 4 lines of caption
                        // ID and state.
                        writer.WriteLine(ActiveTask.Actions.Info[i].ActionDesc.Caption);
                        writer.WriteLine(ActiveTask.Actions.Info[i].ActionDesc.Queue.ToString());
                        writer.WriteLine(ActiveTask.Actions.Info[i].ActionDesc.Path);
                        writer.WriteLine(ActiveTask.Actions.Info[i].ActionDesc.ExecuteType.ToString());
                        writer.WriteLine(ActiveTask.Actions.Info[i].ActionDesc.WaitTimer.ToString());
                        writer.WriteLine(ActiveTask.Actions.Info[i].Desc.NumberCheck.ToString());
                        writer.WriteLine(ActiveTask.Actions.Info[i].Desc.NumberStr);
                        writer.WriteLine(ActiveTask.Actions.Info[i].Desc.Items.Length.ToString());
                        for (int j = 0; j < ActiveTask.Actions.Info[i].Desc.Items.Length; j++)
                        {
                            writer.WriteLine(ActiveTask.Actions.Info[i].Desc.Items[j].CaptionID.ToString());
                            writer.WriteLine(ActiveTask.Actions.Info[i].Desc.Items[j].State.ToString());
                        }
                    }
                if (ActiveTask.Desc.CommandActionCount > 0)
                    for (int i = 0; i < ActiveTask.Actions.Command.Length; i++)
                    {
                        // A Command record has three nesting levels. After the common lines and
                        // the ID comes the Editor count. Each editor writes its type, format,
                        // limits and its own Item count with two lines per item. After all the
                        // editors come the Value count and three lines per value.
                        writer.WriteLine(ActiveTask.Actions.Command[i].ActionDesc.Caption);
                        writer.WriteLine(ActiveTask.Actions.Command[i].ActionDesc.Queue.ToString());
                        writer.WriteLine(ActiveTask.Actions.Command[i].ActionDesc.Path);
                        writer.WriteLine(ActiveTask.Actions.Command[i].ActionDesc.ExecuteType.ToString());
                        writer.WriteLine(ActiveTask.Actions.Command[i].ActionDesc.WaitTimer.ToString());
                        writer.WriteLine(ActiveTask.Actions.Command[i].Desc.ID.ToString());
                        // Length prefixes are written even when a list is empty. An action with no
                        // editors still writes "0", so the record keeps a fixed shape.
                        writer.WriteLine(ActiveTask.Actions.Command[i].Desc.Editor.Length.ToString());
                        for (int j = 0; j < ActiveTask.Actions.Command[i].Desc.Editor.Length; j++)
                        {
                            writer.WriteLine(ActiveTask.Actions.Command[i].Desc.Editor[j].EditorType.ToString());
                            writer.WriteLine(ActiveTask.Actions.Command[i].Desc.Editor[j].Format);
                            // MinLimit and MaxLimit are written as they are, with no ToString
                            // call, unlike the numeric fields around them.
                            writer.WriteLine(ActiveTask.Actions.Command[i].Desc.Editor[j].MinLimit);
                            writer.WriteLine(ActiveTask.Actions.Command[i].Desc.Editor[j].MaxLimit);
                            writer.WriteLine(ActiveTask.Actions.Command[i].Desc.Editor[j].Item.Length.ToString());
                            for (int k = 0; k < ActiveTask.Actions.Command[i].Desc.Editor[j].Item.Length; k++)
                            {
                                writer.WriteLine(ActiveTask.Actions.Command[i].Desc.Editor[j].Item[k].CaptionID.ToString());
                                writer.WriteLine(ActiveTask.Actions.Command[i].Desc.Editor[j].Item[k].Value);
                            }
                        }
                        writer.WriteLine(ActiveTask.Actions.Command[i].Desc.Value.Length.ToString());
                        for (int j = 0; j < ActiveTask.Actions.Command[i].Desc.Value.Length; j++)
                        {
                            writer.WriteLine(ActiveTask.Actions.Command[i].Desc.Value[j].CaptionID.ToString());
                            writer.WriteLine(ActiveTask.Actions.Command[i].Desc.Value[j].EditorID.ToString());
                            writer.WriteLine(ActiveTask.Actions.Command[i].Desc.Value[j].Value);
                        }
                    }
                if (ActiveTask.Desc.ConfigActionCount > 0)
                    for (int i = 0; i < ActiveTask.Actions.Config.Length; i++)
                    {
                        // A Config record writes the same editor block as a Command record. After
                        // that come ActiveGroup, ValueCount and a Group list.
                        writer.WriteLine(ActiveTask.Actions.Config[i].ActionDesc.Caption);
                        writer.WriteLine(ActiveTask.Actions.Config[i].ActionDesc.Queue.ToString());
                        writer.WriteLine(ActiveTask.Actions.Config[i].ActionDesc.Path);
                        writer.WriteLine(ActiveTask.Actions.Config[i].ActionDesc.ExecuteType.ToString());
                        writer.WriteLine(ActiveTask.Actions.Config[i].ActionDesc.WaitTimer.ToString());
                        writer.WriteLine(ActiveTask.Actions.Config[i].Desc.ID.ToString());
                        writer.WriteLine(ActiveTask.Actions.Config[i].Desc.Editor.Length.ToString());
                        for (int j = 0; j < ActiveTask.Actions.Config[i].Desc.Editor.Length; j++)
                        {
                            writer.WriteLine(ActiveTask.Actions.Config[i].Desc.Editor[j].EditorType.ToString());
                            writer.WriteLine(ActiveTask.Actions.Config[i].Desc.Editor[j].Format);
                            writer.WriteLine(ActiveTask.Actions.Config[i].Desc.Editor[j].MinLimit);
                            writer.WriteLine(ActiveTask.Actions.Config[i].Desc.Editor[j].MaxLimit);
                            writer.WriteLine(ActiveTask.Actions.Config[i].Desc.Editor[j].Item.Length.ToString());
                            for (int k = 0; k < ActiveTask.Actions.Config[i].Desc.Editor[j].Item.Length; k++)
                            {
                                writer.WriteLine(ActiveTask.Actions.Config[i].Desc.Editor[j].Item[k].CaptionID.ToString());
                                writer.WriteLine(ActiveTask.Actions.Config[i].Desc.Editor[j].Item[k].Value);
                            }
                        }
                        writer.WriteLine(ActiveTask.Actions.Config[i].Desc.ActiveGroup.ToString());
                        writer.WriteLine(ActiveTask.Actions.Config[i].Desc.ValueCount.ToString());
                        // Each group writes its caption ID, ParamNumChecked, ParamNum and a
                        // Parameter list. Each parameter carries four fields and its own
                        // EditorID/Value pair list. The group's ValueCaptionID list comes after
                        // all of its parameters.
                        writer.WriteLine(ActiveTask.Actions.Config[i].Desc.Group.Length.ToString());
                        for (int j = 0; j < ActiveTask.Actions.Config[i].Desc.Group.Length; j++)
                        {
                            writer.WriteLine(ActiveTask.Actions.Config[i].Desc.Group[j].CaptionID.ToString());
                            writer.WriteLine(ActiveTask.Actions.Config[i].Desc.Group[j].ParamNumChecked.ToString());
                            writer.WriteLine(ActiveTask.Actions.Config[i].Desc.Group[j].ParamNum);
                            writer.WriteLine(ActiveTask.Actions.Config[i].Desc.Group[j].Parameter.Length.ToString());
                            for (int k = 0; k < ActiveTask.Actions.Config[i].Desc.Group[j].Parameter.Length; k++)
                            {
                                writer.WriteLine(ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].CaptionID.ToString());
                                writer.WriteLine(ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].SubGroup.ToString());
                                writer.WriteLine(ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].ParamType.ToString());
                                writer.WriteLine(ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].State.ToString());
                                writer.WriteLine(ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].Value.Length.ToString());
                                for (int l = 0; l < ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].Value.Length; l++)
                                {
                                    writer.WriteLine(ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].Value[l].EditorID.ToString());
                                    writer.WriteLine(ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].Value[l].Value);
                                }
                            }
                            // This list belongs to the group, not to the last parameter. Its
                            // length prefix is written only after the parameter loop has finished.
                            writer.WriteLine(ActiveTask.Actions.Config[i].Desc.Group[j].ValueCaptionID.Length.ToString());
                            for (int k = 0; k < ActiveTask.Actions.Config[i].Desc.Group[j].ValueCaptionID.Length; k++)
                            {
                                writer.WriteLine(ActiveTask.Actions.Config[i].Desc.Group[j].ValueCaptionID[k].ToString());
                            }
                        }
                    }
                if (ActiveTask.Desc.StateActionCount > 0)
                    for (int i = 0; i < ActiveTask.Actions.State.Length; i++)
                    {
                        // A State record has the common lines, the ID and ActiveGroup, then groups
                        // shaped like Config groups. Here each parameter writes only CaptionID,
                        // SubGroup and Checked, with no value list.
                        writer.WriteLine(ActiveTask.Actions.State[i].ActionDesc.Caption);
                        writer.WriteLine(ActiveTask.Actions.State[i].ActionDesc.Queue.ToString());
                        writer.WriteLine(ActiveTask.Actions.State[i].ActionDesc.Path);
                        writer.WriteLine(ActiveTask.Actions.State[i].ActionDesc.ExecuteType.ToString());
                        writer.WriteLine(ActiveTask.Actions.State[i].ActionDesc.WaitTimer.ToString());
                        writer.WriteLine(ActiveTask.Actions.State[i].Desc.ID.ToString());
                        writer.WriteLine(ActiveTask.Actions.State[i].Desc.ActiveGroup.ToString());
                        writer.WriteLine(ActiveTask.Actions.State[i].Desc.Group.Length.ToString());
                        for (int j = 0; j < ActiveTask.Actions.State[i].Desc.Group.Length; j++)
                        {
                            writer.WriteLine(ActiveTask.Actions.State[i].Desc.Group[j].CaptionID.ToString());
                            writer.WriteLine(ActiveTask.Actions.State[i].Desc.Group[j].ParamNumChecked.ToString());
                            writer.WriteLine(ActiveTask.Actions.State[i].Desc.Group[j].ParamNum);
                            writer.WriteLine(ActiveTask.Actions.State[i].Desc.Group[j].Parameter.Length.ToString());
                            for (int k = 0; k < ActiveTask.Actions.State[i].Desc.Group[j].Parameter.Length; k++)
                            {
                                writer.WriteLine(ActiveTask.Actions.State[i].Desc.Group[j].Parameter[k].CaptionID.ToString());
                                writer.WriteLine(ActiveTask.Actions.State[i].Desc.Group[j].Parameter[k].SubGroup.ToString());
                                writer.WriteLine(ActiveTask.Actions.State[i].Desc.Group[j].Parameter[k].Checked.ToString());
                            }
                        }
                    }
                if (ActiveTask.Desc.DataActionCount > 0)
                    for (int i = 0; i < ActiveTask.Actions.Data.Length; i++)
                    {
                        // A Data record writes the common lines, the ID and seven scalar settings.
                        // It then writes three lists in the order AP, MC, Tariff. Each list is
                        // length-prefixed, with three lines (Checked, CaptionID, ID) per element.
                        writer.WriteLine(ActiveTask.Actions.Data[i].ActionDesc.Caption);
                        writer.WriteLine(ActiveTask.Actions.Data[i].ActionDesc.Queue.ToString());
                        writer.WriteLine(ActiveTask.Actions.Data[i].ActionDesc.Path);
                        writer.WriteLine(ActiveTask.Actions.Data[i].ActionDesc.ExecuteType.ToString());
                        writer.WriteLine(ActiveTask.Actions.Data[i].ActionDesc.WaitTimer.ToString());
                        writer.WriteLine(ActiveTask.Actions.Data[i].Desc.ID.ToString());
                        writer.WriteLine(ActiveTask.Actions.Data[i].Desc.FixedTypes.ToString());
                        writer.WriteLine(ActiveTask.Actions.Data[i].Desc.ValType.ToString());
                        writer.WriteLine(ActiveTask.Actions.Data[i].Desc.PeriodType.ToString());
                        writer.WriteLine(ActiveTask.Actions.Data[i].Desc.PeriodCount.ToString());
                        writer.WriteLine(ActiveTask.Actions.Data[i].Desc.DeepPeriodType.ToString());
                        writer.WriteLine(ActiveTask.Actions.Data[i].Desc.DeepPeriodCount.ToString());
                        writer.WriteLine(ActiveTask.Actions.Data[i].Desc.ExecuteSetting.ToString());
                        writer.WriteLine(ActiveTask.Actions.Data[i].Desc.AP.Length.ToString());
                        for (int j = 0; j < ActiveTask.Actions.Data[i].Desc.AP.Length; j++)
                        {
                            writer.WriteLine(ActiveTask.Actions.Data[i].Desc.AP[j].Checked.ToString());
                            writer.WriteLine(ActiveTask.Actions.Data[i].Desc.AP[j].CaptionID.ToString());
                            writer.WriteLine(ActiveTask.Actions.Data[i].Desc.AP[j].ID.ToString());
                        }
                        writer.WriteLine(ActiveTask.Actions.Data[i].Desc.MC.Length.ToString());
                        for (int j = 0; j < ActiveTask.Actions.Data[i].Desc.MC.Length; j++)
                        {
                            writer.WriteLine(ActiveTask.Actions.Data[i].Desc.MC[j].Checked.ToString());
                            writer.WriteLine(ActiveTask.Actions.Data[i].Desc.MC[j].CaptionID.ToString());
                            writer.WriteLine(ActiveTask.Actions.Data[i].Desc.MC[j].ID.ToString());
                        }
                        writer.WriteLine(ActiveTask.Actions.Data[i].Desc.Tariff.Length.ToString());
                        for (int j = 0; j < ActiveTask.Actions.Data[i].Desc.Tariff.Length; j++)
                        {
                            writer.WriteLine(ActiveTask.Actions.Data[i].Desc.Tariff[j].Checked.ToString());
                            writer.WriteLine(ActiveTask.Actions.Data[i].Desc.Tariff[j].CaptionID.ToString());
                            writer.WriteLine(ActiveTask.Actions.Data[i].Desc.Tariff[j].ID.ToString());
                        }
                    }
                if (ActiveTask.Desc.JournalActionCount > 0)
                    for (int i = 0; i < ActiveTask.Actions.Journal.Length; i++)
                    {
                        // A Journal record writes the common lines, the ID and the deep period
                        // type and count. It then writes a length-prefixed Source list with three
                        // lines per element.
                        writer.WriteLine(ActiveTask.Actions.Journal[i].ActionDesc.Caption);
                        writer.WriteLine(ActiveTask.Actions.Journal[i].ActionDesc.Queue.ToString());
                        writer.WriteLine(ActiveTask.Actions.Journal[i].ActionDesc.Path);
                        writer.WriteLine(ActiveTask.Actions.Journal[i].ActionDesc.ExecuteType.ToString());
                        writer.WriteLine(ActiveTask.Actions.Journal[i].ActionDesc.WaitTimer.ToString());
                        writer.WriteLine(ActiveTask.Actions.Journal[i].Desc.ID.ToString());
                        writer.WriteLine(ActiveTask.Actions.Journal[i].Desc.DeepPeriodType.ToString());
                        writer.WriteLine(ActiveTask.Actions.Journal[i].Desc.DeepPeriodCount.ToString());
                        writer.WriteLine(ActiveTask.Actions.Journal[i].Desc.Source.Length.ToString());
                        for (int j = 0; j < ActiveTask.Actions.Journal[i].Desc.Source.Length; j++)
                        {
                            writer.WriteLine(ActiveTask.Actions.Journal[i].Desc.Source[j].Checked.ToString());
                            writer.WriteLine(ActiveTask.Actions.Journal[i].Desc.Source[j].CaptionID.ToString());
                            writer.WriteLine(ActiveTask.Actions.Journal[i].Desc.Source[j].ID.ToString());
                        }
                    }
            }
            finally
            {
                // Closing in finally flushes and releases the file even when reading a field
                // throws partway. In that case the file is left holding only the lines written so
                // far, and the exception still reaches the caller.
                writer.Close();

                Cursor.Current = Cursors.Default;
            }
            // Any save that gets past the empty-string check and does not throw returns true.
            // Failures reach the caller as exceptions, not as false.
            return true;
        }

        // *** WORK FUNCTIONS *** //
        private static bool FindCaptionInTaskList(String SearchCaption)
        {
            // This is a linear scan of Tasks that stops at the first match. String == compares
            // ordinally and is case-sensitive, so "Report" and "report" count as different
            // captions.
            bool result = false;
            for (int i = 0; i < Tasks.Length; i++)
                if (Tasks[i].Caption == SearchCaption)
                {
                    result = true;
                    break;
                }
            return result;
        }
        private static bool FindIDInTaskList(int SearchID)
        {
            // This works the same way as the caption search, but compares IDs. AddNewTask calls it
            // with 1, 2, 3 and so on until it finds a miss, which costs one full scan for each ID
            // in use.
            bool result = false;
            for (int i = 0; i < Tasks.Length; i++)
                if (Tasks[i].ID == SearchID)
                {
                    result = true;
                    break;
                }
            return result;
        }
        public static bool FindCaptionInTaskActionList(String SearchCaption)
        {
            // The search covers all eight action arrays in a fixed order. The !result condition on
            // each loop stops the remaining loops after the first hit. Every array must be
            // non-null, because Length is read on each one. Captions must therefore be unique
            // across every action kind, not just within one kind.
            bool result = false;
            for (int i = 0; i < ActiveTask.Actions.Session.Length && !result; i++)
                if (ActiveTask.Actions.Session[i].ActionDesc.Caption == SearchCaption) 
                    result = true;
            for (int i = 0; i < ActiveTask.Actions.DT.Length && !result; i++)
                if (ActiveTask.Actions.DT[i].ActionDesc.Caption == SearchCaption)
                    result = true;
            for (int i = 0; i < ActiveTask.Actions.Info.Length && !result; i++)
                if (ActiveTask.Actions.Info[i].ActionDesc.Caption == SearchCaption)
                    result = true;
            for (int i = 0; i < ActiveTask.Actions.Command.Length && !result; i++)
                if (ActiveTask.Actions.Command[i].ActionDesc.Caption == SearchCaption)
                    result = true;
            for (int i = 0; i < ActiveTask.Actions.Config.Length && !result; i++)
                if (ActiveTask.Actions.Config[i].ActionDesc.Caption == SearchCaption)
                    result = true;
            for (int i = 0; i < ActiveTask.Actions.State.Length && !result; i++)
                if (ActiveTask.Actions.State[i].ActionDesc.Caption == SearchCaption)
                    result = true;
            for (int i = 0; i < ActiveTask.Actions.Data.Length && !result; i++)
                if (ActiveTask.Actions.Data[i].ActionDesc.Caption == SearchCaption)
                    result = true;
            for (int i = 0; i < ActiveTask.Actions.Journal.Length && !result; i++)
                if (ActiveTask.Actions.Journal[i].ActionDesc.Caption == SearchCaption)
                    result = true;
            return result;
        }

        // *** TASK FUNCTIONS *** //
        public static bool AddNewTask(String DevTypeDesc, String Caption)
        {
            // DefCaption keeps the caption as it was requested, so each retry adds a suffix to
            // that base rather than stacking suffixes. For example, if "Read" and "Read (2)"
            // exist, the loop tries "Read", then "Read (2)", and settles on "Read (3)". The bare
            // name is never suffixed with (1).
            String DefCaption = Caption;
            String FileName;
            uint ID;
            int t1 = 1;
            while (true)
            {
                if (!FindCaptionInTaskList(Caption))
                    break;
                t1++;
                Caption = DefCaption + " (" + t1.ToString() + ")";
            }
            // t1 is reused to find the smallest positive ID not in Tasks. With IDs 1, 2 and 4 in
            // use, this loop stops at 3, so gaps left by deleted tasks are filled first.
            t1 = 1;
            while (true)
            {
                if (!FindIDInTaskList(t1))
                    break;
                t1++;
            }
            ID = (uint)t1;
            // The reset comes before the new ID, caption and file name are assigned. Only these
            // three fields are set explicitly on the fresh task.
            ResetActiveTaskSetting();
            // The file name is the result of cMain.CreateHashString for the device type and ID
            // joined by an underscore, with ".tks" added. The path sits in the same TASK_FOLDER +
            // DevTypeDesc subfolder that SaveTaskSettingToFile creates, so that folder exists
            // before the file is opened.
            FileName = cMain.CreateHashString(DevTypeDesc + "_" + ID.ToString());
            ActiveTask.Desc.FileName = cMain.TASK_FOLDER + DevTypeDesc + "\\" + FileName + ".tks";
            ActiveTask.Desc.ID = ID;
            ActiveTask.Desc.Caption = Caption;
            // The boolean returned by the save is not checked, and this method returns true on
            // every path that does not throw. LoadTaskListFromFiles is called only after the file
            // is written, so the reload can include it.
            SaveTaskSettingToFile(DevTypeDesc, ActiveTask.Desc.FileName);
            LoadTaskListFromFiles(DevTypeDesc);
            return true;
        }
        public static bool DeleteTask(String FilePath)
        {
            // The method only removes the file. It returns false when the path does not exist, and
            // it does not change Tasks or ActiveTask itself.
            if (File.Exists(FilePath))
            {
                File.Delete(FilePath);
                return true;
            }
            return false;
        }
        // Task Action Functions
        public static bool AddNewTaskAction(String Caption, Byte ActionType, int DeviceID, int ActionID, String ActionPath)
        {
            uint Queue;
            String DefCaption = Caption;
            Boolean Result = false;
            // The wait cursor covers the caption search and the array copy, and it is reset just
            // before returning. An exception thrown between these two points leaves the wait
            // cursor in place.
            Cursor.Current = Cursors.WaitCursor;
            // The caption search uses the same suffix scheme as AddNewTask, but checks against
            // every action of the active task through FindCaptionInTaskActionList.
            uint t1 = 1;
            while (true)
            {
                if (!FindCaptionInTaskActionList(Caption))
                    break;
                t1++;
                Caption = DefCaption + " (" + t1.ToString() + ")";
            }
            // The new action's Queue is the total number of actions already in the task, whatever
            // their kind. For example, with 2 Session, 1 DT and no other actions, the sum is 3, so
            // the new action gets Queue 3. This is one past the highest value when existing queues
            // run 0 to 2.
            Queue = (uint)(ActiveTask.Desc.SessionActionCount + ActiveTask.Desc.DTActionCount + ActiveTask.Desc.InfoActionCount + ActiveTask.Desc.CommandActionCount + ActiveTask.Desc.ConfigActionCount + ActiveTask.Desc.StateActionCount + ActiveTask.Desc.DataActionCount + ActiveTask.Desc.JournalActionCount);
            // ActionType picks the kind in the same order as the file sections, from 1 for Session
            // to 8 for Journal. Any other value matches no case: nothing is added and false is
            // returned, although a caption has already been computed. DeviceID and ActionID are
            // passed only to the kinds from Info onward.
            switch (ActionType)
            {
                case 1:
                    Result = AddNewSessionTaskAction(Caption, Queue, ActionPath);
                    break;
                case 2:
                    Result = AddNewDTTaskAction(Caption, Queue, ActionPath);
                    break;
                case 3:
                    Result = AddNewInfoTaskAction(Caption, Queue, DeviceID, ActionPath);
                    break;
                case 4:
                    Result = AddNewCommandTaskAction(Caption, Queue, DeviceID, ActionID, ActionPath);
                    break;
                case 5:
                    Result = AddNewConfigTaskAction(Caption, Queue, DeviceID, ActionID, ActionPath);
                    break;
                case 6:
                    Result = AddNewStateTaskAction(Caption, Queue, DeviceID, ActionID, ActionPath);
                    break;
                case 7:
                    Result = AddNewDataTaskAction(Caption, Queue, DeviceID, ActionID, ActionPath);
                    break;
                case 8:
                    Result = AddNewJournalTaskAction(Caption, Queue, DeviceID, ActionID, ActionPath);
                    break;
            }
            Cursor.Current = Cursors.Default;
            return Result;
        }
        private static bool AddNewSessionTaskAction(String Caption, uint Queue, String ActionPath)
        {
            // The array is grown by copying the current elements into a temporary array,
            // allocating a new array one larger, and copying them back. The copy loops are bounded
            // by SessionActionCount, so that count must not be larger than the current array's
            // length. The elements are written field by field straight after allocation, which
            // relies on TASK_SESSION_ACTION being a value type.
            TASK_SESSION_ACTION[] sess = new TASK_SESSION_ACTION[ActiveTask.Desc.SessionActionCount];
            for (int i = 0; i < ActiveTask.Desc.SessionActionCount; i++)
            {
                sess[i].ActionDesc.Caption = ActiveTask.Actions.Session[i].ActionDesc.Caption;
                sess[i].ActionDesc.Queue = ActiveTask.Actions.Session[i].ActionDesc.Queue;
                sess[i].ActionDesc.Path = ActiveTask.Actions.Session[i].ActionDesc.Path;
                sess[i].ActionDesc.ExecuteType = ActiveTask.Actions.Session[i].ActionDesc.ExecuteType;
                sess[i].ActionDesc.WaitTimer = ActiveTask.Actions.Session[i].ActionDesc.WaitTimer;
                sess[i].Desc.UserType = ActiveTask.Actions.Session[i].Desc.UserType;
                sess[i].Desc.UserName = ActiveTask.Actions.Session[i].Desc.UserName;
                sess[i].Desc.UserPass = ActiveTask.Actions.Session[i].Desc.UserPass;
                sess[i].Desc.TimeOut = ActiveTask.Actions.Session[i].Desc.TimeOut;
            }

            // For example, with a count of 2, the temporary array holds elements 0 and 1. The new
            // array has length 3, elements 0 and 1 are restored, and index 2 is left for the new
            // action.
            ActiveTask.Actions.Session = new TASK_SESSION_ACTION[ActiveTask.Desc.SessionActionCount + 1];
            for (int i = 0; i < ActiveTask.Desc.SessionActionCount; i++)
            {
                ActiveTask.Actions.Session[i].ActionDesc.Caption = sess[i].ActionDesc.Caption;
                ActiveTask.Actions.Session[i].ActionDesc.Queue = sess[i].ActionDesc.Queue;
                ActiveTask.Actions.Session[i].ActionDesc.Path = sess[i].ActionDesc.Path;
                ActiveTask.Actions.Session[i].ActionDesc.ExecuteType = sess[i].ActionDesc.ExecuteType;
                ActiveTask.Actions.Session[i].ActionDesc.WaitTimer = sess[i].ActionDesc.WaitTimer;
                ActiveTask.Actions.Session[i].Desc.UserType = sess[i].Desc.UserType;
                ActiveTask.Actions.Session[i].Desc.UserName = sess[i].Desc.UserName;
                ActiveTask.Actions.Session[i].Desc.UserPass = sess[i].Desc.UserPass;
                ActiveTask.Actions.Session[i].Desc.TimeOut = sess[i].Desc.TimeOut;
            }
            // The new session action gets execute type 0, wait timer 0, the current user's type
            // from cMain.User, an empty user name and password, and a time-out of 100.
            ActiveTask.Actions.Session[ActiveTask.Actions.Session.Length - 1].ActionDesc.Caption = Caption;
            ActiveTask.Actions.Session[ActiveTask.Actions.Session.Length - 1].ActionDesc.Queue = Queue;
            ActiveTask.Actions.Session[ActiveTask.Actions.Session.Length - 1].ActionDesc.Path = ActionPath;
            ActiveTask.Actions.Session[ActiveTask.Actions.Session.Length - 1].ActionDesc.ExecuteType = 0;
            ActiveTask.Actions.Session[ActiveTask.Actions.Session.Length - 1].ActionDesc.WaitTimer = 0;
            ActiveTask.Actions.Session[ActiveTask.Actions.Session.Length - 1].Desc.UserType = cMain.User.Type;
            ActiveTask.Actions.Session[ActiveTask.Actions.Session.Length - 1].Desc.UserName = "";
            ActiveTask.Actions.Session[ActiveTask.Actions.Session.Length - 1].Desc.UserPass = "";
            ActiveTask.Actions.Session[ActiveTask.Actions.Session.Length - 1].Desc.TimeOut = 100;
            // The count is updated last, from the new array length. After that,
            // SaveTaskSettingToFile enters this section and writes the added record, and the next
            // call to AddNewTaskAction counts it in the queue sum.
            ActiveTask.Desc.SessionActionCount = ActiveTask.Actions.Session.Length;
            return true;
        }
        private static bool AddNewDTTaskAction(String Caption, uint Queue, String ActionPath)
        {
            // This follows the same grow-by-one pattern as the Session method. DT actions carry
            // only the five common ActionDesc fields, so only those are copied and set. The copy
            // loops rely on DTActionCount not being larger than the current DT array length.
            TASK_DT_ACTION[] sess = new TASK_DT_ACTION[ActiveTask.Desc.DTActionCount];
            for (int i = 0; i < ActiveTask.Desc.DTActionCount; i++)
            {
                sess[i].ActionDesc.Caption = ActiveTask.Actions.DT[i].ActionDesc.Caption;
                sess[i].ActionDesc.Queue = ActiveTask.Actions.DT[i].ActionDesc.Queue;
                sess[i].ActionDesc.Path = ActiveTask.Actions.DT[i].ActionDesc.Path;
                sess[i].ActionDesc.ExecuteType = ActiveTask.Actions.DT[i].ActionDesc.ExecuteType;
                sess[i].ActionDesc.WaitTimer = ActiveTask.Actions.DT[i].ActionDesc.WaitTimer;
            }

            ActiveTask.Actions.DT = new TASK_DT_ACTION[ActiveTask.Desc.DTActionCount + 1];
            for (int i = 0; i < ActiveTask.Desc.DTActionCount; i++)
            {
                ActiveTask.Actions.DT[i].ActionDesc.Caption = sess[i].ActionDesc.Caption;
                ActiveTask.Actions.DT[i].ActionDesc.Queue = sess[i].ActionDesc.Queue;
                ActiveTask.Actions.DT[i].ActionDesc.Path = sess[i].ActionDesc.Path;
                ActiveTask.Actions.DT[i].ActionDesc.ExecuteType = sess[i].ActionDesc.ExecuteType;
                ActiveTask.Actions.DT[i].ActionDesc.WaitTimer = sess[i].ActionDesc.WaitTimer;
            }
            // The new DT action takes the unique caption, the queue position and the path chosen
            // by AddNewTaskAction. Its execute type and wait timer start at 0.
            ActiveTask.Actions.DT[ActiveTask.Actions.DT.Length - 1].ActionDesc.Caption = Caption;
            ActiveTask.Actions.DT[ActiveTask.Actions.DT.Length - 1].ActionDesc.Queue = Queue;
            ActiveTask.Actions.DT[ActiveTask.Actions.DT.Length - 1].ActionDesc.Path = ActionPath;
            ActiveTask.Actions.DT[ActiveTask.Actions.DT.Length - 1].ActionDesc.ExecuteType = 0;
            ActiveTask.Actions.DT[ActiveTask.Actions.DT.Length - 1].ActionDesc.WaitTimer = 0;
            // Setting the count from the new array length keeps it equal to DT.Length. That
            // equality is what lets the header count and the written DT records agree when the
            // task is saved.
            ActiveTask.Desc.DTActionCount = ActiveTask.Actions.DT.Length;
            return true;
        }
    }
}
