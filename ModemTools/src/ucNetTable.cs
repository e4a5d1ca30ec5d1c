/*
 * Shows a modem's network node table in a grid and turns toolbar clicks into modem operations.
 * Each action resets the shared fMain.ModemOps, marks entries in its Operations array with
 * ExecuteFl, an operation type and the NetTable visual target, then calls Device.ExecuteModemCmd
 * with either the number of selected nodes or -1. Results come back through the static SetNet,
 * which needs rfNetTable to have been set in Load, and are marshalled onto the UI thread before
 * their rows are copied into DataTableNet, the grid's data source. The nodes-per-pack and
 * test-byte values are read from and written back to fMain.Settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Export;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;

using DevExpress.XtraBars;



namespace ModemTools
{
    public partial class ucNetTable : UserControl
    {
        /// <summary>
        /// Russian captions for the toolbar; Load assigns some of them to the bar items, replacing
        /// the placeholder captions set in the designer.
        /// </summary>
        protected const string CstrNetDevice = "Модем";
        protected const string CstrReadNetNodes = "Считать узлы сети";
        protected const string CstrPlugAndPlay = "Выполнить Plug And Play всей сети";
        protected const string CstrPnpSelected = "Выполнить Plug And Play для выбранных узлов";
        protected const string CstrCommunicationTest = "Тест связи";
        protected const string CstrDelModemNodes = "Удалить все узлы сети";
        protected const string CstrNodesNetTransferByModem = "Перевести выбранные узлы на частоту и в подсеть модема";
        protected const string CstrNodesNetTransferByUsbStick = "Перевести выбранные узлы на частоту и в подсеть модема";
        protected const string CstrReadRote = "Определить маршруты выделенных узлов";
        protected const string CstrNetDb = "База данных";
        protected const string CstrAddMeterAndModuleToNetDb = "Добавить выделенные узлы";
        protected const string CstrChangeNetNode = "Изменить выделенные узлы";
        protected const string CstrDeleteNetNode = "Удалить выделенные узлы";
        protected const string CstrRefreshNetNodes = "Обновить";
        protected const string CstrSettings = "Настройки";
        protected const string CstrNodesInPack = "Число узлов в пакете";
        protected const string CstrPnpSettings = "Параметры Plug And Play";
        protected const string CstrTestBytesN = "Количество тестовых байт";
        protected const string CstrUsbStickPars = "Параметры USB-Stick";
        protected const string CstrErrNoSelectedNetNodes = "Для выполнения операции необходимо выбрать хотя бы один узел сети.";
        protected const string CstrDelNetNodesMessageBoxCaption = "Удаление узлов сети";
        protected const string CstrDelNetNodesRequest = "Вы действительно хотите удалить выделенные узлы сети (в количестве ";
        protected const string CstrDelNetNodesRequestEnd = ")?";
        protected const string CstrUsbStick = "USB-Stick";
        protected const string CstrUsbNetNodesTransfer = "Перевести в другую подсеть";
        protected const string CstrReadNodePars = "Тест связи";
        protected const string CstrTable = "Таблица";
        protected const string CstrNetTableAddNodes = "Добавить новые узлы сети";
        protected const string CstrNetExportToExcel = "Экспорт в Excel (*xlsx)";
        protected const string CstrTableClear = "Очистить";
        protected const string CstrOperations = "Операции";
        protected const string CstrExecOper = "Для выполнения операции ";
        protected const string CstrErNoPar = "Для выполнения операции необходимо указать значение параметра";
        protected const string CstrNetTableEmpty = "";

        /// <summary>
        /// Static pointer to the live control, set in Load; SetNet goes through it, so results must
        /// not be delivered before the control has loaded.
        /// </summary>
        public static ucNetTable rfNetTable = null;
        /// <summary>
        /// One service object shared by the whole process; it keeps its own DataTableNet and
        /// receives the Plug and Play parameters and node list from ExecutePnp.
        /// </summary>
        public static ServiceCE831 ServiceCE831obj = new ServiceCE831();
        /// <summary>
        /// Table bound to the grid: its columns are created by Cstr.DataTableNetSetColumns in
        /// LoadInitNet, and its rows are replaced by SetNetDataTableMethod.
        /// </summary>
        protected DataTable DataTableNet = new DataTable();

        /// <summary>
        /// Caps the test-byte text at three characters, so at most 999 can be typed before the
        /// change handler clamps it to 180.
        /// </summary>
        const int TestBytesMaxLen = 3;

        //--------------------------------------
        public ucNetTable()
        {
            InitializeComponent();
        }

        //--------------------------------------
        private void ucNetTable_Load(object sender, EventArgs e)
        {
            // Registers this instance for the static SetNet before any operation can be started
            // from the toolbar.
            rfNetTable = this;

            // Row multiselection lets several ModuleId values be collected for per-node
            // operations; editing is disabled, so the grid only displays results.
            GridView_NetTable.OptionsSelection.MultiSelect = true;
            GridView_NetTable.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
            GridView_NetTable.OptionsBehavior.Editable = false;

            Bsi_Operations.Caption = CstrOperations;
            Bbi_ReadNodes.Caption = CstrReadNetNodes;
            Bbi_PnpSelectedNodes.Caption = CstrPnpSelected;
            Bbi_PlugAndPlay.Caption = CstrPlugAndPlay;
            Bbi_CommunicationTest.Caption = CstrCommunicationTest;
            Bbi_DelAllModemNodes.Caption = CstrDelModemNodes;
            Bbi_NodesNetTransfer.Caption = CstrNodesNetTransferByModem;
            Bbi_ReadRote.Caption = CstrReadRote;

            Bsi_Options.Caption = CstrSettings;
            Bbi_PnpSettings.Caption = CstrPnpSettings;
            Bei_TestBytesN.Caption = CstrTestBytesN;
            Bei_NodesInPack.Caption = CstrNodesInPack;
            // With the text box hidden, the pack size changes only through the spin buttons and
            // stays within 2..10.
            RepSpinEdit_NodesInPack.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            RepSpinEdit_NodesInPack.MinValue = 2;
            RepSpinEdit_NodesInPack.MaxValue = 10;
            RepSpinEdit_NodesInPack.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            RepSpinEdit_NodesInPack.Mask.EditMask = "d";
            RepTe_TestBytesN.MaxLength = TestBytesMaxLen;
            
            Bsi_Table.Caption = CstrTable;
            Bbi_ExportToExcel.Caption = CstrNetExportToExcel;
            
            SetSettings();
            LoadInitNet();
        }

        //--------------------------------------
        private void LoadInitNet()
        {
            // The service is activated before the columns are built; the width settings below
            // index columns 0 and 2, so the column setup must create at least three columns.
            ServiceCE831obj.OnActivateInitNet();

            Cstr.DataTableNetSetColumns(ref DataTableNet);
            Grid_NetTable.DataSource = DataTableNet;
            GridView_NetTable.Columns[0].Width = 20;
            GridView_NetTable.Columns[2].Width = 35;
        }
        //--------------------------------------
        public void SetSettings()
        {
            // Without loaded settings the editors fall back to 10 nodes per pack and 180 test
            // bytes, the same 180 ceiling the change handler enforces.
            if (fMain.Settings != null)
            {
                Bei_NodesInPack.EditValue = fMain.Settings.NodesInPack;
                Bei_TestBytesN.EditValue = fMain.Settings.TestBytesN;
            }
            else
            {
                Bei_NodesInPack.EditValue = (byte)10;
                Bei_TestBytesN.EditValue = (byte)180;
            }
        }

        //--------------------------------------
        private void Bbi_PnpOptions_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The settings' PnpExecutePars is passed by ref so the dialog can change the
            // parameters that ExecutePnp later sends; the dialog is disposed as soon as it closes.
            PnpParams pars = new PnpParams(ref fMain.Settings.PnpExecutePars);
            pars.ShowDialog();
            pars.Dispose();
        }
        private void Bei_TestBytesN_EditValueChanged(object sender, EventArgs e)
        {
            // Normalizes the entry into 1..180: empty or "0" becomes "1", text that is not an
            // unsigned number (for example "-5") becomes "180", and a parsed value above 180 (for
            // example "250") becomes "180"; values such as "42" are kept.
            if((Bei_TestBytesN.EditValue.ToString() == "") || 
               (Bei_TestBytesN.EditValue.ToString() == "0"))
                Bei_TestBytesN.EditValue = ((byte)1).ToString();
            else
            {
                uint valInt;
                if (!uint.TryParse(Bei_TestBytesN.EditValue.ToString(), out valInt)) 
                    Bei_TestBytesN.EditValue = ((byte)180).ToString();
                else
                    if (valInt > 180) Bei_TestBytesN.EditValue = ((byte)180).ToString();
            }
            // Convert.ToInt32 accepts both the string written above and the byte placed by
            // SetSettings.
            fMain.Settings.TestBytesN = Convert.ToInt32(Bei_TestBytesN.EditValue);
        }

        /// <summary>
        /// Entry point for code outside the control; it forwards the table to the instance
        /// registered in Load.
        /// </summary>
        public static void SetNet(DataTable netData)
        {
            rfNetTable.SetNetDataTable(netData);
        }
        /// <summary>
        /// Holds the newest source table between SetNetDataTable and SetNetDataTableMethod, because
        /// the copy may run later on the UI thread.
        /// </summary>
        protected DataTable ModelsDataTableNet;
        protected void SetNetDataTable(DataTable netData)
        {
            ModelsDataTableNet = netData;

            // Invoke is synchronous, so a background caller waits until the rows have been copied
            // on the UI thread.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                {
                    SetNetDataTableMethod();
                }
                ));
            }
            else
            {
                SetNetDataTableMethod();
            }
        }

        protected void SetNetDataTableMethod()
        {
            // Rows are rebuilt from scratch, copying ten named columns one by one; the source
            // table must contain all of them, and an empty source leaves the grid empty.
            DataTableNet.Rows.Clear();
            for (int i = 0; i < ModelsDataTableNet.Rows.Count; i++)
            {
                DataRow dr = DataTableNet.NewRow();
                dr["Number"] = ModelsDataTableNet.Rows[i]["Number"];
                dr["ModuleId"] = ModelsDataTableNet.Rows[i]["ModuleId"];
                dr["RoutingLevel"] = ModelsDataTableNet.Rows[i]["RoutingLevel"];
                dr["MeterFucNum"] = ModelsDataTableNet.Rows[i]["MeterFucNum"];
                dr["MeterAddress"] = ModelsDataTableNet.Rows[i]["MeterAddress"];
                dr["MeterType"] = ModelsDataTableNet.Rows[i]["MeterType"];
                dr["Net"] = ModelsDataTableNet.Rows[i]["Net"];
                dr["Frequency"] = ModelsDataTableNet.Rows[i]["Frequency"];
                dr["MeterRote"] = ModelsDataTableNet.Rows[i]["MeterRote"];
                dr["CommunicationTest"] = ModelsDataTableNet.Rows[i]["CommunicationTest"];
                DataTableNet.Rows.Add(dr);
            }

            // Points the grid at the same DataTableNet again once its rows have been replaced.
            Grid_NetTable.DataSource = DataTableNet;
        }

        //---------------------------------------
        private void Bbi_ReadNodes_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // ReadNetNodes only prepares the operations; the modem command is sent only when
                // its checks pass.
                if (!ReadNetNodes())
                    return;

                Device.ExecuteModemCmd(-1);
            }
            catch (Exception ex) { Main.ExceptionCommonProc(ex); }
        }

        public void SetModemVisual()
        {
        
        }

        //---------------------------------------
        private bool ReadNetNodes()
        {
            // The pack size must be present and convertible to a byte; otherwise an error is shown
            // and the operation state is left untouched.
            if ((Bei_NodesInPack.EditValue == null) || (Bei_NodesInPack.EditValue.ToString() == ""))
            {
                Main.ShowErr(CstrErNoPar);
                return false;
            }
            try { Convert.ToByte(Bei_NodesInPack.EditValue); }
            catch { Main.ShowErr(CstrErNoPar); return false; }

            // Clears the grid, resets every operation, then marks three: the self-id parameter
            // carrying the pack size in Val, the net table read and the product number read, all
            // reporting to the net table.
            DataTableNet.Rows.Clear();

            fMain.ModemOps.Reset();
            ModemPar ipar = fMain.ModemOps.Operations[(int)ModemParEn.NM_NM_Param_CE831_Id_Self];
            ipar.ExecuteFl = true;
            ipar.Val = Convert.ToUInt32(Bei_NodesInPack.EditValue);
            ipar.SetVisual = SetDataVisual.NetTable;

            ModemPar opar = fMain.ModemOps.Operations[(int)ModemParEn.NM_RT_NetTable];
            opar.OperType = OPER_TYPE.READ;
            opar.ExecuteFl = true;
            opar.SetVisual = SetDataVisual.NetTable;

            ModemPar qpar = fMain.ModemOps.Operations[(int)ModemParEn.RT_Product_Number_ID];
            qpar.OperType = OPER_TYPE.READ;
            qpar.ExecuteFl = true;
            qpar.SetVisual = SetDataVisual.NetTable;

            return true;
        }

        //--------------------------------------
        private void Bbi_DelAllModemNodes_ItemClick(object sender, ItemClickEventArgs e)
        {
            try { DelAllModemNodes(); }
            catch (Exception ex) { Main.ExceptionCommonProc(ex); }
        }
        private void DelAllModemNodes()
        {
            // Local rows are cleared first, then only the delete-net-table operation is marked and
            // sent with -1.
            DataTableNet.Rows.Clear();
            fMain.ModemOps.Reset();
            fMain.ModemOps.Operations[(int)ModemParEn.NM_RT_DelNetTable].ExecuteFl = true;
            Device.ExecuteModemCmd(-1);
        }

        //--------------------------------
        private void Bbi_CommunicationTest_ItemClick(object sender, ItemClickEventArgs e)
        {
            try { ExecuteCommunicationTest(); }
            catch (Exception ex) { Main.ExceptionCommonProc(ex); }
        }

        protected void ExecuteCommunicationTest()
        {
            // With no selection the method returns after the helper's error message; otherwise the
            // test receives the ModuleIds and the byte count as a string, and CheckNodesTest sees
            // the prepared operations before the command is sent with the node count.
            List<string> modulesIds = new List<string>();
            if (!GetSelectedNetModulesIds(ref modulesIds))
                return;

            fMain.ModemOps.Reset();
            fMain.ModemOps.Operations[(int)ModemParEn.Net_CommunicationTest].OperType = OPER_TYPE.EXECUTE;
            fMain.ModemOps.Operations[(int)ModemParEn.Net_CommunicationTest].StrList = modulesIds;
            fMain.ModemOps.Operations[(int)ModemParEn.Net_CommunicationTest].StrVal1 = fMain.Settings.TestBytesN.ToString();
            fMain.ModemOps.Operations[(int)ModemParEn.Net_CommunicationTest].SetVisual = SetDataVisual.NetTable;
            fMain.ModemOps.Operations[(int)ModemParEn.Net_CommunicationTest].ExecuteFl = true;
            ServiceCE831obj.CheckNodesTest(fMain.ModemOps);
            Device.ExecuteModemCmd(modulesIds.Count());
        }

        protected bool GetSelectedNetModulesIds(ref List<string> modulesIds)
        {
            // Returns false and shows an error when no rows are selected; otherwise replaces the
            // caller's list with each selected row's ModuleId in the order GetSelectedRows returns
            // them.
            int[] selectedIndexes = GridView_NetTable.GetSelectedRows();
            if ((selectedIndexes == null) || (selectedIndexes.Count() <= 0))
            {
                Main.ShowErr(CstrErrNoSelectedNetNodes);
                return false;
            }

            modulesIds = new List<string>();
            for (int i = 0; i < selectedIndexes.Count(); i++)
                modulesIds.Add(GridView_NetTable.GetRowCellValue(selectedIndexes[i], "ModuleId").ToString());

            return true;
        }

        //--------------------------------
        private void Bbi_ReadRote_ItemClick(object sender, ItemClickEventArgs e)
        {
            try { ReadRotes(); }
            catch (Exception ex) { Main.ExceptionCommonProc(ex); }
        }

        protected void ReadRotes()
        {
            // Reset runs before the selection check, so with no rows selected the operations are
            // left cleared and nothing is sent.
            fMain.ModemOps.Reset();
            ModemPar opar = fMain.ModemOps.Operations[(int)ModemParEn.Net_ReadRote];
            opar.StrList = new List<string>();
            if (!GetSelectedNetModulesIds(ref opar.StrList))
                return;

            opar.OperType = OPER_TYPE.READ;
            opar.ExecuteFl = true;
            opar.SetVisual = SetDataVisual.NetTable;
            // The count passed is the number of selected nodes, for example 3 when three rows are
            // highlighted.
            Device.ExecuteModemCmd(opar.StrList.Count());
        }

        //--------------------------------
        private void Bbi_PlugAndPlay_ItemClick(object sender, ItemClickEventArgs e)
        {
            try { ExecutePnp(); }
            catch (Exception ex) { Main.ExceptionCommonProc(ex); }
        }

        private void Bbi_PnpSelectedNodes_ItemClick(object sender, ItemClickEventArgs e)
        {
            try { ExecutePnpSelected(); }
            catch (Exception ex) { Main.ExceptionCommonProc(ex); }
        }

        /// <summary>
        /// The whole-network run first applies ReadNetNodes' setup, which resets the operations,
        /// and then adds Plug and Play on top, so one ExecuteModemCmd carries both the node read
        /// and Plug and Play.
        /// </summary>
        protected void ExecutePnp()
        {
            if (!ReadNetNodes()) 
                return;
            ExecutePnp(fMain.Settings.PnpExecutePars, fMain.ModemOps, null);
            Device.ExecuteModemCmd(-1);
        }

        protected void ExecutePnpSelected()
        {
            // Only the Plug and Play operation is queued here; unlike the whole-network run, no
            // node-table read is added.
            int[] selectedIndexes = GridView_NetTable.GetSelectedRows();
            if ((selectedIndexes == null) || (selectedIndexes.Count() <= 0))
            {
                Main.ShowErr(CstrErrNoSelectedNetNodes);
                return;
            }

            List<string> selectedModulesIds = new List<string>();
            for (int i = 0; i < selectedIndexes.Count(); i++)
                selectedModulesIds.Add(GridView_NetTable.GetRowCellValue(selectedIndexes[i], "ModuleId").ToString());
            
            fMain.ModemOps.Reset();
            ExecutePnp(fMain.Settings.PnpExecutePars, fMain.ModemOps, selectedModulesIds);
            Device.ExecuteModemCmd(selectedModulesIds.Count);
        }

        protected void ExecutePnp(PnpExecuteParams pars, ModemOperations modemOps, List<string> modulesIds)
        {
            // For each selected node found in the service's table (a negative index is skipped),
            // MeterType and CommunicationTest are blanked; the meter number and address are
            // blanked only when the parameters ask for them to be read again. The edited table is
            // then pushed to the grid.
            if (modulesIds != null) // pnp для выбранных узлов
            {
                for (int i = 0; i < modulesIds.Count; i++)
                {
                    int ii = ServiceCE831obj.GetNodeTableIndex(modulesIds[i]);
                    if (ii >= 0)
                    {
                        ServiceCE831obj.DataTableNet.Rows[ii]["MeterType"] = "";
                        if (pars.ReadMeterFacNum)
                            ServiceCE831obj.DataTableNet.Rows[ii]["MeterFucNum"] = "";
                        if(pars.ReadMeterAddress)
                            ServiceCE831obj.DataTableNet.Rows[ii]["MeterAddress"] = "";
                        ServiceCE831obj.DataTableNet.Rows[ii]["CommunicationTest"] = "";
                    }
                }
                SetNet(ServiceCE831obj.DataTableNet);
            }
            // The same Plug and Play operation serves both runs; which nodes it covers is given to
            // the service below.
            modemOps.Operations[(int)ModemParEn.Net_Plug_And_Play].OperType = OPER_TYPE.EXECUTE;
            modemOps.Operations[(int)ModemParEn.Net_Plug_And_Play].PnpPars = pars;
            modemOps.Operations[(int)ModemParEn.Net_Plug_And_Play].ExecuteFl = true;

            // The service receives the parameters and the node list, which is null for a
            // whole-network run.
            ServiceCE831obj.PnpParams = pars;
            ServiceCE831obj.PnpModulesIds = modulesIds;
        }

        private void ucNetTable_Resize(object sender, EventArgs e)
        {
        }

        //--------------------------------
        private void Bbi_ExportToExcel_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The suggested file name ends with today's date in the current culture's short
            // format.
            try { ExportToExcel(Grid_NetTable, "Радиомодем СЕ831 Таблица сети " + DateTime.Today.ToShortDateString()); }
            catch (Exception exc) { Main.ExceptionCommonProc(exc); }
        }

        private void ExportToExcel(GridControl gridControl, string fileName = "")
        {
            // CreatePrompt asks before creating a file that does not yet exist; a cancelled dialog
            // returns without writing anything.
            SaveFileDialog SaveFileDialog = new SaveFileDialog
            {
                Filter = "Excel files (*.xlsx)|*.xlsx",
                FilterIndex = 0,
                RestoreDirectory = true,
                CreatePrompt = true,
                Title = "Экспорт в файл Excel 2007 (и выше)",
                FileName = fileName
            };

            if (SaveFileDialog.ShowDialog() != DialogResult.OK)
                return;

            // WYSIWYG export writes the grid as it is shown; a failure such as a locked file is
            // reported in a message box and not rethrown.
            try { gridControl.ExportToXlsx(SaveFileDialog.FileName, new XlsxExportOptionsEx { ExportType = ExportType.WYSIWYG }); }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Невозможно сохранить в файл " + SaveFileDialog.FileName + Environment.NewLine + "Возможно он занят другим приложением!" + Environment.NewLine + "Подробности: " + ex.Message, "ВНИМАНИЕ!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //--------------------------------------
        private void Bbi_NodesNetTransfer_ItemClick(object sender, ItemClickEventArgs e)
        {
            try { NodesTransferByModem(); }
            catch (Exception ex) { Main.ExceptionCommonProc(ex); }
        }

        protected void NodesTransferByModem()
        {
            // Reset comes before the selection check, so an empty selection leaves the operations
            // cleared and sends nothing.
            fMain.ModemOps.Reset();
            ModemPar opar = fMain.ModemOps.Operations[(int)ModemParEn.Net_Command];
            opar.StrList = new List<string>();
            if (!GetSelectedNetModulesIds(ref opar.StrList)) 
                return;
            // The selected ids are kept both as the list and as the Strs array; CheckNodesTest
            // sees the operations before the command is sent with -1.
            opar.Strs = opar.StrList.ToArray();
            opar.SetVisual = SetDataVisual.NetTable;
            opar.OperType = OPER_TYPE.EXECUTE;
            opar.ExecuteFl = true;
            ServiceCE831obj.CheckNodesTest(fMain.ModemOps);
            Device.ExecuteModemCmd(-1);
        }

    //----------------------------------
    }
}
