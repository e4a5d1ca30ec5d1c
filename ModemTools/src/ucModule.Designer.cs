namespace ModemTools
{
	partial class ucModule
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

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.GrB_ModulePars = new System.Windows.Forms.GroupBox();
			this.L_Freq = new System.Windows.Forms.Label();
			this.Tb_Freq = new System.Windows.Forms.TextBox();
			this.L_NetId = new System.Windows.Forms.Label();
			this.Tb_NetId = new System.Windows.Forms.TextBox();
			this.L_Addr = new System.Windows.Forms.Label();
			this.Tb_Addr = new System.Windows.Forms.TextBox();
			this.B_Read = new System.Windows.Forms.Button();
			this.GrB_ModulePars.SuspendLayout();
			this.SuspendLayout();
			// 
			// GrB_ModulePars
			// 
			this.GrB_ModulePars.Controls.Add(this.L_Freq);
			this.GrB_ModulePars.Controls.Add(this.Tb_Freq);
			this.GrB_ModulePars.Controls.Add(this.L_NetId);
			this.GrB_ModulePars.Controls.Add(this.Tb_NetId);
			this.GrB_ModulePars.Controls.Add(this.L_Addr);
			this.GrB_ModulePars.Controls.Add(this.Tb_Addr);
			this.GrB_ModulePars.Controls.Add(this.B_Read);
			this.GrB_ModulePars.Location = new System.Drawing.Point(10, 10);
			this.GrB_ModulePars.Name = "GrB_ModulePars";
			this.GrB_ModulePars.Size = new System.Drawing.Size(330, 150);
			this.GrB_ModulePars.TabIndex = 0;
			this.GrB_ModulePars.TabStop = false;
			// 
			// L_Freq
			// 
			this.L_Freq.AutoSize = true;
			this.L_Freq.Location = new System.Drawing.Point(10, 25);
			this.L_Freq.Name = "L_Freq";
			this.L_Freq.TabIndex = 0;
			// 
			// Tb_Freq
			// 
			this.Tb_Freq.Location = new System.Drawing.Point(160, 22);
			this.Tb_Freq.Name = "Tb_Freq";
			this.Tb_Freq.ReadOnly = true;
			this.Tb_Freq.Size = new System.Drawing.Size(160, 20);
			this.Tb_Freq.TabIndex = 1;
			// 
			// L_NetId
			// 
			this.L_NetId.AutoSize = true;
			this.L_NetId.Location = new System.Drawing.Point(10, 55);
			this.L_NetId.Name = "L_NetId";
			this.L_NetId.TabIndex = 2;
			// 
			// Tb_NetId
			// 
			this.Tb_NetId.Location = new System.Drawing.Point(160, 52);
			this.Tb_NetId.Name = "Tb_NetId";
			this.Tb_NetId.ReadOnly = true;
			this.Tb_NetId.Size = new System.Drawing.Size(160, 20);
			this.Tb_NetId.TabIndex = 3;
			// 
			// L_Addr
			// 
			this.L_Addr.AutoSize = true;
			this.L_Addr.Location = new System.Drawing.Point(10, 85);
			this.L_Addr.Name = "L_Addr";
			this.L_Addr.TabIndex = 4;
			// 
			// Tb_Addr
			// 
			this.Tb_Addr.Location = new System.Drawing.Point(160, 82);
			this.Tb_Addr.Name = "Tb_Addr";
			this.Tb_Addr.ReadOnly = true;
			this.Tb_Addr.Size = new System.Drawing.Size(160, 20);
			this.Tb_Addr.TabIndex = 5;
			// 
			// B_Read
			// 
			this.B_Read.Location = new System.Drawing.Point(220, 114);
			this.B_Read.Name = "B_Read";
			this.B_Read.Size = new System.Drawing.Size(100, 25);
			this.B_Read.TabIndex = 6;
			this.B_Read.UseVisualStyleBackColor = true;
			this.B_Read.Click += new System.EventHandler(this.B_Read_Click);
			// 
			// ucModule
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.GrB_ModulePars);
			this.Name = "ucModule";
			this.Size = new System.Drawing.Size(600, 400);
			this.Load += new System.EventHandler(this.ucModule_Load);
			this.GrB_ModulePars.ResumeLayout(false);
			this.GrB_ModulePars.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.GroupBox GrB_ModulePars;
		private System.Windows.Forms.Label L_Freq;
		private System.Windows.Forms.TextBox Tb_Freq;
		private System.Windows.Forms.Label L_NetId;
		private System.Windows.Forms.TextBox Tb_NetId;
		private System.Windows.Forms.Label L_Addr;
		private System.Windows.Forms.TextBox Tb_Addr;
		private System.Windows.Forms.Button B_Read;
	}
}
