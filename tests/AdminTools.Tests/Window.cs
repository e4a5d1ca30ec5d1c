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
			return Column(f, 2);
		}

		public static string[] Names(fMain f)
		{
			return Column(f, 1);
		}

		private static string[] Column(fMain f, int column)
		{
			string[] values = new string[f.dgvResult.Rows.Count];
			for (int i = 0; i < values.Length; i++)
				values[i] = Convert.ToString(f.dgvResult.Rows[i].Cells[column].Value);
			return values;
		}

		// The title of the about dialog that the Настройка button opens for the focused device's
		// module after the device grid, the dialog closed by its OK button
		public static string AboutTitle(fMain f, string formType)
		{
			string shown = null;
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
					if (form != f)
					{
						if (form.GetType().FullName == formType)
							shown = form.Text;
						form.AcceptButton.PerformClick();
						return;
					}
			};
			timer.Start();
			f.dgvDevices.Focus();
			f.btnTypeSetting_Click(null, null);
			timer.Stop();
			return shown;
		}

		// The storage module over a folder, the storage of the device of that row: a task keeps its results there
		public static void UseStorage(fMain f, int row, string folder)
		{
			cSetting.FillDllList(cGroup.STORAGE_TYPE);
			cGroup.Network.Storage = new[] { new cGroup.TYPE_DESC { ID = 0, Description = "filestorage", Setting = System.Text.Encoding.Unicode.GetBytes(folder + "/STORAGE"), AddSetting = new byte[0] } };
			f.dgvDevices.Rows[row].Cells[8].Value = 0;
		}

		// A new task "Опрос" of the task page's device type, the only one of it, with two actions:
		// "Сеанс" (the session) and "Время" (the clock)
		public static void NewSessionAndClockTask(fMain f)
		{
			if (System.IO.Directory.Exists(cMain.TASK_FOLDER + f.txtDevType.Text))
				System.IO.Directory.Delete(cMain.TASK_FOLDER + f.txtDevType.Text, true);
			f.txtCaption.Text = "Опрос";
			f.btnNewTask_Click(null, null);
			f.txtCaption.Text = "Сеанс";
			f.cbActionType.SelectedIndex = 0;
			f.btnAddAction_Click(null, null);
			f.txtCaption.Text = "Время";
			f.cbActionType.SelectedIndex = 1;
			f.btnAddAction_Click(null, null);
		}

		// A task of the focused device's type made, saved and run from the task page: its actions
		// open the session and read the clock
		public static void SessionAndClockTask(fMain f)
		{
			NewSessionAndClockTask(f);
			for (int i = 0; i < 2; i++)
			{
				f.lbActions.SelectedIndex = i;
				f.cbExecuteType.SelectedIndex = (int)cConst.eEXECUTE_ACTION.START;
			}
			f.btnSaveTask_Click(null, null);
			f.btnLoadTasks_Click(null, null);
			f.lbTasks.SelectedIndex = 0;
			f.btnExecuteTask_Click(null, null);
		}
	}
}
