/*
 * Appends one new action of the info, command or config kind to the active task, taking its
 * settings from device data that cMain has just loaded. Each of the three methods runs in the same
 * order: it initialises the matching cMain structure, loads it for the device (and, for command
 * and config, the action ID), and goes on only when the load returns 0. It then resets that
 * structure and deep-copies every existing action of that kind into a temporary array. Next it
 * replaces the task's array with one a slot longer, copies the old actions back, fills the last
 * slot from cMain and raises the task's count for that kind to the new length. On any other load
 * result ActiveTask is not touched and false is returned.
 */
#region Using directives

using System;

#endregion

namespace AdminTools
{
    //
    // task access functions encapsulated in a single class
    //
    public partial class cTask
    {
		//
		// add new info task action
		//
		static private bool AddNewInfoTaskAction(string Caption, UInt32 Queue, int DeviceID, string ActionPath)
		{
			// Builds the new info action in the last slot of ActiveTask.Actions.Info. The caller's
			// Caption, Queue and ActionPath go into its ActionDesc, while the number fields and
			// the item list come from the info data loaded for DeviceID. Returns true only when
			// the load returned 0.
			int					i, j;
			// Holds deep copies of the existing info actions while ActiveTask.Actions.Info is
			// replaced by the larger array.
			TASK_INFO_ACTION[]	Temp;
			// Stays false unless the load succeeds, so a failed load reports false and leaves the
			// task's actions and counts as they were.
			bool				ReturnValue = false;

			// Must run before LoadInfoStruct, whose result decides whether anything is appended.
			cMain.InfoStructInit();

			// Only a return value of 0 counts as success; any other value skips the whole append.
			if (cMain.LoadInfoStruct(DeviceID) == 0)
			{
				// The reset runs before the new action is filled, so the NumberCheck, NumberStr
				// and Items values copied below are whatever state this call leaves in
				// cMain.InfoPage and cMain.Info.
				cMain.ResetInfoStruct();

				// backup existing actions
				Temp	= new TASK_INFO_ACTION[ActiveTask.Desc.InfoActionCount];

				// The loop bound is InfoActionCount, not the array length, so the count must not
				// exceed the current array length. With a count of 0 the backup is empty and
				// nothing is read from the old array.
				for (i = 0; i < ActiveTask.Desc.InfoActionCount; i++)
				{
					// Every ActionDesc field is copied, including Queue, ExecuteType and
					// WaitTimer, so existing actions keep their own settings after the array is
					// enlarged.
					Temp[i].ActionDesc.Caption				= ActiveTask.Actions.Info[i].ActionDesc.Caption;
					Temp[i].ActionDesc.Queue				= ActiveTask.Actions.Info[i].ActionDesc.Queue;
					Temp[i].ActionDesc.Path					= ActiveTask.Actions.Info[i].ActionDesc.Path;
					Temp[i].ActionDesc.ExecuteType			= ActiveTask.Actions.Info[i].ActionDesc.ExecuteType;
					Temp[i].ActionDesc.WaitTimer			= ActiveTask.Actions.Info[i].ActionDesc.WaitTimer;
					Temp[i].Desc.NumberCheck				= ActiveTask.Actions.Info[i].Desc.NumberCheck;
					Temp[i].Desc.NumberStr					= ActiveTask.Actions.Info[i].Desc.NumberStr;
					// Each existing action must have a non-null Items array, because its Length is
					// read here. The copy gets a new array of the same length, filled item by item
					// below.
					Temp[i].Desc.Items						= new TASK_INFO_ITEM[ActiveTask.Actions.Info[i].Desc.Items.Length];

					for (j = 0; j < Temp[i].Desc.Items.Length; j++)
					{
						Temp[i].Desc.Items[j].CaptionID		= ActiveTask.Actions.Info[i].Desc.Items[j].CaptionID;
						Temp[i].Desc.Items[j].State			= ActiveTask.Actions.Info[i].Desc.Items[j].State;
					}
				}

				// allocate more memory
				ActiveTask.Actions.Info = new TASK_INFO_ACTION[ActiveTask.Desc.InfoActionCount + 1];

				// restore old actions
				for (i = 0; i < ActiveTask.Desc.InfoActionCount; i++)
				{
					// Puts the backed-up values back into entries 0 to count-1 of the new array
					// and leaves only the last entry for the new action. Example: with
					// InfoActionCount 2 the new array has 3 slots, entries 0 and 1 are restored
					// here and entry 2 is filled below.
					ActiveTask.Actions.Info[i].ActionDesc.Caption				= Temp[i].ActionDesc.Caption;
					ActiveTask.Actions.Info[i].ActionDesc.Queue					= Temp[i].ActionDesc.Queue;
					ActiveTask.Actions.Info[i].ActionDesc.Path					= Temp[i].ActionDesc.Path;
					ActiveTask.Actions.Info[i].ActionDesc.ExecuteType			= Temp[i].ActionDesc.ExecuteType;
					ActiveTask.Actions.Info[i].ActionDesc.WaitTimer				= Temp[i].ActionDesc.WaitTimer;
					ActiveTask.Actions.Info[i].Desc.NumberCheck					= Temp[i].Desc.NumberCheck;
					ActiveTask.Actions.Info[i].Desc.NumberStr					= Temp[i].Desc.NumberStr;
					// Items gets a freshly allocated array of the backed-up length rather than the
					// array held in Temp.
					ActiveTask.Actions.Info[i].Desc.Items						= new TASK_INFO_ITEM[Temp[i].Desc.Items.Length];

					for (j = 0; j < ActiveTask.Actions.Info[i].Desc.Items.Length; j++)
					{
						ActiveTask.Actions.Info[i].Desc.Items[j].CaptionID		= Temp[i].Desc.Items[j].CaptionID;
						ActiveTask.Actions.Info[i].Desc.Items[j].State			= Temp[i].Desc.Items[j].State;
					}
				}

				// add new action
				ActiveTask.Actions.Info[ActiveTask.Actions.Info.Length - 1].ActionDesc.Caption						= Caption;
				// The new action always takes index Length - 1, which equals the old
				// InfoActionCount because the array was sized count + 1.
				ActiveTask.Actions.Info[ActiveTask.Actions.Info.Length - 1].ActionDesc.Queue						= Queue;
				ActiveTask.Actions.Info[ActiveTask.Actions.Info.Length - 1].ActionDesc.Path							= ActionPath;
				// A new action starts with ExecuteType and WaitTimer at 0, whatever values the
				// existing actions hold.
				ActiveTask.Actions.Info[ActiveTask.Actions.Info.Length - 1].ActionDesc.ExecuteType					= 0;
				ActiveTask.Actions.Info[ActiveTask.Actions.Info.Length - 1].ActionDesc.WaitTimer					= 0;
				// The number settings come from cMain.InfoPage, while the item list below comes
				// from cMain.Info.
				ActiveTask.Actions.Info[ActiveTask.Actions.Info.Length - 1].Desc.NumberCheck						= cMain.InfoPage.NumberCheck;
				ActiveTask.Actions.Info[ActiveTask.Actions.Info.Length - 1].Desc.NumberStr							= cMain.InfoPage.NumberStr;
				// The item count follows cMain.Info.Items after the load and reset, so the new
				// action may have a different number of items than the existing ones.
				ActiveTask.Actions.Info[ActiveTask.Actions.Info.Length - 1].Desc.Items								= new TASK_INFO_ITEM[cMain.Info.Items.Length];

				for (i = 0; i < ActiveTask.Actions.Info[ActiveTask.Actions.Info.Length - 1].Desc.Items.Length; i++)
				{
					ActiveTask.Actions.Info[ActiveTask.Actions.Info.Length - 1].Desc.Items[i].CaptionID			= cMain.Info.Items[i].CaptionID;
					ActiveTask.Actions.Info[ActiveTask.Actions.Info.Length - 1].Desc.Items[i].State					= cMain.Info.Items[i].State;
				}

				// The count is set from the array length only after the slot is filled, which
				// keeps InfoActionCount equal to Actions.Info.Length for the next append.
				ActiveTask.Desc.InfoActionCount	= ActiveTask.Actions.Info.Length;

				ReturnValue	= true;
			}

			return ReturnValue;
		}


