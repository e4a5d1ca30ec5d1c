/*
 * Validates user-entered command values against their editor limits, runs a command on a device
 * through a native call, and converts configuration values between their text form and raw byte
 * buffers. CheckCommand walks Command.Value and looks up each value's editor in
 * cMain.CommandEditor, while the two config helpers look it up in cMain.Editor through
 * cMain.tmpConfig, so all of them share that static state. ExecuteCommand turns every command
 * value into a native buffer, hands the pinned array to cSetting.DeviceExecuteCommand and then
 * frees each buffer with FreeBSTR. WriteConfigValueToBuffer and ReadConfigValueFromBuffer mirror
 * each other: the editor type picks the same byte layout in both directions, so changing one
 * without the other breaks round trips.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace AdminTools
{
	public partial class cMain
	{
		/// <summary>
		/// Returns false at the first value that fails a check, after showing a message box for
		/// that value, or when the device range is invalid. Otherwise it saves the command once per
		/// selected device in the range and returns true.
		/// </summary>
		public static bool CheckCommand(int StartDeviceIndex, int DeviceCount)
		{
			// Counted on every call, whether or not validation later fails.
			RequestCount++;
			int i = 0;
			while (i < Command.Value.Length)
			{
				string caption = cSetting.GetCaption(2, 0, Command.Value[i].CaptionID);
				// A value with no configured caption is labelled by its 1-based position, so the
				// third value shows VALUE_CAP followed by " 3".
				if (caption == "")
				{
					caption = cConst.VALUE_CAP + " " + Convert.ToString(i + 1);
				}
				try
				{
					// Editor type 5 holds a whole number; both the value and the editor limits are
					// parsed as long, and the two limits are inclusive.
					if (cMain.CommandEditor[Command.Value[i].EditorID].EditorType == 5)
					{
						// A lone "-" is an unfinished negative number and is treated like an empty
						// field.
						if (Command.Value[i].Value != "" & Command.Value[i].Value != "-")
						{
							if (long.Parse(Command.Value[i].Value) > long.Parse(cMain.CommandEditor[Command.Value[i].EditorID].MaxLimit))
							{
								MessageBox.Show(caption + " - " + cConst.VALUE_MAX_ERR_CAP + " " + cMain.CommandEditor[Command.Value[i].EditorID].MaxLimit, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
								return false;
							}
							else if (long.Parse(Command.Value[i].Value) < long.Parse(cMain.CommandEditor[Command.Value[i].EditorID].MinLimit))
							{
								MessageBox.Show(caption + " - " + cConst.VALUE_MIN_ERR_CAP + " " + cMain.CommandEditor[Command.Value[i].EditorID].MinLimit, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
								return false;
							}
						}
						else
						{
							// Clearing the field does not let it pass: the empty value is rejected
							// by the fill check after the try block. For example, "-" becomes ""
							// here and then triggers EDITOR_FILL_ERR_CAP.
							Command.Value[i].Value = "";
						}
					}
					// Editor type 6 is the floating-point counterpart of type 5; a lone "," is
					// also treated as an unfinished number and cleared.
					if (cMain.CommandEditor[Command.Value[i].EditorID].EditorType == 6)
					{
						if (Command.Value[i].Value != "" & Command.Value[i].Value != "-" & Command.Value[i].Value != ",")
						{
							if (double.Parse(Command.Value[i].Value) > double.Parse(cMain.CommandEditor[Command.Value[i].EditorID].MaxLimit))
							{
								MessageBox.Show(caption + " - " + cConst.VALUE_MAX_ERR_CAP + " " + cMain.CommandEditor[Command.Value[i].EditorID].MaxLimit, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
								return false;
							}
							else if (double.Parse(Command.Value[i].Value) < double.Parse(cMain.CommandEditor[Command.Value[i].EditorID].MinLimit))
							{
								MessageBox.Show(caption + " - " + cConst.VALUE_MIN_ERR_CAP + "  " + cMain.CommandEditor[Command.Value[i].EditorID].MinLimit, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
								return false;
							}
						}
						else
						{
							Command.Value[i].Value = "";
						}
					}
					// Type 9 dates are compared only when filled in, using Common.DateTimeParse on
					// the value and on both limits; an empty date falls through to the fill check
					// below.
					if (cMain.CommandEditor[Command.Value[i].EditorID].EditorType == 9 & Command.Value[i].Value != "")
					{
						if (DateTime.Compare(Common.DateTimeParse(Command.Value[i].Value), Common.DateTimeParse(cMain.CommandEditor[Command.Value[i].EditorID].MaxLimit)) > 0)
						{
							MessageBox.Show(caption + " - " + cConst.VALUE_MAX_ERR_CAP + " " + cMain.CommandEditor[Command.Value[i].EditorID].MaxLimit, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
							return false;
						}
						else if (DateTime.Compare(Common.DateTimeParse(Command.Value[i].Value), Common.DateTimeParse(cMain.CommandEditor[Command.Value[i].EditorID].MinLimit)) < 0)
						{
							MessageBox.Show(caption + " - " + cConst.VALUE_MIN_ERR_CAP + " " + cMain.CommandEditor[Command.Value[i].EditorID].MinLimit, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
							return false;
						}
					}
				}
				catch
				{
					// Any parse failure above, whether from the value or from a limit, ends up
					// here and is reported as an unfilled field rather than as a range error.
					MessageBox.Show(caption + " - " + cConst.EDITOR_FILL_ERR_CAP, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
					return false;
				}
				// An empty value is an error for every editor type except 7, 8 and 10 to 13, which
				// may legitimately be blank.
				if ((Command.Value[i].Value == "" & cMain.CommandEditor[Command.Value[i].EditorID].EditorType != 7) & cMain.CommandEditor[Command.Value[i].EditorID].EditorType != 8 & cMain.CommandEditor[Command.Value[i].EditorID].EditorType != 10 & cMain.CommandEditor[Command.Value[i].EditorID].EditorType != 11 & cMain.CommandEditor[Command.Value[i].EditorID].EditorType != 12 & cMain.CommandEditor[Command.Value[i].EditorID].EditorType != 13)
				{
					MessageBox.Show(caption + " - " + cConst.EDITOR_FILL_ERR_CAP, cConst.ERROR_SET_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
					return false;
				}
				// For the text editors, MinLimit and MaxLimit are inclusive character counts. With
				// limits 2 and 5, "abc" passes and "abcdef" fails.
				if (cMain.CommandEditor[Command.Value[i].EditorID].EditorType == 7 || cMain.CommandEditor[Command.Value[i].EditorID].EditorType == 8)
				{
					// These int.Parse calls sit outside the try block, so a non-numeric limit here
					// throws instead of showing a message.
					if (Command.Value[i].Value.Length < int.Parse(cMain.CommandEditor[Command.Value[i].EditorID].MinLimit) || Command.Value[i].Value.Length > int.Parse(cMain.CommandEditor[Command.Value[i].EditorID].MaxLimit))
					{
						MessageBox.Show(caption + " - " + cConst.VALUE_LENGTH_ERR_CAP + " " + cMain.CommandEditor[Command.Value[i].EditorID].MinLimit + " " + cConst.VALUE_STRING_END_ERR_CAP + " " + cMain.CommandEditor[Command.Value[i].EditorID].MaxLimit + " " + cConst.VALUE_STRING_SIMBOL_ERR_CAP, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
						return false;
					}
				}
				i++;
			}
			// Devices are only processed when at least one is checked; with CheckCount at zero the
			// method succeeds without saving anything.
			if (cMain.CheckCount > 0)
			{
				// The window [StartDeviceIndex, StartDeviceIndex + DeviceCount) must fit inside
				// the checked devices. With CheckCount 5, start 3 and count 2 passes (3 + 2 = 5),
				// but count 3 fails. This failure shows no message.
				if (StartDeviceIndex < 0 || StartDeviceIndex >= cMain.CheckCount || StartDeviceIndex + DeviceCount > cMain.CheckCount)
				{
					return false;
				}
				i = StartDeviceIndex;
				while (i < StartDeviceIndex + DeviceCount)
				{
					// The i-th checked device is resolved to an object and device index in
					// cGroup.Network, and the command is saved under that device's UniqueKey.
					cGroup.SELECTED_DEVICE selectedDevice = cGroup.GetSelectedDevice(i);
					cMain.SaveCommandToFile(cGroup.Network.Objects[selectedDevice.ObjIdx].Devices[selectedDevice.DevIdx].UniqueKey);
					i++;
				}
			}
			return true;
		}
		/// <summary>
		/// Returns the native result code, where 0 means success, and advances the progress dialog
		/// by one step whatever the outcome. Every buffer built here is freed before returning.
		/// </summary>
		public unsafe static int ExecuteCommand(cSetting.SESSION Session, int DeviceID)
		{
			int result = -1;
			int index = 0;
			uint num = 0u;
			cMain.EXT_VALUE eXT_VALUE;
			// One native descriptor per command value, in the same order; ValueID is simply the
			// value's position.
			cSetting.COMMAND_VALUE[] array = new cSetting.COMMAND_VALUE[Command.Value.Length];
			num = (uint) Command.Value.Length;
			index = 0;
			while (index < Command.Value.Length)
			{
				// Each value's type, byte size and buffer come from WriteCommandValueToBuffer for
				// the same index.
				eXT_VALUE = cMain.WriteCommandValueToBuffer(index);
				array[index].ValueID = index;
				array[index].VType = eXT_VALUE.VType;
				array[index].VSize = (uint) eXT_VALUE.VSize;
				array[index].VBuffer = eXT_VALUE.VBuffer;
				index++;
			}
			// Pinning keeps the managed array at a fixed address, so the raw pointer stays valid
			// for the whole native call.
			fixed (cSetting.COMMAND_VALUE* ptr = array)
			{
				result = cSetting.DeviceExecuteCommand(Session, DeviceID, Command.ID, ptr, num);
			}
			// ExecuteDT is updated only on success, so it keeps the time of the last successful
			// run.
			if (result == 0)
			{
				Command.ExecuteDT = DateTime.Now;
			}
			// The buffers are released after the call on every path, so their contents must not be
			// used once this loop has run, and each VBuffer must be a BSTR for FreeBSTR to
			// release.
			index = 0;
			while (index < array.Length)
			{
				Marshal.FreeBSTR(array[index].VBuffer);
				index++;
			}
			cMain.AddToProgressDlg(1, false);
			return result;
		}

		//+ INTERNAL

		private unsafe static cMain.EXT_VALUE WriteConfigValueToBuffer(byte ActionType, int GroupID, int ParamID, int ValueID)
		{
			// Builds the native buffer for one configuration value. With ActionType 1 the value is
			// converted from its text in tmpConfig; with any other ActionType only an empty buffer
			// of the right type and size is allocated, which suits receiving data. VType is 0 for
			// integers, 1 for doubles, 2 for a date, 3 for a string and 4 for arrays.
			cMain.EXT_VALUE result = default(cMain.EXT_VALUE);
			string vBuffer = "";
			int num = 0;
			int offset = 0;
			byte b = 0;
			long num2 = 0L;
			double num3 = 0.0;
			string text = "";
			// Fallback date used when a date value or item fails to parse, so a bad date is sent
			// as this fixed value rather than causing an error.
			DateTime dateTime = new DateTime(2001, 1, 1);
			cSetting.DATETIME dATETIME = default(cSetting.DATETIME);
			char[] array = new char[0];
			byte[] array2 = new byte[0];
			long[] array3 = new long[0];
			double[] array4 = new double[0];
			DateTime[] array5 = new DateTime[0];
			// This switch only turns the stored text into typed locals; the second switch lays
			// those locals out in the buffer.
			if (ActionType == 1)
			{
				switch (cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].EditorType)
				{
				// Type 0 is a flag: "+" becomes 1 and any other text becomes 0.
				case 0:
					if (cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].Value == "+")
					{
						num2 = 1L;
					}
					else
					{
						num2 = 0L;
					}
					break;
				// Types 1 to 4 store an index into the editor's Item list, and the item's own
				// value is what gets sent. For example, "2" sends Item[2].Value as a long. An
				// index out of range leaves the default 0; a non-numeric index throws, because the
				// parse is outside the try.
				case 1:
					num = int.Parse(cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].Value);
					if (num >= 0 & num < cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item.Length)
					{
						try
						{
							num2 = long.Parse(cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item[num].Value);
						}
						catch
						{
						}
					}
					break;
				case 2:
					num = int.Parse(cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].Value);
					if (num >= 0 & num < cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item.Length)
					{
						try
						{
							num3 = double.Parse(cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item[num].Value);
						}
						catch
						{
						}
					}
					break;
				// The string variant sends the item's text as is; an index out of range sends an
				// empty string.
				case 3:
					num = int.Parse(cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].Value);
					if (num >= 0 & num < cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item.Length)
					{
						text = cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item[num].Value;
					}
					break;
				case 4:
					num = int.Parse(cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].Value);
					if (num >= 0 & num < cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item.Length)
					{
						try
						{
							dateTime = Common.DateTimeParse(cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item[num].Value);
						}
						catch
						{
						}
					}
					// The chosen date is split into the native DATETIME fields one by one.
					dATETIME.Year = Convert.ToUInt16(dateTime.Year);
					dATETIME.Month = Convert.ToUInt16(dateTime.Month);
					dATETIME.Day = Convert.ToUInt16(dateTime.Day);
					dATETIME.Hour = Convert.ToUInt16(dateTime.Hour);
					dATETIME.Min = Convert.ToUInt16(dateTime.Minute);
					dATETIME.Sec = Convert.ToUInt16(dateTime.Second);
					dATETIME.MSec = Convert.ToUInt16(dateTime.Millisecond);
					break;
				// Parse failures are swallowed, so unparsable text is sent as 0 for type 5 or 0.0
				// for type 6.
				case 5:
					try
					{
						num2 = long.Parse(cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].Value);
					}
					catch
					{
					}
					break;
				case 6:
					try
					{
						num3 = double.Parse(cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].Value);
					}
					catch
					{
					}
					break;
				// Types 7 and 8 send the text unchanged.
				case 7:
				case 8:
					text = cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].Value;
					break;
				case 9:
					try
					{
						dateTime = Common.DateTimeParse(cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].Value);
					}
					catch
					{
					}
					dATETIME.Year = Convert.ToUInt16(dateTime.Year);
					dATETIME.Month = Convert.ToUInt16(dateTime.Month);
					dATETIME.Day = Convert.ToUInt16(dateTime.Day);
					dATETIME.Hour = Convert.ToUInt16(dateTime.Hour);
					dATETIME.Min = Convert.ToUInt16(dateTime.Minute);
					dATETIME.Sec = Convert.ToUInt16(dateTime.Second);
					dATETIME.MSec = Convert.ToUInt16(dateTime.Millisecond);
					break;
				// Types 10 to 13 are masks with one character per editor item. Every slot starts
				// at MinLimit, and a '+' at position n replaces slot n with Item[n].Value. With
				// three items, "+-+" gives {Item[0], MinLimit, Item[2]}.
				case 10:
					array = cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].Value.ToCharArray();
					array2 = new byte[cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item.Length];
					num = 0;
					while (num < array2.Length)
					{
						array2[num] = byte.Parse(cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].MinLimit);
						num++;
					}
					// The '+' markers are applied only when the mask has at least as many
					// characters as there are items; a shorter mask leaves every slot at MinLimit.
					if (array.Length >= array2.Length)
					{
						num = 0;
						while (num < array2.Length)
						{
							if (array[num] == '+')
							{
								array2[num] = byte.Parse(cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item[num].Value);
							}
							num++;
						}
					}
					break;
				case 11:
					array = cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].Value.ToCharArray();
					array3 = new long[cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item.Length];
					num = 0;
					while (num < array3.Length)
					{
						array3[num] = long.Parse(cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].MinLimit);
						num++;
					}
					if (array.Length >= array3.Length)
					{
						num = 0;
						while (num < array3.Length)
						{
							if (array[num] == '+')
							{
								array3[num] = long.Parse(cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item[num].Value);
							}
							num++;
						}
					}
					break;
				case 12:
					array = cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].Value.ToCharArray();
					array4 = new double[cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item.Length];
					num = 0;
					while (num < array4.Length)
					{
						array4[num] = double.Parse(cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].MinLimit);
						num++;
					}
					if (array.Length >= array4.Length)
					{
						num = 0;
						while (num < array4.Length)
						{
							if (array[num] == '+')
							{
								array4[num] = double.Parse(cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item[num].Value);
							}
							num++;
						}
					}
					break;
				case 13:
					array = cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].Value.ToCharArray();
					array5 = new DateTime[cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item.Length];
					num = 0;
					while (num < array5.Length)
					{
						array5[num] = Common.DateTimeParse(cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].MinLimit);
						num++;
					}
					if (array.Length >= array5.Length)
					{
						num = 0;
						while (num < array5.Length)
						{
							if (array[num] == '+')
							{
								array5[num] = Common.DateTimeParse(cMain.Editor[(int) cMain.Config.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item[num].Value);
							}
							num++;
						}
					}
					break;
				}
			}
			// This switch runs for every ActionType, so buffer type and size depend only on the
			// editor type.
			switch (cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].EditorType)
			{
			// Flag, integer-index and integer values all travel as an 8-byte long.
			case 0:
			case 1:
			case 5:
				result.VType = 0;
				result.VSize = Marshal.SizeOf(num2);
				// The buffer is a BSTR of VSize zero characters; since each character takes two
				// bytes, it holds 2 × VSize bytes. Writing the first VSize bytes therefore fits,
				// with zeros after them. For a long, 8 characters give 16 bytes, of which bytes 0
				// to 7 are written.
				vBuffer = new string(default(char), result.VSize);
				result.VBuffer = Marshal.StringToBSTR(vBuffer);
				if (ActionType == 1)
				{
					num = 0;
					while (num < Marshal.SizeOf(num2))
					{
						// The long is copied byte by byte from its own memory, so it is sent in
						// the machine's native byte order.
						Marshal.WriteByte(result.VBuffer, num, ((byte*) (&num2))[num]);
						num++;
					}
				}
				break;
			case 2:
			case 6:
				result.VType = 1;
				result.VSize = Marshal.SizeOf(num3);
				vBuffer = new string(default(char), result.VSize);
				result.VBuffer = Marshal.StringToBSTR(vBuffer);
				if (ActionType == 1)
				{
					num = 0;
					while (num < Marshal.SizeOf(num3))
					{
						Marshal.WriteByte(result.VBuffer, num, ((byte*) (&num3))[num]);
						num++;
					}
				}
				break;
			case 3:
			case 7:
			case 8:
				// When only allocating, the buffer is sized from MAX_STRING so it can take the
				// longest expected string.
				if (ActionType == 0)
				{
					text = cConst.MAX_STRING;
				}
				result.VType = 3;
				// VSize counts bytes of UTF-16 text, two per character; "abc" gives 6.
				result.VSize = text.Length * 2;
				result.VBuffer = Marshal.StringToBSTR(text);
				break;
			// Date types send one DATETIME structure, with the size taken from Marshal.SizeOf.
			case 4:
			case 9:
				result.VType = 2;
				result.VSize = Marshal.SizeOf(dATETIME);
				vBuffer = new string(default(char), result.VSize);
				result.VBuffer = Marshal.StringToBSTR(vBuffer);
				if (ActionType == 1)
				{
					num = 0;
					while (num < Marshal.SizeOf(dATETIME))
					{
						Marshal.WriteByte(result.VBuffer, num, ((byte*) (&dATETIME))[num]);
						num++;
					}
				}
				break;
			// A byte mask uses one byte per editor item.
			case 10:
				result.VType = 4;
				result.VSize = cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item.Length * Marshal.SizeOf(b);
				vBuffer = new string(default(char), result.VSize);
				result.VBuffer = Marshal.StringToBSTR(vBuffer);
				if (ActionType == 1)
				{
					num = 0;
					while (num < array2.Length)
					{
						Marshal.WriteByte(result.VBuffer, num, array2[num]);
						num++;
					}
				}
				break;
			// Element n of a long array starts at byte n × 8, and offset walks the 8 bytes of that
			// element; element 2 fills bytes 16 to 23.
			case 11:
				result.VType = 4;
				result.VSize = cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item.Length * Marshal.SizeOf(num2);
				vBuffer = new string(default(char), result.VSize);
				result.VBuffer = Marshal.StringToBSTR(vBuffer);
				if (ActionType == 1)
				{
					num = 0;
					while (num < array3.Length)
					{
						num2 = array3[num];
						offset = 0;
						while (offset < Marshal.SizeOf(num2))
						{
							Marshal.WriteByte(result.VBuffer, num * Marshal.SizeOf(num2) + offset, ((byte*) (&num2))[offset]);
							offset++;
						}
						num++;
					}
				}
				break;
			case 12:
				result.VType = 4;
				result.VSize = cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item.Length * Marshal.SizeOf(num3);
				vBuffer = new string(default(char), result.VSize);
				result.VBuffer = Marshal.StringToBSTR(vBuffer);
				if (ActionType == 1)
				{
					num = 0;
					while (num < array4.Length)
					{
						num3 = array4[num];
						offset = 0;
						while (offset < Marshal.SizeOf(num3))
						{
							Marshal.WriteByte(result.VBuffer, num * Marshal.SizeOf(num3) + offset, ((byte*) (&num3))[offset]);
							offset++;
						}
						num++;
					}
				}
				break;
			// The same DATETIME local is refilled for each element before its bytes are copied to
			// position num × SizeOf(DATETIME).
			case 13:
				result.VType = 4;
				result.VSize = cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item.Length * Marshal.SizeOf(dATETIME);
				vBuffer = new string(default(char), result.VSize);
				result.VBuffer = Marshal.StringToBSTR(vBuffer);
				if (ActionType == 1)
				{
					num = 0;
					while (num < array5.Length)
					{
						dATETIME.Year = Convert.ToUInt16(array5[num].Year);
						dATETIME.Month = Convert.ToUInt16(array5[num].Month);
						dATETIME.Day = Convert.ToUInt16(array5[num].Day);
						dATETIME.Hour = Convert.ToUInt16(array5[num].Hour);
						dATETIME.Min = Convert.ToUInt16(array5[num].Minute);
						dATETIME.Sec = Convert.ToUInt16(array5[num].Second);
						dATETIME.MSec = Convert.ToUInt16(array5[num].Millisecond);
						offset = 0;
						while (offset < Marshal.SizeOf(dATETIME))
						{
							Marshal.WriteByte(result.VBuffer, num * Marshal.SizeOf(dATETIME) + offset, ((byte*) (&dATETIME))[offset]);
							offset++;
						}
						num++;
					}
				}
				break;
			}
			// The caller owns result.VBuffer, which is allocated with StringToBSTR in every branch
			// here.
			return result;
		}
		/// <summary>
		/// The reverse of WriteConfigValueToBuffer: reads the raw buffer using the layout chosen by
		/// the editor type and returns the same text form that the writer expects. That form is a
		/// flag, an item index, a number, a date string or a '+'/'-' mask. A value with no match in
		/// the item list returns an empty string.
		/// </summary>
		private unsafe static string ReadConfigValueFromBuffer(int GroupID, int ParamID, int ValueID, IntPtr pBuffer)
		{
			string result = "";
			int num = 0;
			int offset = 0;
			long num2 = 0L;
			double num3 = 0.0;
			string text = "";
			DateTime dateTime = default(DateTime);
			cSetting.DATETIME dATETIME = default(cSetting.DATETIME);
			byte[] array = new byte[0];
			long[] array2 = new long[0];
			double[] array3 = new double[0];
			cSetting.DATETIME[] array4 = new cSetting.DATETIME[0];
			// The first switch only copies raw bytes into typed locals; the second turns them into
			// text. The array cases size their reads from the editor's Item count, so the buffer
			// must hold that many elements.
			switch (cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].EditorType)
			{
			case 0:
			case 1:
			case 5:
				num = 0;
				while (num < Marshal.SizeOf(num2))
				{
					((byte*) (&num2))[num] = Marshal.ReadByte(pBuffer, num);
					num++;
				}
				break;
			case 2:
			case 6:
				num = 0;
				while (num < Marshal.SizeOf(num3))
				{
					((byte*) (&num3))[num] = Marshal.ReadByte(pBuffer, num);
					num++;
				}
				break;
			case 3:
			case 7:
			case 8:
				// A string buffer is read as UTF-16 up to its first null character.
				text = Marshal.PtrToStringUni(pBuffer);
				break;
			case 4:
			case 9:
				num = 0;
				while (num < Marshal.SizeOf(dATETIME))
				{
					((byte*) (&dATETIME))[num] = Marshal.ReadByte(pBuffer, num);
					num++;
				}
				break;
			case 10:
				array = new byte[cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item.Length];
				num = 0;
				while (num < array.Length)
				{
					array[num] = Marshal.ReadByte(pBuffer, num);
					num++;
				}
				break;
			case 11:
				array2 = new long[cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item.Length];
				num = 0;
				while (num < array2.Length)
				{
					offset = 0;
					while (offset < Marshal.SizeOf(num2))
					{
						((byte*) (&num2))[offset] = Marshal.ReadByte(pBuffer, num * Marshal.SizeOf(num2) + offset);
						offset++;
					}
					array2[num] = num2;
					num++;
				}
				break;
			case 12:
				array3 = new double[cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item.Length];
				num = 0;
				while (num < array3.Length)
				{
					offset = 0;
					while (offset < Marshal.SizeOf(num3))
					{
						((byte*) (&num3))[offset] = Marshal.ReadByte(pBuffer, num * Marshal.SizeOf(num3) + offset);
						offset++;
					}
					array3[num] = num3;
					num++;
				}
				break;
			case 13:
				array4 = new cSetting.DATETIME[cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item.Length];
				num = 0;
				while (num < array4.Length)
				{
					offset = 0;
					while (offset < Marshal.SizeOf(dATETIME))
					{
						((byte*) (&dATETIME))[offset] = Marshal.ReadByte(pBuffer, num * Marshal.SizeOf(dATETIME) + offset);
						offset++;
					}
					array4[num] = dATETIME;
					num++;
				}
				break;
			}
			// Each type is turned back into the text form the writer expects.
			switch (cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].EditorType)
			{
			// Any non-zero value reads back as "+"; zero gives a dash, which the writer also maps
			// back to 0 because it is not "+".
			case 0:
				if (num2 == 0L)
				{
					result = "–";
				}
				else
				{
					result = "+";
				}
				break;
			// Index-based types return the position of the first item whose value equals the one
			// read, as text. If the native value is 7 and Item[1].Value is "7", the result is "1".
			case 1:
				num = 0;
				while (num < cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item.Length)
				{
					if (num2 == long.Parse(cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item[num].Value))
					{
						result = Convert.ToString(num);
						break;
					}
					num++;
				}
				break;
			case 2:
				num = 0;
				while (num < cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item.Length)
				{
					if (num3 == double.Parse(cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item[num].Value))
					{
						result = Convert.ToString(num);
						break;
					}
					num++;
				}
				break;
			case 3:
				num = 0;
				while (num < cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item.Length)
				{
					if (text == cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item[num].Value)
					{
						result = Convert.ToString(num);
						break;
					}
					num++;
				}
				break;
			// A date with a zero year, month or day is treated as unset and returns an empty
			// string.
			case 4:
				if ((dATETIME.Year > 0u) & (dATETIME.Month > 0u) & (dATETIME.Day > 0u))
				{
					dateTime = default(DateTime);
					// The date is rebuilt by adding offsets to the minimum DateTime, 1 January of
					// year 1. Adding Year − 1 years, Month − 1 months and Day − 1 days lands
					// exactly on the stored year, month and day.
					dateTime = dateTime.AddYears((int) (dATETIME.Year - 1u));
					dateTime = dateTime.AddMonths((int) (dATETIME.Month - 1u));
					dateTime = dateTime.AddDays((double) (dATETIME.Day - 1u));
					dateTime = dateTime.AddHours(dATETIME.Hour);
					dateTime = dateTime.AddMinutes(dATETIME.Min);
					dateTime = dateTime.AddSeconds(dATETIME.Sec);
					dateTime = dateTime.AddMilliseconds(dATETIME.MSec);
					// The match against item values is a text comparison in the "dd.MM.yyyy
					// HH:mm:ss" format, so items must be stored in exactly that format to be
					// found.
					text = Convert.ToString(dateTime.ToString("dd.MM.yyyy HH:mm:ss"));
					num = 0;
					while (num < cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item.Length)
					{
						if (text == cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item[num].Value)
						{
							result = Convert.ToString(num);
							break;
						}
						num++;
					}
				}
				break;
			// Integer values are returned as plain decimal text.
			case 5:
				result = Convert.ToString(num2);
				break;
			case 6:
				// Doubles are formatted with the editor's Format string, so the precision shown
				// depends on the editor.
				result = num3.ToString(cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Format);
				break;
			case 7:
				result = text;
				break;
			// Type 8 ignores the buffer and returns the value already held in tmpConfig.
			case 8:
				result = cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].Value;
				break;
			case 9:
				if ((dATETIME.Year > 0u) & (dATETIME.Month > 0u) & (dATETIME.Day > 0u))
				{
					dateTime = default(DateTime);
					dateTime = dateTime.AddYears((int) (dATETIME.Year - 1u));
					dateTime = dateTime.AddMonths((int) (dATETIME.Month - 1u));
					dateTime = dateTime.AddDays((double) (dATETIME.Day - 1u));
					dateTime = dateTime.AddHours(dATETIME.Hour);
					dateTime = dateTime.AddMinutes(dATETIME.Min);
					dateTime = dateTime.AddSeconds(dATETIME.Sec);
					dateTime = dateTime.AddMilliseconds(dATETIME.MSec);
					result = Convert.ToString(dateTime.ToString("dd.MM.yyyy HH:mm:ss"));
				}
				break;
			// Mask types produce one character per element: "+" where the element equals
			// Item[n].Value, otherwise "-". Items 1, 2 and 4 read as bytes 1, 0 and 4 give "+-+".
			case 10:
				num = 0;
				while (num < array.Length)
				{
					if (array[num] == byte.Parse(cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item[num].Value))
					{
						result += "+";
					}
					else
					{
						result += "-";
					}
					num++;
				}
				break;
			case 11:
				num = 0;
				while (num < array2.Length)
				{
					if (array2[num] == long.Parse(cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item[num].Value))
					{
						result += "+";
					}
					else
					{
						result += "-";
					}
					num++;
				}
				break;
			case 12:
				num = 0;
				while (num < array3.Length)
				{
					if (array3[num] == double.Parse(cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item[num].Value))
					{
						result += "+";
					}
					else
					{
						result += "-";
					}
					num++;
				}
				break;
			case 13:
				num = 0;
				while (num < array4.Length)
				{
					// A zero date element counts as not selected and gives "-" without any
					// comparison.
					if ((array4[num].Year > 0u) & (array4[num].Month > 0u) & (array4[num].Day > 0u))
					{
						dateTime = default(DateTime);
						dateTime = dateTime.AddYears((int) (array4[num].Year - 1u));
						dateTime = dateTime.AddMonths((int) (array4[num].Month - 1u));
						dateTime = dateTime.AddDays((double) (array4[num].Day - 1u));
						dateTime = dateTime.AddHours(array4[num].Hour);
						dateTime = dateTime.AddMinutes(array4[num].Min);
						dateTime = dateTime.AddSeconds(array4[num].Sec);
						dateTime = dateTime.AddMilliseconds(array4[num].MSec);
						if (DateTime.Compare(dateTime, Common.DateTimeParse(cMain.Editor[(int) cMain.tmpConfig.Group[GroupID].Parameter[ParamID].Value[ValueID].EditorID].Item[num].Value)) == 0)
						{
							result += "+";
						}
						else
						{
							result += "-";
						}
					}
					else
					{
						result += "-";
					}
					num++;
				}
				break;
			}
			// Stays empty when an index type finds no matching item or a date type reads an unset
			// date.
			return result;
		}
	}
}
