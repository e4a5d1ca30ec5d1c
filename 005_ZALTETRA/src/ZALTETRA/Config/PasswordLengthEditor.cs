/*
 * Carries a password length range from its constructor and reports its viewer as VIEWER_N with no
 * options.
 */
namespace Zaltetra.Config
{
	internal class PasswordLengthEditor : ConfigEditor
	{
		private long minLimit;
		private long maxLimit;
		private string format;

		/// <summary>
		/// CGeneralItem passes 6 and 6, so the range admits exactly one length.
		/// </summary>
		public PasswordLengthEditor(long minLimit, long maxLimit)
		{
			this.minLimit = minLimit;
			this.maxLimit = maxLimit;
		}
		
		public unsafe override void GetViewerDesc( VIEWER_DESC* pDesc )
		{
			pDesc->type = (sbyte)Zaltetra.Config.VIEWER_TYPE.VIEWER_N;
			pDesc->numerOfOption = 0;
		}
	}
}
