/*
 * Provides an enum-style editor whose choices are caption/byte pairs, kept in the order they were
 * added. The host first learns the count through GetEditorDesc and then asks for each choice by
 * index, getting its byte back as decimal text (1 gives "1"). The viewer calls mirror this as a
 * text viewer over the same captions.
 */
using System;
using System.Collections.Generic;

namespace Zaltetra.Config
{
	partial class ConfigEditorByteFlags : ConfigEditor
	{
		private List<ByteFlagItem> items = new List<ByteFlagItem>();
		public void AddItem(int captionID, byte value)
		{
			items.Add(new ByteFlagItem(captionID, value));
		}

		public override unsafe void GetEditorDesc(EDITOR_DESC* pDesc)
		{
			pDesc->type = EditorType.Enum;
			pDesc->enumCount = items.Count;
		}
		/// <summary>
		/// itemID must be below the count that GetEditorDesc reported, because List indexing throws
		/// for anything outside 0 to Count - 1.
		/// </summary>
		public override unsafe void GetEditorItemDesc(int itemID, EDITOR_ITEM_DESC* pDesc)
		{
			pDesc->CaptionID = items[itemID].captionID;
			Tools.StrToWchar(items[itemID].value.ToString(), pDesc->ValueBuffer);
		}

		public override unsafe void GetViewerDesc(VIEWER_DESC* pDesc)
		{
			pDesc->type = ViewerType.Text;
			pDesc->length = items.Count;
		}

		public override unsafe void GetViewerItemDesc(int itemID, int* pCaptionID)
		{
			pCaptionID[0] = items[itemID].captionID;
		}
	}
	class ByteFlagItem
	{
		public int captionID;
		public byte value;
		public ByteFlagItem(int captionID, byte value)
		{
			this.captionID = captionID;
			this.value = value;
		}
	}
}
