namespace AdminTools
{
	/// <summary>
	/// Result codes of the setting layer: 0 is success, any other code is described by
	/// cSetting.GetError.
	/// </summary>
	public class cError
	{
		private cError()
		{
		}

		public const int OK = 0;
	}
}
