/*
 * Measures time against Module1.GetFqTime from a start point that Restart resets, and Comm checks
 * IsElapsed with millisecond timeouts. Wait spins until the interval passes and calls
 * Application.DoEvents on each pass, so window messages keep being handled.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace RenteNex
{
	internal class Timer
	{
		public Timer()
		{
			this.BeginTime = Module1.GetFqTime();
		}

		public void Restart()
		{
			this.BeginTime = Module1.GetFqTime();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsElapsed(double Interval_Value)
		{
			return Interval_Value <= Module1.GetFqTime() - this.BeginTime;
		}

		public double Elapsed()
		{
			return Module1.GetFqTime() - this.BeginTime;
		}

		public static void Wait(double TimeValue_ms)
		{
			double fqTime = Module1.GetFqTime();
			for (;;)
			{
				Application.DoEvents();
				if (TimeValue_ms <= Module1.GetFqTime() - fqTime)
				{
					break;
				}
			}
		}

		private double BeginTime;
	}
}
