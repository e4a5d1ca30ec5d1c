using System;
using System.Windows.Forms;

namespace AdminTools
{
	/// <summary>
	/// The controls of the main window. A control's Tag holds the id of its caption in the main
	/// module's language file (LANGUAGE\AdminTools.lng).
	/// </summary>
	partial class fMain
	{
		private Panel pnlTop;
		private Label lblLanguage;
		public ComboBox cbLanguage;
		private Label lblUser;
		private ComboBox cbUserType;
		private CheckBox chkMonitor;
		private TabControl tcMain;
		private TabPage tpNetwork;
		private TabPage tpDevices;
		private TabPage tpTasks;
		private TabPage tpModules;

		public DataGridView dgvObjects;
		public DataGridView dgvDevices;
		public DataGridView dgvTypes;
		private FlowLayoutPanel pnlNetwork;
		public ComboBox cbModules;

		public TreeView tvDevices;
		private FlowLayoutPanel pnlRequest;
		public ComboBox cbRequest;
		public DataGridView dgvResult;
		public ListBox lbMonitor;
		private counterChanger.UcCounterChanger ucCounterChanger;

		private FlowLayoutPanel pnlTask;
		public TextBox txtDevType;
		public TextBox txtCaption;
		public ComboBox cbActionType;
		public ComboBox cbExecuteType;
		public ListBox lbTasks;
		public ListBox lbActions;

		public DataGridView dgvModules;

