/*
 * Maintains and validates the action lists held in the static ActiveTask. It removes a data or
 * journal action, and it renumbers or swaps the Queue values that order actions across all eight
 * lists (Session, DT, Info, Command, Config, State, Data, Journal). It also checks a stored action
 * against the structure cMain holds for a device. Checking goes through one dispatcher that bounds
 * Index and calls a per-type checker; with FillMain set, that checker first reloads and resets
 * cMain's structure for DeviceID. FillMainStruct runs that loading check and copies the stored
 * user values into cMain only when the check passes. The methods share state only through
 * ActiveTask and cMain, so their results depend on what those currently hold.
 */
namespace AdminTools
{
    public partial class cTask
    {
        /// <summary>
        /// Removes the data action at Index from ActiveTask.Actions.Data in two passes. The first
        /// pass copies every other action into NewAction. The second copies NewAction back into a
        /// freshly allocated live array. DataActionCount is then set to the new length. Queue
        /// values of the remaining actions are not changed here; MoveUpTaskActionQueue is the
        /// method that closes such gaps across all lists. The method always returns true.
        /// </summary>
        private static bool DeleteDataTaskAction(int Index)
        {
            int i, j;
            // Num is the next free slot in NewAction and advances only for kept actions, so the
            // survivors keep their relative order. Example: with a count of 4 and Index 1, items
            // 0, 2 and 3 land in slots 0, 1 and 2, and Num ends at 3.
            int Num = 0;

            // Precondition: DataActionCount is at least 1 and Index lies in 0..DataActionCount-1.
            // With a count of 0 the requested size is -1 and the allocation throws. With Index
            // outside the range nothing is skipped, so the loop tries to place count items into
            // count-1 slots and throws on the last write.
            TASK_DATA_ACTION[] NewAction = new TASK_DATA_ACTION[ActiveTask.Desc.DataActionCount - 1];

            // The loop runs to the stored DataActionCount, not Data.Length, so Data must hold at
            // least that many elements; the count update at the end keeps the two equal.
            for (i = 0; i < ActiveTask.Desc.DataActionCount; i++)
            {
                if (i != Index)
                {
                    // Assigning a whole element would leave the new element referring to the same
                    // AP, MC and Tariff arrays as the old one. The field-by-field copy below, with
                    // newly allocated item arrays, keeps the two lists fully separate.
                    NewAction[Num].ActionDesc.Caption = ActiveTask.Actions.Data[i].ActionDesc.Caption;
                    NewAction[Num].ActionDesc.Queue = ActiveTask.Actions.Data[i].ActionDesc.Queue;
                    NewAction[Num].ActionDesc.Path = ActiveTask.Actions.Data[i].ActionDesc.Path;
                    NewAction[Num].ActionDesc.ExecuteType = ActiveTask.Actions.Data[i].ActionDesc.ExecuteType;
                    NewAction[Num].ActionDesc.WaitTimer = ActiveTask.Actions.Data[i].ActionDesc.WaitTimer;
                    NewAction[Num].Desc.ID = ActiveTask.Actions.Data[i].Desc.ID;
                    NewAction[Num].Desc.FixedTypes = ActiveTask.Actions.Data[i].Desc.FixedTypes;
                    NewAction[Num].Desc.ValType = ActiveTask.Actions.Data[i].Desc.ValType;
                    NewAction[Num].Desc.PeriodType = ActiveTask.Actions.Data[i].Desc.PeriodType;
                    NewAction[Num].Desc.PeriodCount = ActiveTask.Actions.Data[i].Desc.PeriodCount;
                    NewAction[Num].Desc.DeepPeriodType = ActiveTask.Actions.Data[i].Desc.DeepPeriodType;
                    NewAction[Num].Desc.DeepPeriodCount = ActiveTask.Actions.Data[i].Desc.DeepPeriodCount;
                    NewAction[Num].Desc.ExecuteSetting = ActiveTask.Actions.Data[i].Desc.ExecuteSetting;

                    // Each item array is reallocated at the source length and filled element by
                    // element. Only Checked, CaptionID and ID of each item are carried over, and
                    // an empty source array yields an empty copy.
                    NewAction[Num].Desc.AP = new TASK_DATA_ITEM[ActiveTask.Actions.Data[i].Desc.AP.Length];
                    for (j = 0; j < NewAction[Num].Desc.AP.Length; j++)
                    {
                        NewAction[Num].Desc.AP[j].Checked = ActiveTask.Actions.Data[i].Desc.AP[j].Checked;
                        NewAction[Num].Desc.AP[j].CaptionID = ActiveTask.Actions.Data[i].Desc.AP[j].CaptionID;
                        NewAction[Num].Desc.AP[j].ID = ActiveTask.Actions.Data[i].Desc.AP[j].ID;
                    }

                    NewAction[Num].Desc.MC = new TASK_DATA_ITEM[ActiveTask.Actions.Data[i].Desc.MC.Length];
                    for (j = 0; j < NewAction[Num].Desc.MC.Length; j++)
                    {
                        NewAction[Num].Desc.MC[j].Checked = ActiveTask.Actions.Data[i].Desc.MC[j].Checked;
                        NewAction[Num].Desc.MC[j].CaptionID = ActiveTask.Actions.Data[i].Desc.MC[j].CaptionID;
                        NewAction[Num].Desc.MC[j].ID = ActiveTask.Actions.Data[i].Desc.MC[j].ID;
                    }

                    NewAction[Num].Desc.Tariff = new TASK_DATA_ITEM[ActiveTask.Actions.Data[i].Desc.Tariff.Length];
                    for (j = 0; j < NewAction[Num].Desc.Tariff.Length; j++)
                    {
                        NewAction[Num].Desc.Tariff[j].Checked = ActiveTask.Actions.Data[i].Desc.Tariff[j].Checked;
                        NewAction[Num].Desc.Tariff[j].CaptionID = ActiveTask.Actions.Data[i].Desc.Tariff[j].CaptionID;
                        NewAction[Num].Desc.Tariff[j].ID = ActiveTask.Actions.Data[i].Desc.Tariff[j].ID;
                    }

                    Num++;
                }
            }

            // The live array is replaced by a new one of the reduced length. Every field is copied
            // back from NewAction, again into freshly allocated AP, MC and Tariff arrays, so
            // nothing in the live list refers to NewAction's arrays.
            ActiveTask.Actions.Data = new TASK_DATA_ACTION[NewAction.Length];
            for (i = 0; i < ActiveTask.Actions.Data.Length; i++)
            {
                ActiveTask.Actions.Data[i].ActionDesc.Caption = NewAction[i].ActionDesc.Caption;
                ActiveTask.Actions.Data[i].ActionDesc.Queue = NewAction[i].ActionDesc.Queue;
                ActiveTask.Actions.Data[i].ActionDesc.Path = NewAction[i].ActionDesc.Path;
                ActiveTask.Actions.Data[i].ActionDesc.ExecuteType = NewAction[i].ActionDesc.ExecuteType;
                ActiveTask.Actions.Data[i].ActionDesc.WaitTimer = NewAction[i].ActionDesc.WaitTimer;
                ActiveTask.Actions.Data[i].Desc.ID = NewAction[i].Desc.ID;
                ActiveTask.Actions.Data[i].Desc.FixedTypes = NewAction[i].Desc.FixedTypes;
                ActiveTask.Actions.Data[i].Desc.ValType = NewAction[i].Desc.ValType;
                ActiveTask.Actions.Data[i].Desc.PeriodType = NewAction[i].Desc.PeriodType;
                ActiveTask.Actions.Data[i].Desc.PeriodCount = NewAction[i].Desc.PeriodCount;
                ActiveTask.Actions.Data[i].Desc.DeepPeriodType = NewAction[i].Desc.DeepPeriodType;
                ActiveTask.Actions.Data[i].Desc.DeepPeriodCount = NewAction[i].Desc.DeepPeriodCount;
                ActiveTask.Actions.Data[i].Desc.ExecuteSetting = NewAction[i].Desc.ExecuteSetting;

                ActiveTask.Actions.Data[i].Desc.AP = new TASK_DATA_ITEM[NewAction[i].Desc.AP.Length];
                for (j = 0; j < ActiveTask.Actions.Data[i].Desc.AP.Length; j++)
                {
                    ActiveTask.Actions.Data[i].Desc.AP[j].Checked = NewAction[i].Desc.AP[j].Checked;
                    ActiveTask.Actions.Data[i].Desc.AP[j].CaptionID = NewAction[i].Desc.AP[j].CaptionID;
                    ActiveTask.Actions.Data[i].Desc.AP[j].ID = NewAction[i].Desc.AP[j].ID;
                }

                ActiveTask.Actions.Data[i].Desc.MC = new TASK_DATA_ITEM[NewAction[i].Desc.MC.Length];
                for (j = 0; j < ActiveTask.Actions.Data[i].Desc.MC.Length; j++)
                {
                    ActiveTask.Actions.Data[i].Desc.MC[j].Checked = NewAction[i].Desc.MC[j].Checked;
                    ActiveTask.Actions.Data[i].Desc.MC[j].CaptionID = NewAction[i].Desc.MC[j].CaptionID;
                    ActiveTask.Actions.Data[i].Desc.MC[j].ID = NewAction[i].Desc.MC[j].ID;
                }

                ActiveTask.Actions.Data[i].Desc.Tariff = new TASK_DATA_ITEM[NewAction[i].Desc.Tariff.Length];
                for (j = 0; j < ActiveTask.Actions.Data[i].Desc.Tariff.Length; j++)
                {
                    ActiveTask.Actions.Data[i].Desc.Tariff[j].Checked = NewAction[i].Desc.Tariff[j].Checked;
                    ActiveTask.Actions.Data[i].Desc.Tariff[j].CaptionID = NewAction[i].Desc.Tariff[j].CaptionID;
                    ActiveTask.Actions.Data[i].Desc.Tariff[j].ID = NewAction[i].Desc.Tariff[j].ID;
                }
            }

            // Keeps the count in step with the array; the loop bound and array size in the next
            // delete depend on it. Example: 4 becomes 3.
            ActiveTask.Desc.DataActionCount = ActiveTask.Actions.Data.Length;

            return true;
        }
        /// <summary>
        /// Journal counterpart of DeleteDataTaskAction. It rebuilds ActiveTask.Actions.Journal
        /// without the action at Index through a temporary array, deep-copies each Source array and
        /// updates JournalActionCount. It leaves Queue values of the other actions as they were and
        /// always returns true.
        /// </summary>
        private static bool DeleteJournalTaskAction(int Index)
        {
            int i, j;
            int Num = 0;

            // Same precondition as the data variant: JournalActionCount must be at least 1 and
            // Index within 0..JournalActionCount-1. Otherwise the allocation or the final write
            // into NewAction throws.
            TASK_JOURNAL_ACTION[] NewAction = new TASK_JOURNAL_ACTION[ActiveTask.Desc.JournalActionCount - 1];

            for (i = 0; i < ActiveTask.Desc.JournalActionCount; i++)
            {
                if (i != Index)
                {
                    NewAction[Num].ActionDesc.Caption = ActiveTask.Actions.Journal[i].ActionDesc.Caption;
                    NewAction[Num].ActionDesc.Queue = ActiveTask.Actions.Journal[i].ActionDesc.Queue;
                    NewAction[Num].ActionDesc.Path = ActiveTask.Actions.Journal[i].ActionDesc.Path;
                    NewAction[Num].ActionDesc.ExecuteType = ActiveTask.Actions.Journal[i].ActionDesc.ExecuteType;
                    NewAction[Num].ActionDesc.WaitTimer = ActiveTask.Actions.Journal[i].ActionDesc.WaitTimer;
                    NewAction[Num].Desc.ID = ActiveTask.Actions.Journal[i].Desc.ID;
                    NewAction[Num].Desc.DeepPeriodType = ActiveTask.Actions.Journal[i].Desc.DeepPeriodType;
                    NewAction[Num].Desc.DeepPeriodCount = ActiveTask.Actions.Journal[i].Desc.DeepPeriodCount;

                    // Source entries are copied into a new array, carrying over only Checked,
                    // CaptionID and ID, so the copy shares no array with the old journal action.
                    NewAction[Num].Desc.Source = new TASK_JOURNAL_SOURCE[ActiveTask.Actions.Journal[i].Desc.Source.Length];
                    for (j = 0; j < NewAction[Num].Desc.Source.Length; j++)
                    {
                        NewAction[Num].Desc.Source[j].Checked = ActiveTask.Actions.Journal[i].Desc.Source[j].Checked;
                        NewAction[Num].Desc.Source[j].CaptionID = ActiveTask.Actions.Journal[i].Desc.Source[j].CaptionID;
                        NewAction[Num].Desc.Source[j].ID = ActiveTask.Actions.Journal[i].Desc.Source[j].ID;
                    }

                    Num++;
                }
            }

            // Second pass: the live journal array is replaced with one of the reduced length and
            // refilled from NewAction, with new Source arrays.
            ActiveTask.Actions.Journal = new TASK_JOURNAL_ACTION[NewAction.Length];
            for (i = 0; i < ActiveTask.Actions.Journal.Length; i++)
            {
                ActiveTask.Actions.Journal[i].ActionDesc.Caption = NewAction[i].ActionDesc.Caption;
                ActiveTask.Actions.Journal[i].ActionDesc.Queue = NewAction[i].ActionDesc.Queue;
                ActiveTask.Actions.Journal[i].ActionDesc.Path = NewAction[i].ActionDesc.Path;
                ActiveTask.Actions.Journal[i].ActionDesc.ExecuteType = NewAction[i].ActionDesc.ExecuteType;
                ActiveTask.Actions.Journal[i].ActionDesc.WaitTimer = NewAction[i].ActionDesc.WaitTimer;
                ActiveTask.Actions.Journal[i].Desc.ID = NewAction[i].Desc.ID;
                ActiveTask.Actions.Journal[i].Desc.DeepPeriodType = NewAction[i].Desc.DeepPeriodType;
                ActiveTask.Actions.Journal[i].Desc.DeepPeriodCount = NewAction[i].Desc.DeepPeriodCount;

                ActiveTask.Actions.Journal[i].Desc.Source = new TASK_JOURNAL_SOURCE[NewAction[i].Desc.Source.Length];
                for (j = 0; j < ActiveTask.Actions.Journal[i].Desc.Source.Length; j++)
                {
                    ActiveTask.Actions.Journal[i].Desc.Source[j].Checked = NewAction[i].Desc.Source[j].Checked;
                    ActiveTask.Actions.Journal[i].Desc.Source[j].CaptionID = NewAction[i].Desc.Source[j].CaptionID;
                    ActiveTask.Actions.Journal[i].Desc.Source[j].ID = NewAction[i].Desc.Source[j].ID;
                }
            }

            // Keeps JournalActionCount equal to the array length that later loops and deletes rely
            // on.
            ActiveTask.Desc.JournalActionCount = ActiveTask.Actions.Journal.Length;

            return true;
        }

