/*
 * Runs the main window's request path end to end against a simulated meter. The constructor builds
 * a network of one object with one v1 device on a serial comm channel whose port is the
 * simulator's. Each test then drives the window's buttons through the Window helpers and checks
 * the device's state, the result grid or a cache file. The constructor sets shared state in the
 * static cMain, cGroup and cSetting fields and Dispose resets part of it, so every test relies on
 * xUnit building a fresh instance with its own simulator. The working directory is the simulator's
 * folder for the whole test and is restored on Dispose.
 */
using System;
using System.IO;
using System.Windows.Forms;
using AdminTools;
using Tests;
using Xunit;

namespace AdminTools.Tests
{
	/// <summary>
	/// The v1 device module in AdminTools' DEVICES folder, its meter behind the IEC protocol
	/// stand-in (PROTOCOLS\IecProt.dll, the meter of stubs/IecProt/iecmeter.txt), run from the main
	/// window over a comm channel on a simulator's port.
	/// </summary>
	public class V1ModuleJoinTests : IDisposable
	{
		/// <summary>
		/// The simulator process; its Folder is the working directory during the test, and
		/// disposing it ends the process.
		/// </summary>
		private readonly Simulator Port;
		/// <summary>
		/// The working directory before the test, put back in Dispose.
		/// </summary>
		private readonly string Folder;
		/// <summary>
		/// The main window, shown so that its controls exist and its handlers can run.
		/// </summary>
		private readonly fMain f;

		public V1ModuleJoinTests()
		{
			// Walks up from the output directory to the first folder holding stubs/IecProt; if
			// there is none, GetDirectoryName reaches null and Path.Combine throws.
			string root = AppDomain.CurrentDomain.BaseDirectory;
			while (!Directory.Exists(Path.Combine(root, "stubs", "IecProt")))
				root = Path.GetDirectoryName(root);
			// Set before any module is loaded, so whatever reads IECMETER sees this file.
			Environment.SetEnvironmentVariable("IECMETER", Path.Combine(root, "stubs", "IecProt", "iecmeter.txt"));
			Port = new Simulator("ce208_sim.py", "");
			Folder = Directory.GetCurrentDirectory();
			// From here on, relative paths and settings files resolve inside the simulator's
			// temporary folder.
			Directory.SetCurrentDirectory(Port.Folder);

			cMain.GetPlatformID();
			// Removed before fMain is created, so no network saved by an earlier run is present
			// when the window starts.
			File.Delete(cMain.SETTING_FOLDER + cGroup.NETWORK_FILE);
			f = new fMain();
			f.Show();
			// Lets the message loop handle what Show queued before the test starts changing the
			// window's state.
			Application.DoEvents();
			// The modules are those of AdminTools' own output, where the module projects build
			cMain.PROG_FOLDER = Path.Combine(root, "AdminTools", "bin", "Debug");
			// LANGUAGE_FOLDER is derived from PROG_FOLDER with a trailing slash, so both are
			// reassigned together.
			cMain.LANGUAGE_FOLDER = Path.Combine(cMain.PROG_FOLDER, "LANGUAGE") + "/";
			// The module lists must be filled before FillDeviceTree and before Module searches
			// DeviceDllList.
			foreach (byte type in new[] { cGroup.DEVICE_TYPE, cGroup.PROTOCOL_TYPE, cGroup.COMMCHAN_TYPE })
				cSetting.FillDllList(type);
			cSetting.FillDeviceTree(f.tvDevices, true);
			// The protocol and comm channel lists each get one entry with ID 0 and empty settings;
			// the comm channel's setting is replaced at the end of the constructor.
			cGroup.Network.Protocol = new[] { new cGroup.TYPE_DESC { ID = 0, Description = "IecProt", Setting = new byte[0], AddSetting = new byte[0] } };
			cGroup.Network.CommChan = new[] { new cGroup.TYPE_DESC { ID = 0, Description = "comport", Setting = new byte[0], AddSetting = new byte[0] } };
			// An object is added first, then a device in it, so Objects[0].Devices[0] exists for
			// the Device property.
			f.btnAddObject_Click(null, null);
			f.btnAddDevice_Click(null, null);
			// Cells 2 to 7 of the device row are filled in grid order. A second row copied from
			// this range, with only cell 4 changed, reaches no meter.
			f.dgvDevices.Rows[0].Cells[2].Value = Module("v1").ModulePath;
			f.dgvDevices.Rows[0].Cells[3].Value = "CE308 SPODES";
			f.dgvDevices.Rows[0].Cells[4].Value = 17;
			f.dgvDevices.Rows[0].Cells[5].Value = "777777";
			f.dgvDevices.Rows[0].Cells[6].Value = 0;
			f.dgvDevices.Rows[0].Cells[7].Value = 0;
			// Focusing the device activates its module; SwitchingToTheDlmsModuleAndBack checks
			// ActiveModule.ModuleName after each FocusDevice.
			f.FocusDevice(0, 0);
			Assert.Equal(cError.OK, cMain.ChangeActiveCommChan(0, -1).Code);
			// CommChannelsKeptSettingIsShown later expects this exact string in the types grid.
			Assert.True(cSetting.SetCommChanSettings("1|9600|8|0|0|0|"));
			// GetDllSetting fills cMain.CommSetting, and its SettingStruct is copied into the
			// network's comm channel entry.
			Assert.True(cSetting.GetDllSetting(cGroup.COMMCHAN_TYPE, 0, out int result));
			cGroup.Network.CommChan[0].Setting = cMain.CommSetting.SettingStruct;
		}

