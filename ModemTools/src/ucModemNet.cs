/*
 * A WinForms panel sends modem network commands and shows what comes back. Each button handler
 * checks its text boxes, calls fMain.ModemOps.Reset, flags one operation (with its values in Val,
 * StrVal or StrVal1), then calls Device.ExecuteModemCmd(-1). SetModemVisual is called later and
 * applies every flagged result to the controls. Node records reach the panel through the static
 * NodesList, which SetNewNodeData appends to, and through Device.TotalNodesN. One node read
 * rebuilds both the list view and the DtNet table that the Excel export uses.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using DraraRia;
using System.Data;

namespace ModemTools
{
	/// <summary>
	/// Panel for building the modem network, reading its node list, exporting it to Excel, testing
	/// the link to a node and showing a node's route. Button handlers only flag an operation in
	/// fMain.ModemOps and call Device.ExecuteModemCmd; results are shown later by SetModemVisual.
	/// </summary>
	public class ucModemNet : System.Windows.Forms.UserControl
	{
        private const string CstrDelete = "Удалить все";
        private const string CstrDeleteTip = "Удалить обнаруженные узлы и данные сети";
        private const string CstrReadNetStatus = "Считать";
        private const string CstNetStatus = " Статус ";
        private const string CstrNodesRead = "Считать";
        private const string CstrNum = "№";
        private const string CstNodeId = "Идентификатор";
        private const string CstrRoutingLevel = "Уровень маршрутизации";
        private const string CstrTestNode = " Тест связи с узлом ";
        private const string CstrTestBytesN = "Количество байт для передачи:";
        private const string CstrTest = "Тест";
        private const string CstrTestAddr = "Адрес узла:";
        private const string CstrNodesN = "Всего узлов: ";
        private const string CstrNodesInPack = "Узлов в пакете:";
        private const string CstrBadNodesN = "Количество узлов с нечисловыми символами: ";
        /// <summary>
        /// Used to blank the two count labels and the route box.
        /// </summary>
        private const string CstEnd = "";

        /// <summary>
        /// Export copy of the node rows. It is created in the constructor from NetCols, refilled
        /// row by row in SetModemVisual and handed to ExcelOp in B_ExcelExport_Click.
        /// </summary>
        private DtTable DtNet;

		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Static, so it is shared by every instance of the panel. It holds boxed NodeData values,
        /// and SetModemVisual casts each element back to NodeData, so any other element type would
        /// throw there. B_ReadNodes_Click empties it before each read, so SetNewNodeData appends to
        /// an empty list.
        /// </summary>
        public static ArrayList NodesList = new ArrayList();

        /// <summary>
        /// Index order is the status value read from the device: Val 0 shows "Активно", 1 shows
        /// "Остановлено". CB_NetStatus is filled in this same order.
        /// </summary>
        private static string[] NetStatus = new string[] { "Активно", "Остановлено" };

        /// <summary>
        /// Column order must match DtAddNodeData, which writes row cells by position 0, 1, 2.
        /// </summary>
        public static DtColumn[] NetCols = new DtColumn[]
        {
            new DtColumn("Num", "System.String", "№ ", "", null, true),
            new DtColumn("NodeId", "System.String", "Идентификатор", "", null, true),
            new DtColumn("RoutingLevel", "System.String", "Уровень маршрутизации", "", null, true)
        };

        /// <summary>
        /// Values are positions in imageList_State (0 Icon_Connection, 1 Icon_Wait, 2 Icon_Empty, 3
        /// Icon_Red, 4 Icon_Error). Reordering the images needs the same change here.
        /// </summary>
        public enum ListV_ImageIndex : int
        {
            Green = 0,
            Yellow = 1,
            Grey = 2,
            Red = 3,
            Error = 4,
        }

        /// <summary>
        /// Both fields are cut as text from the receive buffer in SetNewNodeData and shown without
        /// conversion.
        /// </summary>
        public struct NodeData
        {
            public string Id;
            public string RoutingLevel;
        }

        private System.Windows.Forms.ListView LV_Nodes;
        private System.Windows.Forms.ColumnHeader C_Num;
        private System.Windows.Forms.ColumnHeader C_NodeId;
        private System.Windows.Forms.ColumnHeader C_RoutingLevel;
        private System.Windows.Forms.GroupBox GrB_Nodes;
        private System.Windows.Forms.Button B_DelNodes;
        private System.Windows.Forms.GroupBox GrB_Net;
        private System.Windows.Forms.GroupBox GrB_NetStatus;
        private System.Windows.Forms.Button B_ReadNetStatus;
        private System.Windows.Forms.ComboBox CB_NetStatus;
        private System.Windows.Forms.Button B_StartNet;
        private System.Windows.Forms.Button B_StopNet;
        private System.Windows.Forms.Button B_ReadNodes;
        public System.Windows.Forms.Panel P_Main;
        private System.Windows.Forms.GroupBox GrB_Test;
        private System.Windows.Forms.TextBox TB_Test;
        private System.Windows.Forms.Label L_TestBytesN;
        private System.Windows.Forms.Button B_Test;
        private System.Windows.Forms.ImageList imageList_State;
        private System.Windows.Forms.TextBox TB_TestAddr;
        private System.Windows.Forms.Label L_TestAddr;
        private System.Windows.Forms.Label L_NodesN;
        private System.Windows.Forms.TextBox TB_NodesInPack;
        private System.Windows.Forms.Label L_NodesInPack;
        private System.Windows.Forms.Label L_ErrNodesN;
        private System.Windows.Forms.GroupBox GrB_Path;
        private System.Windows.Forms.RichTextBox RTB_Path;
        private System.Windows.Forms.TextBox TB_PathAddr;
        private System.Windows.Forms.Label L_PathAddr;
        private System.Windows.Forms.Button B_Path;
        private System.Windows.Forms.Button B_ExcelExport;

        public ucModemNet()
		{
			InitializeComponent();
            // DtNet is created after InitializeComponent, so it exists before the Load event can
            // run.
            DtNet = new DtTable(NetCols, 0, null, "");
            DtNet.Caption = "Узлы сети";
        }
		
		~ucModemNet()
		{            
            // DtNet is released only here. Dispose(bool) below does not touch it.
            DtNet.Dispose();
            DtNet = null;
        }

        /// <summary>
        /// Replaces the placeholder texts set in InitializeComponent with the Russian captions and
        /// default values. rfModemNet stays null until this has run, and the last instance loaded
        /// is the one it refers to.
        /// </summary>
        private void ucModemNet_Load(object sender, EventArgs e)
        {
            // Static reference so static members can reach this panel.
            rfModemNet = this;

            GrB_Net.Text = "Построение сети";
            B_DelNodes.Text = CstrDelete;
            B_StartNet.Text = "Активировать";
            B_StopNet.Text = "Остановить";
            GrB_NetStatus.Text = CstNetStatus;
            B_ReadNetStatus.Text = CstrReadNetStatus;

            // The bound 2 is the length of NetStatus. Adding a status string needs this bound
            // raised, or the combo box will not list the new entry.
            for (byte i = 0; i < 2; i++) CB_NetStatus.Items.Add(NetStatus[i]);

            GrB_Nodes.Text = "Узлы сети ";
            B_ReadNodes.Text = CstrNodesRead;
            C_Num.Text = CstrNum;
            C_NodeId.Text = CstNodeId;
            C_RoutingLevel.Text = CstrRoutingLevel;
            // Columns take shares of one ninth of the list width. For a width of 390, w is 43,
            // giving 53, 134 and 178, so 365 pixels in all.
            int w = LV_Nodes.Width / 9;
            C_Num.Width = w + 10;
            C_NodeId.Width = w*3 + 5;
            C_RoutingLevel.Width = w * 4 + 6;

            GrB_Test.Text = CstrTestNode;
            L_TestBytesN.Text = CstrTestBytesN;
            B_Test.Text = CstrTest;
            // Three characters cover the byte count, which TB_Test_TextChanged checks against 180
            // and 1.
            TB_Test.MaxLength = 3;
            TB_Test.Text = "100";
            // Twelve characters match the id length cut in SetNewNodeData, so an id copied from
            // the list in LV_Nodes_Click fits.
            TB_TestAddr.MaxLength = 12;
            L_TestAddr.Text = CstrTestAddr;
            L_NodesN.Text = CstEnd;
            L_NodesInPack.Text = CstrNodesInPack;
            // Default nodes per packet. TB_NodesInPack_TextChanged checks this box against 10 and
            // 2.
            TB_NodesInPack.Text = "10";
            L_ErrNodesN.Text = CstEnd;

            GrB_Path.Text = "Маршрут";
            B_Path.Text = "Определить";
            L_PathAddr.Text = CstrTestAddr;
            TB_PathAddr.MaxLength = 12;
            RTB_Path.ReadOnly = true;

            B_ExcelExport.Text = "Выгрузка в Excel";
        }

        #region функции-процедуры при выполнении операций по чтению и сохранению параметров

        /// <summary>
        /// Applies the result of whichever operations are flagged. Several branches can run in one
        /// call.
        /// </summary>
        public void SetModemVisual()
        {
            // Val must be 0 or 1, or indexing NetStatus throws.
            if (fMain.ModemOps.Operations[(int)ModemOp.ReadNetStatus].ExecuteFl)
                CB_NetStatus.Text = NetStatus[fMain.ModemOps.Operations[(int)ModemOp.ReadNetStatus].Val];

            // Only the list view and the two labels are cleared here. NodesList and DtNet keep
            // their rows, so an export made straight after still holds the earlier nodes.
            if (fMain.ModemOps.Operations[(int)ModemOp.DelNodes].ExecuteFl == true)
            {
                LV_Nodes.Items.Clear();
                L_NodesN.Text = CstEnd;
                L_ErrNodesN.Text = CstEnd;
            }

            // Only a node read requested from this panel (SetVisual set to ModemNet) rebuilds the
            // list.
            if ((fMain.ModemOps.Operations[(int)ModemOp.ReadNodes].ExecuteFl == true) &&
                (fMain.ModemOps.Operations[(int)ModemOp.ReadNodes].SetVisual == SetDataVisual.ModemNet))
            {
                uint badNodesN = 0;
                // Runs before the rebuild so the total label reflects the count received for this
                // read.
                SetNodesN();
                LV_Nodes.Items.Clear();
                // The export table is rebuilt together with the list view, so Excel gets the rows
                // of the last node read.
                DtNet.Dt.Rows.Clear();
                bool onlyNumFl = true;

                // Rows are numbered from 1. The third element of NodesList becomes a row with text
                // "3", and the same text goes into the export row.
                for (ushort i = 0; i < NodesList.Count; i++)
                {
                    NodeData node = (NodeData)NodesList[i];
                    ListViewItem item = new ListViewItem();

                    // Ids with any non-digit character get the red icon, are counted as bad and
                    // are marked in the export.
                    onlyNumFl = OnlyNumInString(node.Id);
                    if (onlyNumFl)
                        item.ImageIndex = (int)ListV_ImageIndex.Yellow;
                    else
                    {
                        item.ImageIndex = (int)ListV_ImageIndex.Red;
                        badNodesN++;
                    }

                    // The number is the first column, and the id and routing level follow as
                    // subitems 1 and 2. The Test branch and LV_Nodes_Click read the id as
                    // SubItems[1], so that order must hold.
                    item.Text = (i + 1).ToString();
                    item.SubItems.Add(node.Id);
                    item.SubItems.Add(node.RoutingLevel);
                    LV_Nodes.Items.Add(item);
                    DtAddNodeData(item.Text, node, onlyNumFl);
                }

                // Only a node read requested from this panel sets this count. A list of 5 nodes
                // with 2 non-numeric ids shows the text of CstrBadNodesN followed by 2.
                L_ErrNodesN.Text = CstrBadNodesN + badNodesN.ToString();
            }

            // Only the icon of the matching row changes, and rows turned green earlier stay green
            // until the list is rebuilt. If no row matches the address, nothing on the panel
            // changes.
            if (fMain.ModemOps.Operations[(int)ModemOp.Test].ExecuteFl == true)
            {
                // Exact, case-sensitive text match against the Id column. Only the first matching
                // row turns green.
                for (ushort i = 0; i < LV_Nodes.Items.Count; i++)
                    if (TB_TestAddr.Text == LV_Nodes.Items[i].SubItems[1].Text)
                    {
                        LV_Nodes.Items[i].ImageIndex = (short)ListV_ImageIndex.Green;
                        break;
                    }
            }
            
            if (fMain.ModemOps.Operations[(int)ModemOp.Path].ExecuteFl)
            {
                // The route text in StrVal is shown as it is, without parsing.
                RTB_Path.Text = fMain.ModemOps.Operations[(int)ModemOp.Path].StrVal;
            }
        }

        #endregion

        #region функции-процедуры обработки Click кнопок в группе GrB_Net

        private void B_DelNodes_Click(object sender, System.EventArgs e)
        {
            // Reset runs first and the flag is set after it, so the call to Device.ExecuteModemCmd
            // sees this flag. The start, stop and status handlers below follow the same order.
            fMain.ModemOps.Reset();
            fMain.ModemOps.Operations[(int)ModemOp.DelNodes].ExecuteFl = true;
            Device.ExecuteModemCmd(-1);
        }

        private void B_StopNet_Click(object sender, System.EventArgs e)
        {
            fMain.ModemOps.Reset();
            fMain.ModemOps.Operations[(int)ModemOp.StopNet].ExecuteFl = true;
            Device.ExecuteModemCmd(-1);
        }

        private void B_StartNet_Click(object sender, System.EventArgs e)
        {
            fMain.ModemOps.Reset();
            fMain.ModemOps.Operations[(int)ModemOp.StartNet].ExecuteFl = true;
            Device.ExecuteModemCmd(-1);
        }

        private void B_ReadNetStatus_Click(object sender, System.EventArgs e)
        {
            fMain.ModemOps.Reset();
            fMain.ModemOps.Operations[(int)ModemOp.ReadNetStatus].ExecuteFl = true;
            Device.ExecuteModemCmd(-1);
        }

        #endregion

        #region функции-процедуры обработки Click кнопок в группе GrB_Nodes

        /// <summary>
        /// Checks the nodes-per-packet value, clears the old results, then requests the node list.
        /// </summary>
        private void B_ReadNodes_Click(object sender, System.EventArgs e)
        {
            // An empty box is caught before the conversion below, with the same message and focus.
            if (TB_NodesInPack.Text == "")
            {
                VisLib.ShowErr("Для выполнения операции необходимо указать значение параметра");
                TB_NodesInPack.Focus();
                return;
            }

            // Rejects text that is not a whole number from 0 to 255.
            try { Convert.ToByte(TB_NodesInPack.Text); }
            catch
            {
                VisLib.ShowErr("Для выполнения операции необходимо указать значение параметра");
                TB_NodesInPack.Focus();
                return;
            }

            // Old results are cleared before the request, so nodes from an earlier read cannot mix
            // with the new ones.
            LV_Nodes.Items.Clear();
            NodesList.Clear();
            // -1 marks "no total received yet", so SetNodesN will not show a stale total.
            Device.TotalNodesN = -1;
            L_NodesN.Text = CstEnd;
            L_ErrNodesN.Text = CstEnd;
            

            fMain.ModemOps.Reset();
            // SetVisual is set to ModemNet so the ReadNodes branch of SetModemVisual rebuilds this
            // panel's list.
            ModemPar op = fMain.ModemOps.Operations[(int)ModemOp.ReadNodes];
            op.ExecuteFl = true;
            // Nodes per packet are passed in Val.
            op.Val = Convert.ToUInt32(TB_NodesInPack.Text);
            op.SetVisual = SetDataVisual.ModemNet;
            Device.ExecuteModemCmd(-1);
        }

        #endregion

        #region функции-процедуры обработки Click кнопок в группе GrB_Test

        private void B_Test_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Any exception from the checks or the command goes to Main.ExceptionCommonProc
                // and does not leave the click handler.
                ExecuteTest();
            }
            catch (Exception ex)
            {
                Main.ExceptionCommonProc(ex);
            }

        }

        /// <summary>
        /// Only empty boxes are rejected here. The key and text handlers below limit what can be
        /// typed.
        /// </summary>
        private void ExecuteTest()
        {
            if (TB_Test.Text == "")
            {
                VisLib.ShowErr("Для выполнения операции необходимо указать значение параметра");
                TB_Test.Focus();
                return;
            }
            if (TB_TestAddr.Text == "")
            {
                VisLib.ShowErr("Для выполнения операции необходимо указать значение параметра");
                TB_TestAddr.Focus();
                return;
            }

            fMain.ModemOps.Reset();
            fMain.ModemOps.Operations[(int)ModemOp.Test].ExecuteFl = true;
            // StrVal holds the node address and StrVal1 the byte count, both as typed text.
            fMain.ModemOps.Operations[(int)ModemOp.Test].StrVal = TB_TestAddr.Text;
            fMain.ModemOps.Operations[(int)ModemOp.Test].StrVal1 = TB_Test.Text;
            fMain.ModemOps.Operations[(int)ModemOp.Test].SetVisual = SetDataVisual.ModemNet;
            Device.ExecuteModemCmd(-1);
        }

        #endregion

        /// <summary>
        /// Layout of buf: char 0 is the routing level, char 1 is skipped, chars 2 to 13 are the
        /// 12-character id. buf needs at least 14 chars or the string constructor throws.
        /// </summary>
        public static void SetNewNodeData(char[] buf)
        {
            // Example: a buffer starting with '2', any character, then "000001234567" gives
            // RoutingLevel "2" and Id "000001234567".
            NodeData data;
            data.RoutingLevel = new string(buf, 0, 1);
            data.Id = new string(buf, 2, 12);
            NodesList.Add(data);
        }

        public static ucModemNet rfModemNet = null;

        #region функции-процедуры обработки TextChanged и KeyPress-веденных в контроллы (TextBoxов) данных

        private void TB_Test_TextChanged(object sender, EventArgs e)
        {
            VisLib.TB_ControlMaxMinVal(sender, 180u, 1u);
        }
        private void TB_Test_KeyPress(object sender, KeyPressEventArgs e)
        {
            VisLib.TB_OnlyNum(sender, e, false);
        }

        /// <summary>
        /// The address boxes accept hex characters. Ids with letters such as "00000000ABCD" fail
        /// OnlyNumInString, so they show the red icon in the list.
        /// </summary>
        private void TB_TestAdrr_KeyPress(object sender, KeyPressEventArgs e)
        {
            VisLib.TB_OnlyHex(sender, e);
        }
        private void TB_TestAddr_TextChanged(object sender, EventArgs e)
        {
            VisLib.TB_ControlBigHex(sender, e);
        }
        private void TB_PathAddr_KeyPress(object sender, KeyPressEventArgs e)
        {
            VisLib.TB_OnlyHex(sender, e);
        }
        private void TB_PathAddr_TextChanged(object sender, EventArgs e)
        {
            VisLib.TB_ControlBigHex(sender, e);
        }

        /// <summary>
        /// Copies the Id column of the selected row into both the test and route address boxes.
        /// Clicks with no selection are ignored.
        /// </summary>
        private void LV_Nodes_Click(object sender, EventArgs e)
        {
            // MultiSelect is false in InitializeComponent, so at most one index is selected and
            // index 0 is the only one read.
            if (LV_Nodes.SelectedIndices.Count <= 0) return;
            TB_TestAddr.Text = LV_Nodes.Items[LV_Nodes.SelectedIndices[0]].SubItems[1].Text;
            TB_PathAddr.Text = TB_TestAddr.Text;
        }

        private void TB_NodesInPack_TextChanged(object sender, EventArgs e)
        {
            // Same check as TB_Test_TextChanged, with bounds 10 and 2 for the nodes-per-packet
            // value.
            VisLib.TB_ControlMaxMinVal(sender, 10u, 2u);
        }

        private void TB_NodesInPack_KeyPress(object sender, KeyPressEventArgs e)
        {
            VisLib.TB_OnlyNum(sender, e, false);
        }

        #endregion

        #region прочие функции и процедуры

        /// <summary>
        /// Shows the total only once per received value, then resets it to -1.
        /// </summary>
        public void SetNodesN()
        {
            // The ReadNodes flag is checked again here. A call made while no node read is flagged
            // leaves the label unchanged.
            if ((fMain.ModemOps.Operations[(int)ModemOp.ReadNodes].ExecuteFl == true) &&
                (Device.TotalNodesN != -1))
            {
                L_NodesN.Text = CstrNodesN + Device.TotalNodesN.ToString();
                Device.TotalNodesN = -1;
            }
        }

        /// <summary>
        /// True for an empty string. Only ASCII '0' to '9' count as digits.
        /// </summary>
        public bool OnlyNumInString (string s)
        {
            // Example: "0012A4" returns false when it reaches 'A'. "001234" passes every character
            // and returns true.
            for (ushort i = 0; i < s.Length; i++)
                if (s[i] < '0' || s[i] > '9') return false;

            return true;
        }

        #endregion

        private void B_Path_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Errors from the request are handled in the same way as in B_Test_Click.
                ExecutePath();
            }
            catch (Exception ex)
            {
                Main.ExceptionCommonProc(ex);
            }
        }

        private void ExecutePath()
        {
            if (TB_PathAddr.Text == "")
            {
                VisLib.ShowErr("Для выполнения операции необходимо указать значение параметра");
                TB_PathAddr.Focus();
                return;
            }

            // Clears the old route so a failed request does not leave the previous one on screen.
            RTB_Path.Text = CstEnd;

            fMain.ModemOps.Reset();
            fMain.ModemOps.Operations[(int)ModemOp.Path].ExecuteFl = true;
            // StrVal carries the node address for the route request. SetModemVisual later reads
            // the route text from the same field.
            fMain.ModemOps.Operations[(int)ModemOp.Path].StrVal = TB_PathAddr.Text;
            fMain.ModemOps.Operations[(int)ModemOp.Path].SetVisual = SetDataVisual.ModemNet;
            Device.ExecuteModemCmd(-1);
        }

        private void B_ExcelExport_Click(object sender, EventArgs e)
        {
            try
            {
                // DtNet is wrapped in a one-element array and its caption names the export. The
                // rows come from the last node read, so green icons set by a later link test are
                // not exported.
                ExcelOp.ExportExcel(new List<DtTable> { DtNet }.ToArray(), DtNet.Caption, ExcelOp.FillType.TABLE_POS_LIST, ExcelOp.BookmarkExportTypes.Common);
            }
            catch (Exception ex)
            {
                Main.ExceptionCommonProc(ex);
            }
        }


        /// <summary>
        /// A non-numeric id gets " !!!" appended to its row number, e.g. "7 !!!". The cells go in
        /// NetCols order.
        /// </summary>
        private void DtAddNodeData(string num, NodeData data, bool onlyNumFl)
        {
            String s = num;
            // The marker goes into the number cell only. The id cell keeps the id as read, so the
            // exported ids match the list view.
            if (!onlyNumFl) s += " !!!";

            // Cells are written by position, so the first three NetCols columns receive number, id
            // and routing level in that order.
            int i = 0;
            DataRow dr = DtNet.AddNewRow();
            dr[i++] = s;
            dr[i++] = data.Id;
            dr[i++] = data.RoutingLevel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // components owns imageList_State, which is created with this.components in
                // InitializeComponent, so it is released here.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout and event wiring. The text given to each control here is replaced in
        /// ucModemNet_Load. The image order set near the end must stay in line with
        /// ListV_ImageIndex.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucModemNet));
            this.P_Main = new System.Windows.Forms.Panel();
            this.GrB_Path = new System.Windows.Forms.GroupBox();
            this.RTB_Path = new System.Windows.Forms.RichTextBox();
            this.TB_PathAddr = new System.Windows.Forms.TextBox();
            this.L_PathAddr = new System.Windows.Forms.Label();
            this.B_Path = new System.Windows.Forms.Button();
            this.L_NodesInPack = new System.Windows.Forms.Label();
            this.TB_NodesInPack = new System.Windows.Forms.TextBox();
            this.GrB_Test = new System.Windows.Forms.GroupBox();
            this.TB_TestAddr = new System.Windows.Forms.TextBox();
            this.L_TestAddr = new System.Windows.Forms.Label();
            this.TB_Test = new System.Windows.Forms.TextBox();
            this.L_TestBytesN = new System.Windows.Forms.Label();
            this.B_Test = new System.Windows.Forms.Button();
            this.GrB_Net = new System.Windows.Forms.GroupBox();
            this.GrB_NetStatus = new System.Windows.Forms.GroupBox();
            this.B_ReadNetStatus = new System.Windows.Forms.Button();
            this.CB_NetStatus = new System.Windows.Forms.ComboBox();
            this.B_StartNet = new System.Windows.Forms.Button();
            this.B_StopNet = new System.Windows.Forms.Button();
            this.GrB_Nodes = new System.Windows.Forms.GroupBox();
            this.B_ExcelExport = new System.Windows.Forms.Button();
            this.L_ErrNodesN = new System.Windows.Forms.Label();
            this.L_NodesN = new System.Windows.Forms.Label();
            this.B_ReadNodes = new System.Windows.Forms.Button();
            this.B_DelNodes = new System.Windows.Forms.Button();
            this.LV_Nodes = new System.Windows.Forms.ListView();
            this.C_Num = new System.Windows.Forms.ColumnHeader();
            this.C_NodeId = new System.Windows.Forms.ColumnHeader();
            this.C_RoutingLevel = new System.Windows.Forms.ColumnHeader();
            this.imageList_State = new System.Windows.Forms.ImageList(this.components);
            this.P_Main.SuspendLayout();
            this.GrB_Path.SuspendLayout();
            this.GrB_Test.SuspendLayout();
            this.GrB_Net.SuspendLayout();
            this.GrB_NetStatus.SuspendLayout();
            this.GrB_Nodes.SuspendLayout();
            this.SuspendLayout();
            // 
            // P_Main
            // 
            this.P_Main.Controls.Add(this.GrB_Path);
            this.P_Main.Controls.Add(this.L_NodesInPack);
            this.P_Main.Controls.Add(this.TB_NodesInPack);
            this.P_Main.Controls.Add(this.GrB_Test);
            this.P_Main.Controls.Add(this.GrB_Net);
            this.P_Main.Controls.Add(this.GrB_Nodes);
            this.P_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.P_Main.Location = new System.Drawing.Point(0, 0);
            this.P_Main.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.P_Main.Name = "P_Main";
            this.P_Main.Size = new System.Drawing.Size(872, 503);
            this.P_Main.TabIndex = 0;
            // 
            // GrB_Path
            // 
            this.GrB_Path.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.GrB_Path.Controls.Add(this.RTB_Path);
            this.GrB_Path.Controls.Add(this.TB_PathAddr);
            this.GrB_Path.Controls.Add(this.L_PathAddr);
            this.GrB_Path.Controls.Add(this.B_Path);
            this.GrB_Path.Location = new System.Drawing.Point(663, 6);
            this.GrB_Path.Name = "GrB_Path";
            this.GrB_Path.Size = new System.Drawing.Size(164, 481);
            this.GrB_Path.TabIndex = 10;
            this.GrB_Path.TabStop = false;
            this.GrB_Path.Text = "GrB_Path";
            // 
            // RTB_Path
            // 
            this.RTB_Path.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.RTB_Path.Location = new System.Drawing.Point(3, 116);
            this.RTB_Path.Name = "RTB_Path";
            this.RTB_Path.Size = new System.Drawing.Size(158, 361);
            this.RTB_Path.TabIndex = 10;
            this.RTB_Path.Text = "";
            // 
            // TB_PathAddr
            // 
            this.TB_PathAddr.Location = new System.Drawing.Point(10, 85);
            this.TB_PathAddr.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.TB_PathAddr.Name = "TB_PathAddr";
            this.TB_PathAddr.Size = new System.Drawing.Size(144, 22);
            this.TB_PathAddr.TabIndex = 9;
            this.TB_PathAddr.TextChanged += new System.EventHandler(this.TB_PathAddr_TextChanged);
            this.TB_PathAddr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TB_PathAddr_KeyPress);
            // 
            // L_PathAddr
            // 
            this.L_PathAddr.AutoSize = true;
            this.L_PathAddr.Location = new System.Drawing.Point(7, 66);
            this.L_PathAddr.Name = "L_PathAddr";
            this.L_PathAddr.Size = new System.Drawing.Size(83, 17);
            this.L_PathAddr.TabIndex = 8;
            this.L_PathAddr.Text = "L_PathAddr";
            // 
            // B_Path
            // 
            this.B_Path.Location = new System.Drawing.Point(10, 25);
            this.B_Path.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.B_Path.Name = "B_Path";
            this.B_Path.Size = new System.Drawing.Size(144, 33);
            this.B_Path.TabIndex = 4;
            this.B_Path.Text = "B_Path";
            this.B_Path.UseVisualStyleBackColor = true;
            this.B_Path.Click += new System.EventHandler(this.B_Path_Click);
            // 
            // L_NodesInPack
            // 
            this.L_NodesInPack.AutoSize = true;
            this.L_NodesInPack.Location = new System.Drawing.Point(402, 407);
            this.L_NodesInPack.Name = "L_NodesInPack";
            this.L_NodesInPack.Size = new System.Drawing.Size(107, 17);
            this.L_NodesInPack.TabIndex = 8;
            this.L_NodesInPack.Text = "L_NodesInPack";
            // 
            // TB_NodesInPack
            // 
            this.TB_NodesInPack.Location = new System.Drawing.Point(405, 426);
            this.TB_NodesInPack.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.TB_NodesInPack.Name = "TB_NodesInPack";
            this.TB_NodesInPack.Size = new System.Drawing.Size(252, 22);
            this.TB_NodesInPack.TabIndex = 9;
            this.TB_NodesInPack.TextChanged += new System.EventHandler(this.TB_NodesInPack_TextChanged);
            this.TB_NodesInPack.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TB_NodesInPack_KeyPress);
            // 
            // GrB_Test
            // 
            this.GrB_Test.Controls.Add(this.TB_TestAddr);
            this.GrB_Test.Controls.Add(this.L_TestAddr);
            this.GrB_Test.Controls.Add(this.TB_Test);
            this.GrB_Test.Controls.Add(this.L_TestBytesN);
            this.GrB_Test.Controls.Add(this.B_Test);
            this.GrB_Test.Location = new System.Drawing.Point(405, 212);
            this.GrB_Test.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.GrB_Test.Name = "GrB_Test";
            this.GrB_Test.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.GrB_Test.Size = new System.Drawing.Size(252, 182);
            this.GrB_Test.TabIndex = 3;
            this.GrB_Test.TabStop = false;
            this.GrB_Test.Text = "GrB_Test";
            // 
            // TB_TestAddr
            // 
            this.TB_TestAddr.Location = new System.Drawing.Point(10, 91);
            this.TB_TestAddr.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.TB_TestAddr.Name = "TB_TestAddr";
            this.TB_TestAddr.Size = new System.Drawing.Size(232, 22);
            this.TB_TestAddr.TabIndex = 7;
            this.TB_TestAddr.TextChanged += new System.EventHandler(this.TB_TestAddr_TextChanged);
            this.TB_TestAddr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TB_TestAdrr_KeyPress);
            // 
            // L_TestAddr
            // 
            this.L_TestAddr.AutoSize = true;
            this.L_TestAddr.Location = new System.Drawing.Point(7, 72);
            this.L_TestAddr.Name = "L_TestAddr";
            this.L_TestAddr.Size = new System.Drawing.Size(79, 17);
            this.L_TestAddr.TabIndex = 6;
            this.L_TestAddr.Text = "L_TestAdrr";
            // 
            // TB_Test
            // 
            this.TB_Test.Location = new System.Drawing.Point(10, 145);
            this.TB_Test.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.TB_Test.Name = "TB_Test";
            this.TB_Test.Size = new System.Drawing.Size(232, 22);
            this.TB_Test.TabIndex = 5;
            this.TB_Test.TextChanged += new System.EventHandler(this.TB_Test_TextChanged);
            this.TB_Test.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TB_Test_KeyPress);
            // 
            // L_TestBytesN
            // 
            this.L_TestBytesN.AutoSize = true;
            this.L_TestBytesN.Location = new System.Drawing.Point(7, 126);
            this.L_TestBytesN.Name = "L_TestBytesN";
            this.L_TestBytesN.Size = new System.Drawing.Size(97, 17);
            this.L_TestBytesN.TabIndex = 4;
            this.L_TestBytesN.Text = "L_TestBytesN";
            // 
            // B_Test
            // 
            this.B_Test.Location = new System.Drawing.Point(10, 25);
            this.B_Test.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.B_Test.Name = "B_Test";
            this.B_Test.Size = new System.Drawing.Size(232, 33);
            this.B_Test.TabIndex = 3;
            this.B_Test.Text = "B_Test";
            this.B_Test.UseVisualStyleBackColor = true;
            this.B_Test.Click += new System.EventHandler(this.B_Test_Click);
            // 
            // GrB_Net
            // 
            this.GrB_Net.Controls.Add(this.GrB_NetStatus);
            this.GrB_Net.Controls.Add(this.B_StartNet);
            this.GrB_Net.Controls.Add(this.B_StopNet);
            this.GrB_Net.Location = new System.Drawing.Point(405, 6);
            this.GrB_Net.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.GrB_Net.Name = "GrB_Net";
            this.GrB_Net.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.GrB_Net.Size = new System.Drawing.Size(252, 191);
            this.GrB_Net.TabIndex = 2;
            this.GrB_Net.TabStop = false;
            this.GrB_Net.Text = "groupBox1";
            // 
            // GrB_NetStatus
            // 
            this.GrB_NetStatus.Controls.Add(this.B_ReadNetStatus);
            this.GrB_NetStatus.Controls.Add(this.CB_NetStatus);
            this.GrB_NetStatus.Location = new System.Drawing.Point(10, 65);
            this.GrB_NetStatus.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.GrB_NetStatus.Name = "GrB_NetStatus";
            this.GrB_NetStatus.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.GrB_NetStatus.Size = new System.Drawing.Size(232, 117);
            this.GrB_NetStatus.TabIndex = 2;
            this.GrB_NetStatus.TabStop = false;
            this.GrB_NetStatus.Text = "GrB_NetStatus";
            // 
            // B_ReadNetStatus
            // 
            this.B_ReadNetStatus.Location = new System.Drawing.Point(10, 68);
            this.B_ReadNetStatus.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.B_ReadNetStatus.Name = "B_ReadNetStatus";
            this.B_ReadNetStatus.Size = new System.Drawing.Size(206, 33);
            this.B_ReadNetStatus.TabIndex = 1;
            this.B_ReadNetStatus.Text = "B_ReadNetStatus";
            this.B_ReadNetStatus.UseVisualStyleBackColor = true;
            this.B_ReadNetStatus.Click += new System.EventHandler(this.B_ReadNetStatus_Click);
            // 
            // CB_NetStatus
            // 
            this.CB_NetStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_NetStatus.FormattingEnabled = true;
            this.CB_NetStatus.Location = new System.Drawing.Point(10, 31);
            this.CB_NetStatus.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.CB_NetStatus.Name = "CB_NetStatus";
            this.CB_NetStatus.Size = new System.Drawing.Size(206, 24);
            this.CB_NetStatus.TabIndex = 0;
            // 
            // B_StartNet
            // 
            this.B_StartNet.Location = new System.Drawing.Point(125, 25);
            this.B_StartNet.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.B_StartNet.Name = "B_StartNet";
            this.B_StartNet.Size = new System.Drawing.Size(117, 33);
            this.B_StartNet.TabIndex = 1;
            this.B_StartNet.Text = "B_StartNet";
            this.B_StartNet.UseVisualStyleBackColor = true;
            this.B_StartNet.Click += new System.EventHandler(this.B_StartNet_Click);
            // 
            // B_StopNet
            // 
            this.B_StopNet.Location = new System.Drawing.Point(10, 25);
            this.B_StopNet.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.B_StopNet.Name = "B_StopNet";
            this.B_StopNet.Size = new System.Drawing.Size(109, 33);
            this.B_StopNet.TabIndex = 0;
            this.B_StopNet.Text = "B_StopNet";
            this.B_StopNet.UseVisualStyleBackColor = true;
            this.B_StopNet.Click += new System.EventHandler(this.B_StopNet_Click);
            // 
            // GrB_Nodes
            // 
            this.GrB_Nodes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.GrB_Nodes.Controls.Add(this.B_ExcelExport);
            this.GrB_Nodes.Controls.Add(this.L_ErrNodesN);
            this.GrB_Nodes.Controls.Add(this.L_NodesN);
            this.GrB_Nodes.Controls.Add(this.B_ReadNodes);
            this.GrB_Nodes.Controls.Add(this.B_DelNodes);
            this.GrB_Nodes.Controls.Add(this.LV_Nodes);
            this.GrB_Nodes.Location = new System.Drawing.Point(3, 6);
            this.GrB_Nodes.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.GrB_Nodes.Name = "GrB_Nodes";
            this.GrB_Nodes.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.GrB_Nodes.Size = new System.Drawing.Size(396, 481);
            this.GrB_Nodes.TabIndex = 1;
            this.GrB_Nodes.TabStop = false;
            this.GrB_Nodes.Text = "GrB_Nodes";
            // 
            // B_ExcelExport
            // 
            this.B_ExcelExport.Location = new System.Drawing.Point(240, 25);
            this.B_ExcelExport.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.B_ExcelExport.Name = "B_ExcelExport";
            this.B_ExcelExport.Size = new System.Drawing.Size(150, 33);
            this.B_ExcelExport.TabIndex = 9;
            this.B_ExcelExport.Text = "B_ExcelExport";
            this.B_ExcelExport.UseVisualStyleBackColor = true;
            this.B_ExcelExport.Click += new System.EventHandler(this.B_ExcelExport_Click);
            // 
            // L_ErrNodesN
            // 
            this.L_ErrNodesN.AutoSize = true;
            this.L_ErrNodesN.Location = new System.Drawing.Point(10, 87);
            this.L_ErrNodesN.Name = "L_ErrNodesN";
            this.L_ErrNodesN.Size = new System.Drawing.Size(94, 17);
            this.L_ErrNodesN.TabIndex = 8;
            this.L_ErrNodesN.Text = "L_ErrNodesN";
            // 
            // L_NodesN
            // 
            this.L_NodesN.AutoSize = true;
            this.L_NodesN.Location = new System.Drawing.Point(10, 66);
            this.L_NodesN.Name = "L_NodesN";
            this.L_NodesN.Size = new System.Drawing.Size(75, 17);
            this.L_NodesN.TabIndex = 7;
            this.L_NodesN.Text = "L_NodesN";
            // 
            // B_ReadNodes
            // 
            this.B_ReadNodes.Location = new System.Drawing.Point(10, 25);
            this.B_ReadNodes.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.B_ReadNodes.Name = "B_ReadNodes";
            this.B_ReadNodes.Size = new System.Drawing.Size(109, 33);
            this.B_ReadNodes.TabIndex = 2;
            this.B_ReadNodes.Text = "B_ReadNodes";
            this.B_ReadNodes.UseVisualStyleBackColor = true;
            this.B_ReadNodes.Click += new System.EventHandler(this.B_ReadNodes_Click);
            // 
            // B_DelNodes
            // 
            this.B_DelNodes.Location = new System.Drawing.Point(125, 25);
            this.B_DelNodes.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.B_DelNodes.Name = "B_DelNodes";
            this.B_DelNodes.Size = new System.Drawing.Size(109, 33);
            this.B_DelNodes.TabIndex = 1;
            this.B_DelNodes.Text = "B_DelNodes";
            this.B_DelNodes.UseVisualStyleBackColor = true;
            this.B_DelNodes.Click += new System.EventHandler(this.B_DelNodes_Click);
            // 
            // LV_Nodes
            // 
            this.LV_Nodes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.LV_Nodes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.C_Num,
            this.C_NodeId,
            this.C_RoutingLevel});
            this.LV_Nodes.FullRowSelect = true;
            this.LV_Nodes.GridLines = true;
            this.LV_Nodes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.LV_Nodes.HideSelection = false;
            this.LV_Nodes.Location = new System.Drawing.Point(2, 110);
            this.LV_Nodes.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.LV_Nodes.MultiSelect = false;
            this.LV_Nodes.Name = "LV_Nodes";
            this.LV_Nodes.Size = new System.Drawing.Size(390, 369);
            this.LV_Nodes.SmallImageList = this.imageList_State;
            this.LV_Nodes.TabIndex = 0;
            this.LV_Nodes.UseCompatibleStateImageBehavior = false;
            this.LV_Nodes.View = System.Windows.Forms.View.Details;
            this.LV_Nodes.Click += new System.EventHandler(this.LV_Nodes_Click);
            // 
            // C_Num
            // 
            this.C_Num.Text = "C_Num";
            // 
            // C_NodeId
            // 
            this.C_NodeId.Text = "C_NodeId";
            this.C_NodeId.Width = 150;
            // 
            // C_RoutingLevel
            // 
            this.C_RoutingLevel.Text = "C_RoutingLevel";
            this.C_RoutingLevel.Width = 159;
            // 
            // imageList_State
            // 
            this.imageList_State.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_State.ImageStream")));
            this.imageList_State.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList_State.Images.SetKeyName(0, "Icon_Connection.ico");
            this.imageList_State.Images.SetKeyName(1, "Icon_Wait.ico");
            this.imageList_State.Images.SetKeyName(2, "Icon_Empty.ico");
            this.imageList_State.Images.SetKeyName(3, "Icon_Red.ico");
            this.imageList_State.Images.SetKeyName(4, "Icon_Error.ico");
            // 
            // ucModemNet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.P_Main);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "ucModemNet";
            this.Size = new System.Drawing.Size(872, 503);
            this.Load += new System.EventHandler(this.ucModemNet_Load);
            this.P_Main.ResumeLayout(false);
            this.P_Main.PerformLayout();
            this.GrB_Path.ResumeLayout(false);
            this.GrB_Path.PerformLayout();
            this.GrB_Test.ResumeLayout(false);
            this.GrB_Test.PerformLayout();
            this.GrB_Net.ResumeLayout(false);
            this.GrB_NetStatus.ResumeLayout(false);
            this.GrB_Nodes.ResumeLayout(false);
            this.GrB_Nodes.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
