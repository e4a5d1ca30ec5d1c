/*
 * Dialog that edits a PnpExecuteParams: which meter protocols to try, in what order, and whether
 * to read the meter address and factory number. On load, the stored per-protocol positions become
 * a checked list, with enabled protocols first and the rest appended unchecked. The Up and Down
 * buttons swap neighbouring rows. OK writes the checked rows' order and the check boxes back into
 * the same object and closes, but keeps the dialog open when nothing is checked; Cancel only
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace ModemTools
{
	/// <summary>
	/// Описание класса PnpParams.
	/// </summary>
	public partial class PnpParams : DevExpress.XtraEditors.XtraForm
	{
		#region Описание констант
		private const string CstrFormCaption = "Параметры Plug And Play";
		private const string CstrMeterFucNum = "Считывать заводской номер счётчика";
		private const string CstrMeterAddr = "Считывать адрес счётчика";
		private const string CstrProtocols = "Протоколы счётчиков";
		private const string CstrPriorityUp = "Вверх";
		private const string CstrPriorityDown = "Вниз";
		private const string CstrErrNoCheckedProtocols = "Необходимо выбрать хотя бы один протокол счётчиков";
		private const string CstrOk = "OK";
		private const string CstrCancel = "Отмена";
		#endregion

		#region Описание приватных свойств
		private PnpExecuteParams PnpExecutePars;
		#endregion

		#region Описание констант c инициализацией
		/// <summary>
		/// Indexed by the integer value of PNP_METERS_PROTOCOLS, so it needs one entry for every
		/// value below N, in enum order.
		/// </summary>
		private string[] ProtocolsDesc = new string[] {
			"CE208 TELTAVAN, CE308 TELTAVAN",
			"CE201, CE301, CE303, CE308 IEC"};
		#endregion

		#region Конструкторы
		public PnpParams(ref PnpExecuteParams pars)
		{
			InitializeComponent();
			PnpExecutePars = pars;
		}
		#endregion

		#region Обработчики событий
		private void PnpParams_Load(object sender, EventArgs e)
		{
			// Сообщения на форме
			this.Text = CstrFormCaption;
			ChEdit_MeterFucNum.Text = CstrMeterFucNum;
			ChEdit_MeterFucNum.Visible = false;//  Функция пока не работает
			ChEdit_MeterAddr.Text = CstrMeterAddr;
			GrC_Protocols.Text = CstrProtocols;
			// Задание протоколов счётчиков
			List<ProtocolPos> ProtocolFifo = new List<ProtocolPos>();
			// ExecuteParams stores these positions, and a negative position means the protocol is
			// switched off.
			ProtocolFifo.Add(new ProtocolPos(PNP_METERS_PROTOCOLS.TELTAVAN, PnpExecutePars.ProtPosTeltavan));
			ProtocolFifo.Add(new ProtocolPos(PNP_METERS_PROTOCOLS.MAK, PnpExecutePars.ProtPosMak));
			ProtocolFifo.Sort(new ProtocolPos.SortByPos());
			// Protocols is rebuilt here, on Load, before the user presses OK or Cancel.
			PnpExecutePars.Protocols.Clear();
			for (int i = 0; i < ProtocolFifo.Count; i++)
			{
				if (ProtocolFifo[i].Pos >= 0)
					PnpExecutePars.Protocols.Add(ProtocolFifo[i].Protocol);
			}
			for (int i = 0; i < PnpExecutePars.Protocols.Count; i++)
				ChListBoxControl_Protocols.Items.Add(
					PnpExecutePars.Protocols[i],	ProtocolsDesc[(int)PnpExecutePars.Protocols[i]],
					System.Windows.Forms.CheckState.Checked, true);
			// Добавляем неиспользованные протоколы
			for (int i = 0; i < (int)PNP_METERS_PROTOCOLS.N; i++)
			{
				int j = 0;
				// Convert.ToInt32 lets both the enum values added above and the plain int values
				// added below be compared with i.
				for (j = 0; j < ChListBoxControl_Protocols.Items.Count; j++)
					if (Convert.ToInt32(ChListBoxControl_Protocols.Items[j].Value) == i)
						break;
				// If j has reached Count, protocol i is not listed yet, so it is appended
				// unchecked after the enabled ones.
				if (j >= ChListBoxControl_Protocols.Items.Count)
					ChListBoxControl_Protocols.Items.Add(i, ProtocolsDesc[i],
						System.Windows.Forms.CheckState.Unchecked, true);
			}
			B_PriorityUp.Text = CstrPriorityUp;
			B_PriorityDown.Text = CstrPriorityDown;
			B_OK.Text = CstrOk;
			B_Cancel.Text = CstrCancel;
			// Заполнение параметров из входного буфера
			if (PnpExecutePars.ReadMeterFacNum)
				ChEdit_MeterFucNum.CheckState = CheckState.Checked;
			if (PnpExecutePars.ReadMeterAddress)
				ChEdit_MeterAddr.CheckState = CheckState.Checked;
		}

		private bool ExecuteParams()
		{
			// Считываем протоколы
			List<PNP_METERS_PROTOCOLS> protocols = new List<PNP_METERS_PROTOCOLS>();
			// Both start at -1 so that a protocol left unchecked is saved as switched off.
			PnpExecutePars.ProtPosTeltavan = -1;
			PnpExecutePars.ProtPosMak = -1;
			for (int i = 0; i < ChListBoxControl_Protocols.Items.Count; i++)
			{
				if (ChListBoxControl_Protocols.Items[i].CheckState == CheckState.Checked)
				{
					PNP_METERS_PROTOCOLS val = (PNP_METERS_PROTOCOLS)ChListBoxControl_Protocols.Items[i].Value;
					protocols.Add(val);
					switch (val)
					{
						case PNP_METERS_PROTOCOLS.TELTAVAN:
							// The position is the row index in the whole list, unchecked rows
							// included, so numbers can be skipped. With an unchecked row at 0 and
							// TELTAVAN checked at 1, ProtPosTeltavan is 1. Load only sorts by
							// these values and tests their sign.
							PnpExecutePars.ProtPosTeltavan = i;
							break;
						case PNP_METERS_PROTOCOLS.MAK:
							PnpExecutePars.ProtPosMak = i;
							break;
						default:
							break;// PNP_METERS_PROTOCOLS.N - на всякий случай
					}
				}
			}
			// Проверка протоколов на выбор как минимум одного
			if (protocols.Count == 0)
			{
				// Returning before Close keeps the dialog open so a protocol can be checked.
				// ProtPosTeltavan and ProtPosMak are already -1 at this point.
				Main.ShowErr(CstrErrNoCheckedProtocols);
				return false;
			}
			// Передача наружу выбранных протоколов с их очерёдностью
			PnpExecutePars.Protocols = protocols;
			// Переносим параметры в структуру-буфер для наружнего использования
			PnpExecutePars.ReadMeterFacNum = ChEdit_MeterFucNum.CheckState == CheckState.Checked;
			PnpExecutePars.ReadMeterAddress = ChEdit_MeterAddr.CheckState == CheckState.Checked;
			Close();
			return true;
		}

		private void ChangePriority(bool upFlag)
		{
			// With no row selected SelectedIndex is -1, and there is nothing to move.
			int clickedPos = ChListBoxControl_Protocols.SelectedIndex;
			if (clickedPos < 0)
				return;
			int setPos;
			if (upFlag)// Вверх
			{
				if (clickedPos == 0)// Нечего повышать - приоритет максимальный
					return;
				setPos = clickedPos - 1;
			}
			else// Вниз
			{
				if (clickedPos == ChListBoxControl_Protocols.Items.Count - 1)// Нечего понижать - приоритет минимальный
					return;
				setPos = clickedPos + 1;
			}
			// Swapping moves each item with its value and check state. Reselecting setPos lets
			// repeated clicks keep moving the same row: row 2 of 3 moved up ends up selected at 1.
			CheckedListBoxItem tmpCheckedListBoxItem = ChListBoxControl_Protocols.Items[setPos];
			ChListBoxControl_Protocols.Items[setPos] = ChListBoxControl_Protocols.Items[clickedPos];
			ChListBoxControl_Protocols.Items[clickedPos] = tmpCheckedListBoxItem;
			ChListBoxControl_Protocols.SelectedIndex = setPos;
		}

		private void B_PriorityUp_Click(object sender, EventArgs e)
		{
			ChangePriority(true);
		}

		private void B_PriorityDown_Click(object sender, EventArgs e)
		{
			ChangePriority(false);
		}

		/// <summary>
		/// The return value is not used because ExecuteParams closes the form itself on success.
		/// </summary>
		private void B_OK_Click(object sender, EventArgs e)
		{
			ExecuteParams();
		}

		private void B_Cancel_Click(object sender, EventArgs e)
		{
			Close();
		}
		#endregion
	}
}
