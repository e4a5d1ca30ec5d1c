namespace ModemTools
{
	partial class fMain
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.SerialPortModem = new System.IO.Ports.SerialPort(this.components);
			this.TS_Main = new System.Windows.Forms.ToolStrip();
			this.L_Port = new System.Windows.Forms.ToolStripLabel();
			this.CB_Port = new System.Windows.Forms.ToolStripComboBox();
			this.L_BaudRate = new System.Windows.Forms.ToolStripLabel();
			this.CB_BaudRate = new System.Windows.Forms.ToolStripComboBox();
			this.TSS_1 = new System.Windows.Forms.ToolStripSeparator();
			this.B_Stop = new System.Windows.Forms.ToolStripButton();
			this.B_Settings = new System.Windows.Forms.ToolStripButton();
			this.SS_Main = new System.Windows.Forms.StatusStrip();
			this.SL_Status = new System.Windows.Forms.ToolStripStatusLabel();
			this.PrBar = new System.Windows.Forms.ToolStripProgressBar();
			this.TC_Main = new System.Windows.Forms.TabControl();
			this.TP_Modem = new System.Windows.Forms.TabPage();
			this.ucModem1 = new ModemTools.ucModem();
			this.TP_ModemNet = new System.Windows.Forms.TabPage();
			this.ucModemNet1 = new ModemTools.ucModemNet();
			this.TP_NetTable = new System.Windows.Forms.TabPage();
			this.ucNetTable1 = new ModemTools.ucNetTable();
			this.TP_Module = new System.Windows.Forms.TabPage();
			this.ucModule1 = new ModemTools.ucModule();
			this.TP_WCommon = new System.Windows.Forms.TabPage();
			this.ucWCommon1 = new ModemTools.ucWCommon();
			this.TP_WNet = new System.Windows.Forms.TabPage();
			this.ucWNet1 = new ModemTools.ucWNet();
			this.TS_Main.SuspendLayout();
			this.SS_Main.SuspendLayout();
			this.TC_Main.SuspendLayout();
			this.TP_Modem.SuspendLayout();
			this.TP_ModemNet.SuspendLayout();
			this.TP_NetTable.SuspendLayout();
			this.TP_Module.SuspendLayout();
			this.TP_WCommon.SuspendLayout();
			this.TP_WNet.SuspendLayout();
			this.SuspendLayout();
			// 
			// TS_Main
			// 
			this.TS_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.L_Port,
			this.CB_Port,
			this.L_BaudRate,
			this.CB_BaudRate,
			this.TSS_1,
			this.B_Stop,
			this.B_Settings});
			this.TS_Main.Location = new System.Drawing.Point(0, 0);
			this.TS_Main.Name = "TS_Main";
			this.TS_Main.Size = new System.Drawing.Size(994, 25);
			this.TS_Main.TabIndex = 0;
			// 
			// L_Port
			// 
			this.L_Port.Name = "L_Port";
			this.L_Port.Size = new System.Drawing.Size(38, 22);
			// 
			// CB_Port
			// 
			this.CB_Port.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CB_Port.Name = "CB_Port";
			this.CB_Port.Size = new System.Drawing.Size(80, 25);
			// 
			// L_BaudRate
			// 
			this.L_BaudRate.Name = "L_BaudRate";
			this.L_BaudRate.Size = new System.Drawing.Size(100, 22);
			// 
			// CB_BaudRate
			// 
			this.CB_BaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CB_BaudRate.Name = "CB_BaudRate";
			this.CB_BaudRate.Size = new System.Drawing.Size(80, 25);
			// 
			// TSS_1
			// 
			this.TSS_1.Name = "TSS_1";
			this.TSS_1.Size = new System.Drawing.Size(6, 25);
			// 
			// B_Stop
			// 
			this.B_Stop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.B_Stop.Name = "B_Stop";
			this.B_Stop.Size = new System.Drawing.Size(38, 22);
			this.B_Stop.Click += new System.EventHandler(this.B_Stop_Click);
			// 
			// B_Settings
			// 
			this.B_Settings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.B_Settings.Name = "B_Settings";
			this.B_Settings.Size = new System.Drawing.Size(70, 22);
			this.B_Settings.Click += new System.EventHandler(this.B_Settings_Click);
			// 
			// SS_Main
			// 
			this.SS_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.SL_Status,
			this.PrBar});
			this.SS_Main.Location = new System.Drawing.Point(0, 658);
			this.SS_Main.Name = "SS_Main";
			this.SS_Main.Size = new System.Drawing.Size(994, 22);
			this.SS_Main.TabIndex = 2;
			// 
			// SL_Status
			// 
			this.SL_Status.Name = "SL_Status";
			this.SL_Status.Size = new System.Drawing.Size(777, 17);
			this.SL_Status.Spring = true;
			this.SL_Status.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PrBar
			// 
			this.PrBar.Name = "PrBar";
			this.PrBar.Size = new System.Drawing.Size(200, 16);
			// 
			// TC_Main
			// 
			this.TC_Main.Controls.Add(this.TP_Modem);
			this.TC_Main.Controls.Add(this.TP_ModemNet);
			this.TC_Main.Controls.Add(this.TP_NetTable);
			this.TC_Main.Controls.Add(this.TP_Module);
			this.TC_Main.Controls.Add(this.TP_WCommon);
			this.TC_Main.Controls.Add(this.TP_WNet);
			this.TC_Main.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TC_Main.Location = new System.Drawing.Point(0, 25);
			this.TC_Main.Name = "TC_Main";
			this.TC_Main.SelectedIndex = 0;
			this.TC_Main.Size = new System.Drawing.Size(994, 633);
			this.TC_Main.TabIndex = 1;
			// 
			// TP_Modem
			// 
			this.TP_Modem.Controls.Add(this.ucModem1);
			this.TP_Modem.Location = new System.Drawing.Point(4, 22);
			this.TP_Modem.Name = "TP_Modem";
			this.TP_Modem.Size = new System.Drawing.Size(986, 607);
			this.TP_Modem.TabIndex = 0;
			this.TP_Modem.Text = "Модем";
			// 
			// ucModem1
			// 
			this.ucModem1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucModem1.Location = new System.Drawing.Point(0, 0);
			this.ucModem1.Name = "ucModem1";
			this.ucModem1.Size = new System.Drawing.Size(986, 607);
			this.ucModem1.TabIndex = 0;
			// 
			// TP_ModemNet
			// 
			this.TP_ModemNet.Controls.Add(this.ucModemNet1);
			this.TP_ModemNet.Location = new System.Drawing.Point(4, 22);
			this.TP_ModemNet.Name = "TP_ModemNet";
			this.TP_ModemNet.Size = new System.Drawing.Size(986, 607);
			this.TP_ModemNet.TabIndex = 1;
			this.TP_ModemNet.Text = "Сеть модема";
			// 
			// ucModemNet1
			// 
			this.ucModemNet1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucModemNet1.Location = new System.Drawing.Point(0, 0);
			this.ucModemNet1.Name = "ucModemNet1";
			this.ucModemNet1.Size = new System.Drawing.Size(986, 607);
			this.ucModemNet1.TabIndex = 0;
			// 
			// TP_NetTable
			// 
			this.TP_NetTable.Controls.Add(this.ucNetTable1);
			this.TP_NetTable.Location = new System.Drawing.Point(4, 22);
			this.TP_NetTable.Name = "TP_NetTable";
			this.TP_NetTable.Size = new System.Drawing.Size(986, 607);
			this.TP_NetTable.TabIndex = 2;
			this.TP_NetTable.Text = "Сеть CE831";
			// 
			// ucNetTable1
			// 
			this.ucNetTable1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucNetTable1.Location = new System.Drawing.Point(0, 0);
			this.ucNetTable1.Name = "ucNetTable1";
			this.ucNetTable1.Size = new System.Drawing.Size(986, 607);
			this.ucNetTable1.TabIndex = 0;
			// 
			// TP_Module
			// 
			this.TP_Module.Controls.Add(this.ucModule1);
			this.TP_Module.Location = new System.Drawing.Point(4, 22);
			this.TP_Module.Name = "TP_Module";
			this.TP_Module.Size = new System.Drawing.Size(986, 607);
			this.TP_Module.TabIndex = 3;
			this.TP_Module.Text = "Модуль";
			// 
			// ucModule1
			// 
			this.ucModule1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucModule1.Location = new System.Drawing.Point(0, 0);
			this.ucModule1.Name = "ucModule1";
			this.ucModule1.Size = new System.Drawing.Size(986, 607);
			this.ucModule1.TabIndex = 0;
			// 
			// TP_WCommon
			// 
			this.TP_WCommon.Controls.Add(this.ucWCommon1);
			this.TP_WCommon.Location = new System.Drawing.Point(4, 22);
			this.TP_WCommon.Name = "TP_WCommon";
			this.TP_WCommon.Size = new System.Drawing.Size(986, 607);
			this.TP_WCommon.TabIndex = 4;
			this.TP_WCommon.Text = "Witlink: центральный узел";
			// 
			// ucWCommon1
			// 
			this.ucWCommon1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucWCommon1.Location = new System.Drawing.Point(0, 0);
			this.ucWCommon1.Name = "ucWCommon1";
			this.ucWCommon1.Size = new System.Drawing.Size(986, 607);
			this.ucWCommon1.TabIndex = 0;
			// 
			// TP_WNet
			// 
			this.TP_WNet.Controls.Add(this.ucWNet1);
			this.TP_WNet.Location = new System.Drawing.Point(4, 22);
			this.TP_WNet.Name = "TP_WNet";
			this.TP_WNet.Size = new System.Drawing.Size(986, 607);
			this.TP_WNet.TabIndex = 5;
			this.TP_WNet.Text = "Witlink: сеть";
			// 
			// ucWNet1
			// 
			this.ucWNet1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucWNet1.Location = new System.Drawing.Point(0, 0);
			this.ucWNet1.Name = "ucWNet1";
			this.ucWNet1.Size = new System.Drawing.Size(986, 607);
			this.ucWNet1.TabIndex = 0;
			// 
			// fMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(994, 680);
			this.Controls.Add(this.TC_Main);
			this.Controls.Add(this.SS_Main);
			this.Controls.Add(this.TS_Main);
			this.Name = "fMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ModemTools";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.fMain_FormClosing);
			this.Load += new System.EventHandler(this.fMain_Load);
			this.TS_Main.ResumeLayout(false);
			this.TS_Main.PerformLayout();
			this.SS_Main.ResumeLayout(false);
			this.SS_Main.PerformLayout();
			this.TC_Main.ResumeLayout(false);
			this.TP_Modem.ResumeLayout(false);
			this.TP_ModemNet.ResumeLayout(false);
			this.TP_NetTable.ResumeLayout(false);
			this.TP_Module.ResumeLayout(false);
			this.TP_WCommon.ResumeLayout(false);
			this.TP_WNet.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		public System.IO.Ports.SerialPort SerialPortModem;
		private System.Windows.Forms.ToolStrip TS_Main;
		private System.Windows.Forms.ToolStripLabel L_Port;
		private System.Windows.Forms.ToolStripComboBox CB_Port;
		private System.Windows.Forms.ToolStripLabel L_BaudRate;
		private System.Windows.Forms.ToolStripComboBox CB_BaudRate;
		private System.Windows.Forms.ToolStripSeparator TSS_1;
		private System.Windows.Forms.ToolStripButton B_Stop;
		private System.Windows.Forms.ToolStripButton B_Settings;
		private System.Windows.Forms.StatusStrip SS_Main;
		private System.Windows.Forms.ToolStripStatusLabel SL_Status;
		private System.Windows.Forms.ToolStripProgressBar PrBar;
		private System.Windows.Forms.TabControl TC_Main;
		private System.Windows.Forms.TabPage TP_Modem;
		private ucModem ucModem1;
		private System.Windows.Forms.TabPage TP_ModemNet;
		private ucModemNet ucModemNet1;
		private System.Windows.Forms.TabPage TP_NetTable;
		private ucNetTable ucNetTable1;
		private System.Windows.Forms.TabPage TP_Module;
		private ucModule ucModule1;
		private System.Windows.Forms.TabPage TP_WCommon;
		private ucWCommon ucWCommon1;
		private System.Windows.Forms.TabPage TP_WNet;
		private ucWNet ucWNet1;
	}
}
