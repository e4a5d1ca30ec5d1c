/*
 * Static helpers for WinForms text boxes and message boxes. The KeyPress handlers block disallowed
 * characters by toggling the box's ReadOnly flag, and CheckNumberSymbols is the shared filter
 * behind them. The change handlers uppercase hex digits or clamp a typed number into a range, and
 * the Show methods take their captions from the constants below.
 */
using System.Windows;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System;
using System.Xml.Serialization;

namespace DraraRia
{
	/// <summary>
	/// Library
	/// </summary>
	public class VisLib
	{
		#region Переменные
		// Константы для Messagebox
		public const string C_Error = "Ошибка...";
		public const string C_Not = "Сообщение...";
		/// <summary>
		/// The first letter of this name is the Cyrillic С, not the Latin C, and ShowWar refers to
		/// it with that character.
		/// </summary>
		public const string С_War = "Внимание!";
		public const string C_Assert = "_ASSERT_";
		#endregion

		#region Управление вводом и выводом
		/// <summary>
		/// Setting ReadOnly gives a WinForms TextBox the read-only system background, so the color
		/// is read first and written back to keep the box looking editable.
		/// </summary>
		public static void SetTextBoxReadOnlyTrue(TextBox tb)
		{
			Color bc = tb.BackColor;
			tb.ReadOnly = true;
			tb.BackColor = bc;
		}

		/// <summary>
		/// A rejected key makes the box read-only, so that key is not inserted. The box stays
		/// read-only until the next key that passes the filter clears the flag.
		/// </summary>
		public static void TB_OnlyNum(Object sender, KeyPressEventArgs e, bool fractionalNumberFl = false)
		{
			// Разрешаем ввод только цифр и delete и backspace для очистки контрола	
			if ( CheckNumberSymbols(e.KeyChar, fractionalNumberFl, false) )
				((TextBox)sender).ReadOnly = false;
			else
				SetTextBoxReadOnlyTrue((TextBox)sender);
			return;
		}

		public static bool CheckNumberSymbols(char val, bool fractionalNumberFl = false, bool hexFl = false)
		{
			// (char)8 is Backspace, so erasing still works in a box filtered by these handlers.
			if( ( val >= '0' && val <= '9' ) || val == (char)8)
				return true;
			if (hexFl && ( val >= 'A' && val <= 'F' || val >= 'a' && val <= 'f') )
				return true;
			if (fractionalNumberFl && val == '.')
				return true;
			if (val == (char)(3) || val == (char)(22))// Ctrl+C или Ctrl+V
				return true;
			return false;
		}

		public static void TB_OnlyHex(Object sender, KeyPressEventArgs e)
		{
			if (CheckNumberSymbols(e.KeyChar, false, true))
				((TextBox)sender).ReadOnly = false;
			else
				SetTextBoxReadOnlyTrue((TextBox)sender);
		}

		/// <summary>
		/// Only 'a'..'f' are changed, by subtracting 32, the ASCII gap between the cases: "1af"
		/// becomes "1AF".
		/// </summary>
		public static void TB_ControlBigHex(Object sender, EventArgs e)
		{
			if (((TextBox)sender).Text == "" )
				return;
			char[] hex = new char[((TextBox)sender).Text.Length];
			((TextBox)sender).Text.ToCharArray(0, ((TextBox)sender).Text.Length).CopyTo(hex, 0);
			for (ushort i = 0; i < ((TextBox)sender).Text.Length; i++)
			{
				if (hex[i] >= 'a' && hex[i] <= 'f')
					hex[i] = (char)(hex[i] - 32);
			}
			((TextBox)sender).Text = new string(hex);
		}

		public static void TB_ControlMaxVal(Object sender, uint MaxValue)
		{
			TB_ControlMaxVal((TextBox)sender, MaxValue);
		}
		
		/// <summary>
		/// Parsing into a 64-bit value lets input larger than uint still compare against MaxValue.
		/// With MaxValue 255, "300" becomes "255"; empty or non-numeric text is left as it is.
		/// </summary>
		public static void TB_ControlMaxVal(TextBox TB, uint MaxValue)
		{
			if (TB.Text == "")
				return;
			ulong val = 0;
			if (!UInt64.TryParse(TB.Text, out val))
				return;
			if (val > MaxValue)
				TB.Text = MaxValue.ToString();
		}

		/// <summary>
		/// Unlike TB_ControlMaxVal, text that does not parse is replaced with MinValue. With
		/// MaxValue 100 and MinValue 10, both "5" and "abc" become "10".
		/// </summary>
		public static void TB_ControlMaxMinVal(Object sender, uint MaxValue, uint MinValue)
		{
			if (((TextBox)sender).Text == "")
				return;
			ulong val = 0;
			if (!UInt64.TryParse(((TextBox)sender).Text, out val))
			{
				((TextBox)sender).Text = MinValue.ToString();
				return;
			}
			if (val > MaxValue)
				((TextBox)sender).Text = MaxValue.ToString();
			if (val < MinValue)
				((TextBox)sender).Text = MinValue.ToString();
		}


		/// <summary>
		/// Окно сообщения об ошибке
		/// </summary>
		/// <param name="Text">Текст сообщения</param>
		public static void ShowErr(string Text)
		{
			MessageBox.Show(Text, C_Error, MessageBoxButtons.OK, MessageBoxIcon.Error );
		}

		/// <summary>
		/// Окно сообщения об ошибке
		/// </summary>
		/// <param name="fReference">Ссылка на окно, из которого вызывается сообщение</param>
		/// <param name="Text">Текст сообщения</param>
		public static void ShowErr(IWin32Window fReference, string Text)
		{
			MessageBox.Show(fReference, Text, C_Error, MessageBoxButtons.OK, MessageBoxIcon.Error );
		}

		/// <summary>
		/// Окно какого-то сообщения
		/// </summary>
		/// <param name="Text">Текст сообщения</param>
		public static void ShowNot(string Text)
		{
			MessageBox.Show(Text, C_Not, MessageBoxButtons.OK, MessageBoxIcon.Information );
		}

		/// <summary>
		/// Окно предупреждения
		/// </summary>
		/// <param name="Text">Текст предупреждения</param>
		public static void ShowWar(string Text)
		{
			MessageBox.Show(Text, С_War, MessageBoxButtons.OK, MessageBoxIcon.Warning );
		}

		/// <summary>
		/// Символ - цифра?
		/// </summary>
		/// <param name="key">Символ</param>
		/// <returns>true - цифра</returns>
		public static bool ControlCharNum(Char key)
		{
			if( ( key >= '0' && key <= '9' ) )
				return true;
			else
				return false;
		}
		#endregion

		/// <summary>
		/// Проверка выражения
		/// </summary>
		/// <param name="Expression">Выражение</param>
		public static void Assert(bool Expression)
		{
			// Source is set to C_Assert so a caller catching the Exception can recognise an
			// assertion by its Source.
			if (!Expression)
				throw new Exception("Assertion Failed!"){Source = C_Assert};
		}

		/// <summary>
		/// Проверка на только цифры
		/// </summary>
		/// <param name="s">Строка</param>
		/// <returns>true - Только цифры</returns>
		public static bool StringIsDigit(string s)
		{
			// Char.IsDigit accepts any Unicode decimal digit, not only the ASCII '0'..'9' that
			// ControlCharNum checks; an empty string returns true.
			for (int i = 0; i < s.Length; i++)
				if (!Char.IsDigit(s, i))
					return false;
			return true;
		}
	}
}
