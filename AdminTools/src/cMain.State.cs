/*
 * Moves configuration and state values between per-device in-memory trees (tmpConfig, tmpState)
 * and a device, storage or print backend through cSetting calls. Each Execute method loads the
 * device's saved tree by its key and counts the selected values. It builds one REQ_VALUE entry per
 * value, with a native buffer made by a Write*ValueToBuffer method, and calls the backend that
 * StorageType picks. On reads it turns returned buffers back into strings with a
 * Read*ValueFromBuffer method, then frees the buffers and saves the tree. The Check methods run
 * first: they add to the shared RequestCount, validate the selected-device range and copy
 * selection flags from State or Data into each selected device's saved file. RequestType is polled
 * throughout, so a cancel stops the build and skips the backend call, the read-back and the save.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AdminTools
	{
	public unsafe partial class cMain
		{
		//Работа с конфигурацией*****************************************************************************
		public static int ExecuteConfiguration_(cSetting.SESSION Session, byte Action, int DeviceID, byte StorageType, bool ShowMessages)
			{
			// ret holds the result of the last backend call made, so a later call overwrites an
			// earlier failure code; it stays 0 when nothing is selected.
			int ret=0;
			int i,j;
			uint Count;
			uint k;
			bool Filled;
			EXT_VALUE Value;
			cSetting.REQ_VALUE[] pBuff;
			cSetting.STORAGE_DEVICE pDevice;
			pDevice = new cSetting.STORAGE_DEVICE();
			cSetting.DEVICE_INFORMATION DevInfo;
			DevInfo = new cSetting.DEVICE_INFORMATION();
			pDevice.dNetAddress = Session.dNetAddress;
			pDevice.dAddress = Session.dAddress;
			pDevice.pIdentifier = Session.Identifier;
			// The counting, building and read-back passes and the final SaveConfigToFile all use
			// this same device key.
			LoadConfigFromFile(1,DeviceDesc.UniqueKey);
			// A direct write to the device (StorageType 0, Action 1) outside a task or master run
			// returns 0 at once when CheckConfigForPassWritting fails, so nothing is sent or
			// saved.
			if((StorageType==0)&&(Action==1)&&(!TaskExecute)&&(!MasterWork)&&(!CheckConfigForPassWritting()))
				{
				return 0;
				}
			Count = 0;
			for(i=0;i<tmpConfig.Group.Length;i++)
				{
				if(RequestType==(int)cConst.RequestType.Cancel)
					{
					break;
					}
				for(j=0;j<tmpConfig.Group[i].Parameter.Length;j++)
					{
					if(RequestType==(int)cConst.RequestType.Cancel)
						{
						break;
						}
					if(tmpConfig.Group[i].Parameter[j].State==1)
						{
						// A parameter with State 1 is taken when its ParamType is 0 and the action
						// is a read, 1 and the action is a write, or 2 always; types 0 and 1 are
						// also always taken for storage or print. For example, ParamType 0 with
						// Action 1 and StorageType 0 is skipped. This same test appears in all
						// four passes, and the pBuff offsets only line up if every copy stays
						// identical.
						if((tmpConfig.Group[i].Parameter[j].ParamType==0 && Action==0)||
							(tmpConfig.Group[i].Parameter[j].ParamType==0 && StorageType!=0)||
							(tmpConfig.Group[i].Parameter[j].ParamType==1 && Action==1)||
							(tmpConfig.Group[i].Parameter[j].ParamType==1 && StorageType!=0)||
							tmpConfig.Group[i].Parameter[j].ParamType==2)
							{
							// Count is the total number of values, not parameters: two taken
							// parameters with 3 and 2 values give Count 5.
							Count+=(uint)tmpConfig.Group[i].Parameter[j].Value.Length;
							}
						}
					}
				}
			// With Count 0 no buffer is built, nothing is saved and 0 is returned.
			if(Count>0)
				{
				// k is the pBuff index of the current parameter's first value, and value l goes to
				// k+l. With the 3-value and 2-value example, the entries are 0–2 and 3–4.
				k=0;
				pBuff = new cSetting.REQ_VALUE[Count];
				for(i=0;i<tmpConfig.Group.Length;i++)
					{
					if(RequestType==(int)cConst.RequestType.Cancel)
						{
						break;
						}
					for(j=0;j<tmpConfig.Group[i].Parameter.Length;j++)
						{
						if(RequestType==(int)cConst.RequestType.Cancel)
							{
							break;
							}
						if(tmpConfig.Group[i].Parameter[j].State==1)
							{
							if((tmpConfig.Group[i].Parameter[j].ParamType==0 && Action==0)||
							(tmpConfig.Group[i].Parameter[j].ParamType==0 && StorageType!=0)||
							(tmpConfig.Group[i].Parameter[j].ParamType==1 && Action==1)||
							(tmpConfig.Group[i].Parameter[j].ParamType==1 && StorageType!=0)||
							tmpConfig.Group[i].Parameter[j].ParamType==2)
								{
								for(int l=0;l<tmpConfig.Group[i].Parameter[j].Value.Length;l++)
									{
									if(RequestType==(int)cConst.RequestType.Cancel)
										{
										break;
										}
									// The EXT_VALUE buffer is owned by pBuff from here on and is
									// released with Marshal.FreeBSTR after the backend call.
									Value = WriteConfigValueToBuffer(Action,i,j,l);
									pBuff[k+l].ID = Config.ID;
									pBuff[k+l].GroupID = i;
									pBuff[k+l].ParameterID = j;
									pBuff[k+l].ValueID = l;
									pBuff[k+l].VType = Value.VType;
									pBuff[k+l].VSize = (uint)Value.VSize;
									// State is cleared to 0 before the call; the read-back pass
									// treats an entry whose State came back as 1 as filled.
									pBuff[k+l].State = 0;
									pBuff[k+l].VBuffer = Value.VBuffer;
									}
								k+=(uint)tmpConfig.Group[i].Parameter[j].Value.Length;
								}
							}
						}
					}
				// On cancel, the backend call, read-back, buffer freeing and save are all skipped.
				if(RequestType!=(int)cConst.RequestType.Cancel)
					{
					if(StorageType==0)
						{
						// When CheckFunction reports 0 for "ExecuteValue41", the extended call
						// with a params block is used; otherwise the plain DeviceExecuteValue call
						// is used.
						if(cSetting.CheckFunction(2,0,"ExecuteValue41")==0)
							{
							cSetting.REFRESH_VIEW pView;
							pView = new cSetting.REFRESH_VIEW();
							cSetting.EXECUTE_VALUE41_PARAMS Params;
							Params = new cSetting.EXECUTE_VALUE41_PARAMS();
							// Reserv is given a 255-byte array before the struct is passed by
							// reference.
							Params.Reserv = new byte[255];

							Params.pMessages = null;
							if(ShowMessages)
								{
								cSetting.EXECUTE_CONFIG_MESSAGE[] MessArr = ConfigMessagesObj.GetMessData();
								// The messages stay pinned through both calls, which write into them.
								GCHandle hMess = GCHandle.Alloc(MessArr, GCHandleType.Pinned);
								// The pointer is only valid while hMess is held, which is why Free
								// comes after the possible second call.
								Params.pMessages = (cSetting.EXECUTE_CONFIG_MESSAGE*)hMess.AddrOfPinnedObject();
								fixed(cSetting.REQ_VALUE* pReq=pBuff)
									{
									ret = cSetting.ExecuteValue41(Session,DeviceID,Action,pReq,Count,fProcessCallBack,ref pView,ref Params);
									}
								// On the first round, the messages written by the first call are
								// walked. A Type 0 entry ends the list. Entries with a negative
								// CaptionID, an empty caption or a Type above 2 are skipped. Type
								// 1 shows a notice, and Type 2 asks yes/no and stores Result 1 or
								// 0. If any entry was shown, the call is repeated with the same
								// pinned array so the backend sees the answers. Example: [Type 2,
								// Type 0] gives one question, and answering yes sets Result 1 and
								// makes a second call.
								if(ConfigMessagesObj.FirstTimeFl)
									{
									bool ShowNot = false;
									// At most 10 entries are read, so GetMessData must return at
									// least that many unless a Type 0 entry comes earlier.
									for(int index=0;index<10;index++)
										{
										if(MessArr[index].Type==0)
											{
											break;
											}
										if(MessArr[index].CaptionID<0)
											{
											continue;
											}
										string Cap;
										Cap = cSetting.GetCaption(2,0,MessArr[index].CaptionID);
										if(Cap=="")
											{
											continue;
											}
										if(MessArr[index].Type>2)
											{
											continue;
											}
										ShowNot=true;
										// The progress window is hidden before the first dialog,
										// and DoEvents lets the change paint before the modal box
										// opens.
										if(cProgress.Visible)
											{
											cProgress.Visible = false;
											Application.DoEvents();
											}
										if(MessArr[index].Type==1)
											{
											Common.ShowNot(Cap);
											}
										else if(MessArr[index].Type==2)
											{
											if(Common.ShowYesNoDialog(Cap,cConst.INFO_CAPTION))
												{
												MessArr[index].Result=1;
												}
											else
												{
												MessArr[index].Result=0;
												}
											}
										}
									// The progress window is shown again whether or not any
									// message was displayed.
									if(!cProgress.Visible)
										{
										cProgress.Visible = true;
										Application.DoEvents();
										}
									if(ShowNot)
										{
										fixed(cSetting.REQ_VALUE* pReq=pBuff)
											{
											ret = cSetting.ExecuteValue41(Session,DeviceID,Action,pReq,Count,fProcessCallBack,ref pView,ref Params);
											}
										}
									}
								// The pinned handle is released once, after both possible calls.
								hMess.Free();
								}
							else
								{
								fixed(cSetting.REQ_VALUE* pReq=pBuff)
									{
									ret = cSetting.ExecuteValue41(Session,DeviceID,Action,pReq,Count,fProcessCallBack,ref pView,ref Params);
									}
								}
							}
						else
							{
							fixed(cSetting.REQ_VALUE* pReq=pBuff)
								{
								ret = cSetting.DeviceExecuteValue(Session,DeviceID,Action,pReq,Count,fProcessCallBack);
								}
							}
						// The execution time is stamped after any direct-device call, whatever ret
						// is.
						tmpConfig.ExecuteDT = System.DateTime.Now;
						}
					if(StorageType==1)
						{
						// For storage writes, the version description and serial number go first
						// as BSTRs that are freed right after the call. The values are sent only
						// if that step returned 0; on reads ret is still 0, so the values always
						// go.
						if(Action==1)
							{
							DevInfo.Description = Marshal.StringToBSTR(DeviceDesc.VersionDesc);
							DevInfo.SerialNumber = Marshal.StringToBSTR(DeviceDesc.SerialNumber);
							ret = cSetting.StorageExecuteDeviceInfo(Action,pDevice,&DevInfo);
							Marshal.FreeBSTR(DevInfo.Description);
							Marshal.FreeBSTR(DevInfo.SerialNumber);
							}
						if(ret==0)
							{
							fixed(cSetting.REQ_VALUE* pReq=pBuff)
								{
								ret = cSetting.StorageExecuteValue(Action,pDevice,pReq,Count,fProcessCallBack);
								}
							}
						}
					if(StorageType==2 && Action==1)
						{
						// Printing runs only when the active module and version indices fall
						// inside DeviceDllList and its Device array.
						if((cGroup.ActiveModule.ModuleIdx>=0)&&(cGroup.ActiveModule.ModuleIdx< cSetting.DeviceDllList.Length)
							&&(cGroup.ActiveModule.VersionIdx>=0)&&(cGroup.ActiveModule.VersionIdx<cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device.Length))
							{
							ret = cSetting.PrintActivate(ParentControl.Handle);
							if(ret==0)
								{
								// The device is loaded by a "ModulePath|ID" string; the BSTR is
								// freed as soon as the call returns.
								IntPtr pStr = Marshal.StringToBSTR(cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].ModulePath+"|"+cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device[cGroup.ActiveModule.VersionIdx].ID);
								ret = cSetting.PrintLoadDevice(pStr);
								Marshal.FreeBSTR(pStr);
								if(ret==0)
									{
									DevInfo.Description = Marshal.StringToBSTR(DeviceDesc.VersionDesc);
									DevInfo.SerialNumber = Marshal.StringToBSTR(DeviceDesc.SerialNumber);
									ret = cSetting.PrintExecuteDeviceInfo(Action,pDevice,&DevInfo);
									Marshal.FreeBSTR(DevInfo.Description);
									Marshal.FreeBSTR(DevInfo.SerialNumber);
									if(ret==0)
										{
										fixed(cSetting.REQ_VALUE* pReq=pBuff)
											{
											// This call passes a literal 1 as the action, not the
											// Action argument.
											ret = cSetting.PrintExecuteValue(1,pDevice,pReq,Count,fProcessCallBack);
											}
										}
									// The device is freed whenever loading succeeded, and
									// deactivation follows whenever activation succeeded, even if
									// a later step failed.
									ret = cSetting.PrintFreeDevice();
									}
								ret = cSetting.PrintDeActivate();
								}
							}
						// Any print failure is discarded here, so the print path always reports 0.
						ret=0;
						}
					// The read-back pass walks the same selection in the same order, so k
					// reproduces the offsets used when building pBuff.
					k=0;
					for(i=0;i<tmpConfig.Group.Length;i++)
						{
						for(j=0;j<tmpConfig.Group[i].Parameter.Length;j++)
							{
							if(tmpConfig.Group[i].Parameter[j].State==1)
								{
								if((tmpConfig.Group[i].Parameter[j].ParamType==0 && Action==0)||
									(tmpConfig.Group[i].Parameter[j].ParamType==0 && StorageType!=0)||
									(tmpConfig.Group[i].Parameter[j].ParamType==1 && Action==1)||
									(tmpConfig.Group[i].Parameter[j].ParamType==1 && StorageType!=0)||
									tmpConfig.Group[i].Parameter[j].ParamType==2)
									{
									// Filled becomes false if any value did not come back as State
									// 1. On reads such values are set to "". The parameter moves
									// to State 2 only when all its values came back.
									Filled = true;
									for(int l=0;l<Config.Group[i].Parameter[j].Value.Length;l++)
										{
										if(pBuff[k+l].State==1)
											{
											if(Action==0)
												{
												tmpConfig.Group[i].Parameter[j].Value[l].Value = ReadConfigValueFromBuffer(i,j,l,pBuff[k+l].VBuffer);
												}
											}
										else
											{
											if(Action==0)
												{
												tmpConfig.Group[i].Parameter[j].Value[l].Value = "";
												}
											Filled = false;
											}
										}
									k+=(uint)tmpConfig.Group[i].Parameter[j].Value.Length;
									if(Filled)
										{
										tmpConfig.Group[i].Parameter[j].State = 2;
										}
									}
								}
							}
						//Установка признака связанных строк
						for(j=0;j<tmpConfig.Group[i].Parameter.Length;j++)
							{
							// A linked parameter (SubGroup not -1) that is still State 1 after the
							// pass copies that State to every parameter in the group with the same
							// SubGroup. For example, if one row of SubGroup 7 stays 1, its
							// siblings marked 2 return to 1, so the linked set stays at State 1
							// together.
							if((tmpConfig.Group[i].Parameter[j].SubGroup!=-1)&&(tmpConfig.Group[i].Parameter[j].State==1))
								{
								if((tmpConfig.Group[i].Parameter[j].ParamType==0 && Action==0)||
									(tmpConfig.Group[i].Parameter[j].ParamType==0 && StorageType!=0)||
									(tmpConfig.Group[i].Parameter[j].ParamType==1 && Action==1)||
									(tmpConfig.Group[i].Parameter[j].ParamType==1 && StorageType!=0)||
									tmpConfig.Group[i].Parameter[j].ParamType==2)
									{
									//Обработка флага связанной с строкой
									for(int y=0;y<tmpConfig.Group[i].Parameter.Length;y++)
										{
										if(tmpConfig.Group[i].Parameter[y].SubGroup==tmpConfig.Group[i].Parameter[j].SubGroup)
											{
											tmpConfig.Group[i].Parameter[y].State = tmpConfig.Group[i].Parameter[j].State;
											}
										}
									}
								}
							}
						}
					// Every entry's buffer is freed, which relies on the build pass having filled
					// all Count entries.
					for(i=0;i<pBuff.Length;i++)
						{
						Marshal.FreeBSTR(pBuff[i].VBuffer);
						}
					SaveConfigToFile(1,DeviceDesc.UniqueKey);
					}
				}
			return ret;
			}
		/// <summary>
		/// ActionType 1 parses the tree's text into a typed value. ActionType 0 only sizes an empty
		/// buffer for the backend to fill. Viewer types map to VType as follows: 0 is a long (VType
		/// 0), 1 is a double (VType 1), 2 is a string (VType 3), 3 is a DATETIME (VType 2) and 4 is
		/// a flag set (VType 4, one byte per CaptionID entry).
		/// </summary>
		static EXT_VALUE WriteStateValueToBuffer(byte ActionType,int GroupID,int ParamID,int ValueID)
			{
			int i;
			EXT_VALUE Ret = new EXT_VALUE();
			string Buffer;
			long Lng = 0;
			double Dbl = 0;
			string Str = "";
			// MinDT stays 2001-01-01 when the date text fails to parse, and that date is what gets
			// written.
			System.DateTime MinDT = new System.DateTime(2001,1,1);
			cSetting.DATETIME DT = new cSetting.DATETIME();
			char[] Arr;
			byte[] Arr1 = new byte[0];
			if(ActionType==1)
				{
				switch(Viewer[tmpState.Group[GroupID].Parameter[ParamID].Value[ValueID].ViewerID].ViewerType)
					{
					case 0:
						try
							{
							// A parse failure is swallowed and leaves 0, so the text "abc" writes
							// 0; the double case below behaves the same way.
							Lng = System.Int64.Parse(tmpState.Group[GroupID].Parameter[ParamID].Value[ValueID].Value);
							}
						catch{}
						break;
					case 1:
						try
							{
							Dbl = System.Double.Parse(tmpState.Group[GroupID].Parameter[ParamID].Value[ValueID].Value);
							}
						catch{}
						break;
					case 2:
						{
						Str = tmpState.Group[GroupID].Parameter[ParamID].Value[ValueID].Value;
						}
						break;
					case 3:
						try{MinDT = Common.DateTimeParse(tmpState.Group[GroupID].Parameter[ParamID].Value[ValueID].Value);}catch{}
						DT.Year = (ushort)MinDT.Year;
						DT.Month = (ushort)MinDT.Month;
						DT.Day = (ushort)MinDT.Day;
						DT.Hour = (ushort)MinDT.Hour;
						DT.Min = (ushort)MinDT.Minute;
						DT.Sec = (ushort)MinDT.Second;
						DT.MSec = (ushort)MinDT.Millisecond;
						break;
					case 4:
						// Character i being '+' sets byte i to 1, and any other character gives 0.
						// Text shorter than the caption count leaves all bytes 0. With 3 captions,
						// "+-+" gives 1,0,1, while "+" gives 0,0,0.
						Arr = tmpState.Group[GroupID].Parameter[ParamID].Value[ValueID].Value.ToCharArray();
						Arr1 = new byte[Viewer[tmpState.Group[GroupID].Parameter[ParamID].Value[ValueID].ViewerID].CaptionID.Length];
						for(i=0;i<Arr1.Length;i++)
							{
							Arr1[i]=0;
							}
						if(Arr.Length>=Arr1.Length)
							{
							for(i=0;i<Arr1.Length;i++)
								{
								if(Arr[i]=='+')
									{
									Arr1[i]=1;
									}
								}
							}
						break;
					}
				}
			switch(Viewer[tmpState.Group[GroupID].Parameter[ParamID].Value[ValueID].ViewerID].ViewerType)
				{
				case 0:
					Ret.VType = 0;
					Ret.VSize = Marshal.SizeOf(Lng);
					// The string of VSize NUL characters is turned into a BSTR only to get native
					// memory. It holds 2*VSize bytes, which is more than the VSize raw bytes
					// copied in.
					Buffer = new string('\0',Ret.VSize);
					Ret.VBuffer = Marshal.StringToBSTR(Buffer);
					if(ActionType==1)
						{
						for(i=0;i<Marshal.SizeOf(Lng);i++)
							{
							// The long's in-memory bytes are copied one at a time, so the byte
							// order is the machine's own.
							Marshal.WriteByte(Ret.VBuffer,i,((byte*)&Lng)[i]);
							}
						}
					break;
				case 1:
					Ret.VType = 1;
					Ret.VSize = Marshal.SizeOf(Dbl);
					Buffer = new string('\0',Ret.VSize);
					Ret.VBuffer = Marshal.StringToBSTR(Buffer);
					if(ActionType==1)
						{
						for(i=0;i<Marshal.SizeOf(Dbl);i++)
							{
							Marshal.WriteByte(Ret.VBuffer,i,((byte*)&Dbl)[i]);
							}
						}
					break;
				case 2:
					{
					if(ActionType==0)
						{
						// On reads, MAX_STRING is sent as a placeholder so the backend gets a
						// buffer of that length to write into.
						Str = cConst.MAX_STRING;
						}
					Ret.VType = 3;
					// VSize counts UTF-16 bytes, so "abc" gives 6.
					Ret.VSize = Str.Length*2;
					Ret.VBuffer = Marshal.StringToBSTR(Str);
					}
					break;
				case 3:
					Ret.VType = 2;
					Ret.VSize = Marshal.SizeOf(DT);
					Buffer = new string('\0',Ret.VSize);
					Ret.VBuffer = Marshal.StringToBSTR(Buffer);
					if(ActionType==1)
						{
						for(i=0;i<Marshal.SizeOf(DT);i++)
							{
							Marshal.WriteByte(Ret.VBuffer,i,((byte*)&DT)[i]);
							}
						}
					break;
				case 4:
					Ret.VType = 4;
					Ret.VSize = Viewer[tmpState.Group[GroupID].Parameter[ParamID].Value[ValueID].ViewerID].CaptionID.Length;
					Buffer = new string('\0',Ret.VSize);
					Ret.VBuffer = Marshal.StringToBSTR(Buffer);
					if(ActionType==1)
						{
						for(i=0;i<Arr1.Length;i++)
							{
							Marshal.WriteByte(Ret.VBuffer,i,Arr1[i]);
							}
						}
					break;
				}
			return Ret;
			}
		/// <summary>
		/// This reverses WriteStateValueToBuffer. Raw bytes are copied into typed locals and then
		/// formatted: a long in plain digits, a double with the viewer's Format, a string read up
		/// to its NUL, a date as "dd.MM.yyyy HH:mm:ss", and flags as one '+' or '-' per caption
		/// (bytes 1,0,1 give "+-+").
		/// </summary>
		static string ReadStateValueFromBuffer(int GroupID,int ParamID,int ValueID, IntPtr pBuffer)
			{
			int i;
			string Ret="";
			long Lng = 0;
			double Dbl = 0;
			string Str = "";
			System.DateTime MinDT;
			cSetting.DATETIME DT = new cSetting.DATETIME();
			byte[] Arr1 = new byte[0];
			switch(Viewer[tmpState.Group[GroupID].Parameter[ParamID].Value[ValueID].ViewerID].ViewerType)
				{
				case 0:
					for(i=0;i<Marshal.SizeOf(Lng);i++)
						{
						((byte*)&Lng)[i]=Marshal.ReadByte(pBuffer,i);
						}
					break;
				case 1:
					for(i=0;i<Marshal.SizeOf(Dbl);i++)
						{
						((byte*)&Dbl)[i]=Marshal.ReadByte(pBuffer,i);
						}
					break;
				case 2:
					{
					Str = Marshal.PtrToStringUni(pBuffer);
					}
					break;
				case 3:
					for(i=0;i<Marshal.SizeOf(DT);i++)
						{
						((byte*)&DT)[i]=Marshal.ReadByte(pBuffer,i);
						}
					break;
				case 4:
					Arr1 = new byte[Viewer[tmpState.Group[GroupID].Parameter[ParamID].Value[ValueID].ViewerID].CaptionID.Length];
					for(i=0;i<Arr1.Length;i++)
						{
						Arr1[i] = Marshal.ReadByte(pBuffer,i);
						}
					break;
				}
			switch(Viewer[tmpState.Group[GroupID].Parameter[ParamID].Value[ValueID].ViewerID].ViewerType)
				{
				case 0:
					Ret = Lng.ToString();
					break;
				case 1:
					Ret = Dbl.ToString(Viewer[tmpState.Group[GroupID].Parameter[ParamID].Value[ValueID].ViewerID].Format);
					break;
				case 2:
					Ret = Str;
					break;
				case 3:
					// A zero year, month or day gives "". Otherwise the date is built up from
					// DateTime.MinValue. For example, 2020-03-05 14:00:00 adds 2019 years, 2
					// months, 4 days and 14 hours, giving "05.03.2020 14:00:00".
					if((DT.Year>0)&&(DT.Month>0)&&(DT.Day>0))
						{
						MinDT = DateTime.MinValue;
						MinDT = MinDT.AddYears(DT.Year-1);
						MinDT = MinDT.AddMonths(DT.Month-1);
						MinDT = MinDT.AddDays(DT.Day-1);
						MinDT = MinDT.AddHours(DT.Hour);
						MinDT = MinDT.AddMinutes(DT.Min);
						MinDT = MinDT.AddSeconds(DT.Sec);
						MinDT = MinDT.AddMilliseconds(DT.MSec);
						Ret = MinDT.ToString("dd.MM.yyyy HH:mm:ss");
						}
					break;
				case 4:
					for(i=0;i<Arr1.Length;i++)
						{
						if(Arr1[i]==0)
							{
							Ret+="-";
							}
						else
							{
							Ret+="+";
							}
						}
					break;
				}
			return Ret;
			}
		//Работа с состоянием*****************************************************************************
		public static bool CheckState(byte Action,byte StorageType,int StartDeviceIndex,int DeviceCount)
			{
			// Adds the value count of every checked State parameter to RequestCount, even when
			// false is returned later. Then, for each device in the range, it copies the Checked
			// flags into that device's saved state. For storage writes, every checked value that
			// is not a string or flag type must be non-empty.
			int i,j;
			cGroup.SELECTED_DEVICE DevIdx;
			int index;
			string CaptionGr;
			string CaptionParam;
			string CaptionVal;
			for(i=0;i<State.Group.Length;i++)
				{
				for(j=0;j<State.Group[i].Parameter.Length;j++)
					{
					if(State.Group[i].Parameter[j].Checked)
						{
						RequestCount+=(uint)State.Group[i].Parameter[j].Value.Length;
						}
					}
				}
			if(CheckCount>0)
				{
				// The range must lie within 0..CheckCount. With CheckCount 5, start 3 and count 3
				// the end is 6, so false is returned before any device is touched.
				if(StartDeviceIndex<0 || ( StartDeviceIndex >= CheckCount) || (StartDeviceIndex+DeviceCount>CheckCount))
					{
					return false;
					}
				for(i=StartDeviceIndex;i<StartDeviceIndex+DeviceCount;i++)
					{
					DevIdx = cGroup.GetSelectedDevice(i);
					LoadStateFromFile(1,cGroup.Network.Objects[DevIdx.ObjIdx].Devices[DevIdx.DevIdx].UniqueKey);
					for(j=0;j<State.Group.Length;j++)
						{
						for(index=0;index<State.Group[j].Parameter.Length;index++)
							{
							// The loop uses State's sizes to index tmpState, so both trees must
							// have the same shape.
							tmpState.Group[j].Parameter[index].Checked = State.Group[j].Parameter[index].Checked;
							if(State.Group[j].Parameter[index].Checked)
								{
								if(Action==1 && StorageType==1)
									{
									for(int k=0;k<tmpState.Group[j].Parameter[index].Value.Length;k++)
										{
										if(tmpState.Group[j].Parameter[index].Value[k].Value=="")
											{
											if(Viewer[tmpState.Group[j].Parameter[index].Value[k].ViewerID].ViewerType!=2 &&
												Viewer[tmpState.Group[j].Parameter[index].Value[k].ViewerID].ViewerType!=4)
												{
												// Missing captions fall back to the generic group,
												// parameter or value caption followed by its index.
												CaptionGr = cSetting.GetCaption(2,0,tmpState.Group[j].CaptionID);
												CaptionParam = cSetting.GetCaption(2,0,tmpState.Group[j].Parameter[index].CaptionID);
												CaptionVal = cSetting.GetCaption(2,0,tmpState.Group[j].ValueCaptionID[k]);
												if(CaptionGr=="")
													{
													CaptionGr = cConst.GROUP_CAP+" "+j;
													}
												if(CaptionParam=="")
													{
													CaptionParam = cConst.PARAM_CAP+" "+index;
													}
												if(CaptionVal=="")
													{
													CaptionVal = cConst.VALUE_CAP+" "+k;
													}
												MessageBox.Show(cGroup.Network.Objects[DevIdx.ObjIdx].Caption+@"\"+cGroup.Network.Objects[DevIdx.ObjIdx].Devices[DevIdx.DevIdx].Caption+
													" - "+CaptionGr+@"\"+CaptionParam+@"\"+CaptionVal,cConst.ERROR_SET_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
												// Returns before this device is saved, while the
												// devices earlier in the range have already been
												// saved.
												return false;
												}
											}
										}
									}
								}
							}
						}
					SaveStateToFile(1,cGroup.Network.Objects[DevIdx.ObjIdx].Devices[DevIdx.DevIdx].UniqueKey);
					}
				}
			return true;
			}
		/// <summary>
		/// Follows the ExecuteConfiguration_ pattern, but only the Checked flag selects parameters
		/// and there is no message round. The direct device is used only for reads
		/// (DeviceGetStateValue), while storage is used in both directions. Read-back happens only
		/// when Action is 0, and parameter states are not changed.
		/// </summary>
		public static int ExecuteState(cSetting.SESSION Session, byte Action, int DeviceID,byte StorageType)
			{
			int ret=0;
			int i,j;
			uint Count;
			uint k;
			EXT_VALUE Value;
			cSetting.REQ_VALUE[] pBuff;
			cSetting.STORAGE_DEVICE pDevice;
			pDevice = new cSetting.STORAGE_DEVICE();
			cSetting.DEVICE_INFORMATION DevInfo;
			DevInfo = new cSetting.DEVICE_INFORMATION();
			pDevice.dNetAddress = Session.dNetAddress;
			pDevice.dAddress = Session.dAddress;
			pDevice.pIdentifier = Session.Identifier;
			LoadStateFromFile(1,DeviceDesc.UniqueKey);
			Count = 0;
			for(i=0;i<tmpState.Group.Length;i++)
				{
				if(RequestType==(int)cConst.RequestType.Cancel)
					{
					break;
					}
				for(j=0;j<tmpState.Group[i].Parameter.Length;j++)
					{
					if(RequestType==(int)cConst.RequestType.Cancel)
						{
						break;
						}
					if(tmpState.Group[i].Parameter[j].Checked)
						{
						Count+=(uint)tmpState.Group[i].Parameter[j].Value.Length;
						}
					}
				}
			if(Count>0)
				{
				k=0;
				pBuff = new cSetting.REQ_VALUE[Count];
				for(i=0;i<tmpState.Group.Length;i++)
					{
					if(RequestType==(int)cConst.RequestType.Cancel)
						{
						break;
						}
					for(j=0;j<tmpState.Group[i].Parameter.Length;j++)
						{
						if(RequestType==(int)cConst.RequestType.Cancel)
							{
							break;
							}
						if(tmpState.Group[i].Parameter[j].Checked)
							{
							for(int l=0;l<tmpState.Group[i].Parameter[j].Value.Length;l++)
								{
								if(RequestType==(int)cConst.RequestType.Cancel)
									{
									break;
									}
								Value = WriteStateValueToBuffer(Action,i,j,l);
								pBuff[k+l].ID = State.ID;
								pBuff[k+l].GroupID = i;
								pBuff[k+l].ParameterID = j;
								pBuff[k+l].ValueID = l;
								pBuff[k+l].VType = Value.VType;
								pBuff[k+l].VSize = (uint)Value.VSize;
								pBuff[k+l].State = 0;
								pBuff[k+l].VBuffer = Value.VBuffer;
								}
							k+=(uint)tmpState.Group[i].Parameter[j].Value.Length;
							}
						}
					}
				if(RequestType!=(int)cConst.RequestType.Cancel)
					{
					if(StorageType==0 && Action==0)
						{
						fixed(cSetting.REQ_VALUE* pReq=pBuff)
							{
							ret = cSetting.DeviceGetStateValue(Session,DeviceID,pReq,Count,fProcessCallBack);
							}
						tmpState.ExecuteDT = System.DateTime.Now;
						}
					if(StorageType==1)
						{
						if(Action==1)
							{
							DevInfo.Description = Marshal.StringToBSTR(DeviceDesc.VersionDesc);
							DevInfo.SerialNumber = Marshal.StringToBSTR(DeviceDesc.SerialNumber);
							ret = cSetting.StorageExecuteDeviceInfo(Action,pDevice,&DevInfo);
							Marshal.FreeBSTR(DevInfo.Description);
							Marshal.FreeBSTR(DevInfo.SerialNumber);
							}
						// The state values go to storage even if the device info step failed,
						// because ret is overwritten here.
						fixed(cSetting.REQ_VALUE* pReq=pBuff)
							{
							ret = cSetting.StorageExecuteState(Action,pDevice,pReq,Count,fProcessCallBack);
							}
						}
					k=0;
					for(i=0;i<tmpState.Group.Length;i++)
						{
						for(j=0;j<tmpState.Group[i].Parameter.Length;j++)
							{
							if(tmpState.Group[i].Parameter[j].Checked)
								{
								for(int l=0;l<tmpState.Group[i].Parameter[j].Value.Length;l++)
									{
									if(Action==0)
										{
										if(pBuff[k+l].State==1)
											{
											// Values that came back as State 1 are parsed; the
											// rest are set to "", so stale text never survives a
											// read.
											tmpState.Group[i].Parameter[j].Value[l].Value = ReadStateValueFromBuffer(i,j,l,pBuff[k+l].VBuffer);
											}
										else
											{
											tmpState.Group[i].Parameter[j].Value[l].Value = "";
											}
										}
									}
								k+=(uint)tmpState.Group[i].Parameter[j].Value.Length;
								}
							}
						}
					for(i=0;i<pBuff.Length;i++)
						{
						Marshal.FreeBSTR(pBuff[i].VBuffer);
						}
					SaveStateToFile(1,DeviceDesc.UniqueKey);
					}
				}
			return ret;
			}
		/// <summary>
		/// Requires at least one checked AP when APCount is above 0, and otherwise at least one
		/// checked MC, so a setup with no APs and no checked MCs fails. It then adds the request
		/// count and, when CheckType is 1, copies the selection into each selected device's saved
		/// data.
		/// </summary>
		public static bool CheckDataSetting(byte CheckType,int StartDeviceIndex,int DeviceCount)
			{
			int i,j;
			bool APFilled = false;
			bool MCFilled = false;
			bool New_Avail;
			if(Data.APCount>0)
				{
				for(i=0;i<Data.APCount;i++)
					{
					if(Data.AP[i].Checked)
						{
						APFilled = true;
						break;
						}
					}
				if(!APFilled)
					{
					MessageBox.Show(cConst.DATA_AP_ERR_CAP,cConst.ERROR_SET_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
					return false;
					}
				}
			else
				{
				for(i=0;i<Data.MCCount;i++)
					{
					if(Data.MC[i].Checked)
						{
						MCFilled = true;
						break;
						}
					}
				if(!MCFilled)
					{
					MessageBox.Show(cConst.DATA_MC_ERR_CAP,cConst.ERROR_SET_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
					return false;
					}
				}
			// One request is counted up front, and one more for each checked AP.
			RequestCount+=1;
			// When CheckFunction reports 0 for "GetMCDevice", each MC counts as two requests. For
			// example, 2 APs with 1 checked and 4 MCs count 1+1+8 = 10.
			New_Avail = cSetting.CheckFunction(2,0,"GetMCDevice")==0;
			
			if(Data.APCount>0)
				{
				for(i=0;i<Data.APCount;i++)
					{
					if(Data.AP[i].Checked)
						{
						RequestCount+=1;
						}
					}
				if(!New_Avail)
					{
					RequestCount+=(ulong)Data.MCCount;
					}
				else
					{
					RequestCount+=(ulong)Data.MCCount*2;
					}
				}
			else
				{
				// Without APs, only the checked MCs are counted, at 1 or 2 requests each.
				for(i=0;i<Data.MCCount;i++)
					{
					if(Data.MC[i].Checked)
						{
						if(!New_Avail)
							{
							RequestCount+=1;
							}
						else
							{
							RequestCount+=2;
							}
						}
					}
				}
			if(CheckCount>0 && CheckType==1)
				{
				// This is the same range rule as in CheckState, and nothing is saved when it
				// fails.
				if(StartDeviceIndex<0 || ( StartDeviceIndex >= CheckCount) || (StartDeviceIndex+DeviceCount>CheckCount))
					{
					return false;
					}
				for(i=StartDeviceIndex;i<StartDeviceIndex+DeviceCount;i++)
					{
					cGroup.SELECTED_DEVICE DevIdx = cGroup.GetSelectedDevice(i);
					LoadDataFromFile(1,cGroup.Network.Objects[DevIdx.ObjIdx].Devices[DevIdx.DevIdx].UniqueKey);
					if(tmpData.APCount>0)
						{
						for(j=0;j<tmpData.APCount;j++)
							{
							// Data.AP is indexed by tmpData.APCount, so Data must have at least as
							// many APs. When APs exist, every MC flag on the device is cleared.
							tmpData.AP[j].Checked = Data.AP[j].Checked;
							}
						for(j=0;j<tmpData.MCCount;j++)
							{
							tmpData.MC[j].Checked = false;
							}
						}
					else
						{
						for(j=0;j<tmpData.MCCount;j++)
							{
							tmpData.MC[j].Checked = Data.MC[j].Checked;
							}
						}
					
					SaveDataToFile(1,cGroup.Network.Objects[DevIdx.ObjIdx].Devices[DevIdx.DevIdx].UniqueKey);
					}
				}
			return true;
			}
		}
	}
