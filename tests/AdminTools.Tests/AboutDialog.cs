using System;
using System.Windows.Forms;
using Xunit;

namespace AdminTools.Tests
{
	/// <summary>
	/// The about dialog of the active device module as ShowSetting opens it: its title, read and
	/// the dialog closed while it shows.
	/// </summary>
	internal static class AboutDialog
	{
		public static string Title(fMain f, string formType)
		{
			string shown = null;
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
					if (form.GetType().FullName == formType)
					{
						shown = form.Text;
						form.Close();
						timer.Stop();
						return;
					}
			};
			timer.Start();
			Assert.Equal(cError.OK, cSetting.ShowSetting(cGroup.DEVICE_TYPE, cGroup.MAIN_DLL, IntPtr.Zero, f.Handle));
			return shown;
		}
	}
}
