using System;
using System.IO;
using System.Windows.Forms;
using AdminTools;
using Tests;
using Xunit;

namespace AdminTools.Tests
{
	/// <summary>
	/// The DLMS device module in AdminTools' DEVICES folder, its meters behind the DLMS protocol
	/// stand-in (PROTOCOLS\DlmsProt.dll, meters 19 and 20 of DlmsProt.txt), run from the main window
	/// over a comm channel on a simulator's port: two meters of different types in one object.
	/// </summary>
	public partial class DlmsModuleJoinTests : IDisposable
	{
		private readonly Simulator Port;
		private readonly string Folder;
		private readonly fMain f;

		public DlmsModuleJoinTests()
		{
			string root = AppDomain.CurrentDomain.BaseDirectory;
			while (!Directory.Exists(Path.Combine(root, "stubs", "DlmsProt")))
				root = Path.GetDirectoryName(root);
			Port = new Simulator("ce208_sim.py", "");
			Folder = Directory.GetCurrentDirectory();
			Directory.SetCurrentDirectory(Port.Folder);

			cMain.GetPlatformID();
			File.Delete(cMain.SETTING_FOLDER + cGroup.NETWORK_FILE);
			f = new fMain();
			f.Show();
			Application.DoEvents();
			cMain.PROG_FOLDER = Path.Combine(root, "AdminTools", "bin", "Debug");
			cMain.LANGUAGE_FOLDER = Path.Combine(cMain.PROG_FOLDER, "LANGUAGE") + "/";
			foreach (byte type in new[] { cGroup.DEVICE_TYPE, cGroup.PROTOCOL_TYPE, cGroup.COMMCHAN_TYPE })
				cSetting.FillDllList(type);
			cSetting.FillDeviceTree(f.tvDevices, true);
			cGroup.Network.Protocol = new[] { new cGroup.TYPE_DESC { ID = 0, Description = "DlmsProt", Setting = new byte[0], AddSetting = new byte[0] } };
			cGroup.Network.CommChan = new[] { new cGroup.TYPE_DESC { ID = 0, Description = "comport", Setting = new byte[0], AddSetting = new byte[0] } };
			// no device active and the stand-in's meters as at the program's start: a test before this
			// one in the process set them
			cMain.ClearDeviceParameters();
			foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				if (a.GetName().Name == "DlmsProt")
					a.GetType("DlmsProt.Meters").GetMethod("Load").Invoke(null, new object[] { Path.Combine(Path.GetDirectoryName(a.Location), "DlmsProt.txt") });
			f.btnAddObject_Click(null, null);
			AddDevice(0, "CE208 SMP C2", 19, "11111111");
			AddDevice(1, "CE208 SMP S7", 20, "22222222");
			f.FocusDevice(0, 0);
			Assert.Equal(cError.OK, cMain.ChangeActiveCommChan(0, -1).Code);
			Assert.True(cSetting.SetCommChanSettings("1|9600|8|0|0|0|"));
			Assert.True(cSetting.GetDllSetting(cGroup.COMMCHAN_TYPE, 0, out int result));
			cGroup.Network.CommChan[0].Setting = cMain.CommSetting.SettingStruct;
		}

		private void AddDevice(int row, string type, int address, string password)
		{
			f.btnAddDevice_Click(null, null);
			f.dgvDevices.Rows[row].Cells[2].Value = Array.Find(cSetting.DeviceDllList, d => d.ModuleName == "dlms_vers_v3").ModulePath;
			f.dgvDevices.Rows[row].Cells[3].Value = type;
			f.dgvDevices.Rows[row].Cells[4].Value = address;
			f.dgvDevices.Rows[row].Cells[5].Value = password;
			f.dgvDevices.Rows[row].Cells[6].Value = 0;
			f.dgvDevices.Rows[row].Cells[7].Value = 0;
		}

		public void Dispose()
		{
			f.Close();
			Directory.SetCurrentDirectory(Folder);
			Port.Dispose();
		}

		private cGroup.DEVICE Device(int index)
		{
			return cGroup.Network.Objects[0].Devices[index];
		}

