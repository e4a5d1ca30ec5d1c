using System;
using System.Drawing;
using System.Windows.Forms;

using DraraRia;

namespace ModemTools
{
    public class ucModem : UserControl
    {
		// Для работы с радиомодулями

		/// <summary>
		/// Максимальное значение для идентификатора сети
		/// </summary>
		public static ushort NetIdMaxVal = 65535; 

		/// <summary>
		/// Максимальное количество цифр идентификатора сети
		/// </summary>
		public static ushort NetIdMaxSymbols = 5;

		/// <summary>
		/// Максимальное количество символов для вывода частоты сети
		/// </summary>
		public static ushort FreqMaxSymbols = 8;

		/// <summary>
		/// Максимальное значние частоты сети
		/// </summary>
		public static uint FreqMaxVal = 16777216;


		#region Значения для компонентов ввода/вывода данных

		public static string[] IOdelays = { "0,5", "1", "1,5", "2", "2,5", "3", "3,5", "4" };

		public static string[] NetStatus = { "Построение сети активно", "Построение сети остановлено" };

		#endregion

		#region Константы форматирования

		const string CstrComOptions = " Настройки ";

		const string CstrAddr = "Адрес модуля:";

		const string CstrNetId = "Идентификатор сети";
		const string CstrFreq = "Частота, используемая сетью, КГц";

		const string CstrDelete = "Удалить все узлы";
		const string CstrDeleteTip = "Удалить обнаруженные узлы и данные сети";

		const string CstrStartNet = "Активировать построение";
		const string CstrStopNet = "Остановить построение";

		const string CstrNet = " Управление сетью ";

		const string CstrReadNetStatus = "Считать";
		const string CstNetStatus = " Статус сети ";

		const string Cstr_WriteCommon = "Записать";

		const string CstrWritePars = " Параметры для записи ";

		const string CstrDataRate = "Скорость передачи данных, бит/c:";
		const string CstrSerialRate = "Скорость COM-порта, бит/c:";
		const string CstrIOdelay = "Задержка ввода/вывода, c:";

		// Для чтения записи
		const string CsrtReadWrite = " Параметры для чтения/записи ";

		// Для управления мощностью
		const string CstrPowerControl = "Управление мощностью сигнала";
		const string CstrSetLowPower = "Установить мощность";

		const string CstrPowerVal = "Индекс мощности";
		const string CstrWrongPowerVal = "Указан некорректный индекс мощности";
		const string CstrEmptyPowerVal = "Не указан индекс мощности";

		const string Cstr = "";

		#endregion

		#region Инициализация

		public ucModem()
        {
            InitializeComponent();
        }

		public static ucModem rfModem;

		private void ucModem_Load(object sender, EventArgs e)
		{
			Witlink W = new Witlink();
			Witlink.ControlWordData RecvControlWord = new Witlink.ControlWordData();
			byte TempCWTxDCR = 143;
			W.CommMethodDataGet(ref RecvControlWord, TempCWTxDCR);
			rfModem = this;

			// Параметры для записи

			GrB_ParsToWrite.Text = CstrWritePars;
			B_CoomonWrite.Text = Cstr_WriteCommon;

			L_DataRate.Text = CstrDataRate;
			for (byte i = 0; i < 7; i++)
				CB_DataRate.Items.Add(Device.DataRates[i]);

			CB_DataRate.Text = Device.DataRates[0];

			L_SerialRate.Text = CstrSerialRate;
			for (byte i = 0; i < 5; i++)
				CB_SerialRate.Items.Add(Device.SerialRates[i]);

			CB_SerialRate.Text = Device.SerialRates[0];

			L_IOdelay.Text = CstrIOdelay;
			for (byte i = 0; i < 8; i++)
				CB_IOdelay.Items.Add(IOdelays[i]);

			CB_IOdelay.Text = IOdelays[0];

			ChB_DataRate.Checked = true;
			ChB_SerialRate.Checked = true;
			ChB_IOdelay.Checked = true;

			// Параметры для записи/чтения

			GrB_ReadWirte.Text = CsrtReadWrite;

			L_Freq.Text = CstrFreq + ":";
			TB_Freq.MaxLength = FreqMaxSymbols;

			L_NetId.Text = CstrNetId + ":";
			TB_NetId.MaxLength = NetIdMaxSymbols;

			B_Read.Text = CstrReadNetStatus;
			B_Write.Text = Cstr_WriteCommon;

			ChB_Freq.Checked = true;
			ChB_NetId.Checked = true;

			// Параметры для управления мощностью сигнала

			GrB_Power.Text = CstrPowerControl;
			B_SetLowPower.Text = CstrSetLowPower;
			L_PowerVal.Text = CstrPowerVal + ":";
			for (byte i = 0; i < 4; i++)
				CB_PowerVal.Items.Add(Device.PowerVals[i]);
			CB_PowerVal.Text = Device.PowerVals[Device.PowerVals.Length - 1];

			// Форматирование GrB_Regnode
			GrB_Regnode.Text = "Изменение частот модулей";
			B_RegnodeExecute.Text = "Выполнить";
			L_RegnodeNodesList.Text = "Адреса модулей в счётчиках:";

			// Управление сетью
			GrB_Net.Text = CstrNet;
			B_DelNodes.Text = CstrDelete;
			B_StartNet.Text = CstrStartNet;
			B_StopNet.Text = CstrStopNet;
			GrB_NetStatus.Text = CstNetStatus;
			B_ReadNetStatus.Text = CstrReadNetStatus;

			// Форматирование GrB_Ver
			GrB_Ver.Text = "Версия";
			B_Ver.Text = CstrReadNetStatus;
			CB_Freq.Items.Clear();
			for (int i = 0; i < Device.FreqVals.Length; i++)
			{
				CB_Freq.Items.Add(Device.FreqVals[i]);
			}
			CB_Freq.Text = "";
			TB_Freq.Visible = false;
		}
        #endregion

