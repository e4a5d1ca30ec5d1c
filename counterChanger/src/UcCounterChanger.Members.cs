using System;

namespace counterChanger
{
	/// <summary>
	/// The state UcCounterChanger's static request helpers work with: the parent it shows its
	/// progress control on, the platform (1 desktop, 0 Windows CE), the progress controls, the
	/// external progress callback and the request count.
	/// </summary>
	public partial class UcCounterChanger
	{
		public delegate void FnNetReportProgresAddValueDelegate(int value);

		public static System.Windows.Forms.Control ParentControl;
		public static int Platform = 1;
		public static AdminTools.ucProgress _cProgress;
		public static AdminTools.ucProgress_m _cProgressM;
		public static FnNetReportProgresAddValueDelegate FnNetReportProgresAddValue;
		public static ulong RequestCount;

		public static void ClearDeviceParameters()
		{
			AdminTools.cMain.ClearDeviceParameters();
		}
	}
}
