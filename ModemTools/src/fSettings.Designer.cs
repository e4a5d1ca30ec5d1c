namespace ModemTools
{
    partial class fSettings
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fSettings));
            this.B_Cancel = new System.Windows.Forms.Button();
            this.B_Ok = new System.Windows.Forms.Button();
            this.L_WaitAnswerAddTimeOut = new System.Windows.Forms.Label();
            this.Tb_WaitAnswerAddTimeOut = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // B_Cancel
            // 
            this.B_Cancel.Location = new System.Drawing.Point(230, 62);
            this.B_Cancel.Name = "B_Cancel";
            this.B_Cancel.Size = new System.Drawing.Size(90, 30);
            this.B_Cancel.TabIndex = 13;
            this.B_Cancel.Text = "B_Cancel";
            this.B_Cancel.UseVisualStyleBackColor = true;
            this.B_Cancel.Click += new System.EventHandler(this.B_Cancel_Click);
            // 
            // B_Ok
            // 
            this.B_Ok.Location = new System.Drawing.Point(138, 62);
            this.B_Ok.Name = "B_Ok";
            this.B_Ok.Size = new System.Drawing.Size(93, 30);
            this.B_Ok.TabIndex = 12;
            this.B_Ok.Text = " B_Ok";
            this.B_Ok.UseVisualStyleBackColor = true;
            this.B_Ok.Click += new System.EventHandler(this.B_Ok_Click);
            // 
            // L_WaitAnswerAddTimeOut
            // 
            this.L_WaitAnswerAddTimeOut.AutoSize = true;
            this.L_WaitAnswerAddTimeOut.Location = new System.Drawing.Point(9, 9);
            this.L_WaitAnswerAddTimeOut.Name = "L_WaitAnswerAddTimeOut";
            this.L_WaitAnswerAddTimeOut.Size = new System.Drawing.Size(177, 17);
            this.L_WaitAnswerAddTimeOut.TabIndex = 14;
            this.L_WaitAnswerAddTimeOut.Text = "L_WaitAnswerAddTimeOut";
            // 
            // Tb_WaitAnswerAddTimeOut
            // 
            this.Tb_WaitAnswerAddTimeOut.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Tb_WaitAnswerAddTimeOut.Location = new System.Drawing.Point(12, 29);
            this.Tb_WaitAnswerAddTimeOut.Name = "Tb_WaitAnswerAddTimeOut";
            this.Tb_WaitAnswerAddTimeOut.Size = new System.Drawing.Size(308, 22);
            this.Tb_WaitAnswerAddTimeOut.TabIndex = 15;
            this.Tb_WaitAnswerAddTimeOut.TextChanged += new System.EventHandler(this.Tb_WaitAnswerAddTimeOut_TextChanged);
            this.Tb_WaitAnswerAddTimeOut.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Tb_WaitAnswerAddTimeOut_KeyPress);
            // 
            // fSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(332, 104);
            this.Controls.Add(this.Tb_WaitAnswerAddTimeOut);
            this.Controls.Add(this.L_WaitAnswerAddTimeOut);
            this.Controls.Add(this.B_Cancel);
            this.Controls.Add(this.B_Ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SettingsFrom";
            this.Load += new System.EventHandler(this.SettingsFrom_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Button B_Cancel;
        private System.Windows.Forms.Button B_Ok;
        private System.Windows.Forms.Label L_WaitAnswerAddTimeOut;
        private System.Windows.Forms.TextBox Tb_WaitAnswerAddTimeOut;
    }
}