		//
		// add new command task action
		//
		static private bool AddNewCommandTaskAction(string Caption, UInt32 Queue, int DeviceID, int ActionID, string ActionPath)
		{
			// Appends a command action in the same way as the info version. Here the load takes
			// both DeviceID and ActionID, and the new entry carries a command ID, an editor list
			// and a value list instead of info items. Returns true only when LoadCommandStruct
			// returned 0.
			int							i, j, k;
			// Temporary deep copy of the existing command actions, three levels deep: the actions,
			// their editors, and each editor's items.
			TASK_COMMAND_ACTION[]		Temp;
			bool						ReturnValue = false;

			// Must come before LoadCommandStruct, whose result decides whether the append happens.
			cMain.CommandStructInit();

			if (cMain.LoadCommandStruct(DeviceID, ActionID) == 0)
			{
				// Runs before the new action is filled, so the ID, editors and values copied below
				// are taken from cMain.Command and cMain.CommandEditor as this call leaves them.
				cMain.ResetCommandStruct();

				// backup existing actions
				Temp	= new TASK_COMMAND_ACTION[ActiveTask.Desc.CommandActionCount];

				// Bounded by CommandActionCount. Each existing action needs non-null Editor and
				// Value arrays, and each editor a non-null Item array, because their lengths are
				// read while copying.
				for (i = 0; i < ActiveTask.Desc.CommandActionCount; i++)
				{
					Temp[i].ActionDesc.Caption					= ActiveTask.Actions.Command[i].ActionDesc.Caption;
					Temp[i].ActionDesc.Queue					= ActiveTask.Actions.Command[i].ActionDesc.Queue;
					Temp[i].ActionDesc.Path						= ActiveTask.Actions.Command[i].ActionDesc.Path;
					Temp[i].ActionDesc.ExecuteType				= ActiveTask.Actions.Command[i].ActionDesc.ExecuteType;
					Temp[i].ActionDesc.WaitTimer				= ActiveTask.Actions.Command[i].ActionDesc.WaitTimer;
					// The command ID is backed up together with the ActionDesc fields so the
					// restored action keeps it.
					Temp[i].Desc.ID								= ActiveTask.Actions.Command[i].Desc.ID;
					Temp[i].Desc.Editor							= new cMain.EDITOR[ActiveTask.Actions.Command[i].Desc.Editor.Length];

					for (j = 0; j < Temp[i].Desc.Editor.Length; j++)
					{
						Temp[i].Desc.Editor[j].EditorType		= ActiveTask.Actions.Command[i].Desc.Editor[j].EditorType;
						Temp[i].Desc.Editor[j].Format			= ActiveTask.Actions.Command[i].Desc.Editor[j].Format;
						Temp[i].Desc.Editor[j].MinLimit			= ActiveTask.Actions.Command[i].Desc.Editor[j].MinLimit;
						Temp[i].Desc.Editor[j].MaxLimit			= ActiveTask.Actions.Command[i].Desc.Editor[j].MaxLimit;
						Temp[i].Desc.Editor[j].Item				= new cMain.EDITOR_ITEM_DESC[ActiveTask.Actions.Command[i].Desc.Editor[j].Item.Length];

						for (k = 0; k < Temp[i].Desc.Editor[j].Item.Length; k++)
						{
							Temp[i].Desc.Editor[j].Item[k].CaptionID	= ActiveTask.Actions.Command[i].Desc.Editor[j].Item[k].CaptionID;
							Temp[i].Desc.Editor[j].Item[k].Value		= ActiveTask.Actions.Command[i].Desc.Editor[j].Item[k].Value;
						}
					}

					// The value list is copied separately from the editors. Each value keeps its
					// EditorID exactly as stored, so the copy does no renumbering.
					Temp[i].Desc.Value							= new TASK_COMMAND_VALUE[ActiveTask.Actions.Command[i].Desc.Value.Length];

					for (j = 0; j < Temp[i].Desc.Value.Length; j++)
					{
						Temp[i].Desc.Value[j].CaptionID			= ActiveTask.Actions.Command[i].Desc.Value[j].CaptionID;
						Temp[i].Desc.Value[j].EditorID			= ActiveTask.Actions.Command[i].Desc.Value[j].EditorID;
						Temp[i].Desc.Value[j].Value				= ActiveTask.Actions.Command[i].Desc.Value[j].Value;
					}
				}

				// allocate more memory
				ActiveTask.Actions.Command	= new TASK_COMMAND_ACTION[ActiveTask.Desc.CommandActionCount + 1];

				// restore old actions
				for (i = 0; i < ActiveTask.Desc.CommandActionCount; i++)
				{
					// Restores entries 0 to count-1 of the enlarged array. For example, with
					// CommandActionCount 4 the array now has 5 slots and slot 4 is left for the
					// new command.
					ActiveTask.Actions.Command[i].ActionDesc.Caption				= Temp[i].ActionDesc.Caption;
					ActiveTask.Actions.Command[i].ActionDesc.Queue					= Temp[i].ActionDesc.Queue;
					ActiveTask.Actions.Command[i].ActionDesc.Path					= Temp[i].ActionDesc.Path;
					ActiveTask.Actions.Command[i].ActionDesc.ExecuteType			= Temp[i].ActionDesc.ExecuteType;
					ActiveTask.Actions.Command[i].ActionDesc.WaitTimer				= Temp[i].ActionDesc.WaitTimer;
					ActiveTask.Actions.Command[i].Desc.ID							= Temp[i].Desc.ID;
					ActiveTask.Actions.Command[i].Desc.Editor						= new cMain.EDITOR[Temp[i].Desc.Editor.Length];

					for (j = 0; j < ActiveTask.Actions.Command[i].Desc.Editor.Length; j++)
					{
						ActiveTask.Actions.Command[i].Desc.Editor[j].EditorType		= Temp[i].Desc.Editor[j].EditorType;
						ActiveTask.Actions.Command[i].Desc.Editor[j].Format			= Temp[i].Desc.Editor[j].Format;
						ActiveTask.Actions.Command[i].Desc.Editor[j].MinLimit		= Temp[i].Desc.Editor[j].MinLimit;
						ActiveTask.Actions.Command[i].Desc.Editor[j].MaxLimit		= Temp[i].Desc.Editor[j].MaxLimit;
						// Each editor's item array is allocated anew with the backed-up length
						// before its entries are copied.
						ActiveTask.Actions.Command[i].Desc.Editor[j].Item			= new cMain.EDITOR_ITEM_DESC[Temp[i].Desc.Editor[j].Item.Length];							

						for (k = 0; k < ActiveTask.Actions.Command[i].Desc.Editor[j].Item.Length; k++)
						{
							ActiveTask.Actions.Command[i].Desc.Editor[j].Item[k].CaptionID	= Temp[i].Desc.Editor[j].Item[k].CaptionID;
							ActiveTask.Actions.Command[i].Desc.Editor[j].Item[k].Value		= Temp[i].Desc.Editor[j].Item[k].Value;
						}
					}

					ActiveTask.Actions.Command[i].Desc.Value						= new TASK_COMMAND_VALUE[Temp[i].Desc.Value.Length];

					for (j = 0; j < ActiveTask.Actions.Command[i].Desc.Value.Length; j++)
					{
						ActiveTask.Actions.Command[i].Desc.Value[j].CaptionID		= Temp[i].Desc.Value[j].CaptionID;
						ActiveTask.Actions.Command[i].Desc.Value[j].EditorID		= Temp[i].Desc.Value[j].EditorID;
						ActiveTask.Actions.Command[i].Desc.Value[j].Value			= Temp[i].Desc.Value[j].Value;
					}
				}


				// add new command action
				ActiveTask.Actions.Command[ActiveTask.Actions.Command.Length - 1].ActionDesc.Caption		= Caption;
				ActiveTask.Actions.Command[ActiveTask.Actions.Command.Length - 1].ActionDesc.Queue			= Queue;
				ActiveTask.Actions.Command[ActiveTask.Actions.Command.Length - 1].ActionDesc.Path			= ActionPath;
				// ExecuteType and WaitTimer start at 0 for the new command action.
				ActiveTask.Actions.Command[ActiveTask.Actions.Command.Length - 1].ActionDesc.ExecuteType	= 0;
				ActiveTask.Actions.Command[ActiveTask.Actions.Command.Length - 1].ActionDesc.WaitTimer		= 0;
				// The ID comes from cMain.Command, while the editors come from the separate
				// cMain.CommandEditor array.
				ActiveTask.Actions.Command[ActiveTask.Actions.Command.Length - 1].Desc.ID					= cMain.Command.ID;
				ActiveTask.Actions.Command[ActiveTask.Actions.Command.Length - 1].Desc.Editor				= new cMain.EDITOR[cMain.CommandEditor.Length];

				for (i = 0; i < ActiveTask.Actions.Command[ActiveTask.Actions.Command.Length - 1].Desc.Editor.Length; i++)
				{
					ActiveTask.Actions.Command[ActiveTask.Actions.Command.Length - 1].Desc.Editor[i].EditorType		= cMain.CommandEditor[i].EditorType;
					ActiveTask.Actions.Command[ActiveTask.Actions.Command.Length - 1].Desc.Editor[i].Format			= cMain.CommandEditor[i].Format;
					ActiveTask.Actions.Command[ActiveTask.Actions.Command.Length - 1].Desc.Editor[i].MinLimit			= cMain.CommandEditor[i].MinLimit;
					ActiveTask.Actions.Command[ActiveTask.Actions.Command.Length - 1].Desc.Editor[i].MaxLimit			= cMain.CommandEditor[i].MaxLimit;
					ActiveTask.Actions.Command[ActiveTask.Actions.Command.Length - 1].Desc.Editor[i].Item				= new cMain.EDITOR_ITEM_DESC[cMain.CommandEditor[i].Item.Length];

					for (j = 0; j < ActiveTask.Actions.Command[ActiveTask.Actions.Command.Length - 1].Desc.Editor[i].Item.Length; j++)
					{
						ActiveTask.Actions.Command[ActiveTask.Actions.Command.Length - 1].Desc.Editor[i].Item[j].CaptionID	= cMain.CommandEditor[i].Item[j].CaptionID;
						ActiveTask.Actions.Command[ActiveTask.Actions.Command.Length - 1].Desc.Editor[i].Item[j].Value		= cMain.CommandEditor[i].Item[j].Value;
					}
				}

				// The value list is sized from cMain.Command.Value, independently of the editor
				// count.
				ActiveTask.Actions.Command[ActiveTask.Actions.Command.Length - 1].Desc.Value						= new TASK_COMMAND_VALUE[cMain.Command.Value.Length];

				for (i = 0; i < ActiveTask.Actions.Command[ActiveTask.Actions.Command.Length - 1].Desc.Value.Length; i++)
				{
					ActiveTask.Actions.Command[ActiveTask.Actions.Command.Length - 1].Desc.Value[i].CaptionID			= cMain.Command.Value[i].CaptionID;
					ActiveTask.Actions.Command[ActiveTask.Actions.Command.Length - 1].Desc.Value[i].EditorID			= cMain.Command.Value[i].EditorID;
					ActiveTask.Actions.Command[ActiveTask.Actions.Command.Length - 1].Desc.Value[i].Value				= cMain.Command.Value[i].Value;
				}

				// The count is raised last, from the array length, so CommandActionCount equals
				// Actions.Command.Length after a successful append.
				ActiveTask.Desc.CommandActionCount	= ActiveTask.Actions.Command.Length;

				ReturnValue	= true;
			}

			return ReturnValue;
		}