		/// <summary>
		/// The window closes before the shared state is reset, and the directory is restored before
		/// the simulator is killed.
		/// </summary>
		public void Dispose()
		{
			f.Close();
			// as at the program's next start: no module active
			cGroup.ActiveModule.ModuleIdx = cGroup.ActiveModule.ProtocolID = cGroup.ActiveModule.CommChanID = -1;
			Directory.SetCurrentDirectory(Folder);
			Port.Dispose();
		}

		/// <summary>
		/// Returns the first entry in the filled DeviceDllList whose ModuleName matches.
		/// </summary>
		private static cSetting.DEV_DLL_DESC Module(string name)
		{
			return Array.Find(cSetting.DeviceDllList, d => d.ModuleName == name);
		}

		/// <summary>
		/// Always the first device of the first object, the one the constructor configured.
		/// </summary>
		private cGroup.DEVICE Device
		{
			get { return cGroup.Network.Objects[0].Devices[0]; }
		}

		/// <summary>
		/// Fails with the device's ErrorDescription only when ExchangeState is Fail; any other
		/// state passes. Requests that are expected to fail go through Window.Request directly.
		/// </summary>
		private void Execute(cConst.RequestType request)
		{
			Window.Request(f, request);
			Assert.True((int)cConst.ExchangeState.Fail != Device.ExchangeState, Device.ErrorDescription);
		}

		// The page of the meter's tree: a section (its caption) or an item of it (its ID)
		private void Select(string section, int itemID = -1)
		{
			// Searched only under the v1 module's "CE308 SPODES" type; with itemID -1 the section
			// node is matched by its caption.
			TreeNode node = Window.Page(f.tvDevices.Nodes, "v1", "CE308 SPODES", section, itemID);
			Assert.NotNull(node);
			f.SelectTreeNode(node);
		}

		// Every row of the page chosen for the request, as the window's check column does
		private void CheckAll()
		{
			// Read-only check cells are left as they are.
			foreach (DataGridViewRow r in f.dgvResult.Rows)
				if (!r.Cells[0].ReadOnly)
					r.Cells[0].Value = true;
		}

