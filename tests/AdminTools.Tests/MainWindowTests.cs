/*
 * Drives the main window the way a user would, by calling its click handlers and setting its grid
 * cells, list indexes and text boxes directly. Each test opens its own fMain. The program keeps
 * its state in static classes (cMain, cGroup, cSetting, cTask), so that state outlives a window
 * and carries over from one test to the next. Tests that need an empty network delete the saved
 * network file first. The restart test relies on this: it checks the network a second window loads
 * from that file.
 */
using System.IO;
using System.Windows.Forms;
using AdminTools;
using Xunit;

namespace AdminTools.Tests
{
	/// <summary>
	/// The main window's jobs, run through its own controls and handlers: the start, the network
	/// across a restart, a request on a device whose module is absent, a task, the language.
	/// </summary>
	public class MainWindowTests
	{
		/// <summary>
		/// DoEvents handles the messages that Show queued, so the window has finished starting
		/// before a test reads its controls.
		/// </summary>
		private static fMain Open()
		{
			fMain f = new fMain();
			f.Show();
			Application.DoEvents();
			return f;
		}

		/// <summary>
		/// Without this delete a window starts with whatever network an earlier test saved.
		/// </summary>
		private static void ClearNetwork()
		{
			cMain.GetPlatformID();
			File.Delete(cMain.SETTING_FOLDER + cGroup.NETWORK_FILE);
		}

		[Fact]
		public void StartShowsModuleListsDeviceTreeAndEmptyNetwork()
		{
			ClearNetwork();
			fMain f = Open();

			Assert.Same(f, cMain.ParentControl);
			Assert.Same(f, counterChanger.UcCounterChanger.ParentControl);
			Assert.Equal(2, cLanguage.LanguageList.Length);
			Assert.Equal("Администрирование счётчиков", f.Text);
			Assert.Equal(2, cMain.User.Type);
			Assert.Equal(cSetting.DeviceDllList.Length + cSetting.ProtocolDllList.Length + cSetting.CommDllList.Length
				+ cSetting.StorageDllList.Length, f.dgvModules.Rows.Count);
			Assert.Equal(cConst.DEVICE_CAP, f.tvDevices.Nodes[0].Text);
			Assert.Empty(cGroup.Network.Objects);
			Assert.Equal(0, f.dgvObjects.Rows.Count);
			f.Close();
		}

		[Fact]
		public void NetworkOfTwoObjectsIsSeenAgainAfterRestart()
		{
			ClearNetwork();
			fMain f = Open();
			f.btnAddObject_Click(null, null);
			f.btnAddDevice_Click(null, null);
			f.btnAddDevice_Click(null, null);
			// Cells 4 and 5 of a device row come back after the restart as the device's Address
			// (42) and UserPass.
			f.dgvDevices.Rows[1].Cells[4].Value = "42";
			f.dgvDevices.Rows[1].Cells[5].Value = "777777";
			f.btnAddObject_Click(null, null);
			f.btnAddDevice_Click(null, null);
			// The second window below sees only what this save wrote.
			f.btnSaveNetwork_Click(null, null);
			f.Close();

			f = Open();
			Assert.Equal(2, f.dgvObjects.Rows.Count);
			Assert.Equal(2, cGroup.Network.Objects[0].Devices.Length);
			Assert.Single(cGroup.Network.Objects[1].Devices);
			Assert.Equal(42u, cGroup.Network.Objects[0].Devices[1].Address);
			Assert.Equal("777777", cGroup.Network.Objects[0].Devices[1].UserPass);
			// Checked was never set here; a device added with the button is expected to be
			// checked.
			Assert.True(cGroup.Network.Objects[0].Devices[1].Checked);
			f.Close();
		}

		[Fact]
		public void RequestOnDeviceWithAbsentModuleEndsInProgramsError()
		{
			ClearNetwork();
			fMain f = Open();
			f.btnAddObject_Click(null, null);
			f.btnAddDevice_Click(null, null);
			f.dgvDevices.Rows[0].Cells[2].Value = "absent";
			f.FocusDevice(0, 0);
			// Both flags are set only around the click; the finally restores them so that a throw
			// inside cannot leave them changed for later tests in the process.
			cMain.MasterWork = true;
			cMain.MasterWorkShowErrors = false;
			try
			{
				// The list starts at the enum's value 1, so a request's index in it is its enum
				// value minus one.
				f.cbRequest.SelectedIndex = (int)cConst.RequestType.Search - 1;
				f.btnExecute_Click(null, null);
			}
			finally
			{
				cMain.MasterWork = false;
				cMain.MasterWorkShowErrors = true;
			}

			// Cell 9 of the device row shows the error text the request ended with.
			Assert.Equal(cConst.PROTOCOL_DLL_NOT_SET, f.dgvDevices.Rows[0].Cells[9].Value);
			Assert.Equal((int)cConst.ExchangeState.Fail, cGroup.Network.Objects[0].Devices[0].ExchangeState);
			// No progress display is left behind after the failed request.
			Assert.Null(cMain.cProgress);
			f.Close();
		}

		[Fact]
		public void TaskOfTwoActionsIsSavedReloadedAndReordered()
		{
			fMain f = Open();
			f.txtDevType.Text = "MainWindowTests";
			Window.NewSessionAndClockTask(f);
			f.btnSaveTask_Click(null, null);

			// Reloading shows that the task came from the saved file rather than from memory.
			f.btnLoadTasks_Click(null, null);
			Assert.Single(cTask.Tasks);
			f.lbTasks.SelectedIndex = 0;
			Assert.Equal(new object[] { "Сеанс (Сессия)", "Время (Дата и время)" }, Items(f.lbActions));

			// The second action is moved above the first, then saved and reloaded, so the reversed
			// order must come from the file.
			f.lbActions.SelectedIndex = 1;
			f.btnUp_Click(null, null);
			f.btnSaveTask_Click(null, null);
			f.btnLoadTasks_Click(null, null);
			f.lbTasks.SelectedIndex = 0;
			Assert.Equal(new object[] { "Время (Дата и время)", "Сеанс (Сессия)" }, Items(f.lbActions));
			f.Close();
		}

		[Fact]
		public void LanguageSwitchesTheCaptions()
		{
			fMain f = Open();
			// Index 1 of the language list is the English captions and index 0 the Russian ones.
			f.cbLanguage.SelectedIndex = 1;
			Assert.Equal("Meter administration", f.Text);
			Assert.Equal("Address", f.dgvObjects.Columns[1].HeaderText);
			f.cbLanguage.SelectedIndex = 0;
			Assert.Equal("Администрирование счётчиков", f.Text);
			Assert.Equal("Адрес", f.dgvObjects.Columns[1].HeaderText);
			f.Close();
		}

		/// <summary>
		/// The items are copied into an array so that Assert.Equal compares them element by
		/// element.
		/// </summary>
		private static object[] Items(ListBox List)
		{
			object[] Items = new object[List.Items.Count];
			List.Items.CopyTo(Items, 0);
			return Items;
		}
	}
}