        #region События

        private void P_Main_Resize(object sender, EventArgs e)
		{

			GrB_Regnode.Height = Height - GrB_Regnode.Top - 11;
			Rtb_Regnode.Height = GrB_Regnode.Height - Rtb_Regnode.Top - 3;

			GrB_Ver.Height = Height - GrB_Ver.Top - 11;
			RTB_Ver.Height = GrB_Ver.Height - RTB_Ver.Top - 3;
		}

		private void B_DelNodes_click(object sender, EventArgs e)
		{
			try
			{
				// Формирование операции
				fMain.ModemOps.Reset();
				fMain.ModemOps.Operations[(byte)ModemOpsIndex.DEL_ALL_NODES].ExecuteFl = true;
				Device.ExecuteModemCmd();
			}
			catch (Exception ex)
			{
				Main.ExceptionCommonProc(ex);
			}
		}

		private void B_StopNet_Click(object sender, EventArgs e)
		{
			// Формирование операции
			fMain.ModemOps.Reset();

			fMain.ModemOps.Operations[(byte)ModemOpsIndex.STOP_NET].ExecuteFl = true;
			Device.ExecuteModemCmd();
		}

		private void B_StartNet_Click(object sender, EventArgs e)
		{
			// Формирование операции
			fMain.ModemOps.Reset();

			fMain.ModemOps.Operations[(byte)ModemOpsIndex.START_NET].ExecuteFl = true;
			Device.ExecuteModemCmd();
		}

		private void B_ReadNetStatus_Click(object sender, EventArgs e)
		{
			// Формирование операции
			fMain.ModemOps.Reset();

			fMain.ModemOps.Operations[(byte)ModemOpsIndex.STATUS].ExecuteFl = true;
			Device.ExecuteModemCmd();
		}

		private void B_SetLowPower_Click(object sender, EventArgs e)
		{
			// Выполнить операцию
			// Проверка наличия и корректности данных
			if (CB_PowerVal.Text == "")
			{
				VisLib.ShowErr(CstrEmptyPowerVal);
				CB_PowerVal.Focus();
				return;
			}
			if (CB_PowerVal.SelectedIndex < 0 || CB_PowerVal.SelectedIndex > 4)
			{
				VisLib.ShowErr(CstrWrongPowerVal);
				CB_PowerVal.Focus();
				return;
			}

			// Формирование операции
			fMain.ModemOps.Reset();
			fMain.ModemOps.Operations[(byte)ModemOpsIndex.SET_LOW_POWER].ExecuteFl = true;
			fMain.ModemOps.Operations[(byte)ModemOpsIndex.SET_LOW_POWER].Val = (uint)CB_PowerVal.SelectedIndex;
			Device.ExecuteModemCmd();
		}

		private bool Write(CheckBox chb, ComboBox cb, ModemOpsIndex index)
		{
			if (chb.Checked)
			{
				if (cb.Text == "")
				{
					VisLib.ShowWar("Для выполнения операции необходимо указать значение параметра");
					cb.Focus();
					return false;
				}
				fMain.ModemOps.Operations[(byte)index].ExecuteFl = true;
				fMain.ModemOps.Operations[(byte)index].Val = Convert.ToByte(cb.SelectedIndex);
			}
			return true;
		}

		private void B_CoomonWrite_Click(object sender, EventArgs e)
		{
			// Формирование операции
			fMain.ModemOps.Reset();

			if (!Write(ChB_DataRate, CB_DataRate, ModemOpsIndex.DATA_RATE))
				return;
			if (!Write(ChB_SerialRate, CB_SerialRate, ModemOpsIndex.SERIAL_RATE))
				return;
			if (!Write(ChB_IOdelay, CB_IOdelay, ModemOpsIndex.IO_DELAY))
				return;

			if (!ChB_DataRate.Checked && !ChB_SerialRate.Checked && !ChB_IOdelay.Checked)
			{
				VisLib.ShowWar("Для выполнения операции необходимо выбрать хотя бы один параметр.");
				return;
			}

			// Выполнение операции
			Device.ExecuteModemCmd();
		}

		/// <summary>
		/// Метод устанавливает визуализацию данных модема
		/// </summary>
		public void SetModemVisual()
		{
			fMain.SetVisualData(ref CB_Freq, ModemOpsIndex.FREQ, SetDataVisual.ModemNet);
			fMain.SetVisualData(ref TB_NetId, ModemOpsIndex.NET_ID, SetDataVisual.ModemNet);

			if (fMain.ModemOps.Operations[(byte)ModemOpsIndex.STATUS].ExecuteFl)
			{
				TB_NetStatus.Text = NetStatus[fMain.ModemOps.Operations[(byte)ModemOpsIndex.STATUS].Val];
			}

			ModemPar mp = fMain.ModemOps.Operations[(byte)ModemOpsIndex.VER_INFO];
			if ((mp.ExecuteFl) && (mp.SetVisual == SetDataVisual.Enable))
			{
				RTB_Ver.Text = fMain.ModemOps.Operations[(byte)ModemOpsIndex.VER_INFO].StrVal;
			}
		}

