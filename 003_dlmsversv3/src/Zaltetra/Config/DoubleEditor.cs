/*
 * Config editor for double values that fills a native viewer descriptor with viewer type 1, a zero
 * parameter, and its format string copied as wide characters.
 */
using System.Windows.Forms;
namespace Zaltetra.Config
{
	internal class DoubleEditor : ConfigEditor
	{
		private double minLimit;
		private double maxLimit;
		private string format;

		public DoubleEditor(double minLimit, double maxLimit, string format)
		{
			this.minLimit = minLimit;
			this.maxLimit = maxLimit;
			this.format = format;
		}
		public override unsafe void GetViewerDesc(VIEWER_DESC* pDesc)
		{
			pDesc->ViewerType = 1;
			Tools.StrToWchar(this.format, pDesc->IntfcPointer);
			pDesc->Parameter = 0;
		}
	}
}
