using System;
using System.Windows.Forms;

namespace ModemTools
{
	/// <summary>
	/// Main window: hosts the panels, the port choice, Stop and the settings; runs the results of
	/// the worker thread (Device, WitlinkDevice) on the window's thread and hands them to the panel
	/// that asked.
	/// </summary>
	public partial class fMain : Form
	{
		public enum EXECUTION_RES
		{
			SUCCESS,
			ERROR,
			STOP
		}

		const string CstrExecuting = "Идёт выполнение операции";
		const string CstrSuccess = "Операция выполнена успешно";
		const string CstrError = "Ошибка: ";
		const string CstrStopped = "Операция остановлена";
		const string CstrPort = "Порт:";
		const string CstrBaudRate = "Скорость, бит/с:";
		const string CstrStop = "Стоп";
		const int ComNumbersN = 32;

		public static fMain rfMain = null;
		public static All_Settings Settings = new All_Settings();
		public static ModemOperations ModemOps = new ModemOperations((byte)ModemOpsIndex.N);

		/// <summary>
		/// The panel whose operation is running: the one on the selected tab when it started.
		/// </summary>
		private Control RequestPanel = null;

		public fMain()
		{
			InitializeComponent();
			rfMain = this;
			ProgramSettings.LoadSettingsFromRegistry(ref Settings);
		}

		private void fMain_Load(object sender, EventArgs e)
		{
			L_Port.Text = CstrPort;
			L_BaudRate.Text = CstrBaudRate;
			B_Stop.Text = CstrStop;
			B_Settings.Text = Main.CstrOptions;
			for (int i = 1; i <= ComNumbersN; i++)
			{
				CB_Port.Items.Add("COM" + i);
			}
			foreach (uint rate in Com.BaudRates)
			{
				CB_BaudRate.Items.Add(rate.ToString());
			}
			CB_Port.Text = "COM" + Settings.ComSettings.m_COMNumber;
			CB_BaudRate.Text = Settings.ComSettings.m_BaudRate.ToString();
			CB_Port.SelectedIndexChanged += CB_Port_SelectedIndexChanged;
			CB_BaudRate.SelectedIndexChanged += CB_BaudRate_SelectedIndexChanged;
			PortModem.SetPortSettings();
			B_Stop.Enabled = false;
			SL_Status.Text = "";
			// The modem operations of every panel write their node results into the network
			// table's service, which the table panel sets up on loading: it is loaded at start.
			TC_Main.SelectedTab = TP_NetTable;
			TC_Main.SelectedTab = TP_Modem;
		}

		private void fMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			Device.CheckThreads();
			PortModem.ClosePortTry();
			ProgramSettings.SaveSettingsToRegistry(Settings);
		}

		#region Порт, стоп, настройки

		private void CB_Port_SelectedIndexChanged(object sender, EventArgs e)
		{
			Settings.ComSettings.m_COMNumber = (ushort)(CB_Port.SelectedIndex + 1);
			ApplyPortSettings();
		}

		private void CB_BaudRate_SelectedIndexChanged(object sender, EventArgs e)
		{
			Settings.ComSettings.m_BaudRate = Com.BaudRates[CB_BaudRate.SelectedIndex];
			ApplyPortSettings();
		}

		/// <summary>
		/// The port name can't change while the port is open, so the port is closed; the next
		/// operation opens it with the new settings.
		/// </summary>
		private void ApplyPortSettings()
		{
			PortModem.ClosePortTry();
			PortModem.SetPortSettings();
			ProgramSettings.SaveSettingsToRegistry(Settings);
		}

		private void B_Stop_Click(object sender, EventArgs e)
		{
			Device.SetStopFl();
		}

		private void B_Settings_Click(object sender, EventArgs e)
		{
			using (fSettings f = new fSettings())
			{
				f.ShowDialog(this);
			}
			ProgramSettings.SaveSettingsToRegistry(Settings);
		}

		#endregion

		#region Ход выполнения операции

		/// <summary>
		/// Runs on the window's thread; the worker thread's calls come here through BeginInvoke.
		/// </summary>
		private static void OnMainThread(MethodInvoker m)
		{
			if (rfMain.InvokeRequired)
			{
				rfMain.BeginInvoke(m);
			}
			else
			{
				m();
			}
		}

		public void DisableVisual()
		{
			RequestPanel = TC_Main.SelectedTab.Controls.Count > 0 ? TC_Main.SelectedTab.Controls[0] : null;
			TC_Main.Enabled = false;
			CB_Port.Enabled = false;
			CB_BaudRate.Enabled = false;
			B_Settings.Enabled = false;
			B_Stop.Enabled = true;
			PrBar.Value = 0;
			SL_Status.Text = CstrExecuting;
		}

		public static void EnableVisual(EXECUTION_RES res, string text, Exception ex)
		{
			OnMainThread(() => rfMain.EnableVisual_(res, text, ex));
		}

