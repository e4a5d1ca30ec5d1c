using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ClosedXML.Excel;
using ModemTools;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The window saves its settings in the user's registry on closing: each test puts back what
	/// was there.
	/// </summary>
	public class ModemToolsTests : IDisposable
	{
		readonly All_Settings saved = new All_Settings();
		readonly bool hadSettings;

		public ModemToolsTests()
		{
			hadSettings = ProgramSettings.LoadSettingsFromRegistry(ref saved);
		}

		public void Dispose()
		{
			// Restored only when loading found stored settings. Each test closes its own windows
			// first.
			if (hadSettings)
			{
				ProgramSettings.SaveSettingsToRegistry(saved);
			}
		}

		static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		static fMain ShowMain()
		{
			// Defaults are set before the window is built, so a value seen after a second ShowMain
			// can only have come back through the registry.
			fMain.Settings = new All_Settings();
			fMain f = new fMain();
			f.Show();
			Application.DoEvents();
			return f;
		}

		[Fact]
		public void SettingsDialogValueIsKeptAcrossRestart()
		{
			fMain f = ShowMain();
			// Adding 123 makes the value differ from whatever was stored.
			uint value = fMain.Settings.WaitAnswerAddTimeOut + 123;
			fSettings dlg = new fSettings();
			dlg.Show();
			Application.DoEvents();
			Field<TextBox>(dlg, "Tb_WaitAnswerAddTimeOut").Text = value.ToString();
			Field<Button>(dlg, "B_Ok").PerformClick();
			// Closing the window is what saves the settings.
			f.Close();

			fMain f2 = ShowMain();
			Assert.Equal(value, fMain.Settings.WaitAnswerAddTimeOut);
			f2.Close();
		}

		[Fact]
		public void ModemOperationWithNoModemEndsInNoAnswerMessage()
		{
			string dir = Path.Combine(Path.GetTempPath(), "mt" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string cwd = Environment.CurrentDirectory;
			Environment.CurrentDirectory = dir;
			// Two linked pseudo-terminals, COM9 in the test folder and "far". Nothing reads "far",
			// so the modem command gets no reply.
			Process socat = Process.Start("socat", "pty,raw,echo=0,link=COM9 pty,raw,echo=0,link=far");
			try
			{
				// socat makes the link some time after starting. This wait has no time limit.
				while (!File.Exists(Path.Combine(dir, "COM9")))
				{
					Thread.Sleep(50);
				}
				fMain f = ShowMain();
				fMain.Settings.ComSettings.m_COMNumber = 9;
				PortModem.SetPortSettings();

				string status = null;
				string caption = null;
				System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 200 };
				// The status line is read while the box is still open, then the box is closed.
				// Only the first foreign form is taken per tick.
				t.Tick += (s, e) =>
				{
					foreach (Form form in Application.OpenForms)
					{
						if (form != f)
						{
							caption = form.Text;
							status = Field<ToolStripStatusLabel>(f, "SL_Status").Text;
							form.Close();
							return;
						}
					}
				};
				t.Start();

				// Only STATUS is marked to run. It is started directly, with no panel button.
				fMain.ModemOps.Reset();
				fMain.ModemOps.Operations[(byte)ModemOpsIndex.STATUS].ExecuteFl = true;
				Device.ExecuteModemCmd();
				DateTime end = DateTime.Now.AddSeconds(60);
				while ((caption == null) && (DateTime.Now < end))
				{
					Application.DoEvents();
					Thread.Sleep(20);
				}
				t.Stop();
				f.Close();

				Assert.Equal(Main.ERROR_CAPTION, caption);
				Assert.Contains(Main.ErModemNotResp, status);
			}
			finally
			{
				// Runs even when an assertion fails, so the pseudo-terminals and the current
				// folder do not outlive the test.
				socat.Kill();
				Environment.CurrentDirectory = cwd;
			}
		}

		[Fact]
		public void ExcelExportWritesCaptionHeaderAndRows()
		{
			DtTable table = new DtTable(ucModemNet.NetCols, 0, null, "Узлы сети");
			DataRowAdd(table, "1", "000000000012", "1");
			DataRowAdd(table, "2 !!!", "00000000AB34", "2");
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");

			// Row 1 holds the caption and row 2 the header; data row i goes to row i + 2.
			ExcelOp.ExportExcel(new DtTable[] { table }, table.Caption, ExcelOp.FillType.TABLE_POS_LIST,
				ExcelOp.BookmarkExportTypes.Common, file);

			using (XLWorkbook wb = new XLWorkbook(file))
			{
				IXLWorksheet ws = wb.Worksheet(1);
				Assert.Equal("Узлы сети", ws.Cell(1, 1).GetString());
				Assert.Equal("Идентификатор", ws.Cell(2, 2).GetString());
				Assert.Equal("000000000012", ws.Cell(3, 2).GetString());
				Assert.Equal("2 !!!", ws.Cell(4, 1).GetString());
				Assert.Equal("00000000AB34", ws.Cell(4, 2).GetString());
				Assert.Equal("2", ws.Cell(4, 3).GetString());
			}
			File.Delete(file);
		}

		static PnpParams ShowPnpParams()
		{
			// The dialog edits PnpExecutePars in place through the reference.
			PnpParams dlg = new PnpParams(ref fMain.Settings.PnpExecutePars);
			dlg.Show();
			Application.DoEvents();
			return dlg;
		}

		[Fact]
		public void PnpParamsKeepProtocolOrderOnOffAndAddressFlagAcrossRestart()
		{
			fMain f = ShowMain();
			PnpParams dlg = ShowPnpParams();
			DevExpress.XtraEditors.CheckedListBoxControl list = Field<DevExpress.XtraEditors.CheckedListBoxControl>(dlg, "ChListBoxControl_Protocols");
			// Before the move, MAK is item 1.
			Assert.Equal((int)PNP_METERS_PROTOCOLS.MAK, Convert.ToInt32(list.Items[1].Value));
			list.SetItemChecked(1, true);
			// with no row selected there is nothing to move
			list.SelectedIndex = -1;
			Field<Button>(dlg, "B_PriorityUp").PerformClick();
			list.SelectedIndex = 1;
			// Moving MAK up puts it first and TELTAVAN second, as checked after the restart.
			Field<Button>(dlg, "B_PriorityUp").PerformClick();
			Field<CheckBox>(dlg, "ChEdit_MeterAddr").Checked = false;
			Field<Button>(dlg, "B_OK").PerformClick();
			f.Close();

			f = ShowMain();
			dlg = ShowPnpParams();
			list = Field<DevExpress.XtraEditors.CheckedListBoxControl>(dlg, "ChListBoxControl_Protocols");
			Assert.Equal(PNP_METERS_PROTOCOLS.MAK, list.Items[0].Value);
			Assert.Equal(PNP_METERS_PROTOCOLS.TELTAVAN, list.Items[1].Value);
			Assert.Equal(CheckState.Checked, list.Items[0].CheckState);
			Assert.Equal(CheckState.Checked, list.Items[1].CheckState);
			Assert.False(Field<CheckBox>(dlg, "ChEdit_MeterAddr").Checked);
			dlg.Close();
			f.Close();
		}

		[Fact]
		public void NetTableExportsItsRowsToXlsx()
		{
			fMain f = ShowMain();
			TabControl tabs = Field<TabControl>(f, "TC_Main");
			tabs.SelectedTab = Field<TabPage>(f, "TP_NetTable");
			Application.DoEvents();

			System.Data.DataTable net = new System.Data.DataTable();
			Cstr.DataTableNetSetColumns(ref net);
			// Ten values, one per column that DataTableNetSetColumns defines. Column 8 holds the
			// frequency and column 10 the route.
			net.Rows.Add(1, "000000000012", "1", "", "", "", "0064", "869000", "", "");
			net.Rows.Add(2, "00000000AB34", "2", "", "", "", "0064", "869000", "", "000000000012");
			ucNetTable.SetNet(net);
			Application.DoEvents();

			DevExpress.XtraGrid.GridControl grid = Field<DevExpress.XtraGrid.GridControl>(Field<ucNetTable>(f, "ucNetTable1"), "Grid_NetTable");
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
			// A grid export has no caption row, so the header is row 1 and grid row i goes to row
			// i + 1.
			grid.ExportToXlsx(file, new DevExpress.XtraPrinting.XlsxExportOptionsEx { ExportType = DevExpress.Export.ExportType.WYSIWYG });
			f.Close();

			using (XLWorkbook wb = new XLWorkbook(file))
			{
				IXLWorksheet ws = wb.Worksheet(1);
				Assert.Equal(Cstr.Number, ws.Cell(1, 1).GetString());
				Assert.Equal(Cstr.ModuleId, ws.Cell(1, 2).GetString());
				Assert.Equal(Cstr.NodeRote, ws.Cell(1, 10).GetString());
				Assert.Equal("1", ws.Cell(2, 1).GetString());
				Assert.Equal("000000000012", ws.Cell(2, 2).GetString());
				Assert.Equal("00000000AB34", ws.Cell(3, 2).GetString());
				Assert.Equal("869000", ws.Cell(3, 8).GetString());
				Assert.Equal("000000000012", ws.Cell(3, 10).GetString());
				Assert.True(ws.Cell(4, 2).IsEmpty());
			}
			File.Delete(file);
		}

		static void DataRowAdd(DtTable table, params string[] cells)
		{
			System.Data.DataRow dr = table.AddNewRow();
			for (int i = 0; i < cells.Length; i++)
			{
				dr[i] = cells[i];
			}
		}
	}
}