        /// <summary>
        /// Decrements the Queue of every action, in each of the eight action lists, whose Queue is
        /// greater than StartQueue. This closes the gap left when the action holding StartQueue is
        /// removed. Example: remaining queues 1, 3 and 4 with StartQueue 2 become 1, 2 and 3.
        /// Actions at or below StartQueue keep their value. Only values above StartQueue are
        /// decremented, so each is at least 1 and the subtraction cannot go below zero. Each list
        /// array must be non-null, since every loop reads its Length.
        /// </summary>
        public static void MoveUpTaskActionQueue(uint StartQueue)
        {
            int i;

            // Every list is scanned because queue numbers form a single order shared by all action
            // types, not a separate order per list.
            for (i = 0; i < ActiveTask.Actions.Session.Length; i++)
            {
                if (ActiveTask.Actions.Session[i].ActionDesc.Queue > StartQueue)
                {
                    ActiveTask.Actions.Session[i].ActionDesc.Queue = (uint)(ActiveTask.Actions.Session[i].ActionDesc.Queue - 1);
                }
            }

            for (i = 0; i < ActiveTask.Actions.DT.Length; i++)
            {
                if (ActiveTask.Actions.DT[i].ActionDesc.Queue > StartQueue)
                {
                    ActiveTask.Actions.DT[i].ActionDesc.Queue = (uint)(ActiveTask.Actions.DT[i].ActionDesc.Queue - 1);
                }
            }

            for (i = 0; i < ActiveTask.Actions.Info.Length; i++)
            {
                if (ActiveTask.Actions.Info[i].ActionDesc.Queue > StartQueue)
                {
                    ActiveTask.Actions.Info[i].ActionDesc.Queue = (uint)(ActiveTask.Actions.Info[i].ActionDesc.Queue - 1);
                }
            }

            for (i = 0; i < ActiveTask.Actions.Command.Length; i++)
            {
                if (ActiveTask.Actions.Command[i].ActionDesc.Queue > StartQueue)
                {
                    ActiveTask.Actions.Command[i].ActionDesc.Queue = (uint)(ActiveTask.Actions.Command[i].ActionDesc.Queue - 1);
                }
            }

            for (i = 0; i < ActiveTask.Actions.Config.Length; i++)
            {
                if (ActiveTask.Actions.Config[i].ActionDesc.Queue > StartQueue)
                {
                    ActiveTask.Actions.Config[i].ActionDesc.Queue = (uint)(ActiveTask.Actions.Config[i].ActionDesc.Queue - 1);
                }
            }

            for (i = 0; i < ActiveTask.Actions.State.Length; i++)
            {
                if (ActiveTask.Actions.State[i].ActionDesc.Queue > StartQueue)
                {
                    ActiveTask.Actions.State[i].ActionDesc.Queue = (uint)(ActiveTask.Actions.State[i].ActionDesc.Queue - 1);
                }
            }

            // Data and Journal are the lists shrunk by the delete methods above; their survivors
            // are renumbered by the same rule as every other list.
            for (i = 0; i < ActiveTask.Actions.Data.Length; i++)
            {
                if (ActiveTask.Actions.Data[i].ActionDesc.Queue > StartQueue)
                {
                    ActiveTask.Actions.Data[i].ActionDesc.Queue = (uint)(ActiveTask.Actions.Data[i].ActionDesc.Queue - 1);
                }
            }

            for (i = 0; i < ActiveTask.Actions.Journal.Length; i++)
            {
                if (ActiveTask.Actions.Journal[i].ActionDesc.Queue > StartQueue)
                {
                    ActiveTask.Actions.Journal[i].ActionDesc.Queue = (uint)(ActiveTask.Actions.Journal[i].ActionDesc.Queue - 1);
                }
            }
        }

