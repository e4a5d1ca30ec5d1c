/*
 * Connects the window's controls to the program's classes and shows the data those classes hold.
 * Start creates the folders, loads languages and module lists, and then loads the network. The
 * network tab edits the arrays in cGroup.Network directly through grid events. Picking a device
 * row or a device-tree node makes that module active in cGroup.ActiveModule and sets
 * cMain.SectionID; ShowSection then rebuilds dgvResult from cMain's structures, and each row
 * carries setter delegates that write edits back. The task tab mirrors cTask.ActiveTask's actions
 * into ActionQueue, sorted by queue number, and lbActions shows them in that same order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace AdminTools
{
	/// <summary>
	/// The main window: starts the program's classes and shows what they fill. The network
	/// (cGroup), the device tree (cSetting), the requests (cMain.ExecuteRequest) and the tasks
	/// (cTask) do the work; the controls only call them and show their structures.
	/// </summary>
	public partial class fMain : Form
	{
		// Модули протоколов, каналов и архивов в списке cbModules: тип и путь
		private List<KeyValuePair<byte, string>> TypeModules = new List<KeyValuePair<byte, string>>();
		// Действия задания в порядке очереди
		public List<cTask.QUEUE_ACTION_DESC> ActionQueue = new List<cTask.QUEUE_ACTION_DESC>();
		// ID устройства и элемента, выбранных в дереве
		private int TreeDeviceID = -1;
		/// <summary>
		/// Holds the number after the first comma of the selected tree node's string Tag, or -1
		/// when that Tag is not a string. It is passed with TreeDeviceID to the cMain loaders and
		/// to AddNewTaskAction.
		/// </summary>
		private int TreeItemID = -1;
		// Таблица, в которой была последняя правка (что удаляет кнопка "Удалить")
		private DataGridView LastGrid;
		/// <summary>
		/// Set while FillDevices rebuilds dgvDevices, so the CellValueChanged and SelectionChanged
		/// events raised by clearing and adding rows neither write cells back into the network nor
		/// refocus a device.
		/// </summary>
		private bool Filling;

		public fMain()
		{
			// The controls must exist before Start fills their lists and grids.
			InitializeComponent();
			Start();
		}

		/// <summary>
		/// Runs one step and hands any exception to Common.ExceptionCommonProc, so the exception
		/// does not leave the event handler that called Run.
		/// </summary>
		private static void Run(Action Step)
		{
			try
			{
				Step();
			}
			catch (Exception ex)
			{
				Common.ExceptionCommonProc(ex);
			}
		}

		// Запуск: папки, языки, пользователь, списки модулей, сеть
		private void Start()
		{
			// The platform ID is read first because cMain.PLATFORM is passed to the counter
			// changer below.
			cMain.GetPlatformID();
			// One folder is made under PROG_FOLDER for each module kind. Directory.CreateDirectory
			// does nothing when the folder already exists.
			foreach (string Folder in cMain.ModulesPaths)
				Directory.CreateDirectory(cMain.PROG_FOLDER + @"\" + Folder);
			foreach (string Folder in new string[] { cMain.TMP_FOLDER, cMain.SETTING_FOLDER, cMain.TASK_FOLDER })
				Directory.CreateDirectory(Folder);

			cMain.ParentControl = this;
			counterChanger.UcCounterChanger.ParentControl = this;
			counterChanger.UcCounterChanger.Platform = cMain.PLATFORM;

			// The language list is loaded before SetLanguage, and both come before the static
			// module languages are loaded. A failed module language load only shows an error, and
			// startup goes on.
			cLanguage.LoadLanguageList();
			cLanguage.SetLanguage(cLanguage.LanguageID);
			if (!cSetting.LoadAllStaticModuleLanguage())
				Common.ShowErr(cConst.LANGUAGE_LOAD_ERR_CAP);
			// The saved language's entry is selected here. Its SelectedIndexChanged handler
			// returns at once, because that ID is already the current language.
			for (int i = 0; i < cLanguage.LanguageList.Length; i++)
			{
				cbLanguage.Items.Add(cLanguage.LanguageList[i].Description);
				if (cLanguage.LanguageList[i].ID == cLanguage.LanguageID)
					cbLanguage.SelectedIndex = i;
			}

			cMain.User.Name = Environment.UserName;
			cMain.AllStructInit();
			cMain.SessionStructInit();
			cTask.ResetActiveTaskSetting();
			// RequestType numbers start at 1, and request i + 1 is the item for REQUEST_DESC[i],
			// except that Wait is skipped. Every item after Wait's position is therefore one lower
			// than its request number, and btnExecute_Click shifts it back.
			for (int i = 0; i < cConst.REQUEST_DESC.Length; i++)
				if (i + 1 != (int)cConst.RequestType.Wait)
					cbRequest.Items.Add(cConst.REQUEST_DESC[i]);
			cbRequest.SelectedIndex = 0;
			// The captions follow TASK_ACTION_TYPE's order, so item t is action type t + 1.
			// btnAddAction_Click and FillActions both rely on this.
			cbActionType.Items.AddRange(new string[] { cConst.ITEM_SESS_CAP, cConst.ITEM_DT_CAP, cConst.ITEM_INFO_CAP, cConst.ITEM_COMMAND_CAP,
				cConst.ITEM_CONFIG_CAP, cConst.ITEM_STATE_CAP, cConst.ITEM_DATA_CAP, cConst.ITEM_JOURNAL_CAP });
			cbActionType.SelectedIndex = 0;
			// Что делает действие (eEXECUTE_ACTION, у одного значения несколько имён)
			for (byte i = 0; i <= (byte)cConst.eEXECUTE_ACTION.FACTORY_RESET; i++)
				cbExecuteType.Items.Add(string.Join(" / ", Array.FindAll(Enum.GetNames(typeof(cConst.eEXECUTE_ACTION)),
					n => (byte)Enum.Parse(typeof(cConst.eEXECUTE_ACTION), n) == i)));

			// ApplyCaptions fills cbUserType from the language file. Until then the combo is
			// empty, so selecting index 2 has to come after it. Selecting it calls
			// cbUserType_SelectedIndexChanged, which passes the type on only if it differs from
			// cMain.User.Type.
			ApplyCaptions(this);
			cbUserType.SelectedIndex = 2;
			Run(FillModules);
			cGroup.LoadNetwork();
			FillNetwork();
		}

		// Подписи окна из файла языка главного модуля
		public void ApplyCaptions(Control Parent)
		{
			// Recurses through the control tree, setting Text from an int Tag as a caption id of
			// the main module. Grid columns take their header text the same way. Tab pages and
			// panel children are reached through Controls.
			if (Parent.Tag is int)
				Parent.Text = cLanguage.GetCaptionDesc(cLanguage.MODULE_MAIN_TYPE, (int)Parent.Tag);
			if (Parent is DataGridView)
				foreach (DataGridViewColumn Column in ((DataGridView)Parent).Columns)
					if (Column.Tag is int)
						Column.HeaderText = cLanguage.GetCaptionDesc(cLanguage.MODULE_MAIN_TYPE, (int)Column.Tag);
			foreach (Control Child in Parent.Controls)
				ApplyCaptions(Child);
			// Runs only at the top of the recursion. It rebuilds the four user-type entries from
			// captions 42 to 45 and keeps the selected index, so item index stays equal to
			// cMain.User.Type.
			if (Parent == this)
			{
				int User = cbUserType.SelectedIndex;
				cbUserType.Items.Clear();
				for (int i = 42; i <= 45; i++)
					cbUserType.Items.Add(cLanguage.GetCaptionDesc(cLanguage.MODULE_MAIN_TYPE, i));
				cbUserType.SelectedIndex = User;
			}
		}

		// Списки модулей устройств, протоколов, каналов связи и архивов
		public void FillModules()
		{
			// Asks cSetting to reload its module list for each type value from DEVICE_TYPE to
			// STORAGE_TYPE before any list is read below.
			for (byte DllType = cGroup.DEVICE_TYPE; DllType <= cGroup.STORAGE_TYPE; DllType++)
				cSetting.FillDllList(DllType);

			// The grid, the combo and TypeModules are cleared together, so that cbModules item i
			// and TypeModules[i] keep describing the same module.
			dgvModules.Rows.Clear();
			cbModules.Items.Clear();
			TypeModules.Clear();
			for (int i = 0; i < cSetting.DeviceDllList.Length; i++)
				dgvModules.Rows.Add(Caption(16), cSetting.DeviceDllList[i].DevCaption, cSetting.DeviceDllList[i].ModulePath);
			AddTypeModules(cGroup.PROTOCOL_TYPE, cSetting.ProtocolDllList);
			AddTypeModules(cGroup.COMMCHAN_TYPE, cSetting.CommDllList);
			AddTypeModules(cGroup.STORAGE_TYPE, cSetting.StorageDllList);
			if (cbModules.Items.Count > 0)
				cbModules.SelectedIndex = 0;

			// Rebuilds the device tree from the device module list that was just reloaded.
			cSetting.FillDeviceTree(tvDevices, true);
		}

		/// <summary>
		/// Adds one row to dgvModules, one cbModules item and one TypeModules entry per module,
		/// which keeps the combo and the list in step.
		/// </summary>
		private void AddTypeModules(byte DllType, cSetting.DLL_DESC[] DllList)
		{
			for (int i = 0; i < DllList.Length; i++)
			{
				dgvModules.Rows.Add(TypeCaption(DllType), DllList[i].DllCaption, DllList[i].DllPath);
				cbModules.Items.Add(TypeCaption(DllType) + ": " + DllList[i].DllCaption);
				TypeModules.Add(new KeyValuePair<byte, string>(DllType, DllList[i].DllPath));
			}
		}

		private static string Caption(int CaptionID)
		{
			return cLanguage.GetCaptionDesc(cLanguage.MODULE_MAIN_TYPE, CaptionID);
		}

		/// <summary>
		/// PROTOCOL_TYPE maps to caption 13, and each type above it to the next id, e.g. a type one
		/// above PROTOCOL_TYPE gives 14. These are the same ids that head dgvDevices' protocol,
		/// channel and storage columns.
		/// </summary>
		private static string TypeCaption(byte DllType)
		{
			return Caption(13 + DllType - cGroup.PROTOCOL_TYPE);
		}

		private void cbLanguage_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Returns when nothing is selected or the chosen language is already active. This
			// stops Start's own selection from reloading everything.
			if (cbLanguage.SelectedIndex < 0 || cLanguage.LanguageList[cbLanguage.SelectedIndex].ID == cLanguage.LanguageID)
				return;
			cLanguage.SetLanguage(cLanguage.LanguageList[cbLanguage.SelectedIndex].ID);
			// After the language changes, the captions, module lists and network grids are all
			// rebuilt so that their text uses the new language.
			ApplyCaptions(this);
			Run(FillModules);
			FillNetwork();
		}

		private void cbUserType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cbUserType.SelectedIndex < 0 || cMain.User.Type == cbUserType.SelectedIndex)
				return;
			// The combo index itself becomes the user type byte.
			cMain.User.Type = (byte)cbUserType.SelectedIndex;
			Run(delegate { cSetting.SetUserType(cMain.User.Type, cMain.User.Name, ""); });
		}

		private void chkMonitor_CheckedChanged(object sender, EventArgs e)
		{
			// The callback goes to both protocol and channel modules when checked, and is cleared
			// with null for both when unchecked.
			cMain.ExchangeMonitorActive = chkMonitor.Checked;
			Run(delegate
			{
				cSetting.SetExchangeMonitorCallBack(cGroup.PROTOCOL_TYPE, chkMonitor.Checked ? cMain.fMonitorCallBack : null);
				cSetting.SetExchangeMonitorCallBack(cGroup.COMMCHAN_TYPE, chkMonitor.Checked ? cMain.fMonitorCallBack : null);
			});
		}

		private void fMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			// On closing, cMain is asked to change the active device to -1 from the current module
			// index.
			Run(delegate { cMain.ChangeActiveDevice(-1, cGroup.ActiveModule.ModuleIdx); });
		}

		// ------------------------------------------------------------------ Сеть

		public void FillNetwork()
		{
			// The current object row is remembered and restored after the rebuild when it still
			// exists. After the last of three objects is deleted, for example, index 2 is out of
			// range and is not restored.
			int Obj = dgvObjects.CurrentRow == null ? 0 : dgvObjects.CurrentRow.Index;

			dgvObjects.Rows.Clear();
			foreach (cGroup.OBJECT o in cGroup.Network.Objects)
				dgvObjects.Rows.Add(o.Caption, o.Address, o.ComputerAddress, o.CommChanID, o.StorageID);
			if (Obj < dgvObjects.Rows.Count)
				dgvObjects.CurrentCell = dgvObjects.Rows[Obj].Cells[0];
			// Also called explicitly here, because setting CurrentCell does not raise
			// SelectionChanged when the cell is already current.
			FillDevices();

			dgvTypes.Rows.Clear();
			AddTypeRows(cGroup.PROTOCOL_TYPE, cGroup.Network.Protocol);
			AddTypeRows(cGroup.COMMCHAN_TYPE, cGroup.Network.CommChan);
			AddTypeRows(cGroup.STORAGE_TYPE, cGroup.Network.Storage);
		}

		/// <summary>
		/// Each row's Tag keeps the module type, and btnDelete_Click and btnTypeSetting_Click use
		/// it to pick the right network list. The fourth column is filled only for channels that
		/// have stored settings.
		/// </summary>
		private void AddTypeRows(byte DllType, cGroup.TYPE_DESC[] TypeList)
		{
			foreach (cGroup.TYPE_DESC t in TypeList)
				dgvTypes.Rows[dgvTypes.Rows.Add(TypeCaption(DllType), t.ID, t.Description,
					DllType == cGroup.COMMCHAN_TYPE && t.Setting != null && t.Setting.Length > 0 ? CommChanSettings(t.ID) : "")].Tag = DllType;
		}

		// Настройки канала связи, сохранённые в сети: модуль канала берёт их, как при запросе,
		// затем активным снова становится прежний канал
		private static string CommChanSettings(int ID)
		{
			// Makes channel ID active so its module can report the settings string, then makes the
			// previous channel active again. The switch back runs whether or not the first switch
			// returned code 0.
			int Active = cGroup.ActiveModule.CommChanID;
			string Settings = cMain.ChangeActiveCommChan(ID, Active).Code == 0 ? cSetting.GetCommChanSettings() : "";
			cMain.ChangeActiveCommChan(Active, ID);
			return Settings;
		}

		public int ObjectIndex
		{
			// Is -1 when dgvObjects has no current row.
			get { return dgvObjects.CurrentRow == null ? -1 : dgvObjects.CurrentRow.Index; }
		}

		// Устройство, выбранное в таблице, остаётся выбранным после её заполнения
		public void FillDevices()
		{
			// The active device index is kept only when the active module belongs to the object
			// shown now. Otherwise no row is selected after the fill.
			int Dev = cGroup.ActiveModule.ObjectIndex == ObjectIndex ? cGroup.ActiveModule.DeviceIndex : -1;

			Filling = true;
			dgvDevices.Rows.Clear();
			if (ObjectIndex >= 0)
				foreach (cGroup.DEVICE d in cGroup.Network.Objects[ObjectIndex].Devices)
					dgvDevices.Rows.Add(d.Checked, d.Caption, d.ModuleDesc, d.VersionDesc, d.Address, d.UserPass,
						d.ProtocolID, d.CommChanID, d.StorageID, d.ErrorDescription, d.UseSessionParam);
			if (Dev >= 0 && Dev < dgvDevices.Rows.Count)
				dgvDevices.CurrentCell = dgvDevices.Rows[Dev].Cells[0];
			Filling = false;
			// Selection events raised during the fill were ignored, so the handler is called once
			// here, after Filling is cleared.
			dgvDevices_SelectionChanged(null, null);
		}

		private void dgvObjects_SelectionChanged(object sender, EventArgs e)
		{
			// Prevents refilling devices while the form is being disposed.
			if (!Disposing)
				FillDevices();
		}

		private void dgvObjects_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			// Cells are read in the column order FillNetwork uses: caption, address, computer
			// address, channel ID and storage ID. A cell that cannot be converted raises
			// FormatException, which is shown as a number error.
			DataGridViewCellCollection c = dgvObjects.Rows[e.RowIndex].Cells;
			try
			{
				cGroup.Network.Objects[e.RowIndex].Caption = Convert.ToString(c[0].Value);
				cGroup.Network.Objects[e.RowIndex].Address = Convert.ToUInt32(c[1].Value);
				cGroup.Network.Objects[e.RowIndex].ComputerAddress = Convert.ToUInt32(c[2].Value);
				cGroup.Network.Objects[e.RowIndex].CommChanID = Convert.ToInt32(c[3].Value);
				cGroup.Network.Objects[e.RowIndex].StorageID = Convert.ToInt32(c[4].Value);
			}
			catch (FormatException)
			{
				Common.ShowErr(cConst.NUMBER_ERR_CAP);
			}
		}

		private void dgvDevices_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// Ignores edits made during a fill, header cells, and rows with no matching device in
			// the current object.
			if (Filling || e.RowIndex < 0 || ObjectIndex < 0 || e.RowIndex >= cGroup.Network.Objects[ObjectIndex].Devices.Length)
				return;
			DataGridViewCellCollection c = dgvDevices.Rows[e.RowIndex].Cells;
			try
			{
				// Every column except 9, the error text, is read back in FillDevices' order, and d
				// is then assigned back into its array slot.
				cGroup.DEVICE d = cGroup.Network.Objects[ObjectIndex].Devices[e.RowIndex];
				d.Checked = Convert.ToBoolean(c[0].Value);
				d.Caption = Convert.ToString(c[1].Value);
				d.ModuleDesc = Convert.ToString(c[2].Value);
				d.VersionDesc = Convert.ToString(c[3].Value);
				d.Address = Convert.ToUInt32(c[4].Value);
				d.UserPass = Convert.ToString(c[5].Value);
				d.ProtocolID = Convert.ToInt32(c[6].Value);
				d.CommChanID = Convert.ToInt32(c[7].Value);
				d.StorageID = Convert.ToInt32(c[8].Value);
				d.UseSessionParam = Convert.ToBoolean(c[10].Value);
				cGroup.Network.Objects[ObjectIndex].Devices[e.RowIndex] = d;
			}
			catch (FormatException)
			{
				Common.ShowErr(cConst.NUMBER_ERR_CAP);
			}
		}

		private void Grid_Enter(object sender, EventArgs e)
		{
			// Records which of dgvObjects, dgvDevices or dgvTypes last had focus, because Delete
			// and Setting act on that grid.
			LastGrid = (DataGridView)sender;
		}

		private void Grid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			DataGridView Grid = (DataGridView)sender;
			// Commits a checkbox click at once, so CellValueChanged fires right away instead of
			// when the cell loses focus.
			if (Grid.CurrentCell is DataGridViewCheckBoxCell)
				Grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
		}

		// Выбранное устройство сети: его модуль становится активным, запросы, открытая страница и задания идут по нему
		private void dgvDevices_SelectionChanged(object sender, EventArgs e)
		{
			// Skipped while filling or disposing. FocusDevice then runs under Run, so a module
			// error does not escape the event.
			if (!Filling && !Disposing && dgvDevices.CurrentRow != null)
				Run(delegate { FocusDevice(ObjectIndex, dgvDevices.CurrentRow.Index); });
		}

		/// <summary>
		/// Makes a network device the active module. ModuleDesc is matched against the module path
		/// when ExchangeMode is 0 and against the module name otherwise, and VersionDesc is matched
		/// against the module's device descriptions. The last match wins, and -1 means no match.
		/// </summary>
		public void FocusDevice(int ObjIdx, int DevIdx)
		{
			cGroup.DEVICE d = cGroup.Network.Objects[ObjIdx].Devices[DevIdx];
			int Module = -1, Version = -1;

			for (int i = 0; i < cSetting.DeviceDllList.Length; i++)
				if ((cGroup.ExchangeMode == 0 ? cSetting.DeviceDllList[i].ModulePath : cSetting.DeviceDllList[i].ModuleName) == d.ModuleDesc)
					Module = i;
			for (int j = 0; Module >= 0 && j < cSetting.DeviceDllList[Module].Device.Length; j++)
				if (cSetting.DeviceDllList[Module].Device[j].Desc == d.VersionDesc)
					Version = j;

			// The object and device indexes are set after ChangeActiveDevice, just as
			// SelectTreeNode restores them only after that call.
			cMain.ChangeActiveDevice(Module, cGroup.ActiveModule.ModuleIdx);
			cGroup.ActiveModule.VersionIdx = Version;
			cGroup.ActiveModule.ObjectIndex = ObjIdx;
			cGroup.ActiveModule.DeviceIndex = DevIdx;
			cMain.DeviceDesc.UniqueKey = d.UniqueKey;
			cMain.DeviceDesc.ObjectName = cGroup.Network.Objects[ObjIdx].Caption;
			cMain.DeviceDesc.DeviceName = d.Caption;
			txtDevType.Text = d.VersionDesc;
			// When no version matched, TreeDeviceID is -1. ShowSection redraws whatever
			// cMain.SectionID currently selects.
			TreeDeviceID = Version < 0 ? -1 : cSetting.DeviceDllList[Module].Device[Version].ID;
			ShowSection();
		}

		public void btnAddObject_Click(object sender, EventArgs e)
		{
			cGroup.OBJECT o = new cGroup.OBJECT();
			// Caption 46 followed by the new count, e.g. with two objects already present the new
			// one ends in " 3". A channel or storage ID of -1 means none is set.
			o.Caption = Caption(46) + " " + (cGroup.Network.Objects.Length + 1);
			o.CommChanID = -1;
			o.StorageID = -1;
			o.Devices = new cGroup.DEVICE[0];
			Array.Resize(ref cGroup.Network.Objects, cGroup.Network.Objects.Length + 1);
			cGroup.Network.Objects[cGroup.Network.Objects.Length - 1] = o;
			FillNetwork();
			// FillNetwork restores the old selection, so the new last row is selected afterwards.
			dgvObjects.CurrentCell = dgvObjects.Rows[dgvObjects.Rows.Count - 1].Cells[0];
		}

		// Новое устройство объекта: модуль и тип выбранные в дереве устройств
		public void btnAddDevice_Click(object sender, EventArgs e)
		{
			if (ObjectIndex < 0)
				return;
			cGroup.DEVICE d = new cGroup.DEVICE();
			d.Caption = cConst.DEVICE_CAP + " " + (cGroup.Network.Objects[ObjectIndex].Devices.Length + 1);
			d.Checked = true;
			// The "N" format gives 32 hex digits with no dashes. This key later names the device's
			// result files.
			d.UniqueKey = Guid.NewGuid().ToString("N");
			d.ModuleDesc = d.VersionDesc = d.Identifier = d.SerialNumber = d.UserName = d.UserPass = d.ErrorDescription = "";
			// Module and version come from the active module only when cSetting accepts that index
			// pair. Otherwise both stay empty.
			if (cSetting.CheckModuleIdxVersionIdx(cGroup.ActiveModule.ModuleIdx, cGroup.ActiveModule.VersionIdx))
			{
				cSetting.DEV_DLL_DESC m = cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx];
				d.ModuleDesc = cGroup.ExchangeMode == 0 ? m.ModulePath : m.ModuleName;
				d.VersionDesc = m.Device[cGroup.ActiveModule.VersionIdx].Desc;
			}
			d.ProtocolID = d.CommChanID = d.StorageID = -1;
			d.SessionTimeOut = 100;
			Array.Resize(ref cGroup.Network.Objects[ObjectIndex].Devices, cGroup.Network.Objects[ObjectIndex].Devices.Length + 1);
			cGroup.Network.Objects[ObjectIndex].Devices[cGroup.Network.Objects[ObjectIndex].Devices.Length - 1] = d;
			FillDevices();
		}

		public void btnDelete_Click(object sender, EventArgs e)
		{
			// The active object and device indexes are cleared first, so FillDevices selects no
			// device row after the deletion.
			cGroup.ActiveModule.ObjectIndex = -1;
			cGroup.ActiveModule.DeviceIndex = -1;
			// The target depends on LastGrid: the current device row, every type with the current
			// row's ID, or otherwise the current object (also when LastGrid is dgvObjects or was
			// never set).
			if (LastGrid == dgvDevices && dgvDevices.CurrentRow != null)
			{
				List<cGroup.DEVICE> l = new List<cGroup.DEVICE>(cGroup.Network.Objects[ObjectIndex].Devices);
				l.RemoveAt(dgvDevices.CurrentRow.Index);
				cGroup.Network.Objects[ObjectIndex].Devices = l.ToArray();
			}
			else if (LastGrid == dgvTypes && dgvTypes.CurrentRow != null)
			{
				cGroup.TYPE_DESC[] t = TypeList((byte)dgvTypes.CurrentRow.Tag);
				List<cGroup.TYPE_DESC> l = new List<cGroup.TYPE_DESC>(t);
				l.RemoveAll(delegate(cGroup.TYPE_DESC x) { return x.ID == (int)dgvTypes.CurrentRow.Cells[1].Value; });
				SetTypeList((byte)dgvTypes.CurrentRow.Tag, l.ToArray());
			}
			else if (ObjectIndex >= 0)
			{
				List<cGroup.OBJECT> l = new List<cGroup.OBJECT>(cGroup.Network.Objects);
				l.RemoveAt(ObjectIndex);
				cGroup.Network.Objects = l.ToArray();
			}
			FillNetwork();
		}

		private static cGroup.TYPE_DESC[] TypeList(byte DllType)
		{
			// Any type that is neither protocol nor channel maps to storage, and SetTypeList below
			// follows the same rule.
			return DllType == cGroup.PROTOCOL_TYPE ? cGroup.Network.Protocol : DllType == cGroup.COMMCHAN_TYPE ? cGroup.Network.CommChan : cGroup.Network.Storage;
		}

		private static void SetTypeList(byte DllType, cGroup.TYPE_DESC[] List)
		{
			if (DllType == cGroup.PROTOCOL_TYPE)
				cGroup.Network.Protocol = List;
			else if (DllType == cGroup.COMMCHAN_TYPE)
				cGroup.Network.CommChan = List;
			else
				cGroup.Network.Storage = List;
		}

		// Протокол, канал связи или архив сети из модуля, выбранного в cbModules
		public void btnAddType_Click(object sender, EventArgs e)
		{
			if (cbModules.SelectedIndex < 0)
				return;
			// cbModules' index selects the type and path in TypeModules, which FillModules keeps
			// parallel to it.
			byte DllType = TypeModules[cbModules.SelectedIndex].Key;
			List<cGroup.TYPE_DESC> l = new List<cGroup.TYPE_DESC>(TypeList(DllType));
			cGroup.TYPE_DESC t = new cGroup.TYPE_DESC();
			foreach (cGroup.TYPE_DESC x in l)
				t.ID = Math.Max(t.ID, x.ID + 1);
			t.Description = cMain.GetDllNameFromPath(TypeModules[cbModules.SelectedIndex].Value);
			t.Setting = new byte[0];
			t.AddSetting = new byte[0];
			l.Add(t);
			SetTypeList(DllType, l.ToArray());
			FillNetwork();
		}

		// Настройка выбранного протокола, канала или архива: модуль загружается как активный,
		// канал получает строку настроек (или свой диалог), настройки модуля запоминаются в сети.
		// После таблицы устройств - окно модуля выбранного устройства (его ShowSetting)
		public void btnTypeSetting_Click(object sender, EventArgs e)
		{
			// When the device grid was used last, the active device module's own setting window is
			// shown, if a module is active.
			if (LastGrid == dgvDevices)
			{
				if (cGroup.ActiveModule.ModuleIdx >= 0)
					cSetting.ShowSetting(cGroup.DEVICE_TYPE, cGroup.MAIN_DLL, IntPtr.Zero, Handle);
				return;
			}
			if (dgvTypes.CurrentRow == null)
				return;
			DataGridViewRow Row = dgvTypes.CurrentRow;
			byte DllType = (byte)Row.Tag;
			int ID = (int)Row.Cells[1].Value;
			cMain.RESULT r;

			// The chosen type's module is made active. On failure, that type's active ID becomes
			// -1 and the error is shown.
			if (DllType == cGroup.PROTOCOL_TYPE)
			{
				r = cMain.ChangeActiveProtocol(ID, cGroup.ActiveModule.ProtocolID);
				cGroup.ActiveModule.ProtocolID = r.Code == 0 ? ID : -1;
			}
			else if (DllType == cGroup.COMMCHAN_TYPE)
			{
				r = cMain.ChangeActiveCommChan(ID, cGroup.ActiveModule.CommChanID);
				cGroup.ActiveModule.CommChanID = r.Code == 0 ? ID : -1;
			}
			else
			{
				r = cMain.ChangeActiveStorage(ID, cGroup.ActiveModule.StorageID);
				cGroup.ActiveModule.StorageID = r.Code == 0 ? ID : -1;
			}
			if (r.Code != 0)
			{
				Common.ShowErr(r.Description);
				return;
			}

			string Settings = Convert.ToString(Row.Cells[3].Value);
			// A channel with a stored settings string gets that string instead of a setting
			// dialog.
			if (DllType == cGroup.COMMCHAN_TYPE && Settings != "")
				cSetting.SetCommChanSettings(Settings);
			else
				cSetting.ShowSetting(DllType, cGroup.MAIN_DLL, IntPtr.Zero, Handle);

			int Result;
			// On success, the module's SettingStruct is copied into the matching entry of the
			// network list, which is then saved with the network.
			if (cSetting.GetDllSetting(DllType, cGroup.MAIN_DLL, out Result))
			{
				cGroup.TYPE_DESC[] t = TypeList(DllType);
				for (int i = 0; i < t.Length; i++)
					if (t[i].ID == ID)
						t[i].Setting = DllType == cGroup.PROTOCOL_TYPE ? cMain.ProtocolSetting.SettingStruct :
							DllType == cGroup.COMMCHAN_TYPE ? cMain.CommSetting.SettingStruct : cMain.StorageSetting.SettingStruct;
			}
			else
				Common.ShowErr(cSetting.GetError(Result));
			// Refreshes the channel row's settings text from the module after the change.
			if (DllType == cGroup.COMMCHAN_TYPE)
				Row.Cells[3].Value = cSetting.GetCommChanSettings();
		}

		public void btnSaveNetwork_Click(object sender, EventArgs e)
		{
			// Ends pending cell edits, so their CellEndEdit or CellValueChanged handlers write
			// into cGroup.Network before it is saved.
			dgvObjects.EndEdit();
			dgvDevices.EndEdit();
			cMain.SaveDeviceParameters();
			if (!cGroup.SaveNetwork())
				Common.ShowErr(cConst.ERROR_CAPTION);
		}

		// ------------------------------------------------------------------ Устройства и запросы

		private void tvDevices_AfterSelect(object sender, TreeViewEventArgs e)
		{
			Run(delegate { SelectTreeNode(e.Node); });
		}

		public void SelectTreeNode(TreeNode Node)
		{
			// Walks up to the node tagged DeviceTreeMainNodeTag. Section ends as that node's child
			// on the path, or null when the main node itself was clicked. Item stays the clicked
			// node.
			TreeNode Section = null, Item = Node;
			while (Node != null && !(Node.Tag is cSetting.DeviceTreeMainNodeTag))
			{
				Section = Node;
				Node = Node.Parent;
			}
			if (Node == null)
				return;

			cSetting.DeviceTreeMainNodeTag Tag = (cSetting.DeviceTreeMainNodeTag)Node.Tag;
			// ChangeActiveDevice may reset the network indexes, so they are saved first and
			// restored afterwards. This keeps the selected network device across tree clicks.
			int ObjIdx = cGroup.ActiveModule.ObjectIndex, DevIdx = cGroup.ActiveModule.DeviceIndex;
			cMain.ChangeActiveDevice(Tag.ModuleIndex, cGroup.ActiveModule.ModuleIdx);
			cGroup.ActiveModule.VersionIdx = Tag.VersionIndex;
			cGroup.ActiveModule.ObjectIndex = ObjIdx;
			cGroup.ActiveModule.DeviceIndex = DevIdx;
			TreeDeviceID = cSetting.DeviceDllList[Tag.ModuleIndex].Device[Tag.VersionIndex].ID;
			txtDevType.Text = cSetting.DeviceDllList[Tag.ModuleIndex].Device[Tag.VersionIndex].Desc;
			// For a string Tag such as "2,15", the item ID is 15. The part before the comma, 2,
			// indexes the section's Item array below.
			TreeItemID = Item.Tag is string ? int.Parse(((string)Item.Tag).Substring(((string)Item.Tag).IndexOf(",") + 1)) : -1;

			// Раздел страниц или группа в нём (не элемент ITEM_TYPE) - не страница: она не загружается
			int SectionIdx = Array.IndexOf(new string[] { cConst.ITEM_COMMAND_CAP, cConst.ITEM_CONFIG_CAP, cConst.ITEM_STATE_CAP,
				cConst.ITEM_DATA_CAP, cConst.ITEM_JOURNAL_CAP }, Section == null ? "" : Section.Text);
			if (SectionIdx >= 0 && !(Item.Tag is string && cSetting.DeviceDllList[Tag.ModuleIndex].Device[Tag.VersionIndex].Section[SectionIdx]
				.Item[int.Parse(((string)Item.Tag).Split(',')[0])].ItemType == cGroup.ITEM_TYPE))
			{
				cMain.SectionID = 0;
				ShowSection();
				return;
			}

			int Res = 0;
			// Result and saved values are keyed by the unique key of the device last focused in
			// the network grid.
			string Key = cMain.DeviceDesc.UniqueKey;
			switch (Section == null ? "" : Section.Text)
			{
				// The date-time section has no structure to load, so Res stays 0. The info section
				// loads by device only.
				case cConst.ITEM_DT_CAP:
					cMain.SectionID = cConst.SECTION_DT;
					cMain.LoadDateTimeFromFile(Key);
					break;
				case cConst.ITEM_INFO_CAP:
					cMain.SectionID = cConst.SECTION_INFO;
					Res = cMain.LoadInfoStruct(TreeDeviceID);
					cMain.LoadInfoFromFile(Key);
					break;
				case cConst.ITEM_COMMAND_CAP:
					cMain.SectionID = cConst.SECTION_CMD;
					Res = cMain.LoadCommandStruct(TreeDeviceID, TreeItemID);
					cMain.LoadCommandFromFile(Key);
					break;
				case cConst.ITEM_CONFIG_CAP:
					cMain.SectionID = cConst.SECTION_CONFIG;
					Res = cMain.LoadConfigStruct(TreeDeviceID, TreeItemID);
					cMain.LoadConfigFromFile(0, Key);
					break;
				case cConst.ITEM_STATE_CAP:
					cMain.SectionID = cConst.SECTION_STATE;
					Res = cMain.LoadStateStruct(TreeDeviceID, TreeItemID);
					cMain.LoadStateFromFile(0, Key);
					break;
				case cConst.ITEM_DATA_CAP:
					cMain.SectionID = cConst.SECTION_DATA;
					Res = cMain.LoadDataStruct(TreeDeviceID, TreeItemID);
					cMain.LoadDataFromFile(0, Key);
					break;
				case cConst.ITEM_JOURNAL_CAP:
					cMain.SectionID = cConst.SECTION_JOURNAL;
					Res = cMain.LoadJournalStruct(TreeDeviceID, TreeItemID);
					cMain.LoadJournalFromFile(Key);
					break;
			}
			// A load error is shown, but the section is still drawn.
			if (Res != 0)
				Common.ShowErr(cSetting.GetError(Res));
			ShowSection();
		}

		// Запрос по отмеченным устройствам; прогресс и отмена - ucProgress/ucProgress_m из cMain
		public void btnExecute_Click(object sender, EventArgs e)
		{
			// Commits a pending edit in dgvResult, so its setter updates cMain's structures before
			// the request reads them.
			dgvResult.EndEdit();
			// Maps the combo index back to a request number by skipping Wait. If Wait were 3,
			// index 2 gives 3, which becomes 4.
			int ReqType = cbRequest.SelectedIndex + 1;
			if (ReqType >= (int)cConst.RequestType.Wait)
				ReqType++;
			cMain.ExecuteRequest(ReqType, true);
			ShowResults();
		}

		public void ShowResults()
		{
			// Refreshes the device rows, e.g. error texts, and the current section after a
			// request.
			FillDevices();
			ShowSection();
			lbMonitor.Items.Clear();
			// Each line shows the time to milliseconds, the module, the action name and the bytes
			// as dash-separated hex (BitConverter's format), with nothing for null bytes, followed
			// by the description.
			foreach (cMain.MONITOR_PACKAGE p in cMain.MonitorPackage)
				lbMonitor.Items.Add(p.DT.ToString("HH:mm:ss.fff") + " " + p.ModuleName + " " + (cConst.cMONITOR)p.Action + " " +
					BitConverter.ToString(p.Value == null ? new byte[0] : p.Value) + " " + p.Description);
		}

		private static string DevCaption(int CaptionID)
		{
			// These captions come from the active device module, not from the main language file.
			return cSetting.GetCaption(cGroup.DEVICE_TYPE, cGroup.MAIN_DLL, CaptionID);
		}

		private void AddRow(object Check, string Name, object Value, Action<bool> SetCheck, Action<string> SetValue)
		{
			// A null setter makes its cell read-only. The Tag is set after the row is added, so an
			// event raised while the row is being added finds Tag null and is ignored.
			DataGridViewRow Row = dgvResult.Rows[dgvResult.Rows.Add(Check, Name, Value)];
			Row.Cells[0].ReadOnly = SetCheck == null;
			Row.Cells[2].ReadOnly = SetValue == null;
			Row.Tag = new object[] { SetCheck, SetValue };
		}

		private void dgvResult_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// Rows without setters, such as data and journal result rows, are skipped. Column 1,
			// the name, is never written back.
			if (e.RowIndex < 0 || dgvResult.Rows[e.RowIndex].Tag == null)
				return;
			object[] Set = (object[])dgvResult.Rows[e.RowIndex].Tag;
			object Value = dgvResult.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
			if (e.ColumnIndex == 0 && Set[0] != null)
				((Action<bool>)Set[0])(Convert.ToBoolean(Value));
			if (e.ColumnIndex == 2 && Set[1] != null)
				((Action<string>)Set[1])(Convert.ToString(Value));
		}

		// Раздел выбранного элемента дерева из структур cMain
		public void ShowSection()
		{
			// Each case copies its loop indexes into locals (I, G, P, V) because C# closures
			// capture the loop variable itself. Without the copies, every delegate would write to
			// the index past the end.
			dgvResult.Rows.Clear();
			switch (cMain.SectionID)
			{
				case cConst.SECTION_DT:
					AddRow(null, cConst.DEVICE_CAP, cMain.DT.stDevDT + " " + cMain.DT.stDevWD, null, null);
					AddRow(null, Caption(49), cMain.DT.stSysDT + " " + cMain.DT.stSysWD, null, null);
					AddRow(null, Caption(50), cMain.DT.stDiff, null, null);
					break;
				case cConst.SECTION_INFO:
					for (int i = 0; i < cMain.Info.Items.Length; i++)
					{
						int I = i;
						AddRow(cMain.Info.Items[i].State == 1, DevCaption(cMain.Info.Items[i].CaptionID), cMain.Info.Items[i].Description,
							delegate(bool c) { cMain.Info.Items[I].State = (byte)(c ? 1 : 0); }, delegate(string s) { cMain.Info.Items[I].Description = s; });
					}
					break;
				case cConst.SECTION_CMD:
					for (int i = 0; i < cMain.Command.Value.Length; i++)
					{
						int I = i;
						AddRow(null, DevCaption(cMain.Command.Value[i].CaptionID), cMain.Command.Value[i].Value,
							null, delegate(string s) { cMain.Command.Value[I].Value = s; });
					}
					break;
				case cConst.SECTION_CONFIG:
					for (int g = 0; g < cMain.Config.Group.Length; g++)
						for (int p = 0; p < cMain.Config.Group[g].Parameter.Length; p++)
							for (int v = 0; v < cMain.Config.Group[g].Parameter[p].Value.Length; v++)
							{
								int G = g, P = p, V = v;
								// One row is added per value, but the checkbox writes the
								// parameter-level State, so all value rows of one parameter share
								// that state.
								AddRow(cMain.Config.Group[g].Parameter[p].State == 1, DevCaption(cMain.Config.Group[g].CaptionID) + cConst.ACTION_PATH_SEPARATOR +
									DevCaption(cMain.Config.Group[g].Parameter[p].CaptionID), cMain.Config.Group[g].Parameter[p].Value[v].Value,
									delegate(bool c) { cMain.Config.Group[G].Parameter[P].State = (byte)(c ? 1 : 0); },
									delegate(string s) { cMain.Config.Group[G].Parameter[P].Value[V].Value = s; });
							}
					break;
				case cConst.SECTION_STATE:
					for (int g = 0; g < cMain.State.Group.Length; g++)
						for (int p = 0; p < cMain.State.Group[g].Parameter.Length; p++)
							for (int v = 0; v < cMain.State.Group[g].Parameter[p].Value.Length; v++)
							{
								int G = g, P = p;
								// State values are read-only. Only the Checked flag can be
								// changed.
								AddRow(cMain.State.Group[g].Parameter[p].Checked, DevCaption(cMain.State.Group[g].CaptionID) + cConst.ACTION_PATH_SEPARATOR +
									DevCaption(cMain.State.Group[g].Parameter[p].CaptionID), cMain.State.Group[g].Parameter[p].Value[v].Value,
									delegate(bool c) { cMain.State.Group[G].Parameter[P].Checked = c; }, null);
							}
					break;
				case cConst.SECTION_DATA:
					// Date rows parse their text with Common.DateTimeParse when edited.
					AddRow(null, Caption(47), cMain.Data.StartDT, null, delegate(string s) { cMain.Data.StartDT = Common.DateTimeParse(s); });
					AddRow(null, Caption(48), cMain.Data.EndDT, null, delegate(string s) { cMain.Data.EndDT = Common.DateTimeParse(s); });
					for (int i = 0; i < cMain.Data.AP.Length; i++)
					{
						int I = i;
						AddRow(cMain.Data.AP[i].Checked, DevCaption(cMain.Data.AP[i].CaptionID), "", delegate(bool c) { cMain.Data.AP[I].Checked = c; }, null);
					}
					for (int i = 0; i < cMain.Data.MC.Length; i++)
					{
						int I = i;
						AddRow(cMain.Data.MC[i].Checked, DevCaption(cMain.Data.MC[i].CaptionID), "", delegate(bool c) { cMain.Data.MC[I].Checked = c; }, null);
					}
					for (int i = 0; i < cMain.Data.Tariff.Length; i++)
					{
						int I = i;
						AddRow(cMain.Data.Tariff[i].Checked, DevCaption(cMain.Data.Tariff[i].CaptionID), "", delegate(bool c) { cMain.Data.Tariff[I].Checked = c; }, null);
					}
					AddDataResults();
					break;
				case cConst.SECTION_JOURNAL:
					AddRow(null, Caption(47), cMain.Journal.StartDT, null, delegate(string s) { cMain.Journal.StartDT = Common.DateTimeParse(s); });
					AddRow(null, Caption(48), cMain.Journal.EndDT, null, delegate(string s) { cMain.Journal.EndDT = Common.DateTimeParse(s); });
					for (int i = 0; i < cMain.Journal.Source.Length; i++)
					{
						int I = i;
						AddRow(cMain.Journal.Source[i].Checked, DevCaption(cMain.Journal.Source[i].CaptionID), "", delegate(bool c) { cMain.Journal.Source[I].Checked = c; }, null);
					}
					AddJournalResults();
					break;
			}
		}

		// Файл результатов страницы выбранного устройства, который пишет запрос (cMain.Data, cMain.Journal)
		private static string ResultFile(string Section, int ID)
		{
			// The same device key, section letter and ID always give the same file under the
			// active module's folder in TMP_FOLDER.
			return cMain.TMP_FOLDER + cGroup.ActiveModule.ModuleName + "\\" + cMain.CreateHashString(cMain.DeviceDesc.UniqueKey + Section + ID) + ".dss";
		}

		// Записи данных (FILE_DATA): время, канал, тариф и состояние, значение
		private unsafe void AddDataResults()
		{
			string FileName = ResultFile("D", cMain.Data.ID);
			if (!File.Exists(FileName))
				return;
			byte[] b = File.ReadAllBytes(FileName);
			// Reads each whole sizeof(FILE_DATA) block as one record and ignores a trailing
			// partial block. With 24-byte records, for example, a 50-byte file gives 2 records.
			fixed (byte* p = b)
				for (int k = 0; k + sizeof(cSetting.FILE_DATA) <= b.Length; k += sizeof(cSetting.FILE_DATA))
				{
					cSetting.FILE_DATA r = *(cSetting.FILE_DATA*)(p + k);
					// The row name is the date as dd.MM.yyyy HH:mm:ss, then the channel caption
					// and tariff caption found by ID, then the state. The value column holds the
					// record value.
					AddRow(null, string.Format("{0:00}.{1:00}.{2:0000} {3:00}:{4:00}:{5:00}", r.DDay, r.DMonth, r.DYear, r.DHour, r.DMin, r.DSec) +
						cConst.ACTION_PATH_SEPARATOR + DevCaption(Array.Find(cMain.Data.MC, m => m.ID == r.MCID).CaptionID) +
						cConst.ACTION_PATH_SEPARATOR + DevCaption(Array.Find(cMain.Data.Tariff, t => t.ID == r.TariffID).CaptionID) +
						cConst.ACTION_PATH_SEPARATOR + r.State, r.Value.ToString(), null, null);
				}
		}

		// События журнала: источник, время, число значений, затем тип просмотра и текст каждого значения
		private void AddJournalResults()
		{
			string FileName = ResultFile("J", cMain.Journal.ID);
			if (!File.Exists(FileName))
				return;
			string[] Lines = File.ReadAllLines(FileName);
			// A record takes 3 + 2n lines, where n is the count on its third line. With n = 2, for
			// example, the next record starts 7 lines on. The time line becomes the row name, and
			// the text lines (every second line from i + 4) are joined as the value.
			for (int i = 0; i + 2 < Lines.Length; i += 3 + 2 * int.Parse(Lines[i + 2]))
			{
				List<string> Values = new List<string>();
				for (int v = 0; v < int.Parse(Lines[i + 2]); v++)
					Values.Add(Lines[i + 4 + 2 * v]);
				AddRow(null, Lines[i + 1], string.Join(cConst.ACTION_PATH_SEPARATOR, Values.ToArray()), null, null);
			}
		}

		// ------------------------------------------------------------------ Задания

		public void btnLoadTasks_Click(object sender, EventArgs e)
		{
			// Loads the task list for the type in txtDevType. The list box is rebuilt from
			// cTask.Tasks, so item i is Tasks[i].
			cTask.LoadTaskListFromFiles(txtDevType.Text);
			lbTasks.Items.Clear();
			foreach (cTask.TASK_DESC t in cTask.Tasks)
				lbTasks.Items.Add(t.Caption);
			cTask.ResetActiveTaskSetting();
			FillActions();
		}

		private void lbTasks_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Loads the selected task's setting into the active task before its actions are
			// listed.
			if (lbTasks.SelectedIndex >= 0)
				cTask.LoadTaskSettingFromFile(txtDevType.Text, lbTasks.SelectedIndex, false, "");
			FillActions();
		}

		public void SelectTask(uint TaskID)
		{
			// Reloads the list, then selects the task with this ID. Selecting it raises
			// lbTasks_SelectedIndexChanged, which loads that task. If the ID is not found, nothing
			// is selected.
			btnLoadTasks_Click(null, null);
			for (int i = 0; i < cTask.Tasks.Length; i++)
				if (cTask.Tasks[i].ID == TaskID)
					lbTasks.SelectedIndex = i;
		}

		public void btnNewTask_Click(object sender, EventArgs e)
		{
			// The new task becomes ActiveTask, and its ID is used to reselect it in the reloaded
			// list.
			if (cTask.AddNewTask(txtDevType.Text, txtCaption.Text))
				SelectTask(cTask.ActiveTask.Desc.ID);
		}

		public void btnDeleteTask_Click(object sender, EventArgs e)
		{
			if (lbTasks.SelectedIndex >= 0)
				cTask.DeleteTask(cTask.Tasks[lbTasks.SelectedIndex].FileName);
			// The list is reloaded even when nothing was selected.
			btnLoadTasks_Click(null, null);
		}

		public void btnSaveTask_Click(object sender, EventArgs e)
		{
			// After a successful save, the task is reselected, which loads it back from its file.
			if (cTask.SaveTaskSettingToFile(txtDevType.Text, cTask.ActiveTask.Desc.FileName))
				SelectTask(cTask.ActiveTask.Desc.ID);
		}

		public void btnExecuteTask_Click(object sender, EventArgs e)
		{
			// Runs the selected task, then shows results as after a single request.
			if (lbTasks.SelectedIndex >= 0)
				cTask.ExecuteTask(txtDevType.Text, lbTasks.SelectedIndex, true);
			ShowResults();
		}

		// Действия задания по очереди выполнения (QUEUE_ACTION_DESC: тип, индекс, очередь)
		private static Array[] TaskActions()
		{
			// Element t holds the actions of type t + 1, in TASK_ACTION_TYPE order. These are the
			// task's own arrays, so SetValue on them changes ActiveTask.
			return new Array[] { cTask.ActiveTask.Actions.Session, cTask.ActiveTask.Actions.DT, cTask.ActiveTask.Actions.Info,
				cTask.ActiveTask.Actions.Command, cTask.ActiveTask.Actions.Config, cTask.ActiveTask.Actions.State,
				cTask.ActiveTask.Actions.Data, cTask.ActiveTask.Actions.Journal };
		}

		public void FillActions()
		{
			Array[] Actions = TaskActions();
			List<string> Captions = new List<string>();

			ActionQueue.Clear();
			// Each action's ActionDesc field is read by reflection, since the eight action arrays
			// have different element types.
			for (int t = 0; t < Actions.Length; t++)
				for (int i = 0; i < Actions[t].Length; i++)
				{
					object Action = Actions[t].GetValue(i);
					cTask.TASK_ACTION_DESC d = (cTask.TASK_ACTION_DESC)Action.GetType().GetField("ActionDesc").GetValue(Action);
					cTask.QUEUE_ACTION_DESC q = new cTask.QUEUE_ACTION_DESC();
					q.ActionType = (byte)(t + 1);
					q.ActionIndex = i;
					q.Reserved = d.Queue;
					int k = 0;
					// Inserts after every entry whose queue is not higher, which gives a stable
					// sort by Queue. Queues 2 (session), 1 (info) and 2 (config), for example,
					// give info, session, config. Reserved holds the queue number only inside this
					// list.
					while (k < ActionQueue.Count && ActionQueue[k].Reserved <= q.Reserved)
						k++;
					ActionQueue.Insert(k, q);
					Captions.Insert(k, d.Caption + " (" + cbActionType.Items[t] + ")");
				}
			lbActions.Items.Clear();
			lbActions.Items.AddRange(Captions.ToArray());
		}

		// Тип выполнения выбранного действия (ActionDesc.ExecuteType), сохраняется с заданием
		private void lbActions_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lbActions.SelectedIndex >= 0)
				cbExecuteType.SelectedIndex = ActionDesc(lbActions.SelectedIndex, -1).ExecuteType;
		}

		public void cbExecuteType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lbActions.SelectedIndex >= 0 && cbExecuteType.SelectedIndex >= 0)
				ActionDesc(lbActions.SelectedIndex, cbExecuteType.SelectedIndex);
		}

		private cTask.TASK_ACTION_DESC ActionDesc(int Index, int ExecuteType)
		{
			// GetValue returns the element boxed if it is a value type. Field.SetValue changes
			// that object, and Actions.SetValue stores it back in the array, so the change reaches
			// ActiveTask either way.
			Array Actions = TaskActions()[ActionQueue[Index].ActionType - 1];
			object Action = Actions.GetValue(ActionQueue[Index].ActionIndex);
			System.Reflection.FieldInfo Field = Action.GetType().GetField("ActionDesc");
			cTask.TASK_ACTION_DESC d = (cTask.TASK_ACTION_DESC)Field.GetValue(Action);
			if (ExecuteType >= 0)
			{
				d.ExecuteType = (byte)ExecuteType;
				Field.SetValue(Action, d);
				Actions.SetValue(Action, ActionQueue[Index].ActionIndex);
			}
			return d;
		}

		public void btnAddAction_Click(object sender, EventArgs e)
		{
			// The action type is the combo index + 1, and the action uses the device and item last
			// chosen in the tree, along with the selected node's path.
			cTask.AddNewTaskAction(txtCaption.Text, (byte)(cbActionType.SelectedIndex + 1), TreeDeviceID, TreeItemID,
				tvDevices.SelectedNode == null ? "" : tvDevices.SelectedNode.FullPath);
			FillActions();
		}

		public void btnDeleteAction_Click(object sender, EventArgs e)
		{
			if (lbActions.SelectedIndex >= 0)
				cTask.DeleteTaskAction(ActionQueue[lbActions.SelectedIndex].ActionType, ActionQueue[lbActions.SelectedIndex].ActionIndex);
			FillActions();
		}

		public void btnUp_Click(object sender, EventArgs e)
		{
			MoveAction(-1);
		}

		public void btnDown_Click(object sender, EventArgs e)
		{
			MoveAction(1);
		}

		private void MoveAction(int Step)
		{
			int i = lbActions.SelectedIndex;
			// Returns at either end, so the first item cannot move up and the last cannot move
			// down.
			if (i < 0 || i + Step < 0 || i + Step >= ActionQueue.Count)
				return;
			// Swaps the two neighbours' queue places, then rebuilds the list and keeps the moved
			// action selected at its new position.
			cTask.ChangeActionQueue(ActionQueue[i], ActionQueue[i + Step]);
			FillActions();
			lbActions.SelectedIndex = i + Step;
		}
	}
}