		private void TB_Freq_TextChanged(object sender, EventArgs e)
		{
			VisLib.TB_ControlMaxVal(sender, FreqMaxVal);
		}

		private void TB_Freq_KeyPress(object sender, KeyPressEventArgs e)
		{
			VisLib.TB_OnlyNum(sender, e, false);
		}

		private void TB_NetId_TextChanged(object sender, EventArgs e)
		{
			VisLib.TB_ControlMaxVal(sender, NetIdMaxVal);
		}

		private void TB_NetId_KeyPress(object sender, KeyPressEventArgs e)
		{
			VisLib.TB_OnlyNum(sender, e, false);
		}

		private void B_Read_Click(object sender, EventArgs e)
		{
			// Формирование операции
			fMain.ModemOps.Reset();

			// Чтение данных
			fMain.ReadPar(ChB_Freq, CB_Freq, ModemOpsIndex.FREQ, SetDataVisual.ModemNet);
			fMain.ReadPar(ChB_NetId, TB_NetId, ModemOpsIndex.NET_ID, SetDataVisual.ModemNet);

			// Проверка выбора параметров
			if (!ChB_Freq.Checked && !ChB_NetId.Checked)
			{
				VisLib.ShowWar("Для выполнения операции необходимо выбрать хотя бы один параметр.");
				return;
			}

			// Вывод информации
			Device.ExecuteModemCmd();
		}

		private void B_Write_Click(object sender, EventArgs e)
		{
			// Формирование операции
			fMain.ModemOps.Reset();

			if (!fMain.WritePar(ChB_Freq, CB_Freq, ModemOpsIndex.FREQ, CstrFreq))
				return;
			if (!fMain.WritePar(ChB_NetId, TB_NetId, ModemOpsIndex.NET_ID, CstrNetId))
				return;
			if (!ChB_Freq.Checked && !ChB_NetId.Checked)
			{
				VisLib.ShowWar("Для выполнения операции необходимо выбрать хотя бы один параметр.");
				return;
			}

			// Вывод информации
			Device.ExecuteModemCmd();
		}

		private void RTB_Regnode_KeyPress(object sender, KeyPressEventArgs e)
		{
			RichTextBox RTB = (RichTextBox)sender;
			if ((e.KeyChar < '0') || (e.KeyChar > '9'))
			{
				if ((e.KeyChar != '.') && (e.KeyChar != '$') && (e.KeyChar != '#') && (e.KeyChar != '\b') && (e.KeyChar != '\r')
					&& (e.KeyChar != 22) && (e.KeyChar != 3))
				{
					Color C = new Color();
					C = RTB.BackColor;
					RTB.ReadOnly = true;
					RTB.BackColor = C;
					return;
				}
			}
			RTB.ReadOnly = false;
		}

		private void B_RegnodeExecute_Click(object sender, EventArgs e)
		{
			try
			{
				RegnodeExecute();
			}
			catch(Exception ex)
			{
				Main.ExceptionCommonProc(ex);
			}
		}

		private void RegnodeExecute()
		{
			string[] Strs = Rtb_Regnode.Lines;
			if (Strs.Length == 0)
			{
				Main.ShowErr("Не указано ни одного модуля для перевода частоты.");
				Rtb_Regnode.Focus();
				return;
			}
			int Count = 0;
			for (int i = 0; i < Strs.Length; i++)
			{
				if (Strs[i] == "" || Strs[i].Length <= 0)
				{
					Rtb_Regnode.Focus();
					Rtb_Regnode.Select(Count, 1);
					Main.ThrowErr("В строке номер " + (i + 1).ToString() + " указан пустой адрес модуля.");
					return;
				}
				if (Strs[i].Length > 12)
				{
					Rtb_Regnode.Focus();
					Rtb_Regnode.Select(Count, Strs[i].Length);
					Main.ThrowErr("В строке номер " + (i + 1).ToString() + " указан модуль с адресом из более чем 12 цифр.");
					return;
				}
				if (!VisLib.StringIsDigit(Strs[i]))
				{
					Rtb_Regnode.Focus();
					Rtb_Regnode.Select(Count, Strs[i]. Length);
					Main.ThrowErr("В строке номер " + (i + 1).ToString() + " указан некорректный адрес модуля." +
						"\r\nАдрес модуля должен содержать только цифры.");
					return;
				}
				Count += Rtb_Regnode.Lines[i].Length + 1;
			}

			// Формирование операции
			fMain.ModemOps.Reset();
			fMain.ModemOps.Operations[(byte)ModemOpsIndex.REGNODE].ExecuteFl = true;
			fMain.ModemOps.Operations[(byte)ModemOpsIndex.REGNODE].Strs = Strs;
			fMain.ModemOps.Operations[(byte)ModemOpsIndex.REGNODE].SetVisual = SetDataVisual.ModemNet;

			Device.ExecuteModemCmd();
		}

		private void B_Ver_Click(object sender, EventArgs e)
		{
			try
			{
				ReadVerInfo();
			}
			catch (Exception ex)
			{
				Main.ExceptionCommonProc(ex);
			}
		}

		private void ReadVerInfo()
		{
			// Формирование операции
			fMain.ModemOps.Reset();
			fMain.ModemOps.Operations[(byte)ModemOpsIndex.VER_INFO].ExecuteFl = true;

			Device.ExecuteModemCmd();
		}