        /// <summary>
        /// Swaps the queue positions of two actions, which may be of different types. Each
        /// QUEUE_ACTION_DESC picks an action by ActionType and by ActionIndex into the matching
        /// list. Its Reserved value is written into the other action's Queue. Example: source
        /// Reserved 3 and destination Reserved 5 leave the source action with Queue 5 and the
        /// destination with Queue 3. An ActionType that matches no case writes nothing for that
        /// side.
        /// </summary>
        public static void ChangeActionQueue(QUEUE_ACTION_DESC SourceAction, QUEUE_ACTION_DESC DestAction)
        {
            switch (SourceAction.ActionType)
            {
                case (byte)TASK_ACTION_TYPE.TASK_ACTION_SESSION:
                    {
                        // ActionIndex is not bound-checked in any case, so an index past the end
                        // of the chosen list throws.
                        ActiveTask.Actions.Session[SourceAction.ActionIndex].ActionDesc.Queue = DestAction.Reserved;
                        break;
                    }
                case (byte)TASK_ACTION_TYPE.TASK_ACTION_DT_WORK:
                    {
                        ActiveTask.Actions.DT[SourceAction.ActionIndex].ActionDesc.Queue = DestAction.Reserved;
                        break;
                    }
                case (byte)TASK_ACTION_TYPE.TASK_ACTION_GET_INFO:
                    {
                        ActiveTask.Actions.Info[SourceAction.ActionIndex].ActionDesc.Queue = DestAction.Reserved;
                        break;
                    }
                case (byte)TASK_ACTION_TYPE.TASK_ACTION_SEND_COMMAND:
                    {
                        ActiveTask.Actions.Command[SourceAction.ActionIndex].ActionDesc.Queue = DestAction.Reserved;
                        break;
                    }
                case (byte)TASK_ACTION_TYPE.TASK_ACTION_CONFIG_READ:
                    {
                        ActiveTask.Actions.Config[SourceAction.ActionIndex].ActionDesc.Queue = DestAction.Reserved;
                        break;
                    }
                case (byte)TASK_ACTION_TYPE.TASK_ACTION_STATE_READ:
                    {
                        ActiveTask.Actions.State[SourceAction.ActionIndex].ActionDesc.Queue = DestAction.Reserved;
                        break;
                    }
                case (byte)TASK_ACTION_TYPE.TASK_ACTION_GET_DATA:
                    {
                        ActiveTask.Actions.Data[SourceAction.ActionIndex].ActionDesc.Queue = DestAction.Reserved;
                        break;
                    }
                case (byte)TASK_ACTION_TYPE.TASK_ACTION_GET_JOURNAL:
                    {
                        ActiveTask.Actions.Journal[SourceAction.ActionIndex].ActionDesc.Queue = DestAction.Reserved;
                        break;
                    }
            }

            // The destination is written after the source. If both descriptors name the same
            // action, its Queue ends as SourceAction.Reserved.
            switch (DestAction.ActionType)
            {
                case (byte)TASK_ACTION_TYPE.TASK_ACTION_SESSION:
                    {
                        ActiveTask.Actions.Session[DestAction.ActionIndex].ActionDesc.Queue = SourceAction.Reserved;
                        break;
                    }
                case (byte)TASK_ACTION_TYPE.TASK_ACTION_DT_WORK:
                    {
                        ActiveTask.Actions.DT[DestAction.ActionIndex].ActionDesc.Queue = SourceAction.Reserved;
                        break;
                    }
                case (byte)TASK_ACTION_TYPE.TASK_ACTION_GET_INFO:
                    {
                        ActiveTask.Actions.Info[DestAction.ActionIndex].ActionDesc.Queue = SourceAction.Reserved;
                        break;
                    }
                case (byte)TASK_ACTION_TYPE.TASK_ACTION_SEND_COMMAND:
                    {
                        ActiveTask.Actions.Command[DestAction.ActionIndex].ActionDesc.Queue = SourceAction.Reserved;
                        break;
                    }
                case (byte)TASK_ACTION_TYPE.TASK_ACTION_CONFIG_READ:
                    {
                        ActiveTask.Actions.Config[DestAction.ActionIndex].ActionDesc.Queue = SourceAction.Reserved;
                        break;
                    }
                case (byte)TASK_ACTION_TYPE.TASK_ACTION_STATE_READ:
                    {
                        ActiveTask.Actions.State[DestAction.ActionIndex].ActionDesc.Queue = SourceAction.Reserved;
                        break;
                    }
                case (byte)TASK_ACTION_TYPE.TASK_ACTION_GET_DATA:
                    {
                        ActiveTask.Actions.Data[DestAction.ActionIndex].ActionDesc.Queue = SourceAction.Reserved;
                        break;
                    }
                case (byte)TASK_ACTION_TYPE.TASK_ACTION_GET_JOURNAL:
                    {
                        ActiveTask.Actions.Journal[DestAction.ActionIndex].ActionDesc.Queue = SourceAction.Reserved;
                        break;
                    }
            }

        }

