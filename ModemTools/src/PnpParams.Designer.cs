namespace ModemTools
{
	partial class PnpParams
	{
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.CheckEdit ChEdit_MeterAddr;
		private DevExpress.XtraEditors.CheckEdit ChEdit_MeterFucNum;
		private DevExpress.XtraEditors.CheckedListBoxControl ChListBoxControl_Protocols;
		private DevExpress.XtraEditors.GroupControl GrC_Protocols;
		private DevExpress.XtraEditors.SimpleButton B_PriorityUp;
		private DevExpress.XtraEditors.SimpleButton B_Cancel;
		private DevExpress.XtraEditors.SimpleButton B_OK;
		private DevExpress.XtraEditors.SimpleButton B_PriorityDown;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.B_Cancel = new DevExpress.XtraEditors.SimpleButton();
			this.B_OK = new DevExpress.XtraEditors.SimpleButton();
			this.GrC_Protocols = new DevExpress.XtraEditors.GroupControl();
			this.B_PriorityDown = new DevExpress.XtraEditors.SimpleButton();
			this.B_PriorityUp = new DevExpress.XtraEditors.SimpleButton();
			this.ChListBoxControl_Protocols = new DevExpress.XtraEditors.CheckedListBoxControl();
			this.ChEdit_MeterAddr = new DevExpress.XtraEditors.CheckEdit();
			this.ChEdit_MeterFucNum = new DevExpress.XtraEditors.CheckEdit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GrC_Protocols)).BeginInit();
			this.GrC_Protocols.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ChListBoxControl_Protocols)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ChEdit_MeterAddr.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ChEdit_MeterFucNum.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.B_Cancel);
			this.panelControl1.Controls.Add(this.B_OK);
			this.panelControl1.Controls.Add(this.GrC_Protocols);
			this.panelControl1.Controls.Add(this.ChEdit_MeterAddr);
			this.panelControl1.Controls.Add(this.ChEdit_MeterFucNum);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControl1.Location = new System.Drawing.Point(0, 0);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(314, 270);
			this.panelControl1.TabIndex = 0;
			// 
			// B_Cancel
			// 
			this.B_Cancel.Location = new System.Drawing.Point(215, 231);
			this.B_Cancel.Name = "B_Cancel";
			this.B_Cancel.Size = new System.Drawing.Size(86, 28);
			this.B_Cancel.TabIndex = 10;
			this.B_Cancel.Text = "B_Cancel";
			this.B_Cancel.Click += new System.EventHandler(this.B_Cancel_Click);
			// 
			// B_OK
			// 
			this.B_OK.Location = new System.Drawing.Point(124, 231);
			this.B_OK.Name = "B_OK";
			this.B_OK.Size = new System.Drawing.Size(85, 28);
			this.B_OK.TabIndex = 9;
			this.B_OK.Text = "B_OK";
			this.B_OK.Click += new System.EventHandler(this.B_OK_Click);
			// 
			// GrC_Protocols
			// 
			this.GrC_Protocols.Controls.Add(this.B_PriorityDown);
			this.GrC_Protocols.Controls.Add(this.B_PriorityUp);
			this.GrC_Protocols.Controls.Add(this.ChListBoxControl_Protocols);
			this.GrC_Protocols.Location = new System.Drawing.Point(14, 49);
			this.GrC_Protocols.Name = "GrC_Protocols";
			this.GrC_Protocols.Size = new System.Drawing.Size(289, 163);
			this.GrC_Protocols.TabIndex = 3;
			this.GrC_Protocols.Text = "GrC_Protocols";
			// 
			// B_PriorityDown
			// 
			this.B_PriorityDown.Location = new System.Drawing.Point(156, 119);
			this.B_PriorityDown.Name = "B_PriorityDown";
			this.B_PriorityDown.Size = new System.Drawing.Size(118, 30);
			this.B_PriorityDown.TabIndex = 4;
			this.B_PriorityDown.Text = "B_PriorityDown";
			this.B_PriorityDown.Click += new System.EventHandler(this.B_PriorityDown_Click);
			// 
			// B_PriorityUp
			// 
			this.B_PriorityUp.Location = new System.Drawing.Point(16, 119);
			this.B_PriorityUp.Name = "B_PriorityUp";
			this.B_PriorityUp.Size = new System.Drawing.Size(119, 30);
			this.B_PriorityUp.TabIndex = 3;
			this.B_PriorityUp.Text = "B_PriorityUp";
			this.B_PriorityUp.Click += new System.EventHandler(this.B_PriorityUp_Click);
			// 
			// ChListBoxControl_Protocols
			// 
			this.ChListBoxControl_Protocols.Location = new System.Drawing.Point(16, 37);
			this.ChListBoxControl_Protocols.Name = "ChListBoxControl_Protocols";
			this.ChListBoxControl_Protocols.Size = new System.Drawing.Size(258, 76);
			this.ChListBoxControl_Protocols.TabIndex = 2;
			// 
			// ChEdit_MeterAddr
			// 
			this.ChEdit_MeterAddr.Location = new System.Drawing.Point(12, 12);
			this.ChEdit_MeterAddr.Name = "ChEdit_MeterAddr";
			this.ChEdit_MeterAddr.Properties.Caption = "ChEdit_MeterAddr";
			this.ChEdit_MeterAddr.Size = new System.Drawing.Size(289, 21);
			this.ChEdit_MeterAddr.TabIndex = 1;
			// 
			// ChEdit_MeterFucNum
			// 
			this.ChEdit_MeterFucNum.Location = new System.Drawing.Point(12, 238);
			this.ChEdit_MeterFucNum.Name = "ChEdit_MeterFucNum";
			this.ChEdit_MeterFucNum.Properties.Caption = "ChEdit_MeterFucNum";
			this.ChEdit_MeterFucNum.Size = new System.Drawing.Size(39, 21);
			this.ChEdit_MeterFucNum.TabIndex = 0;
			// 
			// PnpParams
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(314, 270);
			this.Controls.Add(this.panelControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PnpParams";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "PnpParams";
			this.Load += new System.EventHandler(this.PnpParams_Load);
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GrC_Protocols)).EndInit();
			this.GrC_Protocols.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ChListBoxControl_Protocols)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ChEdit_MeterAddr.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ChEdit_MeterFucNum.Properties)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
