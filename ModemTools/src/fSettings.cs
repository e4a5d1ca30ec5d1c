/*
 * Edits one setting, the extra time in milliseconds to wait for an answer, held in fMain.Settings.
 * On load the form sets its captions, limits the text box length and shows the current value.
 * Keystrokes and text changes are checked by VisLib helpers against a maximum of 600000. OK writes
 * the value through ApplySettings and closes only if that succeeds, while Cancel closes without
 * writing.
 */
using System;
using System.Windows.Forms;
using DraraRia;

namespace ModemTools
{
	public partial class fSettings : Form
	{
		#region Создание:
		public fSettings()
		{
			InitializeComponent();
		}
		#endregion


		#region Загрузка и закрытие:

		// Загрузка:
		private void SettingsFrom_Load(object sender, EventArgs e)
		{
			// Строковые ресурсы:
			Text = "Настройки"; // Глобализация
			B_Ok.Text = "OK";
			B_Cancel.Text = "Отмена";
			L_WaitAnswerAddTimeOut.Text = "Дополнительное время ожидания ответа, мс:";
			// The length limit is the number of digits in the maximum, so 600000 allows 6
			// characters.
			Tb_WaitAnswerAddTimeOut.MaxLength = WaitAnswerAddTimeOut_MaxVal.ToString().Length;
			Tb_WaitAnswerAddTimeOut.Text = fMain.Settings.WaitAnswerAddTimeOut.ToString();
		}
		private void B_Cancel_Click(object sender, EventArgs e)
		{
			Close();
		}
		private void B_Ok_Click(object sender, EventArgs e)
		{
			try
			{
				// If validation fails, the form stays open with focus in the text box.
				if (!ApplySettings())
					return;
				Close();
			}
			catch (Exception eR)
			{
				Main.ExceptionCommonProc(eR);
			}
		}

		#endregion



		/// <summary>
		/// Применение настроек
		/// </summary>
		private bool ApplySettings()
		{
			if (Tb_WaitAnswerAddTimeOut.Text == "")
			{
				Main.ShowErr("Значение не должно быть пустым");
				Tb_WaitAnswerAddTimeOut.Focus();
				return false;
			}
			uint waitAnswerAddTimeOut;
			// TryParse also rejects text that is too large for a uint, or that holds a sign or
			// letters.
			if (!uint.TryParse(Tb_WaitAnswerAddTimeOut.Text, out waitAnswerAddTimeOut))
			{
				Main.ShowErr("Указано некорректное значение");
				Tb_WaitAnswerAddTimeOut.Focus();
				return false;
			}
			fMain.Settings.WaitAnswerAddTimeOut = waitAnswerAddTimeOut;
			return true;
		}


		#region Проверки и контроль ввода:

		// Время, чтобы не было больше MaxVal:
		uint WaitAnswerAddTimeOut_MaxVal = 600000; // Макс, десять минут
		private void Tb_WaitAnswerAddTimeOut_TextChanged(object sender, EventArgs e)
		{
			VisLib.TB_ControlMaxVal(sender, WaitAnswerAddTimeOut_MaxVal);
		}

		/// <summary>
		/// Можно вводить только целые положительные числа:
		/// </summary>
		private void Tb_WaitAnswerAddTimeOut_KeyPress(object sender, KeyPressEventArgs e)
		{
			VisLib.TB_OnlyNum(sender, e, false);
		}
		#endregion

		
	}
}