		#endregion
		#region Windows Form Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.P_Main = new System.Windows.Forms.Panel();
			this.GrB_Net = new System.Windows.Forms.GroupBox();
			this.B_DelNodes = new System.Windows.Forms.Button();
			this.B_StartNet = new System.Windows.Forms.Button();
			this.B_StopNet = new System.Windows.Forms.Button();
			this.GrB_NetStatus = new System.Windows.Forms.GroupBox();
			this.TB_NetStatus = new System.Windows.Forms.TextBox();
			this.B_ReadNetStatus = new System.Windows.Forms.Button();
			this.GrB_Ver = new System.Windows.Forms.GroupBox();
			this.B_Ver = new System.Windows.Forms.Button();
			this.RTB_Ver = new System.Windows.Forms.RichTextBox();
			this.GrB_Regnode = new System.Windows.Forms.GroupBox();
			this.L_RegnodeNodesList = new System.Windows.Forms.Label();
			this.B_RegnodeExecute = new System.Windows.Forms.Button();
			this.Rtb_Regnode = new System.Windows.Forms.RichTextBox();
			this.GrB_Power = new System.Windows.Forms.GroupBox();
			this.CB_PowerVal = new System.Windows.Forms.ComboBox();
			this.L_PowerVal = new System.Windows.Forms.Label();
			this.B_SetLowPower = new System.Windows.Forms.Button();
			this.GrB_ReadWirte = new System.Windows.Forms.GroupBox();
			this.CB_Freq = new System.Windows.Forms.ComboBox();
			this.ChB_NetId = new System.Windows.Forms.CheckBox();
			this.L_NetId = new System.Windows.Forms.Label();
			this.TB_NetId = new System.Windows.Forms.TextBox();
			this.ChB_Freq = new System.Windows.Forms.CheckBox();
			this.L_Freq = new System.Windows.Forms.Label();
			this.TB_Freq = new System.Windows.Forms.TextBox();
			this.B_Write = new System.Windows.Forms.Button();
			this.B_Read = new System.Windows.Forms.Button();
			this.GrB_ParsToWrite = new System.Windows.Forms.GroupBox();
			this.ChB_IOdelay = new System.Windows.Forms.CheckBox();
			this.CB_IOdelay = new System.Windows.Forms.ComboBox();
			this.L_IOdelay = new System.Windows.Forms.Label();
			this.ChB_SerialRate = new System.Windows.Forms.CheckBox();
			this.ChB_DataRate = new System.Windows.Forms.CheckBox();
			this.CB_SerialRate = new System.Windows.Forms.ComboBox();
			this.L_SerialRate = new System.Windows.Forms.Label();
			this.CB_DataRate = new System.Windows.Forms.ComboBox();
			this.B_CoomonWrite = new System.Windows.Forms.Button();
			this.L_DataRate = new System.Windows.Forms.Label();
			this.P_Main.SuspendLayout();
			this.GrB_Net.SuspendLayout();
			this.GrB_NetStatus.SuspendLayout();
			this.GrB_Ver.SuspendLayout();
			this.GrB_Regnode.SuspendLayout();
			this.GrB_Power.SuspendLayout();
			this.GrB_ReadWirte.SuspendLayout();
			this.GrB_ParsToWrite.SuspendLayout();
			this.SuspendLayout();
			// 
			// P_Main
			// 
			this.P_Main.Controls.Add(this.GrB_Net);
			this.P_Main.Controls.Add(this.GrB_Ver);
			this.P_Main.Controls.Add(this.GrB_Regnode);
			this.P_Main.Controls.Add(this.GrB_Power);
			this.P_Main.Controls.Add(this.GrB_ReadWirte);
			this.P_Main.Controls.Add(this.GrB_ParsToWrite);
			this.P_Main.Dock = System.Windows.Forms.DockStyle.Fill;
			this.P_Main.Location = new System.Drawing.Point(0, 0);
			this.P_Main.Name = "P_Main";
			this.P_Main.Size = new System.Drawing.Size(978, 580);
			this.P_Main.TabIndex = 0;
			this.P_Main.Resize += new System.EventHandler(this.P_Main_Resize);
			// 
			// GrB_Net
			// 
			this.GrB_Net.Controls.Add(this.B_DelNodes);
			this.GrB_Net.Controls.Add(this.B_StartNet);
			this.GrB_Net.Controls.Add(this.B_StopNet);
			this.GrB_Net.Controls.Add(this.GrB_NetStatus);
			this.GrB_Net.Location = new System.Drawing.Point(866, 3);
			this.GrB_Net.Name = "GrB_Net";
			this.GrB_Net.Size = new System.Drawing.Size(260, 250);
			this.GrB_Net.TabIndex = 8;
			this.GrB_Net.TabStop = false;
			this.GrB_Net.Text = "GrB_Net";
			// 
			// B_DelNodes
			// 
			this.B_DelNodes.Location = new System.Drawing.Point(10, 25);
			this.B_DelNodes.Name = "B_DelNodes";
			this.B_DelNodes.Size = new System.Drawing.Size(238, 33);
			this.B_DelNodes.TabIndex = 0;
			this.B_DelNodes.Text = "B_DelNodes";
			this.B_DelNodes.UseVisualStyleBackColor = true;
			this.B_DelNodes.Click += new System.EventHandler(this.B_DelNodes_click);
			// 
			// B_StartNet
			// 
			this.B_StartNet.Location = new System.Drawing.Point(10, 64);
			this.B_StartNet.Name = "B_StartNet";
			this.B_StartNet.Size = new System.Drawing.Size(238, 33);
			this.B_StartNet.TabIndex = 1;
			this.B_StartNet.Text = "B_StartNet";
			this.B_StartNet.UseVisualStyleBackColor = true;
			this.B_StartNet.Click += new System.EventHandler(this.B_StartNet_Click);
			// 
			// B_StopNet
			// 
			this.B_StopNet.Location = new System.Drawing.Point(10, 103);
			this.B_StopNet.Name = "B_StopNet";
			this.B_StopNet.Size = new System.Drawing.Size(238, 33);
			this.B_StopNet.TabIndex = 2;
			this.B_StopNet.Text = "B_StopNet";
			this.B_StopNet.UseVisualStyleBackColor = true;
			this.B_StopNet.Click += new System.EventHandler(this.B_StopNet_Click);
			// 
			// GrB_NetStatus
			// 
			this.GrB_NetStatus.Controls.Add(this.TB_NetStatus);
			this.GrB_NetStatus.Controls.Add(this.B_ReadNetStatus);
			this.GrB_NetStatus.Location = new System.Drawing.Point(10, 142);
			this.GrB_NetStatus.Name = "GrB_NetStatus";
			this.GrB_NetStatus.Size = new System.Drawing.Size(238, 100);
			this.GrB_NetStatus.TabIndex = 3;
			this.GrB_NetStatus.TabStop = false;
			this.GrB_NetStatus.Text = "GrB_NetStatus";
			// 
			// TB_NetStatus
			// 
			this.TB_NetStatus.Location = new System.Drawing.Point(10, 25);
			this.TB_NetStatus.Name = "TB_NetStatus";
			this.TB_NetStatus.ReadOnly = true;
			this.TB_NetStatus.Size = new System.Drawing.Size(218, 22);
			this.TB_NetStatus.TabIndex = 0;
			// 
			// B_ReadNetStatus
			// 
			this.B_ReadNetStatus.Location = new System.Drawing.Point(10, 55);
			this.B_ReadNetStatus.Name = "B_ReadNetStatus";
			this.B_ReadNetStatus.Size = new System.Drawing.Size(218, 33);
			this.B_ReadNetStatus.TabIndex = 1;
			this.B_ReadNetStatus.Text = "B_ReadNetStatus";
			this.B_ReadNetStatus.UseVisualStyleBackColor = true;
			this.B_ReadNetStatus.Click += new System.EventHandler(this.B_ReadNetStatus_Click);
			// 
			// GrB_Ver
			// 
			this.GrB_Ver.Controls.Add(this.B_Ver);
			this.GrB_Ver.Controls.Add(this.RTB_Ver);
			this.GrB_Ver.Location = new System.Drawing.Point(503, 151);
			this.GrB_Ver.Name = "GrB_Ver";
			this.GrB_Ver.Size = new System.Drawing.Size(357, 302);
			this.GrB_Ver.TabIndex = 7;
			this.GrB_Ver.TabStop = false;
			this.GrB_Ver.Text = "GrB_Ver";
			// 
			// B_Ver
			// 
			this.B_Ver.Location = new System.Drawing.Point(10, 25);
			this.B_Ver.Name = "B_Ver";
			this.B_Ver.Size = new System.Drawing.Size(134, 33);
			this.B_Ver.TabIndex = 1;
			this.B_Ver.Text = "B_Ver";
			this.B_Ver.UseVisualStyleBackColor = true;
			this.B_Ver.Click += new System.EventHandler(this.B_Ver_Click);
			// 
			// RTB_Ver
			// 
			this.RTB_Ver.Location = new System.Drawing.Point(6, 64);
			this.RTB_Ver.Name = "RTB_Ver";
			this.RTB_Ver.Size = new System.Drawing.Size(345, 232);
			this.RTB_Ver.TabIndex = 0;
			this.RTB_Ver.Text = "";
			// 
			// GrB_Regnode
			// 
			this.GrB_Regnode.Controls.Add(this.L_RegnodeNodesList);
			this.GrB_Regnode.Controls.Add(this.B_RegnodeExecute);
			this.GrB_Regnode.Controls.Add(this.Rtb_Regnode);
			this.GrB_Regnode.Location = new System.Drawing.Point(272, 3);
			this.GrB_Regnode.Name = "GrB_Regnode";
			this.GrB_Regnode.Size = new System.Drawing.Size(221, 450);
			this.GrB_Regnode.TabIndex = 6;
			this.GrB_Regnode.TabStop = false;
			this.GrB_Regnode.Text = "GrB_Regnode";
			// 
			// L_RegnodeNodesList
			// 
			this.L_RegnodeNodesList.AutoSize = true;
			this.L_RegnodeNodesList.Location = new System.Drawing.Point(6, 66);
			this.L_RegnodeNodesList.Name = "L_RegnodeNodesList";
			this.L_RegnodeNodesList.Size = new System.Drawing.Size(145, 17);
			this.L_RegnodeNodesList.TabIndex = 2;
			this.L_RegnodeNodesList.Text = "L_RegnodeNodesList";
			// 
			// B_RegnodeExecute
			// 
			this.B_RegnodeExecute.Location = new System.Drawing.Point(15, 25);
			this.B_RegnodeExecute.Name = "B_RegnodeExecute";
			this.B_RegnodeExecute.Size = new System.Drawing.Size(192, 33);
			this.B_RegnodeExecute.TabIndex = 1;
			this.B_RegnodeExecute.Text = "B_RegnodeExecute";
			this.B_RegnodeExecute.UseVisualStyleBackColor = true;
			this.B_RegnodeExecute.Click += new System.EventHandler(this.B_RegnodeExecute_Click);
			// 
			// Rtb_Regnode
			// 
			this.Rtb_Regnode.Location = new System.Drawing.Point(6, 84);
			this.Rtb_Regnode.Name = "Rtb_Regnode";
			this.Rtb_Regnode.Size = new System.Drawing.Size(209, 360);
			this.Rtb_Regnode.TabIndex = 0;
			this.Rtb_Regnode.Text = "";
			this.Rtb_Regnode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.RTB_Regnode_KeyPress);
			// 
			// GrB_Power
			// 
			this.GrB_Power.Controls.Add(this.CB_PowerVal);
			this.GrB_Power.Controls.Add(this.L_PowerVal);
			this.GrB_Power.Controls.Add(this.B_SetLowPower);
			this.GrB_Power.Location = new System.Drawing.Point(503, 3);
			this.GrB_Power.Name = "GrB_Power";
			this.GrB_Power.Size = new System.Drawing.Size(357, 142);
			this.GrB_Power.TabIndex = 5;
			this.GrB_Power.TabStop = false;
			this.GrB_Power.Text = "GrB_Power";
			// 
			// CB_PowerVal
			// 
			this.CB_PowerVal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CB_PowerVal.FormattingEnabled = true;
			this.CB_PowerVal.Location = new System.Drawing.Point(13, 98);
			this.CB_PowerVal.Name = "CB_PowerVal";
			this.CB_PowerVal.Size = new System.Drawing.Size(333, 24);
			this.CB_PowerVal.TabIndex = 10;
			// 
			// L_PowerVal
			// 
			this.L_PowerVal.AutoSize = true;
			this.L_PowerVal.Location = new System.Drawing.Point(10, 78);
			this.L_PowerVal.Name = "L_PowerVal";
			this.L_PowerVal.Size = new System.Drawing.Size(83, 17);
			this.L_PowerVal.TabIndex = 9;
			this.L_PowerVal.Text = "L_PowerVal";
			// 
			// B_SetLowPower
			// 
			this.B_SetLowPower.Location = new System.Drawing.Point(10, 25);
			this.B_SetLowPower.Name = "B_SetLowPower";
			this.B_SetLowPower.Size = new System.Drawing.Size(336, 33);
			this.B_SetLowPower.TabIndex = 4;
			this.B_SetLowPower.Text = "B_SetLowPower";
			this.B_SetLowPower.UseVisualStyleBackColor = true;
			this.B_SetLowPower.Click += new System.EventHandler(this.B_SetLowPower_Click);
			// 
			// GrB_ReadWirte
			// 
			this.GrB_ReadWirte.Controls.Add(this.CB_Freq);
			this.GrB_ReadWirte.Controls.Add(this.ChB_NetId);
			this.GrB_ReadWirte.Controls.Add(this.L_NetId);
			this.GrB_ReadWirte.Controls.Add(this.TB_NetId);
			this.GrB_ReadWirte.Controls.Add(this.ChB_Freq);
			this.GrB_ReadWirte.Controls.Add(this.L_Freq);
			this.GrB_ReadWirte.Controls.Add(this.TB_Freq);
			this.GrB_ReadWirte.Controls.Add(this.B_Write);
			this.GrB_ReadWirte.Controls.Add(this.B_Read);
			this.GrB_ReadWirte.Location = new System.Drawing.Point(3, 3);
			this.GrB_ReadWirte.Name = "GrB_ReadWirte";
			this.GrB_ReadWirte.Size = new System.Drawing.Size(260, 180);
			this.GrB_ReadWirte.TabIndex = 3;
			this.GrB_ReadWirte.TabStop = false;
			this.GrB_ReadWirte.Text = "GrB_ReadWirte";
			// 
			// CB_Freq
			// 
			this.CB_Freq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CB_Freq.FormattingEnabled = true;
			this.CB_Freq.Location = new System.Drawing.Point(10, 89);
			this.CB_Freq.Name = "CB_Freq";
			this.CB_Freq.Size = new System.Drawing.Size(204, 24);
			this.CB_Freq.TabIndex = 11;
			// 
			// ChB_NetId
			// 
			this.ChB_NetId.AutoSize = true;
			this.ChB_NetId.Location = new System.Drawing.Point(220, 148);
			this.ChB_NetId.Name = "ChB_NetId";
			this.ChB_NetId.Size = new System.Drawing.Size(18, 17);
			this.ChB_NetId.TabIndex = 10;
			this.ChB_NetId.UseVisualStyleBackColor = true;
			// 
			// L_NetId
			// 
			this.L_NetId.AutoSize = true;
			this.L_NetId.Location = new System.Drawing.Point(7, 123);
			this.L_NetId.Name = "L_NetId";
			this.L_NetId.Size = new System.Drawing.Size(57, 17);
			this.L_NetId.TabIndex = 9;
			this.L_NetId.Text = "L_NetId";
			// 
			// TB_NetId
			// 
			this.TB_NetId.Location = new System.Drawing.Point(10, 143);
			this.TB_NetId.Name = "TB_NetId";
			this.TB_NetId.Size = new System.Drawing.Size(204, 22);
			this.TB_NetId.TabIndex = 8;
			this.TB_NetId.TextChanged += new System.EventHandler(this.TB_NetId_TextChanged);
			this.TB_NetId.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TB_NetId_KeyPress);
			// 
			// ChB_Freq
			// 
			this.ChB_Freq.AutoSize = true;
			this.ChB_Freq.Location = new System.Drawing.Point(220, 93);
			this.ChB_Freq.Name = "ChB_Freq";
			this.ChB_Freq.Size = new System.Drawing.Size(18, 17);
			this.ChB_Freq.TabIndex = 7;
			this.ChB_Freq.UseVisualStyleBackColor = true;
			// 
			// L_Freq
			// 
			this.L_Freq.AutoSize = true;
			this.L_Freq.Location = new System.Drawing.Point(7, 69);
			this.L_Freq.Name = "L_Freq";
			this.L_Freq.Size = new System.Drawing.Size(53, 17);
			this.L_Freq.TabIndex = 3;
			this.L_Freq.Text = "L_Freq";
			// 
			// TB_Freq
			// 
			this.TB_Freq.Location = new System.Drawing.Point(170, 64);
			this.TB_Freq.Name = "TB_Freq";
			this.TB_Freq.Size = new System.Drawing.Size(74, 22);
			this.TB_Freq.TabIndex = 2;
			this.TB_Freq.TextChanged += new System.EventHandler(this.TB_Freq_TextChanged);
			this.TB_Freq.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TB_Freq_KeyPress);
			// 
			// B_Write
			// 
			this.B_Write.Location = new System.Drawing.Point(134, 25);
			this.B_Write.Name = "B_Write";
			this.B_Write.Size = new System.Drawing.Size(116, 33);
			this.B_Write.TabIndex = 1;
			this.B_Write.Text = "B_Write";
			this.B_Write.UseVisualStyleBackColor = true;
			this.B_Write.Click += new System.EventHandler(this.B_Write_Click);
			// 
			// B_Read
			// 
			this.B_Read.Location = new System.Drawing.Point(10, 25);
			this.B_Read.Name = "B_Read";
			this.B_Read.Size = new System.Drawing.Size(116, 33);
			this.B_Read.TabIndex = 0;
			this.B_Read.Text = "B_Read";
			this.B_Read.UseVisualStyleBackColor = true;
			this.B_Read.Click += new System.EventHandler(this.B_Read_Click);
			// 
			// GrB_ParsToWrite
			// 
			this.GrB_ParsToWrite.Controls.Add(this.ChB_IOdelay);
			this.GrB_ParsToWrite.Controls.Add(this.CB_IOdelay);
			this.GrB_ParsToWrite.Controls.Add(this.L_IOdelay);
			this.GrB_ParsToWrite.Controls.Add(this.ChB_SerialRate);
			this.GrB_ParsToWrite.Controls.Add(this.ChB_DataRate);
			this.GrB_ParsToWrite.Controls.Add(this.CB_SerialRate);
			this.GrB_ParsToWrite.Controls.Add(this.L_SerialRate);
			this.GrB_ParsToWrite.Controls.Add(this.CB_DataRate);
			this.GrB_ParsToWrite.Controls.Add(this.B_CoomonWrite);
			this.GrB_ParsToWrite.Controls.Add(this.L_DataRate);
			this.GrB_ParsToWrite.Location = new System.Drawing.Point(3, 189);
			this.GrB_ParsToWrite.Name = "GrB_ParsToWrite";
			this.GrB_ParsToWrite.Size = new System.Drawing.Size(260, 268);
			this.GrB_ParsToWrite.TabIndex = 2;
			this.GrB_ParsToWrite.TabStop = false;
			this.GrB_ParsToWrite.Text = "GrB_ParsToWrite";
			// 
			// ChB_IOdelay
			// 
			this.ChB_IOdelay.AutoSize = true;
			this.ChB_IOdelay.Location = new System.Drawing.Point(215, 220);
			this.ChB_IOdelay.Name = "ChB_IOdelay";
			this.ChB_IOdelay.Size = new System.Drawing.Size(18, 17);
			this.ChB_IOdelay.TabIndex = 9;
			this.ChB_IOdelay.UseVisualStyleBackColor = true;
			// 
			// CB_IOdelay
			// 
			this.CB_IOdelay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CB_IOdelay.FormattingEnabled = true;
			this.CB_IOdelay.Location = new System.Drawing.Point(13, 216);
			this.CB_IOdelay.Name = "CB_IOdelay";
			this.CB_IOdelay.Size = new System.Drawing.Size(196, 24);
			this.CB_IOdelay.TabIndex = 8;
			// 
			// L_IOdelay
			// 
			this.L_IOdelay.AutoSize = true;
			this.L_IOdelay.Location = new System.Drawing.Point(10, 196);
			this.L_IOdelay.Name = "L_IOdelay";
			this.L_IOdelay.Size = new System.Drawing.Size(72, 17);
			this.L_IOdelay.TabIndex = 7;
			this.L_IOdelay.Text = "L_IOdelay";
			// 
			// ChB_SerialRate
			// 
			this.ChB_SerialRate.AutoSize = true;
			this.ChB_SerialRate.Location = new System.Drawing.Point(215, 162);
			this.ChB_SerialRate.Name = "ChB_SerialRate";
			this.ChB_SerialRate.Size = new System.Drawing.Size(18, 17);
			this.ChB_SerialRate.TabIndex = 6;
			this.ChB_SerialRate.UseVisualStyleBackColor = true;
			// 
			// ChB_DataRate
			// 
			this.ChB_DataRate.AutoSize = true;
			this.ChB_DataRate.Location = new System.Drawing.Point(215, 101);
			this.ChB_DataRate.Name = "ChB_DataRate";
			this.ChB_DataRate.Size = new System.Drawing.Size(18, 17);
			this.ChB_DataRate.TabIndex = 5;
			this.ChB_DataRate.UseVisualStyleBackColor = true;
			// 
			// CB_SerialRate
			// 
			this.CB_SerialRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CB_SerialRate.FormattingEnabled = true;
			this.CB_SerialRate.Location = new System.Drawing.Point(13, 158);
			this.CB_SerialRate.Name = "CB_SerialRate";
			this.CB_SerialRate.Size = new System.Drawing.Size(196, 24);
			this.CB_SerialRate.TabIndex = 4;
			// 
			// L_SerialRate
			// 
			this.L_SerialRate.AutoSize = true;
			this.L_SerialRate.Location = new System.Drawing.Point(10, 138);
			this.L_SerialRate.Name = "L_SerialRate";
			this.L_SerialRate.Size = new System.Drawing.Size(90, 17);
			this.L_SerialRate.TabIndex = 3;
			this.L_SerialRate.Text = "L_SerialRate";
			// 
			// CB_DataRate
			// 
			this.CB_DataRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CB_DataRate.FormattingEnabled = true;
			this.CB_DataRate.Location = new System.Drawing.Point(13, 98);
			this.CB_DataRate.Name = "CB_DataRate";
			this.CB_DataRate.Size = new System.Drawing.Size(196, 24);
			this.CB_DataRate.TabIndex = 2;
			// 
			// B_CoomonWrite
			// 
			this.B_CoomonWrite.Location = new System.Drawing.Point(10, 26);
			this.B_CoomonWrite.Name = "B_CoomonWrite";
			this.B_CoomonWrite.Size = new System.Drawing.Size(238, 33);
			this.B_CoomonWrite.TabIndex = 1;
			this.B_CoomonWrite.Text = "B_CoomonWrite";
			this.B_CoomonWrite.UseVisualStyleBackColor = true;
			this.B_CoomonWrite.Click += new System.EventHandler(this.B_CoomonWrite_Click);
			// 
			// L_DataRate
			// 
			this.L_DataRate.AutoSize = true;
			this.L_DataRate.Location = new System.Drawing.Point(10, 78);
			this.L_DataRate.Name = "L_DataRate";
			this.L_DataRate.Size = new System.Drawing.Size(84, 17);
			this.L_DataRate.TabIndex = 0;
			this.L_DataRate.Text = "L_DataRate";
			// 
			// ucModem
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.P_Main);
			this.Name = "ucModem";
			this.Size = new System.Drawing.Size(978, 580);
			this.Load += new System.EventHandler(this.ucModem_Load);
			this.P_Main.ResumeLayout(false);
			this.GrB_Net.ResumeLayout(false);
			this.GrB_NetStatus.ResumeLayout(false);
			this.GrB_NetStatus.PerformLayout();
			this.GrB_Ver.ResumeLayout(false);
			this.GrB_Regnode.ResumeLayout(false);
			this.GrB_Regnode.PerformLayout();
			this.GrB_Power.ResumeLayout(false);
			this.GrB_Power.PerformLayout();
			this.GrB_ReadWirte.ResumeLayout(false);
			this.GrB_ReadWirte.PerformLayout();
			this.GrB_ParsToWrite.ResumeLayout(false);
			this.GrB_ParsToWrite.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		public System.Windows.Forms.Panel P_Main;
		private System.Windows.Forms.GroupBox GrB_ParsToWrite;
		private System.Windows.Forms.Label L_DataRate;
		private System.Windows.Forms.ComboBox CB_DataRate;
		private System.Windows.Forms.Button B_CoomonWrite;
		private System.Windows.Forms.ComboBox CB_SerialRate;
		private System.Windows.Forms.Label L_SerialRate;
		private System.Windows.Forms.CheckBox ChB_SerialRate;
		private System.Windows.Forms.CheckBox ChB_DataRate;
		private System.Windows.Forms.GroupBox GrB_ReadWirte;
		private System.Windows.Forms.Label L_Freq;
		private System.Windows.Forms.TextBox TB_Freq;
		private System.Windows.Forms.Button B_Write;
		private System.Windows.Forms.Button B_Read;
		private System.Windows.Forms.CheckBox ChB_Freq;
		private System.Windows.Forms.CheckBox ChB_NetId;
		private System.Windows.Forms.Label L_NetId;
		private System.Windows.Forms.TextBox TB_NetId;
		private System.Windows.Forms.CheckBox ChB_IOdelay;
		private System.Windows.Forms.ComboBox CB_IOdelay;
		private System.Windows.Forms.Label L_IOdelay;
		private System.Windows.Forms.Button B_SetLowPower;
		private System.Windows.Forms.GroupBox GrB_Power;
		private System.Windows.Forms.ComboBox CB_PowerVal;
		private System.Windows.Forms.Label L_PowerVal;
		private System.Windows.Forms.GroupBox GrB_Regnode;
		private System.Windows.Forms.Button B_RegnodeExecute;
		private System.Windows.Forms.RichTextBox Rtb_Regnode;
		private System.Windows.Forms.Label L_RegnodeNodesList;
		private System.Windows.Forms.GroupBox GrB_Ver;
		private System.Windows.Forms.Button B_Ver;
		private System.Windows.Forms.RichTextBox RTB_Ver;
		private System.Windows.Forms.ComboBox CB_Freq;
		private System.Windows.Forms.GroupBox GrB_Net;
		private System.Windows.Forms.Button B_DelNodes;
		private System.Windows.Forms.Button B_StartNet;
		private System.Windows.Forms.Button B_StopNet;
		private System.Windows.Forms.GroupBox GrB_NetStatus;
		private System.Windows.Forms.TextBox TB_NetStatus;
		private System.Windows.Forms.Button B_ReadNetStatus;

		#endregion
	}
}
