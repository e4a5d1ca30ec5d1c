/*
 * Runs the Witlink panels of the main window end to end against a Python simulator started for
 * each test, and also feeds frames straight to the Witlink parser. Start finds the stubs/sim
 * folder by walking up from the base directory. It launches the simulator with a COM1 link in a
 * new temporary folder, waits for its "ready" line, and makes that folder current. It then shows
 * fMain on port 1 with the wanted tab selected. Click presses a private button and pumps messages
 * until the stop button turns off. The constructor saves the registry settings first, and Dispose
 * tears everything down and writes them back.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ModemTools;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The Witlink panels' jobs, clicked in the main window against the simulated central node
	/// (stubs/sim/witlink.py) on COM1 of a folder of their own. The window saves its settings in the
	/// user's registry on closing: each test puts back what was there.
	/// </summary>
	public class WitlinkTests : IDisposable
	{
		/// <summary>
		/// Status text that a successful operation leaves; tests compare what Click returns against
		/// it.
		/// </summary>
		const string Success = "Операция выполнена успешно";

		readonly All_Settings saved = new All_Settings();
		/// <summary>
		/// True only when the registry held settings; Dispose writes them back only in that case.
		/// </summary>
		readonly bool hadSettings;
		readonly string cwd = Environment.CurrentDirectory;
		Process sim;
		fMain f;

		public WitlinkTests()
		{
			hadSettings = ProgramSettings.LoadSettingsFromRegistry(ref saved);
		}

		public void Dispose()
		{
			// The window is closed before the settings are written back, because closing it saves
			// its own settings, which the later write must overwrite.
			f?.Close();
			sim?.Kill();
			sim?.WaitForExit();
			Environment.CurrentDirectory = cwd;
			if (hadSettings)
			{
				ProgramSettings.SaveSettingsToRegistry(saved);
			}
		}

		static T Field<T>(object o, string name)
		{
			// Reaches the designer's private instance fields by name; a wrong name yields a null
			// FieldInfo and so a NullReferenceException.
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>
		/// Starts the node with the given options and the window on its port, on the given tab.
		/// </summary>
		UserControl Start(string tab, string panel, string args)
		{
			string root = AppDomain.CurrentDomain.BaseDirectory;
			// Climbs parent folders until one holds stubs/sim; past the root, GetDirectoryName
			// gives null and Path.Combine throws.
			while (!Directory.Exists(Path.Combine(root, "stubs", "sim")))
			{
				root = Path.GetDirectoryName(root);
			}
			// A fresh folder per test keeps each simulator's COM1 link apart.
			string dir = Path.Combine(Path.GetTempPath(), "wl" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// -u keeps Python's output unbuffered, so the "ready" line read below arrives without
			// waiting for a buffer to fill.
			ProcessStartInfo info = new ProcessStartInfo("python3", string.Format("-u \"{0}\" --link \"{1}\" {2}",
				Path.Combine(root, "stubs", "sim", "witlink.py"), Path.Combine(dir, "COM1"), args));
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			// The simulator is started without the LD_PRELOAD this process may carry.
			info.EnvironmentVariables.Remove("LD_PRELOAD");
			sim = Process.Start(info);
			Assert.StartsWith("ready", sim.StandardOutput.ReadLine());
			Environment.CurrentDirectory = dir;

			f = new fMain();
			f.Show();
			Application.DoEvents();
			// The port number goes into the shared settings first; SetPortSettings then applies
			// it.
			fMain.Settings.ComSettings.m_COMNumber = 1;
			PortModem.SetPortSettings();
			Field<TabControl>(f, "TC_Main").SelectedTab = Field<TabPage>(f, tab);
			// Lets the tab change take effect before the panel is handed back.
			Application.DoEvents();
			return Field<UserControl>(f, panel);
		}

		/// <summary>
		/// Clicks a panel's button and waits for the operation to end; returns the status line. An
		/// error box is closed.
		/// </summary>
		string Click(UserControl panel, string button)
		{
			// A forms timer ticks on the UI thread only while messages are pumped, which the wait
			// loop does. Every 200 ms it closes any form other than the main window, so an error
			// box cannot stall the wait.
			System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 200 };
			t.Tick += (s, e) =>
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().Where(o => o != f).ToList())
				{
					form.Close();
				}
			};
			t.Start();
			Field<Button>(panel, button).PerformClick();
			ToolStripButton stop = Field<ToolStripButton>(f, "B_Stop");
			DateTime end = DateTime.Now.AddSeconds(60);
			// B_Stop stays enabled while an operation runs. After 60 seconds the loop gives up and
			// returns whatever status is shown.
			while (stop.Enabled && (DateTime.Now < end))
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			// One more pump so the status label holds its final text.
			Application.DoEvents();
			t.Stop();
			return Field<ToolStripStatusLabel>(f, "SL_Status").Text;
		}

		static string Text(UserControl panel, string name)
		{
			return Field<Control>(panel, name).Text;
		}

		[Fact]
		public void ReadShowsVersionNetParamsAndAddressOfTheNode()
		{
			// Net ID 5654 is 0x1616: the end byte's value inside an answer.
			UserControl p = Start("TP_WCommon", "ucWCommon1",
				"--version WTLK-241125-1211 --channels 433100,433300,433500 --channel 2 --netid 5654 --power 17 --id 654321 --area 1234");

			Assert.Equal(Success, Click(p, "B_Read"));
			Assert.Equal("WTLK-241125-1211", Text(p, "Tb_CnVersion"));
			Assert.Equal("433500", Text(p, "Tb_Freq"));
			Assert.Equal("2", Text(p, "Tb_ChannelNumber"));
			Assert.Equal("5654", Text(p, "Tb_NetworkId"));
			Assert.Equal("17", Text(p, "Tb_NetworkTransmitPower"));
			Assert.Equal("654321", Text(p, "Tb_Id"));
			Assert.Equal("1234", Text(p, "Tb_AreaCode"));
		}

		[Fact]
		public void WrittenChannelNetIdPowerAndAddressAreReadBack()
		{
			UserControl p = Start("TP_WCommon", "ucWCommon1", "--channels 433100,433300,433500 --netid 7 --power 5 --id 1 --area 1");
			Field<TextBox>(p, "Tb_ChannelNumber").Text = "1";
			Field<TextBox>(p, "Tb_NetworkId").Text = "40000";
			Field<TextBox>(p, "Tb_NetworkTransmitPower").Text = "20";
			Field<TextBox>(p, "Tb_Id").Text = "98765";
			Field<TextBox>(p, "Tb_AreaCode").Text = "4321";

			Assert.Equal(Success, Click(p, "B_Write"));
			foreach (string tb in new[] { "Tb_ChannelNumber", "Tb_NetworkId", "Tb_NetworkTransmitPower", "Tb_Id", "Tb_AreaCode" })
			{
				Field<TextBox>(p, tb).Text = "";
			}
			Assert.Equal(Success, Click(p, "B_Read"));

			Assert.Equal("433300", Text(p, "Tb_Freq"));
			Assert.Equal("1", Text(p, "Tb_ChannelNumber"));
			Assert.Equal("40000", Text(p, "Tb_NetworkId"));
			Assert.Equal("20", Text(p, "Tb_NetworkTransmitPower"));
			Assert.Equal("98765", Text(p, "Tb_Id"));
			Assert.Equal("4321", Text(p, "Tb_AreaCode"));
		}

		[Fact]
		public void ChannelListIsShownNumbered()
		{
			UserControl p = Start("TP_WCommon", "ucWCommon1", "--channels 433100,433300,434900");

			Assert.Equal(Success, Click(p, "B_ReadFreqs"));

			Assert.Equal(new[] { "0)   433100", "1)   433300", "2)   434900" },
				Text(p, "Rb_Freqs").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
		}

		[Fact]
		public void ResetRestartsTheNodeOnItsFrequency()
		{
			UserControl p = Start("TP_WCommon", "ucWCommon1", "--channels 433100,433300 --channel 1");

			Assert.Equal(Success, Click(p, "B_ResetCnModule"));

			Assert.Equal("reset 433300", sim.StandardOutput.ReadLine());
		}

		[Fact]
		public void NodesAreReadPageByPageWithTotalAndOnlineCounts()
		{
			// For i = 3 this gives "--node 112233445513:3:off". Every third node is off (3, 6, 9,
			// 12), so 8 of the 12 are online. The last one, i = 12, has id 112233445522 and value
			// 12 % 4 = 0, as asserted below.
			string nodes = string.Join(" ", Enumerable.Range(1, 12).Select(i => string.Format("--node 1122334455{0}:{1}{2}", 10 + i, i % 4, (i % 3 == 0) ? ":off" : "")));
			UserControl p = Start("TP_WNet", "ucWNet1", nodes);

			Assert.Equal(Success, Click(p, "B_ReadNodes"));

			Assert.Equal("Всего узлов: 12", Text(p, "L_NodesN"));
			Assert.Equal("На связи: 8", Text(p, "L_OnlineNodesN"));
			ListView lv = Field<ListView>(p, "LV_Nodes");
			Assert.Equal(12, lv.Items.Count);
			Assert.Equal(new[] { "12", "112233445522", "0" }, lv.Items[11].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
		}

		[Fact]
		public void OnlineAndNotOnlineCountsAreShown()
		{
			// The first and third nodes are online and the second is off, hence 2 and 1.
			UserControl p = Start("TP_WNet", "ucWNet1", "--node 112233445511 --node 112233445522:2:off --node 112233445533:1");

			Assert.Equal(Success, Click(p, "B_ReadCounts"));

			Assert.Equal("2", Text(p, "Tb_OnlineN"));
			Assert.Equal("1", Text(p, "Tb_NotOnlineN"));
		}

		[Fact]
		public void DeletedNodesAreGoneOnTheNextRead()
		{
			UserControl p = Start("TP_WNet", "ucWNet1", "--node 112233445511 --node 112233445522");

			Assert.Equal(Success, Click(p, "B_DelNodes"));
			Assert.Equal(Success, Click(p, "B_ReadNodes"));

			Assert.Equal("Всего узлов: 0", Text(p, "L_NodesN"));
			Assert.Empty(Field<ListView>(p, "LV_Nodes").Items);
		}

		[Fact]
		public void StopAndStartAreConfirmedByTheNetworkState()
		{
			UserControl p = Start("TP_WNet", "ucWNet1", "");

			Assert.Equal(Success, Click(p, "B_StopNet"));
			Assert.Equal(Success, Click(p, "B_StartNet"));
		}

		[Fact]
		public void FrameWithWrongChecksumIsDeniedWithVerificationError()
		{
			Start("TP_WCommon", "ucWCommon1", "");
			Device.EktpoObj.OpenCommChan();
			byte[] buf = new byte[WitlinkDevice.MaxAnsLen];
			int len = Witlink.FormWitlinkPack(Witlink.ReadModuleSoftVer, buf);
			// Bumps the byte before the last one, which the test treats as the checksum.
			buf[len - 2]++;
			Device.EktpoObj.ExecuteCommSendString(buf, len);

			byte[] ans = new byte[WitlinkDevice.MaxAnsLen];
			int ansLen = 0;
			// Reads until InStrmPrc reports a whole frame, with no time limit.
			while (!Witlink.InStrmPrc(Device.EktpoObj.ReadByteBuf, Device.EktpoObj.ExecuteCommGetString(), ans, ref ansLen))
			{
			}
			// The frame passes stream parsing; only packet processing rejects it, with a message
			// ending in the verification error.
			Exception e = Assert.ThrowsAny<Exception>(() => Witlink.InPacketProc(ans, ref ansLen, Witlink.ReadModuleSoftVer));
			Assert.EndsWith("Ошибка верификации", e.Message);
		}

		[Fact]
		public void FrameAfterOneWithWrongChecksumOrNoiseIsStillParsed()
		{
			byte[] good = new byte[WitlinkDevice.MaxAnsLen];
			int len = Witlink.FormWitlinkPack(Witlink.ReadModuleSoftVer, good);
			byte[] badSum = (byte[])good.Clone();
			badSum[len - 2]++;
			// The noisy frame keeps the first 4 bytes of the good frame, puts two 0x55 bytes after
			// them, and then the rest, making it len + 2 bytes long.
			byte[] noisy = new byte[len + 2];
			Array.Copy(good, noisy, 4);
			Array.Copy(good, 4, noisy, 6, len - 4);
			noisy[4] = noisy[5] = 0x55;

			byte[] ans = new byte[WitlinkDevice.MaxAnsLen];
			int ansLen = 0;
			// The same ans and ansLen carry across the calls, so each rejected frame must leave
			// the parser ready for the next one.
			Assert.False(Witlink.InStrmPrc(badSum, len, ans, ref ansLen));
			Assert.True(Witlink.InStrmPrc(good, len, ans, ref ansLen));
			// A good frame of len bytes leaves len - 5 bytes in ans.
			Assert.Equal(len - 5, ansLen);
			Assert.False(Witlink.InStrmPrc(noisy, noisy.Length, ans, ref ansLen));
			Assert.True(Witlink.InStrmPrc(good, len, ans, ref ansLen));
			Assert.Equal(len - 5, ansLen);
		}
	}
}
