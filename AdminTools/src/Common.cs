/*
 * Shows exceptions as message boxes, choosing the kind of box from a marker string carried in
 * Exception.Source, and wraps the standard Windows Forms message boxes. ThrowWar raises an
 * exception with a given Source; ExceptionCommonProc later reads that Source to choose silence, an
 * error, a warning or an information box.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace AdminTools
{
	/// <summary>
	/// Message boxes, exceptions tagged by Source and the date helpers shared by the cMain parts.
	/// </summary>
	public class Common
	{
		private Common()
		{
		}

		public const string ErException = "_APPLICATION CONTROL EXCEPTION_";
		public const string StopException = "_APPLICATION STOP EXCEPTION_";
		public const string EmptyException = "_APPLICATION EMPTY EXCEPTION_";
		public const string WarningException = "_APPLICATION WARNING EXCEPTION_";
		public const string InfoException = "_APPLICATION INFO EXCEPTION_";

		public static string WARNING_CAPTION = "Внимание!";

		private static readonly string[] DateTimeFormats = new string[]
		{
			"dd.MM.yyyy HH:mm:ss", "dd.MM.yyyy H:mm:ss", "dd.MM.yyyy HH:mm", "dd.MM.yyyy"
		};

		/// <summary>
		/// Parses the program's own date text ("dd.MM.yyyy HH:mm:ss" and its shorter forms),
		/// else any text the current culture reads.
		/// </summary>
		public static DateTime DateTimeParse(string Value)
		{
			DateTime Result;

			// The fixed day-first formats are tried with the invariant culture first; only if none
			// matches does DateTime.Parse fall back to the current culture, which throws on text
			// it cannot read.
			if (DateTime.TryParseExact(Value, DateTimeFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out Result))
				return Result;
			return DateTime.Parse(Value);
		}

		public static DateTime ResetTime(DateTime Value)
		{
			return Value.Date;
		}

		public static void ThrowWar(string Text, string Source)
		{
			Exception Ex = new Exception(Text);
			Ex.Source = Source;
			throw Ex;
		}

		public static void ExceptionCommonProc(Exception ex)
		{
			switch (ex.Source)
			{
				// Empty and stop markers end handling with no message shown.
				case EmptyException:
				case StopException:
					return;
				case ErException:
					// An error marker with an empty message shows nothing.
					if (ex.Message != "")
						ShowErr(ex.Message);
					break;
				case WarningException:
					ShowWar(ex.Message);
					break;
				case InfoException:
					ShowNot(ex.Message);
					break;
				default:
					// Any other Source, such as one the runtime sets on an ordinary exception,
					// shows the message, any inner message, the Source and the stack trace.
					ShowErr(ex.Message + "\r\n" + (ex.InnerException != null ? ex.InnerException.Message + "\r\n" : "") + ex.Source + "\r\n" + ex.StackTrace);
					break;
			}
		}

		public static bool ShowYesNoDialog(string Text, string Caption)
		{
			// Returns true only when Yes is clicked; Yes is the default button.
			return MessageBox.Show(Text, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
		}

		public static void ShowErr(string Text)
		{
			MessageBox.Show(Text, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
		}

		public static void ShowNot(string Text)
		{
			MessageBox.Show(Text, cConst.INFO_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
		}

		public static void ShowWar(string Text)
		{
			MessageBox.Show(Text, WARNING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
		}
	}
}
