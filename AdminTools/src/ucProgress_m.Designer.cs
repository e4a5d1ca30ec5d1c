namespace AdminTools
{
    partial class ucProgress_m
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
            this.btnStop = new System.Windows.Forms.Button();
            this.lbAllProgress = new System.Windows.Forms.Label();
            this.lbAction = new System.Windows.Forms.Label();
            this.lbDevProgress = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnStop
            // 
            this.btnStop.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.btnStop.Location = new System.Drawing.Point(73, 108);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(90, 20);
            this.btnStop.TabIndex = 0;
            this.btnStop.Text = "Остановить";
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // lbAllProgress
            // 
            this.lbAllProgress.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbAllProgress.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lbAllProgress.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbAllProgress.Location = new System.Drawing.Point(0, 0);
            this.lbAllProgress.Name = "lbAllProgress";
            this.lbAllProgress.Size = new System.Drawing.Size(236, 35);
            this.lbAllProgress.Text = "Всего выполнено: 0%";
            this.lbAllProgress.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbAction
            // 
            this.lbAction.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbAction.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lbAction.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbAction.Location = new System.Drawing.Point(0, 70);
            this.lbAction.Name = "lbAction";
            this.lbAction.Size = new System.Drawing.Size(236, 35);
            this.lbAction.Text = "Название действия";
            this.lbAction.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbDevProgress
            // 
            this.lbDevProgress.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbDevProgress.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lbDevProgress.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbDevProgress.Location = new System.Drawing.Point(0, 35);
            this.lbDevProgress.Name = "lbDevProgress";
            this.lbDevProgress.Size = new System.Drawing.Size(236, 35);
            this.lbDevProgress.Text = "Устройство и процент выполнения";
            this.lbDevProgress.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ucProgress_m
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Info;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.lbAction);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.lbDevProgress);
            this.Controls.Add(this.lbAllProgress);
            this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.Name = "ucProgress_m";
            this.Size = new System.Drawing.Size(236, 135);
            this.ResumeLayout(false);

        }

        #endregion
        public System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Label lbAllProgress;
        private System.Windows.Forms.Label lbAction;
        private System.Windows.Forms.Label lbDevProgress;
    }
}
