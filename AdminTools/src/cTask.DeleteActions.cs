/*
 * Removes one action from one of five action lists held by the static ActiveTask (DT, Info,
 * Command, Config and State) and keeps the remaining actions in their original order. Each method
 * works the same way. It walks the list up to the count stored in ActiveTask.Desc and copies every
 * element except the one at Index into a temporary array one shorter. It then allocates a fresh
 * list of that length, copies the temporary array back field by field, and sets the stored count
 * to the new length. Nested arrays are allocated anew at every level in both copies, so the final
 * list shares no array instance with the old list or the temporary one.
 */
namespace AdminTools

{
    using System;

    public partial class cTask
    {
        /// <summary>
        /// Deletes the DT action at Index. Index must lie in 0..DTActionCount-1 and DTActionCount
        /// must be at least 1. A count of 0 gives a temporary length of -1, and new with a negative
        /// size throws OverflowException. With an Index outside the range nothing is skipped, so
        /// the last kept element is written one past the end of the temporary array and
        /// IndexOutOfRangeException is thrown. In both cases the exception comes before
        /// ActiveTask.Actions.DT is replaced, so the task is left as it was.
        /// </summary>
        private static bool DeleteDTTaskAction(int Index)
        {
            int index;
            int target;
            // The temporary array is sized from the stored count, not from DT.Length. DT must hold
            // at least DTActionCount elements. Any elements past the count are never read, so they
            // are dropped by the rebuild.
            TASK_DT_ACTION[] actionArray = new TASK_DT_ACTION[ActiveTask.Desc.DTActionCount - 1];
            target = 0;
            index = 0;
            // target advances only for kept elements, so after the skipped position it trails
            // index by one. Example: count 4, Index 1: sources 0, 2 and 3 land at targets 0, 1 and
            // 2, which exactly fills the temporary array of length 3.
            while (index < ActiveTask.Desc.DTActionCount)
            {
                if (index != Index)
                {
                    // Only the five ActionDesc fields listed here are carried over; any other
                    // field of the element is not copied. Queue and the other values of the
                    // remaining actions are copied unchanged, and nothing is renumbered after the
                    // removal.
                    actionArray[target].ActionDesc.Caption = ActiveTask.Actions.DT[index].ActionDesc.Caption;
                    actionArray[target].ActionDesc.Queue = ActiveTask.Actions.DT[index].ActionDesc.Queue;
                    actionArray[target].ActionDesc.Path = ActiveTask.Actions.DT[index].ActionDesc.Path;
                    actionArray[target].ActionDesc.ExecuteType = ActiveTask.Actions.DT[index].ActionDesc.ExecuteType;
                    actionArray[target].ActionDesc.WaitTimer = ActiveTask.Actions.DT[index].ActionDesc.WaitTimer;
                    target++;
                }
                index++;
            }
            // The list is replaced only after the first pass has finished, so a failure in that
            // pass cannot leave DT half rebuilt. The second pass fills a freshly allocated array
            // of the same length instead of assigning the temporary array itself.
            ActiveTask.Actions.DT = new TASK_DT_ACTION[actionArray.Length];
            index = 0;
            while (index < ActiveTask.Actions.DT.Length)
            {
                ActiveTask.Actions.DT[index].ActionDesc.Caption = actionArray[index].ActionDesc.Caption;
                ActiveTask.Actions.DT[index].ActionDesc.Queue = actionArray[index].ActionDesc.Queue;
                ActiveTask.Actions.DT[index].ActionDesc.Path = actionArray[index].ActionDesc.Path;
                ActiveTask.Actions.DT[index].ActionDesc.ExecuteType = actionArray[index].ActionDesc.ExecuteType;
                ActiveTask.Actions.DT[index].ActionDesc.WaitTimer = actionArray[index].ActionDesc.WaitTimer;
                index++;
            }
            // Taking the count from the new length keeps DTActionCount equal to DT.Length, one
            // less than before the call.
            ActiveTask.Desc.DTActionCount = ActiveTask.Actions.DT.Length;
            // The result is true whenever the method completes; an invalid Index or count surfaces
            // only as an exception.
            return true;
        }

