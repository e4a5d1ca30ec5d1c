using System;

namespace Zaltetra
{
	/// <summary>
	/// The device module's protocol session, which the sections open and close around the host's
	/// requests. The module that takes a request sets these before it hands the request on.
	/// </summary>
	public static class ModuleSession
	{
		public static Action<SESSION> Open;
		public static Action<SESSION> Close;
		/// <summary>
		/// Lets the protocol close its session when a read fails; a protocol without that choice
		/// leaves it as it is.
		/// </summary>
		public static Action SetCloseByError = delegate { };
	}
}
