using System;
using System.Collections.Generic;
using Zaltetra.Config;

namespace Zaltetra.State
{
	/// <summary>
	/// A state parameter: its caption, its subgroup and one viewer per value of its group.
	/// </summary>
	public class StateParametr
	{
		private int captionID;
		private int subGroupIndex;
		private List<int> viewerIDList = new List<int>();

		public StateParametr(int CaptionID, int SubGroupIndex)
		{
			captionID = CaptionID;
			subGroupIndex = SubGroupIndex;
		}

		public void AddViewer(int ViewerID)
		{
			viewerIDList.Add(ViewerID);
		}

		public unsafe void GetParameterDesc(int* pCaptionID)
		{
			*pCaptionID = captionID;
		}

		public unsafe void GetParameterSubGroupIndex(int* pSubGroupIndex)
		{
			*pSubGroupIndex = subGroupIndex;
		}

		public unsafe void GetValueViewer(int ValueID, int* pViewerID)
		{
			*pViewerID = viewerIDList[ValueID];
		}
	}

	/// <summary>
	/// A group of state parameters and values; the OnGetGroupValue handler reads all the values
	/// the host asks of the group at once.
	/// </summary>
	public class StateGroup
	{
		public unsafe delegate void GetGroupValueExecute(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes);
		public event GetGroupValueExecute OnGetGroupValue;

		private int captionID;
		private List<StateParametr> parametrList = new List<StateParametr>();
		private List<int> valuesList = new List<int>();

		public StateGroup(int CaptionID)
		{
			captionID = CaptionID;
		}

		public void AddParametr(StateParametr parametr)
		{
			parametrList.Add(parametr);
		}

		public void AddValue(int ValueCaptionID)
		{
			valuesList.Add(ValueCaptionID);
		}

		public StateParametr GetParametr(int ParameterID)
		{
			return parametrList[ParameterID];
		}

		public unsafe void GetGroupDesc(STATE_GROUP_DESC* pDesc)
		{
			pDesc->CaptionID = captionID;
			pDesc->ParameterCount = parametrList.Count;
			pDesc->ValueCount = valuesList.Count;
		}

		public unsafe void GetValueDesc(int ValueID, int* pCaptionID)
		{
			*pCaptionID = valuesList[ValueID];
		}

		/// <summary>
		/// values points at the host's VALUE records for this group.
		/// </summary>
		public unsafe void GetGroupValue(SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes)
		{
			if (OnGetGroupValue != null)
			{
				OnGetGroupValue(this, Session, values, pProcessCallBack, IsOpenSes);
			}
		}
	}

	/// <summary>
	/// A state page: its groups and the viewers its parameters show their values with.
	/// </summary>
	public class StateItem : TreeItem
	{
		private List<StateGroup> groupList = new List<StateGroup>();
		private List<ConfigEditor> viewerList = new List<ConfigEditor>();

		public StateItem(int ID, int CaptionID, bool visible)
		{
			Init(ID, CaptionID, visible, ItemType.PAGE, SectionType.STATE);
		}

		public void AddGroup(StateGroup group)
		{
			groupList.Add(group);
		}

		/// <summary>
		/// The returned index is the viewer ID the parameters refer to.
		/// </summary>
		public int AddViewer(ConfigEditor viewer)
		{
			viewerList.Add(viewer);
			return viewerList.Count - 1;
		}

		public StateGroup GetGroup(int GroupID)
		{
			return groupList[GroupID];
		}

		public unsafe void GetGroupCount(int* pCount)
		{
			*pCount = groupList.Count;
		}

		public unsafe void GetViewerCount(int* pCount)
		{
			*pCount = viewerList.Count;
		}

		public unsafe void GetViewerDesc(int ViewerID, VIEWER_DESC* pDesc)
		{
			viewerList[ViewerID].GetViewerDesc(pDesc);
		}

		public unsafe void GetViewerItemDesc(int ViewerID, int ItemID, int* pCaptionID)
		{
			viewerList[ViewerID].GetViewerItemDesc(ItemID, pCaptionID);
		}
	}

