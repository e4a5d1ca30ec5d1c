using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ClosedXML.Excel;
using DevExpress.XtraBars;
using ModemTools;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The jobs of the CE831 network table, run from its menu in the main window against the
	/// simulated modem (stubs/sim/modem_sim.py) with CE208 and IEC meters behind its nodes. The
	/// window saves its settings in the user's registry on closing: each test puts back what was
	/// there.
	/// </summary>
	public class NetTableTests : IDisposable
	{
		const string Success = "Операция выполнена успешно";
		/// <summary>
		/// Expected for node 78, whose IEC meter has no factory number.
		/// </summary>
		const string Nack = "МЭК-счётчик вернул NACK.";
		// 12: CE208 meter; 34: IEC meter; AB56: no meter; 78: IEC meter without a factory number
		// (NACK); 90: silent.
		const string Net = "--netid 100 --hop 0 --node \"000000000012 meter=ce208 facnum=0000001234567890\" " +
			"--node \"000000000034 meter=iec ident=SIM5CE303v12 address=34 facnum=011234567\" --node \"00000000AB56 via=000000000012\" " +
			"--node \"000000000078 via=000000000012,00000000AB56 meter=iec ident=SIM5CE301v11 address=78\" --node \"000000000090 silent\"";

		readonly All_Settings saved = new All_Settings();
		readonly bool hadSettings;
		readonly string cwd = Environment.CurrentDirectory;
		readonly string state = Path.GetTempFileName();
		Process sim;
		fMain f;
		ucNetTable table;
		/// <summary>
		/// Set before a Click and cleared at its end, so it serves one click only.
		/// </summary>
		Action<Form> dialog;

		public NetTableTests()
		{
			hadSettings = ProgramSettings.LoadSettingsFromRegistry(ref saved);
		}

		public void Dispose()
		{
			f?.Close();
			sim?.Kill();
			sim?.WaitForExit();
			Environment.CurrentDirectory = cwd;
			File.Delete(state);
			if (hadSettings)
			{
				ProgramSettings.SaveSettingsToRegistry(saved);
			}
		}

		static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>
		/// Starts the modem with the given state options and the window on its port, on the network
		/// table's tab.
		/// </summary>
		void Start(string args)
		{
			string root = AppDomain.CurrentDomain.BaseDirectory;
			while (!Directory.Exists(Path.Combine(root, "stubs", "sim")))
			{
				root = Path.GetDirectoryName(root);
			}
			string dir = Path.Combine(Path.GetTempPath(), "nt" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			ProcessStartInfo info = new ProcessStartInfo("python3", string.Format("-u \"{0}\" --link \"{1}\" --save \"{2}\" {3}",
				Path.Combine(root, "stubs", "sim", "modem_sim.py"), Path.Combine(dir, "COM1"), state, args));
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.EnvironmentVariables.Remove("LD_PRELOAD");
			sim = Process.Start(info);
			Assert.StartsWith("ready", sim.StandardOutput.ReadLine());
			Environment.CurrentDirectory = dir;

			f = new fMain();
			f.Show();
			Application.DoEvents();
			fMain.Settings.ComSettings.m_COMNumber = 1;
			PortModem.SetPortSettings();
			Field<TabControl>(f, "TC_Main").SelectedTab = Field<TabPage>(f, "TP_NetTable");
			Application.DoEvents();
			table = Field<ucNetTable>(f, "ucNetTable1");
		}

		/// <summary>
		/// Clicks a menu item of the table and waits for its operation to end; returns the status
		/// line. A dialog it opens is handed to the dialog action, other windows are closed.
		/// </summary>
		string Click(string item)
		{
			System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 200 };
			t.Tick += (s, e) =>
			{
				// The handler is given every open foreign form on every tick, so it must bear
				// being called again on a form that stays open.
				foreach (Form form in Application.OpenForms.Cast<Form>().Where(o => o != f).ToList())
				{
					if (dialog != null)
					{
						dialog(form);
					}
					else
					{
						form.Close();
					}
				}
			};
			t.Start();
			BarItem bar = Field<BarItem>(table, item);
			((ToolStripMenuItem)typeof(BarItem).GetField("Link", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(bar)).PerformClick();
			ToolStripButton stop = Field<ToolStripButton>(f, "B_Stop");
			DateTime start = DateTime.Now;
			while (stop.Enabled && (DateTime.Now < start.AddSeconds(60)))
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			Application.DoEvents();
			t.Stop();
			dialog = null;
			return Field<ToolStripStatusLabel>(f, "SL_Status").Text;
		}

		DataTable Grid
		{
			get { return Field<DataTable>(table, "DataTableNet"); }
		}

		string Cell(string id, string column)
		{
			// Single throws if the id is missing from the grid or appears twice.
			return Grid.Rows.Cast<DataRow>().Single(r => r["ModuleId"].ToString() == id)[column].ToString();
		}

		string[] Ids()
		{
			return Grid.Rows.Cast<DataRow>().Select(r => r["ModuleId"].ToString()).ToArray();
		}

		/// <summary>
		/// Rows whose ids are not listed are left unselected.
		/// </summary>
		void Select(params string[] ids)
		{
			DataGridView grid = Field<DataGridView>(table, "Grid_NetTable");
			grid.ClearSelection();
			foreach (DataGridViewRow row in grid.Rows)
			{
				row.Selected = ids.Contains(row.Cells["ModuleId"].Value.ToString());
			}
		}

		string State(string key)
		{
			return File.ReadAllLines(state).Where(l => l.StartsWith(key + " ")).Select(l => l.Substring(key.Length + 1)).FirstOrDefault();
		}

		[Fact]
		public void NodesAreReadIntoTheGridWithTheModemsFrequencyAndNet()
		{
			Start(Net);
			Assert.Equal(Success, Click("Bbi_ReadNodes"));

			Assert.Equal(new[] { "000000000012", "000000000034", "000000000090", "00000000AB56", "000000000078" }, Ids());
			Assert.Equal(new[] { "1", "2", "3", "4", "5" }, Grid.Rows.Cast<DataRow>().Select(r => r["Number"].ToString()));
			Assert.Equal("3", Cell("000000000078", "RoutingLevel"));
			// AB56 shows the modem's frequency and net.
			Assert.Equal("434000", Cell("00000000AB56", "Frequency"));
			Assert.Equal("100", Cell("00000000AB56", "Net"));
		}

		[Fact]
		public void PlugAndPlayOfTheWholeNetworkFindsEachMeterInTheDialogsOrder()
		{
			Start(Net);
			// Defaults, so the dialog starts from the stock protocol order.
			fMain.Settings.PnpExecutePars = new PnpExecuteParams();
			// the dialog adds the IEC protocol after CE208's
			dialog = form =>
			{
				Field<DevExpress.XtraEditors.CheckedListBoxControl>(form, "ChListBoxControl_Protocols").SetItemChecked(1, true);
				Field<Button>(form, "B_OK").PerformClick();
			};
			Click("Bbi_PnpSettings");
			// Checking item 1 adds MAK after TELTAVAN.
			Assert.Equal("TELTAVAN MAK", string.Join(" ", fMain.Settings.PnpExecutePars.Protocols));

			Assert.Equal(Success, Click("Bbi_PlugAndPlay"));

			Assert.Equal(5, Grid.Rows.Count);
			Assert.Equal(Cstr.MeterTypeNames[(int)Cstr.MeterType.CE208].RusName, Cell("000000000012", "MeterType"));
			Assert.Equal("0000001234567890", Cell("000000000012", "MeterFucNum"));
			// The meter address is filled because the default flag reads it. With the flag off it
			// stays empty, as in the next test.
			Assert.Equal("12", Cell("000000000012", "MeterAddress"));
			Assert.Equal("OK", Cell("000000000012", "CommunicationTest"));
			Assert.Equal("CE303v12", Cell("000000000034", "MeterType"));
			Assert.Equal("011234567", Cell("000000000034", "MeterFucNum"));
			Assert.Equal("34", Cell("000000000034", "MeterAddress"));
			Assert.Equal("OK", Cell("000000000034", "CommunicationTest"));
			Assert.Equal("", Cell("00000000AB56", "MeterType"));
			Assert.Equal(Main.ErFarModuleNotAns, Cell("00000000AB56", "CommunicationTest"));
			Assert.Equal(Main.ErFarModuleNotAns, Cell("000000000090", "CommunicationTest"));
			// the last protocol tried gives the result
			Assert.Equal(Nack, Cell("000000000078", "CommunicationTest"));
		}

		[Fact]
		public void PlugAndPlayOfSelectedRowsTakesTheStoredOrderAndAddressFlag()
		{
			All_Settings set = new All_Settings();
			ProgramSettings.LoadSettingsFromRegistry(ref set);
			// Written to the registry before Start, because the window takes its settings from
			// there when it is built.
			set.PnpExecutePars.ProtPosMak = 0;
			set.PnpExecutePars.ProtPosTeltavan = 1;
			set.PnpExecutePars.ReadMeterAddress = false;
			ProgramSettings.SaveSettingsToRegistry(set);
			Start(Net);
			Assert.Equal(Success, Click("Bbi_ReadNodes"));
			Select("000000000012", "000000000034", "000000000078");

			Assert.Equal(Success, Click("Bbi_PnpSelectedNodes"));

			Assert.Equal(Cstr.MeterTypeNames[(int)Cstr.MeterType.CE208].RusName, Cell("000000000012", "MeterType"));
			Assert.Equal("0000001234567890", Cell("000000000012", "MeterFucNum"));
			Assert.Equal("", Cell("000000000012", "MeterAddress"));
			Assert.Equal("OK", Cell("000000000012", "CommunicationTest"));
			Assert.Equal("CE303v12", Cell("000000000034", "MeterType"));
			Assert.Equal("", Cell("000000000034", "MeterAddress"));
			// the last protocol tried gives the result
			Assert.Equal(Main.ErFarModuleNotAns, Cell("000000000078", "CommunicationTest"));
			// Unselected rows keep an empty result.
			Assert.Equal("", Cell("00000000AB56", "CommunicationTest"));
		}

		[Fact]
		public void LinkTestOfSelectedRowsMarksEachRow()
		{
			Start(Net);
			Assert.Equal(Success, Click("Bbi_ReadNodes"));
			Select("00000000AB56", "000000000090");

			Assert.Equal(Success, Click("Bbi_CommunicationTest"));

			Assert.Equal("OK", Cell("00000000AB56", "CommunicationTest"));
			Assert.Equal(Main.ErFarModuleNotAns, Cell("000000000090", "CommunicationTest"));
			Assert.Equal("", Cell("000000000012", "CommunicationTest"));
		}

		[Fact]
		public void RoutesOfSelectedRowsAreShownHopByHop()
		{
			Start(Net);
			Assert.Equal(Success, Click("Bbi_ReadNodes"));
			Select("000000000012", "000000000078");

			Assert.Equal(Success, Click("Bbi_ReadRote"));

			// Each hop of a route ends with CRLF. Node 12 is reached directly, so it has a single
			// line.
			Assert.Equal("000000000012\r\n", Cell("000000000012", "MeterRote"));
			Assert.Equal("000000000012\r\n00000000AB56\r\n000000000078\r\n", Cell("000000000078", "MeterRote"));
			Assert.Equal("", Cell("00000000AB56", "MeterRote"));
		}

		[Fact]
		public void DeleteAllEmptiesTheGridAndTheModemsTable()
		{
			Start(Net);
			Assert.Equal(Success, Click("Bbi_ReadNodes"));

			Assert.Equal(Success, Click("Bbi_DelAllModemNodes"));
			Assert.Empty(Ids());
			Assert.Equal("", State("table"));
			Assert.Equal(Success, Click("Bbi_ReadNodes"));
			Assert.Empty(Ids());
		}

		[Fact]
		public void SelectedNodesOfAnotherNetAreMovedToTheModems()
		{
			// The modem's node table is preloaded with both ids. Node 111 is on net 5, so it fails
			// the test until moved.
			Start("--netid 100 --hop 0 --node 000000000012 --node \"000000000111 freq=433200 netid=5\" --table \"000000000012 000000000111\"");
			Assert.Equal(Success, Click("Bbi_ReadNodes"));
			Select("000000000111");
			Assert.Equal(Success, Click("Bbi_CommunicationTest"));
			Assert.Equal(Main.ErFarModuleNotAns, Cell("000000000111", "CommunicationTest"));

			// the grid is filled anew after each operation, with the first row selected
			Select("000000000111");
			Assert.Equal(Success, Click("Bbi_NodesNetTransfer"));
			Assert.Equal("OK", Cell("000000000111", "CommunicationTest"));
			Assert.Contains("node 000000000111 freq=434000 netid=100", File.ReadAllLines(state));
			Select("000000000111");
			Assert.Equal(Success, Click("Bbi_CommunicationTest"));
			Assert.Equal("OK", Cell("000000000111", "CommunicationTest"));
		}

		[Fact]
		public void OptionsSetThePageOfNodesAndTheTestBytes()
		{
			Start(Net);
			BarEditItem pack = Field<BarEditItem>(table, "Bei_NodesInPack");
			BarEditItem bytes = Field<BarEditItem>(table, "Bei_TestBytesN");
			pack.EditValue = 3;
			Assert.Equal(Success, Click("Bbi_ReadNodes"));
			// A page of three reads five nodes in two requests: 3 + 2.
			Assert.Equal(3u, Device.MaxNodesRequest);
			Assert.Equal(5, Grid.Rows.Count);

			// Test bytes are kept within 1 to 180: 250 becomes 180, and 0 becomes 1.
			bytes.EditValue = "250";
			Assert.Equal("180", bytes.EditValue);
			Assert.Equal(180, fMain.Settings.TestBytesN);
			bytes.EditValue = "0";
			Assert.Equal("1", bytes.EditValue);
			Select("000000000012");
			Assert.Equal(Success, Click("Bbi_CommunicationTest"));
			// The test job carries the byte count in StrVal1.
			Assert.Equal("1", fMain.ModemOps.Operations[(int)ModemOpsIndex.TEST].StrVal1);
			Assert.Equal("OK", Cell("000000000012", "CommunicationTest"));
		}

		[Fact]
		public void TableIsExportedToXlsx()
		{
			Start(Net);
			Assert.Equal(Success, Click("Bbi_ReadNodes"));
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
			// the save dialog gets the file name; its question whether to create the file is accepted
			dialog = form =>
			{
				// Searches the form and one level of its children for the combo that proposes a
				// name containing "831".
				ComboBox name = form.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>().Concat(new[] { c }))
					.OfType<ComboBox>().FirstOrDefault(c => c.Text.Contains("831"));
				if (name != null)
				{
					name.Text = file;
				}
				if (form.AcceptButton != null)
				{
					// Deferred until the tick handler returns, so a box opened by the click does
					// not run inside the tick.
					form.BeginInvoke(new MethodInvoker(((Button)form.AcceptButton).PerformClick));
				}
			};
			Click("Bbi_ExportToExcel");

			using (XLWorkbook wb = new XLWorkbook(file))
			{
				IXLWorksheet ws = wb.Worksheet(1);
				Assert.Equal(Cstr.ModuleId, ws.Cell(1, 2).GetString());
				Assert.Equal("000000000012", ws.Cell(2, 2).GetString());
				// AB56, the 4th row, is in sheet row 5. Node 78 is in row 6, with level 3 and the
				// modem's frequency.
				Assert.Equal("00000000AB56", ws.Cell(5, 2).GetString());
				Assert.Equal("3", ws.Cell(6, 3).GetString());
				Assert.Equal("434000", ws.Cell(6, 8).GetString());
			}
			File.Delete(file);
		}
	}
}