        /// <summary>
        /// Deletes the Info action at Index. The same count and index rules as for DT actions apply
        /// here to InfoActionCount and Actions.Info. Besides the shared ActionDesc fields, each
        /// Info action carries NumberCheck, NumberStr and an Items array of caption ID and state
        /// pairs, and the Items array is rebuilt entry by entry in both passes. Every kept action
        /// needs a non-null Items array, because its Length is read to size the copy; an empty
        /// array is copied as empty.
        /// </summary>
        private static bool DeleteInfoTaskAction(int Index)
        {
            int index;
            int item;
            int target = 0;
            // Example: InfoActionCount 1 and Index 0 give a temporary length of 0. The loop copies
            // nothing, and the list ends empty with a count of 0.
            TASK_INFO_ACTION[] actionArray = new TASK_INFO_ACTION[ActiveTask.Desc.InfoActionCount - 1];
            index = 0;
            while (index < ActiveTask.Desc.InfoActionCount)
            {
                if (index != Index)
                {
                    actionArray[target].ActionDesc.Caption = ActiveTask.Actions.Info[index].ActionDesc.Caption;
                    actionArray[target].ActionDesc.Queue = ActiveTask.Actions.Info[index].ActionDesc.Queue;
                    actionArray[target].ActionDesc.Path = ActiveTask.Actions.Info[index].ActionDesc.Path;
                    actionArray[target].ActionDesc.ExecuteType = ActiveTask.Actions.Info[index].ActionDesc.ExecuteType;
                    actionArray[target].ActionDesc.WaitTimer = ActiveTask.Actions.Info[index].ActionDesc.WaitTimer;
                    actionArray[target].Desc.NumberCheck = ActiveTask.Actions.Info[index].Desc.NumberCheck;
                    actionArray[target].Desc.NumberStr = ActiveTask.Actions.Info[index].Desc.NumberStr;
                    // The temporary element gets its own Items array of the same length rather
                    // than a reference to the source array.
                    actionArray[target].Desc.Items = new TASK_INFO_ITEM[ActiveTask.Actions.Info[index].Desc.Items.Length];
                    // item is reset for each kept action, because one counter serves the Items
                    // loops of all actions.
                    item = 0;
                    while (item < actionArray[target].Desc.Items.Length)
                    {
                        actionArray[target].Desc.Items[item].CaptionID = ActiveTask.Actions.Info[index].Desc.Items[item].CaptionID;
                        actionArray[target].Desc.Items[item].State = ActiveTask.Actions.Info[index].Desc.Items[item].State;
                        item++;
                    }
                    target++;
                }
                index++;
            }
            // From here on the old Info array is discarded; the temporary array is already
            // complete.
            ActiveTask.Actions.Info = new TASK_INFO_ACTION[actionArray.Length];
            index = 0;
            while (index < ActiveTask.Actions.Info.Length)
            {
                ActiveTask.Actions.Info[index].ActionDesc.Caption = actionArray[index].ActionDesc.Caption;
                ActiveTask.Actions.Info[index].ActionDesc.Queue = actionArray[index].ActionDesc.Queue;
                ActiveTask.Actions.Info[index].ActionDesc.Path = actionArray[index].ActionDesc.Path;
                ActiveTask.Actions.Info[index].ActionDesc.ExecuteType = actionArray[index].ActionDesc.ExecuteType;
                ActiveTask.Actions.Info[index].ActionDesc.WaitTimer = actionArray[index].ActionDesc.WaitTimer;
                ActiveTask.Actions.Info[index].Desc.NumberCheck = actionArray[index].Desc.NumberCheck;
                ActiveTask.Actions.Info[index].Desc.NumberStr = actionArray[index].Desc.NumberStr;
                // Items is allocated again for the final element, so the final list does not share
                // Items arrays with the temporary copy either.
                ActiveTask.Actions.Info[index].Desc.Items = new TASK_INFO_ITEM[actionArray[index].Desc.Items.Length];
                item = 0;
                while (item < ActiveTask.Actions.Info[index].Desc.Items.Length)
                {
                    ActiveTask.Actions.Info[index].Desc.Items[item].CaptionID = actionArray[index].Desc.Items[item].CaptionID;
                    ActiveTask.Actions.Info[index].Desc.Items[item].State = actionArray[index].Desc.Items[item].State;
                    item++;
                }
                index++;
            }
            // This keeps InfoActionCount in step with the rebuilt Info array.
            ActiveTask.Desc.InfoActionCount = ActiveTask.Actions.Info.Length;
            return true;
        }

