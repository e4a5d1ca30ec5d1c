/*
 * Most public methods here turn pointers into IntPtr values and pass an entry name with the
 * arguments to Device, Call, Storage or Print, or to a direct DllImport, and return the native
 * result code unchanged. Methods with ref struct parameters box the struct into an object array
 * and copy that element back after the call. FillDllList asks the native layer for the modules of
 * one type, FillDllDesc loads each module in turn to read captions and, for device modules, the
 * device, section and item tree, and SortDllList orders the result by caption. FillDeviceTree,
 * FillVersionTree and FillSectionTree then turn DeviceDllList into TreeView nodes whose tags lead
 * back to list indexes, and the FindTreeNode methods search those nodes. The settings, connection
 * and channel helpers report errors through GetError and MessageBox, and a SHA-256 cache of device
 * module files is rebuilt each time the device list is filled.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace AdminTools
{
	/// <summary>
	/// Static facade over the "setting" layer (managed: cSetting.Modules.cs), the "print" and
	/// "users" modules plus the in-memory lists of device, protocol, channel and storage modules
	/// that the UI trees are built from. All state is static; the private constructor keeps the
	/// class from being instantiated.
	/// </summary>
	public partial class cSetting
	{
		/// <summary>
		/// Forwards the user type and both strings to Device under the entry name "SetUserType".
		/// Like every wrapper of this shape it adds no checks of its own and returns Device's code
		/// as is, so callers compare it with cError.OK and pass it to GetError for text.
		/// </summary>
		public static Int32 SetUserType(Byte UserType, String UserName, String UserPass)
		{
			return Device("SetUserType", UserType, UserName, UserPass);
		}
		
		/// <summary>
		/// The delegate is handed to native code, which may call it later. The caller has to keep a
		/// reference to the same delegate instance for as long as the module may use it, or the
		/// garbage collector can reclaim it. SetUserLanguage has the same requirement for the users
		/// module.
		/// </summary>
		public static Int32 SetSettingLanguage([In] ptrGetCaptionText fGetCaptionText)
		{
			return Device("SetLanguage", fGetCaptionText);
		}
		
		/// <summary>
		/// The short form of GetDllCount34, with the two extra arguments fixed at zero and
		/// IntPtr.Zero; FillDllList calls both forms in turn. Count is written through the pointer,
		/// so it must point at live memory, such as a local taken with &amp; as FillDllList does.
		/// </summary>
		public unsafe static Int32 GetDllCount(Byte DllType, Int32* pCount)
		{
			return GetDllCount34(DllType, pCount, 0, IntPtr.Zero);
		}
		
		/// <summary>
		/// Both pointers are written by the native side. FillDllDesc passes the address of K for
		/// the device-family caption ID and the address of M for the number of supported devices,
		/// and reads them only when the call returns cError.OK.
		/// </summary>
		public unsafe static Int32 GetDeviceDescription(Int32* CaptionID, Int32* SupportDeviceCount)
		{
			return Device("GetDeviceDescription", (IntPtr)CaptionID, (IntPtr)SupportDeviceCount);
		}
		
		/// <summary>
		/// Index runs from 0 to the SupportDeviceCount reported by GetDeviceDescription minus one,
		/// as in FillDllDesc. The Description field of the struct must already point at a writable
		/// buffer; FillDllDesc allocates a BSTR for it before the call and frees it afterwards.
		/// </summary>
		public unsafe static Int32 GetSupportDeviceDescription(Int32 Index, SUPPORT_DEVICE_DESCRIPTION* Description)
		{
			return Device("GetSupportDeviceDescription", Index, (IntPtr)Description);
		}
		
		/// <summary>
		/// Goes through Call, so DllType and DllKind pick which loaded module receives the request;
		/// pApp and pMainHWND are passed on untouched.
		/// </summary>
		public static Int32 ShowSetting(Byte DllType, Byte DllKind, IntPtr pApp, IntPtr pMainHWND)
		{
			return Call(DllType, DllKind, "ShowSetting", pApp, pMainHWND);
		}

		/// <summary>
		/// The file name arrives as an IntPtr, so the caller owns the string memory.
		/// CheckProtocolDll and SetProtocolAndCommChan allocate a BSTR for it and free it right
		/// after the call returns.
		/// </summary>
		public static Int32 DeviceSetProtocol(IntPtr pFileName)
		{
			return Device("SetProtocol", pFileName);
		}
		
		public static Int32 DeviceSetCommunications(IntPtr pFileName)
		{
			return Device("SetCommunications", pFileName);
		}
		
		/// <summary>
		/// SectionType is the section index, which FillDllDesc passes as 0 to 5. The count written
		/// to pItemCount bounds the ItemID that FillDllDesc then uses with DeviceGetItemDescription
		/// and GetItemDescription40.
		/// </summary>
		public unsafe static Int32 DeviceGetItemsCount(Int32 DeviceID, Byte SectionType, Int32* pItemCount)
		{
			return Device("GetItemsCount", DeviceID, SectionType, (IntPtr)pItemCount);
		}
		
		/// <summary>
		/// ITEM_DESC has no section-type field. That is why FillDllDesc stores the section index
		/// itself as the item's SectionType when only this older entry point is available.
		/// </summary>
		public unsafe static Int32 DeviceGetItemDescription(Int32 DeviceID, Byte SectionType, Int32 ItemID, ITEM_DESC* pItemDesc)
		{
			return Device("GetItemDescription", DeviceID, SectionType, ItemID, (IntPtr)pItemDesc);
		}
		
		/// <summary>
		/// Same request as DeviceGetItemDescription, but it fills ITEM_DESC_40, whose extra
		/// SectionType byte tells which section an item belongs to. FillDllDesc uses CheckFunction
		/// to confirm this entry exists before calling it.
		/// </summary>
		public unsafe static Int32 GetItemDescription40(Int32 DeviceID, Byte SectionType, Int32 ItemID, ITEM_DESC_40* pItemDesc)
		{
			return Device("GetItemDescription40", DeviceID, SectionType, ItemID, (IntPtr)pItemDesc);
		}
		
		/// <summary>
		/// Only the byte at pDeviceType is filled. FillDllDesc accepts values 0 to 2 as a
		/// DeviceType and falls back to this call when GetDeviceDllInfo41 is not exported.
		/// </summary>
		public unsafe static Int32 GetDeviceDllInfo(Byte* pDeviceType)
		{
			return Device("GetDeviceDllInfo", (IntPtr)pDeviceType);
		}

		/// <summary>
		/// The struct is boxed into Args, and Args is passed to Device as a whole. After the call
		/// the element is read back and unboxed into pars, so whatever value Device leaves in
		/// Args[1] becomes the caller's result. ScopDescription and Reserv have to be set up
		/// beforehand, as FillDllDesc does.
		/// </summary>
		public unsafe static Int32 GetDeviceDllInfo41(Byte* pDeviceType, ref DEVICE_DLL_INFO_PARAMS pars)
		{
			Object[] Args = { (IntPtr)pDeviceType, pars };
			Int32 Result = Device("GetDeviceDllInfo41", Args);
			pars = (DEVICE_DLL_INFO_PARAMS)Args[1];
			return Result;
		}


		/// <summary>
		/// The info count written here bounds the InfoID that callers pass to DeviceGetInfoDesc.
		/// Both are description calls that take no SESSION.
		/// </summary>
		public unsafe static Int32 DeviceGetInfoCount(Int32 DeviceID, Int32* pCount)
		{
			return Device("GetInfoCount", DeviceID, (IntPtr)pCount);
		}
		
		public unsafe static Int32 DeviceGetInfoDesc(Int32 DeviceID, Int32 InfoID, Int32* pCaptionID)
		{
			return Device("GetInfoDesc", DeviceID, InfoID, (IntPtr)pCaptionID);
		}
		
		/// <summary>
		/// The command describers form a chain keyed by DeviceID and CommandID: the editor count,
		/// each editor's description, each editor item, and separately the value count and the
		/// value descriptions. None of these wrappers checks an index against its count before
		/// forwarding it.
		/// </summary>
		public unsafe static Int32 DeviceGetCommandEditorCount(Int32 DeviceID, Int32 CommandID, Int32* pCount)
		{
			return Device("GetCommandEditorCount", DeviceID, CommandID, (IntPtr)pCount);
		}
		
		public unsafe static Int32 DeviceGetCommandEditorDesc(Int32 DeviceID, Int32 CommandID, Int32 EditorID, COMMAND_EDITOR_DESC* pDesc)
		{
			return Device("GetCommandEditorDesc", DeviceID, CommandID, EditorID, (IntPtr)pDesc);
		}
		
		public unsafe static Int32 DeviceGetCommandEditorItemDesc(Int32 DeviceID, Int32 CommandID, Int32 EditorID, Int32 ItemID, COMMAND_EDITOR_ITEM_DESC* pDesc)
		{
			return Device("GetCommandEditorItemDesc", DeviceID, CommandID, EditorID, ItemID, (IntPtr)pDesc);
		}
		
		public unsafe static Int32 DeviceGetCommandValueCount(Int32 DeviceID, Int32 CommandID, Int32* pCount)
		{
			return Device("GetCommandValueCount", DeviceID, CommandID, (IntPtr)pCount);
		}
		
		public unsafe static Int32 DeviceGetCommandValueDesc(Int32 DeviceID, Int32 CommandID, Int32 ValueID, COMMAND_VALUE_DESC* pDesc)
		{
			return Device("GetCommandValueDesc", DeviceID, CommandID, ValueID, (IntPtr)pDesc);
		}
		
		/// <summary>
		/// ExecuteCommand is the first wrapper here that takes a SESSION. The struct is passed by
		/// value, so Device receives the wrapper's copy of the addresses, identifier and credential
		/// pointers. pValue and Count go through unchanged, and the buffer must stay valid until
		/// the call returns.
		/// </summary>
		public unsafe static Int32 DeviceExecuteCommand(	SESSION Session, Int32 DeviceID, Int32 CommandID,
															COMMAND_VALUE* pValue, UInt32 Count)
		{
			return Device("ExecuteCommand", Session, DeviceID, CommandID, (IntPtr)pValue, Count);
		}
		
		/// <summary>
		/// The configuration describers mirror the command ones: editors per ConfigID, then config,
		/// group, parameter and value descriptions addressed by ConfigID, GroupID and ParameterID
		/// or ValueID.
		/// </summary>
		public unsafe static Int32 DeviceGetEditorCount(Int32 DeviceID, Int32 ConfigID, Int32* pCount)
		{
			return Device("GetEditorCount", DeviceID, ConfigID, (IntPtr)pCount);
		}
		
		public unsafe static Int32 DeviceGetEditorDesc(Int32 DeviceID, Int32 ConfigID, Int32 EditorID, EDITOR_DESC* pDesc)
		{
			return Device("GetEditorDesc", DeviceID, ConfigID, EditorID, (IntPtr)pDesc);
		}
		
		public unsafe static Int32 DeviceGetEditorItemDesc(Int32 DeviceID, Int32 ConfigID, Int32 EditorID,
																Int32 ItemID, EDITOR_ITEM_DESC* pDesc)
		{
			return Device("GetEditorItemDesc", DeviceID, ConfigID, EditorID, ItemID, (IntPtr)pDesc);
		}
		
		public unsafe static Int32 DeviceGetConfigDesc(Int32 DeviceID, Int32 ConfigID, CONFIG_DESC* pDesc)
		{
			return Device("GetConfigDesc", DeviceID, ConfigID, (IntPtr)pDesc);
		}
		
		public unsafe static Int32 DeviceGetGroupDesc(Int32 DeviceID, Int32 ConfigID, Int32 GroupID, GROUP_DESC* pDesc)
		{
			return Device("GetGroupDesc", DeviceID, ConfigID, GroupID, (IntPtr)pDesc);
		}
		
		public unsafe static Int32 DeviceGetParameterDesc(Int32 DeviceID, Int32 ConfigID, Int32 GroupID,
																Int32 ParameterID, PARAMETER_DESC* pDesc)
		{
			return Device("GetParameterDesc", DeviceID, ConfigID, GroupID, ParameterID, (IntPtr)pDesc);
		}
		
		/// <summary>
		/// SubGroupIndex is written through the pointer; the wrapper only converts the pointer to
		/// IntPtr.
		/// </summary>
		public unsafe static Int32 DeviceGetParameterSubGroupIndex(Int32 DeviceID, Int32 ConfigID,
																			Int32 GroupID, Int32 ParameterID, Int32* SubGroupIndex)
		{
			return Device("GetParameterSubGroupIndex", DeviceID, ConfigID, GroupID, ParameterID, (IntPtr)SubGroupIndex);
		}
		
		public unsafe static Int32 DeviceGetValueDesc(	Int32 DeviceID, Int32 ConfigID, Int32 GroupID,
																Int32 ValueID, Int32* pCaptionID)
		{
			return Device("GetValueDesc", DeviceID, ConfigID, GroupID, ValueID, (IntPtr)pCaptionID);
		}
		
		public unsafe static Int32 DeviceGetValueEditor(	Int32 DeviceID, Int32 ConfigID, Int32 GroupID,
																Int32 ParameterID, Int32 ValueID, Int32* pEditorID)
		{
			return Device("GetValueEditor", DeviceID, ConfigID, GroupID, ParameterID, ValueID, (IntPtr)pEditorID);
		}
		
		/// <summary>
		/// The state describers repeat the configuration pattern, with StateID in place of ConfigID
		/// and viewers in place of editors.
		/// </summary>
		public unsafe static Int32 DeviceGetViewerCount(Int32 DeviceID, Int32 StateID, Int32* pCount)
		{
			return Device("GetViewerCount", DeviceID, StateID, (IntPtr)pCount);
		}
		
		public unsafe static Int32 DeviceGetViewerDesc(Int32 DeviceID, Int32 StateID, Int32 ViewerID, VIEWER_DESC* pDesc)
		{
			return Device("GetViewerDesc", DeviceID, StateID, ViewerID, (IntPtr)pDesc);
		}
		
		public unsafe static Int32 DeviceGetViewerItemDesc(Int32 DeviceID, Int32 StateID, Int32 ViewerID,
																	Int32 ItemID, Int32* pCaptionID)
		{
			return Device("GetViewerItemDesc", DeviceID, StateID, ViewerID, ItemID, (IntPtr)pCaptionID);
		}
		
		public unsafe static Int32 DeviceGetStateGroupCount(Int32 DeviceID, Int32 StateID, Int32* pCount)
		{
			return Device("GetStateGroupCount", DeviceID, StateID, (IntPtr)pCount);
		}
		
		public unsafe static Int32 DeviceGetStateGroupDesc(Int32 DeviceID, Int32 StateID, Int32 GroupID,
																	STATE_GROUP_DESC* pDesc)
		{
			return Device("GetStateGroupDesc", DeviceID, StateID, GroupID, (IntPtr)pDesc);
		}
		
		public unsafe static Int32 DeviceGetStateParameterDesc(	Int32 DeviceID, Int32 StateID, Int32 GroupID,
																		Int32 ParameterID, Int32* pCaptionID)
		{
			return Device("GetStateParameterDesc", DeviceID, StateID, GroupID, ParameterID, (IntPtr)pCaptionID);
		}
		
		public unsafe static Int32 DeviceGetStateParameterSubGroupIndex(	Int32 DeviceID, Int32 StateID,
																				Int32 GroupID, Int32 ParameterID,
																				Int32* SubGroupIndex)
		{
			return Device("GetStateParameterSubGroupIndex", DeviceID, StateID, GroupID, ParameterID, (IntPtr)SubGroupIndex);
		}
		
		public unsafe static Int32 DeviceGetStateValueDesc(	Int32 DeviceID, Int32 StateID, Int32 GroupID,
																	Int32 ValueID, Int32* pCaptionID)
		{
			return Device("GetStateValueDesc", DeviceID, StateID, GroupID, ValueID, (IntPtr)pCaptionID);
		}
		
		public unsafe static Int32 DeviceGetStateValueViewer(Int32 DeviceID, Int32 StateID, Int32 GroupID,
																	Int32 ParameterID, Int32 ValueID, Int32* pViewerID)
		{
			return Device("GetStateValueViewer", DeviceID, StateID, GroupID, ParameterID, ValueID, (IntPtr)pViewerID);
		}
		
		/// <summary>
		/// DATA_DESC carries MCCount and TariffCount together with the edit, value and period types
		/// for one DataID. The MC, tariff and AP describers below take the same DataID plus an
		/// Index.
		/// </summary>
		public unsafe static Int32 DeviceGetDataDesc(Int32 DeviceID, Int32 DataID, DATA_DESC* pDesc)
		{
			return Device("GetDataDesc", DeviceID, DataID, (IntPtr)pDesc);
		}
		
		public unsafe static Int32 DeviceGetMCDesc(Int32 DeviceID, Int32 DataID, Int32 Index, MC_DESC* pDesc)
		{
			return Device("GetMCDesc", DeviceID, DataID, Index, (IntPtr)pDesc);
		}
		
		public unsafe static Int32 DeviceGetTariffDesc(Int32 DeviceID, Int32 DataID, Int32 Index, TARIFF_DESC* pDesc)
		{
			return Device("GetTariffDesc", DeviceID, DataID, Index, (IntPtr)pDesc);
		}
		
		public unsafe static Int32 DeviceGetAPCount(Int32 DeviceID, Int32 DataID, Int32* pCount)
		{
			return Device("GetAPCount", DeviceID, DataID, (IntPtr)pCount);
		}
		
		public unsafe static Int32 DeviceGetAPDesc(Int32 DeviceID, Int32 DataID, Int32 Index, AP_DESC* pDesc)
		{
			return Device("GetAPDesc", DeviceID, DataID, Index, (IntPtr)pDesc);
		}
		
		/// <summary>
		/// Journal describers: sources and event values are listed per JournalID, and each event
		/// value can have items with their own caption IDs.
		/// </summary>
		public unsafe static Int32 DeviceGetJournalSourceCount(Int32 DeviceID, Int32 JournalID, Int32* pCount)
		{
			return Device("GetJournalSourceCount", DeviceID, JournalID, (IntPtr)pCount);
		}
		
		public unsafe static Int32 DeviceGetJournalSourceDesc(Int32 DeviceID, Int32 JournalID, Int32 Index,
																	JOURNAL_SOURCE_DESC* pDesc)
		{
			return Device("GetJournalSourceDesc", DeviceID, JournalID, Index, (IntPtr)pDesc);
		}
		
		public unsafe static Int32 DeviceGetEventValueCount(Int32 DeviceID, Int32 JournalID,
																	Int32* pCount)
		{
			return Device("GetEventValueCount", DeviceID, JournalID, (IntPtr)pCount);
		}
		
		public unsafe static Int32 DeviceGetEventValueDesc(Int32 DeviceID, Int32 JournalID,
																	Int32 ValueID, EVENT_VALUE_DESC* pDesc)
		{
			return Device("GetEventValueDesc", DeviceID, JournalID, ValueID, (IntPtr)pDesc);
		}
		
		public unsafe static Int32 DeviceGetEventValueItemDesc(Int32 DeviceID, Int32 JournalID,
																		Int32 ValueID, Int32 ItemID,
																		Int32* pCaptionID)
		{
			return Device("GetEventValueItemDesc", DeviceID, JournalID, ValueID, ItemID, (IntPtr)pCaptionID);
		}
		
		/// <summary>
		/// The serial-number buffer goes as an IntPtr and its Length as a byte, so a length above
		/// 255 cannot be passed through this wrapper.
		/// </summary>
		public static Int32 DeviceSearch(SESSION Session, Int32 DeviceID, IntPtr pSerialNumber, Byte Length)
		{
			return Device("Search", Session, DeviceID, pSerialNumber, Length);
		}
		
		/// <summary>
		/// Connect and Disconnect take the same SESSION and DeviceID. The Ex variants below take a
		/// DEVICE_INFORMATION pointer instead of a DeviceID.
		/// </summary>
		public static Int32 DeviceConnect(SESSION Session, Int32 DeviceID)
		{
			return Device("Connect", Session, DeviceID);
		}
		
		public unsafe static Int32 DeviceSearchEx(SESSION Session, DEVICE_INFORMATION* DeviceInformation)
		{
			return Device("SearchEx", Session, (IntPtr)DeviceInformation);
		}
		
		public unsafe static Int32 DeviceConnectEx(SESSION Session, DEVICE_INFORMATION* DeviceInformation)
		{
			return Device("ConnectEx", Session, (IntPtr)DeviceInformation);
		}
		
		public static Int32 DeviceDisconnect(SESSION Session, Int32 DeviceID)
		{
			return Device("Disconnect", Session, DeviceID);
		}
		
		/// <summary>
		/// All four outputs are pointers: two DEV_DT values, which unlike DATETIME include
		/// DayOfWeek, and single bytes for pTimeZone and pDst. Each must point at writable memory
		/// for the duration of the call.
		/// </summary>
		public unsafe static Int32 DeviceGetDateTime(	SESSION Session, Int32 DeviceID, DEV_DT* pGMT,
																DEV_DT* pLocal, Byte* pTimeZone, Byte* pDst)
		{
			return Device("GetDateTime", Session, DeviceID, (IntPtr)pGMT, (IntPtr)pLocal, (IntPtr)pTimeZone, (IntPtr)pDst);
		}
		
		/// <summary>
		/// The DATETIME values are passed by value, unlike the DEV_DT pointers of
		/// DeviceGetDateTime, so nothing is written back to the caller.
		/// </summary>
		public static Int32 DeviceSetDateTime(	SESSION Session, Int32 DeviceID,
														DATETIME GMT, DATETIME Local)
		{
			return Device("SetDateTime", Session, DeviceID, GMT, Local);
		}
		
		public unsafe static Int32 DeviceTimeCorrection(SESSION Session, Int32 DeviceID, CORRECTION* Сorrection)
		{
			return Device("TimeCorrection", Session, DeviceID, (IntPtr)Сorrection);
		}
		
		/// <summary>
		/// The callback is passed along with the pointer and Count. A ptrProcessCallBack receives a
		/// UInt32 and returns a Byte, and like every delegate handed to native code it must stay
		/// referenced for as long as the module can call it.
		/// </summary>
		public unsafe static Int32 DeviceGetInformation(	SESSION Session, Int32 DeviceID, INFO_DESC* pInfo,
																UInt32 Count, ptrProcessCallBack fProcessCallBack)
		{
			return Device("GetInformation", Session, DeviceID, (IntPtr)pInfo, Count, fProcessCallBack);
		}
		
		/// <summary>
		/// Action is forwarded unchanged, ahead of the value pointer, Count and callback.
		/// </summary>
		public unsafe static Int32 DeviceExecuteValue(	SESSION Session, Int32 DeviceID, Byte Action, REQ_VALUE* Value,
																UInt32 Count, ptrProcessCallBack fProcessCallBack)
		{
			return Device("ExecuteValue", Session, DeviceID, Action, (IntPtr)Value, Count, fProcessCallBack);
		}

		/// <summary>
		/// Eight values are boxed into Args in the order Device receives them. pView and pPars sit
		/// at indexes 6 and 7, and those two elements are unboxed back into the ref parameters
		/// after the call, so any reordering of Args needs both indexes changed.
		/// </summary>
		public unsafe static Int32 ExecuteValue41(SESSION Session, Int32 DeviceID, Byte Action, REQ_VALUE* Value,
																UInt32 Count, ptrProcessCallBack fProcessCallBack, ref REFRESH_VIEW pView, ref EXECUTE_VALUE41_PARAMS pPars)
		{
			Object[] Args = { Session, DeviceID, Action, (IntPtr)Value, Count, fProcessCallBack, pView, pPars };
			Int32 Result = Device("ExecuteValue41", Args);
			pView = (REFRESH_VIEW)Args[6];
			pPars = (EXECUTE_VALUE41_PARAMS)Args[7];
			return Result;
		}


		/// <summary>
		/// Uses the same REQ_VALUE pointer, Count and callback shape as DeviceExecuteValue, but
		/// takes no Action byte.
		/// </summary>
		public unsafe static Int32 DeviceGetStateValue(	SESSION Session, Int32 DeviceID, REQ_VALUE* Value,
																UInt32 Count, ptrProcessCallBack fProcessCallBack)
		{
			return Device("GetStateValue", Session, DeviceID, (IntPtr)Value, Count, fProcessCallBack);
		}
		
		/// <summary>
		/// Takes no callback, unlike the MC, AP and data reads below.
		/// </summary>
		public unsafe static Int32 DeviceGetDataInfo(SESSION Session, Int32 DeviceID, DATA_INFO* pDataInfo,
															UInt32 Count)
		{
			return Device("GetDataInfo", Session, DeviceID, (IntPtr)pDataInfo, Count);
		}
		

		public unsafe static Int32 DeviceGetSeasonInfo(	SESSION Session, Int32 DeviceID, Byte* SeasonChange,
																SEASON_CHANGE_DT* SeasonChangeDT, UInt32 Count)
		{
			return Device("GetSeasonInfo", Session, DeviceID, (IntPtr)SeasonChange, (IntPtr)SeasonChangeDT, Count);
		}
		
		/// <summary>
		/// This entry is bound directly to the setting module by DllImport instead of going through
		/// Device, so the runtime resolves it at its first call. CharSet.Unicode only affects
		/// string marshaling, and none of its parameters are strings.
		/// </summary>
		[DllImport("setting", EntryPoint = "DeviceGetMeasuringPeriodInfo", CharSet = CharSet.Unicode)]
		public unsafe static extern Int32 DeviceGetMeasuringPeriodInfo(	SESSION Session, Int32 DeviceID,
																		MESURING_PERIOD* pMeasuringPeriod,
																		UInt32 Count);
		
		/// <summary>
		/// The MC and AP reads share the value reads' shape of pointer, Count and process callback;
		/// only the struct each entry is laid out as differs.
		/// </summary>
		public unsafe static Int32 DeviceGetMCInfo(	SESSION Session, Int32 DeviceID, MC_INFO* pMCInfo,
															UInt32 Count, ptrProcessCallBack fProcessCallBack)
		{
			return Device("GetMCInfo", Session, DeviceID, (IntPtr)pMCInfo, Count, fProcessCallBack);
		}
		
		public unsafe static Int32 DeviceGetMCDevice(SESSION Session, Int32 DeviceID,
															MC_DEVICE* pMCDevice, UInt32 Count,
															ptrProcessCallBack fProcessCallBack)
		{
			return Device("GetMCDevice", Session, DeviceID, (IntPtr)pMCDevice, Count, fProcessCallBack);
		}
		
		public unsafe static Int32 DeviceGetAPInfo(	SESSION Session, Int32 DeviceID, AP_INFO* pAPInfo,
															UInt32 Count, ptrProcessCallBack fProcessCallBack)
		{
			return Device("GetAPInfo", Session, DeviceID, (IntPtr)pAPInfo, Count, fProcessCallBack);
		}
		
		/// <summary>
		/// GetData passes REQ_DATA entries with a single DATETIME. GetDataEx passes REQ_DATA_EX,
		/// which carries two DATETIME_EX stamps with a Season byte each.
		/// </summary>
		public unsafe static Int32 DeviceGetData(SESSION Session, Int32 DeviceID, REQ_DATA* pReqData,
														UInt32 Count, ptrProcessCallBack fProcessCallBack)
		{
			return Device("GetData", Session, DeviceID, (IntPtr)pReqData, Count, fProcessCallBack);
		}
		
		public unsafe static Int32 DeviceGetDataEx(	SESSION Session, Int32 DeviceID, REQ_DATA_EX* pReqData ,
															UInt32 Count, ptrProcessCallBack fProcessCallBack)
		{
			return Device("GetDataEx", Session, DeviceID, (IntPtr)pReqData, Count, fProcessCallBack);
		}
		
		/// <summary>
		/// StartDT and EndDT go by value; pCount is the only pointer argument and is written
		/// through by the native side.
		/// </summary>
		public unsafe static Int32 DeviceGetJournalEvents(	SESSION Session, Int32 DeviceID, Int32 JournalID,
																	Int32 SourceID, DATETIME StartDT,
																	DATETIME EndDT, UInt32* pCount,
																	ptrProcessCallBack fProcessCallBack)
		{
			return Device("GetJournalEvents", Session, DeviceID, JournalID, SourceID, StartDT, EndDT, (IntPtr)pCount, fProcessCallBack);
		}
		
		/// <summary>
		/// Event descriptions are requested without a SESSION, addressed by DeviceID, JournalID,
		/// SourceID and EventID; pEventDT and pValue are both passed as addresses.
		/// </summary>
		public unsafe static Int32 DeviceGetJournalEventDesc(	Int32 DeviceID, Int32 JournalID, Int32 SourceID,
																		Int32 EventID, DATETIME* pEventDT,
																		EVENT_VALUE* pValue, UInt32 Count)
		{
			return Device("GetJournalEventDesc", DeviceID, JournalID, SourceID, EventID, (IntPtr)pEventDT, (IntPtr)pValue, Count);
		}
		
		/// <summary>
		/// The three splash entry points are imported directly rather than through Device, and take
		/// only a parent window handle or nothing.
		/// </summary>
		[DllImport("setting", EntryPoint = "SplashDialogBox")]
		public static extern Int32 SplashDialogBox(IntPtr ParentHWND);
		
		[DllImport("setting", EntryPoint = "CreateSplashDialog")]
		public static extern Int32 CreateSplashDialog(IntPtr ParentHWND);
		
		[DllImport("setting", EntryPoint = "DestroySplashDialog")]
		public static extern Int32 DestroySplashDialog();
		
		/// <summary>
		/// Always targets the MAIN_DLL slot of the given type. LoadActiveDll calls this after every
		/// successful load, passing cMain.fMonitorCallBack when monitoring is on and null
		/// otherwise, so null is the value used to switch monitoring off.
		/// </summary>
		public static Int32 SetExchangeMonitorCallBack(Byte DllType, [In] ptrMonitorCallBack pExchangeMonitorCallBack)
		{
			return Call(DllType, cGroup.MAIN_DLL, "SetExchangeMonitorCallBack", pExchangeMonitorCallBack);
		}
		
		/// <summary>
		/// The state byte is written through the pointer. CheckConnection starts it at
		/// cGroup.NO_CONNECTED, so that value remains if the native side writes nothing.
		/// </summary>
		public unsafe static Int32 GetConnectionState(Byte DllType, Byte* pState)
		{
			return Call(DllType, cGroup.MAIN_DLL, "GetConnectionState", (IntPtr)pState);
		}
		
		/// <summary>
		/// Activate and DeActivate go to the MAIN_DLL slot; SetConnection chooses between them and
		/// turns the result into a message.
		/// </summary>
		public static Int32 ActivateConnection(Byte DllType, IntPtr ParentHWND)
		{
			return Call(DllType, cGroup.MAIN_DLL, "Activate", ParentHWND);
		}
		
		public static Int32 DeActivateConnection(Byte DllType)
		{
			return Call(DllType, cGroup.MAIN_DLL, "DeActivate");
		}
		
		/// <summary>
		/// The communication-channel type and MAIN_DLL are fixed here, so only the main channel
		/// module is asked to connect.
		/// </summary>
		public static Int32 CommConnectToDevice(Byte Action, SESSION Session, IntPtr ParentHWND)
		{
			return Call(cGroup.COMMCHAN_TYPE, cGroup.MAIN_DLL, "ConnectToDevice", Action, Session, ParentHWND);
		}
		
		/// <summary>
		/// SizeOfSetting is both input and output. GetDllSetting sets it to the buffer length
		/// before the call and treats the value afterwards as the number of meaningful bytes.
		/// SettingStruct is passed as a managed byte array.
		/// </summary>
		public unsafe static Int32 ExecuteSetting(Byte DllType, Byte DllKind, Byte Action, Byte[] SettingStruct,
															UInt32* SizeOfSetting)
		{
			return Call(DllType, DllKind, "ExecuteSetting", Action, SettingStruct, (IntPtr)SizeOfSetting);
		}

		/// <summary>
		/// The byte parameter named DllType is placed in Call's DllKind position, with the type
		/// fixed to the communication channel; GetCommChanSettings passes its dllKind here. The
		/// struct is boxed into Args and copied back from Args[0] after the call.
		/// </summary>
		public static int CommGetSetting(
			byte DllType,
			ref ceCommChanDllSettings setting
			)
		{
			Object[] Args = { setting };
			Int32 Result = Call(cGroup.COMMCHAN_TYPE, DllType, "GetSetting", Args);
			setting = (ceCommChanDllSettings)Args[0];
			return Result;
		}

		/// <summary>
		/// The settings struct is passed by value, so nothing comes back to the caller.
		/// SetCommChanSettings builds the struct from its string form before calling this.
		/// </summary>
		public static int CommSetSetting(
			byte dllKind,
			ceCommChanDllSettings settings
			)
		{
			return Call(cGroup.COMMCHAN_TYPE, dllKind, "SetSetting", settings);
		}

		/// <summary>
		/// Uses the same box-and-copy-back pattern as CommGetSetting, aimed at the main channel
		/// module.
		/// </summary>
		public static int SetSpecSettings(
			ref COMMCHAN_SPECSETIINGS_PARAMS pars
		)
		{
			Object[] Args = { pars };
			Int32 Result = Call(cGroup.COMMCHAN_TYPE, cGroup.MAIN_DLL, "SetSpecSettings", Args);
			pars = (COMMCHAN_SPECSETIINGS_PARAMS)Args[0];
			return Result;
		}




		/// <summary>
		/// Storage calls go through Storage rather than Device. SetStorageDeviceDll passes a
		/// combined module-path and device-ID string as the file name here.
		/// </summary>
		public static Int32 StorageLoadDevice(IntPtr pFileName)
		{
			return Storage("LoadDevice", pFileName);
		}
		
		/// <summary>
		/// Takes no arguments; SetStorageDeviceDll calls it for ACTION_FREE.
		/// </summary>
		public static Int32 StorageFreeDevice()
		{
			return Storage("FreeDevice");
		}
		
		/// <summary>
		/// The storage Execute calls share one shape: an Action byte, a STORAGE_DEVICE passed by
		/// value, a pointer to the entries, a Count, and for some of them a process callback.
		/// </summary>
		public unsafe static Int32 StorageExecuteDeviceInfo(Byte Action, STORAGE_DEVICE StorageDevice,
																	DEVICE_INFORMATION* pInfo)
		{
			return Storage("ExecuteDeviceInfo", Action, StorageDevice, (IntPtr)pInfo);
		}
		
		public unsafe static Int32 StorageExecuteInformation(Byte Action, STORAGE_DEVICE StorageDevice,
																	INFO_DESC* pInfoDesc, UInt32 Count,
																	ptrProcessCallBack fProcessCallBack)
		{
			return Storage("ExecuteInformation", Action, StorageDevice, (IntPtr)pInfoDesc, Count, fProcessCallBack);
		}
		
		public unsafe static Int32 StorageExecuteValue(	Byte Action, STORAGE_DEVICE StorageDevice, REQ_VALUE* Value,
																UInt32 Count, ptrProcessCallBack fProcessCallBack)
		{
			return Storage("ExecuteValue", Action, StorageDevice, (IntPtr)Value, Count, fProcessCallBack);
		}
		
		public unsafe static Int32 StorageExecuteState(Byte Action, STORAGE_DEVICE StorageDevice,
																REQ_VALUE* Value, UInt32 Count,
																ptrProcessCallBack fProcessCallBack)
		{
			return Storage("ExecuteState", Action, StorageDevice, (IntPtr)Value, Count, fProcessCallBack);
		}
		
		public unsafe static Int32 StorageExecuteDataInfo(	Byte Action, STORAGE_DEVICE StorageDevice,
																	DATA_INFO* pDataInfo, UInt32 Count)
		{
			return Storage("ExecuteDataInfo", Action, StorageDevice, (IntPtr)pDataInfo, Count);
		}
		
		public unsafe static Int32 StorageExecuteMCInfo(	Byte Action, STORAGE_DEVICE StorageDevice,
																MC_INFO* pMCInfo, UInt32 Count)
		{
			return Storage("ExecuteMCInfo", Action, StorageDevice, (IntPtr)pMCInfo, Count);
		}
		
		public unsafe static Int32 StorageExecuteMCDevice(	Byte Action, STORAGE_DEVICE StorageDevice,
																	MC_DEVICE* pMCDevice, UInt32 Count)
		{
			return Storage("ExecuteMCDevice", Action, StorageDevice, (IntPtr)pMCDevice, Count);
		}
		
		/// <summary>
		/// SaveTariffInfo has no Action byte, unlike the Execute calls around it.
		/// </summary>
		public unsafe static Int32 StorageSaveTariffInfo(STORAGE_DEVICE StorageDevice,
																STORAGE_TARIFF_DESC* pDesc, UInt32 Count)
		{
			return Storage("SaveTariffInfo", StorageDevice, (IntPtr)pDesc, Count);
		}
		
		public unsafe static Int32 StorageExecuteData(	Byte Action, STORAGE_DEVICE StorageDevice,
																REQ_DATA* pReqData, UInt32 Count,
																ptrProcessCallBack fProcessCallBack)
		{
			return Storage("ExecuteData", Action, StorageDevice, (IntPtr)pReqData, Count, fProcessCallBack);
		}
		
		/// <summary>
		/// Takes a single EventDT and value pointer per call, with IsLast forwarded as a Boolean.
		/// </summary>
		public unsafe static Int32 StorageExecuteJournalEvents(	STORAGE_DEVICE StorageDevice,
																		Int32 JournalID, Int32 SourceIndex,
																		DATETIME EventDT, EVENT_VALUE* RValue,
																		Boolean IsLast)
		{
			return Storage("ExecuteJournalEvents", StorageDevice, JournalID, SourceIndex, EventDT, (IntPtr)RValue, IsLast);
		}
		
		/// <summary>
		/// Print's ShowSetting is imported directly, while the other print entries below go through
		/// Print.
		/// </summary>
		[DllImport("print", EntryPoint = "ShowSetting", CharSet = CharSet.Unicode)]
		public static extern Int32 PrintShowSetting(IntPtr App, IntPtr MainHWND);
		
		public static Int32 PrintActivate(IntPtr ParentHWND)
		{
			return Print("Activate", ParentHWND);
		}
		
		public static Int32 PrintDeActivate()
		{
			return Print("DeActivate");
		}
		
		public static Int32 PrintLoadDevice(IntPtr pFileName)
		{
			return Print("LoadDevice", pFileName);
		}
		
		public static Int32 PrintFreeDevice()
		{
			return Print("FreeDevice");
		}
		
		/// <summary>
		/// The print device calls reuse STORAGE_DEVICE and the REQ_VALUE shape, so the same structs
		/// built for storage can be passed here.
		/// </summary>
		public unsafe static Int32 PrintExecuteDeviceInfo(Byte Action, STORAGE_DEVICE StorageDevice,
																	DEVICE_INFORMATION* pInfo)
		{
			return Print("ExecuteDeviceInfo", Action, StorageDevice, (IntPtr)pInfo);
		}
		
		public unsafe static Int32 PrintExecuteValue(Byte Action, STORAGE_DEVICE StorageDevice, REQ_VALUE* Value,
															UInt32 Count, ptrProcessCallBack fProcessCallBack)
		{
			return Print("ExecuteValue", Action, StorageDevice, (IntPtr)Value, Count, fProcessCallBack);
		}
		
		/// <summary>
		/// AppName is marshaled as a wide string because of CharSet.Unicode. ACCOUNT holds raw Char
		/// pointers for name and password, so their memory must outlive the call.
		/// </summary>
		[DllImport("users", EntryPoint = "AccessDialogBox", CharSet = CharSet.Unicode)]
		public unsafe static extern Int32 AccessDialogBox(IntPtr MainHWND, String AppName, ACCOUNT* Account);
		
		[DllImport("users", EntryPoint = "ShowSetting", CharSet = CharSet.Unicode)]
		public static extern Int32 ShowUserSetting(IntPtr App, IntPtr MainHWND);
		
		/// <summary>
		/// This import alone declares Cdecl. The calling convention must match the users module's
		/// export, or the stack is left unbalanced after each call.
		/// </summary>
		[DllImport("users", EntryPoint = "SetLanguage", CharSet = CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
		public static extern Int32 SetUserLanguage([In] ptrGetCaptionText fGetCaptionText);
		
		/// <summary>
		/// The protocol package functions are imported directly. Each byte array is marshaled as a
		/// pointer to its first element, and Length is passed as given, without being compared with
		/// the array's real length.
		/// </summary>
		[DllImport("setting", EntryPoint = "ProtocolSetCommunications", CharSet = CharSet.Unicode)]
		public static extern Int32 ProtocolSetCommunications(IntPtr pFileName);
		
		[DllImport("setting", EntryPoint = "ProtocolDeviceDetermination", CharSet = CharSet.Unicode)]
		public static extern Int32 ProtocolDeviceDetermination(SESSION Session,
																						IntPtr Description);
		
		[DllImport("setting", EntryPoint = "ProtocolSendPackage", CharSet = CharSet.Unicode)]
		public unsafe static extern Int32 ProtocolSendPackage(Byte[] lpBuf, UInt32 Length,
																									UInt32* SendCount);
		
		[DllImport("setting", EntryPoint = "ProtocolGetPackage", CharSet = CharSet.Unicode)]
		public unsafe static extern Int32 ProtocolGetPackage(Byte[] lpBuf, UInt32 Length,
																									UInt32* ReceiveCount);

		/// <summary>
		/// Unlike most wrappers this one uses Call with the protocol type and MAIN_DLL, and copies
		/// the struct back from Args[0] after the call.
		/// </summary>
		public static Int32 ProtocolGetDllInfo(ref PROTOCOL_DLL_INFO_PARAMS pars)
		{
			Object[] Args = { pars };
			Int32 Result = Call(cGroup.PROTOCOL_TYPE, cGroup.MAIN_DLL, "GetDllInfo", Args);
			pars = (PROTOCOL_DLL_INFO_PARAMS)Args[0];
			return Result;
		}

		/// <summary>
		/// GetString and SendString go to the main channel module; ExecuteCommGetString and
		/// ExecuteCommSendString near the end of the class only forward to these two.
		/// </summary>
		public static unsafe int CommGetString(byte[] pBuf, UInt32 length, UInt32* pReceiveCount)
		{
			return Call(cGroup.COMMCHAN_TYPE, cGroup.MAIN_DLL, "GetString", pBuf, length, (IntPtr)pReceiveCount);
		}

		public static unsafe int CommSendString(byte[] pBuf, UInt32 length, UInt32* pSendCount)
		{
			return Call(cGroup.COMMCHAN_TYPE, cGroup.MAIN_DLL, "SendString", pBuf, length, (IntPtr)pSendCount);
		}


		/// <summary>
		/// Tag stored on a version node of the device tree so the node can be mapped back to
		/// DeviceDllList[ModuleIndex].Device[VersionIndex].
		/// </summary>
		public class DeviceTreeMainNodeTag
		{
			/// <summary>
			/// ModuleIndex indexes DeviceDllList, and VersionIndex indexes that entry's Device
			/// array. FillVersionTree builds the tag only after checking that both are in range,
			/// but the indexes go stale if DeviceDllList is refilled or re-sorted.
			/// </summary>
			public int ModuleIndex;
			public int VersionIndex;

			public DeviceTreeMainNodeTag(int moduleIndex, int versionIndex)
			{
				this.ModuleIndex = moduleIndex;
				this.VersionIndex = versionIndex;
			}
		}
		
		// Конфигурация -------------------------------------------------------------
		public const String SETTING_DLL_FILE = "setting";

		// Агент пользователей ------------------------------------------------------
		public const String USER_DLL_FILE = "users";
		
		// Печать -------------------------------------------------------------------
		public const String PRINT_DLL_FILE = "print";
		
		/// <summary>
		/// Values for the DllKind argument: the main module slot and the additional module slot.
		/// </summary>
		public const Byte MAIN_DLL = 0;
		/// <summary>
		/// ADD_DLL is the slot GetDllSetting reaches when DllKind is 1. FillDllDesc and
		/// LoadActiveDll only ever load into MAIN_DLL.
		/// </summary>
		public const Byte ADD_DLL = 1;
		
		
		/// <summary>
		/// Filled by FillDllList for each DllType; each array is replaced as a whole on every
		/// refill, so references held from before a refill go stale.
		/// </summary>
		public static DEV_DLL_DESC[] DeviceDllList;
		/// <summary>
		/// The protocol, channel and storage lists use the lighter DLL_DESC, which holds only a
		/// path, caption ID, caption and Visible flag. Each stays null until FillDllList runs for
		/// its type, and FillDllDesc and SortDllList read its Length without a null check.
		/// </summary>
		public static DLL_DESC[] ProtocolDllList;
		public static DLL_DESC[] CommDllList;
		public static DLL_DESC[] StorageDllList;

		
		/// <summary>
		/// Length of the reserve byte arrays that the native *_PARAMS structures expect; the arrays
		/// must be allocated with this size before the call.
		/// </summary>
		public const Int32 DeviceDllInfo_ReservBytesN = 255;
		//Максимальное количество сообщений, возвращаемых функцией DeviceExecuteValue41.
		public const Byte ExecuteMessagesMaxCount = 10;
		public const Int32 ExecuteValue41_ReservBytesN = 255;
		public const int SetSpecSettings_ReservBytesN = 255;
		public const int ProtocolDllInfo_ReservBytesN = 255;


		private cSetting()
		{
		}


		// Управление Языком --------------------------------------------------------
		public static String GetCaption(Byte DllType, Byte DllKind, Int32 CaptionID)
		{
			// The MAX_STRING template is turned into a BSTR only to get a writable buffer of that
			// length for the native side to fill.
			String Desc = cConst.MAX_STRING;

			IntPtr pStr = Marshal.StringToBSTR(Desc);
			// The length argument is truncated to a byte, so a MAX_STRING_LENGTH above 255 would
			// wrap; the buffer itself keeps its full size.
			Int32 Error = GetCaptionDescription(DllType, DllKind, CaptionID, pStr, (byte)cConst.MAX_STRING_LENGTH);
			// A failed lookup does not reach the caller as an error; it becomes a placeholder
			// text. For example, caption ID 42 gives CAPTION_NO_NAME, a space, CODE_CAP, a space
			// and "42)".
			if (Error == cError.OK)
				Desc = Marshal.PtrToStringUni(pStr);			
			else
				Desc = cConst.CAPTION_NO_NAME + " " + cConst.CODE_CAP + " " + CaptionID.ToString() + ")";
			
			// Freed on both branches; PtrToStringUni has already copied the text, so the result
			// does not depend on the buffer.
			Marshal.FreeBSTR(pStr);

			return Desc;
		}

		// Описания кодов ошибок ----------------------------------------------------
		public static String GetError(Int32 ErrCode)
		{
			String Desc;
			
			// An OK code never reaches the native side; it maps straight to REQ_OK_CAP.
			if (ErrCode != cError.OK) {
				Desc = cConst.MAX_STRING;

				IntPtr pStr = Marshal.StringToBSTR(Desc);
				Int32 Error = GetErrorDescription(ErrCode, pStr, (byte)cConst.MAX_STRING_LENGTH);
				if (Error == cError.OK)
					Desc = Marshal.PtrToStringUni(pStr);
				else
					Desc = cConst.ERR_NO_NAME + " " + cConst.ERROR_CODE_CAP + " " + ErrCode.ToString() + ")";
				
				Marshal.FreeBSTR(pStr);
			} else
				Desc = cConst.REQ_OK_CAP;

			// Trim removes padding left over from the MAX_STRING template when the native text is
			// shorter than the buffer.
			return Desc.Trim();
		}


		// Заполение
		public unsafe static void FillDllList(Byte DllType)
		{
			Int32 I, Error;
			Int32 Count = 0;
			String ModulePath = "";
			// RDesc is reused for every index; only CaptionID and pDllPath are set before each
			// GetDllDesc call.
			DESC RDesc = new DESC();

			// Device library hashes are taken before the list is rebuilt; GetModulesHash does
			// nothing for other types.
			GetModulesHash(DllType);
			Error = GetDllCount(DllType, &Count);
			// This call replaces the Error and Count from GetDllCount above; only its result is
			// checked.
			Error = GetDllCount34(DllType, &Count, (byte)0, IntPtr.Zero);

			if (Error != cError.OK)
				Count = 0;

			// The list for the type is replaced even when counting failed, and is then a
			// zero-length array, so readers see an empty list rather than the old one. An unknown
			// DllType leaves all four lists untouched.
			switch (DllType) { 
				case cGroup.DEVICE_TYPE:
					DeviceDllList = new DEV_DLL_DESC[Count];
					break;
				case cGroup.PROTOCOL_TYPE:
					ProtocolDllList = new DLL_DESC[Count];
					break;
				case cGroup.COMMCHAN_TYPE:
					CommDllList = new DLL_DESC[Count];
					break;
				case cGroup.STORAGE_TYPE:
					StorageDllList = new DLL_DESC[Count];
					break;
				default: break;
			}

			// Entries are read by index from 0 to Count minus 1, with GetDllDesc filling the
			// caption ID and the path buffer.
			if (Error == cError.OK) {
				for (I = 0; I < Count; I++) {
					ModulePath = cConst.MAX_STRING;

					// Reset before each call so that an entry the native side fails to fill does
					// not keep the previous module's caption ID.
					RDesc.CaptionID = -1;
					// Each path buffer is a fresh BSTR sized by MAX_STRING and freed at the bottom
					// of the loop whether GetDllDesc succeeded or not.
					RDesc.pDllPath = Marshal.StringToBSTR(ModulePath);
					// This runs before GetDllDesc, so a device entry whose description call fails
					// still has an empty Device array rather than null. The successful branch sets
					// it again.
					if (DllType == cGroup.DEVICE_TYPE)
						DeviceDllList[I].Device = new TREE_DEVICE_DESC[0];
					Error = GetDllDesc(DllType, I, &RDesc);
						
					// On failure the entry stays default: Visible false and null strings, which
					// the later loops and sort have to tolerate.
					if (Error == cError.OK) {
						switch (DllType) {
							case cGroup.DEVICE_TYPE:
                                DeviceDllList[I].DllCaptionID = RDesc.CaptionID;
                                DeviceDllList[I].DevCaption = "";
                                DeviceDllList[I].DllCaption = "";
                                // The path is copied out of the BSTR before the buffer is freed at
                                // the end of the iteration, and ModuleName is derived from that
                                // copy by cMain.GetDllNameFromPath.
                                DeviceDllList[I].ModulePath = Marshal.PtrToStringUni(RDesc.pDllPath);
                                DeviceDllList[I].ModuleName = cMain.GetDllNameFromPath(DeviceDllList[I].ModulePath);
                                DeviceDllList[I].Visible = false;
                                // An empty array rather than null, so callers can read
                                // Device.Length before FillDllDesc has loaded the module.
                                DeviceDllList[I].Device = new TREE_DEVICE_DESC[0];
                                // DevType and ScopDescription get neutral values here. FillDllDesc
                                // overwrites them only when the module exports GetDeviceDllInfo41
                                // or GetDeviceDllInfo and that call succeeds.
                                DeviceDllList[I].DevType = DeviceType.OTHER_DEVICE;
                                DeviceDllList[I].ScopDescription = "";
                                break;
							case cGroup.PROTOCOL_TYPE:
								ProtocolDllList[I].DllCaptionID = RDesc.CaptionID;
								ProtocolDllList[I].DllCaption = "";
								// The other list types keep only the caption ID, an empty caption,
								// the path and Visible false; FillDllDesc sets the caption and
								// visibility after loading.
								ProtocolDllList[I].DllPath = Marshal.PtrToStringUni(RDesc.pDllPath);
								ProtocolDllList[I].Visible = false;
								break;
							case cGroup.COMMCHAN_TYPE:
								CommDllList[I].DllCaptionID = RDesc.CaptionID;
								CommDllList[I].DllCaption = "";
								CommDllList[I].DllPath = Marshal.PtrToStringUni(RDesc.pDllPath);
								CommDllList[I].Visible = false;
								break;
							case cGroup.STORAGE_TYPE:
								StorageDllList[I].DllCaptionID = RDesc.CaptionID;
								StorageDllList[I].DllCaption = "";
								StorageDllList[I].DllPath = Marshal.PtrToStringUni(RDesc.pDllPath);
								StorageDllList[I].Visible = false;
								break;
							default: break;
						}
					}
					
					Marshal.FreeBSTR(RDesc.pDllPath);
				}

				// Runs only after a successful count; it loads each module in turn to fill
				// captions and the device trees, then sorts.
				FillDllDesc(DllType);
			}
		}


		// Заполнение описаний
		public unsafe static void FillDllDesc(Byte DllType)
		{
			Int32 I, J, K, M, N, Count;
			String DllFilePath = "";
			String DllFileName;
			IntPtr pStr;

			// Shared template for every BSTR description buffer allocated in this method.
			String Str = cConst.MAX_STRING;
			// SDDesc, IDesc and IDesc40 are reused for every device, section and item. Each
			// successful call overwrites the fields that are then copied into the tree, and a
			// failed call leaves that tree entry at its defaults instead of picking up values left
			// from an earlier call.
			SUPPORT_DEVICE_DESCRIPTION SDDesc = new SUPPORT_DEVICE_DESCRIPTION();
			ITEM_DESC IDesc = new ITEM_DESC();
			ITEM_DESC_40 IDesc40 = new ITEM_DESC_40();

			// Count comes from the list built by FillDllList, so that method has to run first for
			// the same DllType; a null list here throws.
			switch (DllType) { 
				case cGroup.DEVICE_TYPE: Count = (Int32)DeviceDllList.Length;
					break;
				case cGroup.PROTOCOL_TYPE: Count = (Int32)ProtocolDllList.Length;
					break;
				case cGroup.COMMCHAN_TYPE: Count = (Int32)CommDllList.Length;
					break;
				case cGroup.STORAGE_TYPE: Count = (Int32)StorageDllList.Length;
					break;
				default: Count = 0;
					break;						
			}

			for (I = 0; I < Count; I++) {
				switch (DllType) { 
					case cGroup.DEVICE_TYPE:
                        // Visible is cleared before loading, so an entry stays hidden unless its
                        // module loads and, for devices, GetDeviceDescription succeeds.
                        DeviceDllList[I].Visible = false;
                        DllFilePath = DeviceDllList[I].ModulePath;
                        break;
                    case cGroup.PROTOCOL_TYPE:
						ProtocolDllList[I].Visible = false;
						DllFilePath = ProtocolDllList[I].DllPath;
						break;
					case cGroup.COMMCHAN_TYPE:
						CommDllList[I].Visible = false;
						DllFilePath = CommDllList[I].DllPath;
						break;
					case cGroup.STORAGE_TYPE:
						StorageDllList[I].Visible = false;
						DllFilePath = StorageDllList[I].DllPath;
						break;
					default: break;
				}
				
				DllFileName = cMain.GetDllNameFromPath(DllFilePath);
				
				// Language strings for the module must be set before LoadDll so that captions read
				// right after loading come from that module.
				if (LoadModuleLanguage(DllType, DllFileName)) {
					// LoadDll receives the full path as a BSTR that is freed right after the call,
					// whatever the result.
					pStr = Marshal.StringToBSTR(DllFilePath);
					Int32 Error = LoadDll(DllType, cGroup.MAIN_DLL, pStr);
					Marshal.FreeBSTR(pStr);
						
					if (Error == cError.OK) {
						switch (DllType) { 
							case cGroup.DEVICE_TYPE:
								// K and M are reused here as outputs: K the device-family caption
								// ID, M the number of supported devices. Both are overwritten
								// again further down.
								K = -1;
								M = 0;
								if (GetDeviceDescription(&K, &M) == cError.OK) {
                                    DeviceDllList[I].Visible = true;
                                    // DevCaption comes from the caption ID the module just
                                    // reported, and DllCaption from the ID stored by FillDllList.
                                    // Both are looked up while this module is loaded, which is why
                                    // GetCaption runs before FreeDll.
                                    DeviceDllList[I].DevCaption = GetCaption(DllType, cGroup.MAIN_DLL, K);
                                    DeviceDllList[I].DllCaption = GetCaption(DllType, cGroup.MAIN_DLL, DeviceDllList[I].DllCaptionID);
                                    DeviceDllList[I].ModulePath = DllFilePath;
                                    DeviceDllList[I].ModuleName = cMain.GetDllNameFromPath(DllFilePath);

                                    // The newer entry point is tried first; the older one only
                                    // supplies the device type without a scope description.
                                    if (CheckFunction(cGroup.DEVICE_TYPE, cGroup.MAIN_DLL, Marshal.StringToBSTR("GetDeviceDllInfo41")) == cError.OK)
                                    {
                                        byte TempV = 0;
                                        DEVICE_DLL_INFO_PARAMS devDllInfoPars = new DEVICE_DLL_INFO_PARAMS();
                                        devDllInfoPars.ScopDescription = Marshal.StringToBSTR(Str);
                                        // The 255 matches DeviceDllInfo_ReservBytesN.
                                        // ScopDescription is a BSTR of MAX_STRING length for the
                                        // native side to fill, and it is freed whether or not the
                                        // call succeeds.
                                        devDllInfoPars.Reserv = new byte[255];
                                        if (GetDeviceDllInfo41(&TempV, ref devDllInfoPars) == 0)
                                        {
                                            // Only values 0 to 2 are taken as DeviceType; anything
                                            // else keeps the OTHER_DEVICE set in FillDllList.
                                            if (TempV < 3)
                                                DeviceDllList[I].DevType = (DeviceType)TempV;
                                            DeviceDllList[I].ScopDescription = Marshal.PtrToStringUni(devDllInfoPars.ScopDescription);
                                        }
                                        Marshal.FreeBSTR(devDllInfoPars.ScopDescription);
                                    }
                                    else
                                        if (CheckFunction(cGroup.DEVICE_TYPE, cGroup.MAIN_DLL, Marshal.StringToBSTR("GetDeviceDllInfo")) == cError.OK)
                                    {
                                        byte TempV = 0;
                                        if ((GetDeviceDllInfo(&TempV) == cError.OK) && (TempV < 3))
                                            DeviceDllList[I].DevType = (DeviceType)TempV;
                                    }

                                    // M here still holds the supported-device count returned by
                                    // GetDeviceDescription.
                                    DeviceDllList[I].Device = new TREE_DEVICE_DESC[M];
									// Every slot of Device gets neutral values first, so a
									// supported device whose description fails is left invisible
									// with a non-null, zero-length Section array.
									for (J = 0; J < DeviceDllList[I].Device.Length; J++) {
                                        DeviceDllList[I].Device[J].Visible = false;
                                        DeviceDllList[I].Device[J].Caption = "";
                                        DeviceDllList[I].Device[J].ID = -1;
                                        DeviceDllList[I].Device[J].Desc = "";
                                        DeviceDllList[I].Device[J].Section = new TREE_SECTION_DESC[0];

										SDDesc.CaptionID = -1;
										SDDesc.DeviceID = -1;
										SDDesc.Description = Marshal.StringToBSTR(Str);
										if (GetSupportDeviceDescription(J, &SDDesc) == cError.OK) {
											DeviceDllList[I].Device[J].Visible = true;
											DeviceDllList[I].Device[J].Caption = GetCaption(DllType, cGroup.MAIN_DLL, SDDesc.CaptionID);
											// ID is the device ID reported by the module. This
											// value, not the index J, is what later describer
											// calls such as DeviceGetItemsCount receive.
											DeviceDllList[I].Device[J].ID = SDDesc.DeviceID;
											DeviceDllList[I].Device[J].Desc = Marshal.PtrToStringUni(SDDesc.Description);
											// Six sections per device, indexed by the section type
											// passed as a byte to DeviceGetItemsCount.
											DeviceDllList[I].Device[J].Section = new TREE_SECTION_DESC[6];
											// When GetItemDescription40 is missing, section 5 is
											// left empty and the older call is used for the rest,
											// since only the 40 variant reports a per-item section
											// type.
											bool F = CheckFunction(	cGroup.DEVICE_TYPE, cGroup.MAIN_DLL,
																	Marshal.StringToBSTR("GetItemDescription40")) == cError.OK;
											// Example: with F false, sections 0 to 4 use
											// DeviceGetItemDescription and section 5 stays empty;
											// with F true, all six sections use
											// GetItemDescription40.
											for (K = 0; K < DeviceDllList[I].Device[J].Section.Length; K++) {
												if (!F && K == 5)
													DeviceDllList[I].Device[J].Section[K].Item = new TREE_ITEM_DESC[0];
												else {
													// M is reset because it is reused as the item-count
													// output for each section.
													M = 0;
													// A failed count gives the section an empty Item
													// array, so the tree builders always see a non-null
													// array.
													if (DeviceGetItemsCount(DeviceDllList[I].Device[J].ID, (byte)K, &M) == cError.OK) {
														DeviceDllList[I].Device[J].Section[K].Item = new TREE_ITEM_DESC[M];
														// An item slot keeps its default values, including
														// Visible false, when its description call fails, so
														// FillSectionTree skips it.
														for (N = 0; N < DeviceDllList[I].Device[J].Section[K].Item.Length; N++) {
															if (F) {
																if (GetItemDescription40(	DeviceDllList[I].Device[J].ID,
																						(byte)K, N, &IDesc40) == cError.OK) {
                                                                    // The byte flag counts as visible only when it is
                                                                    // exactly 1; any other value hides the item.
                                                                    DeviceDllList[I].Device[J].Section[K].Item[N].Visible = IDesc40.Visible == 1 ? true : false;
                                                                    DeviceDllList[I].Device[J].Section[K].Item[N].ParentID = IDesc40.ParentID;
                                                                    DeviceDllList[I].Device[J].Section[K].Item[N].ID = IDesc40.ID;
                                                                    DeviceDllList[I].Device[J].Section[K].Item[N].ItemType = IDesc40.ItemType;
                                                                    DeviceDllList[I].Device[J].Section[K].Item[N].Caption = GetCaption(cGroup.DEVICE_TYPE, cGroup.MAIN_DLL, IDesc40.CaptionID);
                                                                    DeviceDllList[I].Device[J].Section[K].Item[N].SectionType = IDesc40.SectionType;
                                                                }
                                                            } else {
																if (DeviceGetItemDescription(	DeviceDllList[I].Device[J].ID,
																								(byte)K, N, &IDesc) == cError.OK) {
                                                                    DeviceDllList[I].Device[J].Section[K].Item[N].Visible = IDesc.Visible == 1 ? true : false;
                                                                    DeviceDllList[I].Device[J].Section[K].Item[N].ParentID = IDesc.ParentID;
                                                                    DeviceDllList[I].Device[J].Section[K].Item[N].ID = IDesc.ID;
                                                                    DeviceDllList[I].Device[J].Section[K].Item[N].ItemType = IDesc.ItemType;
                                                                    DeviceDllList[I].Device[J].Section[K].Item[N].Caption = GetCaption(cGroup.DEVICE_TYPE, cGroup.MAIN_DLL, IDesc.CaptionID);
                                                                    // The older description has no section type, so the
                                                                    // section index itself is stored.
                                                                    DeviceDllList[I].Device[J].Section[K].Item[N].SectionType = (Byte)K;
                                                                }
															}
														}
													} else
                                                        DeviceDllList[I].Device[J].Section[K].Item = new TREE_ITEM_DESC[0];
												}
											}
										}
											
										// Freed whether or not GetSupportDeviceDescription
										// succeeded, since the buffer was allocated before the
										// call.
										Marshal.FreeBSTR(SDDesc.Description);
									}
								}
								break;
							case cGroup.PROTOCOL_TYPE:
								// Non-device modules count as visible once LoadDll succeeds. The
								// caption ID from FillDllList is resolved while this module's
								// language strings are set.
								ProtocolDllList[I].Visible = true;
								ProtocolDllList[I].DllCaption = GetCaption(	DllType, cGroup.MAIN_DLL,
																			ProtocolDllList[I].DllCaptionID);
								break;
							case cGroup.COMMCHAN_TYPE:
								CommDllList[I].Visible = true;
								CommDllList[I].DllCaption = GetCaption(DllType, cGroup.MAIN_DLL, CommDllList[I].DllCaptionID);
								break;
							case cGroup.STORAGE_TYPE:
								StorageDllList[I].Visible = true;
								StorageDllList[I].DllCaption = GetCaption(DllType, cGroup.MAIN_DLL, StorageDllList[I].DllCaptionID);
								break;
							default: break;
						}
							
						// Each module is released right after reading, so only one main module of
						// a type is loaded at a time while listing.
						FreeDll(DllType, cGroup.MAIN_DLL);
					}
				}
			}

			// Sorting runs even when no module loaded, so the list order always follows the
			// captions.
			SortDllList(DllType);
		}


		// Сортировка
		public static void SortDllList(Byte DllType)
		{
			Int32 I, J, K, M, Count, R;
			Boolean F = true;
			DEV_DLL_DESC _DevDLLList;
			DLL_DESC _DLLList;

			// Only the list for DllType is sorted; an unknown type gives Count zero, and the loop
			// makes one empty pass.
			switch (DllType) { 
				case cGroup.DEVICE_TYPE: Count = (Int32)DeviceDllList.Length;
					break;
				case cGroup.PROTOCOL_TYPE: Count = (Int32)ProtocolDllList.Length;
					break;
				case cGroup.COMMCHAN_TYPE: Count = (Int32)CommDllList.Length;
					break;
				case cGroup.STORAGE_TYPE: Count = (Int32)StorageDllList.Length;
					break;
				default: Count = 0;
					break;
				}

			// F stays true only while a pass still swapped something; an empty or one-element list
			// ends after one pass.
			while (F) {
				F = false;
				for (I = 1; I < Count; I++) {
					switch (DllType) { 
						case cGroup.DEVICE_TYPE:
							R = String.CompareOrdinal(DeviceDllList[I - 1].DevCaption, DeviceDllList[I].DevCaption);
							if (R > 0) {
								_DevDLLList.Visible = DeviceDllList[I].Visible;
								_DevDLLList.DevCaption = DeviceDllList[I].DevCaption;
								_DevDLLList.DllCaption = DeviceDllList[I].DllCaption;
								_DevDLLList.DllCaptionID = DeviceDllList[I].DllCaptionID;
								_DevDLLList.ModulePath = DeviceDllList[I].ModulePath;
								_DevDLLList.ModuleName = DeviceDllList[I].ModuleName;
								_DevDLLList.DevType = DeviceDllList[I].DevType;
								_DevDLLList.ScopDescription = DeviceDllList[I].ScopDescription;
								// Device entries are deep-copied field by field into fresh arrays
								// instead of swapping references, so after a swap the two entries
								// never share arrays.
								_DevDLLList.Device = new TREE_DEVICE_DESC[DeviceDllList[I].Device.Length];
								for (J = 0; J < DeviceDllList[I].Device.Length; J++) {
									_DevDLLList.Device[J].Visible = DeviceDllList[I].Device[J].Visible;
									_DevDLLList.Device[J].Caption = DeviceDllList[I].Device[J].Caption;
									_DevDLLList.Device[J].ID = DeviceDllList[I].Device[J].ID;
									_DevDLLList.Device[J].Desc = DeviceDllList[I].Device[J].Desc;									
									_DevDLLList.Device[J].Section = new TREE_SECTION_DESC[DeviceDllList[I].Device[J].Section.Length];
									for (K = 0; K < DeviceDllList[I].Device[J].Section.Length; K++) {
										_DevDLLList.Device[J].Section[K].Item = new TREE_ITEM_DESC[DeviceDllList[I].Device[J].Section[K].Item.Length];
										for (M = 0; M < DeviceDllList[I].Device[J].Section[K].Item.Length; M++) {
											_DevDLLList.Device[J].Section[K].Item[M].Visible = DeviceDllList[I].Device[J].Section[K].Item[M].Visible;
											_DevDLLList.Device[J].Section[K].Item[M].ParentID = DeviceDllList[I].Device[J].Section[K].Item[M].ParentID;
											_DevDLLList.Device[J].Section[K].Item[M].ID = DeviceDllList[I].Device[J].Section[K].Item[M].ID;
											_DevDLLList.Device[J].Section[K].Item[M].ItemType = DeviceDllList[I].Device[J].Section[K].Item[M].ItemType;
											_DevDLLList.Device[J].Section[K].Item[M].Caption = DeviceDllList[I].Device[J].Section[K].Item[M].Caption;
											_DevDLLList.Device[J].Section[K].Item[M].SectionType = DeviceDllList[I].Device[J].Section[K].Item[M].SectionType;
										}
									}
								}

								DeviceDllList[I].Visible = DeviceDllList[I - 1].Visible;
								DeviceDllList[I].DevCaption = DeviceDllList[I - 1].DevCaption;
								DeviceDllList[I].DllCaption = DeviceDllList[I - 1].DllCaption;
								DeviceDllList[I].DllCaptionID = DeviceDllList[I - 1].DllCaptionID;
								DeviceDllList[I].ModulePath = DeviceDllList[I - 1].ModulePath;
								DeviceDllList[I].ModuleName = DeviceDllList[I - 1].ModuleName;
								DeviceDllList[I].DevType = DeviceDllList[I - 1].DevType;
								DeviceDllList[I].ScopDescription = DeviceDllList[I - 1].ScopDescription;
								DeviceDllList[I].Device = new TREE_DEVICE_DESC[DeviceDllList[I - 1].Device.Length];
								for (J = 0; J < DeviceDllList[I - 1].Device.Length; J++) {
									DeviceDllList[I].Device[J].Visible = DeviceDllList[I - 1].Device[J].Visible;
									DeviceDllList[I].Device[J].Caption = DeviceDllList[I - 1].Device[J].Caption;
									DeviceDllList[I].Device[J].ID = DeviceDllList[I - 1].Device[J].ID;
									DeviceDllList[I].Device[J].Desc = DeviceDllList[I - 1].Device[J].Desc;
									DeviceDllList[I].Device[J].Section = new TREE_SECTION_DESC[DeviceDllList[I - 1].Device[J].Section.Length];
									for (K = 0; K < DeviceDllList[I - 1].Device[J].Section.Length; K++) {
										DeviceDllList[I].Device[J].Section[K].Item = new TREE_ITEM_DESC[DeviceDllList[I - 1].Device[J].Section[K].Item.Length];
										for (M = 0; M < DeviceDllList[I - 1].Device[J].Section[K].Item.Length; M++) {
											DeviceDllList[I].Device[J].Section[K].Item[M].Visible = DeviceDllList[I - 1].Device[J].Section[K].Item[M].Visible;
											DeviceDllList[I].Device[J].Section[K].Item[M].ParentID = DeviceDllList[I - 1].Device[J].Section[K].Item[M].ParentID;
											DeviceDllList[I].Device[J].Section[K].Item[M].ID = DeviceDllList[I - 1].Device[J].Section[K].Item[M].ID;
											DeviceDllList[I].Device[J].Section[K].Item[M].ItemType = DeviceDllList[I - 1].Device[J].Section[K].Item[M].ItemType;
											DeviceDllList[I].Device[J].Section[K].Item[M].Caption = DeviceDllList[I - 1].Device[J].Section[K].Item[M].Caption;
											DeviceDllList[I].Device[J].Section[K].Item[M].SectionType = DeviceDllList[I - 1].Device[J].Section[K].Item[M].SectionType;
										}
									}
								}

								DeviceDllList[I - 1].Visible = _DevDLLList.Visible;
								DeviceDllList[I - 1].DevCaption = _DevDLLList.DevCaption;
								DeviceDllList[I - 1].DllCaption = _DevDLLList.DllCaption;
								DeviceDllList[I - 1].DllCaptionID = _DevDLLList.DllCaptionID;
								DeviceDllList[I - 1].ModulePath = _DevDLLList.ModulePath;
								DeviceDllList[I - 1].ModuleName = _DevDLLList.ModuleName;
								DeviceDllList[I - 1].DevType = _DevDLLList.DevType;
								DeviceDllList[I - 1].ScopDescription = _DevDLLList.ScopDescription;
								DeviceDllList[I - 1].Device = new TREE_DEVICE_DESC[_DevDLLList.Device.Length];
								for (J = 0; J < _DevDLLList.Device.Length; J++) {
									DeviceDllList[I - 1].Device[J].Visible = _DevDLLList.Device[J].Visible;
									DeviceDllList[I - 1].Device[J].Caption = _DevDLLList.Device[J].Caption;
									DeviceDllList[I - 1].Device[J].ID = _DevDLLList.Device[J].ID;
									DeviceDllList[I - 1].Device[J].Desc = _DevDLLList.Device[J].Desc;
									DeviceDllList[I - 1].Device[J].Section = new TREE_SECTION_DESC[_DevDLLList.Device[J].Section.Length];
									for (K = 0; K < _DevDLLList.Device[J].Section.Length; K++) {
										DeviceDllList[I - 1].Device[J].Section[K].Item = new TREE_ITEM_DESC[_DevDLLList.Device[J].Section[K].Item.Length];
										for (M = 0; M < _DevDLLList.Device[J].Section[K].Item.Length; M++) {
											DeviceDllList[I - 1].Device[J].Section[K].Item[M].Visible = _DevDLLList.Device[J].Section[K].Item[M].Visible;
											DeviceDllList[I - 1].Device[J].Section[K].Item[M].ParentID = _DevDLLList.Device[J].Section[K].Item[M].ParentID;
											DeviceDllList[I - 1].Device[J].Section[K].Item[M].ID = _DevDLLList.Device[J].Section[K].Item[M].ID;
											DeviceDllList[I - 1].Device[J].Section[K].Item[M].ItemType = _DevDLLList.Device[J].Section[K].Item[M].ItemType;
											DeviceDllList[I - 1].Device[J].Section[K].Item[M].Caption = _DevDLLList.Device[J].Section[K].Item[M].Caption;
											DeviceDllList[I - 1].Device[J].Section[K].Item[M].SectionType = _DevDLLList.Device[J].Section[K].Item[M].SectionType;
										}
									}
								}

								F = true;
							}
							break;
						case cGroup.PROTOCOL_TYPE:
							// The other list types sort by DllCaption and swap their four fields
							// through _DLLList; a field added to DLL_DESC needs the same treatment
							// here.
							R = String.CompareOrdinal(ProtocolDllList[I - 1].DllCaption, ProtocolDllList[I].DllCaption);
							if (R > 0) {
								_DLLList.Visible = ProtocolDllList[I].Visible;
								_DLLList.DllCaption = ProtocolDllList[I].DllCaption;
								_DLLList.DllCaptionID = ProtocolDllList[I].DllCaptionID;
								_DLLList.DllPath = ProtocolDllList[I].DllPath;

								ProtocolDllList[I].Visible = ProtocolDllList[I - 1].Visible;
								ProtocolDllList[I].DllCaption = ProtocolDllList[I - 1].DllCaption;
								ProtocolDllList[I].DllCaptionID = ProtocolDllList[I - 1].DllCaptionID;
								ProtocolDllList[I].DllPath = ProtocolDllList[I - 1].DllPath;

								ProtocolDllList[I - 1].Visible = _DLLList.Visible;
								ProtocolDllList[I - 1].DllCaption = _DLLList.DllCaption;
								ProtocolDllList[I - 1].DllCaptionID = _DLLList.DllCaptionID;
								ProtocolDllList[I - 1].DllPath = _DLLList.DllPath;

								F = true;
							}
							break;
						case cGroup.COMMCHAN_TYPE:
							R = String.CompareOrdinal(CommDllList[I - 1].DllCaption, CommDllList[I].DllCaption);
							if (R > 0) {
								_DLLList.Visible = CommDllList[I].Visible;
								_DLLList.DllCaption = CommDllList[I].DllCaption;
								_DLLList.DllCaptionID = CommDllList[I].DllCaptionID;
								_DLLList.DllPath = CommDllList[I].DllPath;

								CommDllList[I].Visible = CommDllList[I - 1].Visible;
								CommDllList[I].DllCaption = CommDllList[I - 1].DllCaption;
								CommDllList[I].DllCaptionID = CommDllList[I - 1].DllCaptionID;
								CommDllList[I].DllPath = CommDllList[I - 1].DllPath;

								CommDllList[I - 1].Visible = _DLLList.Visible;
								CommDllList[I - 1].DllCaption = _DLLList.DllCaption;
								CommDllList[I - 1].DllCaptionID = _DLLList.DllCaptionID;
								CommDllList[I - 1].DllPath = _DLLList.DllPath;

								F = true;
							}
							break;
						case cGroup.STORAGE_TYPE:
							R = String.CompareOrdinal(StorageDllList[I - 1].DllCaption, StorageDllList[I].DllCaption);
							if (R > 0) {
								_DLLList.Visible = StorageDllList[I].Visible;
								_DLLList.DllCaption = StorageDllList[I].DllCaption;
								_DLLList.DllCaptionID = StorageDllList[I].DllCaptionID;
								_DLLList.DllPath = StorageDllList[I].DllPath;

								StorageDllList[I].Visible = StorageDllList[I - 1].Visible;
								StorageDllList[I].DllCaption = StorageDllList[I - 1].DllCaption;
								StorageDllList[I].DllCaptionID = StorageDllList[I - 1].DllCaptionID;
								StorageDllList[I].DllPath = StorageDllList[I - 1].DllPath;

								StorageDllList[I - 1].Visible = _DLLList.Visible;
								StorageDllList[I - 1].DllCaption = _DLLList.DllCaption;
								StorageDllList[I - 1].DllCaptionID = _DLLList.DllCaptionID;
								StorageDllList[I - 1].DllPath = _DLLList.DllPath;

								F = true;
							}
							break;
						default: break;
					}
				}
			}
		}


		// Проверка наличия пути в списке допустимых
		public static Boolean CheckDllPath(String DllPath, DLL_DESC[] DllList)
		{
			// DllList must not be null; an empty list gives false. Paths are compared with
			// ordinal, case-sensitive string equality, so two spellings of the same file do not
			// match.
			Int32 Count = (Int32)DllList.Length;
			Boolean Exist = false;


			for (Int32 I = 0; I < Count; I++)
			{
				if (DllList[I].DllPath == DllPath)
				{
					Exist = true;
					break;
				}
			}

			return Exist;
		}


		// Загрузка активной dll
		public static Boolean LoadActiveDll(Byte DllType, String DllPath, Boolean ShowError)
		{
			Boolean Ret = false;
			String DllName;
			// An empty path becomes an empty module name, which LoadModuleLanguage refuses.
			// Nothing is then loaded, and the language error is shown when ShowError is set.
			if (DllPath != "")
			{
				DllName = cMain.GetDllNameFromPath(DllPath);
			}
			else
			{
				DllName = "";
			}

			if (LoadModuleLanguage(DllType, DllName))
			{
				IntPtr pStr = Marshal.StringToBSTR(DllPath);
				// The module goes into the MAIN_DLL slot of DllType, and the result is true only
				// when LoadDll returns cError.OK.
				Int32 Error = LoadDll(DllType, cGroup.MAIN_DLL, pStr);
				Marshal.FreeBSTR(pStr);
				
				if (Error == cError.OK) {
					Ret = true;

					// The callback has to be set again after each load because the new module
					// instance does not carry the previous setting.
					if (cMain.ExchangeMonitorActive) 
					{
						cSetting.SetExchangeMonitorCallBack(DllType, cMain.fMonitorCallBack);
					} else {
						cSetting.SetExchangeMonitorCallBack(DllType, null);
					}
				} else if (ShowError) {
					// The error text comes from GetError, which asks the native layer for the
					// description of the code.
					MessageBox.Show(	cSetting.GetError(Error), cConst.ERROR_CAPTION, MessageBoxButtons.OK,
										MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				}
			} else if (ShowError) {
				MessageBox.Show(cConst.LANGUAGE_LOAD_ERR_CAP, cConst.ERROR_CAPTION,
													MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}

			return Ret;
		}
		

		/// <summary>
		/// Installs DllPath as the device protocol and shows the error when that fails, so success
		/// also means the protocol is now set.
		/// </summary>
		public static Boolean CheckProtocolDll(String DllPath)
		{
			Int32 Error = 0;

			IntPtr pStr = Marshal.StringToBSTR(DllPath);
			Error = DeviceSetProtocol(pStr);
			Marshal.FreeBSTR(pStr);

			if (Error == cError.OK) {
				return true;
			} else {
				MessageBox.Show(cSetting.GetError(Error), cConst.ERROR_CAPTION,
												MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				return false;
			}
		}
		

		/// <summary>
		/// Protocol first, channel only if that succeeded; the returned code belongs to whichever
		/// step failed last.
		/// </summary>
		public static Int32 SetProtocolAndCommChan(Int32 ProtocolID, Int32 CommChanID, Boolean ShowMessage)
		{
			String ErrStr;
			Int32 Error = cError.OK;

			// The protocol path is found in two steps: cGroup.GetTypeDesctiptionByID maps
			// ProtocolID to a name, and cMain.GetDllPathByName maps that name to a module path.
			// The channel path below is found the same way.
			IntPtr pStr = Marshal.StringToBSTR(cMain.GetDllPathByName(cGroup.PROTOCOL_TYPE, cGroup.GetTypeDesctiptionByID(cGroup.Network.Protocol, ProtocolID)));
			Error = DeviceSetProtocol(pStr);
			Marshal.FreeBSTR(pStr);
			// When the protocol step fails, the channel is not set and the protocol's code is
			// returned; when both steps succeed, the result is cError.OK.
			if (Error == cError.OK) {
				pStr = Marshal.StringToBSTR(cMain.GetDllPathByName(cGroup.COMMCHAN_TYPE, cGroup.GetTypeDesctiptionByID(cGroup.Network.CommChan, CommChanID)));
				Error = DeviceSetCommunications(pStr);
				Marshal.FreeBSTR(pStr);
			}

			// The error text is built even when ShowMessage is false, but it is only shown when
			// ShowMessage is true.
			if (Error != cError.OK) {
				ErrStr = cSetting.GetError(Error);
				if (ShowMessage)
					MessageBox.Show(ErrStr, cConst.ERROR_CAPTION, MessageBoxButtons.OK,
							MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}
			
			return Error;
		}
		
		
		// Загрузка состояния сервера настроек из Dll
		public unsafe static Boolean GetDllSetting(Byte DllType, Byte DllKind, out Int32 Result)
		{
			UInt32 I;
			Boolean Ret = false;
			String Err;
			UInt32 SettingSize = 0;
			Byte[] SettingStruct = new Byte[0];
			
			// -10000 is what Result holds when DllType is not protocol, channel or storage,
			// because the method returns before any native call.
			Result = -10000;

			Err = cConst.MAX_STRING;

			if ((DllType != cGroup.PROTOCOL_TYPE) && (DllType != cGroup.COMMCHAN_TYPE) && (DllType != cGroup.STORAGE_TYPE))
				return false;

			// The target buffer is emptied before the call, so after a failure it is empty rather
			// than holding old data.
			switch (DllType)
			{
				// DllKind 0 selects the main settings object in cMain and 1 the additional one.
				// Any other DllKind clears nothing but still calls ExecuteSetting, whose result is
				// returned without being stored.
				case cGroup.PROTOCOL_TYPE:
					// Основные настройки протокола
					if (DllKind == 0)
					{
						cMain.ProtocolSetting.SettingSize = 0;
						cMain.ProtocolSetting.SettingStruct = new Byte[cMain.ProtocolSetting.SettingSize];
					// Дополнительные настройки протокола
					} else if (DllKind == 1) {
						cMain.AddProtocolSetting.SettingSize = 0;
						cMain.AddProtocolSetting.SettingStruct = new Byte[cMain.AddProtocolSetting.SettingSize];
					}
					break;
				case cGroup.COMMCHAN_TYPE:
					// Основные настройки канала связи
					if (DllKind == 0)
					{
						cMain.CommSetting.SettingSize = 0;
						cMain.CommSetting.SettingStruct = new Byte[cMain.CommSetting.SettingSize];
					// Дополнительные настройки канала связи
					} else if (DllKind == 1) {
						cMain.AddCommSetting.SettingSize = 0;
						cMain.AddCommSetting.SettingStruct = new Byte[cMain.AddCommSetting.SettingSize];
					}
					break;
				case cGroup.STORAGE_TYPE:
					// Основные настройки архива
					if (DllKind == 0)
					{
						cMain.StorageSetting.SettingSize = 0;
						cMain.StorageSetting.SettingStruct = new Byte[cMain.StorageSetting.SettingSize];
					// Дополнительные настройки архива
					} else if (DllKind == 1) {
						cMain.AddStorageSetting.SettingSize = 0;
						cMain.AddStorageSetting.SettingStruct = new Byte[cMain.AddStorageSetting.SettingSize];
					}
					break;
				default:
					break;
			}

			// The native side gets a fixed MAIN_MEMORY_SIZE buffer and reports the bytes actually
			// used, and only that many are copied out.
			SettingSize = cConst.MAIN_MEMORY_SIZE;
			SettingStruct = new Byte[SettingSize];
			// SESSION_LOAD is the action passed, and SettingSize is written back by the native
			// side.
			Result = ExecuteSetting(DllType, DllKind, cGroup.SESSION_LOAD, SettingStruct, &SettingSize);
			
			if (Result == cError.OK) {
				switch (DllType) { 
					case cGroup.PROTOCOL_TYPE:
						// Основные настройки протокола
						if (DllKind == 0) {
							// Only the first SettingSize bytes are copied. Example: with a
							// MAIN_MEMORY_SIZE buffer and 120 bytes reported, SettingStruct
							// becomes a new 120-byte array filled from bytes 0 to 119.
							cMain.ProtocolSetting.SettingSize = SettingSize;
							cMain.ProtocolSetting.SettingStruct = new Byte[cMain.ProtocolSetting.SettingSize];
							
							for (I = 0; I < cMain.ProtocolSetting.SettingSize; I++)
								cMain.ProtocolSetting.SettingStruct[I] = SettingStruct[I];
								
						// Дополнительные настройки протокола
						} else if (DllKind == 1) {
							cMain.AddProtocolSetting.SettingSize = SettingSize;
							cMain.AddProtocolSetting.SettingStruct = new Byte[cMain.AddProtocolSetting.SettingSize];
							
							for (I = 0; I < cMain.AddProtocolSetting.SettingSize; I++)
								cMain.AddProtocolSetting.SettingStruct[I] = SettingStruct[I];
						}
						break;
						
					case cGroup.COMMCHAN_TYPE:
						// Основные настройки канала связи
						if (DllKind == 0) {
							cMain.CommSetting.SettingSize = SettingSize;
							cMain.CommSetting.SettingStruct = new Byte[cMain.CommSetting.SettingSize];
							
							for (I = 0; I < cMain.CommSetting.SettingSize; I++)
								cMain.CommSetting.SettingStruct[I] = SettingStruct[I];
								
						// Дополнительные настройки канала связи
						} else if (DllKind == 1) {
							cMain.AddCommSetting.SettingSize = SettingSize;
							cMain.AddCommSetting.SettingStruct = new Byte[cMain.AddCommSetting.SettingSize];
							
							for (I = 0; I < cMain.AddCommSetting.SettingSize; I++)
								cMain.AddCommSetting.SettingStruct[I] = SettingStruct[I];
						}
						break;
						
					case cGroup.STORAGE_TYPE:
						// Основные настройки архива
						if (DllKind == 0) {
							cMain.StorageSetting.SettingSize = SettingSize;
							cMain.StorageSetting.SettingStruct = new Byte[cMain.StorageSetting.SettingSize];
							
							for (I = 0; I < cMain.StorageSetting.SettingSize; I++)
								cMain.StorageSetting.SettingStruct[I] = SettingStruct[I];
								
						// Дополнительные настройки архива
						} else if (DllKind == 1) {
							cMain.AddStorageSetting.SettingSize = SettingSize;
							cMain.AddStorageSetting.SettingStruct = new Byte[cMain.AddStorageSetting.SettingSize];
							
							for (I = 0; I < cMain.AddStorageSetting.SettingSize; I++)
								cMain.AddStorageSetting.SettingStruct[I] = SettingStruct[I];
						}
						break;
					default: break;
				}
			}
			Ret = Result == cError.OK ? true : false;
			return Ret;
		}
		
		
		// Загрузка/выгрузка выбранного устройства
		public static Boolean SetStorageDeviceDll(Byte ActionType)
		{
			// ACTION_LOAD needs cGroup.ActiveModule to point at a valid module and version;
			// otherwise false is returned and nothing is loaded.
			if (ActionType == cGroup.ACTION_LOAD)
			{
				if ((cGroup.ActiveModule.ModuleIdx >= 0) && (cGroup.ActiveModule.ModuleIdx < cSetting.DeviceDllList.Length))
				{
					if ((cGroup.ActiveModule.VersionIdx >= 0) && (cGroup.ActiveModule.VersionIdx < cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device.Length))
					{
						// The string is the module path, a '|', then the device ID from the list,
						// not the version index; for device ID 7 it ends in "|7".
						IntPtr pStr = Marshal.StringToBSTR(cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].ModulePath + "|"
																+ cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device[cGroup.ActiveModule.VersionIdx].ID);
						StorageLoadDevice(pStr);
						Marshal.FreeBSTR(pStr);
					} else
						return false;
				} else
					return false;
			// Выгрузка устройства
			} else if (ActionType == cGroup.ACTION_FREE) {
				// The result code of the storage load or free call does not affect the return
				// value; true only reports that a known action ran, with valid indexes for a load.
				StorageFreeDevice();
			} else
				return false;

			return true;
		}
		
		
		// Профверка состояния соединения
		public static unsafe Byte CheckConnection(Byte DllType)
		{
			String Err = "";
			Byte iRec = cGroup.NO_CONNECTED;

			// iRec keeps NO_CONNECTED unless the native side writes a state, and the error text is
			// fetched before the result is checked.
			Int32 Error = GetConnectionState(DllType, &iRec);
			Err = cSetting.GetError(Error);
			if (Error == cError.OK)
				return iRec;
			else {
				MessageBox.Show(Err, cConst.ERROR_CAPTION, MessageBoxButtons.OK,
														MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				// On failure the error is shown, and the value 2 is returned in place of a native
				// state.
				return (Byte)2;
			}
		}
		
		
		// Установка соединения
		public static Int32 SetConnection(Byte ActionType, Byte DllType, Boolean ShowOKMessage, Boolean ShowErrorMessage, IntPtr ParentHWND)
		{
			String ErrStr = "";
			Int32 Error = 0;

			// Any other ActionType returns 0 at once, with no native call and no message.
			if (ActionType == cGroup.ACTION_LOAD) {
				Error = ActivateConnection(DllType, ParentHWND);
			} else if (ActionType == cGroup.ACTION_FREE) { 
				Error = DeActivateConnection(DllType);
			} else
				return Error;
			
			// GetError gives REQ_OK_CAP for success, so the OK message shows that text when
			// ShowOKMessage is set.
			ErrStr = cSetting.GetError(Error);
			
			if (Error == cError.OK) {
				if (ShowOKMessage)
					MessageBox.Show(ErrStr, cConst.INFO_CAPTION, MessageBoxButtons.OK,
						MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
			} else {
				if (ShowErrorMessage)
					MessageBox.Show(ErrStr, cConst.ERROR_CAPTION, MessageBoxButtons.OK,
								MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}

			return Error;
		}
		
		// Загрузка сообщений на языке
		public static Boolean LoadAllStaticModuleLanguage()
		{
			Boolean Ret = false;

			// The three modules are set in the order main application, audit library, users
			// module. The chain stops at the first failure, which leaves the later modules unset.
			Ret = LoadModuleLanguage(cLanguage.MODULE_MAIN_TYPE, cConst.APLICATION);
			if (Ret)
				Ret = LoadModuleLanguage(cLanguage.MODULE_AUDIT_TYPE, cConst.AUDIT_LIB_FILE);
			if (Ret)
				Ret = LoadModuleLanguage(cLanguage.MODULE_USER_TYPE, USER_DLL_FILE);
				
			return Ret;
		}
		
		
		/// <summary>
		/// An empty name is refused before SetModuleName is called.
		/// </summary>
		public static Boolean LoadModuleLanguage(Byte ModuleType, String ModuleName)
		{
			return (ModuleName != "" && cLanguage.SetModuleName(ModuleType, ModuleName));
		}


		// Поиск в дереве по ID
		public static TreeNode FindTreeNodeByID(Int32 ID, TreeNode ParentNode)
		{
			Int32 I;
			TreeNode FindNode = null;
				
			if (ParentNode != null) {
				// Depth-first search in node order: each child is tested before its own subtree,
				// and the first match ends the whole search; ParentNode itself is never compared.
				// The number before the comma in the Tag is what is compared with ID, and for
				// nodes built by FillSectionTree that number is the item's index within its
				// section.
				for (I = 0; I < ParentNode.Nodes.Count; I++) {
					// A Tag without a comma makes IndexOf return -1 and Substring throw, so every
					// node under ParentNode needs a comma in its Tag.
					if (ID == Int32.Parse(ParentNode.Nodes[I].Tag.ToString().Substring(0, ParentNode.Nodes[I].Tag.ToString().IndexOf(",")))) {
						FindNode = ParentNode.Nodes[I];
						break;
					} else {
						FindNode = FindTreeNodeByID(ID, ParentNode.Nodes[I]);
						if (FindNode != null)		
							break;
					}
				}
			}
			return FindNode;
		}
		

		// Поиск в дереве по хэндлу
		public static TreeNode FindTreeNodeByHandle(Int32 Handle, TreeNode ParentNode)
		{
			Int32 I;
			TreeNode FindNode = null;
				
			if (ParentNode != null) {
				for (I = 0; I < ParentNode.Nodes.Count; I++) {
					// new IntPtr(Handle) widens the 32-bit value. Only a node whose window handle
					// equals it matches, searched in the same depth-first order as
					// FindTreeNodeByID.
					if (new IntPtr(Handle) == ParentNode.Nodes[I].Handle) {
						FindNode = ParentNode.Nodes[I];
						break;
					} else {
						FindNode = FindTreeNodeByHandle(Handle, ParentNode.Nodes[I]);
						if (FindNode != null)
							break;	
					}
				}
			}
			return FindNode;
		}
		
		
		// Поиск в дереве по имени
		public static TreeNode FindTreeNodeByPath(String NodePath, TreeNode ParentNode)
		{
			Int32 I;
			TreeNode FindNode = null;
				
			if (ParentNode != null) {
				for (I = 0; I < ParentNode.Nodes.Count; I++) {
					// FullPath joins node texts from the tree root with the TreeView's
					// PathSeparator, so NodePath must be built the same way, root text included.
					if (NodePath == ParentNode.Nodes[I].FullPath) {
						FindNode = ParentNode.Nodes[I];
						break;
					} else {
						FindNode = FindTreeNodeByPath(NodePath, ParentNode.Nodes[I]);
						if (FindNode != null)
							break;
					}
				}
			}
			return FindNode;
		}
		

		// Заполнение дерева устройств
		public static void FillDeviceTree(TreeView DeviceTree, Boolean FullFill)
		{
			Int32 I, J;
			TreeNode RootNode;

			// DeviceTree must already have a root node at index 0; its children are cleared and
			// rebuilt from DeviceDllList on every call.
			DeviceTree.CheckBoxes = false;

			DeviceTree.Nodes[0].Nodes.Clear();
			DeviceTree.Nodes[0].ImageIndex = cGroup.PROJECT_IMAGE_TYPE;
			DeviceTree.Nodes[0].SelectedImageIndex = cGroup.PROJECT_IMAGE_TYPE;
			DeviceTree.Nodes[0].Text = cConst.DEVICE_CAP;

			for (I = 0; I < DeviceDllList.Length; I++) {
				if (DeviceDllList[I].Visible) {
					RootNode = new TreeNode(DeviceDllList[I].DevCaption);
					
					RootNode.ImageIndex = cGroup.MODULE_IMAGE_TYPE;
					RootNode.SelectedImageIndex = cGroup.MODULE_IMAGE_TYPE;
					// The module tag is its plain index into DeviceDllList, with no comma, so
					// FindTreeNodeByID must not walk these nodes.
					RootNode.Tag = I.ToString();
					// With FullFill, every visible version is filled through FillVersionTree, and
					// a module with no visible version is left out. Without it, module nodes are
					// added with no children, even when they have no visible versions.
					if (FullFill) {
						for (J = 0; J < DeviceDllList[I].Device.Length; J++) {
							if (DeviceDllList[I].Device[J].Visible)
							{
								TreeNode ms = new TreeNode();
								// FillVersionTree is given an empty device name here, so the
								// version node text is just the version caption.
								FillVersionTree(I, J, ms, false, "");
								RootNode.Nodes.Add(ms);
							}
						}
						
						if (RootNode.Nodes.Count > 0)
							DeviceTree.Nodes[0].Nodes.Add(RootNode);
					} else
						DeviceTree.Nodes[0].Nodes.Add(RootNode);
				}
			}

			DeviceTree.Nodes[0].Expand();
		}
		
		
		// Заполнение дерева функциональности устройства
		public static void FillVersionTree(Int32 ModuleIdx, Int32 VersionIdx, TreeNode VersionNode, Boolean SessionItem, string deviceName = "")
		{
			// The wait cursor is set on entry and restored on exit; in between, every section of
			// the version is walked once.
			Cursor.Current = Cursors.WaitCursor;
			
			if (VersionNode != null) {
				// The node is reset first, so an out-of-range index leaves it empty with a null
				// Tag rather than still showing the previous version.
				VersionNode.Nodes.Clear();
				VersionNode.Text = "";
				VersionNode.Tag = null;

				if ((ModuleIdx >= 0) && (ModuleIdx < DeviceDllList.Length) && 
					(VersionIdx >= 0) && (VersionIdx < DeviceDllList[ModuleIdx].Device.Length)) {

					VersionNode.Tag = new cSetting.DeviceTreeMainNodeTag(ModuleIdx, VersionIdx);

					VersionNode.ImageIndex = cGroup.VERSION_IMAGE_TYPE;
					VersionNode.SelectedImageIndex = cGroup.VERSION_IMAGE_TYPE;
					VersionNode.Text = GetRootNodeCaption(ModuleIdx, VersionIdx, deviceName);

					TreeNode SectionNode;

					// Node order is fixed: the optional session node, then date-time and
					// information, which are always added, then communication functions, commands,
					// configuration, state, data and journal, each only when FillSectionTree added
					// at least one item.
					if (SessionItem) {
						SectionNode = new TreeNode(cConst.ITEM_SESS_CAP);
						SectionNode.ImageIndex = cGroup.SECTION_IMAGE_TYPE;
						SectionNode.SelectedImageIndex = cGroup.SECTION_IMAGE_TYPE;
						
						VersionNode.Nodes.Add(SectionNode);
					}

					SectionNode = new TreeNode(cConst.ITEM_DT_CAP);
					SectionNode.ImageIndex = cGroup.DATETIME_IMAGE_TYPE;
					SectionNode.SelectedImageIndex = cGroup.DATETIME_IMAGE_TYPE;
					VersionNode.Nodes.Add(SectionNode);

					SectionNode = new TreeNode(cConst.ITEM_INFO_CAP);
					SectionNode.ImageIndex = cGroup.INFO_IMAGE_TYPE;
					SectionNode.SelectedImageIndex = cGroup.INFO_IMAGE_TYPE;
					VersionNode.Nodes.Add(SectionNode);

					SectionNode = new TreeNode(cConst.ITEM_COMM_FUNCS);
					SectionNode.ImageIndex = cGroup.DEVICE_OTHER_IMAGE_TYPE;
					SectionNode.SelectedImageIndex = cGroup.DEVICE_OTHER_IMAGE_TYPE;

					// FillSectionTree fills SectionNode before the check, so the node already
					// holds its items when it is added.
					if (FillSectionTree(ModuleIdx, VersionIdx, cGroup.COMM_FUNC_SECT, SectionNode) > 0)
						VersionNode.Nodes.Add(SectionNode);

					SectionNode = new TreeNode(cConst.ITEM_COMMAND_CAP);
					SectionNode.ImageIndex = cGroup.COMMAND_IMAGE_TYPE;
					SectionNode.SelectedImageIndex = cGroup.COMMAND_IMAGE_TYPE;

					if (FillSectionTree(ModuleIdx, VersionIdx, cGroup.COMMAND_SECT, SectionNode) > 0) 
						VersionNode.Nodes.Add(SectionNode);

					SectionNode = new TreeNode(cConst.ITEM_CONFIG_CAP);
					SectionNode.ImageIndex = cGroup.CONFIG_IMAGE_TYPE;
					SectionNode.SelectedImageIndex = cGroup.CONFIG_IMAGE_TYPE;

					if (FillSectionTree(ModuleIdx, VersionIdx, cGroup.CONFIG_SECT, SectionNode) > 0)
						VersionNode.Nodes.Add(SectionNode);

					SectionNode = new TreeNode(cConst.ITEM_STATE_CAP);
					SectionNode.ImageIndex = cGroup.STATE_IMAGE_TYPE;
					SectionNode.SelectedImageIndex = cGroup.STATE_IMAGE_TYPE;

					if (FillSectionTree(ModuleIdx, VersionIdx, cGroup.STATE_SECT, SectionNode) > 0)
						VersionNode.Nodes.Add(SectionNode);

					SectionNode = new TreeNode(cConst.ITEM_DATA_CAP);
					SectionNode.ImageIndex = cGroup.DATA_IMAGE_TYPE;
					SectionNode.SelectedImageIndex = cGroup.DATA_IMAGE_TYPE;

					if (FillSectionTree(ModuleIdx, VersionIdx, cGroup.DATA_SECT, SectionNode) > 0)
						VersionNode.Nodes.Add(SectionNode);

					SectionNode = new TreeNode(cConst.ITEM_JOURNAL_CAP);
					SectionNode.ImageIndex = cGroup.JOURNAL_IMAGE_TYPE;
					SectionNode.SelectedImageIndex = cGroup.JOURNAL_IMAGE_TYPE;

					if (FillSectionTree(ModuleIdx, VersionIdx, cGroup.JOURNAL_SECT, SectionNode) > 0)
						VersionNode.Nodes.Add(SectionNode);

				}
			}

			Cursor.Current = Cursors.Default;
		}


		// Заполнение дерева разделов устройства
		public static Int32 FillSectionTree(	Int32 ModuleIdx, Int32 VersionIdx,
											Byte SectionIdx, TreeNode SectionNode)
		{
			Int32 I, Count = 0;
			TreeNode FindNode, TNode;
			Byte SType;

			if ((SectionNode != null) &&
				(ModuleIdx >= 0) && (ModuleIdx < DeviceDllList.Length) &&
				(VersionIdx >= 0) && (VersionIdx < DeviceDllList[ModuleIdx].Device.Length)) {
				// Items are visited in list order, and a child is placed under the node found by
				// its ParentID. When no such node exists yet, as for top-level items or a parent
				// that comes later in the list, the item goes directly under SectionNode.
				for (I = 0; I < DeviceDllList[ModuleIdx].Device[VersionIdx].Section[SectionIdx].Item.Length; I++) {
						if (DeviceDllList[ModuleIdx].Device[VersionIdx].Section[SectionIdx].Item[I].Visible) {
						FindNode = FindTreeNodeByID(DeviceDllList[ModuleIdx].Device[VersionIdx].Section[SectionIdx].Item[I].ParentID, SectionNode);
						
						if (FindNode == null)
							FindNode = SectionNode;
							
						// Communication-function items take the icon of the section they belong
						// to; other sections use their own index.
						if (SectionIdx == cGroup.COMM_FUNC_SECT)
							SType = DeviceDllList[ModuleIdx].Device[VersionIdx].Section[SectionIdx].Item[I].SectionType;
						else
							SType = SectionIdx;

						// ITEM_TYPE entries get their section's item icon and any other type gets
						// the group icon; apart from that, the two branches build the node the
						// same way. An SType outside the six listed cases leaves the node's image
						// indexes at their defaults.
						if (DeviceDllList[ModuleIdx].Device[VersionIdx].Section[SectionIdx].Item[I].ItemType == cGroup.ITEM_TYPE) {	
							TNode = new TreeNode(DeviceDllList[ModuleIdx].Device[VersionIdx].Section[SectionIdx].Item[I].Caption);
								
							switch (SType) {
								case cGroup.COMMAND_SECT:
									TNode.ImageIndex = cGroup.COMMAND_ITEM_IMAGE_TYPE;
									TNode.SelectedImageIndex = cGroup.COMMAND_ITEM_IMAGE_TYPE;
									break;
								case cGroup.CONFIG_SECT:
									TNode.ImageIndex = cGroup.CONFIG_ITEM_IMAGE_TYPE;
									TNode.SelectedImageIndex = cGroup.CONFIG_ITEM_IMAGE_TYPE;
									break;
								case cGroup.STATE_SECT:
									TNode.ImageIndex = cGroup.STATE_ITEM_IMAGE_TYPE;
									TNode.SelectedImageIndex = cGroup.STATE_ITEM_IMAGE_TYPE;
									break;
								case cGroup.DATA_SECT:
									TNode.ImageIndex = cGroup.DATA_ITEM_IMAGE_TYPE;
									TNode.SelectedImageIndex = cGroup.DATA_ITEM_IMAGE_TYPE;
									break;
								case cGroup.JOURNAL_SECT:
									TNode.ImageIndex = cGroup.JOURNAL_ITEM_IMAGE_TYPE;
									TNode.SelectedImageIndex = cGroup.JOURNAL_ITEM_IMAGE_TYPE;
									break;
								case cGroup.COMM_FUNC_SECT:
									TNode.ImageIndex = cGroup.COMM_FUNC_ITEM_IMAGE_TYPE;
									TNode.SelectedImageIndex = cGroup.COMM_FUNC_ITEM_IMAGE_TYPE;
									break;
								}
							// Tag is "itemIndex,itemID".
							TNode.Tag = I + "," + DeviceDllList[ModuleIdx].Device[VersionIdx].Section[SectionIdx].Item[I].ID;
							
							FindNode.Nodes.Add(TNode);
						} else {
							TNode = new TreeNode(DeviceDllList[ModuleIdx].Device[VersionIdx].Section[SectionIdx].Item[I].Caption);

							switch (SType) {
								case cGroup.COMMAND_SECT:
									TNode.ImageIndex = cGroup.COMMAND_GROUP_IMAGE_TYPE;
									TNode.SelectedImageIndex = cGroup.COMMAND_GROUP_IMAGE_TYPE;
									break;
								case cGroup.CONFIG_SECT:
									TNode.ImageIndex = cGroup.CONFIG_GROUP_IMAGE_TYPE;
									TNode.SelectedImageIndex = cGroup.CONFIG_GROUP_IMAGE_TYPE;
									break;
								case cGroup.STATE_SECT:
									TNode.ImageIndex = cGroup.STATE_GROUP_IMAGE_TYPE;
									TNode.SelectedImageIndex = cGroup.STATE_GROUP_IMAGE_TYPE;
									break;
								case cGroup.DATA_SECT:
									TNode.ImageIndex = cGroup.DATA_GROUP_IMAGE_TYPE;
									TNode.SelectedImageIndex = cGroup.DATA_GROUP_IMAGE_TYPE;
									break;
								case cGroup.JOURNAL_SECT:
									TNode.ImageIndex = cGroup.JOURNAL_GROUP_IMAGE_TYPE;
									TNode.SelectedImageIndex = cGroup.JOURNAL_GROUP_IMAGE_TYPE;
									break;
								case cGroup.COMM_FUNC_SECT:
									TNode.ImageIndex = cGroup.COMM_FUNC_GROUP_IMAGE_TYPE;
									TNode.SelectedImageIndex = cGroup.COMM_FUNC_GROUP_IMAGE_TYPE;
									break;
							}
							TNode.Tag = I + "," + DeviceDllList[ModuleIdx].Device[VersionIdx].Section[SectionIdx].Item[I].ID;

							FindNode.Nodes.Add(TNode);
						}
						// Count includes only visible items, and the caller adds SectionNode only
						// when Count is above zero.
						Count++;
					}
				}
			}
			return Count;
		}


		public static string GetCommChanSettings(byte dllKind = 0)
		{
			ceCommChanDllSettings setting = new ceCommChanDllSettings();
			// Preallocated to 4096 characters so the native side has a buffer to write the
			// additional parameters into.
			setting.AddParameters = new string('\0', 4096);
			// Any nonzero result from CommGetSetting yields an empty string, which
			// SetCommChanSettings rejects because it splits into fewer than six fields.
			if (cSetting.CommGetSetting(dllKind, ref setting) != 0)
			{
				return "";
			}
			else
			{
				// Produces "port|baud|bytesize|parity|stopbits|flow|extra"; SetCommChanSettings
				// expects that same order.
				var settingString = setting.PortNumber + "|" +
					setting.BaudRate + "|" +
					setting.ByteSize + "|" +
					setting.Parity + "|" +
					setting.StopBits + "|" +
					setting.FlowControl + "|" +
					setting.AddParameters;

				// Example: port 3, baud 9600, byte size 8, parity 0, stop bits 1, flow 0 and empty
				// additional parameters give "3|9600|8|0|1|0|".
				return settingString;
			}
		}

		/// <summary>
		/// Parses the string built by GetCommChanSettings; it needs at least six fields, and
		/// Convert throws on non-numeric or out-of-range fields.
		/// </summary>
		public static bool SetCommChanSettings(string settingsString, byte dllKind = 0)
		{
			// The pattern [|] splits on every '|' and keeps empty fields, so "3||8" gives three
			// fields with an empty middle one, which Convert then rejects.
			Regex regex = new Regex(@"[|]");
			string[] settingStrings = regex.Split(settingsString);

			if (settingStrings.Length < 6)
				return false;

			ceCommChanDllSettings setting = new ceCommChanDllSettings();
			// Fields are read in the order GetCommChanSettings writes them: parity is field 3 and
			// stop bits field 4, although the struct declares StopBits before Parity.
			setting.PortNumber = Convert.ToByte(settingStrings[0]);
			setting.BaudRate = Convert.ToUInt32(settingStrings[1]);
			setting.ByteSize = Convert.ToByte(settingStrings[2]);
			setting.Parity = Convert.ToByte(settingStrings[3]);
			setting.StopBits = Convert.ToByte(settingStrings[4]);
			setting.FlowControl = Convert.ToByte(settingStrings[5]);

			string s = "";
			// Fields from the seventh on are joined again with '|', so additional parameters may
			// themselves contain the separator. With exactly six fields the last numeric field
			// becomes AddParameters.
			for (int i = 6; i < settingStrings.Length - 1; ++i)
				s += settingStrings[i] + "|";
			// Example: for "3|9600|8|0|1|0|a|b" the loop adds "a|" and this line adds "b", giving
			// "a|b"; for "3|9600|8|0|1|0|" the seventh field is empty, so AddParameters becomes
			// empty.
			s += settingStrings[settingStrings.Length - 1];

			setting.AddParameters = s;

			// A nonzero result from CommSetSetting means failure here; no message is shown, and
			// the caller only gets false.
			if (cSetting.CommSetSetting(dllKind, setting) != 0)
				return false;

			return true;
		}

        /// <summary>
        /// Device caption, followed by the device name in double single quotes when one is given;
        /// an invalid index gives an empty string.
        /// </summary>
        public static string GetRootNodeCaption(int moduleIdx, int versionIdx, string deviceName)
        {
            if (!CheckModuleIdxVersionIdx(moduleIdx, versionIdx))
                return "";

            // Example: caption "Type A" and device name "Unit 5" give "Type A  ''Unit 5''", with
            // two spaces before the quotes.
            string s = DeviceDllList[moduleIdx].Device[versionIdx].Caption;
            if (deviceName != "")
                s += "  ''" + deviceName + "''";

            return s;
        }

        public static bool CheckModuleIdxVersionIdx(int moduleIdx, int versionIdx)
        {
            // The null and length tests come before any element lookup, so a null DeviceDllList or
            // a null Device array returns false instead of throwing; a module with an empty Device
            // array is also rejected.
            if (moduleIdx < 0 || versionIdx < 0)
                return false;

            if (DeviceDllList == null || DeviceDllList.Length == 0)
                return false;

            if (moduleIdx >= (int)DeviceDllList.Length || DeviceDllList[moduleIdx].Device == null || DeviceDllList[moduleIdx].Device.Length == 0)
                return false;

            if (moduleIdx >= (int)DeviceDllList.Length || versionIdx >= (int)DeviceDllList[moduleIdx].Device.Length)
                return false;

            return true;
        }

        /// <summary>
        /// Checks the active module indexes in cGroup, not the arguments passed in.
        /// </summary>
        public static bool CheckObjectIndexDeviceIndex(int objectIndex, int deviceIndex)
        {
            // Each level, from Network.Objects down to the device array, is tested for null and
            // range, so false means ActiveModule does not point at an existing device.
            if (cGroup.Network.Objects == null)
                return false;

            if (cGroup.ActiveModule.ObjectIndex < 0
                || cGroup.ActiveModule.ObjectIndex >= cGroup.Network.Objects.Length)
                return false;

            if (cGroup.Network.Objects[cGroup.ActiveModule.ObjectIndex].Devices == null)
                return false;

            if (cGroup.ActiveModule.DeviceIndex < 0
                || cGroup.ActiveModule.DeviceIndex >= cGroup.Network.Objects[cGroup.ActiveModule.ObjectIndex].Devices.Length
                )

                return false;

            return true;
        }

        /// <summary>
        /// These two only forward to CommSendString and CommGetString, with the same buffer and
        /// pointer rules.
        /// </summary>
        public static unsafe int ExecuteCommSendString(byte[] pBuf, UInt32 length, UInt32* pSendCount)
        {
            return cSetting.CommSendString(pBuf, length, pSendCount);
        }

        public static unsafe int ExecuteCommGetString(byte[] pBuf, UInt32 length, UInt32* pReceiveCount)
        {
            return cSetting.CommGetString(pBuf, length, pReceiveCount);
		}


		/// <summary>
		/// Cache of path and hash pairs for the device folder: GetModulesHash clears and refills
		/// it, and GetDeviceLibHash reads it. It stays empty until FillDllList has run for the
		/// device type.
		/// </summary>
		private static List<FileHashData> DevicesHashData = new List<FileHashData>();

		/// <summary>
		/// Uppercase hexadecimal SHA-256 of the file, for example "AB01…" with 64 characters. Any
		/// I/O error gives an empty string.
		/// </summary>
		public static string GetFileHash(string filePath)
		{
			FileStream file = null;

			try
			{
				// The file is opened read-only, and the finally block closes it on both the
				// success and the error path, including when ComputeHash fails part way.
				file = new FileStream(filePath, FileMode.Open, FileAccess.Read);
				var hash = new SHA256Managed().ComputeHash(file);
				// BitConverter gives byte pairs separated by '-', for example "AB-01"; removing
				// the dashes and upper-casing gives "AB01".
				return BitConverter.ToString(hash).Replace("-", "").ToUpper();
			}
			catch (Exception)
			{
				return "";
			}
			finally
			{
				if (file != null)
				{
					file.Close();
					file.Dispose();
					file = null;
				}
			}
		}

		/// <summary>
		/// Device modules only; the hash cache is rebuilt from the files with the exact lowercase
		/// ".dll" extension in DeviceFolder.
		/// </summary>
		public static void GetModulesHash(byte dllType)
		{
			if (dllType != cGroup.DEVICE_TYPE)
				return;

			DevicesHashData.Clear();

			// GetFiles is not inside a try, so a missing or unreadable DeviceFolder throws out of
			// this method and out of FillDllList.
			DirectoryInfo d = new DirectoryInfo(cMain.DeviceFolder);
			FileInfo[] Files = d.GetFiles();

			foreach (FileInfo file in Files)
			{
				// The comparison is exact and case-sensitive, so a file ending in ".DLL" is not
				// hashed, and subfolders are not searched.
				if (file.Extension != ".dll")
					continue;

				// A file whose hash cannot be read is still recorded, with an empty hash.
				DevicesHashData.Add(new FileHashData(file.FullName, GetFileHash(file.FullName)));
			}
		}

		/// <summary>
		/// Matches the full path exactly as FileInfo.FullName gave it; returns an empty string when
		/// the path is not cached.
		/// </summary>
		public static string GetDeviceLibHash(string dllPath)
		{
			// Linear search in which the first entry with an equal path wins; nothing is
			// recomputed on a miss.
			foreach (FileHashData data in DevicesHashData)
			{
				if (data.FilePath == dllPath)
					return data.Hash;
			}

			return "";
		}

		/// <summary>
		/// A plain pair of strings; both default to empty when the constructor is called without
		/// arguments.
		/// </summary>
		public class FileHashData
		{
			public string FilePath;
			public string Hash;

			public FileHashData(string filePath = "", string hash = "")
			{
				this.FilePath = filePath;
				this.Hash = hash;
			}
		}


		/// <summary>
		/// Passed by address to AccessDialogBox. C# lays struct fields out in declaration order by
		/// default, so the sixteen bytes Result0 to Result15 follow the two Char pointers in that
		/// order.
		/// </summary>
		public unsafe struct ACCOUNT
		{
			public Byte UserType;
			public Char* UserName;
			public Char* UserPass;
			public Byte Result0;
			public Byte Result1;
			public Byte Result2;
			public Byte Result3;
			public Byte Result4;
			public Byte Result5;
			public Byte Result6;
			public Byte Result7;
			public Byte Result8;
			public Byte Result9;
			public Byte Result10;
			public Byte Result11;
			public Byte Result12;
			public Byte Result13;
			public Byte Result14;
			public Byte Result15;
		}

		/// <summary>
		/// Filled by GetDllDesc in FillDllList: CaptionID is reset to -1 before each call, and
		/// pDllPath must point at a writable BSTR supplied by the caller.
		/// </summary>
		public struct DESC
		{
			public Int32 CaptionID;
			public IntPtr pDllPath;
		}

		/// <summary>
		/// Read back after GetSupportDeviceDescription. Description is a caller-allocated BSTR
		/// buffer, while CaptionID and DeviceID are outputs that FillDllDesc presets to -1.
		/// </summary>
		public struct SUPPORT_DEVICE_DESCRIPTION
		{
			public Int32 CaptionID;
			public Int32 DeviceID;
			public IntPtr Description;
		}

		/// <summary>
		/// Members take the values 0 to 3 in declaration order.
		/// </summary>
		public enum MessageType
		{
			No,
			Ok,
			YesNo,
			N
		}

		/// <summary>
		/// Visible is a byte flag that FillDllDesc treats as true only when it equals 1.
		/// ITEM_DESC_40 below repeats these fields in the same order and adds SectionType at the
		/// end.
		/// </summary>
		public struct ITEM_DESC
		{
			public Byte Visible;
			public Int32 ParentID;
			public Int32 CaptionID;
			public Byte ItemType;
			public Int32 ID;
		};

		public struct ITEM_DESC_40
		{
			public Byte Visible;
			public Int32 ParentID;
			public Int32 CaptionID;
			public Byte ItemType;
			public Int32 ID;
			public Byte SectionType;
		}

		public struct AP_DESC
		{
			public Int32 CaptionID;
			public Int32 APID;
		}

		public struct AP_INFO
		{
			public Int32 DataID;
			public Int32 APID;
			public IntPtr MCNumber;
		}

		public struct COMMAND_VALUE_DESC
		{
			public Int32 CaptionID;
			public Int32 EditorID;
		}

		/// <summary>
		/// COMMAND_VALUE, EVENT_VALUE and REQ_VALUE all pair a VType and VSize with an IntPtr
		/// VBuffer, so the data bytes live outside the struct in memory the caller provides.
		/// </summary>
		public struct COMMAND_VALUE
		{
			public Int32 ValueID;
			public Byte VType;
			public UInt32 VSize;
			public IntPtr VBuffer;
		}

		/// <summary>
		/// EDITOR_DESC below has the same fields in the same order.
		/// </summary>
		public struct COMMAND_EDITOR_DESC
		{
			public Byte EditorType;
			public IntPtr Format;
			public IntPtr MinLimit;
			public IntPtr MaxLimit;
			public Int32 ItemCount;
		}

		public struct COMMAND_EDITOR_ITEM_DESC
		{
			public Int32 CaptionID;
			public IntPtr ValueBuffer;
		}

		public struct CONFIG_DESC
		{
			public Int32 GroupCount;
		}

		public struct CORRECTION
		{
			public DATETIME DT;
			public Int32 Difference;
		}

		public struct DATA_DESC
		{
			public Int32 MCCount;
			public Int32 TariffCount;
			public Byte EditType;
			public Byte ValType;
			public Byte PeriodType;
			public UInt16 PeriodCount;
		}

		public struct DATA_INFO
		{
			public Int32 DataID;
			public Byte ValType;
			public Byte PeriodType;
			public UInt16 PeriodCount;
		}

		/// <summary>
		/// DATETIME_EX adds a Season byte and DEV_DT a DayOfWeek after the same seven UInt16
		/// fields, so the three types share their first fields but are not interchangeable.
		/// </summary>
		public struct DATETIME
		{
			public UInt16 Year;
			public UInt16 Month;
			public UInt16 Day;
			public UInt16 Hour;
			public UInt16 Min;
			public UInt16 Sec;
			public UInt16 MSec;
		}

		public struct DATETIME_EX
		{
			public UInt16 Year;
			public UInt16 Month;
			public UInt16 Day;
			public UInt16 Hour;
			public UInt16 Min;
			public UInt16 Sec;
			public UInt16 MSec;
			public Byte Season;
		}

		public struct DEV_DT
		{
			public UInt16 Year;
			public UInt16 Month;
			public UInt16 Day;
			public UInt16 Hour;
			public UInt16 Min;
			public UInt16 Sec;
			public UInt16 MSec;
			public UInt16 DayOfWeek;
		}

		/// <summary>
		/// Both fields are raw pointers. DeviceSearchEx, DeviceConnectEx and the storage and print
		/// ExecuteDeviceInfo calls all pass this struct by address.
		/// </summary>
		public struct DEVICE_INFORMATION
		{
			public IntPtr Description;
			public IntPtr SerialNumber;
		}

		/// <summary>
		/// A managed-only record built by FillDllList and FillDllDesc and never passed to native
		/// code here. SortDllList copies each of its fields by name, so an added field also needs
		/// handling there.
		/// </summary>
		public struct DEV_DLL_DESC
		{
			public Boolean Visible;
			public String DevCaption;
			public Int32 DllCaptionID;
			public String DllCaption;
			public String ModulePath;
			public String ModuleName;
			public TREE_DEVICE_DESC[] Device;
            public DeviceType DevType;
            public String ScopDescription;
        }

		/// <summary>
		/// A managed-only entry for protocol, channel and storage modules: DllPath is what
		/// CheckDllPath compares, and DllCaption is the sort key.
		/// </summary>
		public struct DLL_DESC
		{
			public Boolean Visible;
			public String DllPath;
			public Int32 DllCaptionID;
			public String DllCaption;
		}

		public struct EDITOR_DESC
		{
			public Byte EditorType;
			public IntPtr Format;
			public IntPtr MinLimit;
			public IntPtr MaxLimit;
			public Int32 ItemCount;
		}

		public struct EDITOR_ITEM_DESC
		{
			public Int32 CaptionID;
			public IntPtr ValueBuffer;
		}

		public struct EVENT_VALUE
		{
			public Int32 ValueID;
			public Byte VType;
			public UInt32 VSize;
			public IntPtr VBuffer;
		}

		public struct EVENT_VALUE_DESC
		{
			public Int32 CaptionID;
			public Byte ViewerType;
			public IntPtr Format;
			public Int32 ItemCount;
		}

		public struct EVENT_VALUE_INT
		{
			public Int32 SourceID;
			public DATETIME EventDT;
			public Int32 ValueID;
			public Byte VType;
			public UInt32 VSize;
			public IntPtr VBuffer;
		}


		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct EXECUTE_CONFIG_MESSAGE
		{
			public Int32 ConfigID;
			public Int32 GroupID;
			public Int32 ParameterID;
			public Int32 ValueID;
			public Byte Type;
			public Int32 CaptionID;
			public Byte Result;
		}


		/// <summary>
		/// pMessages is a raw pointer to caller-provided EXECUTE_CONFIG_MESSAGE entries. The struct
		/// travels boxed through ExecuteValue41 and is copied back afterwards.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public unsafe struct EXECUTE_VALUE41_PARAMS
		{
			public EXECUTE_CONFIG_MESSAGE* pMessages;
			public Byte[] Reserv;
		}

		public struct FILE_DATA
		{
			public Int32 MCID;
			public Int32 TariffID;
			public UInt16 CYear;
			public Byte CMonth;
			public Byte CDay;
			public Byte CHour;
			public Byte CMin;
			public Byte CSec;
			public Byte CSeason;
			public UInt16 DYear;
			public Byte DMonth;
			public Byte DDay;
			public Byte DHour;
			public Byte DMin;
			public Byte DSec;
			public Byte DSeason;
			public Int32 State;
			public Double Value;
		}

		public struct GROUP_DESC
		{
			public Int32 CaptionID;
			public Int32 ParameterCount;
			public Int32 ValueCount;
		}

		public struct INFO_DESC
		{
			public Int32 InfoID;
			public Byte State;
			public IntPtr Desc;
		}

		public struct JOURNAL_SOURCE_DESC
		{
			public Int32 CaptionID;
			public Int32 SourceID;
		}

		public struct MC_DESC
		{
			public Int32 CaptionID;
			public Int32 MCID;
		}

		public struct MC_DEVICE
		{
			public Int32 DataID;
			public Int32 MCID;
			public UInt32 ID;
			public UInt32 NetAddr;
			public UInt32 Addr;
			public IntPtr pIdentifier;
		}

        /// <summary>
        /// ScopDescription must point at a writable BSTR and Reserv must be allocated before
        /// GetDeviceDllInfo41; FillDllDesc does both and frees the BSTR afterwards.
        /// </summary>
        public struct DEVICE_DLL_INFO_PARAMS
        {
            public IntPtr ScopDescription;
            public Byte[] Reserv;
        }

        public struct MC_INFO
		{
			public Int32 DataID;
			public Int32 MCID;
			public Int32 PQGroup;
			public Int32 PQType;
			public Int32 PQMSU;
		}

		public struct MESURING_PERIOD
		{
			public Int32 DataID;
			public Byte PeriodType;
			public UInt16 PeriodCount;
		}

		public struct PARAMETER_DESC
		{
			public Int32 CaptionID;
			public Byte ParamType;
		}

		/// <summary>
		/// Use7E1 is the only named field, and Reserv is sized by ProtocolDllInfo_ReservBytesN.
		/// </summary>
		public struct PROTOCOL_DLL_INFO_PARAMS
		{
			public Byte Use7E1;
			public Byte[] Reserv;
		}

		/// <summary>
		/// All fields are private, so managed code cannot read or set them; ExecuteValue41 only
		/// passes the struct through and copies it back.
		/// </summary>
		public struct REFRESH_VIEW
		{
			private Byte RefreshPage;
			private Byte RefreshBookmarksTree;
			private ITEM_DESC FocusedItemDesc;
			private Byte FocusedSectionType;
		}

		public struct REQ_DATA
		{
			public Int32 DataID;
			public Int32 MCID;
			public Int32 TariffID;
			public Int32 State;
			public Double Value;
			public DATETIME DT;
		}

		public struct REQ_DATA_EX
		{
			public Int32 DataID;
			public Int32 MCID;
			public Int32 TariffID;
			public DATETIME_EX CDT;
			public DATETIME_EX DDT;
			public Int32 State;
			public Double Value;
		}

		public struct REQ_VALUE
		{
			public Int32 ID;
			public Int32 GroupID;
			public Int32 ParameterID;
			public Int32 ValueID;
			public Byte VType;
			public UInt32 VSize;
			public Byte State;
			public IntPtr VBuffer;
		}

		/// <summary>
		/// The fields are private, as in REFRESH_VIEW, so the struct can only be handed to
		/// DeviceGetSeasonInfo by address.
		/// </summary>
		public struct SEASON_CHANGE_DT
		{
			private Byte SeasonType;
			private UInt16 Year;
			private UInt16 Month;
			private UInt16 Day;
			private UInt16 Hour;
			private UInt16 Min;
			private UInt16 Sec;
			private UInt16 MSec;
		}

		/// <summary>
		/// The addresses, the Identifier pointer, the user credentials and TimeOut travel by value
		/// in every session call. The three IntPtr fields point at memory the caller must keep
		/// alive during the call.
		/// </summary>
		public struct SESSION
		{
			public UInt32 sNetAddress;
			public UInt32 sAddress;
			public UInt32 dNetAddress;
			public UInt32 dAddress;
			public IntPtr Identifier;
			public Byte UserType;
			public IntPtr UserName;
			public IntPtr UserPass;
			public UInt32 TimeOut;
		}

		public struct STATE_GROUP_DESC
		{
			public Int32 CaptionID;
			public Int32 ParameterCount;
			public Int32 ValueCount;
		}

		/// <summary>
		/// Passed by value to the storage and print calls; pIdentifier is its only pointer field.
		/// </summary>
		public struct STORAGE_DEVICE
		{
			public IntPtr pIdentifier;
			public UInt32 dNetAddress;
			public UInt32 dAddress;
		}

		public struct STORAGE_TARIFF_DESC
		{
			public Int32 DataID;
			public Int32 TariffID;
		}

		public struct TARIFF_DESC
		{
			public Int32 CaptionID;
			public Int32 TariffID;
		}

		/// <summary>
		/// Device, section and item levels form the tree that FillVersionTree and FillSectionTree
		/// read: Section is indexed by section type and Item by item index.
		/// </summary>
		public struct TREE_DEVICE_DESC
		{
			public Boolean Visible;
			public String Caption;
			public Int32 ID;
			public String Desc;
			public TREE_SECTION_DESC[] Section;
		}

		/// <summary>
		/// SectionType is the ITEM_DESC_40 value when that entry point exists, and the section
		/// index otherwise. FillSectionTree uses it to pick icons for communication-function items.
		/// </summary>
		public struct TREE_ITEM_DESC
		{
			public Boolean Visible;
			public Int32 ParentID;
			public Int32 ID;
			public String Caption;
			public Byte ItemType;
			public Byte SectionType;
		}

		public struct TREE_SECTION_DESC
		{
			public TREE_ITEM_DESC[] Item;
		}

		public struct VIEWER_DESC
		{
			public Byte ViewerType;
			public IntPtr Format;
			public Int32 ItemCount;
		}


		/// <summary>
		/// The return value is marshaled as a four-byte integer; pTextDesc and pResDesc are passed
		/// as pointers, each with its length as a UInt32.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]
		public delegate Int32 ptrGetCaptionText(Byte ModuleType, Int32 CaptionID, IntPtr pTextDesc, UInt32 TextLength, IntPtr pResDesc, UInt32 ResLength);

		/// <summary>
		/// The module name and the package arrive as pointers, each with a length or size, together
		/// with the DllType, an Action byte and a DATETIME passed by value.
		/// </summary>
		public delegate Byte ptrMonitorCallBack(Byte DllType,
												IntPtr DllName, UInt32 DllNameLength, Byte Action, DATETIME DT,
												IntPtr PackagePtr, UInt32 PackageSize);

		/// <summary>
		/// Receives a UInt32 count and returns a Byte to the calling module.
		/// </summary>
		public delegate Byte ptrProcessCallBack(UInt32 ExecuteCount);

		/// <summary>
		/// Reserv must be allocated with SetSpecSettings_ReservBytesN bytes before the call.
		/// </summary>
		public unsafe struct COMMCHAN_SPECSETIINGS_PARAMS
		{
			public byte Use7E1;
			public byte[] Reserv;
		}

		/// <summary>
		/// Sequential layout with a Unicode string: the field order is the order the native side
		/// sees, and AddParameters is marshaled as a pointer to a null-terminated UTF-16 string.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct ceCommChanDllSettings
		{
			public byte PortNumber;
			public uint BaudRate;
			public byte ByteSize;
			public byte StopBits;
			public byte Parity;
			public byte FlowControl;

			[MarshalAs(UnmanagedType.LPWStr)]
			public String AddParameters;
		}
	}
}