	/// <summary>
	/// The state pages, found by their ID, and the host's state value requests.
	/// </summary>
	public class StateSection : SectionDict
	{
		StateItem GetState(int StateID)
		{
			return (StateItem)GetItem(StateID);
		}

		public unsafe static VALUE* GetValue(IntPtr value)
		{
			return (VALUE*)value.ToPointer();
		}

		public unsafe void GetViewerCount(int StateID, int* pCount)
		{
			GetState(StateID).GetViewerCount(pCount);
		}

		public unsafe void GetViewerDesc(int StateID, int ViewerID, VIEWER_DESC* pDesc)
		{
			GetState(StateID).GetViewerDesc(ViewerID, pDesc);
		}

		public unsafe void GetViewerItemDesc(int StateID, int ViewerID, int ItemID, int* pCaptionID)
		{
			GetState(StateID).GetViewerItemDesc(ViewerID, ItemID, pCaptionID);
		}

		public unsafe void GetStateGroupCount(int StateID, int* pCount)
		{
			GetState(StateID).GetGroupCount(pCount);
		}

		public unsafe void GetStateGroupDesc(int StateID, int GroupID, STATE_GROUP_DESC* pDesc)
		{
			GetState(StateID).GetGroup(GroupID).GetGroupDesc(pDesc);
		}

		public unsafe void GetStateParameterDesc(int StateID, int GroupID, int ParameterID, int* pCaptionID)
		{
			GetState(StateID).GetGroup(GroupID).GetParametr(ParameterID).GetParameterDesc(pCaptionID);
		}

		public unsafe void GetStateParameterSubGroupIndex(int StateID, int GroupID, int ParameterID, int* pSubGroupIndex)
		{
			GetState(StateID).GetGroup(GroupID).GetParametr(ParameterID).GetParameterSubGroupIndex(pSubGroupIndex);
		}

		public unsafe void GetStateValueDesc(int StateID, int GroupID, int ValueID, int* pCaptionID)
		{
			GetState(StateID).GetGroup(GroupID).GetValueDesc(ValueID, pCaptionID);
		}

		public unsafe void GetStateValueViewer(int StateID, int GroupID, int ParameterID, int ValueID, int* pViewerID)
		{
			GetState(StateID).GetGroup(GroupID).GetParametr(ParameterID).GetValueViewer(ValueID, pViewerID);
		}

		/// <summary>
		/// Each group gets the host's records that name its page and group (VALUE.ConfigID is the
		/// state ID here); the session opened on the way is closed at the end.
		/// </summary>
		public unsafe void GetStateValue(SESSION Session, VALUE* pValue, uint Count, void* pProcessCallBack)
		{
			bool isOpenSes = false;
			Dictionary<long, List<IntPtr>> groups = new Dictionary<long, List<IntPtr>>();
			List<long> order = new List<long>();
			for (uint i = 0; i < Count; i++)
			{
				long key = ((long)pValue[i].ConfigID << 32) | (uint)pValue[i].GroupID;
				if (!groups.ContainsKey(key))
				{
					groups.Add(key, new List<IntPtr>());
					order.Add(key);
				}
				groups[key].Add(new IntPtr(pValue + i));
			}
			foreach (long key in order)
			{
				GetState((int)(key >> 32)).GetGroup((int)key).GetGroupValue(Session, groups[key], pProcessCallBack, &isOpenSes);
			}
			if (isOpenSes)
			{
				ModuleSession.Close(Session);
			}
		}

		public unsafe void GetItemDescription(int StateID, ITEM_DESC* ItemDesc)
		{
			GetState(StateID).GetItemDescription(ItemDesc);
		}

		public unsafe void GetItemDescription40(int StateID, ITEM_DESC40* ItemDesc)
		{
			GetState(StateID).GetItemDescription40(ItemDesc);
		}
	}

	/// <summary>
	/// Viewers the state pages share.
	/// </summary>
	public static class StateTools
	{
		public static ConfigEditor CreateStringEditor()
		{
			return new StringEditor();
		}
	}
}
