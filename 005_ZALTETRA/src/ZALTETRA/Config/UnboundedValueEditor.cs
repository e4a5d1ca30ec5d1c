/*
 * Describes a numeric editor whose viewer reports type VIEWER_UD with no list options.
 */
namespace Zaltetra.Config
{
	internal class UnboundedValueEditor :  ConfigEditor
	{
		private long minLimit;
		private long maxLimit;
		private string format;
		public unsafe override void GetViewerDesc( VIEWER_DESC* pDesc )
		{
			pDesc->type = (sbyte)(VIEWER_TYPE.VIEWER_UD);
			pDesc->numerOfOption = 0;
		}
	}
}
