/*
 * Validates the edited configuration held in Config before it is applied, and can also rewrite or
 * re-check the stored configuration of each selected device, loaded one at a time into tmpConfig.
 * CheckConfiguration first walks every group and enabled parameter of Config. It adds the number
 * of values that will become requests to RequestCount and, when checking entered values, tests
 * each value against the limits of its editor in the shared Editor table. When CheckCount is
 * positive, it then loads each chosen device's stored configuration, merges Config's enabled
 * states into it, copies Config's values in or validates the stored values, and saves it back. A
 * failure can show a message box, records the group and parameter indexes in
 * MasterWorkConfigParameterError when MasterWork is set, and returns false at once.
 * ExecuteConfiguration guards ExecuteConfiguration_ by sending any exception to the common
 * exception handler.
 */
using System;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace AdminTools
{
	#region Основной

	public partial class cMain
	{
		#region Проверки

		/// <summary>
		/// Returns true when every examined value passes. Action 0 means loading and 1 means
		/// checking; StorageType 1 means values come from each device's stored configuration rather
		/// than from Config. StartDeviceIndex and DeviceCount choose a window of the CheckCount
		/// selected devices. RequestCount grows as a side effect, and devices earlier in the window
		/// are already saved if a later one fails.
		/// </summary>
		public static bool CheckConfiguration(byte Action, byte StorageType, int StartDeviceIndex, int DeviceCount) // 0 - загрузка, 1 - проверка
		{
			DateTime DefDateTime = new DateTime(2001, 1, 1);
			int DeviceIndex, GroupIndex, ParameterIndex, ValueIndex;
			string GroupCaption, ParameterCaption, ValueCaption, EditString;
			// Holds ObjIdx and DevIdx, which index cGroup.Network.Objects and that object's
			// Devices to reach the current device's caption and UniqueKey.
			cGroup.SELECTED_DEVICE SelectedDevice;

			#region Проверяет все введенные установки и составляет список запросов

			// First phase: examines Config only, adding to RequestCount and, when Action is 1 and
			// StorageType is 0, validating the entered values.
			for (GroupIndex = 0; GroupIndex < Config.Group.Length; GroupIndex++)
			{
				// An empty caption falls back to the constant label plus the 1-based index, so the
				// third untitled group is shown as GROUP_CAP followed by " 3".
				GroupCaption = cSetting.GetCaption(2, 0, Config.Group[GroupIndex].CaptionID);
				if (GroupCaption == "") GroupCaption = cConst.GROUP_CAP + " " + (GroupIndex + 1).ToString();

				for (ParameterIndex = 0; ParameterIndex < Config.Group[GroupIndex].Parameter.Length; ParameterIndex++)
				{
					// Only State 1 marks a parameter as selected; any other state skips it, so it
					// adds nothing to RequestCount and is never validated.
					if (Config.Group[GroupIndex].Parameter[ParameterIndex].State == 1)
					{
						// ParamType 0 is included when loading or when StorageType is 1, ParamType
						// 1 when checking or when StorageType is 1, and ParamType 2 always. For
						// example, Action 1 with StorageType 0 takes types 1 and 2, and Action 0
						// with StorageType 0 takes types 0 and 2. Any other ParamType is never
						// included.
						if ((Config.Group[GroupIndex].Parameter[ParameterIndex].ParamType == 0 && Action == 0) ||
							(Config.Group[GroupIndex].Parameter[ParameterIndex].ParamType == 0 && StorageType == 1) ||
							(Config.Group[GroupIndex].Parameter[ParameterIndex].ParamType == 1 && Action == 1) ||
							(Config.Group[GroupIndex].Parameter[ParameterIndex].ParamType == 1 && StorageType == 1) ||
							(Config.Group[GroupIndex].Parameter[ParameterIndex].ParamType == 2))
						{
							// With StorageType 1 the values that matter are the devices' stored
							// ones, so they are validated in the second phase instead; loading
							// only counts requests here.
							if (Action == 1 && StorageType == 0)
							{
								ParameterCaption = cSetting.GetCaption(2, 0, Config.Group[GroupIndex].Parameter[ParameterIndex].CaptionID);
								if (ParameterCaption == "") ParameterCaption = cConst.PARAM_CAP + " " + (ParameterIndex + 1).ToString();

								// The value count comes from the parameter, but value captions
								// come from the group's ValueCaptionID at the same index, so all
								// parameters of a group share the group's value captions.
								for (ValueIndex = 0; ValueIndex < Config.Group[GroupIndex].Parameter[ParameterIndex].Value.Length; ValueIndex++)
								{
									ValueCaption = cSetting.GetCaption(2, 0, Config.Group[GroupIndex].ValueCaptionID[ValueIndex]);
									if (ValueCaption == "") ValueCaption = cConst.VALUE_CAP + " " + (ValueIndex + 1).ToString();
									// Builds the "Group/Parameter/Value - " prefix; each error
									// branch below appends its own text to it.
									EditString = GroupCaption + "/" + ParameterCaption + "/" + ValueCaption + " - ";

									// An empty value is an error unless the editor is type 7 or 8,
									// whose length rule below judges empty strings against
									// MinLimit, or one of the label, button and switch types 10 to
									// 13.
									if (Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].Value == "" &&
										Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].EditorType != 7 && // Ввод данных
										Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].EditorType != 8 && // Ввод данных
										Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].EditorType != 10 && // Текстовая метка
										Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].EditorType != 11 && // Графическая метка
										Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].EditorType != 12 && // Графическая кнопка
										Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].EditorType != 13)  // Графическая тумблер
									{
										// This empty-value error uses ERROR_SET_CAPTION as the box
										// title, while the limit and parse errors below use
										// ERROR_CAPTION. MasterWorkShowErrors only controls the
										// box; the method returns false either way.
										if (MasterWorkShowErrors) MessageBox.Show(EditString + cConst.EDITOR_FILL_ERR_CAP, cConst.ERROR_SET_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
										if (MasterWork)
										{
											// Slot 0 takes the group index and slot 1 the
											// parameter index; the failing value index is not
											// recorded.
											cMain.MasterWorkConfigParameterError[0] = GroupIndex;
											cMain.MasterWorkConfigParameterError[1] = ParameterIndex;
										}
										return false;
									}

									#region Проверка пределов для числовых редакторов и длинны, пределов для редакторов ввода данных

									// A parse failure for types 5, 6 or 9, whether of the value or
									// of either editor limit, lands in the catch below and is
									// reported as an unfilled value.
									try
									{
										#region Числовой редактор

										// Integer editor: the value and both limits are parsed as
										// long. For example, value "150" with MaxLimit "100" fails
										// with VALUE_MAX_ERR_CAP followed by "100", and "12.5"
										// throws during parsing and goes to the catch.
										if (Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].EditorType == 5)
										{
											if (long.Parse(Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].Value) > long.Parse(Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MaxLimit))
											{
												EditString += cConst.VALUE_MAX_ERR_CAP + " " + Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MaxLimit;
												if (MasterWorkShowErrors) MessageBox.Show(EditString, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
												if (MasterWork)
												{
													cMain.MasterWorkConfigParameterError[0] = GroupIndex;
													cMain.MasterWorkConfigParameterError[1] = ParameterIndex;
												}
												return false;
											}

											// The minimum is tested only after the maximum passes,
											// so each value produces at most one message.
											if (long.Parse(Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].Value) < long.Parse(Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MinLimit))
											{
												EditString += cConst.VALUE_MIN_ERR_CAP + " " + Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MinLimit;
												if (MasterWorkShowErrors) MessageBox.Show(EditString, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
												if (MasterWork)
												{
													cMain.MasterWorkConfigParameterError[0] = GroupIndex;
													cMain.MasterWorkConfigParameterError[1] = ParameterIndex;
												}
												return false;
											}
										}

										#endregion
										#region Дробный редактор

										// Fractional editor: double.Parse without a format
										// provider uses the current culture, so the decimal
										// separator expected in the value and limits follows that
										// culture.
										if (Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].EditorType == 6)
										{
											if (double.Parse(Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].Value) > double.Parse(Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MaxLimit))
											{
												EditString += cConst.VALUE_MAX_ERR_CAP + " " + Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MaxLimit;
												if (MasterWorkShowErrors) MessageBox.Show(EditString, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
												if (MasterWork)
												{
													cMain.MasterWorkConfigParameterError[0] = GroupIndex;
													cMain.MasterWorkConfigParameterError[1] = ParameterIndex;
												}
												return false;
											}

											if (double.Parse(Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].Value) < double.Parse(Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MinLimit))
											{
												EditString += cConst.VALUE_MIN_ERR_CAP + " " + Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MinLimit;
												if (MasterWorkShowErrors) MessageBox.Show(EditString, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
												if (MasterWork)
												{
													cMain.MasterWorkConfigParameterError[0] = GroupIndex;
													cMain.MasterWorkConfigParameterError[1] = ParameterIndex;
												}
												return false;
											}
										}

										#endregion
										#region Редактор даты и времени

										// Date-time editor: the value and limits go through
										// Common.DateTimeParse, and DateTime.Compare greater than
										// zero means the value is later than MaxLimit.
										if (Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].EditorType == 9)
										{
											if (DateTime.Compare(Common.DateTimeParse(Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].Value), Common.DateTimeParse(Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MaxLimit)) > 0)
											{
												EditString += cConst.VALUE_MAX_ERR_CAP + " " + Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MaxLimit;
												if (MasterWorkShowErrors) MessageBox.Show(EditString, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
												if (MasterWork)
												{
													cMain.MasterWorkConfigParameterError[0] = GroupIndex;
													cMain.MasterWorkConfigParameterError[1] = ParameterIndex;
												}
												return false;
											}

											if (DateTime.Compare(Common.DateTimeParse(Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].Value), Common.DateTimeParse(Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MinLimit)) < 0)
											{
												EditString += cConst.VALUE_MIN_ERR_CAP + " " + Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MinLimit;
												if (MasterWorkShowErrors) MessageBox.Show(EditString, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
												if (MasterWork)
												{
													cMain.MasterWorkConfigParameterError[0] = GroupIndex;
													cMain.MasterWorkConfigParameterError[1] = ParameterIndex;
												}
												return false;
											}
										}

										#endregion
									}
									catch
									{
										// Reached for any exception thrown in the try block above;
										// it uses the fill-error text with the ERROR_CAPTION
										// title.
										if (MasterWorkShowErrors) MessageBox.Show(EditString + cConst.EDITOR_FILL_ERR_CAP, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
										if (MasterWork)
										{
											cMain.MasterWorkConfigParameterError[0] = GroupIndex;
											cMain.MasterWorkConfigParameterError[1] = ParameterIndex;
										}
										return false;
									}

									// Data-entry editors limit the string length, and both limits
									// are inclusive. With MinLimit "2" and MaxLimit "10", a length
									// of 1 or 11 fails and a length of 10 passes. These int.Parse
									// calls run after the try block, so an exception from them
									// goes to the caller instead of producing false.
									if (Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].EditorType == 7 ||
										Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].EditorType == 8)
									{
										if (Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].Value.Length < int.Parse(Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MinLimit) ||
											Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].Value.Length > int.Parse(Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MaxLimit))
										{
											// The message reads as the length phrase, MinLimit,
											// the joining phrase, MaxLimit, then the closing
											// phrase for the unit.
											EditString += cConst.VALUE_LENGTH_ERR_CAP + " " + Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MinLimit + " " + cConst.VALUE_STRING_END_ERR_CAP + " " + Editor[Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MaxLimit + " " + cConst.VALUE_STRING_SIMBOL_ERR_CAP;
											if (MasterWorkShowErrors) MessageBox.Show(EditString, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
											if (MasterWork)
											{
												cMain.MasterWorkConfigParameterError[0] = GroupIndex;
												cMain.MasterWorkConfigParameterError[1] = ParameterIndex;
											}
											return false;
										}
									}
									#endregion
								}
							}
							// Runs for every included parameter whatever Action and StorageType
							// are, adding its value count. A parameter with 4 values adds 4.
							// RequestCount is added to here, never reset.
							RequestCount += (uint)Config.Group[GroupIndex].Parameter[ParameterIndex].Value.Length;
						}
					}
				}
			}

			#endregion

			// Second phase, run only when devices are selected. With CheckCount 0 the method
			// returns true after the first phase alone.
			if (CheckCount > 0) // Применяется на всех
			{
				// The window must lie inside 0 to CheckCount - 1. For example, CheckCount 5, start
				// 3 and count 3 gives 6 > 5, so false. A DeviceCount of 0 passes this test and
				// runs no device.
				if (StartDeviceIndex < 0 || StartDeviceIndex >= CheckCount || StartDeviceIndex + DeviceCount > CheckCount) return false;

				#region Проверка значений параметров для всех устройств

				// Devices are handled strictly in order, each loaded, updated and saved before the
				// next one starts.
				for (DeviceIndex = StartDeviceIndex; DeviceIndex < StartDeviceIndex + DeviceCount; DeviceIndex++)
				{
					SelectedDevice = cGroup.GetSelectedDevice(DeviceIndex);
					// Mode 1 is used both here and in SaveConfigToFile below. The code after this
					// reads tmpConfig as this device's configuration, keyed by its UniqueKey.
					LoadConfigFromFile(1, cGroup.Network.Objects[SelectedDevice.ObjIdx].Devices[SelectedDevice.DevIdx].UniqueKey);

					// Loop bounds come from Config while tmpConfig is indexed with the same
					// indexes, so the stored configuration must have at least the same groups,
					// parameters and values.
					for (GroupIndex = 0; GroupIndex < Config.Group.Length; GroupIndex++)
					{
						GroupCaption = cSetting.GetCaption(2, 0, Config.Group[GroupIndex].CaptionID);
						if (GroupCaption == "") GroupCaption = cConst.GROUP_CAP + " " + (GroupIndex + 1).ToString();

						for (ParameterIndex = 0; ParameterIndex < Config.Group[GroupIndex].Parameter.Length; ParameterIndex++)
						{
							// Copies the selection onto the stored configuration. Config State 1
							// forces 1; otherwise a stored 1 becomes 0, and other stored values
							// are kept. For example, Config 0 with stored 1 gives 0, and Config 2
							// with stored 2 stays 2.
							if (Config.Group[GroupIndex].Parameter[ParameterIndex].State == 1) tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].State = 1;
							else if (tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].State == 1) tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].State = 0;
							// The same ParamType filter as the first phase, but applied to the
							// stored configuration's ParamType and State.
							if (tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].State == 1)
							{
								if ((tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].ParamType == 0 && Action == 0) ||
									(tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].ParamType == 0 && StorageType == 1) ||
									(tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].ParamType == 1 && Action == 1) ||
									(tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].ParamType == 1 && StorageType == 1) ||
									(tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].ParamType == 2))
								{
									// For Action 0 the values are left as stored; the device is
									// still saved with the merged states.
									if (Action == 1)
									{
										if (StorageType == 0)
										{
											// Overwrites the device's stored values with the
											// entered ones. There is no validation on this path
											// because the first phase already validated these same
											// values when Action is 1 and StorageType is 0.
											for (ValueIndex = 0; ValueIndex < Config.Group[GroupIndex].Parameter[ParameterIndex].Value.Length; ValueIndex++)
											{
												tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].Value = Config.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].Value;
											}
										}

										// Validates the device's own stored values, using the same
										// rules as the first phase but looking up editors through
										// tmpConfig's EditorID.
										if (StorageType == 1) // Только для проверки
										{
											ParameterCaption = cSetting.GetCaption(2, 0, Config.Group[GroupIndex].Parameter[ParameterIndex].CaptionID);
											if (ParameterCaption == "") ParameterCaption = cConst.PARAM_CAP + " " + (ParameterIndex + 1).ToString();

											for (ValueIndex = 0; ValueIndex < Config.Group[GroupIndex].Parameter[ParameterIndex].Value.Length; ValueIndex++)
											{
												ValueCaption = cSetting.GetCaption(2, 0, Config.Group[GroupIndex].ValueCaptionID[ValueIndex]);
												if (ValueCaption == "") ValueCaption = cConst.VALUE_CAP + " " + (ValueIndex + 1).ToString();
												// Adds the object and device captions, separated by
												// a backslash, before the group path, so the user
												// can tell which device failed.
												EditString = cGroup.Network.Objects[SelectedDevice.ObjIdx].Caption + "\\" + cGroup.Network.Objects[SelectedDevice.ObjIdx].Devices[SelectedDevice.DevIdx].Caption + " - " + GroupCaption + "/" + ParameterCaption + "/" + ValueCaption + " - ";

												// Same empty-value rule as in the first phase:
												// editor types 7, 8 and 10 to 13 may be empty.
												if (tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].Value == "" &&
													Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].EditorType != 7 && // Ввод данных
													Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].EditorType != 8 && // Ввод данных
													Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].EditorType != 10 && // Текстовая метка
													Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].EditorType != 11 && // Графическая метка
													Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].EditorType != 12 && // Графическая кнопка
													Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].EditorType != 13)  // Графическая тумблер
												{
													if (MasterWorkShowErrors) MessageBox.Show(EditString + cConst.EDITOR_FILL_ERR_CAP, cConst.ERROR_SET_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
													if (MasterWork)
													{
														cMain.MasterWorkConfigParameterError[0] = GroupIndex;
														cMain.MasterWorkConfigParameterError[1] = ParameterIndex;
													}
													// Returning here skips SaveConfigToFile for this
													// device, so its merged states are not written.
													// Devices earlier in the window have already been
													// saved.
													return false;
												}

												#region Проверка пределов для числовых редакторов и длинны, пределов для редакторов ввода данных

												// As in the first phase, parse failures of the
												// stored value or of the editor limits for types 5,
												// 6 and 9 are reported as an unfilled value.
												try
												{
													#region Числовой редактор

													// Integer limits for the stored value. The long
													// comparison is the same one traced in the first
													// phase.
													if (Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].EditorType == 5)
													{
														if (long.Parse(tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].Value) > long.Parse(Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MaxLimit))
														{
															EditString += cConst.VALUE_MAX_ERR_CAP + " " + Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MaxLimit;
															if (MasterWorkShowErrors) MessageBox.Show(EditString, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
															if (MasterWork)
															{
																cMain.MasterWorkConfigParameterError[0] = GroupIndex;
																cMain.MasterWorkConfigParameterError[1] = ParameterIndex;
															}
															return false;
														}

														if (long.Parse(tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].Value) < long.Parse(Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MinLimit))
														{
															EditString += cConst.VALUE_MIN_ERR_CAP + " " + Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MinLimit;
															if (MasterWorkShowErrors) MessageBox.Show(EditString, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
															if (MasterWork)
															{
																cMain.MasterWorkConfigParameterError[0] = GroupIndex;
																cMain.MasterWorkConfigParameterError[1] = ParameterIndex;
															}
															return false;
														}
													}

													#endregion
													#region Дробный редактор

													// Fractional limits for the stored value, parsed
													// with the current culture.
													if (Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].EditorType == 6)
													{
														if (double.Parse(tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].Value) > double.Parse(Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MaxLimit))
														{
															EditString += cConst.VALUE_MAX_ERR_CAP + " " + Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MaxLimit;
															if (MasterWorkShowErrors) MessageBox.Show(EditString, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
															if (MasterWork)
															{
																cMain.MasterWorkConfigParameterError[0] = GroupIndex;
																cMain.MasterWorkConfigParameterError[1] = ParameterIndex;
															}
															return false;
														}

														if (double.Parse(tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].Value) < double.Parse(Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MinLimit))
														{
															EditString += cConst.VALUE_MIN_ERR_CAP + " " + Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MinLimit;
															if (MasterWorkShowErrors) MessageBox.Show(EditString, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
															if (MasterWork)
															{
																cMain.MasterWorkConfigParameterError[0] = GroupIndex;
																cMain.MasterWorkConfigParameterError[1] = ParameterIndex;
															}
															return false;
														}
													}

													#endregion
													#region Редактор даты и времени

													// Date-time limits for the stored value, compared
													// after Common.DateTimeParse.
													if (Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].EditorType == 9)
													{
														if (DateTime.Compare(Common.DateTimeParse(tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].Value), Common.DateTimeParse(Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MaxLimit)) > 0)
														{
															EditString += cConst.VALUE_MAX_ERR_CAP + " " + Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MaxLimit;
															if (MasterWorkShowErrors) MessageBox.Show(EditString, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
															if (MasterWork)
															{
																cMain.MasterWorkConfigParameterError[0] = GroupIndex;
																cMain.MasterWorkConfigParameterError[1] = ParameterIndex;
															}
															return false;
														}

														if (DateTime.Compare(Common.DateTimeParse(tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].Value), Common.DateTimeParse(Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MinLimit)) < 0)
														{
															EditString += cConst.VALUE_MIN_ERR_CAP + " " + Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MinLimit;
															if (MasterWorkShowErrors) MessageBox.Show(EditString, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
															if (MasterWork)
															{
																cMain.MasterWorkConfigParameterError[0] = GroupIndex;
																cMain.MasterWorkConfigParameterError[1] = ParameterIndex;
															}
															return false;
														}
													}

													#endregion
												}
												catch
												{
													// Same handling as the first-phase catch, except
													// that EditString also names the object and device.
													if (MasterWorkShowErrors) MessageBox.Show(EditString + cConst.EDITOR_FILL_ERR_CAP, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
													if (MasterWork)
													{
														cMain.MasterWorkConfigParameterError[0] = GroupIndex;
														cMain.MasterWorkConfigParameterError[1] = ParameterIndex;
													}
													return false;
												}

												// Inclusive length limits for stored data-entry
												// values. As in the first phase, these parses sit
												// outside the try block.
												if (Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].EditorType == 7 ||
													Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].EditorType == 8)
												{
													if (tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].Value.Length < int.Parse(Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MinLimit) ||
														tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].Value.Length > int.Parse(Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MaxLimit))
													{
														EditString += cConst.VALUE_LENGTH_ERR_CAP + " " + Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MinLimit + " " + cConst.VALUE_STRING_END_ERR_CAP + " " + Editor[tmpConfig.Group[GroupIndex].Parameter[ParameterIndex].Value[ValueIndex].EditorID].MaxLimit + " " + cConst.VALUE_STRING_SIMBOL_ERR_CAP;
														if (MasterWorkShowErrors) MessageBox.Show(EditString, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
														if (MasterWork)
														{
															cMain.MasterWorkConfigParameterError[0] = GroupIndex;
															cMain.MasterWorkConfigParameterError[1] = ParameterIndex;
														}
														return false;
													}
												}
												#endregion
											}
										}
									}
								}
							}
						}
					}
					// Writes tmpConfig back under the same key and mode it was loaded with,
					// keeping the merged states and any copied values.
					SaveConfigToFile(1, cGroup.Network.Objects[SelectedDevice.ObjIdx].Devices[SelectedDevice.DevIdx].UniqueKey);
				}
				#endregion
			}
			// Reached only when no check failed in either phase, including the case where no
			// devices were processed.
			return true;
		}

		#endregion

		#region Выполнение конфигурирования

		/// <summary>
		/// The trailing codes give the meaning of Action. The result is whatever
		/// ExecuteConfiguration_ returns unless it throws.
		/// </summary>
		public static int ExecuteConfiguration(cSetting.SESSION Session, byte Action, int DeviceID, byte StorageType, bool ShowMessages) // 0 - конфигурация, 1 - чтение, 2 - запоминание в памяти, 3 - отправка на сервер
		{
			try
			{
				return ExecuteConfiguration_(Session, Action, DeviceID, StorageType, ShowMessages);
			}
			catch (Exception Exp)
			{
				// Any exception from the inner call is handed to the shared handler and not
				// rethrown, so the caller receives 0.
				Common.ExceptionCommonProc(Exp);
			}
			return 0;
		}

		#endregion
	}

	#endregion
}
