using System;
using System.Collections.Generic;
using Zaltetra.Config;

namespace Zaltetra.Command
{
	/// <summary>
	/// Which arbitrator a reset command resets.
	/// </summary>
	public enum ResetArbitratorType : ushort
	{
		All,
		Ext,
		R1,
		R2,
		R3,
		R4
	}

	/// <summary>
	/// One value of a command: its caption and the editor the host fills it with. The command
	/// values of the device modules derive from it and do the command's work in Execute.
	/// </summary>
	public class CommandValue
	{
		protected int captionID;
		protected int editorID;

		public CommandValue(int CaptionID, int EditorID)
		{
			captionID = CaptionID;
			editorID = EditorID;
		}

		public CommandValue()
		{
		}

		public unsafe void GetValueDesc(COMMAND_VALUE_DESC* pDesc)
		{
			pDesc->CaptionID = captionID;
			pDesc->EditorID = editorID;
		}

		/// <summary>
		/// Runs the command with the value the host gives; 0 is success.
		/// </summary>
		public virtual unsafe int Execute(SESSION Session, COMMAND_VALUE* pValue)
		{
			return 0;
		}
	}

	/// <summary>
	/// A command page: its values and their editors.
	/// </summary>
	public class CommandItem : TreeItem
	{
		protected List<CommandValue> valueList = new List<CommandValue>();
		protected List<ConfigEditor> editorList = new List<ConfigEditor>();

		public CommandItem(int ID, int CaptionID, bool visible)
		{
			Init(ID, CaptionID, visible, ItemType.PAGE, SectionType.COMMAND);
		}

		public CommandItem()
		{
		}

		/// <summary>
		/// The returned index is the editor ID the values refer to.
		/// </summary>
		public int AddEditor(ConfigEditor editor)
		{
			editorList.Add(editor);
			return editorList.Count - 1;
		}

		public void AddValue(CommandValue value)
		{
			valueList.Add(value);
		}

		public unsafe void GetEditorCount(int* pCount)
		{
			*pCount = editorList.Count;
		}

		public unsafe void GetEditorDesc(int EditorID, EDITOR_DESC* pDesc)
		{
			editorList[EditorID].GetEditorDesc(pDesc);
		}

		public unsafe void GetEditorItemDesc(int EditorID, int ItemID, EDITOR_ITEM_DESC* pDesc)
		{
			editorList[EditorID].GetEditorItemDesc(ItemID, pDesc);
		}

		public unsafe void GetValueCount(int* pCount)
		{
			*pCount = valueList.Count;
		}

		public unsafe void GetValueDesc(int ValueID, COMMAND_VALUE_DESC* pDesc)
		{
			valueList[ValueID].GetValueDesc(pDesc);
		}

		/// <summary>
		/// Each record names the value it is for; the first failing value ends the command.
		/// </summary>
		public unsafe int ExecuteCommand(SESSION Session, COMMAND_VALUE* pValue, uint Count)
		{
			for (uint i = 0; i < Count; i++)
			{
				int result = valueList[pValue[i].ValueID].Execute(Session, pValue + i);
				if (result != 0)
				{
					return result;
				}
			}
			return 0;
		}
	}

	/// <summary>
	/// The command pages, found by their ID.
	/// </summary>
	public class CommandSection : SectionDict
	{
		CommandItem GetCommand(int CommandID)
		{
			return (CommandItem)GetItem(CommandID);
		}

		public unsafe void GetCommandEditorCount(int CommandID, int* pCount)
		{
			GetCommand(CommandID).GetEditorCount(pCount);
		}

		public unsafe void GetCommandEditorDesc(int CommandID, int EditorID, EDITOR_DESC* pDesc)
		{
			GetCommand(CommandID).GetEditorDesc(EditorID, pDesc);
		}

		public unsafe void GetCommandEditorItemDesc(int CommandID, int EditorID, int ItemID, EDITOR_ITEM_DESC* pDesc)
		{
			GetCommand(CommandID).GetEditorItemDesc(EditorID, ItemID, pDesc);
		}

		public unsafe void GetCommandValueCount(int CommandID, int* pCount)
		{
			GetCommand(CommandID).GetValueCount(pCount);
		}

		public unsafe void GetCommandValueDesc(int CommandID, int ValueID, COMMAND_VALUE_DESC* pDesc)
		{
			GetCommand(CommandID).GetValueDesc(ValueID, pDesc);
		}

		public unsafe int ExecuteCommand(SESSION Session, int CommandID, COMMAND_VALUE* pValue, uint Count)
		{
			return GetCommand(CommandID).ExecuteCommand(Session, pValue, Count);
		}

		public unsafe void GetItemDescription(int CommandID, ITEM_DESC* ItemDesc)
		{
			GetCommand(CommandID).GetItemDescription(ItemDesc);
		}

		public unsafe void GetItemDescription40(int CommandID, ITEM_DESC40* ItemDesc)
		{
			GetCommand(CommandID).GetItemDescription40(ItemDesc);
		}
	}
}