        /// <summary>
        /// Deletes the Command action at Index. The same rules apply: CommandActionCount must be at
        /// least 1 and Index must lie within 0..CommandActionCount-1, otherwise an exception is
        /// thrown before Actions.Command is replaced. A Command action carries an ID, an Editor
        /// array and a Value array. Each Editor entry holds a type, a format, two limits and its
        /// own Item array, and each Value entry holds a caption ID, an editor ID and a value. All
        /// these levels are rebuilt in both passes, so Editor, each Editor's Item and Value must be
        /// non-null on every kept action.
        /// </summary>
        private static bool DeleteCommandTaskAction(int Index)
        {
            int index;
            int item;
            int subItem;
            int target = 0;
            // The temporary array is sized one below the stored count. The loop below checks
            // against that same count, so the two must agree with the real length of
            // Actions.Command.
            TASK_COMMAND_ACTION[] taskArrayCommandActionArray = new TASK_COMMAND_ACTION[ActiveTask.Desc.CommandActionCount - 1];
            index = 0;
            while (index < ActiveTask.Desc.CommandActionCount)
            {
                if (index != Index)
                {
                    taskArrayCommandActionArray[target].ActionDesc.Caption = ActiveTask.Actions.Command[index].ActionDesc.Caption;
                    taskArrayCommandActionArray[target].ActionDesc.Queue = ActiveTask.Actions.Command[index].ActionDesc.Queue;
                    taskArrayCommandActionArray[target].ActionDesc.Path = ActiveTask.Actions.Command[index].ActionDesc.Path;
                    taskArrayCommandActionArray[target].ActionDesc.ExecuteType = ActiveTask.Actions.Command[index].ActionDesc.ExecuteType;
                    taskArrayCommandActionArray[target].ActionDesc.WaitTimer = ActiveTask.Actions.Command[index].ActionDesc.WaitTimer;
                    taskArrayCommandActionArray[target].Desc.ID = ActiveTask.Actions.Command[index].Desc.ID;
                    // Copying the Editor array takes two nested loops: item runs over the editors,
                    // and subItem runs over the Item entries inside each editor.
                    taskArrayCommandActionArray[target].Desc.Editor = new cMain.EDITOR[ActiveTask.Actions.Command[index].Desc.Editor.Length];
                    item = 0;
                    while (item < taskArrayCommandActionArray[target].Desc.Editor.Length)
                    {
                        taskArrayCommandActionArray[target].Desc.Editor[item].EditorType = ActiveTask.Actions.Command[index].Desc.Editor[item].EditorType;
                        taskArrayCommandActionArray[target].Desc.Editor[item].Format = ActiveTask.Actions.Command[index].Desc.Editor[item].Format;
                        taskArrayCommandActionArray[target].Desc.Editor[item].MinLimit = ActiveTask.Actions.Command[index].Desc.Editor[item].MinLimit;
                        taskArrayCommandActionArray[target].Desc.Editor[item].MaxLimit = ActiveTask.Actions.Command[index].Desc.Editor[item].MaxLimit;
                        // Each editor's Item array is allocated separately, with the length of the
                        // matching source editor's Item array, so editors of different sizes are
                        // copied correctly.
                        taskArrayCommandActionArray[target].Desc.Editor[item].Item = new cMain.EDITOR_ITEM_DESC[ActiveTask.Actions.Command[index].Desc.Editor[item].Item.Length];
                        // subItem starts again at 0 for every editor.
                        subItem = 0;
                        while (subItem < taskArrayCommandActionArray[target].Desc.Editor[item].Item.Length)
                        {
                            taskArrayCommandActionArray[target].Desc.Editor[item].Item[subItem].CaptionID = ActiveTask.Actions.Command[index].Desc.Editor[item].Item[subItem].CaptionID;
                            taskArrayCommandActionArray[target].Desc.Editor[item].Item[subItem].Value = ActiveTask.Actions.Command[index].Desc.Editor[item].Item[subItem].Value;
                            subItem++;
                        }
                        item++;
                    }
                    // The Value array is copied after the Editor array. item is reset to 0 and
                    // reused, because the Editor loop has finished with it.
                    taskArrayCommandActionArray[target].Desc.Value = new TASK_COMMAND_VALUE[ActiveTask.Actions.Command[index].Desc.Value.Length];
                    item = 0;
                    while (item < taskArrayCommandActionArray[target].Desc.Value.Length)
                    {
                        taskArrayCommandActionArray[target].Desc.Value[item].CaptionID = ActiveTask.Actions.Command[index].Desc.Value[item].CaptionID;
                        taskArrayCommandActionArray[target].Desc.Value[item].EditorID = ActiveTask.Actions.Command[index].Desc.Value[item].EditorID;
                        taskArrayCommandActionArray[target].Desc.Value[item].Value = ActiveTask.Actions.Command[index].Desc.Value[item].Value;
                        item++;
                    }
                    target++;
                }
                index++;
            }
            // The first pass is complete, so the old Command array can be replaced without losing
            // any kept action.
            ActiveTask.Actions.Command = new TASK_COMMAND_ACTION[taskArrayCommandActionArray.Length];
            index = 0;
            while (index < ActiveTask.Actions.Command.Length)
            {
                ActiveTask.Actions.Command[index].ActionDesc.Caption = taskArrayCommandActionArray[index].ActionDesc.Caption;
                ActiveTask.Actions.Command[index].ActionDesc.Queue = taskArrayCommandActionArray[index].ActionDesc.Queue;
                ActiveTask.Actions.Command[index].ActionDesc.Path = taskArrayCommandActionArray[index].ActionDesc.Path;
                ActiveTask.Actions.Command[index].ActionDesc.ExecuteType = taskArrayCommandActionArray[index].ActionDesc.ExecuteType;
                ActiveTask.Actions.Command[index].ActionDesc.WaitTimer = taskArrayCommandActionArray[index].ActionDesc.WaitTimer;
                ActiveTask.Actions.Command[index].Desc.ID = taskArrayCommandActionArray[index].Desc.ID;
                // The second pass repeats the three-level copy in the other direction, from the
                // temporary array into the newly allocated list.
                ActiveTask.Actions.Command[index].Desc.Editor = new cMain.EDITOR[taskArrayCommandActionArray[index].Desc.Editor.Length];
                item = 0;
                while (item < ActiveTask.Actions.Command[index].Desc.Editor.Length)
                {
                    ActiveTask.Actions.Command[index].Desc.Editor[item].EditorType = taskArrayCommandActionArray[index].Desc.Editor[item].EditorType;
                    ActiveTask.Actions.Command[index].Desc.Editor[item].Format = taskArrayCommandActionArray[index].Desc.Editor[item].Format;
                    ActiveTask.Actions.Command[index].Desc.Editor[item].MinLimit = taskArrayCommandActionArray[index].Desc.Editor[item].MinLimit;
                    ActiveTask.Actions.Command[index].Desc.Editor[item].MaxLimit = taskArrayCommandActionArray[index].Desc.Editor[item].MaxLimit;
                    ActiveTask.Actions.Command[index].Desc.Editor[item].Item = new cMain.EDITOR_ITEM_DESC[taskArrayCommandActionArray[index].Desc.Editor[item].Item.Length];
                    subItem = 0;
                    while (subItem < ActiveTask.Actions.Command[index].Desc.Editor[item].Item.Length)
                    {
                        ActiveTask.Actions.Command[index].Desc.Editor[item].Item[subItem].CaptionID = taskArrayCommandActionArray[index].Desc.Editor[item].Item[subItem].CaptionID;
                        ActiveTask.Actions.Command[index].Desc.Editor[item].Item[subItem].Value = taskArrayCommandActionArray[index].Desc.Editor[item].Item[subItem].Value;
                        subItem++;
                    }
                    item++;
                }
                // Value is allocated again for each final action, with the length taken from the
                // temporary copy.
                ActiveTask.Actions.Command[index].Desc.Value = new TASK_COMMAND_VALUE[taskArrayCommandActionArray[index].Desc.Value.Length];
                item = 0;
                while (item < ActiveTask.Actions.Command[index].Desc.Value.Length)
                {
                    ActiveTask.Actions.Command[index].Desc.Value[item].CaptionID = taskArrayCommandActionArray[index].Desc.Value[item].CaptionID;
                    ActiveTask.Actions.Command[index].Desc.Value[item].EditorID = taskArrayCommandActionArray[index].Desc.Value[item].EditorID;
                    ActiveTask.Actions.Command[index].Desc.Value[item].Value = taskArrayCommandActionArray[index].Desc.Value[item].Value;
                    item++;
                }
                index++;
            }
            // The count is set last, from the array just built, so it equals the number of actions
            // that remain.
            ActiveTask.Desc.CommandActionCount = ActiveTask.Actions.Command.Length;
            return true;
        }

