/*
 * Builds and persists the in-memory description of a device's states and data, which is held in
 * the static pairs State/tmpState and Data/tmpData. LoadStateStruct walks cSetting's groups,
 * parameters, values and viewers and mirrors every result into both State and tmpState.
 * LoadStateFromFile and SaveStateToFile then round-trip the user's values for one of the pair
 * through a line-based Unicode file, selected by StructType 0 for State and 1 for tmpState.
 * LoadStatePageFromFile and SaveStatePageToFile do the same for the display settings in StatePage,
 * whose group array is sized by LoadStateStruct, so that call must come first. DataStructInit,
 * LoadDataStruct and ResetDataStruct prepare Data/tmpData for measurement channels, tariffs and
 * APs.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace AdminTools
{
	public partial class cMain			// √лобальные данные и функции логического уровн¤
	{
		// FUNCTION: загрузить структуру состо¤ний
		public static int LoadStateStruct(int DeviceID, int StateID)
		{
			int i;
			// k first receives the group count and is later reused as the value loop index; l
			// receives each caption or viewer ID returned by cSetting.
			int j, k, l;

			int Return = 0;

			cSetting.STATE_GROUP_DESC GroupDesc;
			GroupDesc = new cSetting.STATE_GROUP_DESC();

			// Runs before ID and ValueCount are assigned here, so whatever it sets for those two
			// is overwritten below.
			StateStructInit();			// »нициализаци¤ структур

			State.ID = StateID;
			tmpState.ID = StateID;
			State.ValueCount = 0;
			tmpState.ValueCount = 0;

			Cursor.Current = Cursors.WaitCursor;

			// Viewers are loaded first because each value's viewer ID is range-checked against
			// Viewer.Length further down; if this fails, no groups are read.
			Return = LoadStateViewer(DeviceID, State.ID);	// Ќастройки просмотрщиков состо¤ний

			if (Return == 0)
			{
				Return = cSetting.DeviceGetStateGroupCount(DeviceID, State.ID, out k);

				if (Return == 0)
				{
					// Sizes StatePage.Group to the same group count as State, which the page load
					// and save routines rely on when they write four lines per group.
					StatePage.Group = new STATE_PAGE_GROUP[k];

					State.Group = new STATE_GROUP[k];
					tmpState.Group = new STATE_GROUP[k];

					// Every loop in this method stops at the first nonzero Return, which then
					// becomes the method's result.
					for (i = 0; i < State.Group.Length && Return == 0; i++)
					{
						// Defaults are set before the description call so that, if it fails, the
						// current group still has a -1 caption and empty arrays rather than null
						// ones.
						State.Group[i].CaptionID = -1;
						tmpState.Group[i].CaptionID = -1;

						State.Group[i].Parameter = new STATE_PARAMETER[0];
						tmpState.Group[i].Parameter = new STATE_PARAMETER[0];
						State.Group[i].ValueCaptionID = new int[0];
						tmpState.Group[i].ValueCaptionID = new int[0];

						Return = cSetting.DeviceGetStateGroupDesc(DeviceID, State.ID, i, out GroupDesc);

						if (Return == 0)
						{
							State.Group[i].CaptionID = GroupDesc.CaptionID;
							tmpState.Group[i].CaptionID = GroupDesc.CaptionID;

							// Every parameter in a group gets GroupDesc.ValueCount values and the
							// group gets the same number of value captions, so a group forms a
							// grid; 3 parameters and 2 values give 6 value slots.
							State.Group[i].Parameter = new STATE_PARAMETER[GroupDesc.ParameterCount];
							tmpState.Group[i].Parameter = new STATE_PARAMETER[GroupDesc.ParameterCount];
							State.Group[i].ValueCaptionID = new int[GroupDesc.ValueCount];
							tmpState.Group[i].ValueCaptionID = new int[GroupDesc.ValueCount];

							for (j = 0; j < State.Group[i].Parameter.Length && Return == 0; j++)
							{
								State.Group[i].Parameter[j].CaptionID = -1;
								tmpState.Group[i].Parameter[j].CaptionID = -1;
								State.Group[i].Parameter[j].Value = new STATE_VALUE[0];
								tmpState.Group[i].Parameter[j].Value = new STATE_VALUE[0];

								Return = cSetting.DeviceGetStateParameterDesc(DeviceID, State.ID, i, j, out l);

								if (Return == 0)
								{
									State.Group[i].Parameter[j].CaptionID = l;
									tmpState.Group[i].Parameter[j].CaptionID = l;
									State.Group[i].Parameter[j].Value = new STATE_VALUE[GroupDesc.ValueCount];
									tmpState.Group[i].Parameter[j].Value = new STATE_VALUE[GroupDesc.ValueCount];

									for (k = 0; k < State.Group[i].Parameter[j].Value.Length && Return == 0; k++)
									{
										State.Group[i].Parameter[j].Value[k].ViewerID = -1;
										tmpState.Group[i].Parameter[j].Value[k].ViewerID = -1;

										// The value viewer is fetched per cell, indexed by group
										// i, parameter j and value k.
										Return = cSetting.DeviceGetStateValueViewer(DeviceID, State.ID, i, j, k, out l);

										if (Return == 0)
										{
											// Counted before the range check, across all groups;
											// the total is written as the first line of each state
											// file and compared on load. For the 3-by-2 group
											// above it grows by 6.
											State.ValueCount++;
											tmpState.ValueCount++;

											// A viewer index outside Viewer's bounds leaves
											// ViewerID at -1 and aborts the load with -2000000000.
											if (l >= 0 && l < Viewer.Length)
											{
												State.Group[i].Parameter[j].Value[k].ViewerID = l;
												tmpState.Group[i].Parameter[j].Value[k].ViewerID = l;
											}
											else
												Return = -2000000000;
										}
									}
								}
							}

							// Runs only if every value loaded, and sets a subgroup for every
							// parameter.
							if (Return == 0)
							{
								for (j = 0; j < State.Group[i].Parameter.Length; j++)
								{
									int SubGr = -1;
									// After the first failing call, later parameters are not
									// queried and keep SubGr at -1.
									if (Return == 0)
										Return = cSetting.DeviceGetStateParameterSubGroupIndex(DeviceID, State.ID, i, j, out SubGr);

									State.Group[i].Parameter[j].SubGroup = SubGr;
									tmpState.Group[i].Parameter[j].SubGroup = SubGr;
								}

								// Forced to 0, so missing subgroup data never fails the load.
								Return = 0;
							}

							if (Return == 0)
							{
								j = 0;
								// Value captions are per column, shared by every parameter in the
								// group.
								for (; j < State.Group[i].ValueCaptionID.Length && Return == 0; j++)
								{
									Return = cSetting.DeviceGetStateValueDesc(DeviceID, State.ID, i, j, out l);

									if (Return == 0)
									{
										State.Group[i].ValueCaptionID[j] = l;
										tmpState.Group[i].ValueCaptionID[j] = l;
									}
								}
							}
						}
					}
				}
			}

			Cursor.Current = Cursors.Default;

			// Returns 0 on success, -2000000000 for an out-of-range viewer, or the first nonzero
			// code from cSetting.
			return Return;
		}

		
		// FUNCTION: сбросить структуру состо¤ний
		public static void ResetStateStruct(byte StructType)
		{
			int G, P, V;

			// StructType 0 clears State and 1 clears tmpState; any other value changes nothing.
			// Only Checked, the value texts and ExecuteDT are cleared, while IDs, captions and
			// viewer IDs stay as loaded.
			if (StructType == 0)
			{
				for (G = 0; G < State.Group.Length; G++)
					for (P = 0; P < State.Group[G].Parameter.Length; P++)
					{
						State.Group[G].Parameter[P].Checked = false;
						for (V = 0; V < State.Group[G].Parameter[P].Value.Length; V++)
							State.Group[G].Parameter[P].Value[V].Value = "";
					}

				State.ExecuteDT = DateTime.MinValue;
			}

			if (StructType == 1)
			{
				for (G = 0; G < tmpState.Group.Length; G++)
					for (P = 0; P < tmpState.Group[G].Parameter.Length; P++)
					{
						tmpState.Group[G].Parameter[P].Checked = false;
						for (V = 0; V < tmpState.Group[G].Parameter[P].Value.Length; V++)
							tmpState.Group[G].Parameter[P].Value[V].Value = "";
					}

				tmpState.ExecuteDT = DateTime.MinValue;
			}
		}

		
		// FUNCTION: загрузка структуры состо¤ний из файла
		public static void LoadStateFromFile(byte StructType, string DeviceUniqueKey)
		{
			int i, j, k, l;
			
			string FileName;
			string hs;

			StreamReader TReader = null;
			bool ImportError = false;

			Cursor.Current = Cursors.WaitCursor;

			// Clearing first means a missing, unreadable or mismatched file leaves empty values
			// rather than stale ones.
			ResetStateStruct(StructType);

			// Both struct types use State.ID in the key, and LoadStateStruct gives State and
			// tmpState the same ID. The file name is derived from the device key, so each device
			// keeps its own values.
			hs = CreateHashString(DeviceUniqueKey + "S" + State.ID.ToString());
			FileName = TMP_FOLDER + cGroup.ActiveModule.ModuleName + "\\" + hs + ".dss";

			if (File.Exists(FileName))
			{
				// A file that exists but cannot be opened is treated as absent.
				try { TReader = File.OpenText(FileName); }
				catch { TReader = null; }
			}

			if (TReader != null)
			{
				try
				{
					// The layout is the value count, then for each parameter a Checked line
					// followed by three lines per value (viewer ID, viewer type, value text), then
					// ExecuteDT. One group of 2 parameters with 2 values each gives 1 + 2×(1 +
					// 2×3) + 1 = 16 lines. If the count differs from the loaded structure, the
					// file is skipped.
					if (StructType == 0 && ulong.Parse(TReader.ReadLine()) == State.ValueCount)
					{
						for (i = 0; i < State.Group.Length && !ImportError; i++)
							for (j = 0; j < State.Group[i].Parameter.Length && !ImportError; j++)
							{
								State.Group[i].Parameter[j].Checked = bool.Parse(TReader.ReadLine());
								for (k = 0; k < State.Group[i].Parameter[j].Value.Length && !ImportError; k++)
								{
									l = int.Parse(TReader.ReadLine());
									// A value is taken only if its viewer ID is in range, equals
									// the ID stored in the file, and the stored type matches the
									// current viewer's type. Otherwise ImportError stops the loops
									// without reading the value line.
									if (State.Group[i].Parameter[j].Value[k].ViewerID >= 0 && State.Group[i].Parameter[j].Value[k].ViewerID < Viewer.Length)
									{
										if (l == State.Group[i].Parameter[j].Value[k].ViewerID)
										{
											if (byte.Parse(TReader.ReadLine()) == Viewer[State.Group[i].Parameter[j].Value[k].ViewerID].ViewerType)
												State.Group[i].Parameter[j].Value[k].Value = TReader.ReadLine();
											else
												ImportError = true;
										}
										else
											ImportError = true;
									}
									else
										ImportError = true;
								}
							}

						// This is also reached after ImportError without a reset, so values read
						// before the mismatch are kept and the next line is parsed as the date.
						State.ExecuteDT = Common.DateTimeParse(TReader.ReadLine());
					}

					// When StructType is 0, the && stops before ReadLine, so the count line is not
					// consumed twice.
					if (StructType == 1 && ulong.Parse(TReader.ReadLine()) == tmpState.ValueCount)
					{
						for (i = 0; i < tmpState.Group.Length && !ImportError; i++)
							for (j = 0; j < tmpState.Group[i].Parameter.Length && !ImportError; j++)
							{
								tmpState.Group[i].Parameter[j].Checked = bool.Parse(TReader.ReadLine());
								for (k = 0; k < tmpState.Group[i].Parameter[j].Value.Length && !ImportError; k++)
								{
									l = int.Parse(TReader.ReadLine());
									if (tmpState.Group[i].Parameter[j].Value[k].ViewerID >= 0 && tmpState.Group[i].Parameter[j].Value[k].ViewerID < Viewer.Length)
									{
										if (l == tmpState.Group[i].Parameter[j].Value[k].ViewerID)
										{
											if (byte.Parse(TReader.ReadLine()) == Viewer[tmpState.Group[i].Parameter[j].Value[k].ViewerID].ViewerType)
												tmpState.Group[i].Parameter[j].Value[k].Value = TReader.ReadLine();
											else
												ImportError = true;
										}
										else
											ImportError = true;
									}
									else
										ImportError = true;
								}
							}

						tmpState.ExecuteDT = Common.DateTimeParse(TReader.ReadLine());
					}
				}
				catch
				{
					ResetStateStruct(StructType);
				}

				// Reached on both paths because the catch swallows the exception.
				StreamReaderDispose(ref TReader);
			}

			Cursor.Current = Cursors.Default;
		}


		public static void SaveStateToFile(byte StructType, string DeviceUniqueKey)		// ќсновные данные по состо¤ни¤м
		{
			// Writes only when the selected struct has a loaded ID; any StructType other than 0 or
			// 1 writes nothing.
			if ((State.ID >= 0 && StructType == 0) || (tmpState.ID >= 0 && StructType == 1))
			{
				Cursor.Current = Cursors.WaitCursor;

				Directory.CreateDirectory(TMP_FOLDER);
				Directory.CreateDirectory(TMP_FOLDER + cGroup.ActiveModule.ModuleName + "\\");

				int i, j, k;

				// Uses the same key as LoadStateFromFile, so a save and a later load meet on one
				// file.
				string hs = CreateHashString(DeviceUniqueKey + "S" + State.ID.ToString());

				// Overwrites the file as UTF-16. The writer emits a byte order mark, which
				// File.OpenText detects when reading it back.
				StreamWriter TWriter = new StreamWriter(TMP_FOLDER + cGroup.ActiveModule.ModuleName + "\\" + hs + ".dss", false, System.Text.Encoding.Unicode);

				if (StructType == 0)
				{
					// Writes the exact line sequence that LoadStateFromFile reads, starting with
					// the count it checks.
					TWriter.WriteLine(State.ValueCount.ToString());
					for (i = 0; i < State.Group.Length; i++)
						for (j = 0; j < State.Group[i].Parameter.Length; j++)
						{
							TWriter.WriteLine(State.Group[i].Parameter[j].Checked.ToString());
							for (k = 0; k < State.Group[i].Parameter[j].Value.Length; k++)
							{
								TWriter.WriteLine(State.Group[i].Parameter[j].Value[k].ViewerID.ToString());
								// An out-of-range viewer is written with type -1; the loader
								// rejects that cell anyway because it checks the ID range first.
								if (State.Group[i].Parameter[j].Value[k].ViewerID >= 0 && State.Group[i].Parameter[j].Value[k].ViewerID < Viewer.Length)
									TWriter.WriteLine(Viewer[State.Group[i].Parameter[j].Value[k].ViewerID].ViewerType.ToString());
								else
									TWriter.WriteLine("-1");
								// Each value must occupy one line, or every later line read by the
								// loader shifts out of step.
								TWriter.WriteLine(CheckValue(State.Group[i].Parameter[j].Value[k].Value));
							}
						}

					// MinValue is written as 01.01.0001 00:00:00 and read back through
					// Common.DateTimeParse.
					TWriter.WriteLine(State.ExecuteDT.ToString("dd.MM.yyyy HH:mm:ss"));
				}
				else if (StructType == 1)
				{
					TWriter.WriteLine(tmpState.ValueCount.ToString());
					for (i = 0; i < tmpState.Group.Length; i++)
						for (j = 0; j < tmpState.Group[i].Parameter.Length; j++)
						{
							TWriter.WriteLine(tmpState.Group[i].Parameter[j].Checked.ToString());
							for (k = 0; k < tmpState.Group[i].Parameter[j].Value.Length; k++)
							{
								TWriter.WriteLine(tmpState.Group[i].Parameter[j].Value[k].ViewerID.ToString());
								if (tmpState.Group[i].Parameter[j].Value[k].ViewerID >= 0 && tmpState.Group[i].Parameter[j].Value[k].ViewerID < Viewer.Length)
									TWriter.WriteLine(Viewer[tmpState.Group[i].Parameter[j].Value[k].ViewerID].ViewerType.ToString());
								else
									TWriter.WriteLine("-1");
								TWriter.WriteLine(CheckValue(tmpState.Group[i].Parameter[j].Value[k].Value));
							}
						}

					TWriter.WriteLine(tmpState.ExecuteDT.ToString("dd.MM.yyyy HH:mm:ss"));
				}

				StreamWriterDispose(ref TWriter);

				Cursor.Current = Cursors.Default;
			}
		}


		// FUNCTION: сбросить структуру интерфейса вывода состо¤ний в значени¤ по умолчанию
		public static void ResetStatePage()
		{
			// Colors are stored as ARGB ints so they round-trip through int.Parse in the page
			// file.
			StatePage.ActiveGroup = 0;
			StatePage.FillType = 0;

			// Covers only as many groups as LoadStateStruct allocated.
			for (int i = 0; i < StatePage.Group.Length; i++)
			{
				StatePage.Group[i].ParamNumChecked = false;
				StatePage.Group[i].ParamNum = "";
				StatePage.Group[i].ListWidth = 0;
				StatePage.Group[i].TableHeight = 0;
			}

			StatePage.ColorPhaseA = Color.Yellow.ToArgb();
			StatePage.ColorPhaseB = Color.Green.ToArgb();
			StatePage.ColorPhaseC = Color.Red.ToArgb();
			StatePage.VectorWidth = 1;
			StatePage.NoBackgroung = false;
		}


		// FUNCTION: загрузка структуры интерфейса вывода состо¤ний из файла
		public static void LoadStatePageFromFile(int StateID)
		{
			int i;

			string FileName;
			string hs, Device;

			StreamReader	TReader = null;

			// Returns silently when the active module or version index falls outside
			// DeviceDllList, because the device description is needed for the path.
			if(cGroup.ActiveModule.ModuleIdx < 0 || cGroup.ActiveModule.ModuleIdx >= cSetting.DeviceDllList.Length) return;
			if(cGroup.ActiveModule.VersionIdx < 0 || cGroup.ActiveModule.VersionIdx >= cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device.Length) return;
			// The device description, not a unique key, names the folder and feeds the hash, so
			// page settings are shared by every device with the same description and state ID.
			Device = cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device[cGroup.ActiveModule.VersionIdx].Desc;

			if (StateID >= 0)
			{
				Cursor.Current = Cursors.WaitCursor;

				ResetStatePage();

				// Uses the same key as SaveStatePageToFile.
				hs = CreateHashString("S" + Device + StateID.ToString());
				FileName = SETTING_FOLDER + INTERFACE_SETTING_FOLDER + "\\" + Device + "\\" + hs + ".dss";

				if (File.Exists(FileName))
				{
					try { TReader = File.OpenText(FileName); }
					catch { TReader = null; }
				}

				if (TReader != null)
				{
					try
					{
						// The layout is ActiveGroup, FillType, four lines per group, three colors,
						// VectorWidth and NoBackgroung. Two groups give 2 + 8 + 5 = 15 lines.
						StatePage.ActiveGroup = int.Parse(TReader.ReadLine());
						StatePage.FillType = byte.Parse(TReader.ReadLine());

						for (i = 0; i < StatePage.Group.Length; i++)
						{
							StatePage.Group[i].ParamNumChecked = bool.Parse(TReader.ReadLine());
							StatePage.Group[i].ParamNum = TReader.ReadLine();
							StatePage.Group[i].ListWidth = int.Parse(TReader.ReadLine());
							StatePage.Group[i].TableHeight = int.Parse(TReader.ReadLine());
						}

						StatePage.ColorPhaseA = int.Parse(TReader.ReadLine());
						StatePage.ColorPhaseB = int.Parse(TReader.ReadLine());
						StatePage.ColorPhaseC = int.Parse(TReader.ReadLine());
						StatePage.VectorWidth = byte.Parse(TReader.ReadLine());
						StatePage.NoBackgroung = bool.Parse(TReader.ReadLine());

						// An active group index past the loaded state groups falls back to the
						// first group.
						if (StatePage.ActiveGroup >= State.Group.Length)
							StatePage.ActiveGroup = 0;
					}
					catch
					{
						// A short or malformed file, for example one saved when the state had
						// fewer groups, restores all defaults.
						ResetStatePage();
					}

					StreamReaderDispose(ref TReader);
				}

				Cursor.Current = Cursors.Default;
			}
		}


		// FUNCTION: сохранение структуры интерфейса вывода состо¤ний в файле
		public static void SaveStatePageToFile(int StateID)
		{
			int i;

			string FileName;
			string hs, Device;

			StreamWriter TWriter = null;

			// A negative state ID writes nothing.
			if (StateID < 0) return;

			try
			{
				Cursor.Current = Cursors.WaitCursor;

				// These returns sit inside try, so finally still restores the cursor.
				if(cGroup.ActiveModule.ModuleIdx < 0 || cGroup.ActiveModule.ModuleIdx >= cSetting.DeviceDllList.Length) return;
				if(cGroup.ActiveModule.VersionIdx < 0 || cGroup.ActiveModule.VersionIdx >= cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device.Length) return;
				Device = cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device[cGroup.ActiveModule.VersionIdx].Desc;

				Directory.CreateDirectory(cMain.SETTING_FOLDER);
				Directory.CreateDirectory(cMain.SETTING_FOLDER + cMain.INTERFACE_SETTING_FOLDER + "\\");
				// CreateDirectory does nothing for folders that already exist, so this chain is
				// safe to repeat on each save.
				Directory.CreateDirectory(cMain.SETTING_FOLDER + cMain.INTERFACE_SETTING_FOLDER + "\\" + Device + "\\");

				hs = CreateHashString("S" + Device + StateID.ToString());
				FileName = SETTING_FOLDER + INTERFACE_SETTING_FOLDER + "\\" + Device + "\\" + hs + ".dss";

				// Overwrites any earlier settings for this device and state.
				TWriter = new StreamWriter(FileName, false, System.Text.Encoding.Unicode);

				TWriter.WriteLine(StatePage.ActiveGroup.ToString());
				TWriter.WriteLine(StatePage.FillType.ToString());

				// Writes the line order that LoadStatePageFromFile reads back.
				for (i = 0; i < StatePage.Group.Length; i++)
				{
					TWriter.WriteLine(StatePage.Group[i].ParamNumChecked.ToString());
					TWriter.WriteLine(StatePage.Group[i].ParamNum);
					TWriter.WriteLine(StatePage.Group[i].ListWidth.ToString());
					TWriter.WriteLine(StatePage.Group[i].TableHeight.ToString());
				}

				TWriter.WriteLine(StatePage.ColorPhaseA.ToString());
				TWriter.WriteLine(StatePage.ColorPhaseB.ToString());
				TWriter.WriteLine(StatePage.ColorPhaseC.ToString());
				TWriter.WriteLine(StatePage.VectorWidth.ToString());
				TWriter.WriteLine(StatePage.NoBackgroung.ToString());
			}
			finally
			{
				StreamWriterDispose(ref TWriter);

				Cursor.Current = Cursors.Default;
			}
		}



		// FUNCTION: сбросить структуру данных в значени¤ по умолчанию
		public static void DataStructInit()
		{
			// ID -1 marks both structs as not loaded. Zero counts with matching empty arrays let
			// every count-driven loop do nothing until LoadDataStruct fills them.
			Data.ID = -1;
			tmpData.ID = -1;
			Data.FixedTypes = false;
			tmpData.FixedTypes = false;
			Data.ValType = 0;
			tmpData.ValType = 0;
			Data.PeriodType = 0;
			tmpData.PeriodType = 0;
			Data.PeriodCount = 1;
			tmpData.PeriodCount = 1;
			Data.SeasonRead = false;
			tmpData.SeasonRead = false;
			Data.APCount = 0;
			tmpData.APCount = 0;
			Data.MCCount = 0;
			tmpData.MCCount = 0;
			Data.TariffCount = 0;
			tmpData.TariffCount = 0;
			Data.AP = new AP_ITEM[Data.APCount];
			tmpData.AP = new AP_ITEM[tmpData.APCount];
			Data.MC = new DATA_ITEM[Data.MCCount];
			tmpData.MC = new DATA_ITEM[tmpData.MCCount];
			Data.MCInfo = new MC_INFO[Data.MCCount];
			tmpData.MCInfo = new MC_INFO[tmpData.MCCount];
			Data.MCDevice = new MC_DEVICE[Data.MCCount];
			tmpData.MCDevice = new MC_DEVICE[tmpData.MCCount];
			Data.Tariff = new DATA_ITEM[Data.TariffCount];
			tmpData.Tariff = new DATA_ITEM[tmpData.TariffCount];
			Data.ExecuteDT = DateTime.MinValue;
			tmpData.ExecuteDT = DateTime.MinValue;
		}


		// FUNCTION: загрузить структуру данных
		public static int LoadDataStruct(int DeviceID, int DataID)
		{
			int i;

			int APCount = 0;

			int Return = 0;

			cSetting.DATA_DESC DataDesc;
			DataDesc = new cSetting.DATA_DESC();
			cSetting.AP_DESC APDesc;
			APDesc = new cSetting.AP_DESC();
			cSetting.MC_DESC MCDesc;
			MCDesc = new cSetting.MC_DESC();
			cSetting.TARIFF_DESC TariffDesc;
			TariffDesc = new cSetting.TARIFF_DESC();

			// Resetting first means a failed description call leaves both structs empty, except
			// for the IDs assigned next.
			DataStructInit();

			Data.ID = DataID;
			tmpData.ID = DataID;

			Cursor.Current = Cursors.WaitCursor;

			Return = cSetting.DeviceGetDataDesc(DeviceID, Data.ID, out DataDesc);

			if (Return == 0)
			{
				// EditType 0 marks the value types as fixed; any other value leaves them editable.
				if (DataDesc.EditType == 0)
					Data.FixedTypes = true;
				else
					Data.FixedTypes = false;
				tmpData.FixedTypes = Data.FixedTypes;
				Data.ValType = DataDesc.ValType;
				tmpData.ValType = DataDesc.ValType;
				Data.PeriodType = DataDesc.PeriodType;
				tmpData.PeriodType = DataDesc.PeriodType;
				Data.PeriodCount = DataDesc.PeriodCount;
				tmpData.PeriodCount = DataDesc.PeriodCount;

				// MC, MCInfo and MCDevice all take MCCount as their length, and ResetDataStruct
				// indexes all three with the same i.
				Data.MCCount = DataDesc.MCCount;
				tmpData.MCCount = DataDesc.MCCount;
				Data.MC = new DATA_ITEM[Data.MCCount];
				tmpData.MC = new DATA_ITEM[tmpData.MCCount];
				Data.MCInfo = new MC_INFO[Data.MCCount];
				tmpData.MCInfo = new MC_INFO[tmpData.MCCount];
				Data.MCDevice = new MC_DEVICE[Data.MCCount];
				tmpData.MCDevice = new MC_DEVICE[tmpData.MCCount];

				Data.TariffCount = DataDesc.TariffCount;
				tmpData.TariffCount = DataDesc.TariffCount;
				Data.Tariff = new DATA_ITEM[Data.TariffCount];
				tmpData.Tariff = new DATA_ITEM[tmpData.TariffCount];

				// A failing MC description stores -1 for that entry instead of aborting; its code
				// is later overwritten by the AP count call.
				for (i = 0; i < Data.MCCount; i++)
				{
					Return = cSetting.DeviceGetMCDesc(DeviceID, Data.ID, i, out MCDesc);
					if (Return == 0)
					{
						Data.MC[i].CaptionID = MCDesc.CaptionID;
						tmpData.MC[i].CaptionID = MCDesc.CaptionID;
						Data.MC[i].ID = MCDesc.MCID;
						tmpData.MC[i].ID = MCDesc.MCID;
					}
					else
					{
						Data.MC[i].CaptionID = -1;
						tmpData.MC[i].CaptionID = -1;
						Data.MC[i].ID = -1;
						tmpData.MC[i].ID = -1;
					}
				}

				for (i = 0; i < Data.TariffCount; i++)
				{
					Return = cSetting.DeviceGetTariffDesc(DeviceID, Data.ID, i, out TariffDesc);
					if (Return == 0)
					{
						Data.Tariff[i].CaptionID = TariffDesc.CaptionID;
						tmpData.Tariff[i].CaptionID = TariffDesc.CaptionID;
						Data.Tariff[i].ID = TariffDesc.TariffID;
						tmpData.Tariff[i].ID = TariffDesc.TariffID;
					}
					else
					{
						Data.Tariff[i].CaptionID = -1;
						tmpData.Tariff[i].CaptionID = -1;
						Data.Tariff[i].ID = -1;
						tmpData.Tariff[i].ID = -1;
					}
				}

				// If the AP count cannot be read, there are no APs and the load still succeeds.
				Return = cSetting.DeviceGetAPCount(DeviceID, Data.ID, out APCount);
				if (Return == 0)
				{
					Data.APCount = APCount;
					tmpData.APCount = APCount;
					Data.AP = new AP_ITEM[Data.APCount];
					tmpData.AP = new AP_ITEM[tmpData.APCount];
					for (i = 0; i < Data.APCount; i++)
					{
						Return = cSetting.DeviceGetAPDesc(DeviceID, Data.ID, i, out APDesc);
						if (Return == 0)
						{
							Data.AP[i].CaptionID = APDesc.CaptionID;
							tmpData.AP[i].CaptionID = APDesc.CaptionID;
							Data.AP[i].ID = APDesc.APID;
							tmpData.AP[i].ID = APDesc.APID;
						}
						else
						{
							Data.AP[i].CaptionID = -1;
							tmpData.AP[i].CaptionID = -1;
							Data.AP[i].ID = -1;
							tmpData.AP[i].ID = -1;
						}
					}
				}
				else
				{
					Data.APCount = 0;
					Return = 0;
				}
			}

			Cursor.Current = Cursors.Default;

			// Nonzero only when DeviceGetDataDesc fails or the last AP description call fails.
			return Return;
		}


		// FUNCTION: сбросить структуру данных
		public static void ResetDataStruct(byte StructType)
		{
			int i;
			// Serves as a floor for StartDT when the clock reads earlier than 2001.
			DateTime DefaultDT = new DateTime(2001, 1, 1, 0, 0, 0);

			if (StructType == 0)
			{
				Data.ExecuteType = 0;
				Data.StartDT = DefaultDT;
				if (DateTime.Compare(DateTime.Now, DefaultDT) > 0)
					Data.StartDT = DateTime.Now;
				// StartDT passes through Common.ResetTime and EndDT is set one day later, so the
				// default range is one day starting today.
				Data.StartDT = Common.ResetTime(Data.StartDT);
				Data.EndDT = Data.StartDT.AddDays(1);
				// Only period types 3 to 5 are copied into the deep period. Any other type, such
				// as 7, gives DeepPeriodType 3 and DeepPeriodCount 1.
				if (Data.PeriodType >= 3 && Data.PeriodType < 6)
				{
					Data.DeepPeriodType = Data.PeriodType;
					Data.DeepPeriodCount = Data.PeriodCount;
				}
				else
				{
					Data.DeepPeriodType = 3;
					Data.DeepPeriodCount = 1;
				}
				Data.ExecuteSetting = true;
				Data.SeasonChange = false;
				// MaxValue for both season start dates pairs with SeasonChange false.
				Data.SummerStartDT = DateTime.MaxValue;
				Data.WinterStartDT = DateTime.MaxValue;

				for (i = 0; i < Data.APCount; i++)
				{
					Data.AP[i].Checked = false;
					// Each AP's MC index list starts empty, and all MC device fields are zeroed
					// below.
					Data.AP[i].MCIndex = new int[0];
				}
				for (i = 0; i < Data.MCCount; i++)
				{
					Data.MC[i].Checked = false;
					// -1 marks the power quality group, type and MSU as unset.
					Data.MCInfo[i].PQGroup = -1;
					Data.MCInfo[i].PQType = -1;
					Data.MCInfo[i].PQMSU = -1;
					Data.MCDevice[i].ID = 0;
					Data.MCDevice[i].NetAddress = 0;
					Data.MCDevice[i].Address = 0;
					Data.MCDevice[i].Identifier = "";
				}
				for (i = 0; i < Data.TariffCount; i++)
				{
					Data.Tariff[i].Checked = false;
				}

				// When there is exactly one AP, MC or tariff, it is pre-checked so a selection
				// exists without user action.
				if (Data.APCount == 1)
					Data.AP[0].Checked = true;
				if (Data.MCCount == 1)
					Data.MC[0].Checked = true;
				if (Data.TariffCount == 1)
					Data.Tariff[0].Checked = true;

				Data.ExecuteDT = DateTime.MinValue;
			}

			// Same defaults as the State branch, applied to tmpData; an unknown StructType changes
			// nothing.
			if (StructType == 1)
			{
				tmpData.ExecuteType = 0;
				tmpData.StartDT = DefaultDT;
				if (DateTime.Compare(DateTime.Now, DefaultDT) > 0)
					tmpData.StartDT = DateTime.Now;
				tmpData.StartDT = Common.ResetTime(tmpData.StartDT);
				tmpData.EndDT = tmpData.StartDT.AddDays(1);
				if (tmpData.PeriodType >= 3 && tmpData.PeriodType < 6)
				{
					tmpData.DeepPeriodType = tmpData.PeriodType;
					tmpData.DeepPeriodCount = tmpData.PeriodCount;
				}
				else
				{
					tmpData.DeepPeriodType = 3;
					tmpData.DeepPeriodCount = 1;
				}
				tmpData.ExecuteSetting = true;
				tmpData.SeasonChange = false;
				tmpData.SummerStartDT = DateTime.MaxValue;
				tmpData.WinterStartDT = DateTime.MaxValue;

				for (i = 0; i < tmpData.APCount; i++)
				{
					tmpData.AP[i].Checked = false;
					tmpData.AP[i].MCIndex = new int[0];
				}
				for (i = 0; i < tmpData.MCCount; i++)
				{
					tmpData.MC[i].Checked = false;
					tmpData.MCInfo[i].PQGroup = -1;
					tmpData.MCInfo[i].PQType = -1;
					tmpData.MCInfo[i].PQMSU = -1;
					tmpData.MCDevice[i].ID = 0;
					tmpData.MCDevice[i].NetAddress = 0;
					tmpData.MCDevice[i].Address = 0;
					tmpData.MCDevice[i].Identifier = "";
				}
				for (i = 0; i < tmpData.TariffCount; i++)
				{
					tmpData.Tariff[i].Checked = false;
				}

				if (tmpData.APCount == 1)
					tmpData.AP[0].Checked = true;
				if (tmpData.MCCount == 1)
					tmpData.MC[0].Checked = true;
				if (tmpData.TariffCount == 1)
					tmpData.Tariff[0].Checked = true;

				tmpData.ExecuteDT = DateTime.MinValue;
			}
		}
	}
}
