/*
 * Builds and orders the shared static Tasks list from the .tks files of one device type, and
 * resets task descriptors to defaults. LoadTaskListFromFiles_ reads in two passes over the same
 * files. The first pass counts files whose first line equals cMain.CreateHashString of the device
 * type description. It then sizes Tasks to that count and resets each slot, and the second pass
 * fills the slots line by line from the same matching files. SortTaskList runs last, and the
 * LoadTaskListFromFiles wrapper turns any failure into an empty list and always restores the
 * default cursor.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace AdminTools
{
    public partial class cTask
    {
        /// <summary>
        /// Puts one Tasks slot back to its defaults; Index must lie within Tasks or the indexer
        /// throws. The loader calls it on every slot of a freshly sized array before filling it.
        /// StartPoint and PeriodType default to 1 here, while ResetActiveTaskSetting uses 3.
        /// </summary>
        public static void ResetTaskDesc(int Index)
        {
            Tasks[Index].FileName = "";
            Tasks[Index].ID = 0;
            Tasks[Index].Caption = "";
            Tasks[Index].Description = "";
            Tasks[Index].RequestType = 0;
            Tasks[Index].Queue = 0;
            Tasks[Index].Priority = 2;
            Tasks[Index].StartPoint = 1;
            Tasks[Index].PeriodType = 1;
            Tasks[Index].PeriodCount = 1;
            Tasks[Index].DTActionCount = 0;
            Tasks[Index].InfoActionCount = 0;
            Tasks[Index].CommandActionCount = 0;
            Tasks[Index].ConfigActionCount = 0;
            Tasks[Index].StateActionCount = 0;
            Tasks[Index].DataActionCount = 0;
            Tasks[Index].JournalActionCount = 0;
            Tasks[Index].ShowMessages = 0;
        }

        /// <summary>
        /// Clears the shared ActiveTask descriptor and swaps each action array for an empty one, so
        /// every count field and its matching array both start at zero together.
        /// </summary>
        public static void ResetActiveTaskSetting()
        {
            ActiveTask.Desc.FileName = "";
            ActiveTask.Desc.ID = 0;
            ActiveTask.Desc.Caption = "";
            ActiveTask.Desc.Description = "";
            ActiveTask.Desc.RequestType = 0;
            ActiveTask.Desc.Queue = 0;
            ActiveTask.Desc.Priority = 2;
            ActiveTask.Desc.StartPoint = 3;
            ActiveTask.Desc.PeriodType = 3;
            ActiveTask.Desc.PeriodCount = 1;
            ActiveTask.Desc.SessionActionCount = 0;
            ActiveTask.Desc.DTActionCount = 0;
            ActiveTask.Desc.InfoActionCount = 0;
            ActiveTask.Desc.CommandActionCount = 0;
            ActiveTask.Desc.ConfigActionCount = 0;
            ActiveTask.Desc.StateActionCount = 0;
            ActiveTask.Desc.DataActionCount = 0;
            ActiveTask.Desc.JournalActionCount = 0;
            ActiveTask.Desc.ShowMessages = 0;
            ActiveTask.Actions.Session = new TASK_SESSION_ACTION[0];
            ActiveTask.Actions.DT = new TASK_DT_ACTION[0];
            ActiveTask.Actions.Info = new TASK_INFO_ACTION[0];
            ActiveTask.Actions.Command = new TASK_COMMAND_ACTION[0];
            ActiveTask.Actions.Config = new TASK_CONFIG_ACTION[0];
            ActiveTask.Actions.State = new TASK_STATE_ACTION[0];
            ActiveTask.Actions.Data = new TASK_DATA_ACTION[0];
            ActiveTask.Actions.Journal = new TASK_JOURNAL_ACTION[0];
        }

        /// <summary>
        /// Any exception from the loader, such as an I/O error, a missing line or a bad number,
        /// discards the partly built list by leaving Tasks empty.
        /// </summary>
        public static void LoadTaskListFromFiles(string devTypeDesc)
        {
            try
            {
                LoadTaskListFromFiles_(devTypeDesc);
            }
            catch
            {
                Tasks = new TASK_DESC[0];
            }
            finally
            {
                // Runs even when the loader throws after switching to the wait cursor, so the
                // cursor is never left busy.
                Cursor.Current = Cursors.Default;
            }
        }

        public static void LoadTaskListFromFiles_(string DevTypeDesc)
        {
            int I;
            int H;
            int K;
            StreamReader SR = null;
            FileInfo[] FIA = new FileInfo[0];

            // Clearing first means an empty description or a missing folder leaves Tasks empty
            // rather than holding the previous device type's list.
            Tasks = new TASK_DESC[0];

            // Returns before the wait cursor is set, so this path needs no cursor reset.
            if (DevTypeDesc == "")
                return;

            Cursor.Current = Cursors.WaitCursor;

            DirectoryInfo DI = new DirectoryInfo(cMain.TASK_FOLDER + DevTypeDesc);
            if (Directory.Exists(cMain.TASK_FOLDER + DevTypeDesc))
            {
                // Only files with the .tks pattern directly in this folder are considered; the
                // same FIA array is walked by both passes, so both see the same file order.
                FIA = DI.GetFiles("*.tks");

                // First pass only counts matching files, giving H, the exact capacity of Tasks.
                H = 0;
                for (I = 0; I < FIA.Length; I++)
                {
                    if (File.Exists(FIA[I].FullName))
                    {
                        try
                        {
                            SR = File.OpenText(FIA[I].FullName);
                        }
                        catch
                        {
                            SR = null;
                        }
                    }

                    if (SR != null)
                    {
                        try
                        {
                            // The first line acts as a signature tying the file to this device
                            // type; files with any other first line are skipped in both passes.
                            if (SR.ReadLine() == cMain.CreateHashString(DevTypeDesc))
                                H++;
                        }
                        finally
                        {
                            // Closed in a finally so a failed ReadLine does not leave the file
                            // open.
                            SR.Close();
                        }
                    }
                }

                // Example: five .tks files of which three carry the matching first line give H = 3
                // and three reset slots.
                Tasks = new TASK_DESC[H];
                for (I = 0; I < Tasks.Length; I++)
                    ResetTaskDesc(I);

                // K is the next free slot and only moves on a matching file, so non-matching files
                // leave no gaps in Tasks.
                K = 0;
                for (I = 0; I < FIA.Length; I++)
                {
                    if (File.Exists(FIA[I].FullName))
                    {
                        try
                        {
                            SR = File.OpenText(FIA[I].FullName);
                        }
                        catch
                        {
                            SR = null;
                        }
                    }

                    if (SR != null)
                    {
                        try
                        {
                            // Repeats the first-pass check so exactly the counted files are parsed
                            // into the slots.
                            if (SR.ReadLine() == cMain.CreateHashString(DevTypeDesc))
                            {
                                Tasks[K].FileName = FIA[I].FullName;
                                // After the signature the file holds, one value per line and in
                                // this order: ID, caption, description, request type, queue,
                                // priority, start point, period type, period count, then eight
                                // action counts. A missing line or unparsable text makes Parse
                                // throw, which aborts the whole load through the wrapper.
                                Tasks[K].ID = uint.Parse(SR.ReadLine());
                                Tasks[K].Caption = SR.ReadLine();
                                Tasks[K].Description = SR.ReadLine();
                                Tasks[K].RequestType = byte.Parse(SR.ReadLine());
                                Tasks[K].Queue = uint.Parse(SR.ReadLine());
                                Tasks[K].Priority = byte.Parse(SR.ReadLine());
                                Tasks[K].StartPoint = byte.Parse(SR.ReadLine());
                                Tasks[K].PeriodType = byte.Parse(SR.ReadLine());
                                Tasks[K].PeriodCount = ushort.Parse(SR.ReadLine());
                                Tasks[K].SessionActionCount = int.Parse(SR.ReadLine());
                                Tasks[K].DTActionCount = int.Parse(SR.ReadLine());
                                Tasks[K].InfoActionCount = int.Parse(SR.ReadLine());
                                Tasks[K].CommandActionCount = int.Parse(SR.ReadLine());
                                Tasks[K].ConfigActionCount = int.Parse(SR.ReadLine());
                                Tasks[K].StateActionCount = int.Parse(SR.ReadLine());
                                Tasks[K].DataActionCount = int.Parse(SR.ReadLine());
                                Tasks[K].JournalActionCount = int.Parse(SR.ReadLine());
                                // ShowMessages is an optional last line: no further line or text
                                // that is not a byte gives 0. For example "1" gives 1, while "yes"
                                // gives 0.
                                if (SR.EndOfStream)
                                    Tasks[K].ShowMessages = 0;
                                else if (byte.TryParse(SR.ReadLine(), out Tasks[K].ShowMessages) == false)
                                    Tasks[K].ShowMessages = 0;
                                // Advanced only after every field is read, so a slot is counted
                                // only once fully filled.
                                K++;
                            }
                        }
                        finally
                        {
                            // Closed whether parsing succeeded or threw.
                            SR.Close();
                        }
                    }
                }

                // The list is ordered only once all slots are filled.
                SortTaskList();
            }

            // Resets the cursor on the normal path; the wrapper covers the exception path.
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Bubble sort over Tasks, repeating passes until a pass makes no swap. The order is queue
        /// ascending, then higher priority first within a queue, then caption by ordinal
        /// comparison. For example, (queue 1, priority 2, "B") and (queue 1, priority 3, "A") swap
        /// so priority 3 comes first. Entries with equal keys are never swapped, and an empty or
        /// single-entry list finishes after one pass.
        /// </summary>
        public static void SortTaskList()
        {
            int I;
            bool J;
            TASK_DESC AuxData = new TASK_DESC();

            J = true;
            while (J)
            {
                // Assumes the list is ordered until a swap proves otherwise.
                J = false;
                for (I = 1; I < Tasks.Length; I++)
                {
                    // The three clauses are tried in turn: queue first, priority only when queues
                    // are equal, caption only when both are equal.
                    if (
                        (Tasks[I-1].Queue > Tasks[I].Queue) ||
                        ((Tasks[I - 1].Queue == Tasks[I].Queue) && (Tasks[I - 1].Priority < Tasks[I].Priority)) ||
                        ((Tasks[I - 1].Queue == Tasks[I].Queue) && (Tasks[I - 1].Priority == Tasks[I].Priority) && (string.CompareOrdinal(Tasks[I - 1].Caption, Tasks[I].Caption) > 0))
                       )
                    {
                        // The entry is moved field by field through AuxData; a field added to
                        // TASK_DESC must be added to all three copy blocks or it will stay behind
                        // when its entry moves.
                        AuxData.FileName = Tasks[I].FileName;
                        AuxData.ID = Tasks[I].ID;
                        AuxData.Caption = Tasks[I].Caption;
                        AuxData.Description = Tasks[I].Description;
                        AuxData.RequestType = Tasks[I].RequestType;
                        AuxData.Queue = Tasks[I].Queue;
                        AuxData.Priority = Tasks[I].Priority;
                        AuxData.StartPoint = Tasks[I].StartPoint;
                        AuxData.PeriodType = Tasks[I].PeriodType;
                        AuxData.PeriodCount = Tasks[I].PeriodCount;
                        AuxData.SessionActionCount = Tasks[I].SessionActionCount;
                        AuxData.DTActionCount = Tasks[I].DTActionCount;
                        AuxData.InfoActionCount = Tasks[I].InfoActionCount;
                        AuxData.CommandActionCount = Tasks[I].CommandActionCount;
                        AuxData.ConfigActionCount = Tasks[I].ConfigActionCount;
                        AuxData.StateActionCount = Tasks[I].StateActionCount;
                        AuxData.DataActionCount = Tasks[I].DataActionCount;
                        AuxData.JournalActionCount = Tasks[I].JournalActionCount;
                        AuxData.ShowMessages = Tasks[I].ShowMessages;

                        Tasks[I].FileName = Tasks[I - 1].FileName;
                        Tasks[I].ID = Tasks[I - 1].ID;
                        Tasks[I].Caption = Tasks[I - 1].Caption;
                        Tasks[I].Description = Tasks[I - 1].Description;
                        Tasks[I].RequestType = Tasks[I - 1].RequestType;
                        Tasks[I].Queue = Tasks[I - 1].Queue;
                        Tasks[I].Priority = Tasks[I - 1].Priority;
                        Tasks[I].StartPoint = Tasks[I - 1].StartPoint;
                        Tasks[I].PeriodType = Tasks[I - 1].PeriodType;
                        Tasks[I].PeriodCount = Tasks[I - 1].PeriodCount;
                        Tasks[I].SessionActionCount = Tasks[I - 1].SessionActionCount;
                        Tasks[I].DTActionCount = Tasks[I - 1].DTActionCount;
                        Tasks[I].InfoActionCount = Tasks[I - 1].InfoActionCount;
                        Tasks[I].CommandActionCount = Tasks[I - 1].CommandActionCount;
                        Tasks[I].ConfigActionCount = Tasks[I - 1].ConfigActionCount;
                        Tasks[I].StateActionCount = Tasks[I - 1].StateActionCount;
                        Tasks[I].DataActionCount = Tasks[I - 1].DataActionCount;
                        Tasks[I].JournalActionCount = Tasks[I - 1].JournalActionCount;
                        Tasks[I].ShowMessages = Tasks[I - 1].ShowMessages;

                        Tasks[I - 1].FileName = AuxData.FileName;
                        Tasks[I - 1].ID = AuxData.ID;
                        Tasks[I - 1].Caption = AuxData.Caption;
                        Tasks[I - 1].Description = AuxData.Description;
                        Tasks[I - 1].RequestType = AuxData.RequestType;
                        Tasks[I - 1].Queue = AuxData.Queue;
                        Tasks[I - 1].Priority = AuxData.Priority;
                        Tasks[I - 1].StartPoint = AuxData.StartPoint;
                        Tasks[I - 1].PeriodType = AuxData.PeriodType;
                        Tasks[I - 1].PeriodCount = AuxData.PeriodCount;
                        Tasks[I - 1].SessionActionCount = AuxData.SessionActionCount;
                        Tasks[I - 1].DTActionCount = AuxData.DTActionCount;
                        Tasks[I - 1].InfoActionCount = AuxData.InfoActionCount;
                        Tasks[I - 1].CommandActionCount = AuxData.CommandActionCount;
                        Tasks[I - 1].ConfigActionCount = AuxData.ConfigActionCount;
                        Tasks[I - 1].StateActionCount = AuxData.StateActionCount;
                        Tasks[I - 1].DataActionCount = AuxData.DataActionCount;
                        Tasks[I - 1].JournalActionCount = AuxData.JournalActionCount;
                        Tasks[I - 1].ShowMessages = AuxData.ShowMessages;

                        // A swap forces another full pass, since the moved entry may still be out
                        // of place further along.
                        J = true;
                    }
                }
            }
        }
    }
}
