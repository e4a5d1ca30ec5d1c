/*
 * Two table editors that the config host queries through raw descriptor pointers. Each keeps an
 * ordered list of caption and value pairs filled by AddItem, reports its item count and a type
 * code in the editor and viewer descriptors, and hands out one pair for each item index the host
 * asks for. The check table and the lookup table differ only in the type code they put into the
 * editor descriptor; both report the same viewer type.
 */
using System;
using System.Collections.Generic;
using static Zaltetra.Tools;

namespace Zaltetra.Config
{
    class ConfigEditorCheckTable : ConfigEditor
    {
        /// <summary>
        /// A pair's position in this list is the itemID that GetEditorItemDesc and
        /// GetViewerItemDesc take; an itemID at or above the reported count makes the List indexer
        /// throw.
        /// </summary>
        private List<EditorItem> items = new List<EditorItem>();

        public void AddItem(int captionID, Int64 value)
        {
            items.Add(new EditorItem(captionID, value));
        }

        public override unsafe void GetEditorDesc(EDITOR_DESC* pDesc)
        {
            unsafe
            {
                EDITOR_DESC* ptr = pDesc;
                ptr->type = 10;
                ptr->tableCount = (UInt32)(items.Count);
            }
        }

        public override unsafe void GetEditorItemDesc(int itemID, EDITOR_ITEM_DESC* pDesc)
        {
            // The value reaches the host as its decimal text, written into the descriptor's
            // wide-character buffer; for example, -720 becomes "-720".
            pDesc->CaptionID = items[itemID].captionID;
            Tools.StrToWchar(items[itemID].value.ToString(), pDesc->ValueBuffer);
        }

        public override unsafe void GetViewerDesc(VIEWER_DESC* pDesc)
        {
            unsafe
            {
                VIEWER_DESC* ptr = pDesc;
                ptr->type = 4;
                ptr->count = (UInt32)(items.Count);
            }
        }

        public override unsafe void GetViewerItemDesc(Int32 itemID, Int32* pCaptionID)
        {
            unsafe
            {
                Int32* captionPtr = pCaptionID;
                *captionPtr = items[itemID].captionID;
            }
        }
    }

    class ConfigEditorLookupTable : ConfigEditor
    {
        private List<EditorItem> items = new List<EditorItem>();

        public void AddItem(int captionID, Int64 value)
        {
            items.Add(new EditorItem(captionID, value));
        }

        public override unsafe void GetEditorDesc(EDITOR_DESC* pDesc)
        {
            unsafe
            {
                EDITOR_DESC* ptr = pDesc;
                ptr->type = 1;
                ptr->tableCount = (UInt32)(items.Count);
            }
        }

        public override unsafe void GetEditorItemDesc(int itemID, EDITOR_ITEM_DESC* pDesc)
        {
            pDesc->CaptionID = items[itemID].captionID;
            Tools.StrToWchar(items[itemID].value.ToString(), pDesc->ValueBuffer);
        }

        public override unsafe void GetViewerDesc(VIEWER_DESC* pDesc)
        {
            unsafe
            {
                VIEWER_DESC* ptr = pDesc;
                ptr->type = 4;
                ptr->count = (UInt32)(items.Count);
            }
        }

        public override unsafe void GetViewerItemDesc(Int32 itemID, Int32* pCaptionID)
        {
            unsafe
            {
                Int32* captionPtr = pCaptionID;
                *captionPtr = items[itemID].captionID;
            }
        }
    }

    /// <summary>
    /// Caption and value pair shared by both table editors; it has no behaviour beyond its two
    /// fields.
    /// </summary>
    class EditorItem
    {
        public int captionID;
        public Int64 value;

        public EditorItem(int captionID, Int64 value)
        {
            this.captionID = captionID;
            this.value = value;
        }
    }
}