        /// <summary>
        /// Deletes the Config action at Index. The same preconditions apply: ConfigActionCount must
        /// be at least 1 and Index must be within range, otherwise an exception is thrown before
        /// Actions.Config changes. A Config action carries an ID, an Editor array laid out as in
        /// Command actions, the ActiveGroup and ValueCount scalars, and a Group array. Each group
        /// holds a Parameter array, each parameter holds its own Value array, and each group also
        /// holds a ValueCaptionID int array. Four counters walk these levels in both passes: index
        /// over actions, item over editors and then groups, subItem over editor entries, parameters
        /// and caption IDs, and valueIndex over parameter values.
        /// </summary>
        private static bool DeleteConfigTaskAction(int Index)
        {
            int index;
            int item;
            int subItem;
            int valueIndex;
            int target = 0;
            // As in the other deletions, the stored ConfigActionCount, not the array length,
            // decides both the size of the temporary array and how far the source is read.
            TASK_CONFIG_ACTION[] actionArray = new TASK_CONFIG_ACTION[ActiveTask.Desc.ConfigActionCount - 1];
            index = 0;
            while (index < ActiveTask.Desc.ConfigActionCount)
            {
                if (index != Index)
                {
                    actionArray[target].ActionDesc.Caption = ActiveTask.Actions.Config[index].ActionDesc.Caption;
                    actionArray[target].ActionDesc.Queue = ActiveTask.Actions.Config[index].ActionDesc.Queue;
                    actionArray[target].ActionDesc.Path = ActiveTask.Actions.Config[index].ActionDesc.Path;
                    actionArray[target].ActionDesc.ExecuteType = ActiveTask.Actions.Config[index].ActionDesc.ExecuteType;
                    actionArray[target].ActionDesc.WaitTimer = ActiveTask.Actions.Config[index].ActionDesc.WaitTimer;
                    actionArray[target].Desc.ID = ActiveTask.Actions.Config[index].Desc.ID;
                    // Every nested array touched below must be non-null on each kept action, since
                    // its Length is read to size the copy.
                    actionArray[target].Desc.Editor = new cMain.EDITOR[ActiveTask.Actions.Config[index].Desc.Editor.Length];
                    item = 0;
                    while (item < actionArray[target].Desc.Editor.Length)
                    {
                        actionArray[target].Desc.Editor[item].EditorType = ActiveTask.Actions.Config[index].Desc.Editor[item].EditorType;
                        actionArray[target].Desc.Editor[item].Format = ActiveTask.Actions.Config[index].Desc.Editor[item].Format;
                        actionArray[target].Desc.Editor[item].MinLimit = ActiveTask.Actions.Config[index].Desc.Editor[item].MinLimit;
                        actionArray[target].Desc.Editor[item].MaxLimit = ActiveTask.Actions.Config[index].Desc.Editor[item].MaxLimit;
                        actionArray[target].Desc.Editor[item].Item = new cMain.EDITOR_ITEM_DESC[ActiveTask.Actions.Config[index].Desc.Editor[item].Item.Length];
                        subItem = 0;
                        while (subItem < actionArray[target].Desc.Editor[item].Item.Length)
                        {
                            actionArray[target].Desc.Editor[item].Item[subItem].CaptionID = ActiveTask.Actions.Config[index].Desc.Editor[item].Item[subItem].CaptionID;
                            actionArray[target].Desc.Editor[item].Item[subItem].Value = ActiveTask.Actions.Config[index].Desc.Editor[item].Item[subItem].Value;
                            subItem++;
                        }
                        item++;
                    }
                    // ActiveGroup and ValueCount are copied as stored. Removing one action does
                    // not alter anything inside the actions that remain.
                    actionArray[target].Desc.ActiveGroup = ActiveTask.Actions.Config[index].Desc.ActiveGroup;
                    actionArray[target].Desc.ValueCount = ActiveTask.Actions.Config[index].Desc.ValueCount;
                    // item is reset and reused for the groups, since the Editor loop above has
                    // finished with it.
                    actionArray[target].Desc.Group = new TASK_CONFIG_GROUP[ActiveTask.Actions.Config[index].Desc.Group.Length];
                    item = 0;
                    while (item < actionArray[target].Desc.Group.Length)
                    {
                        actionArray[target].Desc.Group[item].CaptionID = ActiveTask.Actions.Config[index].Desc.Group[item].CaptionID;
                        actionArray[target].Desc.Group[item].ParamNumChecked = ActiveTask.Actions.Config[index].Desc.Group[item].ParamNumChecked;
                        actionArray[target].Desc.Group[item].ParamNum = ActiveTask.Actions.Config[index].Desc.Group[item].ParamNum;
                        // Each group's Parameter array is sized from its own source group, so
                        // groups with different numbers of parameters are copied correctly.
                        actionArray[target].Desc.Group[item].Parameter = new TASK_CONFIG_PARAM[ActiveTask.Actions.Config[index].Desc.Group[item].Parameter.Length];
                        subItem = 0;
                        while (subItem < actionArray[target].Desc.Group[item].Parameter.Length)
                        {
                            actionArray[target].Desc.Group[item].Parameter[subItem].CaptionID = ActiveTask.Actions.Config[index].Desc.Group[item].Parameter[subItem].CaptionID;
                            actionArray[target].Desc.Group[item].Parameter[subItem].SubGroup = ActiveTask.Actions.Config[index].Desc.Group[item].Parameter[subItem].SubGroup;
                            actionArray[target].Desc.Group[item].Parameter[subItem].ParamType = ActiveTask.Actions.Config[index].Desc.Group[item].Parameter[subItem].ParamType;
                            actionArray[target].Desc.Group[item].Parameter[subItem].State = ActiveTask.Actions.Config[index].Desc.Group[item].Parameter[subItem].State;
                            // Every parameter gets a new Value array of its own length, and
                            // valueIndex restarts at 0 for each parameter.
                            actionArray[target].Desc.Group[item].Parameter[subItem].Value = new TASK_CONFIG_VALUE[ActiveTask.Actions.Config[index].Desc.Group[item].Parameter[subItem].Value.Length];
                            valueIndex = 0;
                            while (valueIndex < actionArray[target].Desc.Group[item].Parameter[subItem].Value.Length)
                            {
                                actionArray[target].Desc.Group[item].Parameter[subItem].Value[valueIndex].EditorID = ActiveTask.Actions.Config[index].Desc.Group[item].Parameter[subItem].Value[valueIndex].EditorID;
                                actionArray[target].Desc.Group[item].Parameter[subItem].Value[valueIndex].Value = ActiveTask.Actions.Config[index].Desc.Group[item].Parameter[subItem].Value[valueIndex].Value;
                                valueIndex++;
                            }
                            subItem++;
                        }
                        // subItem is reset and reused for the group's ValueCaptionID array once
                        // the Parameter loop is done. The ints are copied element by element into
                        // a new array.
                        actionArray[target].Desc.Group[item].ValueCaptionID = new int[ActiveTask.Actions.Config[index].Desc.Group[item].ValueCaptionID.Length];
                        subItem = 0;
                        while (subItem < actionArray[target].Desc.Group[item].ValueCaptionID.Length)
                        {
                            actionArray[target].Desc.Group[item].ValueCaptionID[subItem] = ActiveTask.Actions.Config[index].Desc.Group[item].ValueCaptionID[subItem];
                            subItem++;
                        }
                        item++;
                    }
                    target++;
                }
                index++;
            }
            // The old Config array is replaced only now, after the whole first pass has succeeded.
            ActiveTask.Actions.Config = new TASK_CONFIG_ACTION[actionArray.Length];
            index = 0;
            while (index < ActiveTask.Actions.Config.Length)
            {
                ActiveTask.Actions.Config[index].ActionDesc.Caption = actionArray[index].ActionDesc.Caption;
                ActiveTask.Actions.Config[index].ActionDesc.Queue = actionArray[index].ActionDesc.Queue;
                ActiveTask.Actions.Config[index].ActionDesc.Path = actionArray[index].ActionDesc.Path;
                ActiveTask.Actions.Config[index].ActionDesc.ExecuteType = actionArray[index].ActionDesc.ExecuteType;
                ActiveTask.Actions.Config[index].ActionDesc.WaitTimer = actionArray[index].ActionDesc.WaitTimer;
                ActiveTask.Actions.Config[index].Desc.ID = actionArray[index].Desc.ID;
                ActiveTask.Actions.Config[index].Desc.Editor = new cMain.EDITOR[actionArray[index].Desc.Editor.Length];
                item = 0;
                while (item < ActiveTask.Actions.Config[index].Desc.Editor.Length)
                {
                    ActiveTask.Actions.Config[index].Desc.Editor[item].EditorType = actionArray[index].Desc.Editor[item].EditorType;
                    ActiveTask.Actions.Config[index].Desc.Editor[item].Format = actionArray[index].Desc.Editor[item].Format;
                    ActiveTask.Actions.Config[index].Desc.Editor[item].MinLimit = actionArray[index].Desc.Editor[item].MinLimit;
                    ActiveTask.Actions.Config[index].Desc.Editor[item].MaxLimit = actionArray[index].Desc.Editor[item].MaxLimit;
                    ActiveTask.Actions.Config[index].Desc.Editor[item].Item = new cMain.EDITOR_ITEM_DESC[actionArray[index].Desc.Editor[item].Item.Length];
                    subItem = 0;
                    while (subItem < ActiveTask.Actions.Config[index].Desc.Editor[item].Item.Length)
                    {
                        ActiveTask.Actions.Config[index].Desc.Editor[item].Item[subItem].CaptionID = actionArray[index].Desc.Editor[item].Item[subItem].CaptionID;
                        ActiveTask.Actions.Config[index].Desc.Editor[item].Item[subItem].Value = actionArray[index].Desc.Editor[item].Item[subItem].Value;
                        subItem++;
                    }
                    item++;
                }
                ActiveTask.Actions.Config[index].Desc.ActiveGroup = actionArray[index].Desc.ActiveGroup;
                ActiveTask.Actions.Config[index].Desc.ValueCount = actionArray[index].Desc.ValueCount;
                // The Group level is rebuilt for the final list in the same order as in the first
                // pass: scalars first, then Parameter with its Value arrays, then ValueCaptionID.
                ActiveTask.Actions.Config[index].Desc.Group = new TASK_CONFIG_GROUP[actionArray[index].Desc.Group.Length];
                item = 0;
                while (item < ActiveTask.Actions.Config[index].Desc.Group.Length)
                {
                    ActiveTask.Actions.Config[index].Desc.Group[item].CaptionID = actionArray[index].Desc.Group[item].CaptionID;
                    ActiveTask.Actions.Config[index].Desc.Group[item].ParamNumChecked = actionArray[index].Desc.Group[item].ParamNumChecked;
                    ActiveTask.Actions.Config[index].Desc.Group[item].ParamNum = actionArray[index].Desc.Group[item].ParamNum;
                    ActiveTask.Actions.Config[index].Desc.Group[item].Parameter = new TASK_CONFIG_PARAM[actionArray[index].Desc.Group[item].Parameter.Length];
                    subItem = 0;
                    while (subItem < ActiveTask.Actions.Config[index].Desc.Group[item].Parameter.Length)
                    {
                        ActiveTask.Actions.Config[index].Desc.Group[item].Parameter[subItem].CaptionID = actionArray[index].Desc.Group[item].Parameter[subItem].CaptionID;
                        ActiveTask.Actions.Config[index].Desc.Group[item].Parameter[subItem].SubGroup = actionArray[index].Desc.Group[item].Parameter[subItem].SubGroup;
                        ActiveTask.Actions.Config[index].Desc.Group[item].Parameter[subItem].ParamType = actionArray[index].Desc.Group[item].Parameter[subItem].ParamType;
                        ActiveTask.Actions.Config[index].Desc.Group[item].Parameter[subItem].State = actionArray[index].Desc.Group[item].Parameter[subItem].State;
                        // The final Value arrays are allocated anew rather than taken from the
                        // temporary copy.
                        ActiveTask.Actions.Config[index].Desc.Group[item].Parameter[subItem].Value = new TASK_CONFIG_VALUE[actionArray[index].Desc.Group[item].Parameter[subItem].Value.Length];
                        valueIndex = 0;
                        while (valueIndex < ActiveTask.Actions.Config[index].Desc.Group[item].Parameter[subItem].Value.Length)
                        {
                            ActiveTask.Actions.Config[index].Desc.Group[item].Parameter[subItem].Value[valueIndex].EditorID = actionArray[index].Desc.Group[item].Parameter[subItem].Value[valueIndex].EditorID;
                            ActiveTask.Actions.Config[index].Desc.Group[item].Parameter[subItem].Value[valueIndex].Value = actionArray[index].Desc.Group[item].Parameter[subItem].Value[valueIndex].Value;
                            valueIndex++;
                        }
                        subItem++;
                    }
                    // ValueCaptionID is allocated again here, so no group in the final list shares
                    // its caption ID array with the temporary array.
                    ActiveTask.Actions.Config[index].Desc.Group[item].ValueCaptionID = new int[actionArray[index].Desc.Group[item].ValueCaptionID.Length];
                    subItem = 0;
                    while (subItem < ActiveTask.Actions.Config[index].Desc.Group[item].ValueCaptionID.Length)
                    {
                        ActiveTask.Actions.Config[index].Desc.Group[item].ValueCaptionID[subItem] = actionArray[index].Desc.Group[item].ValueCaptionID[subItem];
                        subItem++;
                    }
                    item++;
                }
                index++;
            }
            // ConfigActionCount now matches the rebuilt Config array, one less than on entry.
            ActiveTask.Desc.ConfigActionCount = ActiveTask.Actions.Config.Length;
            return true;
        }

