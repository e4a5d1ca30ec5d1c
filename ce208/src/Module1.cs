using System.Diagnostics;

/// <summary>
/// The unit's global functions: the clock the timers read and the library release the
/// connection calls on cleanup.
/// </summary>
internal static class Module1
{
	/// <summary>
	/// Milliseconds from the high-resolution counter.
	/// </summary>
	public static double GetFqTime()
	{
		return (double)Stopwatch.GetTimestamp() * 1000.0 / (double)Stopwatch.Frequency;
	}

	/// <summary>
	/// The connection holds no library of its own, so a zero handle frees nothing.
	/// </summary>
	public static int FreeLibrary(int hLibModule)
	{
		return (hLibModule != 0) ? 1 : 0;
	}
}
