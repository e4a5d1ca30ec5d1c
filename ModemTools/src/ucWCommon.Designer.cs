namespace ModemTools
{
    partial class ucWCommon
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.P_Main = new System.Windows.Forms.Panel();
            this.GrB_Address = new System.Windows.Forms.GroupBox();
            this.Tb_AreaCode = new System.Windows.Forms.TextBox();
            this.L_AreaCode = new System.Windows.Forms.Label();
            this.Tb_Id = new System.Windows.Forms.TextBox();
            this.L_Id = new System.Windows.Forms.Label();
            this.ChB_Address = new System.Windows.Forms.CheckBox();
            this.B_ResetCnModule = new System.Windows.Forms.Button();
            this.Grb_Freqs = new System.Windows.Forms.GroupBox();
            this.Rb_Freqs = new System.Windows.Forms.RichTextBox();
            this.B_ReadFreqs = new System.Windows.Forms.Button();
            this.GrB_CenterNode = new System.Windows.Forms.GroupBox();
            this.B_Write = new System.Windows.Forms.Button();
            this.GrB_NetParams = new System.Windows.Forms.GroupBox();
            this.ChB_NetworkTransmitPower = new System.Windows.Forms.CheckBox();
            this.ChB_NetworkId = new System.Windows.Forms.CheckBox();
            this.ChB_ChannelNumber = new System.Windows.Forms.CheckBox();
            this.ChB_NetParams = new System.Windows.Forms.CheckBox();
            this.Tb_NetworkTransmitPower = new System.Windows.Forms.TextBox();
            this.L_NetworkTransmitPower = new System.Windows.Forms.Label();
            this.Tb_NetworkId = new System.Windows.Forms.TextBox();
            this.L_NetworkId = new System.Windows.Forms.Label();
            this.Tb_ChannelNumber = new System.Windows.Forms.TextBox();
            this.L_ChannelNumber = new System.Windows.Forms.Label();
            this.Tb_Freq = new System.Windows.Forms.TextBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.L_Freq = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.Tb_CnVersion = new System.Windows.Forms.TextBox();
            this.ChB_CnVersion = new System.Windows.Forms.CheckBox();
            this.L_CnVersion = new System.Windows.Forms.Label();
            this.B_Read = new System.Windows.Forms.Button();
            this.P_Main.SuspendLayout();
            this.GrB_Address.SuspendLayout();
            this.Grb_Freqs.SuspendLayout();
            this.GrB_CenterNode.SuspendLayout();
            this.GrB_NetParams.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // P_Main
            // 
            this.P_Main.Controls.Add(this.GrB_Address);
            this.P_Main.Controls.Add(this.B_ResetCnModule);
            this.P_Main.Controls.Add(this.Grb_Freqs);
            this.P_Main.Controls.Add(this.GrB_CenterNode);
            this.P_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.P_Main.Location = new System.Drawing.Point(0, 0);
            this.P_Main.Name = "P_Main";
            this.P_Main.Size = new System.Drawing.Size(769, 486);
            this.P_Main.TabIndex = 0;
            // 
            // GrB_Address
            // 
            this.GrB_Address.Controls.Add(this.Tb_AreaCode);
            this.GrB_Address.Controls.Add(this.L_AreaCode);
            this.GrB_Address.Controls.Add(this.Tb_Id);
            this.GrB_Address.Controls.Add(this.L_Id);
            this.GrB_Address.Controls.Add(this.ChB_Address);
            this.GrB_Address.Location = new System.Drawing.Point(3, 344);
            this.GrB_Address.Name = "GrB_Address";
            this.GrB_Address.Size = new System.Drawing.Size(286, 120);
            this.GrB_Address.TabIndex = 15;
            this.GrB_Address.TabStop = false;
            this.GrB_Address.Text = "GrB_Address";
            // 
            // Tb_AreaCode
            // 
            this.Tb_AreaCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Tb_AreaCode.Location = new System.Drawing.Point(9, 86);
            this.Tb_AreaCode.Name = "Tb_AreaCode";
            this.Tb_AreaCode.Size = new System.Drawing.Size(247, 22);
            this.Tb_AreaCode.TabIndex = 27;
            this.Tb_AreaCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Tb_AreaCode_KeyPress);
            // 
            // L_AreaCode
            // 
            this.L_AreaCode.AutoSize = true;
            this.L_AreaCode.Location = new System.Drawing.Point(9, 66);
            this.L_AreaCode.Name = "L_AreaCode";
            this.L_AreaCode.Size = new System.Drawing.Size(87, 17);
            this.L_AreaCode.TabIndex = 28;
            this.L_AreaCode.Text = "L_AreaCode";
            // 
            // Tb_Id
            // 
            this.Tb_Id.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Tb_Id.Location = new System.Drawing.Point(9, 41);
            this.Tb_Id.Name = "Tb_Id";
            this.Tb_Id.Size = new System.Drawing.Size(247, 22);
            this.Tb_Id.TabIndex = 25;
            this.Tb_Id.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Tb_Id_KeyPress);
            // 
            // L_Id
            // 
            this.L_Id.AutoSize = true;
            this.L_Id.Location = new System.Drawing.Point(9, 21);
            this.L_Id.Name = "L_Id";
            this.L_Id.Size = new System.Drawing.Size(35, 17);
            this.L_Id.TabIndex = 26;
            this.L_Id.Text = "L_Id";
            // 
            // ChB_Address
            // 
            this.ChB_Address.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ChB_Address.AutoSize = true;
            this.ChB_Address.Location = new System.Drawing.Point(262, 21);
            this.ChB_Address.Name = "ChB_Address";
            this.ChB_Address.Size = new System.Drawing.Size(18, 17);
            this.ChB_Address.TabIndex = 24;
            this.ChB_Address.UseVisualStyleBackColor = true;
            // 
            // B_ResetCnModule
            // 
            this.B_ResetCnModule.Location = new System.Drawing.Point(437, 24);
            this.B_ResetCnModule.Name = "B_ResetCnModule";
            this.B_ResetCnModule.Size = new System.Drawing.Size(116, 33);
            this.B_ResetCnModule.TabIndex = 3;
            this.B_ResetCnModule.Text = "B_ResetCnModule";
            this.B_ResetCnModule.UseVisualStyleBackColor = true;
            this.B_ResetCnModule.Click += new System.EventHandler(this.B_ResetCnModule_Click);
            // 
            // Grb_Freqs
            // 
            this.Grb_Freqs.Controls.Add(this.Rb_Freqs);
            this.Grb_Freqs.Controls.Add(this.B_ReadFreqs);
            this.Grb_Freqs.Location = new System.Drawing.Point(295, 3);
            this.Grb_Freqs.Name = "Grb_Freqs";
            this.Grb_Freqs.Size = new System.Drawing.Size(127, 335);
            this.Grb_Freqs.TabIndex = 1;
            this.Grb_Freqs.TabStop = false;
            this.Grb_Freqs.Text = "Grb_Freqs";
            // 
            // Rb_Freqs
            // 
            this.Rb_Freqs.Location = new System.Drawing.Point(0, 60);
            this.Rb_Freqs.Name = "Rb_Freqs";
            this.Rb_Freqs.Size = new System.Drawing.Size(127, 275);
            this.Rb_Freqs.TabIndex = 3;
            this.Rb_Freqs.Text = "";
            // 
            // B_ReadFreqs
            // 
            this.B_ReadFreqs.Location = new System.Drawing.Point(6, 21);
            this.B_ReadFreqs.Name = "B_ReadFreqs";
            this.B_ReadFreqs.Size = new System.Drawing.Size(116, 33);
            this.B_ReadFreqs.TabIndex = 2;
            this.B_ReadFreqs.Text = "B_ReadFreqs";
            this.B_ReadFreqs.UseVisualStyleBackColor = true;
            this.B_ReadFreqs.Click += new System.EventHandler(this.B_ReadFreqs_Click);
            // 
            // GrB_CenterNode
            // 
            this.GrB_CenterNode.Controls.Add(this.B_Write);
            this.GrB_CenterNode.Controls.Add(this.GrB_NetParams);
            this.GrB_CenterNode.Controls.Add(this.panel1);
            this.GrB_CenterNode.Controls.Add(this.B_Read);
            this.GrB_CenterNode.Location = new System.Drawing.Point(3, 3);
            this.GrB_CenterNode.Name = "GrB_CenterNode";
            this.GrB_CenterNode.Size = new System.Drawing.Size(286, 461);
            this.GrB_CenterNode.TabIndex = 0;
            this.GrB_CenterNode.TabStop = false;
            this.GrB_CenterNode.Text = "GrB_CenterNode";
            // 
            // B_Write
            // 
            this.B_Write.Location = new System.Drawing.Point(164, 21);
            this.B_Write.Name = "B_Write";
            this.B_Write.Size = new System.Drawing.Size(116, 33);
            this.B_Write.TabIndex = 2;
            this.B_Write.Text = "B_Write";
            this.B_Write.UseVisualStyleBackColor = true;
            this.B_Write.Click += new System.EventHandler(this.B_Write_Click);
            // 
            // GrB_NetParams
            // 
            this.GrB_NetParams.Controls.Add(this.ChB_NetworkTransmitPower);
            this.GrB_NetParams.Controls.Add(this.ChB_NetworkId);
            this.GrB_NetParams.Controls.Add(this.ChB_ChannelNumber);
            this.GrB_NetParams.Controls.Add(this.ChB_NetParams);
            this.GrB_NetParams.Controls.Add(this.Tb_NetworkTransmitPower);
            this.GrB_NetParams.Controls.Add(this.L_NetworkTransmitPower);
            this.GrB_NetParams.Controls.Add(this.Tb_NetworkId);
            this.GrB_NetParams.Controls.Add(this.L_NetworkId);
            this.GrB_NetParams.Controls.Add(this.Tb_ChannelNumber);
            this.GrB_NetParams.Controls.Add(this.L_ChannelNumber);
            this.GrB_NetParams.Controls.Add(this.Tb_Freq);
            this.GrB_NetParams.Controls.Add(this.checkBox1);
            this.GrB_NetParams.Controls.Add(this.L_Freq);
            this.GrB_NetParams.Location = new System.Drawing.Point(0, 122);
            this.GrB_NetParams.Name = "GrB_NetParams";
            this.GrB_NetParams.Size = new System.Drawing.Size(286, 213);
            this.GrB_NetParams.TabIndex = 1;
            this.GrB_NetParams.TabStop = false;
            this.GrB_NetParams.Text = "GrB_NetParams";
            // 
            // ChB_NetworkTransmitPower
            // 
            this.ChB_NetworkTransmitPower.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ChB_NetworkTransmitPower.AutoSize = true;
            this.ChB_NetworkTransmitPower.Location = new System.Drawing.Point(262, 184);
            this.ChB_NetworkTransmitPower.Name = "ChB_NetworkTransmitPower";
            this.ChB_NetworkTransmitPower.Size = new System.Drawing.Size(18, 17);
            this.ChB_NetworkTransmitPower.TabIndex = 27;
            this.ChB_NetworkTransmitPower.UseVisualStyleBackColor = true;
            // 
            // ChB_NetworkId
            // 
            this.ChB_NetworkId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ChB_NetworkId.AutoSize = true;
            this.ChB_NetworkId.Location = new System.Drawing.Point(262, 139);
            this.ChB_NetworkId.Name = "ChB_NetworkId";
            this.ChB_NetworkId.Size = new System.Drawing.Size(18, 17);
            this.ChB_NetworkId.TabIndex = 26;
            this.ChB_NetworkId.UseVisualStyleBackColor = true;
            // 
            // ChB_ChannelNumber
            // 
            this.ChB_ChannelNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ChB_ChannelNumber.AutoSize = true;
            this.ChB_ChannelNumber.Location = new System.Drawing.Point(262, 94);
            this.ChB_ChannelNumber.Name = "ChB_ChannelNumber";
            this.ChB_ChannelNumber.Size = new System.Drawing.Size(18, 17);
            this.ChB_ChannelNumber.TabIndex = 25;
            this.ChB_ChannelNumber.UseVisualStyleBackColor = true;
            // 
            // ChB_NetParams
            // 
            this.ChB_NetParams.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ChB_NetParams.AutoSize = true;
            this.ChB_NetParams.Location = new System.Drawing.Point(262, 21);
            this.ChB_NetParams.Name = "ChB_NetParams";
            this.ChB_NetParams.Size = new System.Drawing.Size(18, 17);
            this.ChB_NetParams.TabIndex = 23;
            this.ChB_NetParams.UseVisualStyleBackColor = true;
            this.ChB_NetParams.CheckedChanged += new System.EventHandler(this.ChB_NetParams_CheckedChanged);
            // 
            // Tb_NetworkTransmitPower
            // 
            this.Tb_NetworkTransmitPower.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Tb_NetworkTransmitPower.Location = new System.Drawing.Point(6, 180);
            this.Tb_NetworkTransmitPower.Name = "Tb_NetworkTransmitPower";
            this.Tb_NetworkTransmitPower.Size = new System.Drawing.Size(250, 22);
            this.Tb_NetworkTransmitPower.TabIndex = 21;
            this.Tb_NetworkTransmitPower.TextChanged += new System.EventHandler(this.Tb_NetworkTransmitPower_TextChanged);
            this.Tb_NetworkTransmitPower.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Tb_NetworkTransmitPower_KeyPress);
            // 
            // L_NetworkTransmitPower
            // 
            this.L_NetworkTransmitPower.AutoSize = true;
            this.L_NetworkTransmitPower.Location = new System.Drawing.Point(6, 160);
            this.L_NetworkTransmitPower.Name = "L_NetworkTransmitPower";
            this.L_NetworkTransmitPower.Size = new System.Drawing.Size(169, 17);
            this.L_NetworkTransmitPower.TabIndex = 22;
            this.L_NetworkTransmitPower.Text = "L_NetworkTransmitPower";
            // 
            // Tb_NetworkId
            // 
            this.Tb_NetworkId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Tb_NetworkId.Location = new System.Drawing.Point(6, 135);
            this.Tb_NetworkId.Name = "Tb_NetworkId";
            this.Tb_NetworkId.Size = new System.Drawing.Size(250, 22);
            this.Tb_NetworkId.TabIndex = 19;
            this.Tb_NetworkId.TextChanged += new System.EventHandler(this.Tb_NetworkId_TextChanged);
            this.Tb_NetworkId.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Tb_NetworkId_KeyPress);
            // 
            // L_NetworkId
            // 
            this.L_NetworkId.AutoSize = true;
            this.L_NetworkId.Location = new System.Drawing.Point(6, 115);
            this.L_NetworkId.Name = "L_NetworkId";
            this.L_NetworkId.Size = new System.Drawing.Size(86, 17);
            this.L_NetworkId.TabIndex = 20;
            this.L_NetworkId.Text = "L_NetworkId";
            // 
            // Tb_ChannelNumber
            // 
            this.Tb_ChannelNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Tb_ChannelNumber.Location = new System.Drawing.Point(6, 90);
            this.Tb_ChannelNumber.Name = "Tb_ChannelNumber";
            this.Tb_ChannelNumber.Size = new System.Drawing.Size(250, 22);
            this.Tb_ChannelNumber.TabIndex = 17;
            this.Tb_ChannelNumber.TextChanged += new System.EventHandler(this.Tb_ChannelNumber_TextChanged);
            this.Tb_ChannelNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Tb_ChannelNumber_KeyPress);
            // 
            // L_ChannelNumber
            // 
            this.L_ChannelNumber.AutoSize = true;
            this.L_ChannelNumber.Location = new System.Drawing.Point(6, 70);
            this.L_ChannelNumber.Name = "L_ChannelNumber";
            this.L_ChannelNumber.Size = new System.Drawing.Size(126, 17);
            this.L_ChannelNumber.TabIndex = 18;
            this.L_ChannelNumber.Text = "L_ChannelNumber";
            // 
            // Tb_Freq
            // 
            this.Tb_Freq.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Tb_Freq.Location = new System.Drawing.Point(6, 45);
            this.Tb_Freq.Name = "Tb_Freq";
            this.Tb_Freq.Size = new System.Drawing.Size(250, 22);
            this.Tb_Freq.TabIndex = 14;
            // 
            // checkBox1
            // 
            this.checkBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(262, -39);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(18, 17);
            this.checkBox1.TabIndex = 16;
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // L_Freq
            // 
            this.L_Freq.AutoSize = true;
            this.L_Freq.Location = new System.Drawing.Point(3, 25);
            this.L_Freq.Name = "L_Freq";
            this.L_Freq.Size = new System.Drawing.Size(53, 17);
            this.L_Freq.TabIndex = 15;
            this.L_Freq.Text = "L_Freq";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.Tb_CnVersion);
            this.panel1.Controls.Add(this.ChB_CnVersion);
            this.panel1.Controls.Add(this.L_CnVersion);
            this.panel1.Location = new System.Drawing.Point(0, 65);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(286, 51);
            this.panel1.TabIndex = 14;
            // 
            // Tb_CnVersion
            // 
            this.Tb_CnVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Tb_CnVersion.Location = new System.Drawing.Point(6, 25);
            this.Tb_CnVersion.Name = "Tb_CnVersion";
            this.Tb_CnVersion.Size = new System.Drawing.Size(250, 22);
            this.Tb_CnVersion.TabIndex = 11;
            // 
            // ChB_CnVersion
            // 
            this.ChB_CnVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ChB_CnVersion.AutoSize = true;
            this.ChB_CnVersion.Location = new System.Drawing.Point(262, 28);
            this.ChB_CnVersion.Name = "ChB_CnVersion";
            this.ChB_CnVersion.Size = new System.Drawing.Size(18, 17);
            this.ChB_CnVersion.TabIndex = 13;
            this.ChB_CnVersion.UseVisualStyleBackColor = true;
            // 
            // L_CnVersion
            // 
            this.L_CnVersion.AutoSize = true;
            this.L_CnVersion.Location = new System.Drawing.Point(3, 5);
            this.L_CnVersion.Name = "L_CnVersion";
            this.L_CnVersion.Size = new System.Drawing.Size(89, 17);
            this.L_CnVersion.TabIndex = 12;
            this.L_CnVersion.Text = "L_CnVersion";
            // 
            // B_Read
            // 
            this.B_Read.Location = new System.Drawing.Point(6, 21);
            this.B_Read.Name = "B_Read";
            this.B_Read.Size = new System.Drawing.Size(116, 33);
            this.B_Read.TabIndex = 1;
            this.B_Read.Text = "B_Read";
            this.B_Read.UseVisualStyleBackColor = true;
            this.B_Read.Click += new System.EventHandler(this.B_Read_Click);
            // 
            // ucWCommon
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.P_Main);
            this.Name = "ucWCommon";
            this.Size = new System.Drawing.Size(769, 486);
            this.Load += new System.EventHandler(this.ucWCommon_Load);
            this.P_Main.ResumeLayout(false);
            this.GrB_Address.ResumeLayout(false);
            this.GrB_Address.PerformLayout();
            this.Grb_Freqs.ResumeLayout(false);
            this.GrB_CenterNode.ResumeLayout(false);
            this.GrB_NetParams.ResumeLayout(false);
            this.GrB_NetParams.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel P_Main;
        private System.Windows.Forms.GroupBox GrB_CenterNode;
        private System.Windows.Forms.Button B_Read;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox Tb_CnVersion;
        private System.Windows.Forms.CheckBox ChB_CnVersion;
        private System.Windows.Forms.Label L_CnVersion;
        private System.Windows.Forms.GroupBox GrB_NetParams;
        private System.Windows.Forms.TextBox Tb_Freq;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label L_Freq;
        private System.Windows.Forms.CheckBox ChB_NetParams;
        private System.Windows.Forms.TextBox Tb_NetworkTransmitPower;
        private System.Windows.Forms.Label L_NetworkTransmitPower;
        private System.Windows.Forms.TextBox Tb_NetworkId;
        private System.Windows.Forms.Label L_NetworkId;
        private System.Windows.Forms.TextBox Tb_ChannelNumber;
        private System.Windows.Forms.Label L_ChannelNumber;
        private System.Windows.Forms.Button B_Write;
        private System.Windows.Forms.CheckBox ChB_NetworkTransmitPower;
        private System.Windows.Forms.CheckBox ChB_NetworkId;
        private System.Windows.Forms.CheckBox ChB_ChannelNumber;
        private System.Windows.Forms.GroupBox Grb_Freqs;
        private System.Windows.Forms.RichTextBox Rb_Freqs;
        private System.Windows.Forms.Button B_ReadFreqs;
        private System.Windows.Forms.Button B_ResetCnModule;
        private System.Windows.Forms.GroupBox GrB_Address;
        private System.Windows.Forms.TextBox Tb_AreaCode;
        private System.Windows.Forms.Label L_AreaCode;
        private System.Windows.Forms.TextBox Tb_Id;
        private System.Windows.Forms.Label L_Id;
        private System.Windows.Forms.CheckBox ChB_Address;
    }
}