		private void InitializeComponent()
		{
			this.SuspendLayout();

			this.pnlTop = new FlowLayoutPanel();
			this.pnlTop.Dock = DockStyle.Top;
			this.pnlTop.Height = 30;
			this.lblLanguage = NewLabel(6);
			this.cbLanguage = NewCombo(140);
			this.cbLanguage.SelectedIndexChanged += new EventHandler(this.cbLanguage_SelectedIndexChanged);
			this.lblUser = NewLabel(7);
			this.cbUserType = NewCombo(160);
			this.cbUserType.SelectedIndexChanged += new EventHandler(this.cbUserType_SelectedIndexChanged);
			this.chkMonitor = new CheckBox();
			this.chkMonitor.Tag = 8;
			this.chkMonitor.AutoSize = true;
			this.chkMonitor.CheckedChanged += new EventHandler(this.chkMonitor_CheckedChanged);
			this.pnlTop.Controls.AddRange(new Control[] { this.lblLanguage, this.cbLanguage, this.lblUser, this.cbUserType, this.chkMonitor });

			// Сеть: объекты, устройства выбранного объекта, протоколы, каналы и архивы сети
			this.dgvObjects = NewGrid(DockStyle.Top, 140);
			AddColumn(this.dgvObjects, 10, false);
			AddColumn(this.dgvObjects, 11, false);
			AddColumn(this.dgvObjects, 12, false);
			AddColumn(this.dgvObjects, 14, false);
			AddColumn(this.dgvObjects, 15, false);
			this.dgvObjects.Enter += new EventHandler(this.Grid_Enter);
			this.dgvObjects.SelectionChanged += new EventHandler(this.dgvObjects_SelectionChanged);
			this.dgvObjects.CellEndEdit += new DataGridViewCellEventHandler(this.dgvObjects_CellEndEdit);

			this.dgvDevices = NewGrid(DockStyle.Fill, 0);
			this.dgvDevices.Columns.Add(new DataGridViewCheckBoxColumn());
			this.dgvDevices.Columns[0].Tag = 9;
			AddColumn(this.dgvDevices, 10, false);
			AddColumn(this.dgvDevices, 16, false);
			AddColumn(this.dgvDevices, 17, false);
			AddColumn(this.dgvDevices, 11, false);
			AddColumn(this.dgvDevices, 18, false);
			AddColumn(this.dgvDevices, 13, false);
			AddColumn(this.dgvDevices, 14, false);
			AddColumn(this.dgvDevices, 15, false);
			AddColumn(this.dgvDevices, 19, true);
			this.dgvDevices.Columns.Add(new DataGridViewCheckBoxColumn());
			this.dgvDevices.Columns[10].Tag = 51;
			this.dgvDevices.Enter += new EventHandler(this.Grid_Enter);
			this.dgvDevices.SelectionChanged += new EventHandler(this.dgvDevices_SelectionChanged);
			this.dgvDevices.CellValueChanged += new DataGridViewCellEventHandler(this.dgvDevices_CellValueChanged);
			this.dgvDevices.CurrentCellDirtyStateChanged += new EventHandler(this.Grid_CurrentCellDirtyStateChanged);

			this.dgvTypes = NewGrid(DockStyle.Bottom, 120);
			this.dgvTypes.Enter += new EventHandler(this.Grid_Enter);
			AddColumn(this.dgvTypes, 20, true);
			this.dgvTypes.Columns.Add("ID", "ID");
			this.dgvTypes.Columns[1].ReadOnly = true;
			AddColumn(this.dgvTypes, 21, true);
			AddColumn(this.dgvTypes, 22, false);

			this.pnlNetwork = NewPanel();
			this.cbModules = NewCombo(260);
			this.pnlNetwork.Controls.AddRange(new Control[] { NewButton(23, this.btnAddObject_Click), NewButton(24, this.btnAddDevice_Click),
				NewButton(25, this.btnDelete_Click), this.cbModules, NewButton(26, this.btnAddType_Click),
				NewButton(27, this.btnTypeSetting_Click), NewButton(28, this.btnSaveNetwork_Click) });
			this.tpNetwork = NewPage(2, new Control[] { this.dgvDevices, this.dgvObjects, this.dgvTypes, this.pnlNetwork });

			// Устройства: дерево модулей, запрос по выбранным устройствам, результат, монитор
			this.tvDevices = new TreeView();
			this.tvDevices.Dock = DockStyle.Left;
			this.tvDevices.Width = 280;
			this.tvDevices.HideSelection = false;
			this.tvDevices.Nodes.Add(new TreeNode());
			this.tvDevices.AfterSelect += new TreeViewEventHandler(this.tvDevices_AfterSelect);
			this.pnlRequest = NewPanel();
			this.pnlRequest.Dock = DockStyle.Top;
			this.cbRequest = NewCombo(300);
			this.pnlRequest.Controls.AddRange(new Control[] { this.cbRequest, NewButton(29, this.btnExecute_Click) });
			this.dgvResult = NewGrid(DockStyle.Fill, 0);
			this.dgvResult.Columns.Add(new DataGridViewCheckBoxColumn());
			this.dgvResult.Columns[0].Tag = 9;
			AddColumn(this.dgvResult, 30, true);
			AddColumn(this.dgvResult, 31, false);
			this.dgvResult.CellValueChanged += new DataGridViewCellEventHandler(this.dgvResult_CellValueChanged);
			this.dgvResult.CurrentCellDirtyStateChanged += new EventHandler(this.Grid_CurrentCellDirtyStateChanged);
			this.lbMonitor = new ListBox();
			this.lbMonitor.Dock = DockStyle.Bottom;
			this.lbMonitor.Height = 110;
			this.ucCounterChanger = new counterChanger.UcCounterChanger();
			this.ucCounterChanger.Dock = DockStyle.Bottom;
			this.ucCounterChanger.Height = 0;
			this.tpDevices = NewPage(3, new Control[] { this.dgvResult, this.pnlRequest, this.lbMonitor, this.ucCounterChanger, this.tvDevices });

			// Задания
			this.pnlTask = NewPanel();
			this.pnlTask.Dock = DockStyle.Top;
			this.pnlTask.Height = 100;
			this.txtDevType = new TextBox();
			this.txtDevType.Width = 200;
			this.txtCaption = new TextBox();
			this.txtCaption.Width = 200;
			this.cbActionType = NewCombo(160);
			this.cbExecuteType = NewCombo(160);
			this.cbExecuteType.SelectedIndexChanged += new EventHandler(this.cbExecuteType_SelectedIndexChanged);
			this.pnlTask.Controls.AddRange(new Control[] { NewLabel(17), this.txtDevType, NewLabel(10), this.txtCaption,
				NewButton(32, this.btnLoadTasks_Click), NewButton(33, this.btnNewTask_Click), NewButton(34, this.btnDeleteTask_Click),
				NewButton(39, this.btnSaveTask_Click), NewButton(40, this.btnExecuteTask_Click), this.cbActionType,
				NewButton(35, this.btnAddAction_Click), NewButton(36, this.btnDeleteAction_Click),
				NewButton(37, this.btnUp_Click), NewButton(38, this.btnDown_Click), this.cbExecuteType });
			this.pnlTask.SetFlowBreak(this.pnlTask.Controls[8], true);
			this.lbTasks = new ListBox();
			this.lbTasks.Dock = DockStyle.Left;
			this.lbTasks.Width = 300;
			this.lbTasks.SelectedIndexChanged += new EventHandler(this.lbTasks_SelectedIndexChanged);
			this.lbActions = new ListBox();
			this.lbActions.Dock = DockStyle.Fill;
			this.lbActions.SelectedIndexChanged += new EventHandler(this.lbActions_SelectedIndexChanged);
			this.tpTasks = NewPage(4, new Control[] { this.lbActions, this.lbTasks, this.pnlTask });

			// Модули
			this.dgvModules = NewGrid(DockStyle.Fill, 0);
			AddColumn(this.dgvModules, 20, true);
			AddColumn(this.dgvModules, 10, true);
			AddColumn(this.dgvModules, 41, true);
			this.tpModules = NewPage(5, new Control[] { this.dgvModules });

			this.tcMain = new TabControl();
			this.tcMain.Dock = DockStyle.Fill;
			this.tcMain.TabPages.AddRange(new TabPage[] { this.tpNetwork, this.tpDevices, this.tpTasks, this.tpModules });

			this.ClientSize = new System.Drawing.Size(1000, 640);
			this.Controls.Add(this.tcMain);
			this.Controls.Add(this.pnlTop);
			this.Tag = 1;
			this.FormClosing += new FormClosingEventHandler(this.fMain_FormClosing);
			this.ResumeLayout(false);
		}

