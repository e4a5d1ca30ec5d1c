namespace AdminTools
{
    partial class ucProgress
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
            this.pnlBack1 = new System.Windows.Forms.Panel();
            this.pnlBack2 = new System.Windows.Forms.Panel();
            this.pnlBack3 = new System.Windows.Forms.Panel();
            this.pnlBack4 = new System.Windows.Forms.Panel();
            this.pnlAllBack = new System.Windows.Forms.Panel();
            this.pnlAllBack1 = new System.Windows.Forms.Panel();
            this.pnlAllBack2 = new System.Windows.Forms.Panel();
            this.pnlAllBack3 = new System.Windows.Forms.Panel();
            this.pbAll = new System.Windows.Forms.ProgressBar();
            this.lbAllProgress = new System.Windows.Forms.Label();
            this.pnlDevBack = new System.Windows.Forms.Panel();
            this.pnlDevBack1 = new System.Windows.Forms.Panel();
            this.pnlDevBack2 = new System.Windows.Forms.Panel();
            this.pnlDevBack3 = new System.Windows.Forms.Panel();
            this.pbDevice = new System.Windows.Forms.ProgressBar();
            this.lbAction = new System.Windows.Forms.Label();
            this.lbDevProgress = new System.Windows.Forms.Label();
            this.lbCaption = new System.Windows.Forms.Label();
            this.btnStop = new System.Windows.Forms.Button();
            this.pnlBack1.SuspendLayout();
            this.pnlBack2.SuspendLayout();
            this.pnlBack3.SuspendLayout();
            this.pnlBack4.SuspendLayout();
            this.pnlAllBack.SuspendLayout();
            this.pnlAllBack1.SuspendLayout();
            this.pnlAllBack2.SuspendLayout();
            this.pnlAllBack3.SuspendLayout();
            this.pnlDevBack.SuspendLayout();
            this.pnlDevBack1.SuspendLayout();
            this.pnlDevBack2.SuspendLayout();
            this.pnlDevBack3.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBack1
            // 
            this.pnlBack1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBack1.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.pnlBack1.Controls.Add(this.pnlBack2);
            this.pnlBack1.Location = new System.Drawing.Point(1, 1);
            this.pnlBack1.Name = "pnlBack1";
            this.pnlBack1.Size = new System.Drawing.Size(326, 190);
            // 
            // pnlBack2
            // 
            this.pnlBack2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBack2.BackColor = System.Drawing.Color.White;
            this.pnlBack2.Controls.Add(this.pnlBack3);
            this.pnlBack2.Location = new System.Drawing.Point(0, 0);
            this.pnlBack2.Name = "pnlBack2";
            this.pnlBack2.Size = new System.Drawing.Size(325, 189);
            // 
            // pnlBack3
            // 
            this.pnlBack3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBack3.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlBack3.Controls.Add(this.pnlBack4);
            this.pnlBack3.Location = new System.Drawing.Point(1, 1);
            this.pnlBack3.Name = "pnlBack3";
            this.pnlBack3.Size = new System.Drawing.Size(324, 188);
            // 
            // pnlBack4
            // 
            this.pnlBack4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBack4.BackColor = System.Drawing.SystemColors.Control;
            this.pnlBack4.Controls.Add(this.pnlAllBack);
            this.pnlBack4.Controls.Add(this.pnlDevBack);
            this.pnlBack4.Controls.Add(this.lbCaption);
            this.pnlBack4.Controls.Add(this.btnStop);
            this.pnlBack4.Location = new System.Drawing.Point(0, 0);
            this.pnlBack4.Name = "pnlBack4";
            this.pnlBack4.Size = new System.Drawing.Size(323, 187);
            // 
            // pnlAllBack
            // 
            this.pnlAllBack.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlAllBack.BackColor = System.Drawing.Color.White;
            this.pnlAllBack.Controls.Add(this.pnlAllBack1);
            this.pnlAllBack.Location = new System.Drawing.Point(8, 28);
            this.pnlAllBack.Name = "pnlAllBack";
            this.pnlAllBack.Size = new System.Drawing.Size(308, 48);
            // 
            // pnlAllBack1
            // 
            this.pnlAllBack1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlAllBack1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlAllBack1.Controls.Add(this.pnlAllBack2);
            this.pnlAllBack1.Location = new System.Drawing.Point(0, 0);
            this.pnlAllBack1.Name = "pnlAllBack1";
            this.pnlAllBack1.Size = new System.Drawing.Size(307, 47);
            // 
            // pnlAllBack2
            // 
            this.pnlAllBack2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlAllBack2.BackColor = System.Drawing.Color.White;
            this.pnlAllBack2.Controls.Add(this.pnlAllBack3);
            this.pnlAllBack2.Location = new System.Drawing.Point(1, 1);
            this.pnlAllBack2.Name = "pnlAllBack2";
            this.pnlAllBack2.Size = new System.Drawing.Size(305, 45);
            // 
            // pnlAllBack3
            // 
            this.pnlAllBack3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlAllBack3.BackColor = System.Drawing.SystemColors.Control;
            this.pnlAllBack3.Controls.Add(this.pbAll);
            this.pnlAllBack3.Controls.Add(this.lbAllProgress);
            this.pnlAllBack3.Location = new System.Drawing.Point(1, 1);
            this.pnlAllBack3.Name = "pnlAllBack3";
            this.pnlAllBack3.Size = new System.Drawing.Size(304, 44);
            // 
            // pbAll
            // 
            this.pbAll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pbAll.Location = new System.Drawing.Point(6, 17);
            this.pbAll.Name = "pbAll";
            this.pbAll.Size = new System.Drawing.Size(291, 20);
            // 
            // lbAllProgress
            // 
            this.lbAllProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbAllProgress.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.lbAllProgress.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbAllProgress.Location = new System.Drawing.Point(6, 0);
            this.lbAllProgress.Name = "lbAllProgress";
            this.lbAllProgress.Size = new System.Drawing.Size(291, 16);
            this.lbAllProgress.Text = "Всего выполнено: 0%";
            // 
            // pnlDevBack
            // 
            this.pnlDevBack.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlDevBack.BackColor = System.Drawing.Color.White;
            this.pnlDevBack.Controls.Add(this.pnlDevBack1);
            this.pnlDevBack.Location = new System.Drawing.Point(8, 83);
            this.pnlDevBack.Name = "pnlDevBack";
            this.pnlDevBack.Size = new System.Drawing.Size(308, 66);
            // 
            // pnlDevBack1
            // 
            this.pnlDevBack1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlDevBack1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlDevBack1.Controls.Add(this.pnlDevBack2);
            this.pnlDevBack1.Location = new System.Drawing.Point(0, 0);
            this.pnlDevBack1.Name = "pnlDevBack1";
            this.pnlDevBack1.Size = new System.Drawing.Size(307, 65);
            // 
            // pnlDevBack2
            // 
            this.pnlDevBack2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlDevBack2.BackColor = System.Drawing.Color.White;
            this.pnlDevBack2.Controls.Add(this.pnlDevBack3);
            this.pnlDevBack2.Location = new System.Drawing.Point(1, 1);
            this.pnlDevBack2.Name = "pnlDevBack2";
            this.pnlDevBack2.Size = new System.Drawing.Size(305, 63);
            // 
            // pnlDevBack3
            // 
            this.pnlDevBack3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlDevBack3.BackColor = System.Drawing.SystemColors.Control;
            this.pnlDevBack3.Controls.Add(this.pbDevice);
            this.pnlDevBack3.Controls.Add(this.lbAction);
            this.pnlDevBack3.Controls.Add(this.lbDevProgress);
            this.pnlDevBack3.Location = new System.Drawing.Point(1, 1);
            this.pnlDevBack3.Name = "pnlDevBack3";
            this.pnlDevBack3.Size = new System.Drawing.Size(304, 62);
            // 
            // pbDevice
            // 
            this.pbDevice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pbDevice.Location = new System.Drawing.Point(6, 35);
            this.pbDevice.Name = "pbDevice";
            this.pbDevice.Size = new System.Drawing.Size(291, 20);
            // 
            // lbAction
            // 
            this.lbAction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbAction.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.lbAction.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbAction.Location = new System.Drawing.Point(6, 0);
            this.lbAction.Name = "lbAction";
            this.lbAction.Size = new System.Drawing.Size(291, 16);
            this.lbAction.Text = "Название действия";
            // 
            // lbDevProgress
            // 
            this.lbDevProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbDevProgress.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.lbDevProgress.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbDevProgress.Location = new System.Drawing.Point(6, 18);
            this.lbDevProgress.Name = "lbDevProgress";
            this.lbDevProgress.Size = new System.Drawing.Size(291, 16);
            this.lbDevProgress.Text = "Название объекта/Название устройства: 0%";
            // 
            // lbCaption
            // 
            this.lbCaption.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lbCaption.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lbCaption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lbCaption.Location = new System.Drawing.Point(1, 1);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(324, 18);
            this.lbCaption.Text = "Процесс обмена";
            // 
            // btnStop
            // 
            this.btnStop.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.btnStop.Location = new System.Drawing.Point(118, 156);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(91, 24);
            this.btnStop.TabIndex = 8;
            this.btnStop.Text = "Остановить";
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // ucProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pnlBack1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.Name = "ucProgress";
            this.Size = new System.Drawing.Size(327, 191);
            this.pnlBack1.ResumeLayout(false);
            this.pnlBack2.ResumeLayout(false);
            this.pnlBack3.ResumeLayout(false);
            this.pnlBack4.ResumeLayout(false);
            this.pnlAllBack.ResumeLayout(false);
            this.pnlAllBack1.ResumeLayout(false);
            this.pnlAllBack2.ResumeLayout(false);
            this.pnlAllBack3.ResumeLayout(false);
            this.pnlDevBack.ResumeLayout(false);
            this.pnlDevBack1.ResumeLayout(false);
            this.pnlDevBack2.ResumeLayout(false);
            this.pnlDevBack3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlBack1;
        private System.Windows.Forms.Panel pnlBack2;
        private System.Windows.Forms.Panel pnlBack3;
        private System.Windows.Forms.Panel pnlBack4;
        private System.Windows.Forms.Panel pnlAllBack;
        private System.Windows.Forms.Panel pnlAllBack1;
        private System.Windows.Forms.Panel pnlAllBack2;
        private System.Windows.Forms.Panel pnlAllBack3;
        private System.Windows.Forms.ProgressBar pbAll;
        private System.Windows.Forms.Label lbAllProgress;
        private System.Windows.Forms.Panel pnlDevBack;
        private System.Windows.Forms.Panel pnlDevBack1;
        private System.Windows.Forms.Panel pnlDevBack2;
        private System.Windows.Forms.Panel pnlDevBack3;
        private System.Windows.Forms.ProgressBar pbDevice;
        private System.Windows.Forms.Label lbAction;
        private System.Windows.Forms.Label lbDevProgress;
        private System.Windows.Forms.Label lbCaption;
        public System.Windows.Forms.Button btnStop;
    }
}