		//
		// add new config task action
		//
		static private bool AddNewConfigTaskAction(string Caption, UInt32 Queue, int DeviceID, int ActionID, string ActionPath)
		{
			// Appends a config action in the same load, backup, enlarge, restore and fill order.
			// It needs four nested loop levels because each action holds editors with items, and
			// groups whose parameters hold values. Returns true only when LoadConfigStruct
			// returned 0.
			int								i, j, k, l;
			TASK_CONFIG_ACTION[]			Temp;
			bool							ReturnValue = false;

			// Must run before LoadConfigStruct; only a load result of 0 leads to an append.
			cMain.ConfigStructInit();

			if (cMain.LoadConfigStruct(DeviceID, ActionID) == 0)
			{
				// The reset is called with argument 0 before cMain.Config, cMain.ConfigPage and
				// cMain.Editor are read below, so the new action takes the state this call leaves.
				cMain.ResetConfigStruct(0);

				// backup existing actions
				Temp	= new TASK_CONFIG_ACTION[ActiveTask.Desc.ConfigActionCount];

				// Bounded by ConfigActionCount. Every nested array of an existing action must be
				// non-null, because its Length is read: Editor, each editor's Item, Group, each
				// group's Parameter and ValueCaptionID, and each parameter's Value.
				for (i = 0; i < ActiveTask.Desc.ConfigActionCount; i++)
				{
					Temp[i].ActionDesc.Caption					= ActiveTask.Actions.Config[i].ActionDesc.Caption;
					Temp[i].ActionDesc.Queue					= ActiveTask.Actions.Config[i].ActionDesc.Queue;
					Temp[i].ActionDesc.Path						= ActiveTask.Actions.Config[i].ActionDesc.Path;
					Temp[i].ActionDesc.ExecuteType				= ActiveTask.Actions.Config[i].ActionDesc.ExecuteType;
					Temp[i].ActionDesc.WaitTimer				= ActiveTask.Actions.Config[i].ActionDesc.WaitTimer;
					Temp[i].Desc.ID								= ActiveTask.Actions.Config[i].Desc.ID;
					Temp[i].Desc.Editor							= new cMain.EDITOR[ActiveTask.Actions.Config[i].Desc.Editor.Length];

					for (j = 0; j < Temp[i].Desc.Editor.Length; j++)
					{
						Temp[i].Desc.Editor[j].EditorType		= ActiveTask.Actions.Config[i].Desc.Editor[j].EditorType;
						Temp[i].Desc.Editor[j].Format			= ActiveTask.Actions.Config[i].Desc.Editor[j].Format;
						Temp[i].Desc.Editor[j].MinLimit			= ActiveTask.Actions.Config[i].Desc.Editor[j].MinLimit;
						Temp[i].Desc.Editor[j].MaxLimit			= ActiveTask.Actions.Config[i].Desc.Editor[j].MaxLimit;
						Temp[i].Desc.Editor[j].Item				= new cMain.EDITOR_ITEM_DESC[ActiveTask.Actions.Config[i].Desc.Editor[j].Item.Length];

						for (k = 0; k < Temp[i].Desc.Editor[j].Item.Length; k++)
						{
							Temp[i].Desc.Editor[j].Item[k].CaptionID	= ActiveTask.Actions.Config[i].Desc.Editor[j].Item[k].CaptionID;
							Temp[i].Desc.Editor[j].Item[k].Value		= ActiveTask.Actions.Config[i].Desc.Editor[j].Item[k].Value;
						}
					}

					// ActiveGroup and ValueCount are single values per action and are copied as
					// they are.
					Temp[i].Desc.ActiveGroup					= ActiveTask.Actions.Config[i].Desc.ActiveGroup;
					Temp[i].Desc.ValueCount						= ActiveTask.Actions.Config[i].Desc.ValueCount;
					Temp[i].Desc.Group							= new TASK_CONFIG_GROUP[ActiveTask.Actions.Config[i].Desc.Group.Length];

					for (j = 0; j < Temp[i].Desc.Group.Length; j++)
					{
						Temp[i].Desc.Group[j].CaptionID			= ActiveTask.Actions.Config[i].Desc.Group[j].CaptionID;
						Temp[i].Desc.Group[j].ParamNumChecked	= ActiveTask.Actions.Config[i].Desc.Group[j].ParamNumChecked;
						Temp[i].Desc.Group[j].ParamNum			= ActiveTask.Actions.Config[i].Desc.Group[j].ParamNum;
						Temp[i].Desc.Group[j].Parameter			= new TASK_CONFIG_PARAM[ActiveTask.Actions.Config[i].Desc.Group[j].Parameter.Length];

						for (k = 0; k < Temp[i].Desc.Group[j].Parameter.Length; k++)
						{
							// Each parameter's caption, sub-group, type and state are copied
							// before its own value array is rebuilt.
							Temp[i].Desc.Group[j].Parameter[k].CaptionID	= ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].CaptionID;
							Temp[i].Desc.Group[j].Parameter[k].SubGroup		= ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].SubGroup;
							Temp[i].Desc.Group[j].Parameter[k].ParamType	= ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].ParamType;
							Temp[i].Desc.Group[j].Parameter[k].State		= ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].State;
							Temp[i].Desc.Group[j].Parameter[k].Value		= new TASK_CONFIG_VALUE[ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].Value.Length];