		[Fact]
		public void SearchFindsTheMeterAndConnectOpensIt()
		{
			// Search runs with the type cell changed away from CE308 SPODES; the meter's answer
			// must set VersionDesc back to it and give the serial number.
			f.dgvDevices.Rows[0].Cells[3].Value = "__________";
			Execute(cConst.RequestType.Search);
			Assert.Equal("CE308 SPODES", Device.VersionDesc);
			Assert.Equal("0123456789", Device.SerialNumber);
			Execute(cConst.RequestType.Connect);
			Assert.Equal((int)cConst.SessionStates.OpenedConn, Device.SessionState);
			// a second device of the type at another address: no meter answers it
			f.btnAddDevice_Click(null, null);
			// Columns 2 to 7 are copied from row 0 except column 4, which gets 18 instead of 17.
			for (int i = 2; i < 8; i++)
				f.dgvDevices.Rows[1].Cells[i].Value = i == 4 ? 18 : f.dgvDevices.Rows[0].Cells[i].Value;
			// Called directly rather than through Execute because device 1 is expected to fail
			// while device 0 keeps its open session.
			Window.Request(f, cConst.RequestType.Connect);
			Assert.Equal((int)cConst.SessionStates.OpenedConn, Device.SessionState);
			Assert.Equal((int)cConst.ExchangeState.Fail, cGroup.Network.Objects[0].Devices[1].ExchangeState);
		}

		[Fact]
		public void ClockIsReadSetAndCorrected()
		{
			Execute(cConst.RequestType.Connect);
			Select(cConst.ITEM_DT_CAP);
			// The first read gives the simulated meter's own clock, which differs from the host's.
			Execute(cConst.RequestType.GetTime);
			Assert.Contains("14.12.2026 12:30:00", cMain.DT.stDevDT);
			// After the correction, the date and hour must match the host's clock; after SetTime,
			// only the date is compared.
			Execute(cConst.RequestType.СorrectionTime);
			Execute(cConst.RequestType.GetTime);
			Assert.Contains(DateTime.Now.ToString("dd.MM.yyyy HH:"), cMain.DT.stDevDT);
			Execute(cConst.RequestType.SetTime);
			Execute(cConst.RequestType.GetTime);
			Assert.Contains(DateTime.Now.ToString("dd.MM.yyyy"), cMain.DT.stDevDT);
		}

		[Fact]
		public void InformationShowsTheMetersAnswers()
		{
			Execute(cConst.RequestType.Connect);
			Select(cConst.ITEM_INFO_CAP);
			CheckAll();
			Execute(cConst.RequestType.GetInfoUSO);
			// Each expected value comes from the meter's answers, found anywhere in the values
			// column.
			Assert.Contains("0123456789", Window.Values(f));
			Assert.Contains("F*0410-B", Window.Values(f));
			Assert.Contains("8 (0x08)", Window.Values(f));
			Assert.Contains("15.06.24", Window.Values(f));
		}

		[Fact]
		public void CommandWritesTheSubscriber()
		{
			Execute(cConst.RequestType.Connect);
			Select(cConst.ITEM_COMMAND_CAP, 426);
			// Item 426's first row carries the value to write; reading the information page
			// afterwards shows that it reached the meter.
			f.dgvResult.Rows[0].Cells[2].Value = "NEW-SUBSCRIBER";
			Execute(cConst.RequestType.SetCommand);
			Select(cConst.ITEM_INFO_CAP);
			CheckAll();
			Execute(cConst.RequestType.GetInfoUSO);
			Assert.Contains("NEW-SUBSCRIBER", Window.Values(f));
		}

		[Fact]
		public void StateShowsTheRelaysAndTheCurrentTariff()
		{
			Execute(cConst.RequestType.Connect);
			Select(cConst.ITEM_STATE_CAP, 903);
			CheckAll();
			Execute(cConst.RequestType.GetStateUSO);
			// Item 903 yields four rows, the last one empty.
			Assert.Equal(new[] { "1", "0", "1", "" }, Window.Values(f));
			Select(cConst.ITEM_STATE_CAP, 10000);
			CheckAll();
			Execute(cConst.RequestType.GetStateUSO);
			// Monday 14.12.2026 12:30 in the season from 01.04, day schedule 2: tariff 1 until 20:00
			Assert.Equal("01.04", Window.Values(f)[0]);
			Assert.Equal("1", Window.Values(f)[8]);
			Assert.Equal("20:00", Window.Values(f)[10]);
		}

