namespace ZALTETRA.Config
{
	internal class PasswordLengthEditor : ConfigEditor
	{
		private long minLimit;
		private long maxLimit;
		private string format;
		
		public unsafe override void GetViewerDesc( ZALTETRA.Config.VIEWER_DESC* pDesc )
		{
			pDesc->type = (sbyte)ZALTETRA.Config.VIEWER_TYPE.VIEWER_N;
			pDesc->numerOfOption = 0;
		}
	}
}
