/*
 * Windows Forms panel that sends network commands to a Witlink central node and shows what comes
 * back. Each button first clears the fields it will refill. It then passes one or two operation
 * indices to Execute, which resets the shared fMain.ModemOps, queues each operation and starts the
 * modem command. Results come back through the public Set* methods: two of them use Invoke to move
 * onto the UI thread, while SetWNetVisual reads the counts from the finished operations. The
 * constructor stores the instance in the static ThisObj so those methods can be reached from
 * outside.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ModemTools
{
	/// <summary>
	/// Panel of the Witlink central node's network: the operations WITLINK_ReadNet ..
	/// WITLINK_NodesNotOnlineN that WitlinkDevice executes.
	/// </summary>
	public partial class ucWNet : UserControl
	{
		/// <summary>
		/// Captions applied in ucWNet_Load; CstrNodesN and CstrOnlineNodesN are also prefixed to
		/// the values shown by SetReadNodesData.
		/// </summary>
		private const string CstrNet = " Сеть центрального узла ";
		private const string CstrStartNet = "Запустить";
		private const string CstrStopNet = "Остановить";
		private const string CstrDelNodes = "Удалить все узлы";
		private const string CstrNodes = " Узлы сети ";
		private const string CstrNodesN = "Всего узлов: ";
		private const string CstrOnlineNodesN = "На связи: ";
		private const string CstrCounts = " Абоненты сети ";
		private const string CstrOnlineN = "Ждущих соединения:";
		private const string CstrNotOnlineN = "Не ждущих соединения:";

		public static ucWNet ThisObj = null;

		public ucWNet()
		{
			InitializeComponent();
			// A later instance overwrites this, so ThisObj always points at the most recently
			// constructed panel.
			ThisObj = this;
		}

		private void ucWNet_Load(object sender, EventArgs e)
		{
			GrB_Net.Text = CstrNet;
			B_StartNet.Text = CstrStartNet;
			B_StopNet.Text = CstrStopNet;
			B_DelNodes.Text = CstrDelNodes;
			GrB_Nodes.Text = CstrNodes;
			B_ReadNodes.Text = Main.CstrRead;
			L_NodesN.Text = "";
			L_OnlineNodesN.Text = "";
			C_Num.Text = "№";
			C_Address.Text = "Адрес";
			C_RoutingLevel.Text = "Уровень маршрутизации";
			GrB_Counts.Text = CstrCounts;
			L_OnlineN.Text = CstrOnlineN;
			L_NotOnlineN.Text = CstrNotOnlineN;
			B_ReadCounts.Text = Main.CstrRead;
		}

		private void Execute(params ModemOpsIndex[] ops)
		{
			try
			{
				// The shared operation set is reset before queuing, and the whole batch is started
				// by the single ExecuteModemCmd call after the loop.
				fMain.ModemOps.Reset();
				foreach (ModemOpsIndex op in ops)
				{
					fMain.ExecuteOp(op, OPER_TYPE.EXECUTE, SetDataVisual.Def);
				}
				Device.ExecuteModemCmd(-1);
			}
			catch (Exception ex)
			{
				// Any failure while queuing or starting goes to the common handler, so a click
				// never throws out to the form.
				Main.ExceptionCommonProc(ex);
			}
		}

		private void B_StartNet_Click(object sender, EventArgs e)
		{
			Execute(ModemOpsIndex.WITLINK_StartNet);
		}

		private void B_StopNet_Click(object sender, EventArgs e)
		{
			Execute(ModemOpsIndex.WITLINK_StopNet);
		}

		private void B_DelNodes_Click(object sender, EventArgs e)
		{
			// The list is emptied before the command is sent, so it stays empty even if the
			// command fails.
			LV_Nodes.Items.Clear();
			Execute(ModemOpsIndex.WITLINK_DelNodes);
		}

		private void B_ReadNodes_Click(object sender, EventArgs e)
		{
			// Clearing restarts the row numbering in SetNewNodeData and removes the labels left by
			// an earlier read.
			LV_Nodes.Items.Clear();
			L_NodesN.Text = "";
			L_OnlineNodesN.Text = "";
			Execute(ModemOpsIndex.WITLINK_ReadNet);
		}

		private void B_ReadCounts_Click(object sender, EventArgs e)
		{
			Tb_OnlineN.Text = "";
			Tb_NotOnlineN.Text = "";
			Execute(ModemOpsIndex.WITLINK_NodesOnlineN, ModemOpsIndex.WITLINK_NodesNotOnlineN);
		}

		/// <summary>
		/// Shows the node count and the online count; called from the worker thread.
		/// </summary>
		public void SetReadNodesData(List<string> data)
		{
			Invoke(new MethodInvoker(() =>
			{
				// data must hold at least two entries: index 0 is the total and index 1 the online
				// count.
				L_NodesN.Text = CstrNodesN + data[0];
				L_OnlineNodesN.Text = CstrOnlineNodesN + data[1];
			}));
		}

		/// <summary>
		/// Adds a node to the list; called from the worker thread.
		/// </summary>
		public void SetNewNodeData(WitlinkDevice.NodeData node)
		{
			Invoke(new MethodInvoker(() =>
			{
				// The row number is the count before adding plus one: with two rows shown, the
				// next node gets 3.
				ListViewItem item = new ListViewItem((LV_Nodes.Items.Count + 1).ToString());
				item.SubItems.Add(node.Address);
				item.SubItems.Add(node.RoutingLevel.ToString());
				LV_Nodes.Items.Add(item);
			}));
		}

		/// <summary>
		/// Shows the counts read by the finished operation.
		/// </summary>
		public void SetWNetVisual()
		{
			// Each box is filled only when its operation was queued, so a box whose operation did
			// not run keeps the text it had.
			if (fMain.IsOperationSelected(ModemOpsIndex.WITLINK_NodesOnlineN, SetDataVisual.Def))
			{
				Tb_OnlineN.Text = fMain.ModemOps.Operations[(byte)ModemOpsIndex.WITLINK_NodesOnlineN].StrVal;
			}
			if (fMain.IsOperationSelected(ModemOpsIndex.WITLINK_NodesNotOnlineN, SetDataVisual.Def))
			{
				Tb_NotOnlineN.Text = fMain.ModemOps.Operations[(byte)ModemOpsIndex.WITLINK_NodesNotOnlineN].StrVal;
			}
		}
	}
}