		[Fact]
		public void ConfigurationIsReadAndWritten()
		{
			Execute(cConst.RequestType.Connect);
			Select(cConst.ITEM_CONFIG_CAP, 157);
			CheckAll();
			Execute(cConst.RequestType.GetConfigUSO);
			// Row 4 reads 40,000. Writing 55, then clearing the cell and reading again, yields
			// 55,000, so the value shown comes from the meter and not from the grid.
			Assert.Equal(new[] { "0", "1", "14", "100,500", "40,000" }, Window.Values(f));
			f.dgvResult.Rows[4].Cells[2].Value = "55";
			f.dgvResult.Rows[4].Cells[0].Value = true;
			Execute(cConst.RequestType.GetConfigCalcAct);
			f.dgvResult.Rows[4].Cells[2].Value = "";
			f.dgvResult.Rows[4].Cells[0].Value = true;
			Execute(cConst.RequestType.GetConfigUSO);
			Assert.Equal("55,000", Window.Values(f)[4]);
		}

		// The values read in full (state 0) of a data page's channel, from its cache file
		private double[] Readings(int itemID, int mcID)
		{
			// The cache file name is the hash of the device's UniqueKey plus "D" and the item ID,
			// with a .dss extension under TMP_FOLDER/v1. Each record is one FILE_DATA: an int at
			// offset 0 is the channel ID, an int at 24 is the state (0 kept), and a double at 32
			// is the value.
			byte[] b = File.ReadAllBytes((cMain.TMP_FOLDER + "v1/" + cMain.CreateHashString(Device.UniqueKey + "D" + itemID) + ".dss").Replace('\\', '/'));
			var values = new System.Collections.Generic.List<double>();
			for (int k = 0; k < b.Length; k += System.Runtime.InteropServices.Marshal.SizeOf(typeof(cSetting.FILE_DATA)))
				if (BitConverter.ToInt32(b, k) == mcID && BitConverter.ToInt32(b, k + 24) == 0)
					values.Add(BitConverter.ToDouble(b, k + 32));
			return values.ToArray();
		}

		[Fact]
		public void CurrentEnergiesAndTheProfileAreRead()
		{
			Execute(cConst.RequestType.Connect);
			Select(cConst.ITEM_DATA_CAP, 8);
			CheckAll();
			Execute(cConst.RequestType.GetDataCalc);
			// Item 8 gives the current energies, one of which the meter returns as 12345,67891.
			Assert.Contains("12345,67891", Window.Values(f));
			// profiles 0 and 1 (rows 3 and 4, the tariff row 8) of 13.12.2026, hourly
			Select(cConst.ITEM_DATA_CAP, 18);
			// Rows 0 and 1 hold the period's start and end; a one-day period with hourly readings
			// gives 24 values per channel.
			f.dgvResult.Rows[0].Cells[2].Value = "13.12.2026 00:00:00";
			f.dgvResult.Rows[1].Cells[2].Value = "14.12.2026 00:00:00";
			f.dgvResult.Rows[3].Cells[0].Value = f.dgvResult.Rows[4].Cells[0].Value = f.dgvResult.Rows[8].Cells[0].Value = true;
			Execute(cConst.RequestType.GetDataCalc);
			// Channel 1 has 24 readings, the first 0.5 and the last 2.8; the last reading of
			// channel 2 is 0.43.
			Assert.Equal(new[] { 24, 0.5, 2.8, 0.43 }, new[] { Readings(18, 1).Length, Readings(18, 1)[0], Readings(18, 1)[23], Readings(18, 2)[23] });
		}

		[Fact]
		public void DataIsReadOnBothCheckedDevices()
		{
			// The second device is a copy of the first, at the same address, so both reach the one
			// meter.
			f.btnAddDevice_Click(null, null);
			for (int c = 2; c < 8; c++)
				f.dgvDevices.Rows[1].Cells[c].Value = f.dgvDevices.Rows[0].Cells[c].Value;
			Execute(cConst.RequestType.Connect);
			// the month archive of November: each device's data settings come from its own file
			Select(cConst.ITEM_DATA_CAP, 9);
			f.dgvResult.Rows[0].Cells[2].Value = "01.11.2026 00:00:00";
			f.dgvResult.Rows[1].Cells[2].Value = "01.12.2026 00:00:00";
			CheckAll();
			Execute(cConst.RequestType.GetDataCalc);
			// Success on device 1 shows that the request went to the second checked device too,
			// not only the focused one.
			Assert.Equal((int)cConst.ExchangeState.Success, cGroup.Network.Objects[0].Devices[1].ExchangeState);
		}