		private void EnableVisual_(EXECUTION_RES res, string text, Exception ex)
		{
			TC_Main.Enabled = true;
			CB_Port.Enabled = true;
			CB_BaudRate.Enabled = true;
			B_Settings.Enabled = true;
			B_Stop.Enabled = false;
			switch (res)
			{
				case EXECUTION_RES.SUCCESS:
					PrBar.Value = PrBar.Maximum;
					SL_Status.Text = (text != "") ? text : CstrSuccess;
					SetPanelVisual();
					break;
				case EXECUTION_RES.STOP:
					SL_Status.Text = CstrStopped;
					break;
				default:
					SL_Status.Text = CstrError + ((ex != null) ? ex.Message : text);
					if (ex != null)
					{
						Main.ExceptionCommonProc(ex);
					}
					break;
			}
		}

		/// <summary>
		/// Hands the results of the finished operation to the panel that asked.
		/// </summary>
		private void SetPanelVisual()
		{
			if (RequestPanel == ucModem1)
			{
				ucModem1.SetModemVisual();
			}
			else if (RequestPanel == ucModemNet1)
			{
				ucModemNet1.SetModemVisual();
			}
			else if (RequestPanel == ucNetTable1)
			{
				ucNetTable1.SetModemVisual();
			}
			else if (RequestPanel == ucWCommon1)
			{
				ucWCommon1.SetWCommonVisual();
			}
			else if (RequestPanel == ucWNet1)
			{
				ucWNet1.SetWNetVisual();
			}
		}

		/// <summary>
		/// Sets the progress bar to n steps (at least one) and empties it.
		/// </summary>
		public void PrBar_MakeInterval(int n)
		{
			OnMainThread(() =>
			{
				PrBar.Maximum = Math.Max(n, 1);
				PrBar.Step = 1;
				PrBar.Value = 0;
			});
		}

		public static void SetExecutionProgress()
		{
			OnMainThread(() =>
			{
				if (rfMain.PrBar.Value < rfMain.PrBar.Maximum)
				{
					rfMain.PrBar.PerformStep();
				}
			});
		}

		public void SetStatusText(string text)
		{
			OnMainThread(() => SL_Status.Text = text);
		}

		#endregion

		#region Операции панелей

		public static bool IsOperationSelected(ModemOpsIndex index, SetDataVisual visual)
		{
			ModemPar par = ModemOps.Operations[(byte)index];
			return par.ExecuteFl && (par.SetVisual == visual);
		}

		/// <summary>
		/// Shows the value read by the operation, if it ran as a read for this kind of panel.
		/// </summary>
		public static void SetVisualData(ref ComboBox cb, ModemOpsIndex index, SetDataVisual visual)
		{
			SetVisualData(cb, index, visual);
		}

		public static void SetVisualData(ref TextBox tb, ModemOpsIndex index, SetDataVisual visual)
		{
			SetVisualData(tb, index, visual);
		}

		private static void SetVisualData(Control c, ModemOpsIndex index, SetDataVisual visual)
		{
			if (IsOperationSelected(index, visual) && (ModemOps.Operations[(byte)index].OperType == OPER_TYPE.READ))
			{
				c.Text = ModemOps.Operations[(byte)index].StrVal;
			}
		}

		public static void ExecuteOp(ModemOpsIndex index, OPER_TYPE operType, SetDataVisual visual)
		{
			ModemPar par = ModemOps.Operations[(byte)index];
			par.ExecuteFl = true;
			par.OperType = operType;
			par.SetVisual = visual;
		}

		/// <summary>
		/// Queues the read of a checked parameter and empties its field; false if it is not checked.
		/// </summary>
		public static bool ReadPar(CheckBox chb, Control c, ModemOpsIndex index, SetDataVisual visual)
		{
			if (!chb.Checked)
			{
				return false;
			}
			c.Text = "";
			ExecuteOp(index, OPER_TYPE.READ, visual);
			return true;
		}

		/// <summary>
		/// Queues the write of a checked parameter with the value of its field; false if that value
		/// is empty or not a number.
		/// </summary>
		public static bool WritePar(CheckBox chb, Control c, ModemOpsIndex index, string parName)
		{
			if (!chb.Checked)
			{
				return true;
			}
			if (!CheckTbVal(c, parName))
			{
				return false;
			}
			ModemPar par = ModemOps.Operations[(byte)index];
			par.ExecuteFl = true;
			par.OperType = OPER_TYPE.WRITE;
			par.StrVal = c.Text;
			return true;
		}

		public static bool CheckTbVal(Control c, string parName)
		{
			string err = null;
			if (c.Text == "")
			{
				err = Main.CstrErrEmptyValue;
			}
			else if (!DraraRia.VisLib.StringIsDigit(c.Text))
			{
				err = Main.CstrErrValue;
			}
			if (err == null)
			{
				return true;
			}
			Main.ShowErr(parName + ": " + err);
			c.Focus();
			return false;
		}

		#endregion
	}
}