        /// <summary>
        /// Deletes the State action at Index. The same two-pass rebuild and the same rules on
        /// StateActionCount and Index apply as for the other lists. A State action carries an ID,
        /// ActiveGroup and a Group array, and each group holds a Parameter array whose entries have
        /// a caption ID, a subgroup and a checked flag. State parameters have no nested Value
        /// array, so the copy goes one level less deep than for Config actions.
        /// </summary>
        private static bool DeleteStateTaskAction(int Index)
        {
            int index;
            int item;
            int subItem;
            int target = 0;
            // Example: StateActionCount 3 and Index 2 give a temporary length of 2. Elements 0 and
            // 1 are kept at targets 0 and 1, and element 2 is skipped.
            TASK_STATE_ACTION[] actionArray = new TASK_STATE_ACTION[ActiveTask.Desc.StateActionCount - 1];
            index = 0;
            while (index < ActiveTask.Desc.StateActionCount)
            {
                if (index != Index)
                {
                    actionArray[target].ActionDesc.Caption = ActiveTask.Actions.State[index].ActionDesc.Caption;
                    actionArray[target].ActionDesc.Queue = ActiveTask.Actions.State[index].ActionDesc.Queue;
                    actionArray[target].ActionDesc.Path = ActiveTask.Actions.State[index].ActionDesc.Path;
                    actionArray[target].ActionDesc.ExecuteType = ActiveTask.Actions.State[index].ActionDesc.ExecuteType;
                    actionArray[target].ActionDesc.WaitTimer = ActiveTask.Actions.State[index].ActionDesc.WaitTimer;
                    actionArray[target].Desc.ID = ActiveTask.Actions.State[index].Desc.ID;
                    actionArray[target].Desc.ActiveGroup = ActiveTask.Actions.State[index].Desc.ActiveGroup;
                    // Group and each group's Parameter array are allocated with the lengths of the
                    // source arrays, so both must be non-null on every kept action.
                    actionArray[target].Desc.Group = new TASK_STATE_GROUP[ActiveTask.Actions.State[index].Desc.Group.Length];
                    item = 0;
                    while (item < actionArray[target].Desc.Group.Length)
                    {
                        actionArray[target].Desc.Group[item].CaptionID = ActiveTask.Actions.State[index].Desc.Group[item].CaptionID;
                        actionArray[target].Desc.Group[item].ParamNumChecked = ActiveTask.Actions.State[index].Desc.Group[item].ParamNumChecked;
                        actionArray[target].Desc.Group[item].ParamNum = ActiveTask.Actions.State[index].Desc.Group[item].ParamNum;
                        actionArray[target].Desc.Group[item].Parameter = new TASK_STATE_PARAM[ActiveTask.Actions.State[index].Desc.Group[item].Parameter.Length];
                        subItem = 0;
                        while (subItem < actionArray[target].Desc.Group[item].Parameter.Length)
                        {
                            actionArray[target].Desc.Group[item].Parameter[subItem].CaptionID = ActiveTask.Actions.State[index].Desc.Group[item].Parameter[subItem].CaptionID;
                            actionArray[target].Desc.Group[item].Parameter[subItem].SubGroup = ActiveTask.Actions.State[index].Desc.Group[item].Parameter[subItem].SubGroup;
                            actionArray[target].Desc.Group[item].Parameter[subItem].Checked = ActiveTask.Actions.State[index].Desc.Group[item].Parameter[subItem].Checked;
                            subItem++;
                        }
                        item++;
                    }
                    target++;
                }
                index++;
            }
            // Replacing State only after the first pass keeps the task unchanged if that pass
            // throws.
            ActiveTask.Actions.State = new TASK_STATE_ACTION[actionArray.Length];
            index = 0;
            while (index < ActiveTask.Actions.State.Length)
            {
                ActiveTask.Actions.State[index].ActionDesc.Caption = actionArray[index].ActionDesc.Caption;
                ActiveTask.Actions.State[index].ActionDesc.Queue = actionArray[index].ActionDesc.Queue;
                ActiveTask.Actions.State[index].ActionDesc.Path = actionArray[index].ActionDesc.Path;
                ActiveTask.Actions.State[index].ActionDesc.ExecuteType = actionArray[index].ActionDesc.ExecuteType;
                ActiveTask.Actions.State[index].ActionDesc.WaitTimer = actionArray[index].ActionDesc.WaitTimer;
                ActiveTask.Actions.State[index].Desc.ID = actionArray[index].Desc.ID;
                ActiveTask.Actions.State[index].Desc.ActiveGroup = actionArray[index].Desc.ActiveGroup;
                // The final Group arrays are allocated again from the temporary copy's lengths, so
                // they are distinct from the temporary arrays.
                ActiveTask.Actions.State[index].Desc.Group = new TASK_STATE_GROUP[actionArray[index].Desc.Group.Length];
                item = 0;
                while (item < ActiveTask.Actions.State[index].Desc.Group.Length)
                {
                    ActiveTask.Actions.State[index].Desc.Group[item].CaptionID = actionArray[index].Desc.Group[item].CaptionID;
                    ActiveTask.Actions.State[index].Desc.Group[item].ParamNumChecked = actionArray[index].Desc.Group[item].ParamNumChecked;
                    ActiveTask.Actions.State[index].Desc.Group[item].ParamNum = actionArray[index].Desc.Group[item].ParamNum;
                    ActiveTask.Actions.State[index].Desc.Group[item].Parameter = new TASK_STATE_PARAM[actionArray[index].Desc.Group[item].Parameter.Length];
                    subItem = 0;
                    while (subItem < ActiveTask.Actions.State[index].Desc.Group[item].Parameter.Length)
                    {
                        ActiveTask.Actions.State[index].Desc.Group[item].Parameter[subItem].CaptionID = actionArray[index].Desc.Group[item].Parameter[subItem].CaptionID;
                        ActiveTask.Actions.State[index].Desc.Group[item].Parameter[subItem].SubGroup = actionArray[index].Desc.Group[item].Parameter[subItem].SubGroup;
                        ActiveTask.Actions.State[index].Desc.Group[item].Parameter[subItem].Checked = actionArray[index].Desc.Group[item].Parameter[subItem].Checked;
                        subItem++;
                    }
                    item++;
                }
                index++;
            }
            // StateActionCount is brought back in line with the length of the rebuilt State array.
            ActiveTask.Desc.StateActionCount = ActiveTask.Actions.State.Length;
            return true;
        }
    }
}