		[Fact]
		public void JournalGivesTheMetersEvents()
		{
			Execute(cConst.RequestType.Connect);
			Select(cConst.ITEM_JOURNAL_CAP, 505);
			f.dgvResult.Rows[0].Cells[2].Value = "01.12.2026 00:00:00";
			f.dgvResult.Rows[1].Cells[2].Value = "10.12.2026 00:00:00";
			CheckAll();
			Execute(cConst.RequestType.GetEvents);
			// The event time appears in the names column, not the values column.
			Assert.Contains("05.12.2026 12:00:00", Window.Names(f));
		}

		[Fact]
		public void TaskOpensTheSessionWithTheDevicesPassword()
		{
			// The storage is the filestorage module over the simulator's folder, given to device
			// row 0.
			Window.UseStorage(f, 0, Port.Folder);
			// the device's own session parameters (its password) for the task's session
			f.dgvDevices.Rows[0].Cells[10].Value = true;
			// The task's session action must leave the device's session open and its exchange
			// successful.
			Window.SessionAndClockTask(f);
			Assert.Equal((int)cConst.SessionStates.OpenedConn, Device.SessionState);
			Assert.Equal((int)cConst.ExchangeState.Success, Device.ExchangeState);
			// an information action of the focused device's type, no tree node clicked
			f.txtCaption.Text = "Информация";
			f.cbActionType.SelectedIndex = 2;
			f.btnAddAction_Click(null, null);
			// Three actions: the session and clock actions from SessionAndClockTask plus the
			// information action just added.
			Assert.Equal(3, f.lbActions.Items.Count);
		}

		[Fact]
		public void CommChannelsKeptSettingIsShown()
		{
			// the network's rows as a start fills them
			f.FillNetwork();
			// Row 1 of the types grid shows the comm channel setting that the constructor stored.
			Assert.Equal("1|9600|8|0|0|0|", f.dgvTypes.Rows[1].Cells[3].Value);
		}

		[Fact]
		public void AboutDialogNamesTheModule()
		{
			// The dialog's title is read from the form whose type is ce308.About.
			Assert.Equal("Счётчики CE308 (IEC)", Window.AboutTitle(f, "ce308.About"));
		}

		[Fact]
		public void SwitchingToTheDlmsModuleAndBack()
		{
			// A second device row gets the DLMS module and its first device type, and focusing it
			// switches the active module.
			Assert.True(Module("dlms_vers_v3").Visible);
			f.btnAddDevice_Click(null, null);
			f.dgvDevices.Rows[1].Cells[2].Value = Module("dlms_vers_v3").ModulePath;
			f.dgvDevices.Rows[1].Cells[3].Value = Module("dlms_vers_v3").Device[0].Desc;
			f.FocusDevice(0, 1);
			Assert.Equal("dlms_vers_v3", cGroup.ActiveModule.ModuleName);
			// Once the DLMS module is active, its main library is expected to export ConnectEx.
			Assert.Equal(cError.OK, cSetting.CheckFunction(cGroup.DEVICE_TYPE, cGroup.MAIN_DLL, "ConnectEx"));
			// Focusing back must make v1 active again, and its state page must still read as in
			// StateShowsTheRelaysAndTheCurrentTariff.
			f.FocusDevice(0, 0);
			Assert.Equal("v1", cGroup.ActiveModule.ModuleName);
			Execute(cConst.RequestType.Connect);
			Select(cConst.ITEM_STATE_CAP, 903);
			CheckAll();
			Execute(cConst.RequestType.GetStateUSO);
			Assert.Equal(new[] { "1", "0", "1", "" }, Window.Values(f));
		}
	}
}