		// The request on the meter of that row: the window runs a request on the checked devices
		// of the focused device's type.
		private cGroup.DEVICE Execute(int device, cConst.RequestType request)
		{
			f.FocusDevice(0, device);
			Window.Request(f, request);
			Assert.True(Device(device).ExchangeState != (int)cConst.ExchangeState.Fail, Device(device).ErrorDescription);
			return Device(device);
		}

		[Fact]
		public void SearchFindsBothMetersAndConnectOpensThem()
		{
			Assert.Equal("019019019019", Execute(0, cConst.RequestType.Search).SerialNumber);
			Assert.Equal("020020020020", Execute(1, cConst.RequestType.Search).SerialNumber);
			Assert.Equal("CE208 SMP S7", Device(1).VersionDesc);
			Assert.Equal((int)cConst.SessionStates.OpenedConn, Execute(0, cConst.RequestType.Connect).SessionState);
			Assert.Equal((int)cConst.SessionStates.OpenedConn, Execute(1, cConst.RequestType.Connect).SessionState);
		}

		// The page of a meter's tree: a section (its caption) or an item of it (its ID)
		private void Select(int device, string section, int itemID = -1)
		{
			f.FocusDevice(0, device);
			TreeNode node = Window.Page(f.tvDevices.Nodes, "dlms_vers_v3", Device(device).VersionDesc, section, itemID);
			Assert.NotNull(node);
			f.SelectTreeNode(node);
		}

		// Every row of the page's result grid checked for the request
		private void CheckAll()
		{
			foreach (DataGridViewRow r in f.dgvResult.Rows)
				r.Cells[0].Value = true;
		}

		[Fact]
		public void ClockIsReadSetAndCorrected()
		{
			Execute(0, cConst.RequestType.Connect);
			Select(0, cConst.ITEM_DT_CAP);
			Execute(0, cConst.RequestType.GetTime);
			Assert.Contains("14.12.2026 12:00", cMain.DT.stDevDT);
			Execute(0, cConst.RequestType.SetTime);
			Assert.Contains(DateTime.Now.ToString("dd.MM.yyyy HH:"), cMain.DT.stDevDT);
			Execute(1, cConst.RequestType.Connect);
			Select(1, cConst.ITEM_DT_CAP);
			Execute(1, cConst.RequestType.СorrectionTime);
			Assert.Contains(DateTime.Now.ToString("dd.MM.yyyy HH:"), cMain.DT.stDevDT);
		}

		[Fact]
		public void InformationShowsBothMeters()
		{
			Execute(0, cConst.RequestType.Connect);
			Select(0, cConst.ITEM_INFO_CAP);
			CheckAll();
			Execute(0, cConst.RequestType.GetInfoUSO);
			Assert.Equal(new[] { "019019019019", "CE2085:1", "", "019019019019" }, Window.Values(f));
			// the second meter chosen in the device grid once: the requests after it, its page and
			// the task page stay on it
			f.dgvDevices.CurrentCell = f.dgvDevices.Rows[1].Cells[0];
			Window.Request(f, cConst.RequestType.Connect);
			f.SelectTreeNode(Window.Page(f.tvDevices.Nodes, "dlms_vers_v3", "CE208 SMP S7", cConst.ITEM_INFO_CAP, -1));
			CheckAll();
			Window.Request(f, cConst.RequestType.GetInfoUSO);
			Assert.Contains("020020020020", Window.Values(f));
			Assert.Equal(1, f.dgvDevices.CurrentRow.Index);
			Assert.Equal("CE208 SMP S7", f.txtDevType.Text);
		}

		[Fact]
		public void RelayCommandSwitchesTheRelayTheStatePageShows()
		{
			Execute(0, cConst.RequestType.Connect);
			Select(0, cConst.ITEM_STATE_CAP, 75);
			CheckAll();
			Execute(0, cConst.RequestType.GetStateUSO);
			string before = string.Join("|", Window.Values(f));
			Select(0, cConst.ITEM_COMMAND_CAP, 9);
			f.dgvResult.Rows[0].Cells[2].Value = "0";
			Execute(0, cConst.RequestType.SetCommand);
			Select(0, cConst.ITEM_STATE_CAP, 75);
			CheckAll();
			Execute(0, cConst.RequestType.GetStateUSO);
			Assert.NotEqual(before, string.Join("|", Window.Values(f)));
		}

