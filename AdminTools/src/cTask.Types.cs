namespace AdminTools
{
	public partial class cTask
	{
		/// <summary>
		/// The kinds of task action, as QUEUE_ACTION_DESC.ActionType numbers them (1 to 8).
		/// </summary>
		public enum TASK_ACTION_TYPE : byte
		{
			TASK_ACTION_SESSION = 1,
			TASK_ACTION_DT_WORK,
			TASK_ACTION_GET_INFO,
			TASK_ACTION_SEND_COMMAND,
			TASK_ACTION_CONFIG_READ,
			TASK_ACTION_STATE_READ,
			TASK_ACTION_GET_DATA,
			TASK_ACTION_GET_JOURNAL
		}
	}
}
