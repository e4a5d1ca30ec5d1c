/*
 * Static helpers used by the counter-changer control. One turns a stored configuration value into
 * an EXT_VALUE whose native buffer holds the value's raw bytes. Others show, advance and close a
 * progress overlay placed on ParentControl, and check the edited command values against their
 * editor limits before saving them for a range of selected devices. The last switches the loaded
 * device module and carries the protocol, channel and storage settings over to it. The progress
 * methods share the static _cProgress and _cProgressM fields, so Create must run before Add and
 * Close.
 */
using System;

namespace counterChanger
{
    public partial class UcCounterChanger : System.Windows.Forms.UserControl
	{
			/// <summary>
			/// Builds an EXT_VALUE for one value of tmpConfig. The first switch parses the text
			/// into a typed local, and the second switch sizes a native buffer and copies that
			/// local's bytes into it. With actionType 1 the buffer is filled. With any other
			/// actionType only an empty buffer of the right size is made.
			/// </summary>
			private static unsafe AdminTools.cMain.EXT_VALUE WriteConfigValueToBuffer(byte actionType, int groupId, int paramId, int valueId)
		{
			int i = 0;
			AdminTools.cMain.EXT_VALUE result = default(AdminTools.cMain.EXT_VALUE);
			string text;
			// These starting values are what gets written when an index is out of range or a parse
			// fails: 0, 0.0, an empty string and empty arrays.
			int num = 0;
			byte b = 0;
			long num2 = 0L;
			double num3 = 0.0;
			string text2 = "";
			// Fallback for editor types 4 and 9 when no date can be parsed; its fields are still
			// copied into dATETIME below.
			DateTime dateTime = new DateTime(2001, 1, 1);
			AdminTools.cSetting.DATETIME dATETIME = default(AdminTools.cSetting.DATETIME);
			byte[] array = new byte[0];
			long[] array2 = new long[0];
			double[] array3 = new double[0];
			DateTime[] array4 = new DateTime[0];
			if (actionType == 1)
			{
				switch (AdminTools.cMain.Editor[AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].EditorID].EditorType)
				{
				// A flag editor: the text "+" gives 1, and any other text, including empty, gives
				// 0.
				case 0:
					if (AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].Value == "+")
					{
						num2 = 1L;
					}
					else
					{
						num2 = 0L;
					}
					break;
				case 1:
					// For list editors the stored text is an index into the editor's Item list.
					// This int.Parse is outside any try, so non-numeric text throws out of the
					// method.
					num = int.Parse(AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].Value);
					// An index outside 0..Item.Length-1 keeps num2 at 0. For example, index 5 with
					// 3 items writes 0.
					if (num >= 0 && num < AdminTools.cMain.Editor[AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].EditorID].Item.Length)
					{
						try
						{
							num2 = long.Parse(AdminTools.cMain.Editor[AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].EditorID].Item[num].Value);
						}
						catch
						{
						}
					}
					break;
				case 2:
					num = int.Parse(AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].Value);
					if (num >= 0 && num < AdminTools.cMain.Editor[AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].EditorID].Item.Length)
					{
						try
						{
							num3 = double.Parse(AdminTools.cMain.Editor[AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].EditorID].Item[num].Value);
						}
						catch
						{
						}
					}
					break;
				case 3:
					num = int.Parse(AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].Value);
					if (num >= 0 && num < AdminTools.cMain.Editor[AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].EditorID].Item.Length)
					{
						text2 = AdminTools.cMain.Editor[AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].EditorID].Item[num].Value;
					}
					break;
				case 4:
					num = int.Parse(AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].Value);
					if (num >= 0 && num < AdminTools.cMain.Editor[AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].EditorID].Item.Length)
					{
						try
						{
							dateTime = DateTime.Parse(AdminTools.cMain.Editor[AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].EditorID].Item[num].Value);
						}
						catch
						{
						}
					}
					// The date is copied field by field into the native DATETIME layout, each
					// field cast to ushort.
					dATETIME.Year = (ushort)dateTime.Year;
					dATETIME.Month = (ushort)dateTime.Month;
					dATETIME.Day = (ushort)dateTime.Day;
					dATETIME.Hour = (ushort)dateTime.Hour;
					dATETIME.Min = (ushort)dateTime.Minute;
					dATETIME.Sec = (ushort)dateTime.Second;
					dATETIME.MSec = (ushort)dateTime.Millisecond;
					break;
				case 5:
					try
					{
						// A free-entry integer: text that does not parse leaves num2 at 0 instead
						// of throwing.
						num2 = long.Parse(AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].Value);
					}
					catch
					{
					}
					break;
				case 6:
					try
					{
						num3 = double.Parse(AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].Value);
					}
					catch
					{
					}
					break;
				case 7:
				case 8:
					// Free-text editors pass the stored text through unchanged.
					text2 = AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].Value;
					break;
				case 9:
					try
					{
						dateTime = DateTime.Parse(AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].Value);
					}
					catch
					{
					}
					dATETIME.Year = (ushort)dateTime.Year;
					dATETIME.Month = (ushort)dateTime.Month;
					dATETIME.Day = (ushort)dateTime.Day;
					dATETIME.Hour = (ushort)dateTime.Hour;
					dATETIME.Min = (ushort)dateTime.Minute;
					dATETIME.Sec = (ushort)dateTime.Second;
					dATETIME.MSec = (ushort)dateTime.Millisecond;
					break;
				case 10:
				{
					// Each character of the stored text selects one item, where '+' means "use
					// this item's value". For example, with 3 items and text "+-+", the result is
					// Item[0], MinLimit, Item[2].
					char[] array5 = AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].Value.ToCharArray();
					array = new byte[AdminTools.cMain.Editor[AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].EditorID].Item.Length];
					for (i = 0; i < array.Length; i++)
					{
						array[i] = byte.Parse(AdminTools.cMain.Editor[AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].EditorID].MinLimit);
					}
					// If the text has fewer characters than there are items, every slot keeps the
					// MinLimit value.
					if (array5.Length >= array.Length)
					{
						for (i = 0; i < array.Length; i++)
						{
							if (array5[i] == '+')
							{
								array[i] = byte.Parse(AdminTools.cMain.Editor[AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].EditorID].Item[i].Value);
							}
						}
					}
					break;
				}
				case 11:
				{
					// The same '+' mask as case 10, but the slots are 64-bit integers.
					char[] array5 = AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].Value.ToCharArray();
					array2 = new long[AdminTools.cMain.Editor[AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].EditorID].Item.Length];
					for (i = 0; i < array2.Length; i++)
					{
						array2[i] = long.Parse(AdminTools.cMain.Editor[AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].EditorID].MinLimit);
					}
					if (array5.Length >= array2.Length)
					{
						for (i = 0; i < array2.Length; i++)
						{
							if (array5[i] == '+')
							{
								array2[i] = long.Parse(AdminTools.cMain.Editor[AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].EditorID].Item[i].Value);
							}
						}
					}
					break;
				}
				case 12:
				{
					char[] array5 = AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].Value.ToCharArray();
					array3 = new double[AdminTools.cMain.Editor[AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].EditorID].Item.Length];
					for (i = 0; i < array3.Length; i++)
					{
						array3[i] = double.Parse(AdminTools.cMain.Editor[AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].EditorID].MinLimit);
					}
					if (array5.Length >= array3.Length)
					{
						for (i = 0; i < array3.Length; i++)
						{
							if (array5[i] == '+')
							{
								array3[i] = double.Parse(AdminTools.cMain.Editor[AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].EditorID].Item[i].Value);
							}
						}
					}
					break;
				}
				case 13:
				{
					char[] array5 = AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].Value.ToCharArray();
					array4 = new DateTime[AdminTools.cMain.Editor[AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].EditorID].Item.Length];
					for (i = 0; i < array4.Length; i++)
					{
						array4[i] = DateTime.Parse(AdminTools.cMain.Editor[AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].EditorID].MinLimit);
					}
					if (array5.Length >= array4.Length)
					{
						for (i = 0; i < array4.Length; i++)
						{
							if (array5[i] == '+')
							{
								array4[i] = DateTime.Parse(AdminTools.cMain.Editor[AdminTools.cMain.Config.Group[groupId].Parameter[paramId].Value[valueId].EditorID].Item[i].Value);
							}
						}
					}
					break;
				}
				}
			}
			// The second phase runs for every actionType. It picks the VType code and byte size
			// from the editor type, then allocates the buffer.
			switch (AdminTools.cMain.Editor[AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].EditorID].EditorType)
			{
			case 0:
			case 1:
			case 5:
				result.VType = 0;
				// SizeOf on a boxed long is 8, so VSize is 8 bytes.
				result.VSize = System.Runtime.InteropServices.Marshal.SizeOf((object)num2);
				text = new string('\0', result.VSize);
				// A BSTR of VSize zero characters reserves 2*VSize zeroed bytes, and only the
				// first VSize are written. The allocation is not freed here; it stays with whoever
				// receives the result.
				result.VBuffer = System.Runtime.InteropServices.Marshal.StringToBSTR(text);
				if (actionType == 1)
				{
					for (i = 0; i < System.Runtime.InteropServices.Marshal.SizeOf((object)num2); i++)
					{
						// Copies the long's bytes in the machine's native byte order through a
						// pointer to the local.
						System.Runtime.InteropServices.Marshal.WriteByte(result.VBuffer, i, ((byte*)(&num2))[i]);
					}
				}
				break;
			case 2:
			case 6:
				result.VType = 1;
				result.VSize = System.Runtime.InteropServices.Marshal.SizeOf((object)num3);
				text = new string('\0', result.VSize);
				result.VBuffer = System.Runtime.InteropServices.Marshal.StringToBSTR(text);
				if (actionType == 1)
				{
					for (i = 0; i < System.Runtime.InteropServices.Marshal.SizeOf((object)num3); i++)
					{
						System.Runtime.InteropServices.Marshal.WriteByte(result.VBuffer, i, ((byte*)(&num3))[i]);
					}
				}
				break;
			case 3:
			case 7:
			case 8:
				// With actionType 0 there is no text yet, so MAX_STRING is used to size the
				// buffer. With an actionType other than 0 or 1, text2 stays empty and VSize is 0.
				if (actionType == 0)
				{
					text2 = AdminTools.cConst.MAX_STRING;
				}
				result.VType = 3;
				// The size is in UTF-16 bytes, so the text "abc" gives VSize 6.
				result.VSize = text2.Length * 2;
				result.VBuffer = System.Runtime.InteropServices.Marshal.StringToBSTR(text2);
				break;
			case 4:
			case 9:
				result.VType = 2;
				result.VSize = System.Runtime.InteropServices.Marshal.SizeOf((object)dATETIME);
				text = new string('\0', result.VSize);
				result.VBuffer = System.Runtime.InteropServices.Marshal.StringToBSTR(text);
				if (actionType == 1)
				{
					for (i = 0; i < System.Runtime.InteropServices.Marshal.SizeOf((object)dATETIME); i++)
					{
						System.Runtime.InteropServices.Marshal.WriteByte(result.VBuffer, i, ((byte*)(&dATETIME))[i]);
					}
				}
				break;
			case 10:
				result.VType = 4;
				// One byte per item, so VSize equals the item count.
				result.VSize = AdminTools.cMain.Editor[AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].EditorID].Item.Length * System.Runtime.InteropServices.Marshal.SizeOf((object)b);
				text = new string('\0', result.VSize);
				result.VBuffer = System.Runtime.InteropServices.Marshal.StringToBSTR(text);
				if (actionType == 1)
				{
					for (i = 0; i < array.Length; i++)
					{
						System.Runtime.InteropServices.Marshal.WriteByte(result.VBuffer, i, array[i]);
					}
				}
				break;
			case 11:
				result.VType = 4;
				// Item i starts at byte offset i*8. With 3 items VSize is 24, and the third value
				// fills bytes 16 to 23.
				result.VSize = AdminTools.cMain.Editor[AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].EditorID].Item.Length * System.Runtime.InteropServices.Marshal.SizeOf((object)num2);
				text = new string('\0', result.VSize);
				result.VBuffer = System.Runtime.InteropServices.Marshal.StringToBSTR(text);
				if (actionType == 1)
				{
					for (i = 0; i < array2.Length; i++)
					{
						num2 = array2[i];
						for (int j = 0; j < System.Runtime.InteropServices.Marshal.SizeOf((object)num2); j++)
						{
							System.Runtime.InteropServices.Marshal.WriteByte(result.VBuffer, i * System.Runtime.InteropServices.Marshal.SizeOf((object)num2) + j, ((byte*)(&num2))[j]);
						}
					}
				}
				break;
			case 12:
				result.VType = 4;
				result.VSize = AdminTools.cMain.Editor[AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].EditorID].Item.Length * System.Runtime.InteropServices.Marshal.SizeOf((object)num3);
				text = new string('\0', result.VSize);
				result.VBuffer = System.Runtime.InteropServices.Marshal.StringToBSTR(text);
				if (actionType == 1)
				{
					for (i = 0; i < array3.Length; i++)
					{
						num3 = array3[i];
						for (int j = 0; j < System.Runtime.InteropServices.Marshal.SizeOf((object)num3); j++)
						{
							System.Runtime.InteropServices.Marshal.WriteByte(result.VBuffer, i * System.Runtime.InteropServices.Marshal.SizeOf((object)num3) + j, ((byte*)(&num3))[j]);
						}
					}
				}
				break;
			case 13:
				result.VType = 4;
				result.VSize = AdminTools.cMain.Editor[AdminTools.cMain.tmpConfig.Group[groupId].Parameter[paramId].Value[valueId].EditorID].Item.Length * System.Runtime.InteropServices.Marshal.SizeOf((object)dATETIME);
				text = new string('\0', result.VSize);
				result.VBuffer = System.Runtime.InteropServices.Marshal.StringToBSTR(text);
				if (actionType == 1)
				{
					for (i = 0; i < array4.Length; i++)
					{
						// dATETIME is reused as scratch for each element before its bytes are
						// copied to offset i*SizeOf(dATETIME).
						dATETIME.Year = (ushort)array4[i].Year;
						dATETIME.Month = (ushort)array4[i].Month;
						dATETIME.Day = (ushort)array4[i].Day;
						dATETIME.Hour = (ushort)array4[i].Hour;
						dATETIME.Min = (ushort)array4[i].Minute;
						dATETIME.Sec = (ushort)array4[i].Second;
						dATETIME.MSec = (ushort)array4[i].Millisecond;
						for (int j = 0; j < System.Runtime.InteropServices.Marshal.SizeOf((object)dATETIME); j++)
						{
							System.Runtime.InteropServices.Marshal.WriteByte(result.VBuffer, i * System.Runtime.InteropServices.Marshal.SizeOf((object)dATETIME) + j, ((byte*)(&dATETIME))[j]);
						}
					}
				}
				break;
			}
			// An EditorType outside 0 to 13 matches neither switch and returns the default
			// EXT_VALUE with a zero buffer.
			return result;
		}
		/// <summary>
		/// Disables the parent's controls and shows the progress overlay for the current Platform:
		/// 1 uses ucProgress and 0 uses ucProgress_m. Any other Platform value disables the
		/// controls without showing an overlay.
		/// </summary>
		public static void CreateProgressDlg(double maxAllProgress, double maxDevProgress)
		{
			if (ParentControl != null)
			{
				// Disabling runs before the overlay is added to ParentControl, so the overlay
				// itself stays enabled and its Stop button can take focus.
				for (int i = 0; i < ParentControl.Controls.Count; i++)
				{
					ParentControl.Controls[i].Enabled = false;
				}
				if (Platform == 1)
				{
					_cProgress = new AdminTools.ucProgress();
					_cProgress.Parent = ParentControl;
					// Centres the overlay. With a parent 800 wide and an overlay 300 wide, Left is
					// 400 - 150 = 250.
					_cProgress.Left = ParentControl.Width / 2 - _cProgress.Width / 2;
					_cProgress.Top = ParentControl.Height / 2 - _cProgress.Height / 2;
					_cProgress.SetProgress(0.0, 0.0, maxAllProgress, maxDevProgress);
					_cProgress.BringToFront();
					_cProgress.Show();
					_cProgress.btnStop.Focus();
				}
				if (Platform == 0)
				{
					_cProgressM = new AdminTools.ucProgress_m();
					_cProgressM.Parent = ParentControl;
					_cProgressM.SetProgress(0.0, 0.0, maxAllProgress, maxDevProgress);
					_cProgressM.BringToFront();
					_cProgressM.Show();
					_cProgressM.btnStop.Focus();
				}
			}
		}
		/// <summary>
		/// Undoes CreateProgressDlg. It is safe to call when no overlay exists, because each field
		/// is checked and then set to null.
		/// </summary>
		public static void CloseProgressDlg()
		{
			if (_cProgress != null)
			{
				// Disposing a control removes it from its parent, so the loop below re-enables
				// only the original controls.
				_cProgress.Dispose();
				_cProgress = null;
			}
			if (_cProgressM != null)
			{
				_cProgressM.Dispose();
				_cProgressM = null;
			}
			if (ParentControl != null)
			{
				// Every child is enabled, including any that were disabled before the overlay
				// opened.
				for (int i = 0; i < ParentControl.Controls.Count; i++)
				{
					ParentControl.Controls[i].Enabled = true;
				}
			}
		}
		/// <summary>
		/// Reports progress to the optional callback and to whichever overlay is open.
		/// </summary>
		public static void AddToProgressDlg(double count, bool newDevice)
		{
			if (FnNetReportProgresAddValue != null)
			{
				// Convert.ToInt32 rounds to the nearest even number on ties, so 2.5 reports 2 and
				// 3.5 reports 4.
				FnNetReportProgresAddValue(Convert.ToInt32(count));
			}
			if (_cProgress != null)
			{
				_cProgress.AddToProgress(count, newDevice);
			}
			if (_cProgressM != null)
			{
				_cProgressM.AddToProgress(count, newDevice);
			}
			// Pumps the message queue so the overlay repaints and its Stop button can be clicked
			// during a long loop. Event handlers may run inside this call.
			System.Windows.Forms.Application.DoEvents();
		}
		/// <summary>
		/// Checks every command value against its editor. It shows a message box and returns false
		/// at the first failure, and otherwise saves the command for each selected device in the
		/// given range.
		/// </summary>
		public static bool CheckCommand(int startDeviceIndex, int deviceCount)
		{
						// The counter is incremented before any check, so rejected requests are
						// counted too.
						RequestCount += 1uL;
						for (int i = 0; i < AdminTools.cMain.Command.Value.Length; i++)
			{
				// Values without a caption are named by their 1-based position for the error
				// messages.
				string text = AdminTools.cSetting.GetCaption(2,0,AdminTools.cMain.Command .Value[i].CaptionID );
				if (text == "")
				{
					text = AdminTools.cConst.VALUE_CAP + " " + (i + 1).ToString();
				}
				try
				{
					if (AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].EditorType == 5)
					{
						// A lone "-" is treated as empty and cleared, and the empty check below
						// then rejects it. With limits 0 to 100, "150" fails the maximum check.
						if (AdminTools.cMain.Command.Value[i].Value != "" && AdminTools.cMain.Command.Value[i].Value != "-")
						{
							if (long.Parse(AdminTools.cMain.Command.Value[i].Value) > long.Parse(AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].MaxLimit))
							{
								System.Windows.Forms.MessageBox.Show(text + " - " + AdminTools.cConst.VALUE_MAX_ERR_CAP + " " + AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].MaxLimit, AdminTools.cConst.ERROR_CAPTION, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1);
								return false;
							}
							if (long.Parse(AdminTools.cMain.Command.Value[i].Value) < long.Parse(AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].MinLimit))
							{
								System.Windows.Forms.MessageBox.Show(text + " - " + AdminTools.cConst.VALUE_MIN_ERR_CAP + " " + AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].MinLimit, AdminTools.cConst.ERROR_CAPTION, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1);
								return false;
							}
						}
						else
						{
							AdminTools.cMain.Command.Value[i].Value = "";
						}
					}
					if (AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].EditorType == 6)
					{
						// Also treats a lone "," as empty, since it cannot be parsed as a number.
						if (AdminTools.cMain.Command.Value[i].Value != "" && AdminTools.cMain.Command.Value[i].Value != "-" && AdminTools.cMain.Command.Value[i].Value != ",")
						{
							if (double.Parse(AdminTools.cMain.Command.Value[i].Value) > double.Parse(AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].MaxLimit))
							{
								System.Windows.Forms.MessageBox.Show(text + " - " + AdminTools.cConst.VALUE_MAX_ERR_CAP + " " + AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].MaxLimit, AdminTools.cConst.ERROR_CAPTION, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1);
								return false;
							}
							if (double.Parse(AdminTools.cMain.Command.Value[i].Value) < double.Parse(AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].MinLimit))
							{
								System.Windows.Forms.MessageBox.Show(text + " - " + AdminTools.cConst.VALUE_MIN_ERR_CAP + "  " + AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].MinLimit, AdminTools.cConst.ERROR_CAPTION, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1);
								return false;
							}
						}
						else
						{
							AdminTools.cMain.Command.Value[i].Value = "";
						}
					}
					// An empty date is not checked here but is rejected by the empty check below.
					if (AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].EditorType == 9 && AdminTools.cMain.Command.Value[i].Value != "")
					{
						if (DateTime.Compare(DateTime.Parse(AdminTools.cMain.Command.Value[i].Value), DateTime.Parse(AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].MaxLimit)) > 0)
						{
							System.Windows.Forms.MessageBox.Show(text + " - " + AdminTools.cConst.VALUE_MAX_ERR_CAP + " " + AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].MaxLimit, AdminTools.cConst.ERROR_CAPTION, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1);
							return false;
						}
						if (DateTime.Compare(DateTime.Parse(AdminTools.cMain.Command.Value[i].Value), DateTime.Parse(AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].MinLimit)) < 0)
						{
							System.Windows.Forms.MessageBox.Show(text + " - " + AdminTools.cConst.VALUE_MIN_ERR_CAP + " " + AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].MinLimit, AdminTools.cConst.ERROR_CAPTION, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1);
							return false;
						}
					}
				}
				catch
				{
					// Any parse failure in the limit checks, of the value or of the editor's own
					// limits, reports the field as not filled.
					System.Windows.Forms.MessageBox.Show(text + " - " + AdminTools.cConst.EDITOR_FILL_ERR_CAP, AdminTools.cConst.ERROR_CAPTION, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1);
					return false;
				}
				// Only string editors (7, 8) and mask editors (10 to 13) may be left empty.
				if (AdminTools.cMain.Command.Value[i].Value == "" && AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].EditorType != 7 && AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].EditorType != 8 && AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].EditorType != 10 && AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].EditorType != 11 && AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].EditorType != 12 && AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].EditorType != 13)
				{
					System.Windows.Forms.MessageBox.Show(text + " - " + AdminTools.cConst.EDITOR_FILL_ERR_CAP, AdminTools.cConst.ERROR_SET_CAPTION, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1);
					return false;
				}
				if (AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].EditorType == 7 || AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].EditorType == 8)
				{
					// The limits are character counts. This int.Parse is outside the try, so
					// non-numeric limits throw out of the method.
					if (AdminTools.cMain.Command.Value[i].Value.Length < int.Parse(AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].MinLimit) || AdminTools.cMain.Command.Value[i].Value.Length > int.Parse(AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].MaxLimit))
					{
						System.Windows.Forms.MessageBox.Show(text + " - " + AdminTools.cConst.VALUE_LENGTH_ERR_CAP + " " + AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].MinLimit + " " + AdminTools.cConst.VALUE_STRING_END_ERR_CAP + " " + AdminTools.cMain.CommandEditor[AdminTools.cMain.Command.Value[i].EditorID].MaxLimit + " " + AdminTools.cConst.VALUE_STRING_SIMBOL_ERR_CAP, AdminTools.cConst.ERROR_CAPTION, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1);
						return false;
					}
				}
			}
			if (AdminTools.cMain.CheckCount > 0)
			{
				// The range must lie inside the selection. With CheckCount 5, start 3 and count 3
				// gives 6 > 5, so the method returns false without a message.
				if (startDeviceIndex < 0 || startDeviceIndex >= AdminTools.cMain.CheckCount || startDeviceIndex + deviceCount > AdminTools.cMain.CheckCount)
				{
					return false;
				}
				// A deviceCount of zero or less saves nothing but still returns true.
				for (int i = startDeviceIndex; i < startDeviceIndex + deviceCount; i++)
				{
					AdminTools.cGroup.SELECTED_DEVICE selectedDevice = AdminTools.cGroup.GetSelectedDevice(i);
					AdminTools.cMain.SaveCommandToFile(AdminTools.cGroup.Network.Objects[selectedDevice.ObjIdx].Devices[selectedDevice.DevIdx].UniqueKey);
				}
			}
			return true;
		}
		/// <summary>
		/// Loads the device module at newModuleIdx, or unloads the current one when the index is
		/// negative. If the index equals currentModuleIdx, nothing happens and the method returns
		/// true.
		/// </summary>
		public static bool ChangeActiveDevice(int newModuleIdx, int currentModuleIdx)
		{
			if (newModuleIdx >= 0)
			{
				if (newModuleIdx != currentModuleIdx)
				{
					// The outgoing device's parameters are saved before anything is cleared or
					// unloaded.
					AdminTools.cMain.SaveDeviceParameters();
					IntPtr intPtr;
					// The old IDs are captured before ClearDeviceParameters, so they can be passed
					// as the previous IDs to the Change calls below.
					int protocolID = AdminTools.cGroup.ActiveModule.ProtocolID;
					int commChanID = AdminTools.cGroup.ActiveModule.CommChanID;
					int storageID = AdminTools.cGroup.ActiveModule.StorageID;
					ClearDeviceParameters();
					string moduleName = AdminTools.cSetting.DeviceDllList[newModuleIdx].ModuleName;
					if (AdminTools.cSetting.LoadModuleLanguage(2, moduleName))
					{
						intPtr = System.Runtime.InteropServices.Marshal.StringToBSTR(AdminTools.cSetting.DeviceDllList[newModuleIdx].ModulePath);
						int num = AdminTools.cSetting.LoadDll(2, 0, intPtr);
						// The BSTR is freed right after LoadDll returns, so LoadDll must not keep
						// the pointer.
						System.Runtime.InteropServices.Marshal.FreeBSTR(intPtr);
						if (num == 0)
						{
							AdminTools.cGroup.ActiveModule.ModuleName = moduleName;
							AdminTools.cGroup.ActiveModule.ModuleIdx = newModuleIdx;
							// -1 marks that no version is chosen yet for the new module.
							AdminTools.cGroup.ActiveModule.VersionIdx = -1;
							AdminTools.cGroup.GetDeviceModuleSetting(moduleName);
							// The new IDs come from ActiveModule after GetDeviceModuleSetting. A
							// failed change marks the ID as -1 but does not make the method return
							// false.
							if (AdminTools.cMain.ChangeActiveProtocol(AdminTools.cGroup.ActiveModule.ProtocolID, protocolID).Code != 0)
							{
								AdminTools.cGroup.ActiveModule.ProtocolID = -1;
							}
							if (AdminTools.cMain.ChangeActiveCommChan(AdminTools.cGroup.ActiveModule.CommChanID, commChanID).Code != 0)
							{
								AdminTools.cGroup.ActiveModule.CommChanID = -1;
							}
							if (AdminTools.cMain.ChangeActiveStorage(AdminTools.cGroup.ActiveModule.StorageID, storageID).Code != 0)
							{
								AdminTools.cGroup.ActiveModule.StorageID = -1;
							}
						}
						else
						{
							// A DLL load failure returns false without a message box, after the
							// old device has already been saved and cleared.
							AdminTools.cMain.FreeDeviceDll();
							return false;
						}
					}
					else
					{
						// A language load failure unloads the DLL and reports the error before
						// returning false.
						AdminTools.cMain.FreeDeviceDll();
						System.Windows.Forms.MessageBox.Show(AdminTools.cConst.LANGUAGE_LOAD_ERR_CAP, AdminTools.cConst.ERROR_CAPTION, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1);
						return false;
					}
				}
			}
			else
			{
				// A negative index saves the current parameters, then unloads the DLL and clears
				// the parameters.
				AdminTools.cMain.SaveDeviceParameters();
				AdminTools.cMain.FreeDeviceDll();
				ClearDeviceParameters();
			}
			return true;
		}
	}
}