		[Fact]
		public void StateShowsEachMetersCurrentState()
		{
			Execute(0, cConst.RequestType.Connect);
			Select(0, cConst.ITEM_STATE_CAP, 10000);
			CheckAll();
			Execute(0, cConst.RequestType.GetStateUSO);
			Assert.Equal("1", Window.Values(f)[1]);
			Assert.Equal("230,10000", Window.Values(f)[3]);
			Execute(1, cConst.RequestType.Connect);
			Select(1, cConst.ITEM_STATE_CAP, 10000);
			CheckAll();
			Execute(1, cConst.RequestType.GetStateUSO);
			Assert.Equal("2", Window.Values(f)[1]);
			Assert.Equal("229,90000", Window.Values(f)[3]);
		}


		// The readings of a data page over a time range: the values of the result rows the window
		// shows (time / channel / tariff / state) that the meter answered (state 0)
		private double[] Readings(int device, int itemID, string from, string to, cConst.RequestType request = cConst.RequestType.GetDataCalc)
		{
			Select(device, cConst.ITEM_DATA_CAP, itemID);
			f.dgvResult.Rows[0].Cells[2].Value = from;
			f.dgvResult.Rows[1].Cells[2].Value = to;
			CheckAll();
			Execute(device, request);
			var values = new System.Collections.Generic.List<double>();
			foreach (DataGridViewRow r in f.dgvResult.Rows)
				if (Convert.ToString(r.Cells[1].Value).EndsWith(cConst.ACTION_PATH_SEPARATOR + "0"))
					values.Add(double.Parse(Convert.ToString(r.Cells[2].Value)));
			return values.ToArray();
		}

		[Fact]
		public void DataGivesCurrentArchiveAndProfileReadings()
		{
			Execute(0, cConst.RequestType.Connect);
			// energy A+: the sum and tariff 1; the December entry of the month archive; the two
			// half hours of the load profile, in kWh
			Assert.Equal(new[] { 1234.567, 1000 }, Readings(0, 5, "14.12.2026 00:00:00", "15.12.2026 00:00:00"));
			Assert.Equal(new[] { 1200.0, 500 }, Readings(0, 12, "01.11.2026 00:00:00", "15.12.2026 00:00:00"));
			Assert.Equal(new[] { 0.25, 0.375 }, Readings(0, 25, "14.12.2026 00:00:00", "14.12.2026 01:00:00"));
		}

		[Fact]
		public void DataOfEveryChannelIsSavedToStorageAndReadBack()
		{
			Window.UseStorage(f, 0, Port.Folder);
			Execute(0, cConst.RequestType.Connect);
			double[] read = Readings(0, 5, "14.12.2026 00:00:00", "15.12.2026 00:00:00");
			Execute(0, cConst.RequestType.GetDataSetting);
			// the four channels' records read back from storage, more than once as a user would
			for (int n = 0; n < 3; n++)
				Assert.Equal(read, Readings(0, 5, "14.12.2026 00:00:00", "15.12.2026 00:00:00", cConst.RequestType.GetDataDaily));
		}

		// The results the program keeps of the request: its files under TEMP written since
		private string Results(DateTime since)
		{
			string text = "";
			foreach (string file in Directory.GetFiles(cMain.TMP_FOLDER.Replace('\\', '/'), "*", SearchOption.AllDirectories))
				if (File.GetLastWriteTime(file) >= since)
					text += File.ReadAllText(file, System.Text.Encoding.GetEncoding(28591)).Replace("\0", "");
			return text;
		}

		[Fact]
		public void JournalGivesTheMetersEvents()
		{
			Execute(0, cConst.RequestType.Connect);
			Select(0, cConst.ITEM_JOURNAL_CAP, 0);
			f.dgvResult.Rows[0].Cells[2].Value = "01.12.2026 00:00:00";
			f.dgvResult.Rows[1].Cells[2].Value = "14.12.2026 00:00:00";
			CheckAll();
			Execute(0, cConst.RequestType.GetEvents);
			// the second event with its working time (3600 s), as the window shows it
			int row = Array.FindIndex(Window.Names(f), n => n == "13.12.2026 09:00:00");
			Assert.Contains("1:00:00", Window.Values(f)[row]);
			// the other meter's row clicked on the Сеть tab: the page lists its events, none read
			f.dgvDevices.CurrentCell = f.dgvDevices.Rows[1].Cells[0];
			Assert.DoesNotContain("13.12.2026 09:00:00", Window.Names(f));
		}