							for (l = 0; l < Temp[i].Desc.Group[j].Parameter[k].Value.Length; l++)
							{
								Temp[i].Desc.Group[j].Parameter[k].Value[l].EditorID	= ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].Value[l].EditorID;
								Temp[i].Desc.Group[j].Parameter[k].Value[l].Value		= ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].Value[l].Value;
							}
						}

						// ValueCaptionID is a per-group int array, copied element by element.
						Temp[i].Desc.Group[j].ValueCaptionID	= new int[ActiveTask.Actions.Config[i].Desc.Group[j].ValueCaptionID.Length];

						for (k = 0; k < Temp[i].Desc.Group[j].ValueCaptionID.Length; k++)
						{
							Temp[i].Desc.Group[j].ValueCaptionID[k]		= ActiveTask.Actions.Config[i].Desc.Group[j].ValueCaptionID[k];
						}
					}
				}

				// allocate more memory
				ActiveTask.Actions.Config	= new TASK_CONFIG_ACTION[ActiveTask.Desc.ConfigActionCount + 1];

				// restore old actions
				for (i = 0; i < ActiveTask.Desc.ConfigActionCount; i++)
				{
					// Rebuilds entries 0 to count-1 with fresh nested arrays of the backed-up
					// lengths. For example, a count of 0 gives an array of length 1, skips this
					// loop and leaves only the new action.
					ActiveTask.Actions.Config[i].ActionDesc.Caption				= Temp[i].ActionDesc.Caption;
					ActiveTask.Actions.Config[i].ActionDesc.Queue				= Temp[i].ActionDesc.Queue;
					ActiveTask.Actions.Config[i].ActionDesc.Path				= Temp[i].ActionDesc.Path;
					ActiveTask.Actions.Config[i].ActionDesc.ExecuteType			= Temp[i].ActionDesc.ExecuteType;
					ActiveTask.Actions.Config[i].ActionDesc.WaitTimer			= Temp[i].ActionDesc.WaitTimer;
					ActiveTask.Actions.Config[i].Desc.ID						= Temp[i].Desc.ID;
					ActiveTask.Actions.Config[i].Desc.Editor					= new cMain.EDITOR[Temp[i].Desc.Editor.Length];

					for (j = 0; j < ActiveTask.Actions.Config[i].Desc.Editor.Length; j++)
					{
						ActiveTask.Actions.Config[i].Desc.Editor[j].EditorType	= Temp[i].Desc.Editor[j].EditorType;
						ActiveTask.Actions.Config[i].Desc.Editor[j].Format		= Temp[i].Desc.Editor[j].Format;
						ActiveTask.Actions.Config[i].Desc.Editor[j].MinLimit	= Temp[i].Desc.Editor[j].MinLimit;
						ActiveTask.Actions.Config[i].Desc.Editor[j].MaxLimit	= Temp[i].Desc.Editor[j].MaxLimit;
						ActiveTask.Actions.Config[i].Desc.Editor[j].Item		= new cMain.EDITOR_ITEM_DESC[Temp[i].Desc.Editor[j].Item.Length];

						for (k = 0; k < ActiveTask.Actions.Config[i].Desc.Editor[j].Item.Length; k++)
						{
							ActiveTask.Actions.Config[i].Desc.Editor[j].Item[k].CaptionID	= Temp[i].Desc.Editor[j].Item[k].CaptionID;
							ActiveTask.Actions.Config[i].Desc.Editor[j].Item[k].Value		= Temp[i].Desc.Editor[j].Item[k].Value;
						}
					}

					// Restores ActiveGroup and ValueCount before the group arrays are rebuilt.
					ActiveTask.Actions.Config[i].Desc.ActiveGroup				= Temp[i].Desc.ActiveGroup;
					ActiveTask.Actions.Config[i].Desc.ValueCount			    = Temp[i].Desc.ValueCount;
					ActiveTask.Actions.Config[i].Desc.Group						= new TASK_CONFIG_GROUP[Temp[i].Desc.Group.Length];

					for (j = 0; j < ActiveTask.Actions.Config[i].Desc.Group.Length; j++)
					{
						ActiveTask.Actions.Config[i].Desc.Group[j].CaptionID    		 = Temp[i].Desc.Group[j].CaptionID;
						ActiveTask.Actions.Config[i].Desc.Group[j].ParamNumChecked	     = Temp[i].Desc.Group[j].ParamNumChecked;
						ActiveTask.Actions.Config[i].Desc.Group[j].ParamNum			     = Temp[i].Desc.Group[j].ParamNum;
						ActiveTask.Actions.Config[i].Desc.Group[j].Parameter		     = new TASK_CONFIG_PARAM[Temp[i].Desc.Group[j].Parameter.Length];

						for (k = 0; k < ActiveTask.Actions.Config[i].Desc.Group[j].Parameter.Length; k++)
						{
							ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].CaptionID		 = Temp[i].Desc.Group[j].Parameter[k].CaptionID;
							ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].SubGroup		 = Temp[i].Desc.Group[j].Parameter[k].SubGroup;
							ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].ParamType		 = Temp[i].Desc.Group[j].Parameter[k].ParamType;
							ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].State			 = Temp[i].Desc.Group[j].Parameter[k].State;
							ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].Value			 = new TASK_CONFIG_VALUE[Temp[i].Desc.Group[j].Parameter[k].Value.Length];

							for (l = 0; l < ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].Value.Length; l++)
							{
								ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].Value[l].EditorID	 = Temp[i].Desc.Group[j].Parameter[k].Value[l].EditorID;
								ActiveTask.Actions.Config[i].Desc.Group[j].Parameter[k].Value[l].Value		 = Temp[i].Desc.Group[j].Parameter[k].Value[l].Value;
							}
						}

						ActiveTask.Actions.Config[i].Desc.Group[j].ValueCaptionID		 = new int[Temp[i].Desc.Group[j].ValueCaptionID.Length];

						for (k = 0; k < ActiveTask.Actions.Config[i].Desc.Group[j].ValueCaptionID.Length; k++)
						{
							ActiveTask.Actions.Config[i].Desc.Group[j].ValueCaptionID[k]	 = Temp[i].Desc.Group[j].ValueCaptionID[k];
						}
					}
				}


				// add new config action
				ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].ActionDesc.Caption				= Caption;
				ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].ActionDesc.Queue				= Queue;
				ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].ActionDesc.Path					= ActionPath;
				// New config actions start with ExecuteType and WaitTimer at 0.
				ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].ActionDesc.ExecuteType			= 0;
				ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].ActionDesc.WaitTimer			= 0;
				ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.ID							= cMain.Config.ID;
				// Config editors are taken from cMain.Editor, not from cMain.CommandEditor, which
				// the command method uses.
				ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Editor						= new cMain.EDITOR[cMain.Editor.Length];

				for (i = 0; i < ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Editor.Length; i++)
				{
					ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Editor[i].EditorType		= cMain.Editor[i].EditorType;
					ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Editor[i].Format			= cMain.Editor[i].Format;
					ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Editor[i].MinLimit		= cMain.Editor[i].MinLimit;
					ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Editor[i].MaxLimit		= cMain.Editor[i].MaxLimit;
					ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Editor[i].Item				= new cMain.EDITOR_ITEM_DESC[cMain.Editor[i].Item.Length];

					for (j = 0; j < ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Editor[i].Item.Length; j++)
					{
						ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Editor[i].Item[j].CaptionID	= cMain.Editor[i].Item[j].CaptionID;
						ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Editor[i].Item[j].Value		= cMain.Editor[i].Item[j].Value;
					}
				}

				// ActiveGroup comes from cMain.ConfigPage, while ValueCount comes from
				// cMain.Config.
				ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.ActiveGroup			= cMain.ConfigPage.ActiveGroup;
				ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.ValueCount				= cMain.Config.ValueCount;
				ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Group						= new TASK_CONFIG_GROUP[cMain.Config.Group.Length];
				// The group count follows cMain.Config.Group. Each group's caption and parameters
				// come from cMain.Config, but ParamNumChecked and ParamNum come from
				// cMain.ConfigPage.Group at the same index, so ConfigPage.Group must have at least
				// as many entries as Config.Group.
				for (i = 0; i < ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Group.Length; i++)
				{
					ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Group[i].CaptionID				= cMain.Config.Group[i].CaptionID;
					ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Group[i].ParamNumChecked		= cMain.ConfigPage.Group[i].ParamNumChecked;
					ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Group[i].ParamNum				= cMain.ConfigPage.Group[i].ParamNum;
					ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Group[i].Parameter			= new TASK_CONFIG_PARAM[cMain.Config.Group[i].Parameter.Length];

					for (j = 0; j < ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Group[i].Parameter.Length; j++)
					{
						ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Group[i].Parameter[j].CaptionID			= cMain.Config.Group[i].Parameter[j].CaptionID;
						ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Group[i].Parameter[j].SubGroup			= cMain.Config.Group[i].Parameter[j].SubGroup;
						ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Group[i].Parameter[j].ParamType			= cMain.Config.Group[i].Parameter[j].ParamType;
						ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Group[i].Parameter[j].State				= cMain.Config.Group[i].Parameter[j].State;
						// Each parameter's value array is sized from the loaded config and copied
						// value by value.
						ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Group[i].Parameter[j].Value				= new TASK_CONFIG_VALUE[cMain.Config.Group[i].Parameter[j].Value.Length];

						for (k = 0; k < ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Group[i].Parameter[j].Value.Length; k++)
						{
							ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Group[i].Parameter[j].Value[k].EditorID		= cMain.Config.Group[i].Parameter[j].Value[k].EditorID;
							ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Group[i].Parameter[j].Value[k].Value			= cMain.Config.Group[i].Parameter[j].Value[k].Value;
						}
					}

					// ValueCaptionID is sized from the loaded group, independently of the
					// parameter count.
					ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Group[i].ValueCaptionID			= new int[cMain.Config.Group[i].ValueCaptionID.Length];
					for (j = 0; j < ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Group[i].ValueCaptionID.Length; j++)
					{
						ActiveTask.Actions.Config[ActiveTask.Actions.Config.Length - 1].Desc.Group[i].ValueCaptionID[j]		= cMain.Config.Group[i].ValueCaptionID[j];
					}
				}

				// Set last, from the array length, so ConfigActionCount matches
				// Actions.Config.Length after a successful append.
				ActiveTask.Desc.ConfigActionCount	= ActiveTask.Actions.Config.Length;

				ReturnValue	= true;
			}

			return ReturnValue;
		}
	}
}
