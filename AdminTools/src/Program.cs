using System;
using System.Windows.Forms;

namespace AdminTools
{
	/// <summary>
	/// The start: opens the main window; an error a handler lets through is shown by the
	/// program's own Common.ExceptionCommonProc.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.ThreadException += delegate(object sender, System.Threading.ThreadExceptionEventArgs e)
			{
				Common.ExceptionCommonProc(e.Exception);
			};
			Application.Run(new fMain());
		}
	}
}
