namespace ModemTools
{
	partial class ucWNet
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
			this.GrB_Net = new System.Windows.Forms.GroupBox();
			this.B_StartNet = new System.Windows.Forms.Button();
			this.B_StopNet = new System.Windows.Forms.Button();
			this.B_DelNodes = new System.Windows.Forms.Button();
			this.GrB_Counts = new System.Windows.Forms.GroupBox();
			this.L_OnlineN = new System.Windows.Forms.Label();
			this.Tb_OnlineN = new System.Windows.Forms.TextBox();
			this.L_NotOnlineN = new System.Windows.Forms.Label();
			this.Tb_NotOnlineN = new System.Windows.Forms.TextBox();
			this.B_ReadCounts = new System.Windows.Forms.Button();
			this.GrB_Nodes = new System.Windows.Forms.GroupBox();
			this.B_ReadNodes = new System.Windows.Forms.Button();
			this.L_NodesN = new System.Windows.Forms.Label();
			this.L_OnlineNodesN = new System.Windows.Forms.Label();
			this.LV_Nodes = new System.Windows.Forms.ListView();
			this.C_Num = new System.Windows.Forms.ColumnHeader();
			this.C_Address = new System.Windows.Forms.ColumnHeader();
			this.C_RoutingLevel = new System.Windows.Forms.ColumnHeader();
			this.GrB_Net.SuspendLayout();
			this.GrB_Counts.SuspendLayout();
			this.GrB_Nodes.SuspendLayout();
			this.SuspendLayout();
			// 
			// GrB_Net
			// 
			this.GrB_Net.Controls.Add(this.B_StartNet);
			this.GrB_Net.Controls.Add(this.B_StopNet);
			this.GrB_Net.Controls.Add(this.B_DelNodes);
			this.GrB_Net.Location = new System.Drawing.Point(10, 10);
			this.GrB_Net.Name = "GrB_Net";
			this.GrB_Net.Size = new System.Drawing.Size(420, 60);
			this.GrB_Net.TabIndex = 0;
			this.GrB_Net.TabStop = false;
			// 
			// B_StartNet
			// 
			this.B_StartNet.Location = new System.Drawing.Point(10, 22);
			this.B_StartNet.Name = "B_StartNet";
			this.B_StartNet.Size = new System.Drawing.Size(120, 25);
			this.B_StartNet.UseVisualStyleBackColor = true;
			this.B_StartNet.Click += new System.EventHandler(this.B_StartNet_Click);
			this.B_StartNet.TabIndex = 1;
			// 
			// B_StopNet
			// 
			this.B_StopNet.Location = new System.Drawing.Point(140, 22);
			this.B_StopNet.Name = "B_StopNet";
			this.B_StopNet.Size = new System.Drawing.Size(120, 25);
			this.B_StopNet.UseVisualStyleBackColor = true;
			this.B_StopNet.Click += new System.EventHandler(this.B_StopNet_Click);
			this.B_StopNet.TabIndex = 2;
			// 
			// B_DelNodes
			// 
			this.B_DelNodes.Location = new System.Drawing.Point(270, 22);
			this.B_DelNodes.Name = "B_DelNodes";
			this.B_DelNodes.Size = new System.Drawing.Size(140, 25);
			this.B_DelNodes.UseVisualStyleBackColor = true;
			this.B_DelNodes.Click += new System.EventHandler(this.B_DelNodes_Click);
			this.B_DelNodes.TabIndex = 3;
			// 
			// GrB_Counts
			// 
			this.GrB_Counts.Controls.Add(this.L_OnlineN);
			this.GrB_Counts.Controls.Add(this.Tb_OnlineN);
			this.GrB_Counts.Controls.Add(this.L_NotOnlineN);
			this.GrB_Counts.Controls.Add(this.Tb_NotOnlineN);
			this.GrB_Counts.Controls.Add(this.B_ReadCounts);
			this.GrB_Counts.Location = new System.Drawing.Point(440, 10);
			this.GrB_Counts.Name = "GrB_Counts";
			this.GrB_Counts.Size = new System.Drawing.Size(330, 90);
			this.GrB_Counts.TabIndex = 4;
			this.GrB_Counts.TabStop = false;
			// 
			// L_OnlineN
			// 
			this.L_OnlineN.AutoSize = true;
			this.L_OnlineN.Location = new System.Drawing.Point(10, 25);
			this.L_OnlineN.Name = "L_OnlineN";
			this.L_OnlineN.TabIndex = 5;
			// 
			// Tb_OnlineN
			// 
			this.Tb_OnlineN.Location = new System.Drawing.Point(170, 22);
			this.Tb_OnlineN.Name = "Tb_OnlineN";
			this.Tb_OnlineN.ReadOnly = true;
			this.Tb_OnlineN.Size = new System.Drawing.Size(60, 20);
			this.Tb_OnlineN.TabIndex = 6;
			// 
			// L_NotOnlineN
			// 
			this.L_NotOnlineN.AutoSize = true;
			this.L_NotOnlineN.Location = new System.Drawing.Point(10, 55);
			this.L_NotOnlineN.Name = "L_NotOnlineN";
			this.L_NotOnlineN.TabIndex = 7;
			// 
			// Tb_NotOnlineN
			// 
			this.Tb_NotOnlineN.Location = new System.Drawing.Point(170, 52);
			this.Tb_NotOnlineN.Name = "Tb_NotOnlineN";
			this.Tb_NotOnlineN.ReadOnly = true;
			this.Tb_NotOnlineN.Size = new System.Drawing.Size(60, 20);
			this.Tb_NotOnlineN.TabIndex = 8;
			// 
			// B_ReadCounts
			// 
			this.B_ReadCounts.Location = new System.Drawing.Point(240, 35);
			this.B_ReadCounts.Name = "B_ReadCounts";
			this.B_ReadCounts.Size = new System.Drawing.Size(80, 25);
			this.B_ReadCounts.UseVisualStyleBackColor = true;
			this.B_ReadCounts.Click += new System.EventHandler(this.B_ReadCounts_Click);
			this.B_ReadCounts.TabIndex = 9;
			// 
			// GrB_Nodes
			// 
			this.GrB_Nodes.Controls.Add(this.B_ReadNodes);
			this.GrB_Nodes.Controls.Add(this.L_NodesN);
			this.GrB_Nodes.Controls.Add(this.L_OnlineNodesN);
			this.GrB_Nodes.Controls.Add(this.LV_Nodes);
			this.GrB_Nodes.Location = new System.Drawing.Point(10, 110);
			this.GrB_Nodes.Name = "GrB_Nodes";
			this.GrB_Nodes.Size = new System.Drawing.Size(760, 380);
			this.GrB_Nodes.TabIndex = 10;
			this.GrB_Nodes.TabStop = false;
			// 
			// B_ReadNodes
			// 
			this.B_ReadNodes.Location = new System.Drawing.Point(10, 22);
			this.B_ReadNodes.Name = "B_ReadNodes";
			this.B_ReadNodes.Size = new System.Drawing.Size(100, 25);
			this.B_ReadNodes.UseVisualStyleBackColor = true;
			this.B_ReadNodes.Click += new System.EventHandler(this.B_ReadNodes_Click);
			this.B_ReadNodes.TabIndex = 11;
			// 
			// L_NodesN
			// 
			this.L_NodesN.AutoSize = true;
			this.L_NodesN.Location = new System.Drawing.Point(130, 28);
			this.L_NodesN.Name = "L_NodesN";
			this.L_NodesN.TabIndex = 12;
			// 
			// L_OnlineNodesN
			// 
			this.L_OnlineNodesN.AutoSize = true;
			this.L_OnlineNodesN.Location = new System.Drawing.Point(300, 28);
			this.L_OnlineNodesN.Name = "L_OnlineNodesN";
			this.L_OnlineNodesN.TabIndex = 13;
			// 
			// LV_Nodes
			// 
			this.LV_Nodes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.LV_Nodes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.C_Num,
			this.C_Address,
			this.C_RoutingLevel});
			this.LV_Nodes.FullRowSelect = true;
			this.LV_Nodes.GridLines = true;
			this.LV_Nodes.Location = new System.Drawing.Point(10, 55);
			this.LV_Nodes.Name = "LV_Nodes";
			this.LV_Nodes.Size = new System.Drawing.Size(740, 315);
			this.LV_Nodes.TabIndex = 14;
			this.LV_Nodes.UseCompatibleStateImageBehavior = false;
			this.LV_Nodes.View = System.Windows.Forms.View.Details;
			// 
			// C_Num
			// 
			this.C_Num.Width = 50;
			// 
			// C_Address
			// 
			this.C_Address.Width = 200;
			// 
			// C_RoutingLevel
			// 
			this.C_RoutingLevel.Width = 200;
			// 
			// ucWNet
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.GrB_Net);
			this.Controls.Add(this.GrB_Counts);
			this.Controls.Add(this.GrB_Nodes);
			this.Name = "ucWNet";
			this.Size = new System.Drawing.Size(780, 500);
			this.Load += new System.EventHandler(this.ucWNet_Load);
			this.GrB_Net.ResumeLayout(false);
			this.GrB_Net.PerformLayout();
			this.GrB_Counts.ResumeLayout(false);
			this.GrB_Counts.PerformLayout();
			this.GrB_Nodes.ResumeLayout(false);
			this.GrB_Nodes.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.GroupBox GrB_Net;
		private System.Windows.Forms.Button B_StartNet;
		private System.Windows.Forms.Button B_StopNet;
		private System.Windows.Forms.Button B_DelNodes;
		private System.Windows.Forms.GroupBox GrB_Counts;
		private System.Windows.Forms.Label L_OnlineN;
		private System.Windows.Forms.TextBox Tb_OnlineN;
		private System.Windows.Forms.Label L_NotOnlineN;
		private System.Windows.Forms.TextBox Tb_NotOnlineN;
		private System.Windows.Forms.Button B_ReadCounts;
		private System.Windows.Forms.GroupBox GrB_Nodes;
		private System.Windows.Forms.Button B_ReadNodes;
		private System.Windows.Forms.Label L_NodesN;
		private System.Windows.Forms.Label L_OnlineNodesN;
		private System.Windows.Forms.ListView LV_Nodes;
		private System.Windows.Forms.ColumnHeader C_Num;
		private System.Windows.Forms.ColumnHeader C_Address;
		private System.Windows.Forms.ColumnHeader C_RoutingLevel;
	}
}
