/*
 * Holds an ordered list of caption/value pairs that fills native editor and viewer descriptors;
 * CGeneralItem builds its option lists from it, and each list position becomes the itemID the
 * native side asks for.
 */
namespace Zaltetra.Config
{
	internal class OptionListEditor : ConfigEditor
	{
		private System.Collections.Generic.List<EditorItem> items = new System.Collections.Generic.List<EditorItem>();
		public void AddItem( int captionID, long value )
		{
			this.items.Add( new EditorItem( captionID, value ) );
		}
		public unsafe override void GetEditorDesc( EDITOR_DESC* pDesc )
		{
			// Same as CaptionListEditor except that the editor type is EDITOR_SL64.
			pDesc->type = (sbyte)Zaltetra.Config.EDITOR_TYPE.EDITOR_SL64;
			pDesc->netocount = this.items.Count;
		}
		public override unsafe void GetEditorItemDesc( int itemID, EDITOR_ITEM_DESC* pDesc )
		{
			pDesc->CaptionID = this.items[ itemID ].captionID;
			// The value crosses as decimal text, so a value of 60 becomes "60".
			Tools.StrToWchar( this.items[ itemID ].value.ToString(), pDesc->ValueBuffer );
		}
		public unsafe override void GetViewerDesc( VIEWER_DESC* pDesc )
		{
			pDesc->type = (sbyte)Zaltetra.Config.VIEWER_TYPE.VIEWER_SL;
			pDesc->numerOfOption = this.items.Count;
		}
		public unsafe override void GetViewerItemDesc( int itemID, int* pCaptionID )
		{
			*pCaptionID = this.items[itemID].captionID;
		}
	}
}
