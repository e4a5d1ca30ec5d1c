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
	/// stand-in (PROTOCOLS\DlmsProt.dll, meters 17 and 18 of DlmsProt.txt), run from the main window
	/// over a comm channel on a simulator's port: two meters of different types in one object.
	/// </summary>
	public class DlmsModuleJoinTests : IDisposable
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
			cMain.PROG_FOLDER = Path.Combine(root, "011_AdminTools", "bin", "Debug");
			cMain.LANGUAGE_FOLDER = Path.Combine(cMain.PROG_FOLDER, "LANGUAGE") + "/";
			foreach (byte type in new[] { cGroup.DEVICE_TYPE, cGroup.PROTOCOL_TYPE, cGroup.COMMCHAN_TYPE })
				cSetting.FillDllList(type);
			cSetting.FillDeviceTree(f.tvDevices, true);
			cGroup.Network.Protocol = new[] { new cGroup.TYPE_DESC { ID = 0, Description = "DlmsProt", Setting = new byte[0], AddSetting = new byte[0] } };
			cGroup.Network.CommChan = new[] { new cGroup.TYPE_DESC { ID = 0, Description = "comport", Setting = new byte[0], AddSetting = new byte[0] } };
			f.btnAddObject_Click(null, null);
			AddDevice(0, "CE208 SMP C2", 17, "12345678");
			AddDevice(1, "CE208 SMP S7", 18, "87654321");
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

		private void Execute(cConst.RequestType request)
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

		// The request on the meter of that row: the window runs a request on the checked devices
		// of the focused device's type.
		private cGroup.DEVICE Execute(int device, cConst.RequestType request)
		{
			f.FocusDevice(0, device);
			Execute(request);
			Assert.True(Device(device).ExchangeState != (int)cConst.ExchangeState.Fail, Device(device).ErrorDescription);
			return Device(device);
		}

		[Fact]
		public void SearchFindsBothMetersAndConnectOpensThem()
		{
			Assert.Equal("009876543210", Execute(0, cConst.RequestType.Search).SerialNumber);
			Assert.Equal("001122334455", Execute(1, cConst.RequestType.Search).SerialNumber);
			Assert.Equal("CE208 SMP S7", Device(1).VersionDesc);
			Assert.Equal((int)cConst.SessionStates.OpenedConn, Execute(0, cConst.RequestType.Connect).SessionState);
			Assert.Equal((int)cConst.SessionStates.OpenedConn, Execute(1, cConst.RequestType.Connect).SessionState);
		}
	}
}
