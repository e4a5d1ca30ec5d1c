/*
 * Config editor for long values that writes viewer type 0, a zero parameter and its format string
 * into a native viewer descriptor.
 */
using System.Windows.Forms;
namespace Zaltetra.Config
{
	internal class LongEditor : ConfigEditor
	{
		private long minLimit;
		private long maxLimit;
		private string format;
		public override unsafe void GetViewerDesc(VIEWER_DESC* pDesc)
		{
			pDesc->ViewerType = 0;
			Tools.StrToWchar(this.format, pDesc->IntfcPointer);
			pDesc->Parameter = 0;
		}
	}
}
