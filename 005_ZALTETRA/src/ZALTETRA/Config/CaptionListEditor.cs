/*
 * Exposes a fixed list of caption/value pairs to native descriptors: the editor reports type
 * EDITOR_SL with the item count, and the viewer reports VIEWER_SL with one caption per item.
 */
namespace Zaltetra.Config
{
	internal class CaptionListEditor : ConfigEditor
	{
		private System.Collections.Generic.List<EditorItem> items = new System.Collections.Generic.List<EditorItem>();
		public void AddItem( int captionID, long value )
		{
			items.Add( new EditorItem( captionID, value ) );
		}
		public override unsafe void GetEditorDesc( EDITOR_DESC* pDesc )
		{
			pDesc->type = (sbyte)(EDITOR_TYPE.EDITOR_SL);
			pDesc->netocount = items.Count;
		}
		public override unsafe void GetEditorItemDesc( int itemID, EDITOR_ITEM_DESC* pDesc )
		{
			// itemID is the position given by AddItem order; the long value is sent as its decimal
			// text.
			pDesc->CaptionID = this.items[ itemID ].captionID;
			Tools.StrToWchar( this.items[ itemID ].value.ToString(), pDesc->ValueBuffer );
		}
		public override unsafe void GetViewerDesc( VIEWER_DESC* pDesc )
		{
			pDesc->type = (sbyte)VIEWER_TYPE.VIEWER_SL;
			pDesc->numerOfOption = items.Count;
		}
		public override unsafe void GetViewerItemDesc( int itemID, int* pCaptionID )
		{
			*pCaptionID = items[itemID].captionID;
		}
	}
}
