using System;
using System.Windows.Forms;
using Xunit;

namespace AdminTools.Tests
{
	/// <summary>
	/// What the device modules' join tests do in the main window: a request run as its button runs
	/// it, the page of a meter's tree, the values of the result grid, the module's about dialog.
	/// </summary>
	internal static class Window
	{
		// The request from the window's list, run on the focused device's type, no message boxes
		public static void Request(fMain f, cConst.RequestType request)
		{
			cMain.MasterWork = true;
			cMain.MasterWorkShowErrors = false;
			try
			{
				int index = (int)request - 1;
				if (request > cConst.RequestType.Wait)
					index--;
				f.cbRequest.SelectedIndex = index;
				f.btnExecute_Click(null, null);
			}
			finally
			{
				cMain.MasterWork = false;
				cMain.MasterWorkShowErrors = true;
			}
		}

		// The page of the tree of a module's device type: a section (its caption) or an item of it (its ID)
		public static TreeNode Page(TreeNodeCollection nodes, string module, string type, string section, int itemID)
		{
			foreach (TreeNode n in nodes)
			{
				cSetting.DeviceTreeMainNodeTag tag = n.Tag as cSetting.DeviceTreeMainNodeTag;
				if (tag != null && (cSetting.DeviceDllList[tag.ModuleIndex].ModuleName != module || cSetting.DeviceDllList[tag.ModuleIndex].Device[tag.VersionIndex].Desc != type))
					continue;
				if (itemID < 0 && n.Text == section && n.Parent != null && n.Parent.Tag is cSetting.DeviceTreeMainNodeTag)
					return n;
				if (itemID >= 0 && n.Tag is string && ((string)n.Tag).EndsWith("," + itemID) && InSection(n, section))
					return n;
				TreeNode found = Page(n.Nodes, module, type, section, itemID);
				if (found != null)
					return found;
			}
			return null;
		}

		private static bool InSection(TreeNode n, string section)
		{
			for (; n != null; n = n.Parent)
				if (n.Text == section && n.Parent != null && n.Parent.Tag is cSetting.DeviceTreeMainNodeTag)
					return true;
			return false;
		}

		public static string[] Values(fMain f)
		{
			string[] values = new string[f.dgvResult.Rows.Count];
			for (int i = 0; i < values.Length; i++)
				values[i] = Convert.ToString(f.dgvResult.Rows[i].Cells[2].Value);
			return values;
		}

		// The title of the about dialog that ShowSetting opens, the dialog closed as it shows
		public static string AboutTitle(fMain f, string formType)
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
