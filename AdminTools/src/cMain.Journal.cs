/*
 * Keeps the working state of the active device module in temporary text files and moves journal
 * events between a device, those files and a storage backend. ExecuteJournal with Action 0 reads
 * events through cSetting's native calls into a line-based temp file; with Action 1 and
 * StorageType 1 it replays the matching records from that same file into storage, so an Action 0
 * run must come first. The Init methods reset the shared static structures. The Load*FromFile
 * methods reset and then refill a structure from a file named by CreateHashString of the device
 * key plus a suffix, and the Save*ToFile methods write the same line order back. Any change to a
 * writer's line order must be matched in its reader.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace AdminTools
{
	public partial class cMain
	{
		/// <summary>
		/// Returns 0 on success or the first nonzero result from a native cSetting call; other
		/// Action and StorageType combinations fall through and return 0 without contacting
		/// storage. The work runs in an unsafe block because the native calls take pointers to
		/// JournalCount, dt3, DeviceInfo and the values array.
		/// </summary>
		public static int ExecuteJournal(cSetting.SESSION Session, byte Action, int DeviceID, byte StorageType)
		{
			int res = 0;
			int i, j, k, EventSourceID, EventValueID;
			string EventStr, stTmp, fname, hash;
			uint JournalCount;
			EXT_VALUE tmp;
			DateTime dtTmp;
			StreamReader TMPStream = null;
			StreamWriter fStream = null;

			cSetting.STORAGE_DEVICE StorageDevice = new cSetting.STORAGE_DEVICE();
			cSetting.DEVICE_INFORMATION DeviceInfo = new cSetting.DEVICE_INFORMATION();
			cSetting.EVENT_VALUE[] values = new cSetting.EVENT_VALUE[0];
			cSetting.DATETIME dt1 = new cSetting.DATETIME();
			cSetting.DATETIME dt2 = new cSetting.DATETIME();
			cSetting.DATETIME dt3 = new cSetting.DATETIME();

			//вычисляем hash для временного файла журнала
			hash = CreateHashString(DeviceDesc.UniqueKey+"J"+Journal.ID.ToString());
			//составляем полное имя временного файла журнала
			fname=TMP_FOLDER+cGroup.ActiveModule.ModuleName+"\\"+hash+".dss";

			// StorageDevice addresses the storage target by the session's network address, address
			// and identifier; only the storage calls in the Action 1 branch use it.
			StorageDevice.dNetAddress = Session.dNetAddress;
			StorageDevice.dAddress = Session.dAddress;
			StorageDevice.pIdentifier = Session.Identifier;

			LoadJournalFromFile(DeviceDesc.UniqueKey);

			// JournalCount stays 0 unless DeviceGetJournalEvents sets it, so with a StorageType
			// other than 0 no events are read and the file written below ends up empty.
			JournalCount=0;
			// dt1 and dt2 copy StartDT and EndDT field by field, milliseconds included, as the
			// time window requested from the device.
			dt1.Year=(ushort)Journal.StartDT.Year;
			dt1.Month=(ushort)Journal.StartDT.Month;
			dt1.Day=(ushort)Journal.StartDT.Day;
			dt1.Hour=(ushort)Journal.StartDT.Hour;
			dt1.Min=(ushort)Journal.StartDT.Minute;
			dt1.Sec=(ushort)Journal.StartDT.Second;
			dt1.MSec=(ushort)Journal.StartDT.Millisecond;
			dt2.Year=(ushort)Journal.EndDT.Year;
			dt2.Month=(ushort)Journal.EndDT.Month;
			dt2.Day=(ushort)Journal.EndDT.Day;
			dt2.Hour=(ushort)Journal.EndDT.Hour;
			dt2.Min=(ushort)Journal.EndDT.Minute;
			dt2.Sec=(ushort)Journal.EndDT.Second;
			dt2.MSec=(ushort)Journal.EndDT.Millisecond;
			// values is the buffer handed to native calls, and values1 holds one parsed record in
			// the Action 1 branch until the next match arrives; both have one slot per journal
			// event value.
			values = new cSetting.EVENT_VALUE[Journal.EventValue.Length];
			cSetting.EVENT_VALUE_INT[] values1 = new cSetting.EVENT_VALUE_INT[Journal.EventValue.Length];
			unsafe
			{
				uint pJournalCount;

				// Despite its name, pJournalCount holds the number of value slots in values and is
				// passed as that array's length.
				pJournalCount=(uint)Journal.EventValue.Length;

				if(Action==0)
				{
					// Both directory levels are created so CreateText can open the file;
					// CreateText replaces any earlier file for this journal.
					Directory.CreateDirectory(TMP_FOLDER);
					Directory.CreateDirectory(TMP_FOLDER+cGroup.ActiveModule.ModuleName+"\\");

					FileInfo fSource = new FileInfo(fname);
					fStream = fSource.CreateText();
					try
					{
						// The loop stops at the first nonzero res or once RequestType becomes
						// Cancel; sources after that point are not read.
						for(EventSourceID=0; EventSourceID<Journal.Source.Length && res==0 && RequestType!=(int)cConst.RequestType.Cancel; EventSourceID++)
						{
							if(Journal.Source[EventSourceID].Checked)
							{
								if(StorageType==0)
								{
									// Asks the device for the events of this source between dt1
									// and dt2; their count comes back in JournalCount, and
									// fProcessCallBack is handed to the native side.
									res = cSetting.DeviceGetJournalEvents(Session, DeviceID, Journal.ID, Journal.Source[EventSourceID].ID, dt1, dt2, &JournalCount, fProcessCallBack);
								}

								if(StorageType==1 && Action==1)
								{
									DeviceInfo.Description = Marshal.StringToBSTR(DeviceDesc.VersionDesc);
									DeviceInfo.SerialNumber = Marshal.StringToBSTR(DeviceDesc.SerialNumber);
									res = cSetting.StorageExecuteDeviceInfo(Action, StorageDevice, &DeviceInfo);
									Marshal.FreeBSTR(DeviceInfo.Description);
									Marshal.FreeBSTR(DeviceInfo.SerialNumber);
								}

								if(res==0)
								{
									// Each event is handled on its own: buffers are prepared,
									// filled by the device, written out and then freed before the
									// next index.
									for(i=0; i<JournalCount && res==0; i++)
									{
										for(EventValueID=0; EventValueID<values.Length; EventValueID++)
										{
											// WriteJournalValueToBuffer with an empty string
											// supplies a fresh buffer and type for each value;
											// these are released with FreeBSTR after the event, so
											// each pass allocates new ones.
											tmp = WriteJournalValueToBuffer(Action, EventValueID, "");
											values[EventValueID].ValueID=EventValueID;
											values[EventValueID].VType = tmp.VType;
											values[EventValueID].VSize = (uint)tmp.VSize;
											values[EventValueID].VBuffer=tmp.VBuffer;
										}

										if(StorageType==0)
										{
											fixed (cSetting.EVENT_VALUE* p_values = values)
											{
												// Fills dt3 with the event time and writes each
												// value into its slot of values; i is the event's
												// index within the source.
												res = cSetting.DeviceGetJournalEventDesc(DeviceID, Journal.ID, Journal.Source[EventSourceID].ID, i, &dt3, p_values, pJournalCount);
											}

											Journal.ExecuteDT = DateTime.Now;
										}

										if(res==0)
										{
											try
											{
												// Rebuilds the event time by adding offsets to
												// DateTime.MinValue: for Year 2021, Month 3, Day 5
												// it adds 2020 years, 2 months and 4 days, which
												// gives 5 March 2021. An out-of-range field throws
												// before anything is written, and the catch skips
												// the record.
												dtTmp = DateTime.MinValue;
												dtTmp = dtTmp.AddYears(dt3.Year-1);
												dtTmp = dtTmp.AddMonths(dt3.Month-1);
												dtTmp = dtTmp.AddDays(dt3.Day-1);
												dtTmp = dtTmp.AddHours(dt3.Hour);
												dtTmp = dtTmp.AddMinutes(dt3.Min);
												dtTmp = dtTmp.AddSeconds(dt3.Sec);
												dtTmp = dtTmp.AddMilliseconds(dt3.MSec);
												// Each record takes 3 + 2N lines: source ID, time to
												// the second, value count N, and then the viewer
												// type and text of each value. The Action 1 branch
												// reads exactly this order.
												fStream.WriteLine(Journal.Source[EventSourceID].ID.ToString());
												fStream.WriteLine(dtTmp.ToString("dd.MM.yyyy HH:mm:ss"));
												fStream.WriteLine(Journal.EventValue.Length.ToString());
												for(EventValueID=0; EventValueID<Journal.EventValue.Length; EventValueID++)
												{
													fStream.WriteLine(((int)(Journal.EventValue[EventValueID].ViewerType)).ToString());
													EventStr = ReadJournalValueFromBuffer(EventValueID, values[EventValueID].VBuffer);
													fStream.WriteLine(EventStr);
												}
											}
											catch
											{
											}
										}

										// Buffers are freed whether or not the device call or the
										// write succeeded.
										for(EventValueID=0; EventValueID<values.Length; EventValueID++)
										{
											Marshal.FreeBSTR(values[EventValueID].VBuffer);
										}
									}

									// Progress advances one unit for each checked source whose
									// event list was obtained.
									AddToProgressDlg((double)(1), false);
								}
							}
						}
					}
					finally
					{
						// StreamWriterDispose runs in finally, so the file is released even when a
						// call throws.
						StreamWriterDispose(ref fStream);
					}

					SaveJournalToFile(DeviceDesc.UniqueKey);
				}



				// Uploads the records stored by an earlier Action 0 run. The file name is built
				// from the same key, so both branches address one file; if it is missing, res,
				// still 0, is returned.
				if(Action==1 && StorageType==1)
				{
					//проверка наличия временного файла для журнала с нужным ID
					//вычисляем hash для временного файла журнала
					hash = CreateHashString(DeviceDesc.UniqueKey+"J"+Journal.ID.ToString());
					//составляем полное имя временного файла журнала
					fname=TMP_FOLDER+cGroup.ActiveModule.ModuleName+"\\"+hash+".dss";
					if(!File.Exists(fname))
					{
						return res;
					}

					if(File.Exists(fname))
					{
						// An open failure leaves TMPStream null, and the method then returns res
						// without contacting storage.
						try
						{
							TMPStream=File.OpenText(fname);
						}
						catch
						{
							TMPStream=null;
						}
					}



					if(TMPStream!=null)
					{
						try
						{
							if(StorageType==1 && Action==1)
							{
								// Description and serial number are passed as BSTRs and freed
								// right after the call; a nonzero result stops the source loop
								// before it starts.
								DeviceInfo.Description = Marshal.StringToBSTR(DeviceDesc.VersionDesc);
								DeviceInfo.SerialNumber = Marshal.StringToBSTR(DeviceDesc.SerialNumber);
								res = cSetting.StorageExecuteDeviceInfo(Action, StorageDevice, &DeviceInfo);
								Marshal.FreeBSTR(DeviceInfo.Description);
								Marshal.FreeBSTR(DeviceInfo.SerialNumber);
							}

							// k counts matching records. The upload lags one record behind: a
							// match is parsed into values1 and sent only when the next match
							// arrives or after all sources, so the final call can be marked as the
							// last.
							k=0;
							for(EventSourceID=0; EventSourceID<Journal.Source.Length && res==0 && RequestType!=(int)cConst.RequestType.Cancel; EventSourceID++)
							{
								// The file is reopened for each source, so the whole file is
								// scanned once per checked source, and the match test skips
								// records of other sources.
								StreamReaderDispose(ref TMPStream);
								TMPStream=File.OpenText(fname);
								if(Journal.Source[EventSourceID].Checked)
								{
									while(!TMPStream.EndOfStream && res==0 && RequestType!=(int)cConst.RequestType.Cancel)
									{
										Application.DoEvents();
										// Reads the three header lines of a record: source ID,
										// time and value count. A non-numeric ID or count throws,
										// and the outer catch swallows it, which ends the upload.
										j = int.Parse(TMPStream.ReadLine());
										stTmp = TMPStream.ReadLine();
										try
										{
											dtTmp = Common.DateTimeParse(stTmp);
										}
										catch
										{
											// An unparsable time becomes MinValue, so the record
											// fails the window test unless StartDT is MinValue
											// itself.
											dtTmp = DateTime.MinValue;
										}
										i = int.Parse(TMPStream.ReadLine());
										// A record matches when it belongs to this source, its
										// time lies within StartDT to EndDT inclusive, and its
										// value count equals the current definition's; with 4
										// event values, a stored count of 3 is skipped.
										if(j==Journal.Source[EventSourceID].ID && DateTime.Compare(dtTmp, Journal.StartDT)>=0 && DateTime.Compare(dtTmp, Journal.EndDT)<=0 && i==Journal.EventValue.Length)
										{
											for(EventValueID=0; EventValueID<values.Length; EventValueID++)
											{
												// With k>0, values1 still holds the previous match,
												// which is copied into values and sent with false as
												// the final argument before values1 is overwritten.
												// Its buffer is freed even when res is already
												// nonzero and the send is skipped.
												if(k>0)
												{
													values[EventValueID].ValueID = values1[EventValueID].ValueID;
													values[EventValueID].VType = values1[EventValueID].VType;
													values[EventValueID].VSize = values1[EventValueID].VSize;
													values[EventValueID].VBuffer = values1[EventValueID].VBuffer;
													if(res==0)
													{
														fixed (cSetting.EVENT_VALUE* p_value = &(values[EventValueID]))
														{
															res=cSetting.StorageExecuteJournalEvents(StorageDevice, Journal.ID, values1[EventValueID].SourceID, values1[EventValueID].EventDT, p_value, false);
														}
													}
													Marshal.FreeBSTR(values[EventValueID].VBuffer);
												}

										
												// Every slot of values1 takes this record's time, so
												// each value sent to storage carries its event time.
												values1[EventValueID].EventDT.Year=(ushort)dtTmp.Year;
												values1[EventValueID].EventDT.Month=(ushort)dtTmp.Month;
												values1[EventValueID].EventDT.Day=(ushort)dtTmp.Day;
												values1[EventValueID].EventDT.Hour=(ushort)dtTmp.Hour;
												values1[EventValueID].EventDT.Min=(ushort)dtTmp.Minute;
												values1[EventValueID].EventDT.Sec=(ushort)dtTmp.Second;
												values1[EventValueID].EventDT.MSec=(ushort)dtTmp.Millisecond;
												// Skips the viewer type line and turns the value's
												// text line into a buffer for storage.
												TMPStream.ReadLine();
												tmp = WriteJournalValueToBuffer(Action, EventValueID, TMPStream.ReadLine());
												// This stores Journal.Source[...].ID, not the loop
												// index of the source.
												values1[EventValueID].SourceID=Journal.Source[EventSourceID].ID;
												values1[EventValueID].ValueID=EventValueID;
												values1[EventValueID].VType = tmp.VType;
												values1[EventValueID].VSize = (uint)tmp.VSize;
												values1[EventValueID].VBuffer=tmp.VBuffer;
											}

											k++;
										}
										else
										{
											// A non-matching record is skipped by reading two
											// lines per value, using the count stored in the
											// record itself.
											for(EventValueID=0; EventValueID<i; EventValueID++)
											{
												TMPStream.ReadLine();
												TMPStream.ReadLine();
											}
										}
									}

									// Progress advances once for each checked source that was
									// scanned.
									AddToProgressDlg((double)(1), false);
								}

								StreamReaderDispose(ref TMPStream);
							}

							// Flushes the last pending match. flag turns true only at the last
							// value slot, so only the final StorageExecuteJournalEvents call
							// receives true; with k==0 nothing is sent.
							bool flag=false;
							for(EventValueID=0; EventValueID<values.Length; EventValueID++)
							{
								if(k>0)
								{
									if(EventValueID==values.Length-1)
									{
										flag=true;
									}
									values[EventValueID].ValueID = values1[EventValueID].ValueID;
									values[EventValueID].VType = values1[EventValueID].VType;
									values[EventValueID].VSize = values1[EventValueID].VSize;
									values[EventValueID].VBuffer = values1[EventValueID].VBuffer;
									if(res==0)
									{
										fixed (cSetting.EVENT_VALUE* p_value = &(values[EventValueID]))
										{
											res=cSetting.StorageExecuteJournalEvents(StorageDevice, Journal.ID, values1[EventValueID].SourceID, values1[EventValueID].EventDT, p_value, flag);
										}
									}
									Marshal.FreeBSTR(values[EventValueID].VBuffer);
								}
							}

						}
						catch
						{
						}

						StreamReaderDispose(ref TMPStream);
					}
				}
			}

			return res;
		}

		/// <summary>
		/// Resets DeviceDesc to empty strings and zeros, except sAddress, which gets the fixed
		/// default 0xfd.
		/// </summary>
		public static void DeviceStructInit()
		{
			DeviceDesc.UniqueKey = "";
			DeviceDesc.ObjectName = "";
			DeviceDesc.DeviceName = "";
			DeviceDesc.sObjAddress = 0;
			DeviceDesc.sAddress = 0xfd;
			DeviceDesc.dObjAddress = 0;
			DeviceDesc.dAddress = 0;
			DeviceDesc.Identifier = "";
			DeviceDesc.SerialNumber = "";
			DeviceDesc.VersionDesc = "";
			DeviceDesc.SessionState = 0;
			DeviceDesc.State = 0;
			DeviceDesc.ErrorDescription = "";
		}

		/// <summary>
		/// Resets the shared structures in this order; DeviceDesc is not reset here.
		/// </summary>
		public static void AllStructInit()
		{
			SessionStructInit();
			DateTimeStructInit();
			InfoStructInit();
			CommandStructInit();
			ConfigStructInit();
			StateStructInit();
			DataStructInit();
			JournalStructInit();
		}

		/// <summary>
		/// Page settings are saved before the per-device data. SaveInfoPageToFile checks Info.Save,
		/// which SaveInfoToFile clears, so reversing the order would skip saving the Info page.
		/// </summary>
		public static void SaveAllMainStruct()
		{
			SaveInfoPageToFile();
			SaveConfigPageToFile(Config.ID);
			SaveStatePageToFile(State.ID);
			SaveDataPageToFile(Data.ID);
			SaveJournalPageToFile(Journal.ID);

			// The remaining files are keyed by DeviceDesc.UniqueKey, so they belong to the current
			// device.
			SaveDateTimeToFile(DeviceDesc.UniqueKey);
			SaveInfoToFile(DeviceDesc.UniqueKey);
			SaveCommandToFile(DeviceDesc.UniqueKey);
			SaveConfigToFile(0, DeviceDesc.UniqueKey);
			SaveStateToFile(0, DeviceDesc.UniqueKey);
			SaveDataToFile(0, DeviceDesc.UniqueKey);
			SaveJournalToFile(DeviceDesc.UniqueKey);
		}

		public static void SessionStructInit()
		{
			SessionParam.UserName = "";
			SessionParam.UserPass = "";
			SessionParam.TimeOut = 100;
		}

		/// <summary>
		/// The numeric zone and daylight fields use -1 and the strings are empty until data is
		/// loaded; Save false keeps SaveDateTimeToFile from writing this default state.
		/// </summary>
		public static void DateTimeStructInit()
		{
			DT.Save = false;
			DT.DevTZ = -1;
			DT.DevDlt = -1;
			DT.stDevDT="";
			DT.stDevWD="";
			DT.stSysTZ="";
			DT.SysDlt = -1;
			DT.stSysDT="";
			DT.stSysWD="";
			DT.stDevGmt="";
			DT.stDevGmtWD="";
			DT.stSysGmt="";
			DT.stSysGmtWD="";
			DT.stDiff="";
			DT.stGmtDiff="";
			DT.ExecuteDT = DateTime.MinValue;
		}

		/// <summary>
		/// Resets DT and then fills it from the temp file for DeviceUniqueKey plus "DT"; without
		/// that file DT keeps its defaults.
		/// </summary>
		public static void LoadDateTimeFromFile(string DeviceUniqueKey)
		{
			string fname, hash;
			StreamReader TMPStream=null;

			Cursor.Current = Cursors.WaitCursor;

			DateTimeStructInit();
			
			//проверка наличия временного файла для структуры даты и времени
			//вычисляем hash для временного файла
			hash = CreateHashString(DeviceUniqueKey+"DT");
			//составляем полное имя временного файла
			fname=TMP_FOLDER+cGroup.ActiveModule.ModuleName+"\\"+hash+".dss";

			if(File.Exists(fname))
			{
				try
				{
					TMPStream=File.OpenText(fname);
				}
				catch
				{
					TMPStream=null;
				}
			}

			if(TMPStream!=null)
			{
				try
				{
					// Lines are read in the order SaveDateTimeToFile writes them, 15 in all; any
					// exception resets the whole structure, so no partial load remains.
					DT.DevTZ = sbyte.Parse(TMPStream.ReadLine());
					DT.DevDlt = sbyte.Parse(TMPStream.ReadLine());
					DT.stDevDT = TMPStream.ReadLine();
					DT.stDevWD = TMPStream.ReadLine();
					DT.stSysTZ = TMPStream.ReadLine();
					DT.SysDlt = sbyte.Parse(TMPStream.ReadLine());
					DT.stSysDT = TMPStream.ReadLine();
					DT.stSysWD = TMPStream.ReadLine();
					DT.stDevGmt = TMPStream.ReadLine();
					DT.stDevGmtWD = TMPStream.ReadLine();
					DT.stSysGmt = TMPStream.ReadLine();
					DT.stSysGmtWD = TMPStream.ReadLine();
					DT.stDiff = TMPStream.ReadLine();
					DT.stGmtDiff = TMPStream.ReadLine();
					DT.ExecuteDT = Common.DateTimeParse(TMPStream.ReadLine());
				}
				catch
				{
					DateTimeStructInit();
				}

				StreamReaderDispose(ref TMPStream);
			}

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Does nothing unless DT.Save is set. The file is written as UTF-16 and replaces any
		/// previous one.
		/// </summary>
		public static void SaveDateTimeToFile(string DeviceUniqueKey)
		{
			string fname, hash;
			StreamWriter TMPStream=null;

			if(DT.Save==false)
			{
				return;
			}

			try
			{
				Cursor.Current = Cursors.WaitCursor;

				Directory.CreateDirectory(TMP_FOLDER);
				Directory.CreateDirectory(TMP_FOLDER+cGroup.ActiveModule.ModuleName+"\\");
			
				//вычисляем hash для временного файла структуры даты и времени
				hash = CreateHashString(DeviceUniqueKey+"DT");
				//составляем полное имя временного файла
				fname=TMP_FOLDER+cGroup.ActiveModule.ModuleName+"\\"+hash+".dss";

				TMPStream=new StreamWriter(fname, false, UnicodeEncoding.Unicode);
				TMPStream.WriteLine(DT.DevTZ.ToString());
				TMPStream.WriteLine(DT.DevDlt.ToString());
				TMPStream.WriteLine(DT.stDevDT);
				TMPStream.WriteLine(DT.stDevWD);
				TMPStream.WriteLine(DT.stSysTZ);
				TMPStream.WriteLine(DT.SysDlt.ToString());
				TMPStream.WriteLine(DT.stSysDT);
				TMPStream.WriteLine(DT.stSysWD);
				TMPStream.WriteLine(DT.stDevGmt);
				TMPStream.WriteLine(DT.stDevGmtWD);
				TMPStream.WriteLine(DT.stSysGmt);
				TMPStream.WriteLine(DT.stSysGmtWD);
				TMPStream.WriteLine(DT.stDiff);
				TMPStream.WriteLine(DT.stGmtDiff);
				// ExecuteDT is stored to the second, in the same format the journal file uses.
				TMPStream.WriteLine(DT.ExecuteDT.ToString("dd.MM.yyyy HH:mm:ss"));

				// Save is cleared only after every line is written; if a write throws, it stays
				// set and the exception passes on after the finally block.
				DT.Save=false;
			}
			finally
			{
				StreamWriterDispose(ref TMPStream);

				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Empties Info and InfoPage; Items becomes an empty array until LoadInfoStruct rebuilds it
		/// from the device.
		/// </summary>
		public static void InfoStructInit()
		{
			Info.Save = false;
			Info.Items = new INFO_ITEM[0];
			Info.ExecuteDT = DateTime.MinValue;

			InfoPage.NumberCheck = false;
			InfoPage.NumberStr = "";
		}

		/// <summary>
		/// Builds Info.Items from the device, the count first and then each item's caption ID.
		/// Items is sized before the loop, so after a failure at index i the later items keep
		/// default values, and the first nonzero code is returned.
		/// </summary>
		public static int LoadInfoStruct(int DeviceID)
		{
			int res=0;
			int i, num;

			InfoStructInit();

			unsafe
			{
				res = cSetting.DeviceGetInfoCount(DeviceID, &num);

				if(res==0)
				{
					Info.Items = new INFO_ITEM[num];
					for(i=0; i<num && res==0; i++)
					{
						int CaptionID;
						res = cSetting.DeviceGetInfoDesc(DeviceID, i, &CaptionID);
						if(res==0)
						{
							Info.Items[i].CaptionID = CaptionID;
							Info.Items[i].State = 0;
							Info.Items[i].Description = "";
						}
					}
				}
			}

			return res;
		}

		/// <summary>
		/// Unlike InfoStructInit, keeps Items and their CaptionIDs and clears only the values that
		/// came from the device or a file.
		/// </summary>
		public static void ResetInfoStruct()
		{
			Info.Save = false;

			for(int i=0; i<Info.Items.Length; i++)
			{
				Info.Items[i].State = 0;
				Info.Items[i].Description = "";
			}

			Info.ExecuteDT = DateTime.MinValue;
		}

		/// <summary>
		/// File layout is the item count, then State and Description per item, then ExecuteDT. Item
		/// lines are applied only when the stored count equals Items.Length, that is, when the file
		/// fits the current device layout.
		/// </summary>
		public static void LoadInfoFromFile(string DeviceUniqueKey)
		{
			int i;
			string fname, hash;
			StreamReader TMPStream=null;

			Cursor.Current = Cursors.WaitCursor;

			ResetInfoStruct();
			
			//проверка наличия временного файла для структуры Info
			//вычисляем hash для временного файла
			hash = CreateHashString(DeviceUniqueKey+"I");
			//составляем полное имя временного файла
			fname=TMP_FOLDER+cGroup.ActiveModule.ModuleName+"\\"+hash+".dss";

			if(File.Exists(fname))
			{
				try
				{
					TMPStream=File.OpenText(fname);
				}
				catch
				{
					TMPStream=null;
				}
			}

			if(TMPStream!=null)
			{
				try
				{
					if(int.Parse(TMPStream.ReadLine())==Info.Items.Length)
					{
						for(i=0; i<Info.Items.Length; i++)
						{
							Info.Items[i].State=byte.Parse(TMPStream.ReadLine());
							Info.Items[i].Description=TMPStream.ReadLine();
						}
					}

					Info.ExecuteDT=Common.DateTimeParse(TMPStream.ReadLine());
				}
				catch
				{
					// Any exception, such as a non-numeric State, clears the item values again.
					ResetInfoStruct();
				}
				StreamReaderDispose(ref TMPStream);
			}


			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Writes the layout that LoadInfoFromFile reads; it is skipped unless Info.Save is set and
		/// clears that flag after writing.
		/// </summary>
		public static void SaveInfoToFile(string DeviceUniqueKey)
		{
			int i;
			string fname, hash;
			StreamWriter TMPStream=null;

			if(Info.Save==false)
			{
				return;
			}

			try
			{
				Cursor.Current = Cursors.WaitCursor;

				Directory.CreateDirectory(TMP_FOLDER);
				Directory.CreateDirectory(TMP_FOLDER+cGroup.ActiveModule.ModuleName+"\\");
			
				//вычисляем hash для временного файла структуры Info
				hash = CreateHashString(DeviceUniqueKey+"I");
				//составляем полное имя временного файла
				fname=TMP_FOLDER+cGroup.ActiveModule.ModuleName+"\\"+hash+".dss";

				TMPStream=new StreamWriter(fname, false, UnicodeEncoding.Unicode);
				TMPStream.WriteLine(Info.Items.Length.ToString());
				for(i=0; i<Info.Items.Length; i++)
				{
					TMPStream.WriteLine(Info.Items[i].State.ToString());
					TMPStream.WriteLine(Info.Items[i].Description);
				}
				TMPStream.WriteLine(Info.ExecuteDT.ToString("dd.MM.yyyy HH:mm:ss"));

				Info.Save=false;
			}
			finally
			{
				StreamWriterDispose(ref TMPStream);

				Cursor.Current = Cursors.Default;
			}
		}

		public static void ResetInfoPage()
		{
			InfoPage.NumberCheck = false;
			InfoPage.NumberStr = "";
		}

		/// <summary>
		/// Reads a display setting stored per device version in the settings folder rather than per
		/// device. The index checks guard DeviceDllList before it is indexed, and an index out of
		/// range leaves InfoPage unchanged.
		/// </summary>
		public static void LoadInfoPageFromFile()
		{
			string fname, hash, VersionDesc;
			StreamReader TMPStream=null;

			if(cGroup.ActiveModule.ModuleIdx<0 || cGroup.ActiveModule.ModuleIdx>=cSetting.DeviceDllList.Length)
			{
				return;
			}

			if(cGroup.ActiveModule.VersionIdx<0 || cGroup.ActiveModule.VersionIdx>=cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device.Length)
			{
				return;
			}

			VersionDesc = cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device[cGroup.ActiveModule.VersionIdx].Desc;

			Cursor.Current = Cursors.WaitCursor;

			ResetInfoPage();
			
			//проверка наличия файла настроек для структуры InfoPage
			//вычисляем hash для файла настроек
			hash = CreateHashString(VersionDesc+"I");
			//составляем полное имя файла настроек
			fname=SETTING_FOLDER+INTERFACE_SETTING_FOLDER+"\\"+VersionDesc+"\\"+hash+".dss";

			if(File.Exists(fname))
			{
				try
				{
					TMPStream=File.OpenText(fname);
				}
				catch
				{
					TMPStream=null;
				}
			}

			if(TMPStream!=null)
			{
				try
				{
					// Two lines: NumberCheck as bool text, then NumberStr.
					InfoPage.NumberCheck=bool.Parse(TMPStream.ReadLine());
					InfoPage.NumberStr = TMPStream.ReadLine();
				}
				catch
				{
					ResetInfoPage();
				}

				StreamReaderDispose(ref TMPStream);
			}

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Stores InfoPage under the active version's description; saving depends on Info.Save, not
		/// on a flag of its own.
		/// </summary>
		public static void SaveInfoPageToFile()
		{
			string fname, hash, VersionDesc;
			StreamWriter TMPStream=null;

			if(Info.Save==false)
			{
				return;
			}

			Cursor.Current = Cursors.WaitCursor;

			if(cGroup.ActiveModule.ModuleIdx<0 || cGroup.ActiveModule.ModuleIdx>=cSetting.DeviceDllList.Length)
			{
				return;
			}

			if(cGroup.ActiveModule.VersionIdx<0 || cGroup.ActiveModule.VersionIdx>=cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device.Length)
			{
				return;
			}

			VersionDesc = cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device[cGroup.ActiveModule.VersionIdx].Desc;

			Directory.CreateDirectory(SETTING_FOLDER);
			Directory.CreateDirectory(SETTING_FOLDER+INTERFACE_SETTING_FOLDER+"\\");
			Directory.CreateDirectory(SETTING_FOLDER+INTERFACE_SETTING_FOLDER+"\\"+VersionDesc+"\\");
			
			//вычисляем hash для файла настроек структуры InfoPage
			hash = CreateHashString(VersionDesc+"I");
			//составляем полное имя файла настроек
			fname=SETTING_FOLDER+INTERFACE_SETTING_FOLDER+"\\"+VersionDesc+"\\"+hash+".dss";

			TMPStream=new StreamWriter(fname, false, UnicodeEncoding.Unicode);
			TMPStream.WriteLine(InfoPage.NumberCheck.ToString());
			TMPStream.WriteLine(InfoPage.NumberStr);

			StreamWriterDispose(ref TMPStream);

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// ID -1 marks that no command is selected, and SaveCommandToFile writes nothing in that
		/// state.
		/// </summary>
		public static void CommandStructInit()
		{
			Command.ID = -1;
			Command.Value = new COMMAND_VALUE[0];
			Command.ExecuteDT = DateTime.MinValue;
		}

		/// <summary>
		/// Runs LoadCommandEditor first, and only on success reads each value's caption and editor
		/// ID. An EditorID outside CommandEditor stops the loop at that value, leaves its EditorID
		/// at -1 and makes the method return -2000000000.
		/// </summary>
		public static int LoadCommandStruct(int DeviceID, int CommandID)
		{
			int res=0;
			int i, num;

			CommandStructInit();

			Command.ID = CommandID;

			Cursor.Current = Cursors.WaitCursor;

			res = LoadCommandEditor(DeviceID, Command.ID);
			if(res==0)
			{
				unsafe
				{
					res = cSetting.DeviceGetCommandValueCount(DeviceID, Command.ID, &num);
				}
				if(res==0)
				{
					Command.Value = new COMMAND_VALUE[num];
					for(i=0; i<Command.Value.Length && res==0; i++)
					{
						Command.Value[i].CaptionID = -1;
						Command.Value[i].EditorID = -1;
						cSetting.COMMAND_VALUE_DESC tmp = new cSetting.COMMAND_VALUE_DESC();
						unsafe
						{
							res = cSetting.DeviceGetCommandValueDesc(DeviceID, Command.ID, i, &tmp);
						}
						if(res==0)
						{
							Command.Value[i].CaptionID = tmp.CaptionID;
							if(tmp.EditorID>=0 && tmp.EditorID<CommandEditor.Length)
							{
								Command.Value[i].EditorID = tmp.EditorID;
							}
							else
							{
								res = -2000000000;
							}
						}
					}
				}
			}

			Cursor.Current = Cursors.Default;

			return res;
		}

		/// <summary>
		/// Clears the value texts and ExecuteDT but keeps CaptionID and EditorID, so a stored file
		/// can be matched against the current layout.
		/// </summary>
		public static void ResetCommandStruct()
		{
			for(int i=0; i<Command.Value.Length; i++)
			{
				Command.Value[i].Value = "";
			}

			Command.ExecuteDT = DateTime.MinValue;
		}

		/// <summary>
		/// File layout is the value count, then EditorID, editor type and text per value, then
		/// ExecuteDT; the name includes Command.ID, so each command has its own file.
		/// </summary>
		public static void LoadCommandFromFile(string DeviceUniqueKey)
		{
			int i, j;
			string fname, hash;
			StreamReader TMPStream=null;
			bool flag = false;

			Cursor.Current = Cursors.WaitCursor;

			ResetCommandStruct();
			
			//проверка наличия временного файла для команды с нужным ID
			//вычисляем hash для временного файла команды
			hash = CreateHashString(DeviceUniqueKey+"CMD"+Command.ID.ToString());
			//составляем полное имя временного файла команды
			fname=TMP_FOLDER+cGroup.ActiveModule.ModuleName+"\\"+hash+".dss";

			if(File.Exists(fname))
			{
				try
				{
					TMPStream=File.OpenText(fname);
				}
				catch
				{
					TMPStream=null;
				}
			}

			if(TMPStream!=null)
			{
				try
				{
					if(int.Parse(TMPStream.ReadLine())==Command.Value.Length)
					{
						// A value is applied only when its EditorID is valid, equals the stored
						// one and the stored editor type matches; the first mismatch sets flag, no
						// further values are read, and the earlier ones stay applied.
						for(i=0; i<Command.Value.Length && flag==false; i++)
						{
							j = int.Parse(TMPStream.ReadLine());
							if(Command.Value[i].EditorID>=0 && Command.Value[i].EditorID<CommandEditor.Length)
							{
								if(j==Command.Value[i].EditorID)
								{
									if(byte.Parse(TMPStream.ReadLine())==CommandEditor[Command.Value[i].EditorID].EditorType)
									{
										Command.Value[i].Value=TMPStream.ReadLine();
									}
									else
									{
										flag=true;
									}
								}
								else
								{
									flag=true;
								}
							}
							else
							{
								flag=true;
							}
						}

						Command.ExecuteDT = Common.DateTimeParse(TMPStream.ReadLine());
					}
				}
				catch
				{
					// Any exception clears all value texts.
					ResetCommandStruct();
				}
				StreamReaderDispose(ref TMPStream);
			}


			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Writes only when a command is selected; unlike the DT and Info saves, it checks no Save
		/// flag.
		/// </summary>
		public static void SaveCommandToFile(string DeviceUniqueKey)
		{
			if(Command.ID>=0)
			{
				Cursor.Current = Cursors.WaitCursor;

				Directory.CreateDirectory(TMP_FOLDER);
				Directory.CreateDirectory(TMP_FOLDER+cGroup.ActiveModule.ModuleName+"\\");
			
				int i;
				string fname, hash;
				//вычисляем hash для временного файла команды
				hash = CreateHashString(DeviceUniqueKey+"CMD"+Command.ID.ToString());
				//составляем полное имя временного файла команды
				fname=TMP_FOLDER+cGroup.ActiveModule.ModuleName+"\\"+hash+".dss";

				StreamWriter TMPStream=new StreamWriter(fname, false, UnicodeEncoding.Unicode);
				TMPStream.WriteLine(Command.Value.Length.ToString());
				for(i=0; i<Command.Value.Length; i++)
				{
					TMPStream.WriteLine(Command.Value[i].EditorID.ToString());
					if(Command.Value[i].EditorID>=0 && Command.Value[i].EditorID<CommandEditor.Length)
					{
						TMPStream.WriteLine(CommandEditor[Command.Value[i].EditorID].EditorType.ToString());
					}
					else
					{
						// -1 keeps every record three lines long; on load an out-of-range EditorID
						// stops reading before this line is parsed.
						TMPStream.WriteLine("-1");
					}
					TMPStream.WriteLine(Command.Value[i].Value);
				}
				TMPStream.WriteLine(Command.ExecuteDT.ToString("dd.MM.yyyy HH:mm:ss"));

				StreamWriterDispose(ref TMPStream);

				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Config and tmpConfig get the same empty state, and ConfigPage returns to group 0 with no
		/// groups.
		/// </summary>
		public static void ConfigStructInit()
		{
			Config.ID = -1;
			tmpConfig.ID = -1;
			Config.ValueCount = 0;
			tmpConfig.ValueCount = 0;

			Config.Group = new CONFIG_GROUP[0];
			tmpConfig.Group = new CONFIG_GROUP[0];

			Config.ExecuteDT = DateTime.MinValue;
			tmpConfig.ExecuteDT = DateTime.MinValue;

			ConfigPage.ActiveGroup = 0;
			ConfigPage.Group = new CONFIG_PAGE_GROUP[0];
		}
	}
}
