namespace ModemTools
{
    partial class ucNetTable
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucNetTable));
            this.P_NetTable = new DevExpress.XtraEditors.PanelControl();
            this.Grid_NetTable = new DevExpress.XtraGrid.GridControl();
            this.GridView_NetTable = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.barManagerMain = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.Bsi_Operations = new DevExpress.XtraBars.BarSubItem();
            this.Bbi_ReadNodes = new DevExpress.XtraBars.BarButtonItem();
            this.Bbi_PnpSelectedNodes = new DevExpress.XtraBars.BarButtonItem();
            this.Bbi_PlugAndPlay = new DevExpress.XtraBars.BarButtonItem();
            this.Bbi_CommunicationTest = new DevExpress.XtraBars.BarButtonItem();
            this.Bbi_DelAllModemNodes = new DevExpress.XtraBars.BarButtonItem();
            this.Bbi_NodesNetTransfer = new DevExpress.XtraBars.BarButtonItem();
            this.Bbi_ReadRote = new DevExpress.XtraBars.BarButtonItem();
            this.Bsi_Options = new DevExpress.XtraBars.BarSubItem();
            this.Bei_NodesInPack = new DevExpress.XtraBars.BarEditItem();
            this.RepSpinEdit_NodesInPack = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.Bei_TestBytesN = new DevExpress.XtraBars.BarEditItem();
            this.RepTe_TestBytesN = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.Bbi_PnpSettings = new DevExpress.XtraBars.BarButtonItem();
            this.Bsi_Table = new DevExpress.XtraBars.BarSubItem();
            this.Bbi_ExportToExcel = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imageCollection_Images16 = new DevExpress.Utils.ImageCollection(this.components);
            this.imageCollection_Images32 = new DevExpress.Utils.ImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.P_NetTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid_NetTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridView_NetTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RepSpinEdit_NodesInPack)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RepTe_TestBytesN)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection_Images16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection_Images32)).BeginInit();
            this.SuspendLayout();
            // 
            // P_NetTable
            // 
            this.P_NetTable.Controls.Add(this.Grid_NetTable);
            this.P_NetTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.P_NetTable.Location = new System.Drawing.Point(0, 0);
            this.P_NetTable.Name = "P_NetTable";
            this.P_NetTable.Size = new System.Drawing.Size(927, 644);
            this.P_NetTable.TabIndex = 0;
            // 
            // Grid_NetTable
            // 
            this.Grid_NetTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid_NetTable.Location = new System.Drawing.Point(2, 2);
            this.Grid_NetTable.MainView = this.GridView_NetTable;
            this.Grid_NetTable.MenuManager = this.barManagerMain;
            this.Grid_NetTable.Name = "Grid_NetTable";
            this.Grid_NetTable.Size = new System.Drawing.Size(923, 640);
            this.Grid_NetTable.TabIndex = 0;
            this.Grid_NetTable.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.GridView_NetTable});
            // 
            // GridView_NetTable
            // 
            this.GridView_NetTable.GridControl = this.Grid_NetTable;
            this.GridView_NetTable.Name = "GridView_NetTable";
            // 
            // barManagerMain
            // 
            this.barManagerMain.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManagerMain.DockControls.Add(this.barDockControlTop);
            this.barManagerMain.DockControls.Add(this.barDockControlBottom);
            this.barManagerMain.DockControls.Add(this.barDockControlLeft);
            this.barManagerMain.DockControls.Add(this.barDockControlRight);
            this.barManagerMain.Form = this;
            this.barManagerMain.Images = this.imageCollection_Images16;
            this.barManagerMain.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.Bsi_Operations,
            this.Bsi_Options,
            this.Bbi_ReadNodes,
            this.Bbi_PnpSelectedNodes,
            this.Bbi_PlugAndPlay,
            this.Bbi_CommunicationTest,
            this.Bei_NodesInPack,
            this.Bei_TestBytesN,
            this.Bbi_PnpSettings,
            this.Bbi_DelAllModemNodes,
            this.Bbi_NodesNetTransfer,
            this.Bbi_ReadRote,
            this.Bsi_Table,
            this.Bbi_ExportToExcel});
            this.barManagerMain.LargeImages = this.imageCollection_Images32;
            this.barManagerMain.MaxItemId = 14;
            this.barManagerMain.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.RepSpinEdit_NodesInPack,
            this.RepTe_TestBytesN});
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.Bsi_Operations),
            new DevExpress.XtraBars.LinkPersistInfo(this.Bsi_Options),
            new DevExpress.XtraBars.LinkPersistInfo(this.Bsi_Table)});
            this.bar1.OptionsBar.MultiLine = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Tools";
            // 
            // Bsi_Operations
            // 
            this.Bsi_Operations.Caption = "Bsi_Operations";
            this.Bsi_Operations.Id = 0;
            this.Bsi_Operations.ImageOptions.ImageIndex = 3;
            this.Bsi_Operations.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.Bbi_ReadNodes),
            new DevExpress.XtraBars.LinkPersistInfo(this.Bbi_PnpSelectedNodes),
            new DevExpress.XtraBars.LinkPersistInfo(this.Bbi_PlugAndPlay),
            new DevExpress.XtraBars.LinkPersistInfo(this.Bbi_CommunicationTest),
            new DevExpress.XtraBars.LinkPersistInfo(this.Bbi_DelAllModemNodes),
            new DevExpress.XtraBars.LinkPersistInfo(this.Bbi_NodesNetTransfer),
            new DevExpress.XtraBars.LinkPersistInfo(this.Bbi_ReadRote)});
            this.Bsi_Operations.Name = "Bsi_Operations";
            this.Bsi_Operations.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // Bbi_ReadNodes
            // 
            this.Bbi_ReadNodes.Caption = "Bbi_ReadNodes";
            this.Bbi_ReadNodes.Id = 2;
            this.Bbi_ReadNodes.ImageOptions.ImageIndex = 0;
            this.Bbi_ReadNodes.Name = "Bbi_ReadNodes";
            this.Bbi_ReadNodes.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Bbi_ReadNodes_ItemClick);
            // 
            // Bbi_PnpSelectedNodes
            // 
            this.Bbi_PnpSelectedNodes.Caption = "Bbi_PnpSelectedNodes";
            this.Bbi_PnpSelectedNodes.Id = 3;
            this.Bbi_PnpSelectedNodes.ImageOptions.ImageIndex = 0;
            this.Bbi_PnpSelectedNodes.Name = "Bbi_PnpSelectedNodes";
            this.Bbi_PnpSelectedNodes.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Bbi_PnpSelectedNodes_ItemClick);
            // 
            // Bbi_PlugAndPlay
            // 
            this.Bbi_PlugAndPlay.Caption = "Bbi_PlugAndPlay";
            this.Bbi_PlugAndPlay.Id = 4;
            this.Bbi_PlugAndPlay.ImageOptions.ImageIndex = 0;
            this.Bbi_PlugAndPlay.Name = "Bbi_PlugAndPlay";
            this.Bbi_PlugAndPlay.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Bbi_PlugAndPlay_ItemClick);
            // 
            // Bbi_CommunicationTest
            // 
            this.Bbi_CommunicationTest.Caption = "Bbi_CommunicationTest";
            this.Bbi_CommunicationTest.Id = 5;
            this.Bbi_CommunicationTest.ImageOptions.ImageIndex = 0;
            this.Bbi_CommunicationTest.Name = "Bbi_CommunicationTest";
            this.Bbi_CommunicationTest.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Bbi_CommunicationTest_ItemClick);
            // 
            // Bbi_DelAllModemNodes
            // 
            this.Bbi_DelAllModemNodes.Caption = "Bbi_DelAllModemNodes";
            this.Bbi_DelAllModemNodes.Id = 9;
            this.Bbi_DelAllModemNodes.ImageOptions.ImageIndex = 13;
            this.Bbi_DelAllModemNodes.Name = "Bbi_DelAllModemNodes";
            this.Bbi_DelAllModemNodes.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Bbi_DelAllModemNodes_ItemClick);
            // 
            // Bbi_NodesNetTransfer
            // 
            this.Bbi_NodesNetTransfer.Caption = "Bbi_NodesNetTransfer";
            this.Bbi_NodesNetTransfer.Id = 10;
            this.Bbi_NodesNetTransfer.ImageOptions.ImageIndex = 15;
            this.Bbi_NodesNetTransfer.Name = "Bbi_NodesNetTransfer";
            this.Bbi_NodesNetTransfer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Bbi_NodesNetTransfer_ItemClick);
            // 
            // Bbi_ReadRote
            // 
            this.Bbi_ReadRote.Caption = "Bbi_ReadRote";
            this.Bbi_ReadRote.Id = 11;
            this.Bbi_ReadRote.ImageOptions.ImageIndex = 0;
            this.Bbi_ReadRote.Name = "Bbi_ReadRote";
            this.Bbi_ReadRote.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Bbi_ReadRote_ItemClick);
            // 
            // Bsi_Options
            // 
            this.Bsi_Options.Caption = "Bsi_Options";
            this.Bsi_Options.Id = 1;
            this.Bsi_Options.ImageOptions.ImageIndex = 7;
            this.Bsi_Options.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.Bei_NodesInPack),
            new DevExpress.XtraBars.LinkPersistInfo(this.Bei_TestBytesN),
            new DevExpress.XtraBars.LinkPersistInfo(this.Bbi_PnpSettings)});
            this.Bsi_Options.Name = "Bsi_Options";
            this.Bsi_Options.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // Bei_NodesInPack
            // 
            this.Bei_NodesInPack.Caption = "Bei_NodesInPack";
            this.Bei_NodesInPack.Edit = this.RepSpinEdit_NodesInPack;
            this.Bei_NodesInPack.Id = 6;
            this.Bei_NodesInPack.ImageOptions.ImageIndex = 8;
            this.Bei_NodesInPack.Name = "Bei_NodesInPack";
            // 
            // RepSpinEdit_NodesInPack
            // 
            this.RepSpinEdit_NodesInPack.AutoHeight = false;
            this.RepSpinEdit_NodesInPack.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.RepSpinEdit_NodesInPack.Name = "RepSpinEdit_NodesInPack";
            // 
            // Bei_TestBytesN
            // 
            this.Bei_TestBytesN.Caption = "Bei_TestBytesN";
            this.Bei_TestBytesN.Edit = this.RepTe_TestBytesN;
            this.Bei_TestBytesN.Id = 7;
            this.Bei_TestBytesN.ImageOptions.ImageIndex = 8;
            this.Bei_TestBytesN.Name = "Bei_TestBytesN";
            this.Bei_TestBytesN.EditValueChanged += new System.EventHandler(this.Bei_TestBytesN_EditValueChanged);
            // 
            // RepTe_TestBytesN
            // 
            this.RepTe_TestBytesN.AutoHeight = false;
            this.RepTe_TestBytesN.Name = "RepTe_TestBytesN";
            // 
            // Bbi_PnpSettings
            // 
            this.Bbi_PnpSettings.Caption = "Bbi_PnpSettings";
            this.Bbi_PnpSettings.Id = 8;
            this.Bbi_PnpSettings.ImageOptions.ImageIndex = 8;
            this.Bbi_PnpSettings.Name = "Bbi_PnpSettings";
            this.Bbi_PnpSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Bbi_PnpOptions_ItemClick);
            // 
            // Bsi_Table
            // 
            this.Bsi_Table.Caption = "Bsi_Table";
            this.Bsi_Table.Id = 12;
            this.Bsi_Table.ImageOptions.ImageIndex = 18;
            this.Bsi_Table.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.Bbi_ExportToExcel)});
            this.Bsi_Table.Name = "Bsi_Table";
            this.Bsi_Table.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // Bbi_ExportToExcel
            // 
            this.Bbi_ExportToExcel.Caption = "Bbi_ExportToExcel";
            this.Bbi_ExportToExcel.Id = 13;
            this.Bbi_ExportToExcel.ImageOptions.ImageIndex = 20;
            this.Bbi_ExportToExcel.Name = "Bbi_ExportToExcel";
            this.Bbi_ExportToExcel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Bbi_ExportToExcel_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManagerMain;
            this.barDockControlTop.Size = new System.Drawing.Size(927, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 644);
            this.barDockControlBottom.Manager = this.barManagerMain;
            this.barDockControlBottom.Size = new System.Drawing.Size(927, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManagerMain;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 644);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(927, 0);
            this.barDockControlRight.Manager = this.barManagerMain;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 644);
            // 
            // imageCollection_Images16
            // 
            this.imageCollection_Images16.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection_Images16.ImageStream")));
            // 
            // imageCollection_Images32
            // 
            this.imageCollection_Images32.ImageSize = new System.Drawing.Size(32, 32);
            this.imageCollection_Images32.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection_Images32.ImageStream")));
            // 
            // ucNetTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.P_NetTable);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ucNetTable";
            this.Size = new System.Drawing.Size(927, 644);
            this.Load += new System.EventHandler(this.ucNetTable_Load);
            this.Resize += new System.EventHandler(this.ucNetTable_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.P_NetTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid_NetTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridView_NetTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RepSpinEdit_NodesInPack)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RepTe_TestBytesN)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection_Images16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection_Images32)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.PanelControl P_NetTable;
        private DevExpress.Utils.ImageCollection imageCollection_Images32;
        private DevExpress.Utils.ImageCollection imageCollection_Images16;
        private DevExpress.XtraBars.BarManager barManagerMain;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarSubItem Bsi_Operations;
        private DevExpress.XtraBars.BarSubItem Bsi_Options;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraGrid.Views.Grid.GridView GridView_NetTable;
        private DevExpress.XtraBars.BarButtonItem Bbi_ReadNodes;
        private DevExpress.XtraBars.BarButtonItem Bbi_PnpSelectedNodes;
        private DevExpress.XtraBars.BarButtonItem Bbi_PlugAndPlay;
        private DevExpress.XtraBars.BarButtonItem Bbi_CommunicationTest;
        private DevExpress.XtraBars.BarEditItem Bei_NodesInPack;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit RepSpinEdit_NodesInPack;
        private DevExpress.XtraBars.BarEditItem Bei_TestBytesN;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit RepTe_TestBytesN;
        private DevExpress.XtraBars.BarButtonItem Bbi_PnpSettings;
        private DevExpress.XtraBars.BarButtonItem Bbi_DelAllModemNodes;
        private DevExpress.XtraBars.BarButtonItem Bbi_NodesNetTransfer;
        private DevExpress.XtraBars.BarButtonItem Bbi_ReadRote;
        private DevExpress.XtraBars.BarSubItem Bsi_Table;
        private DevExpress.XtraBars.BarButtonItem Bbi_ExportToExcel;
        private DevExpress.XtraGrid.GridControl Grid_NetTable;
    }
}
