/*
 * Adds and removes actions in the shared ActiveTask, one typed array per action kind. Each of the
 * three add methods first asks cMain to load a description for a device and action ID. Only when
 * that load returns 0 does it copy the existing entries into a temporary array, make the task's
 * array one slot longer, copy the entries back and fill the last slot from the loaded cMain
 * structures. The count in ActiveTask.Desc is then set to the new array length. DeleteTaskAction
 * chooses an array by a type code from 1 to 8, reads the Queue value of the entry being removed,
 * calls a delete helper for that type and, on success, passes that value to MoveUpTaskActionQueue.
 * The copy loops run up to the count fields rather than the array lengths, so each count must not
 * be larger than its array.
 */
using System;

namespace AdminTools
{
public partial class cTask
{
    #region State
    /// <summary>
    /// Appends one state action to ActiveTask and returns true. If cMain.LoadStateStruct does not
    /// return 0 it returns false, and neither ActiveTask.Actions.State nor StateActionCount is
    /// changed. Caption, Queue and ActionPath go straight into the new entry's ActionDesc. DeviceID
    /// and ActionID are used only for the load. The rest of the entry is read from cMain.State and
    /// cMain.StatePage after the load and the ResetStateStruct(0) call.
    /// </summary>
    static bool AddNewStateTaskAction(string Caption, uint Queue, Int32 DeviceID, Int32 ActionID, string ActionPath)
    {
        // Holds a field-by-field copy of the current state actions, because
        // ActiveTask.Actions.State is replaced by a larger array before the old entries are
        // written back.
        cTask.TASK_STATE_ACTION[] TempStateActions;
        // In the save and restore loops, i walks actions, j walks groups and k walks parameters.
        // When the new entry is filled, i walks groups and k walks parameters.
        Int32 i, j, k;
        // Becomes true only inside the successful-load branch.
        bool Result = false;

        // Запабатим новую структуру
        cMain.StateStructInit();

        // Если смогли загрузить данные
        if (cMain.LoadStateStruct(DeviceID, ActionID) == 0)
        {
            // Сбрасываем текущую структуру
            cMain.ResetStateStruct(0);

            // Запоминаем текущий список действий
            TempStateActions = new TASK_STATE_ACTION[ActiveTask.Desc.StateActionCount];
            // The loop is bounded by StateActionCount, not by the array length. With a count of 0
            // nothing is copied, and the new array gets a single slot.
            for (i = 0; i < ActiveTask.Desc.StateActionCount; i++)
            {
                TempStateActions[i].ActionDesc.Caption = ActiveTask.Actions.State[i].ActionDesc.Caption;
                TempStateActions[i].ActionDesc.Queue = ActiveTask.Actions.State[i].ActionDesc.Queue;
                TempStateActions[i].ActionDesc.Path = ActiveTask.Actions.State[i].ActionDesc.Path;
                TempStateActions[i].ActionDesc.ExecuteType = ActiveTask.Actions.State[i].ActionDesc.ExecuteType;
                TempStateActions[i].ActionDesc.WaitTimer = ActiveTask.Actions.State[i].ActionDesc.WaitTimer;
                TempStateActions[i].Desc.ID = ActiveTask.Actions.State[i].Desc.ID;
                TempStateActions[i].Desc.ActiveGroup = ActiveTask.Actions.State[i].Desc.ActiveGroup;
                // A new Group array is allocated for the copy instead of sharing the old
                // reference. Each group's Parameter array is treated the same way, so the saved
                // copy does not depend on the arrays being replaced.
                TempStateActions[i].Desc.Group = new TASK_STATE_GROUP[ActiveTask.Actions.State[i].Desc.Group.Length];
                for (j = 0; j < TempStateActions[i].Desc.Group.Length; j++)
                {
                    TempStateActions[i].Desc.Group[j].CaptionID = ActiveTask.Actions.State[i].Desc.Group[j].CaptionID;
                    TempStateActions[i].Desc.Group[j].ParamNumChecked = ActiveTask.Actions.State[i].Desc.Group[j].ParamNumChecked;
                    TempStateActions[i].Desc.Group[j].ParamNum = ActiveTask.Actions.State[i].Desc.Group[j].ParamNum;
                    // The Parameter length is taken per group, so groups in the same action may
                    // have different parameter counts.
                    TempStateActions[i].Desc.Group[j].Parameter = new TASK_STATE_PARAM[ActiveTask.Actions.State[i].Desc.Group[j].Parameter.Length];
                    for (k = 0; k < TempStateActions[i].Desc.Group[j].Parameter.Length; k++)
                    {
                        TempStateActions[i].Desc.Group[j].Parameter[k].CaptionID = ActiveTask.Actions.State[i].Desc.Group[j].Parameter[k].CaptionID;
                        TempStateActions[i].Desc.Group[j].Parameter[k].SubGroup = ActiveTask.Actions.State[i].Desc.Group[j].Parameter[k].SubGroup;
                        TempStateActions[i].Desc.Group[j].Parameter[k].Checked = ActiveTask.Actions.State[i].Desc.Group[j].Parameter[k].Checked;
                    }

                }

            }

            // Добавляем новый шаг в список действий
            ActiveTask.Actions.State = new TASK_STATE_ACTION[ActiveTask.Desc.StateActionCount + 1];
            // Writes the saved entries back into indices 0 to count-1 of the enlarged array, again
            // allocating new nested arrays. Example: with StateActionCount 3, the temporary array
            // holds 3 entries, the new array has length 4, and this loop refills indices 0 to 2.
            for (i = 0; i < ActiveTask.Desc.StateActionCount; i++)
            {
                ActiveTask.Actions.State[i].ActionDesc.Caption = TempStateActions[i].ActionDesc.Caption;
                ActiveTask.Actions.State[i].ActionDesc.Queue = TempStateActions[i].ActionDesc.Queue;
                ActiveTask.Actions.State[i].ActionDesc.Path = TempStateActions[i].ActionDesc.Path;
                ActiveTask.Actions.State[i].ActionDesc.ExecuteType = TempStateActions[i].ActionDesc.ExecuteType;
                ActiveTask.Actions.State[i].ActionDesc.WaitTimer = TempStateActions[i].ActionDesc.WaitTimer;
                ActiveTask.Actions.State[i].Desc.ID = TempStateActions[i].Desc.ID;
                ActiveTask.Actions.State[i].Desc.ActiveGroup = TempStateActions[i].Desc.ActiveGroup;
                ActiveTask.Actions.State[i].Desc.Group = new TASK_STATE_GROUP[TempStateActions[i].Desc.Group.Length];
                for (j = 0; j < ActiveTask.Actions.State[i].Desc.Group.Length; j++)
                {
                    ActiveTask.Actions.State[i].Desc.Group[j].CaptionID = TempStateActions[i].Desc.Group[j].CaptionID;
                    ActiveTask.Actions.State[i].Desc.Group[j].ParamNumChecked = TempStateActions[i].Desc.Group[j].ParamNumChecked;
                    ActiveTask.Actions.State[i].Desc.Group[j].ParamNum = TempStateActions[i].Desc.Group[j].ParamNum;
                    ActiveTask.Actions.State[i].Desc.Group[j].Parameter = new TASK_STATE_PARAM[TempStateActions[i].Desc.Group[j].Parameter.Length];
                    for (k = 0; k < ActiveTask.Actions.State[i].Desc.Group[j].Parameter.Length; k++)
                    {
                        ActiveTask.Actions.State[i].Desc.Group[j].Parameter[k].CaptionID = TempStateActions[i].Desc.Group[j].Parameter[k].CaptionID;
                        ActiveTask.Actions.State[i].Desc.Group[j].Parameter[k].SubGroup = TempStateActions[i].Desc.Group[j].Parameter[k].SubGroup;
                        ActiveTask.Actions.State[i].Desc.Group[j].Parameter[k].Checked = TempStateActions[i].Desc.Group[j].Parameter[k].Checked;
                    }
                }
            }
            // The last slot, index Length-1 (3 in the example above), receives the new action.
            // ExecuteType and WaitTimer always start at 0 for a newly added state action.
            ActiveTask.Actions.State[ActiveTask.Actions.State.Length - 1].ActionDesc.Caption = Caption;
            ActiveTask.Actions.State[ActiveTask.Actions.State.Length - 1].ActionDesc.Queue = Queue;
            ActiveTask.Actions.State[ActiveTask.Actions.State.Length - 1].ActionDesc.Path = ActionPath;
            ActiveTask.Actions.State[ActiveTask.Actions.State.Length - 1].ActionDesc.ExecuteType = 0;
            ActiveTask.Actions.State[ActiveTask.Actions.State.Length - 1].ActionDesc.WaitTimer = 0;
            // ID comes from cMain.State, while ActiveGroup comes from cMain.StatePage. Both must
            // describe the same loaded action at this point.
            ActiveTask.Actions.State[ActiveTask.Actions.State.Length - 1].Desc.ID = cMain.State.ID;
            ActiveTask.Actions.State[ActiveTask.Actions.State.Length - 1].Desc.ActiveGroup = cMain.StatePage.ActiveGroup;
            // The number of groups is taken from cMain.State.Group. cMain.StatePage.Group is
            // indexed with the same i, so it needs at least as many entries, or an
            // IndexOutOfRangeException is thrown.
            ActiveTask.Actions.State[ActiveTask.Actions.State.Length - 1].Desc.Group = new TASK_STATE_GROUP[cMain.State.Group.Length];
            for (i = 0; i < ActiveTask.Actions.State[ActiveTask.Actions.State.Length - 1].Desc.Group.Length; i++)
            {
                ActiveTask.Actions.State[ActiveTask.Actions.State.Length - 1].Desc.Group[i].CaptionID = cMain.State.Group[i].CaptionID;
                // The per-group counters ParamNumChecked and ParamNum come from cMain.StatePage,
                // unlike CaptionID and the parameters, which come from cMain.State.
                ActiveTask.Actions.State[ActiveTask.Actions.State.Length - 1].Desc.Group[i].ParamNumChecked = cMain.StatePage.Group[i].ParamNumChecked;
                ActiveTask.Actions.State[ActiveTask.Actions.State.Length - 1].Desc.Group[i].ParamNum = cMain.StatePage.Group[i].ParamNum;
                ActiveTask.Actions.State[ActiveTask.Actions.State.Length - 1].Desc.Group[i].Parameter = new TASK_STATE_PARAM[cMain.State.Group[i].Parameter.Length];
                // The parameter count per group follows cMain.State.Group[i].Parameter. Each
                // parameter's CaptionID, SubGroup and Checked are copied into a newly allocated
                // array, so later reassignment of slots in cMain.State does not reach the stored
                // action.
                for (k = 0; k < ActiveTask.Actions.State[ActiveTask.Actions.State.Length - 1].Desc.Group[i].Parameter.Length; k++)
                {
                    ActiveTask.Actions.State[ActiveTask.Actions.State.Length - 1].Desc.Group[i].Parameter[k].CaptionID = cMain.State.Group[i].Parameter[k].CaptionID;
                    ActiveTask.Actions.State[ActiveTask.Actions.State.Length - 1].Desc.Group[i].Parameter[k].SubGroup = cMain.State.Group[i].Parameter[k].SubGroup;
                    ActiveTask.Actions.State[ActiveTask.Actions.State.Length - 1].Desc.Group[i].Parameter[k].Checked = cMain.State.Group[i].Parameter[k].Checked;
                }

            }


            // Обновляем счетчик действий
            ActiveTask.Desc.StateActionCount = ActiveTask.Actions.State.Length;

            // Конец функции
            Result = true;
        }

        // A false result means the load failed and the task's state actions and count are
        // unchanged.
        return Result;
    }
    #endregion
    #region Data
    /// <summary>
    /// Appends one data action using the same steps as the state version. It calls
    /// cMain.DataStructInit, LoadDataStruct and ResetDataStruct(0), and takes the new entry's
    /// settings and its AP, MC and Tariff item lists from cMain.Data. It returns false, leaving
    /// ActiveTask.Actions.Data and DataActionCount as they were, when the load does not return 0.
    /// </summary>
    static bool AddNewDataTaskAction(string Caption, uint Queue, Int32 DeviceID, Int32 ActionID, string ActionPath)
    {
        // A saved copy of the current data actions is needed because the Data array is replaced by
        // one with DataActionCount + 1 slots before the old entries are written back.
        cTask.TASK_DATA_ACTION[] TempDataActions;
        // i walks actions and j walks the items of each list. The AP, MC and Tariff loops reuse j
        // in turn.
        Int32 i, j;
        bool Result = false;

        // Запабатим новую структуру
        cMain.DataStructInit();

        // Если смогли загрузить данные
        if (cMain.LoadDataStruct(DeviceID, ActionID) == 0)
        {
            // Сбрасываем текущую структуру
            cMain.ResetDataStruct(0);

            // Запоминаем текущий список действий
            TempDataActions = new TASK_DATA_ACTION[ActiveTask.Desc.DataActionCount];
            // Runs up to DataActionCount. Each entry's scalar settings are copied directly, and
            // its three item arrays are reallocated and copied element by element.
            for (i = 0; i < ActiveTask.Desc.DataActionCount; i++)
            {
                TempDataActions[i].ActionDesc.Caption = ActiveTask.Actions.Data[i].ActionDesc.Caption;
                TempDataActions[i].ActionDesc.Queue = ActiveTask.Actions.Data[i].ActionDesc.Queue;
                TempDataActions[i].ActionDesc.Path = ActiveTask.Actions.Data[i].ActionDesc.Path;
                TempDataActions[i].ActionDesc.ExecuteType = ActiveTask.Actions.Data[i].ActionDesc.ExecuteType;
                TempDataActions[i].ActionDesc.WaitTimer = ActiveTask.Actions.Data[i].ActionDesc.WaitTimer;
                TempDataActions[i].Desc.ID = ActiveTask.Actions.Data[i].Desc.ID;
                TempDataActions[i].Desc.FixedTypes = ActiveTask.Actions.Data[i].Desc.FixedTypes;
                TempDataActions[i].Desc.ValType = ActiveTask.Actions.Data[i].Desc.ValType;
                TempDataActions[i].Desc.PeriodType = ActiveTask.Actions.Data[i].Desc.PeriodType;
                TempDataActions[i].Desc.PeriodCount = ActiveTask.Actions.Data[i].Desc.PeriodCount;
                TempDataActions[i].Desc.DeepPeriodType = ActiveTask.Actions.Data[i].Desc.DeepPeriodType;
                TempDataActions[i].Desc.DeepPeriodCount = ActiveTask.Actions.Data[i].Desc.DeepPeriodCount;
                TempDataActions[i].Desc.ExecuteSetting = ActiveTask.Actions.Data[i].Desc.ExecuteSetting;
                // AP, MC and Tariff are separate TASK_DATA_ITEM arrays with their own lengths.
                // Each is copied through Checked, CaptionID and ID, and an empty source gives an
                // empty copy.
                TempDataActions[i].Desc.AP = new TASK_DATA_ITEM[ActiveTask.Actions.Data[i].Desc.AP.Length];
                for (j = 0; j < TempDataActions[i].Desc.AP.Length; j++)
                {
                    TempDataActions[i].Desc.AP[j].Checked = ActiveTask.Actions.Data[i].Desc.AP[j].Checked;
                    TempDataActions[i].Desc.AP[j].CaptionID = ActiveTask.Actions.Data[i].Desc.AP[j].CaptionID;
                    TempDataActions[i].Desc.AP[j].ID = ActiveTask.Actions.Data[i].Desc.AP[j].ID;
                }
                TempDataActions[i].Desc.MC = new TASK_DATA_ITEM[ActiveTask.Actions.Data[i].Desc.MC.Length];
                for (j = 0; j < TempDataActions[i].Desc.MC.Length; j++)
                {
                    TempDataActions[i].Desc.MC[j].Checked = ActiveTask.Actions.Data[i].Desc.MC[j].Checked;
                    TempDataActions[i].Desc.MC[j].CaptionID = ActiveTask.Actions.Data[i].Desc.MC[j].CaptionID;
                    TempDataActions[i].Desc.MC[j].ID = ActiveTask.Actions.Data[i].Desc.MC[j].ID;
                }
                TempDataActions[i].Desc.Tariff = new TASK_DATA_ITEM[ActiveTask.Actions.Data[i].Desc.Tariff.Length];
                for (j = 0; j < TempDataActions[i].Desc.Tariff.Length; j++)
                {
                    TempDataActions[i].Desc.Tariff[j].Checked = ActiveTask.Actions.Data[i].Desc.Tariff[j].Checked;
                    TempDataActions[i].Desc.Tariff[j].CaptionID = ActiveTask.Actions.Data[i].Desc.Tariff[j].CaptionID;
                    TempDataActions[i].Desc.Tariff[j].ID = ActiveTask.Actions.Data[i].Desc.Tariff[j].ID;
                }
            }

            // Добавляем новый шаг в список действий
            ActiveTask.Actions.Data = new TASK_DATA_ACTION[ActiveTask.Desc.DataActionCount + 1];
            // Refills indices 0 to DataActionCount-1 of the enlarged array from the saved copy,
            // with newly allocated item arrays. The final index is left for the new action.
            for (i = 0; i < ActiveTask.Desc.DataActionCount; i++)
            {
                ActiveTask.Actions.Data[i].ActionDesc.Caption = TempDataActions[i].ActionDesc.Caption;
                ActiveTask.Actions.Data[i].ActionDesc.Queue = TempDataActions[i].ActionDesc.Queue;
                ActiveTask.Actions.Data[i].ActionDesc.Path = TempDataActions[i].ActionDesc.Path;
                ActiveTask.Actions.Data[i].ActionDesc.ExecuteType = TempDataActions[i].ActionDesc.ExecuteType;
                ActiveTask.Actions.Data[i].ActionDesc.WaitTimer = TempDataActions[i].ActionDesc.WaitTimer;
                ActiveTask.Actions.Data[i].Desc.ID = TempDataActions[i].Desc.ID;
                ActiveTask.Actions.Data[i].Desc.FixedTypes = TempDataActions[i].Desc.FixedTypes;
                ActiveTask.Actions.Data[i].Desc.ValType = TempDataActions[i].Desc.ValType;
                ActiveTask.Actions.Data[i].Desc.PeriodType = TempDataActions[i].Desc.PeriodType;
                ActiveTask.Actions.Data[i].Desc.PeriodCount = TempDataActions[i].Desc.PeriodCount;
                ActiveTask.Actions.Data[i].Desc.DeepPeriodType = TempDataActions[i].Desc.DeepPeriodType;
                ActiveTask.Actions.Data[i].Desc.DeepPeriodCount = TempDataActions[i].Desc.DeepPeriodCount;
                ActiveTask.Actions.Data[i].Desc.ExecuteSetting = TempDataActions[i].Desc.ExecuteSetting;
                ActiveTask.Actions.Data[i].Desc.AP = new TASK_DATA_ITEM[TempDataActions[i].Desc.AP.Length];
                for (j = 0; j < ActiveTask.Actions.Data[i].Desc.AP.Length; j++)
                {
                    ActiveTask.Actions.Data[i].Desc.AP[j].Checked = TempDataActions[i].Desc.AP[j].Checked;
                    ActiveTask.Actions.Data[i].Desc.AP[j].CaptionID = TempDataActions[i].Desc.AP[j].CaptionID;
                    ActiveTask.Actions.Data[i].Desc.AP[j].ID = TempDataActions[i].Desc.AP[j].ID;
                }
                ActiveTask.Actions.Data[i].Desc.MC = new TASK_DATA_ITEM[TempDataActions[i].Desc.MC.Length];
                for (j = 0; j < ActiveTask.Actions.Data[i].Desc.MC.Length; j++)
                {
                    ActiveTask.Actions.Data[i].Desc.MC[j].Checked = TempDataActions[i].Desc.MC[j].Checked;
                    ActiveTask.Actions.Data[i].Desc.MC[j].CaptionID = TempDataActions[i].Desc.MC[j].CaptionID;
                    ActiveTask.Actions.Data[i].Desc.MC[j].ID = TempDataActions[i].Desc.MC[j].ID;
                }
                ActiveTask.Actions.Data[i].Desc.Tariff = new TASK_DATA_ITEM[TempDataActions[i].Desc.Tariff.Length];
                for (j = 0; j < ActiveTask.Actions.Data[i].Desc.Tariff.Length; j++)
                {
                    ActiveTask.Actions.Data[i].Desc.Tariff[j].Checked = TempDataActions[i].Desc.Tariff[j].Checked;
                    ActiveTask.Actions.Data[i].Desc.Tariff[j].CaptionID = TempDataActions[i].Desc.Tariff[j].CaptionID;
                    ActiveTask.Actions.Data[i].Desc.Tariff[j].ID = TempDataActions[i].Desc.Tariff[j].ID;
                }
            }
            // Example: with DataActionCount 2 the new array has length 3 and this writes index 2.
            // ExecuteType and WaitTimer are set to 0 for every newly added data action.
            ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].ActionDesc.Caption = Caption;
            ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].ActionDesc.Queue = Queue;
            ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].ActionDesc.Path = ActionPath;
            ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].ActionDesc.ExecuteType = 0;
            ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].ActionDesc.WaitTimer = 0;
            // The ID, FixedTypes, ValType, both period pairs and ExecuteSetting are all copied
            // from cMain.Data as it stands after the load for DeviceID and ActionID.
            ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].Desc.ID = cMain.Data.ID;
            ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].Desc.FixedTypes = cMain.Data.FixedTypes;
            ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].Desc.ValType = cMain.Data.ValType;
            ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].Desc.PeriodType = cMain.Data.PeriodType;
            ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].Desc.PeriodCount = cMain.Data.PeriodCount;
            ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].Desc.DeepPeriodType = cMain.Data.DeepPeriodType;
            ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].Desc.DeepPeriodCount = cMain.Data.DeepPeriodCount;
            ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].Desc.ExecuteSetting = cMain.Data.ExecuteSetting;
            // The sizes of the three item lists follow cMain.Data, not any earlier action in the
            // task. Each list gets its own new array.
            ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].Desc.AP = new TASK_DATA_ITEM[cMain.Data.AP.Length];
            for (j = 0; j < ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].Desc.AP.Length; j++)
            {
                ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].Desc.AP[j].Checked = cMain.Data.AP[j].Checked;
                ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].Desc.AP[j].CaptionID = cMain.Data.AP[j].CaptionID;
                ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].Desc.AP[j].ID = cMain.Data.AP[j].ID;
            }
            ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].Desc.MC = new TASK_DATA_ITEM[cMain.Data.MC.Length];
            for (j = 0; j < ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].Desc.MC.Length; j++)
            {
                ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].Desc.MC[j].Checked = cMain.Data.MC[j].Checked;
                ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].Desc.MC[j].CaptionID = cMain.Data.MC[j].CaptionID;
                ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].Desc.MC[j].ID = cMain.Data.MC[j].ID;
            }
            ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].Desc.Tariff = new TASK_DATA_ITEM[cMain.Data.Tariff.Length];
            for (j = 0; j < ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].Desc.Tariff.Length; j++)
            {
                ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].Desc.Tariff[j].Checked = cMain.Data.Tariff[j].Checked;
                ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].Desc.Tariff[j].CaptionID = cMain.Data.Tariff[j].CaptionID;
                ActiveTask.Actions.Data[ActiveTask.Actions.Data.Length - 1].Desc.Tariff[j].ID = cMain.Data.Tariff[j].ID;
            }


            // Обновляем счетчик действий
            ActiveTask.Desc.DataActionCount = ActiveTask.Actions.Data.Length;

            // Конец функции
            Result = true;
        }

        // False only when LoadDataStruct did not return 0.
        return Result;
    }
    #endregion
    #region Journal
    /// <summary>
    /// Appends one journal action using the same load, save, enlarge and fill steps, through
    /// cMain.JournalStructInit, LoadJournalStruct and a ResetJournalStruct call with no argument. A
    /// journal entry carries, besides ActionDesc, only an ID, the DeepPeriodType and
    /// DeepPeriodCount pair and a Source list, all taken from cMain.Journal.
    /// </summary>
    static bool AddNewJournalTaskAction(string Caption, uint Queue, Int32 DeviceID, Int32 ActionID, string ActionPath)
    {
        // The temporary copy of the journal actions is sized by JournalActionCount, which the copy
        // loop also uses as its bound.
        cTask.TASK_JOURNAL_ACTION[] TempJournalActions;
        Int32 i, j;
        bool Result = false;

        // Запабатим новую структуру
        cMain.JournalStructInit();

        // Если смогли загрузить данные
        if (cMain.LoadJournalStruct(DeviceID, ActionID) == 0)
        {
            // Сбрасываем текущую структуру
            cMain.ResetJournalStruct();

            // Запоминаем текущий список действий
            TempJournalActions = new cTask.TASK_JOURNAL_ACTION[ActiveTask.Desc.JournalActionCount];
            // Each saved entry gets a newly allocated Source array, filled through Checked,
            // CaptionID and ID.
            for (i = 0; i < ActiveTask.Desc.JournalActionCount; i++)
            {
                TempJournalActions[i].ActionDesc.Caption = ActiveTask.Actions.Journal[i].ActionDesc.Caption;
                TempJournalActions[i].ActionDesc.Queue = ActiveTask.Actions.Journal[i].ActionDesc.Queue;
                TempJournalActions[i].ActionDesc.Path = ActiveTask.Actions.Journal[i].ActionDesc.Path;
                TempJournalActions[i].ActionDesc.ExecuteType = ActiveTask.Actions.Journal[i].ActionDesc.ExecuteType;
                TempJournalActions[i].ActionDesc.WaitTimer = ActiveTask.Actions.Journal[i].ActionDesc.WaitTimer;
                TempJournalActions[i].Desc.ID = ActiveTask.Actions.Journal[i].Desc.ID;
                TempJournalActions[i].Desc.DeepPeriodType = ActiveTask.Actions.Journal[i].Desc.DeepPeriodType;
                TempJournalActions[i].Desc.DeepPeriodCount = ActiveTask.Actions.Journal[i].Desc.DeepPeriodCount;
                TempJournalActions[i].Desc.Source = new cTask.TASK_JOURNAL_SOURCE[ActiveTask.Actions.Journal[i].Desc.Source.Length];
                for (j = 0; j < TempJournalActions[i].Desc.Source.Length; j++)
                {
                    TempJournalActions[i].Desc.Source[j].Checked = ActiveTask.Actions.Journal[i].Desc.Source[j].Checked;
                    TempJournalActions[i].Desc.Source[j].CaptionID = ActiveTask.Actions.Journal[i].Desc.Source[j].CaptionID;
                    TempJournalActions[i].Desc.Source[j].ID = ActiveTask.Actions.Journal[i].Desc.Source[j].ID;
                }
            }

            // Добавляем новый шаг в список действий
            ActiveTask.Actions.Journal = new cTask.TASK_JOURNAL_ACTION[ActiveTask.Desc.JournalActionCount + 1];
            // Restores the saved journal actions into the first JournalActionCount slots of the
            // enlarged array.
            for (i = 0; i < ActiveTask.Desc.JournalActionCount; i++)
            {
                ActiveTask.Actions.Journal[i].ActionDesc.Caption = TempJournalActions[i].ActionDesc.Caption;
                ActiveTask.Actions.Journal[i].ActionDesc.Queue = TempJournalActions[i].ActionDesc.Queue;
                ActiveTask.Actions.Journal[i].ActionDesc.Path = TempJournalActions[i].ActionDesc.Path;
                ActiveTask.Actions.Journal[i].ActionDesc.ExecuteType = TempJournalActions[i].ActionDesc.ExecuteType;
                ActiveTask.Actions.Journal[i].ActionDesc.WaitTimer = TempJournalActions[i].ActionDesc.WaitTimer;
                ActiveTask.Actions.Journal[i].Desc.ID = TempJournalActions[i].Desc.ID;
                ActiveTask.Actions.Journal[i].Desc.DeepPeriodType = TempJournalActions[i].Desc.DeepPeriodType;
                ActiveTask.Actions.Journal[i].Desc.DeepPeriodCount = TempJournalActions[i].Desc.DeepPeriodCount;
                ActiveTask.Actions.Journal[i].Desc.Source = new cTask.TASK_JOURNAL_SOURCE[TempJournalActions[i].Desc.Source.Length];
                for (j = 0; j < ActiveTask.Actions.Journal[i].Desc.Source.Length; j++)
                {
                    ActiveTask.Actions.Journal[i].Desc.Source[j].Checked = TempJournalActions[i].Desc.Source[j].Checked;
                    ActiveTask.Actions.Journal[i].Desc.Source[j].CaptionID = TempJournalActions[i].Desc.Source[j].CaptionID;
                    ActiveTask.Actions.Journal[i].Desc.Source[j].ID = TempJournalActions[i].Desc.Source[j].ID;
                }
            }
            // The new journal action goes into the final slot, whose index equals the old
            // JournalActionCount. ExecuteType and WaitTimer start at 0.
            ActiveTask.Actions.Journal[ActiveTask.Actions.Journal.Length - 1].ActionDesc.Caption = Caption;
            ActiveTask.Actions.Journal[ActiveTask.Actions.Journal.Length - 1].ActionDesc.Queue = Queue;
            ActiveTask.Actions.Journal[ActiveTask.Actions.Journal.Length - 1].ActionDesc.Path = ActionPath;
            ActiveTask.Actions.Journal[ActiveTask.Actions.Journal.Length - 1].ActionDesc.ExecuteType = 0;
            ActiveTask.Actions.Journal[ActiveTask.Actions.Journal.Length - 1].ActionDesc.WaitTimer = 0;
            ActiveTask.Actions.Journal[ActiveTask.Actions.Journal.Length - 1].Desc.ID = cMain.Journal.ID;
            ActiveTask.Actions.Journal[ActiveTask.Actions.Journal.Length - 1].Desc.DeepPeriodType = cMain.Journal.DeepPeriodType;
            ActiveTask.Actions.Journal[ActiveTask.Actions.Journal.Length - 1].Desc.DeepPeriodCount = cMain.Journal.DeepPeriodCount;
            // Source gets a new array sized to cMain.Journal.Source, so reassigning slots of that
            // array later does not reach the stored action.
            ActiveTask.Actions.Journal[ActiveTask.Actions.Journal.Length - 1].Desc.Source = new cTask.TASK_JOURNAL_SOURCE[cMain.Journal.Source.Length];
            for (j = 0; j < ActiveTask.Actions.Journal[ActiveTask.Actions.Journal.Length - 1].Desc.Source.Length; j++)
            {
                ActiveTask.Actions.Journal[ActiveTask.Actions.Journal.Length - 1].Desc.Source[j].Checked = cMain.Journal.Source[j].Checked;
                ActiveTask.Actions.Journal[ActiveTask.Actions.Journal.Length - 1].Desc.Source[j].CaptionID = cMain.Journal.Source[j].CaptionID;
                ActiveTask.Actions.Journal[ActiveTask.Actions.Journal.Length - 1].Desc.Source[j].ID = cMain.Journal.Source[j].ID;
            }


            // Обновляем счетчик действий
            ActiveTask.Desc.JournalActionCount = ActiveTask.Actions.Journal.Length;

            // Конец функции
            Result = true;
        }

        // True only after the journal array and JournalActionCount have both grown by one.
        return Result;

    }
    #endregion
    // Удаление действия задания
    public static bool DeleteTaskAction(byte ActionType, Int32 Index)
    {
        // Removes the action at Index from the array chosen by ActionType: 1 Session, 2 DT, 3
        // Info, 4 Command, 5 Config, 6 State, 7 Data, 8 Journal. Queue starts at 0xFFFFFFFF and is
        // overwritten in each branch that attempts a delete. Because it is passed on only when
        // Result is true, that starting value never reaches MoveUpTaskActionQueue.
        uint Queue = 0xFFFFFFFF;
        // An ActionType outside 1 to 8, or an Index not below the chosen array's Length, leaves
        // Result false. In that case nothing is deleted and no queue update runs.
        bool Result = false;

        // The wait cursor is shown for the deletion and set back to Default just before returning.
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

        switch (ActionType)
        {
            // Сессия
            case 1:
                // The upper bound is the array's Length, while the helper works from the count in
                // ActiveTask.Desc. The two must agree for this check to cover the helper.
                if (Index < ActiveTask.Actions.Session.Length)
                {
                    // The queue value is read before the helper runs, because afterwards that
                    // entry is gone and Index refers to the following action.
                    Queue = ActiveTask.Actions.Session[Index].ActionDesc.Queue;
                    Result = DeleteSessionTaskAction(Index);
                }
                break;
            // DT
            case 2:
                if (Index < ActiveTask.Actions.DT.Length)
                {
                    Queue = ActiveTask.Actions.DT[Index].ActionDesc.Queue;
                    Result = DeleteDTTaskAction(Index);
                }
                break;
            // Информация
            case 3:
                if (Index < ActiveTask.Actions.Info.Length)
                {
                    Queue = ActiveTask.Actions.Info[Index].ActionDesc.Queue;
                    Result = DeleteInfoTaskAction(Index);
                }
                break;
            // Команда
            case 4:
                if (Index < ActiveTask.Actions.Command.Length)
                {
                    Queue = ActiveTask.Actions.Command[Index].ActionDesc.Queue;
                    Result = DeleteCommandTaskAction(Index);
                }
                break;
            // Конфигурация
            case 5:
                if (Index < ActiveTask.Actions.Config.Length)
                {
                    Queue = ActiveTask.Actions.Config[Index].ActionDesc.Queue;
                    Result = DeleteConfigTaskAction(Index);
                }
                break;
            // Состояние
            case 6:
                if (Index < ActiveTask.Actions.State.Length)
                {
                    Queue = ActiveTask.Actions.State[Index].ActionDesc.Queue;
                    Result = DeleteStateTaskAction(Index);
                }
                break;
            // Данные
            case 7:
                if (Index < ActiveTask.Actions.Data.Length)
                {
                    Queue = ActiveTask.Actions.Data[Index].ActionDesc.Queue;
                    Result = DeleteDataTaskAction(Index);
                }
                break;
            // Журнал
            case 8:
                if (Index < ActiveTask.Actions.Journal.Length)
                {
                    Queue = ActiveTask.Actions.Journal[Index].ActionDesc.Queue;
                    Result = DeleteJournalTaskAction(Index);
                }
                break;
        }
        // Only a successful delete hands the removed action's queue value to
        // MoveUpTaskActionQueue.
        if (Result)
        {
            MoveUpTaskActionQueue(Queue);
        }

        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

        // The result is whatever the chosen delete helper returned, or false when no helper was
        // called.
        return Result;
    }

    // Таски
    // Удаление действия сессии
    static bool DeleteSessionTaskAction(System.Int32 Index)
    {
        // Removes the session action at Index by copying every other entry, in order, into an
        // array one shorter, then into a new Session array. It always returns true. NewIndex is
        // the next free slot in the shorter array.
        Int32 i, NewIndex;
        TASK_SESSION_ACTION[] TempSessionActions;
        // Sized to SessionActionCount - 1, which assumes Index names one of the existing entries.
        // Otherwise the loop below writes one entry past the end, and an IndexOutOfRangeException
        // is thrown.
        TempSessionActions = new TASK_SESSION_ACTION[ActiveTask.Desc.SessionActionCount - 1];
        NewIndex = 0;
        // Example: with four session actions and Index 1, entries 0, 2 and 3 are written to slots
        // 0, 1 and 2, and NewIndex ends at 3.
        for (i = 0; i < ActiveTask.Desc.SessionActionCount; i++)
        {
            // Skipping the entry at Index is the deletion itself. Entries after it shift down by
            // one slot, keeping their order.
            if (i != Index)
            {
                TempSessionActions[NewIndex].ActionDesc.Caption = ActiveTask.Actions.Session[i].ActionDesc.Caption;
                TempSessionActions[NewIndex].ActionDesc.Queue = ActiveTask.Actions.Session[i].ActionDesc.Queue;
                TempSessionActions[NewIndex].ActionDesc.Path = ActiveTask.Actions.Session[i].ActionDesc.Path;
                TempSessionActions[NewIndex].ActionDesc.ExecuteType = ActiveTask.Actions.Session[i].ActionDesc.ExecuteType;
                TempSessionActions[NewIndex].ActionDesc.WaitTimer = ActiveTask.Actions.Session[i].ActionDesc.WaitTimer;
                TempSessionActions[NewIndex].Desc.UserType = ActiveTask.Actions.Session[i].Desc.UserType;
                TempSessionActions[NewIndex].Desc.UserName = ActiveTask.Actions.Session[i].Desc.UserName;
                TempSessionActions[NewIndex].Desc.UserPass = ActiveTask.Actions.Session[i].Desc.UserPass;
                TempSessionActions[NewIndex].Desc.TimeOut = ActiveTask.Actions.Session[i].Desc.TimeOut;
                NewIndex++;
            }
        }
        // A new array is allocated rather than reusing TempSessionActions, and every field,
        // including UserName and UserPass, is copied into it.
        ActiveTask.Actions.Session = new TASK_SESSION_ACTION[TempSessionActions.Length];
        for (i = 0; i < ActiveTask.Actions.Session.Length; i++)
        {
            ActiveTask.Actions.Session[i].ActionDesc.Caption = TempSessionActions[i].ActionDesc.Caption;
            ActiveTask.Actions.Session[i].ActionDesc.Queue = TempSessionActions[i].ActionDesc.Queue;
            ActiveTask.Actions.Session[i].ActionDesc.Path = TempSessionActions[i].ActionDesc.Path;
            ActiveTask.Actions.Session[i].ActionDesc.ExecuteType = TempSessionActions[i].ActionDesc.ExecuteType;
            ActiveTask.Actions.Session[i].ActionDesc.WaitTimer = TempSessionActions[i].ActionDesc.WaitTimer;
            ActiveTask.Actions.Session[i].Desc.UserType = TempSessionActions[i].Desc.UserType;
            ActiveTask.Actions.Session[i].Desc.UserName = TempSessionActions[i].Desc.UserName;
            ActiveTask.Actions.Session[i].Desc.UserPass = TempSessionActions[i].Desc.UserPass;
            ActiveTask.Actions.Session[i].Desc.TimeOut = TempSessionActions[i].Desc.TimeOut;
        }
        // The count is reset from the new length, 3 in the example, so it stays equal to
        // Session.Length.
        ActiveTask.Desc.SessionActionCount = ActiveTask.Actions.Session.Length;
        // No failure path exists here, so DeleteTaskAction always goes on to MoveUpTaskActionQueue
        // after a session delete.
        return true;
    }
}
}