		[Fact]
		public void TaskOfSessionAndClockRunsOnTheMeter()
		{
			Window.UseStorage(f, 0, Port.Folder);
			f.FocusDevice(0, 0);
			DateTime since = DateTime.Now.AddSeconds(-1);
			Window.SessionAndClockTask(f);
			Assert.Equal((int)cConst.SessionStates.OpenedConn, Device(0).SessionState);
			Assert.Contains("14.12.2026 12:00:00", Results(since));
		}

		[Fact]
		public void AboutDialogNamesTheModule()
		{
			Assert.Equal("Счётчики DLMS (СПОДЭС)", Window.AboutTitle(f, "ce308.AboutAtom"));
		}

		[Fact]
		public void WrongPasswordEndsInTheProgramsErrorForThatMeterOnly()
		{
			// both meters in one request: the first with a password its meter refuses
			f.dgvDevices.Rows[0].Cells[5].Value = "00000000";
			f.dgvDevices.Rows[1].Cells[3].Value = "CE208 SMP C2";
			f.FocusDevice(0, 0);
			Window.Request(f, cConst.RequestType.Connect);
			Assert.Equal((int)cConst.ExchangeState.Fail, Device(0).ExchangeState);
			Assert.StartsWith(cConst.ERR_NO_NAME, Device(0).ErrorDescription);
			Assert.Equal("020020020020", Device(1).SerialNumber);
			Assert.Equal((int)cConst.SessionStates.OpenedConn, Device(1).SessionState);
		}

		// A value of the page's row entered and checked for the request
		private void Enter(int row, string value)
		{
			f.dgvResult.Rows[row].Cells[2].Value = value;
			f.dgvResult.Rows[row].Cells[0].Value = true;
		}

		[Fact]
		public void ConfigurationOfTheThirdMeterIsReadWrittenAndSavedToStorage()
		{
			// a CE207 (meter 21 of the stand-in's file), with a storage
			AddDevice(2, "CE207", 21, "33333333");
			Window.UseStorage(f, 2, Port.Folder);
			Execute(2, cConst.RequestType.Connect);
			// the voltage quality page: the matched voltage, the dip, overvoltage and interruption
			// thresholds in percent of it
			Select(2, cConst.ITEM_CONFIG_CAP, 30);
			CheckAll();
			Execute(2, cConst.RequestType.GetConfigUSO);
			Assert.Equal(new[] { "230", "90,0", "110,0", "5,0" }, Window.Values(f));
			Enter(1, "85");
			Execute(2, cConst.RequestType.GetConfigCalcAct);
			Execute(2, cConst.RequestType.SetConfigCalc);
			Enter(1, "");
			Execute(2, cConst.RequestType.UpdateConfigUSO);
			Assert.Equal("85,0", Window.Values(f)[1]);
			Enter(1, "");
			Execute(2, cConst.RequestType.GetConfigUSO);
			Assert.Equal("85,0", Window.Values(f)[1]);
			// the page's group and the section are no pages: selected, or the group collapsed over
			// the selected page (Mono selects the group), they load nothing and clear the grid
			TreeNode page = Window.Page(f.tvDevices.Nodes, "dlms_vers_v3", "CE207", cConst.ITEM_CONFIG_CAP, 30);
			f.SelectTreeNode(Window.Page(f.tvDevices.Nodes, "dlms_vers_v3", "CE207", cConst.ITEM_CONFIG_CAP, -1));
			Assert.Equal(0, f.dgvResult.Rows.Count);
			((TabControl)f.tvDevices.Parent.Parent).SelectedTab = (TabPage)f.tvDevices.Parent;
			f.tvDevices.SelectedNode = page;
			Assert.Equal(4, f.dgvResult.Rows.Count);
			page.Parent.Collapse();
			Assert.Same(page.Parent, f.tvDevices.SelectedNode);
			Assert.Equal(0, f.dgvResult.Rows.Count);
		}
	}
}