        /// <summary>
        /// Decides whether the stored action of the given type at Index still matches the structure
        /// known for the device, by dispatching to a per-type checker. It returns false when
        /// ActionType matches no case or when Index is not below the length of the matching list; a
        /// negative Index is not filtered here. With FillMain true, the checker first loads and
        /// resets cMain's structure for DeviceID. With FillMain false, it compares against whatever
        /// cMain already holds. The Session and DT checkers take no DeviceID.
        /// </summary>
        public static bool CheckTaskAction(byte ActionType, int Index, bool FillMain, int DeviceID)
        {
            bool RetVal = false;

            // The wait cursor covers the time a checker may spend loading device structures. Every
            // case breaks to the reset below, so a normal return always restores the Default
            // cursor.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            switch (ActionType)
            {
                case (byte)TASK_ACTION_TYPE.TASK_ACTION_SESSION:
                    {
                        if (Index < ActiveTask.Actions.Session.Length)
                        {
                            RetVal = CheckSessionTaskAction(Index, FillMain);
                        }
                        break;
                    }
                case (byte)TASK_ACTION_TYPE.TASK_ACTION_DT_WORK:
                    {
                        if (Index < ActiveTask.Actions.DT.Length)
                        {
                            RetVal = CheckDTTaskAction(Index, FillMain);
                        }
                        break;
                    }
                case (byte)TASK_ACTION_TYPE.TASK_ACTION_GET_INFO:
                    {
                        if (Index < ActiveTask.Actions.Info.Length)
                        {
                            RetVal = CheckInfoTaskAction(Index, FillMain, DeviceID);
                        }
                        break;
                    }
                case (byte)TASK_ACTION_TYPE.TASK_ACTION_SEND_COMMAND:
                    {
                        if (Index < ActiveTask.Actions.Command.Length)
                        {
                            RetVal = CheckCommandTaskAction(Index, FillMain, DeviceID);
                        }
                        break;
                    }
                case (byte)TASK_ACTION_TYPE.TASK_ACTION_CONFIG_READ:
                    {
                        if (Index < ActiveTask.Actions.Config.Length)
                        {
                            RetVal = CheckConfigTaskAction(Index, FillMain, DeviceID);
                        }
                        break;
                    }
                case (byte)TASK_ACTION_TYPE.TASK_ACTION_STATE_READ:
                    {
                        if (Index < ActiveTask.Actions.State.Length)
                        {
                            RetVal = CheckStateTaskAction(Index, FillMain, DeviceID);
                        }
                        break;
                    }
                case (byte)TASK_ACTION_TYPE.TASK_ACTION_GET_DATA:
                    {
                        if (Index < ActiveTask.Actions.Data.Length)
                        {
                            RetVal = CheckDataTaskAction(Index, FillMain, DeviceID);
                        }
                        break;
                    }
                case (byte)TASK_ACTION_TYPE.TASK_ACTION_GET_JOURNAL:
                    {
                        if (Index < ActiveTask.Actions.Journal.Length)
                        {
                            RetVal = CheckJournalTaskAction(Index, FillMain, DeviceID);
                        }
                        break;
                    }
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            return RetVal;
        }

        /// <summary>
        /// Session actions are not compared with any device structure and always pass. As a result,
        /// FillMainStruct proceeds for any in-range session Index.
        /// </summary>
        private static bool CheckSessionTaskAction(int Index, bool FillMain)
        {
            return true;
        }
        /// <summary>
        /// DT actions likewise always pass, so CheckTaskAction returns true for any DT Index below
        /// the list length.
        /// </summary>
        private static bool CheckDTTaskAction(int Index, bool FillMain)
        {
            return true;
        }
        /// <summary>
        /// With FillMain set, initialises cMain's info structure and loads it for DeviceID; a
        /// nonzero load result means no match. Without FillMain, Res stays 0 and the comparison
        /// uses the current cMain.Info. Stored items must equal cMain.Info.Items in count and in
        /// CaptionID at each position. Order matters, so the same captions in another order fail.
        /// Item State values are not compared; they are what FillMainInfoStruct later copies.
        /// </summary>
        private static bool CheckInfoTaskAction(int Index, bool FillMain, int DeviceID)
        {
            int i;
            int Res = 0;

            if (FillMain)
            {
                cMain.InfoStructInit();
                Res = cMain.LoadInfoStruct(DeviceID);
            }

            if (Res == 0)
            {
                if (FillMain)
                {
                    // The reset runs only after a successful load and before the comparison, so
                    // both the comparison and any fill that follows work on the reset structure.
                    cMain.ResetInfoStruct();
                }
                // Length is checked before the loop, so indexing cMain.Info.Items by stored
                // positions stays in range.
                if (ActiveTask.Actions.Info[Index].Desc.Items.Length == cMain.Info.Items.Length)
                {
                    for (i = 0; i < ActiveTask.Actions.Info[Index].Desc.Items.Length; i++)
                    {
                        if (
                            ActiveTask.Actions.Info[Index].Desc.Items[i].CaptionID != cMain.Info.Items[i].CaptionID)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Loads cMain's command structure for DeviceID and the stored command Desc.ID when
        /// FillMain is set, then resets it. The check passes only if both conditions hold. First,
        /// the editor lists are equal in length and every pair passes cMain.CheckEditor. Second,
        /// the Value lists are equal in length with the same CaptionID and EditorID at each
        /// position. The Value field of each entry is not compared, since FillMainCommandStruct
        /// copies it.
        /// </summary>
        private static bool CheckCommandTaskAction(int Index, bool FillMain, int DeviceID)
        {
            int i;
            int Res = 0;

            if (FillMain)
            {
                cMain.CommandStructInit();
                Res = cMain.LoadCommandStruct(DeviceID, ActiveTask.Actions.Command[Index].Desc.ID);
            }

            if (Res == 0)
            {
                if (FillMain)
                {
                    cMain.ResetCommandStruct();
                }
                // Editors are compared pairwise by position; the first pair rejected by
                // CheckEditor ends the check.
                if (ActiveTask.Actions.Command[Index].Desc.Editor.Length == cMain.CommandEditor.Length)
                {
                    for (i = 0; i < ActiveTask.Actions.Command[Index].Desc.Editor.Length; i++)
                    {
                        if (!cMain.CheckEditor(ActiveTask.Actions.Command[Index].Desc.Editor[i], cMain.CommandEditor[i]))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }

                // This stage is reached only after every editor pair has passed; a single
                // differing CaptionID or EditorID at any position fails the action.
                if (ActiveTask.Actions.Command[Index].Desc.Value.Length == cMain.Command.Value.Length)
                {
                    for (i = 0; i < ActiveTask.Actions.Command[Index].Desc.Value.Length; i++)
                    {
                        if (ActiveTask.Actions.Command[Index].Desc.Value[i].CaptionID != cMain.Command.Value[i].CaptionID)
                        {
                            return false;
                        }
                        if (ActiveTask.Actions.Command[Index].Desc.Value[i].EditorID != cMain.Command.Value[i].EditorID)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Loads cMain's config structure for DeviceID and the stored Desc.ID when FillMain is set,
        /// then resets it. It then compares four levels: the editor list, through CheckEditor;
        /// ValueCount; each group's CaptionID; and each parameter's CaptionID, SubGroup, ParamType
        /// and the EditorID of every value. Last, each group's ValueCaptionID list is compared
        /// element by element. A length difference at any level, or the first differing field,
        /// returns false.
        /// </summary>
        private static bool CheckConfigTaskAction(int Index, bool FillMain, int DeviceID)
        {
            int i, j, k;
            int Res = 0;

            if (FillMain)
            {
                cMain.ConfigStructInit();
                Res = cMain.LoadConfigStruct(DeviceID, ActiveTask.Actions.Config[Index].Desc.ID);
            }

            if (Res == 0)
            {
                if (FillMain)
                {
                    cMain.ResetConfigStruct(0);
                }

                if (ActiveTask.Actions.Config[Index].Desc.Editor.Length == cMain.Editor.Length)
                {
                    for (i = 0; i < ActiveTask.Actions.Config[Index].Desc.Editor.Length; i++)
                    {
                        if (!cMain.CheckEditor(ActiveTask.Actions.Config[Index].Desc.Editor[i], cMain.Editor[i]))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }

                // ValueCount is compared as a plain number, separately from the lengths of the
                // per-parameter Value arrays checked further down.
                if (ActiveTask.Actions.Config[Index].Desc.ValueCount != cMain.Config.ValueCount)
                {
                    return false;
                }

                if (ActiveTask.Actions.Config[Index].Desc.Group.Length == cMain.Config.Group.Length)
                {
                    for (i = 0; i < ActiveTask.Actions.Config[Index].Desc.Group.Length; i++)
                    {
                        if (ActiveTask.Actions.Config[Index].Desc.Group[i].CaptionID != cMain.Config.Group[i].CaptionID)
                        {
                            return false;
                        }

                        // Parameters are matched by position within the group, so a reordering
                        // inside a group counts as a mismatch even if every parameter still
                        // exists.
                        if (ActiveTask.Actions.Config[Index].Desc.Group[i].Parameter.Length == cMain.Config.Group[i].Parameter.Length)
                        {
                            for (j = 0; j < ActiveTask.Actions.Config[Index].Desc.Group[i].Parameter.Length; j++)
                            {
                                if (ActiveTask.Actions.Config[Index].Desc.Group[i].Parameter[j].CaptionID != cMain.Config.Group[i].Parameter[j].CaptionID)
                                {
                                    return false;
                                }

                                if (ActiveTask.Actions.Config[Index].Desc.Group[i].Parameter[j].SubGroup != cMain.Config.Group[i].Parameter[j].SubGroup)
                                {
                                    return false;
                                }

                                if (ActiveTask.Actions.Config[Index].Desc.Group[i].Parameter[j].ParamType != cMain.Config.Group[i].Parameter[j].ParamType)
                                {
                                    return false;
                                }

                                // Only each value's EditorID is compared, so stored values that
                                // differ from the device's current ones still pass.
                                if (ActiveTask.Actions.Config[Index].Desc.Group[i].Parameter[j].Value.Length == cMain.Config.Group[i].Parameter[j].Value.Length)
                                {
                                    for (k = 0; k < ActiveTask.Actions.Config[Index].Desc.Group[i].Parameter[j].Value.Length; k++)
                                    {
                                        if (ActiveTask.Actions.Config[Index].Desc.Group[i].Parameter[j].Value[k].EditorID != cMain.Config.Group[i].Parameter[j].Value[k].EditorID)
                                        {
                                            return false;
                                        }
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }

                        // ValueCaptionID entries are compared directly with !=, position by
                        // position, after all parameters of the group have passed.
                        if (ActiveTask.Actions.Config[Index].Desc.Group[i].ValueCaptionID.Length == cMain.Config.Group[i].ValueCaptionID.Length)
                        {
                            for (j = 0; j < ActiveTask.Actions.Config[Index].Desc.Group[i].ValueCaptionID.Length; j++)
                            {
                                if (ActiveTask.Actions.Config[Index].Desc.Group[i].ValueCaptionID[j] != cMain.Config.Group[i].ValueCaptionID[j])
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }

                    }

                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Lighter form of the config check. When FillMain is set, it loads the state structure for
        /// DeviceID and the stored Desc.ID and resets it. It then requires the same number of
        /// groups with equal CaptionID, and in each group the same number of parameters with equal
        /// CaptionID and SubGroup at each position. No editors, types or values are compared.
        /// </summary>
        private static bool CheckStateTaskAction(int Index, bool FillMain, int DeviceID)
        {
            int i, k;
            int Res = 0;

            if (FillMain)
            {
                cMain.StateStructInit();
                Res = cMain.LoadStateStruct(DeviceID, ActiveTask.Actions.State[Index].Desc.ID);
            }

            if (Res == 0)
            {
                if (FillMain)
                {
                    cMain.ResetStateStruct(0);
                }

                if (ActiveTask.Actions.State[Index].Desc.Group.Length == cMain.State.Group.Length)
                {
                    for (i = 0; i < ActiveTask.Actions.State[Index].Desc.Group.Length; i++)
                    {
                        if (ActiveTask.Actions.State[Index].Desc.Group[i].CaptionID != cMain.State.Group[i].CaptionID)
                        {
                            return false;
                        }

                        if (ActiveTask.Actions.State[Index].Desc.Group[i].Parameter.Length == cMain.State.Group[i].Parameter.Length)
                        {
                            for (k = 0; k < ActiveTask.Actions.State[Index].Desc.Group[i].Parameter.Length; k++)
                            {
                                if (ActiveTask.Actions.State[Index].Desc.Group[i].Parameter[k].CaptionID != cMain.State.Group[i].Parameter[k].CaptionID)
                                {
                                    return false;
                                }

                                if (ActiveTask.Actions.State[Index].Desc.Group[i].Parameter[k].SubGroup != cMain.State.Group[i].Parameter[k].SubGroup)
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }

                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Loads cMain's data structure for DeviceID and the stored Desc.ID when FillMain is set,
        /// then resets it. It compares the fixed-type settings, when the device's structure has
        /// them, and then the AP, MC and Tariff lists. DeepPeriodType, DeepPeriodCount and
        /// ExecuteSetting are never compared.
        /// </summary>
        private static bool CheckDataTaskAction(int Index, bool FillMain, int DeviceID)
        {
            int i;
            int Res = 0;

            if (FillMain)
            {
                cMain.DataStructInit();
                Res = cMain.LoadDataStruct(DeviceID, ActiveTask.Actions.Data[Index].Desc.ID);
            }

            if (Res == 0)
            {
                if (FillMain)
                {
                    cMain.ResetDataStruct(0);
                }

                // The fixed-type fields are compared only when the device's structure has
                // FixedTypes set. The stored action must then also have FixedTypes set and equal
                // ValType, PeriodType and PeriodCount. When the device's flag is false, the stored
                // values are ignored. Example: device FixedTypes false and stored FixedTypes true
                // with any period still passes this stage.
                if (cMain.Data.FixedTypes)
                {
                    if (ActiveTask.Actions.Data[Index].Desc.FixedTypes != cMain.Data.FixedTypes)
                    {
                        return false;
                    }
                    if (ActiveTask.Actions.Data[Index].Desc.ValType != cMain.Data.ValType)
                    {
                        return false;
                    }
                    if (ActiveTask.Actions.Data[Index].Desc.PeriodType != cMain.Data.PeriodType)
                    {
                        return false;
                    }
                    if (ActiveTask.Actions.Data[Index].Desc.PeriodCount != cMain.Data.PeriodCount)
                    {
                        return false;
                    }
                }

                // AP, MC and Tariff must each equal the device's list in length and in CaptionID
                // and ID at each position. The Checked flag is not compared, so a user's selection
                // may differ from the device's defaults.
                if (ActiveTask.Actions.Data[Index].Desc.AP.Length == cMain.Data.AP.Length)
                {
                    for (i = 0; i < ActiveTask.Actions.Data[Index].Desc.AP.Length; i++)
                    {
                        if (ActiveTask.Actions.Data[Index].Desc.AP[i].CaptionID != cMain.Data.AP[i].CaptionID)
                        {
                            return false;
                        }
                        if (ActiveTask.Actions.Data[Index].Desc.AP[i].ID != cMain.Data.AP[i].ID)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }

                if (ActiveTask.Actions.Data[Index].Desc.MC.Length == cMain.Data.MC.Length)
                {
                    for (i = 0; i < ActiveTask.Actions.Data[Index].Desc.MC.Length; i++)
                    {
                        if (ActiveTask.Actions.Data[Index].Desc.MC[i].CaptionID != cMain.Data.MC[i].CaptionID)
                        {
                            return false;
                        }
                        if (ActiveTask.Actions.Data[Index].Desc.MC[i].ID != cMain.Data.MC[i].ID)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }

                if (ActiveTask.Actions.Data[Index].Desc.Tariff.Length == cMain.Data.Tariff.Length)
                {
                    for (i = 0; i < ActiveTask.Actions.Data[Index].Desc.Tariff.Length; i++)
                    {
                        if (ActiveTask.Actions.Data[Index].Desc.Tariff[i].CaptionID != cMain.Data.Tariff[i].CaptionID)
                        {
                            return false;
                        }
                        if (ActiveTask.Actions.Data[Index].Desc.Tariff[i].ID != cMain.Data.Tariff[i].ID)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }

                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Loads cMain's journal structure for DeviceID and the stored Desc.ID when FillMain is
        /// set, then resets it. The stored Source list must match in length and in CaptionID and ID
        /// at each position; Checked and the deep period fields are not compared.
        /// </summary>
        private static bool CheckJournalTaskAction(int Index, bool FillMain, int DeviceID)
        {
            int i;
            int Res = 0;

            if (FillMain)
            {
                cMain.JournalStructInit();
                Res = cMain.LoadJournalStruct(DeviceID, ActiveTask.Actions.Journal[Index].Desc.ID);
            }

            if (Res == 0)
            {
                if (FillMain)
                {
                    cMain.ResetJournalStruct();
                }

                if (ActiveTask.Actions.Journal[Index].Desc.Source.Length == cMain.Journal.Source.Length)
                {
                    for (i = 0; i < ActiveTask.Actions.Journal[Index].Desc.Source.Length; i++)
                    {
                        if (ActiveTask.Actions.Journal[Index].Desc.Source[i].CaptionID != cMain.Journal.Source[i].CaptionID)
                        {
                            return false;
                        }
                        if (ActiveTask.Actions.Journal[Index].Desc.Source[i].ID != cMain.Journal.Source[i].ID)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Runs CheckTaskAction with FillMain true, which loads and resets cMain's structure for
        /// DeviceID and verifies the stored action against it. Only on a match does it copy the
        /// stored user values into cMain through the per-type fill method. It returns false when
        /// the check fails, when the type matches no case, or when Index is out of range; in those
        /// cases cMain keeps the freshly loaded state.
        /// </summary>
        public static bool FillMainStruct(int DeviceID, byte ActionType, int Index)
        {
            bool RetVal = false;

            if (CheckTaskAction(ActionType, Index, true, DeviceID))
            {
                // CheckTaskAction has already restored the Default cursor before returning, so the
                // wait cursor is raised again for the fill step.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                switch (ActionType)
                {
                    case (byte)TASK_ACTION_TYPE.TASK_ACTION_SESSION:
                        {
                            if (Index < ActiveTask.Actions.Session.Length)
                            {
                                RetVal = FillMainSessionStruct(Index);
                            }
                            break;
                        }
                    case (byte)TASK_ACTION_TYPE.TASK_ACTION_DT_WORK:
                        {
                            if (Index < ActiveTask.Actions.DT.Length)
                            {
                                RetVal = FillMainDTStruct(Index);
                            }
                            break;
                        }
                    case (byte)TASK_ACTION_TYPE.TASK_ACTION_GET_INFO:
                        {
                            if (Index < ActiveTask.Actions.Info.Length)
                            {
                                RetVal = FillMainInfoStruct(Index);
                            }
                            break;
                        }
                    case (byte)TASK_ACTION_TYPE.TASK_ACTION_SEND_COMMAND:
                        {
                            if (Index < ActiveTask.Actions.Command.Length)
                            {
                                RetVal = FillMainCommandStruct(Index);
                            }
                            break;
                        }
                    case (byte)TASK_ACTION_TYPE.TASK_ACTION_CONFIG_READ:
                        {
                            if (Index < ActiveTask.Actions.Config.Length)
                            {
                                RetVal = FillMainConfigStruct(Index);
                            }
                            break;
                        }
                    case (byte)TASK_ACTION_TYPE.TASK_ACTION_STATE_READ:
                        {
                            if (Index < ActiveTask.Actions.State.Length)
                            {
                                RetVal = FillMainStateStruct(Index);
                            }
                            break;
                        }
                    case (byte)TASK_ACTION_TYPE.TASK_ACTION_GET_DATA:
                        {
                            if (Index < ActiveTask.Actions.Data.Length)
                            {
                                RetVal = FillMainDataStruct(Index);
                            }
                            break;
                        }
                    case (byte)TASK_ACTION_TYPE.TASK_ACTION_GET_JOURNAL:
                        {
                            if (Index < ActiveTask.Actions.Journal.Length)
                            {
                                RetVal = FillMainJournalStruct(Index);
                            }
                            break;
                        }
                }
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }

            return RetVal;
        }

        /// <summary>
        /// Copies UserType, UserName, UserPass and TimeOut from the stored session action into
        /// cMain.SessionParam. Its checker always passes, so this runs for any session Index below
        /// the list length and needs no device data.
        /// </summary>
        private static bool FillMainSessionStruct(int Index)
        {
            cMain.SessionParam.UserType = ActiveTask.Actions.Session[Index].Desc.UserType;
            cMain.SessionParam.UserName = ActiveTask.Actions.Session[Index].Desc.UserName;
            cMain.SessionParam.UserPass = ActiveTask.Actions.Session[Index].Desc.UserPass;
            cMain.SessionParam.TimeOut = ActiveTask.Actions.Session[Index].Desc.TimeOut;
            return true;
        }
        /// <summary>
        /// DT actions have nothing to copy into cMain; the method only reports success.
        /// </summary>
        private static bool FillMainDTStruct(int Index)
        {
            return true;
        }
        /// <summary>
        /// Calls cMain.LoadInfoPageFromFile first, then overwrites the State of each cMain.Info
        /// item, by position, with the stored state. Indexing by stored positions relies on
        /// CheckInfoTaskAction having just found both lists equal in length and CaptionID.
        /// </summary>
        private static bool FillMainInfoStruct(int Index)
        {
            int i;

            cMain.LoadInfoPageFromFile();

            for (i = 0; i < ActiveTask.Actions.Info[Index].Desc.Items.Length; i++)
            {
                cMain.Info.Items[i].State = ActiveTask.Actions.Info[Index].Desc.Items[i].State;
            }

            return true;
        }
        /// <summary>
        /// Copies the Value field of each stored command value into cMain.Command by position.
        /// CheckCommandTaskAction has just confirmed equal lengths and matching CaptionID and
        /// EditorID, so index i names the same value in both lists.
        /// </summary>
        private static bool FillMainCommandStruct(int Index)
        {
            int i;
            for (i = 0; i < ActiveTask.Actions.Command[Index].Desc.Value.Length; i++)
            {
                cMain.Command.Value[i].Value = ActiveTask.Actions.Command[Index].Desc.Value[i].Value;
            }
            return true;
        }
    }
}
