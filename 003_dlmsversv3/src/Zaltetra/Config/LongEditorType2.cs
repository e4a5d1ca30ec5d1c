/*
 * Fills the descriptor the same way as the other long editor but with viewer type 2, so the two
 * differ only in viewer type.
 */
using System.Windows.Forms;
namespace Zaltetra.Config
{
	internal class LongEditorType2 : ConfigEditor
	{
		private long minLimit;
		private long maxLimit;
		private string format;
		public override unsafe void GetViewerDesc(VIEWER_DESC* pDesc)
		{
			pDesc->ViewerType = 2;
			Tools.StrToWchar(this.format, pDesc->IntfcPointer);
			pDesc->Parameter = 0;
		}
	}
}
