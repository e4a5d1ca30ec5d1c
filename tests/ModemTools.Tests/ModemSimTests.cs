using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ClosedXML.Excel;
using ModemTools;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The jobs of the modem, modem network and module panels, clicked in the main window against
	/// the simulated modem (stubs/sim/modem_sim.py) on COM1 of a folder of its own; the modem
	/// writes its state to a file after each change. The window saves its settings in the user's
	/// registry on closing: each test puts back what was there.
	/// </summary>
	public class ModemSimTests : IDisposable
	{
		/// <summary>
		/// Status line that every job leaves on success.
		/// </summary>
		const string Success = "Операция выполнена успешно";
		/// <summary>
		/// Five nodes. A "via=" list gives the hops before the node, so 78 (via 12 and AB56) has
		/// route level 3. "silent" gives a node that never answers.
		/// </summary>
		const string Net = "--netid 100 --hop 0 --node 000000000012 --node 000000000034 --node \"00000000AB56 via=000000000012\" " +
			"--node \"000000000078 via=000000000012,00000000AB56\" --node \"000000000090 silent\"";

		/// <summary>
		/// Read in the constructor, before any window exists.
		/// </summary>
		readonly All_Settings saved = new All_Settings();
		readonly bool hadSettings;
		readonly string cwd = Environment.CurrentDirectory;
		/// <summary>
		/// Created empty, and the simulator writes to it after each change, so a length of zero
		/// means no command changed the modem.
		/// </summary>
		readonly string state = Path.GetTempFileName();
		Process sim;
		fMain f;
		string message;

		public ModemSimTests()
		{
			hadSettings = ProgramSettings.LoadSettingsFromRegistry(ref saved);
		}

		/// <summary>
		/// The window is closed before the registry is restored, because closing writes its own
		/// settings there.
		/// </summary>
		public void Dispose()
		{
			f?.Close();
			// Waited for so the process has ended before its state file is deleted.
			sim?.Kill();
			sim?.WaitForExit();
			Environment.CurrentDirectory = cwd;
			File.Delete(state);
			// Restored only when loading found stored settings.
			if (hadSettings)
			{
				ProgramSettings.SaveSettingsToRegistry(saved);
			}
		}

		/// <summary>
		/// Only fields declared on the object's own type are found. A wrong name gives a null
		/// FieldInfo and a NullReferenceException.
		/// </summary>
		static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>
		/// Starts the modem with the given state options and the window on its port, on the given tab.
		/// </summary>
		UserControl Start(string tab, string panel, string args)
		{
			// Walks up from the test binaries. If no folder above holds stubs/sim, the root's
			// parent is null and Path.Combine throws.
			string root = AppDomain.CurrentDomain.BaseDirectory;
			while (!Directory.Exists(Path.Combine(root, "stubs", "sim")))
			{
				root = Path.GetDirectoryName(root);
			}
			// Each test gets its own folder, so its COM1 link cannot clash with another's.
			string dir = Path.Combine(Path.GetTempPath(), "ms" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// "-u" keeps Python's output unbuffered, so the "ready" line arrives as soon as it is
			// printed.
			ProcessStartInfo info = new ProcessStartInfo("python3", string.Format("-u \"{0}\" --link \"{1}\" --save \"{2}\" {3}",
				Path.Combine(root, "stubs", "sim", "modem_sim.py"), Path.Combine(dir, "COM1"), state, args));
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.EnvironmentVariables.Remove("LD_PRELOAD");
			sim = Process.Start(info);
			// Blocks on the first line. The window is built only after the simulator reports
			// ready.
			Assert.StartsWith("ready", sim.StandardOutput.ReadLine());
			// Port N is opened by the name "COMN" relative to this folder, so port 1 reaches the
			// link made above.
			Environment.CurrentDirectory = dir;

			f = new fMain();
			f.Show();
			Application.DoEvents();
			fMain.Settings.ComSettings.m_COMNumber = 1;
			PortModem.SetPortSettings();
			Field<TabControl>(f, "TC_Main").SelectedTab = Field<TabPage>(f, tab);
			Application.DoEvents();
			return Field<UserControl>(f, panel);
		}

		/// <summary>
		/// Clicks a panel's button and waits for the operation to end (running during, if given,
		/// a second after the click); returns the status line. A message box is closed and its text
		/// kept in message.
		/// </summary>
		string Click(UserControl panel, string button, Action during = null)
		{
			// Reset so a test sees only a box raised by this click.
			message = null;
			// A WinForms timer ticks on the UI thread, so it runs only inside the DoEvents calls
			// of the wait below.
			System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 200 };
			t.Tick += (s, e) =>
			{
				// Copied with ToList because closing a form changes OpenForms while it is being
				// walked.
				foreach (Form form in Application.OpenForms.Cast<Form>().Where(o => o != f).ToList())
				{
					// Boxes with a private msgbox_text field give that text; any other form gives
					// its caption.
					FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					message = (text != null) ? (string)text.GetValue(form) : form.Text;
					form.Close();
				}
			};
			t.Start();
			Field<Button>(panel, button).PerformClick();
			ToolStripButton stop = Field<ToolStripButton>(f, "B_Stop");
			DateTime start = DateTime.Now;
			// Stop is enabled while a job runs. If it is not yet enabled when the click returns,
			// the wait ends at once. The wait also ends after 60 s, and the status is read either
			// way.
			while (stop.Enabled && (DateTime.Now < start.AddSeconds(60)))
			{
				// Runs once, on the first pass more than a second after the click.
				if ((during != null) && (DateTime.Now > start.AddSeconds(1)))
				{
					during();
					during = null;
				}
				Application.DoEvents();
				Thread.Sleep(20);
			}
			// Handles the last queued updates before the status line is read.
			Application.DoEvents();
			t.Stop();
			return Field<ToolStripStatusLabel>(f, "SL_Status").Text;
		}

		static string Text(UserControl panel, string name)
		{
			return Field<Control>(panel, name).Text;
		}

		string State(string key)
		{
			// Returns the text after "key " on the first matching line, or null if there is none.
			// For example, "datarate 9600" gives "9600", and "table " gives "" rather than null.
			return File.ReadAllLines(state).Where(l => l.StartsWith(key + " ")).Select(l => l.Substring(key.Length + 1)).FirstOrDefault();
		}

		[Fact]
		public void StartAndStopOfBuildingAreSeenInTheNetworkStatus()
		{
			UserControl p = Start("TP_ModemNet", "ucModemNet1", Net);

			Assert.Equal(Success, Click(p, "B_StartNet"));
			Assert.Equal(Success, Click(p, "B_ReadNetStatus"));
			Assert.Equal("Активно", Text(p, "CB_NetStatus"));
			Assert.Equal(Success, Click(p, "B_StopNet"));
			Assert.Equal(Success, Click(p, "B_ReadNetStatus"));
			Assert.Equal("Остановлено", Text(p, "CB_NetStatus"));
		}

		[Fact]
		public void ModemPanelShowsTheStatusOfBuildingItStarted()
		{
			UserControl p = Start("TP_Modem", "ucModem1", Net);

			Assert.Equal(Success, Click(p, "B_StartNet"));
			Assert.Equal(Success, Click(p, "B_ReadNetStatus"));

			Assert.Equal(ucModem.NetStatus[0], Text(p, "TB_NetStatus"));
			Assert.Equal("on", State("building"));
		}

		[Fact]
		public void DeleteAllEmptiesTheModemsNodeTable()
		{
			UserControl p = Start("TP_ModemNet", "ucModemNet1", Net);

			Assert.Equal(Success, Click(p, "B_DelNodes"));
			// An empty string means the table line is present with no ids.
			Assert.Equal("", State("table"));
			Assert.Equal(Success, Click(p, "B_ReadNodes"));
			Assert.Equal("Всего узлов: 0", Text(p, "L_NodesN"));
			Assert.Empty(Field<ListView>(p, "LV_Nodes").Items);
		}

		[Fact]
		public void NodeListIsReadPageByPageAndExportedWithNonDigitIdsMarked()
		{
			UserControl p = Start("TP_ModemNet", "ucModemNet1", Net);
			// With two nodes per page, five nodes take three requests: 2 + 2 + 1.
			Field<TextBox>(p, "TB_NodesInPack").Text = "2";

			Assert.Equal(Success, Click(p, "B_ReadNodes"));

			Assert.Equal("Всего узлов: 5", Text(p, "L_NodesN"));
			Assert.EndsWith(": 1", Text(p, "L_ErrNodesN"));
			ListView lv = Field<ListView>(p, "LV_Nodes");
			// Directly reached nodes come first; AB56 and 78 follow.
			Assert.Equal(new[] { "000000000012", "000000000034", "000000000090", "00000000AB56", "000000000078" },
				lv.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
			Assert.Equal("3", lv.Items[4].SubItems[2].Text);
			// Item 3 is AB56, the only id with a non-digit, which is also the one error counted
			// above.
			Assert.Equal((int)ucModemNet.ListV_ImageIndex.Red, lv.Items[3].ImageIndex);

			DtTable dt = Field<DtTable>(p, "DtNet");
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
			ExcelOp.ExportExcel(new[] { dt }, dt.Caption, ExcelOp.FillType.TABLE_POS_LIST, ExcelOp.BookmarkExportTypes.Common, file);
			using (XLWorkbook wb = new XLWorkbook(file))
			{
				IXLWorksheet ws = wb.Worksheet(1);
				// Row 1 holds the caption and row 2 the header, so node i sits in row i + 2. AB56,
				// the 4th node, is in row 6 with level 2, and row 8 is empty after five nodes.
				Assert.Equal(new[] { "4 !!!", "00000000AB56", "2" }, Enumerable.Range(1, 3).Select(c => ws.Cell(6, c).GetString()));
				Assert.Equal("000000000078", ws.Cell(7, 2).GetString());
				Assert.True(ws.Cell(8, 2).IsEmpty());
			}
			File.Delete(file);
		}

		[Fact]
		public void LinkTestTurnsTheNodeGreenAndASilentNodeEndsInNoAnswer()
		{
			UserControl p = Start("TP_ModemNet", "ucModemNet1", Net);
			Assert.Equal(Success, Click(p, "B_ReadNodes"));
			ListView lv = Field<ListView>(p, "LV_Nodes");

			Field<TextBox>(p, "TB_TestAddr").Text = "00000000AB56";
			Assert.Equal(Success, Click(p, "B_Test"));
			Assert.Equal((int)ucModemNet.ListV_ImageIndex.Green, lv.Items[3].ImageIndex);

			Field<TextBox>(p, "TB_TestAddr").Text = "000000000090";
			Assert.Contains(Main.ErFarModuleNotAns, Click(p, "B_Test"));
			Assert.Equal((int)ucModemNet.ListV_ImageIndex.Yellow, lv.Items[2].ImageIndex);
		}

		[Fact]
		public void LinkTestDuringBuildingEndsInTheModemsNetworkBusyError()
		{
			// The modem starts with building on, so the test is refused. The refusal comes as a
			// message box, not on the status line.
			UserControl p = Start("TP_ModemNet", "ucModemNet1", Net + " --building on");
			Field<TextBox>(p, "TB_TestAddr").Text = "000000000012";

			Click(p, "B_Test");

			Assert.Equal(Main.ErNetworkBusy, message);
		}

		[Fact]
		public void RouteOfANodeIsShownHopByHop()
		{
			UserControl p = Start("TP_ModemNet", "ucModemNet1", Net);
			Field<TextBox>(p, "TB_PathAddr").Text = "000000000078";
			// as the network table's route job leaves it
			fMain.ModemOps.Operations[(int)ModemOpsIndex.PATH].SetVisual = SetDataVisual.NetTable;

			Assert.Equal(Success, Click(p, "B_Path"));

			Assert.Equal(new[] { "000000000012", "00000000AB56", "000000000078" },
				Field<RichTextBox>(p, "RTB_Path").Lines.Select(l => l.Trim()).Where(l => l != ""));

			Field<TextBox>(p, "TB_PathAddr").Text = "000000000090";
			Assert.Contains(Main.ErFarModuleNotAns, Click(p, "B_Path"));
		}

		[Fact]
		public void WrittenFrequencyAndNetIdAreReadBack()
		{
			UserControl p = Start("TP_Modem", "ucModem1", Net);
			Field<ComboBox>(p, "CB_Freq").SelectedItem = "433600";
			Field<TextBox>(p, "TB_NetId").Text = "4321";

			Assert.Equal(Success, Click(p, "B_Write"));
			// Cleared so that the read must fill it back.
			Field<TextBox>(p, "TB_NetId").Text = "";
			Assert.Equal(Success, Click(p, "B_Read"));

			Assert.Equal("433600", Text(p, "CB_Freq"));
			Assert.Equal("4321", Text(p, "TB_NetId"));
		}

		[Fact]
		public void EmptyOrWrongNetIdIsRefusedBeforeAnyCommand()
		{
			UserControl p = Start("TP_Modem", "ucModem1", Net);
			Field<ComboBox>(p, "CB_Freq").SelectedItem = "433600";

			Field<TextBox>(p, "TB_NetId").Text = "";
			Click(p, "B_Write");
			Assert.EndsWith(Main.CstrErrEmptyValue, message);
			Field<TextBox>(p, "TB_NetId").Text = "12a";
			Click(p, "B_Write");
			Assert.EndsWith(Main.CstrErrValue, message);

			Assert.False(File.Exists(state) && (new FileInfo(state).Length > 0));
		}

		[Fact]
		public void WrittenRatesAndIoDelayReachTheModem()
		{
			UserControl p = Start("TP_Modem", "ucModem1", Net);
			// Index 3 gives 9600, index 4 gives 115200 and index 2 gives an I/O delay of 15, as
			// the state file shows.
			Field<ComboBox>(p, "CB_DataRate").SelectedIndex = 3;
			Field<ComboBox>(p, "CB_SerialRate").SelectedIndex = 4;
			Field<ComboBox>(p, "CB_IOdelay").SelectedIndex = 2;

			Assert.Equal(Success, Click(p, "B_CoomonWrite"));

			Assert.Equal("9600", State("datarate"));
			Assert.Equal("115200", State("rate"));
			Assert.Equal("15", State("iodelay"));
		}

		[Fact]
		public void TransmitPowerIsSet()
		{
			UserControl p = Start("TP_Modem", "ucModem1", Net);
			Field<ComboBox>(p, "CB_PowerVal").SelectedIndex = 1;

			Assert.Equal(Success, Click(p, "B_SetLowPower"));

			Assert.Equal("1", State("power"));
		}

		[Fact]
		public void ModulesAreMovedToTheModemsNetworkInBatchesOfEight()
		{
			// Nine modules, 101 to 109, on another frequency and net. Nine is one more than a
			// batch of eight, so the second batch holds one module.
			string others = string.Concat(Enumerable.Range(1, 9).Select(i => string.Format(" --node \"00000000010{0} freq=433200 netid=5\"", i)));
			UserControl p = Start("TP_Modem", "ucModem1", Net + others);
			Field<RichTextBox>(p, "Rtb_Regnode").Lines = Enumerable.Range(1, 9).Select(i => "00000000010" + i).ToArray();

			Assert.Equal(Success, Click(p, "B_RegnodeExecute"));

			// Each moved module takes the modem's frequency 434000 and net 100.
			Assert.Equal(9, File.ReadAllLines(state).Count(l => l.StartsWith("node 00000000010") && l.EndsWith("freq=434000 netid=100")));
		}

		[Fact]
		public void VersionIsShown()
		{
			UserControl p = Start("TP_Modem", "ucModem1", Net + " --version \"RF modem 2.5\" --id 000000000777");

			Assert.Equal(Success, Click(p, "B_Ver"));

			Assert.Equal(new[] { "RF modem 2.5", "ID 000000000777" }, Field<RichTextBox>(p, "RTB_Ver").Lines.Select(l => l.Trim()).Where(l => l != ""));
		}

		[Fact]
		public void ModuleParametersAreShown()
		{
			UserControl p = Start("TP_Module", "ucModule1", Net + " --freq 433800 --id 000000000555");

			Assert.Equal(Success, Click(p, "B_Read"));

			Assert.Equal("433800", Text(p, "Tb_Freq"));
			Assert.Equal("100", Text(p, "Tb_NetId"));
			Assert.Equal("000000000555", Text(p, "Tb_Addr"));
		}

		[Fact]
		public void StopEndsALongLinkTest()
		{
			// Five hops make the link test long enough to stop it. Stop is pressed a second after
			// the click.
			UserControl p = Start("TP_ModemNet", "ucModemNet1", Net.Replace("--hop 0", "--hop 5"));
			Field<TextBox>(p, "TB_TestAddr").Text = "000000000078";
			DateTime start = DateTime.Now;

			string status = Click(p, "B_Test", () => Field<ToolStripButton>(f, "B_Stop").PerformClick());

			Assert.Equal("Операция остановлена", status);
			// The stopped job must end well before it would have finished on its own.
			Assert.True(DateTime.Now < start.AddSeconds(10));
		}
	}
}