		private static Label NewLabel(int CaptionID)
		{
			Label l = new Label();
			l.Tag = CaptionID;
			l.AutoSize = true;
			l.Margin = new Padding(3, 7, 3, 0);
			return l;
		}

		private static ComboBox NewCombo(int Width)
		{
			ComboBox c = new ComboBox();
			c.DropDownStyle = ComboBoxStyle.DropDownList;
			c.Width = Width;
			return c;
		}

		private static Button NewButton(int CaptionID, EventHandler Click)
		{
			Button b = new Button();
			b.Tag = CaptionID;
			b.AutoSize = true;
			b.Click += Click;
			return b;
		}

		private static FlowLayoutPanel NewPanel()
		{
			FlowLayoutPanel p = new FlowLayoutPanel();
			p.Dock = DockStyle.Bottom;
			p.Height = 34;
			return p;
		}

		private static DataGridView NewGrid(DockStyle Dock, int Height)
		{
			DataGridView g = new DataGridView();
			g.Dock = Dock;
			if (Height > 0)
				g.Height = Height;
			g.AllowUserToAddRows = false;
			g.AllowUserToDeleteRows = false;
			g.RowHeadersVisible = false;
			g.MultiSelect = false;
			g.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			g.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			return g;
		}

		private static void AddColumn(DataGridView Grid, int CaptionID, bool ReadOnly)
		{
			int i = Grid.Columns.Add("c" + Grid.Columns.Count, "");
			Grid.Columns[i].Tag = CaptionID;
			Grid.Columns[i].ReadOnly = ReadOnly;
		}

		private static TabPage NewPage(int CaptionID, Control[] Controls)
		{
			TabPage p = new TabPage();
			p.Tag = CaptionID;
			p.Controls.AddRange(Controls);
			return p;
		}
	}
}
