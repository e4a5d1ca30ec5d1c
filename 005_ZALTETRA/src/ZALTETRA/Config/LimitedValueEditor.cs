/*
 * Describes a limit-bounded numeric editor whose viewer reports type VIEWER_N with no list
 * options.
 */
namespace Zaltetra.Config
{
	internal class LimitedValueEditor :  ConfigEditor
	{
		private long minLimit;
		private long maxLimit;
		private string format;
		public unsafe override void GetViewerDesc( VIEWER_DESC* pDesc )
		{
			pDesc->type = (sbyte)(VIEWER_TYPE.VIEWER_N);
			pDesc->numerOfOption = 0;
		}
	}
}
