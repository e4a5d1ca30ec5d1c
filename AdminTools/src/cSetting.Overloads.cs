/*
 * Wrappers that let callers use ref, out and arrays with the pointer-taking setting entry points,
 * plus SetDllSetting, which hands cMain's stored settings to a loaded module. Each wrapper pins
 * its argument with fixed, calls the pointer form of the same name and returns that call's result
 * code unchanged. The pointer only lives for the duration of that inner call, so whatever the call
 * writes through it lands straight in the caller's variable. SetDllSetting chooses a setting blob
 * by module type and kind and passes it to ExecuteSetting with SESSION_SAVE.
 */
using System;
using System.Runtime.InteropServices;

namespace AdminTools
{
	/// <summary>
	/// The result codes the callbacks return, and the forms of the setting entry points that the
	/// callers use with ref, out or arrays: each passes on to its declaration.
	/// </summary>
	public partial class cSetting
	{
		/// <summary>
		/// Uses byte as its underlying type, so a RESULT value takes one byte wherever it is stored
		/// or returned.
		/// </summary>
		public enum RESULT : byte
		{
			OK = 0,
			INVALID_PARAMETER = 1
		}

		public enum eResult
		{
			mrOk = 0
		}

		/// <summary>
		/// Hands the settings kept in cMain for a protocol, comm channel or storage module (main or
		/// additional, DllKind 0 or 1) to the loaded module.
		/// </summary>
		public unsafe static Boolean SetDllSetting(Byte DllType, Byte DllKind)
		{
			cMain.DLL_SETTING Setting;

			// Only the protocol, comm channel and storage types have stored settings; any other
			// DllType, including the device type, returns false.
			switch (DllType)
			{
				case cGroup.PROTOCOL_TYPE:
					// Any DllKind other than 0 picks the additional setting, not only 1.
					Setting = DllKind == 0 ? cMain.ProtocolSetting : cMain.AddProtocolSetting;
					break;
				case cGroup.COMMCHAN_TYPE:
					Setting = DllKind == 0 ? cMain.CommSetting : cMain.AddCommSetting;
					break;
				case cGroup.STORAGE_TYPE:
					Setting = DllKind == 0 ? cMain.StorageSetting : cMain.AddStorageSetting;
					break;
				default:
					return false;
			}
			// A missing or zero-size blob returns false without calling the module;
			// LoadDllSettingFromNetwork never stores an empty one, but a setting that was never
			// loaded can still be empty.
			if (Setting.SettingStruct == null || Setting.SettingSize == 0)
				return false;

			// ExecuteSetting takes the size by address, so it gets a local copy; anything written
			// through that pointer changes only the local, never cMain's SettingSize.
			UInt32 SettingSize = Setting.SettingSize;
			// Only a result of exactly cError.OK counts as success; every module error code is
			// reported as false.
			return ExecuteSetting(DllType, DllKind, cGroup.SESSION_SAVE, Setting.SettingStruct, &SettingSize) == cError.OK;
		}

		public unsafe static Int32 DeviceGetConfigDesc(Int32 DeviceID, Int32 ConfigID, ref CONFIG_DESC pDesc)
		{
			// fixed pins the caller's structure while the pointer form runs, so the garbage
			// collector cannot move it and the call reads and writes the caller's own variable.
			fixed (CONFIG_DESC* ppDesc = &pDesc)
				return DeviceGetConfigDesc(DeviceID, ConfigID, ppDesc);
		}

		public unsafe static Int32 DeviceGetGroupDesc(Int32 DeviceID, Int32 ConfigID, Int32 GroupID, ref GROUP_DESC pDesc)
		{
			fixed (GROUP_DESC* ppDesc = &pDesc)
				return DeviceGetGroupDesc(DeviceID, ConfigID, GroupID, ppDesc);
		}

		public unsafe static Int32 DeviceGetParameterDesc(Int32 DeviceID, Int32 ConfigID, Int32 GroupID, Int32 ParameterID, ref PARAMETER_DESC pDesc)
		{
			fixed (PARAMETER_DESC* ppDesc = &pDesc)
				return DeviceGetParameterDesc(DeviceID, ConfigID, GroupID, ParameterID, ppDesc);
		}

		public unsafe static Int32 DeviceGetValueEditor(Int32 DeviceID, Int32 ConfigID, Int32 GroupID, Int32 ParameterID, Int32 ValueID, out Int32 pEditorID)
		{
			// An out parameter must be assigned before fixed can take its address, so it is set to
			// 0 first; if the call fails without writing, the caller reads 0.
			pEditorID = default(Int32);
			fixed (Int32* ppEditorID = &pEditorID)
				return DeviceGetValueEditor(DeviceID, ConfigID, GroupID, ParameterID, ValueID, ppEditorID);
		}

		public unsafe static Int32 DeviceGetParameterSubGroupIndex(Int32 DeviceID, Int32 ConfigID, Int32 GroupID, Int32 ParameterID, out Int32 SubGroupIndex)
		{
			SubGroupIndex = default(Int32);
			fixed (Int32* pSubGroupIndex = &SubGroupIndex)
				return DeviceGetParameterSubGroupIndex(DeviceID, ConfigID, GroupID, ParameterID, pSubGroupIndex);
		}

		public unsafe static Int32 DeviceGetValueDesc(Int32 DeviceID, Int32 ConfigID, Int32 GroupID, Int32 ValueID, out Int32 pCaptionID)
		{
			pCaptionID = default(Int32);
			fixed (Int32* ppCaptionID = &pCaptionID)
				return DeviceGetValueDesc(DeviceID, ConfigID, GroupID, ValueID, ppCaptionID);
		}

		public unsafe static Int32 DeviceGetViewerCount(Int32 DeviceID, Int32 StateID, out Int32 pCount)
		{
			pCount = default(Int32);
			fixed (Int32* ppCount = &pCount)
				return DeviceGetViewerCount(DeviceID, StateID, ppCount);
		}

		public unsafe static Int32 DeviceGetViewerDesc(Int32 DeviceID, Int32 StateID, Int32 ViewerID, ref VIEWER_DESC pDesc)
		{
			fixed (VIEWER_DESC* ppDesc = &pDesc)
				return DeviceGetViewerDesc(DeviceID, StateID, ViewerID, ppDesc);
		}

		public unsafe static Int32 DeviceGetViewerItemDesc(Int32 DeviceID, Int32 StateID, Int32 ViewerID, Int32 ItemID, out Int32 pCaptionID)
		{
			pCaptionID = default(Int32);
			fixed (Int32* ppCaptionID = &pCaptionID)
				return DeviceGetViewerItemDesc(DeviceID, StateID, ViewerID, ItemID, ppCaptionID);
		}

		public unsafe static Int32 DeviceGetStateGroupCount(Int32 DeviceID, Int32 StateID, out Int32 pCount)
		{
			pCount = default(Int32);
			fixed (Int32* ppCount = &pCount)
				return DeviceGetStateGroupCount(DeviceID, StateID, ppCount);
		}

		public unsafe static Int32 DeviceGetStateGroupDesc(Int32 DeviceID, Int32 StateID, Int32 GroupID, out STATE_GROUP_DESC pDesc)
		{
			// Zeroing the out structure means any field the call does not fill reads as zero or
			// null, never as leftover data.
			pDesc = default(STATE_GROUP_DESC);
			fixed (STATE_GROUP_DESC* ppDesc = &pDesc)
				return DeviceGetStateGroupDesc(DeviceID, StateID, GroupID, ppDesc);
		}

		public unsafe static Int32 DeviceGetStateParameterDesc(Int32 DeviceID, Int32 StateID, Int32 GroupID, Int32 ParameterID, out Int32 pCaptionID)
		{
			pCaptionID = default(Int32);
			fixed (Int32* ppCaptionID = &pCaptionID)
				return DeviceGetStateParameterDesc(DeviceID, StateID, GroupID, ParameterID, ppCaptionID);
		}

		public unsafe static Int32 DeviceGetStateValueViewer(Int32 DeviceID, Int32 StateID, Int32 GroupID, Int32 ParameterID, Int32 ValueID, out Int32 pViewerID)
		{
			pViewerID = default(Int32);
			fixed (Int32* ppViewerID = &pViewerID)
				return DeviceGetStateValueViewer(DeviceID, StateID, GroupID, ParameterID, ValueID, ppViewerID);
		}

		public unsafe static Int32 DeviceGetStateParameterSubGroupIndex(Int32 DeviceID, Int32 StateID, Int32 GroupID, Int32 ParameterID, out Int32 SubGroupIndex)
		{
			SubGroupIndex = default(Int32);
			fixed (Int32* pSubGroupIndex = &SubGroupIndex)
				return DeviceGetStateParameterSubGroupIndex(DeviceID, StateID, GroupID, ParameterID, pSubGroupIndex);
		}

		public unsafe static Int32 DeviceGetStateValueDesc(Int32 DeviceID, Int32 StateID, Int32 GroupID, Int32 ValueID, out Int32 pCaptionID)
		{
			pCaptionID = default(Int32);
			fixed (Int32* ppCaptionID = &pCaptionID)
				return DeviceGetStateValueDesc(DeviceID, StateID, GroupID, ValueID, ppCaptionID);
		}

		public unsafe static Int32 DeviceGetDataDesc(Int32 DeviceID, Int32 DataID, out DATA_DESC pDesc)
		{
			pDesc = default(DATA_DESC);
			fixed (DATA_DESC* ppDesc = &pDesc)
				return DeviceGetDataDesc(DeviceID, DataID, ppDesc);
		}

		public unsafe static Int32 DeviceGetMCDesc(Int32 DeviceID, Int32 DataID, Int32 Index, out MC_DESC pDesc)
		{
			pDesc = default(MC_DESC);
			fixed (MC_DESC* ppDesc = &pDesc)
				return DeviceGetMCDesc(DeviceID, DataID, Index, ppDesc);
		}

		public unsafe static Int32 DeviceGetTariffDesc(Int32 DeviceID, Int32 DataID, Int32 Index, out TARIFF_DESC pDesc)
		{
			pDesc = default(TARIFF_DESC);
			fixed (TARIFF_DESC* ppDesc = &pDesc)
				return DeviceGetTariffDesc(DeviceID, DataID, Index, ppDesc);
		}

		public unsafe static Int32 DeviceGetAPCount(Int32 DeviceID, Int32 DataID, out Int32 pCount)
		{
			pCount = default(Int32);
			fixed (Int32* ppCount = &pCount)
				return DeviceGetAPCount(DeviceID, DataID, ppCount);
		}

		public unsafe static Int32 DeviceGetAPDesc(Int32 DeviceID, Int32 DataID, Int32 Index, out AP_DESC pDesc)
		{
			pDesc = default(AP_DESC);
			fixed (AP_DESC* ppDesc = &pDesc)
				return DeviceGetAPDesc(DeviceID, DataID, Index, ppDesc);
		}

		public unsafe static Int32 DeviceSearchEx(SESSION Session, ref DEVICE_INFORMATION DeviceInformation)
		{
			// Session is passed by value; only DeviceInformation is pinned and can receive
			// results.
			fixed (DEVICE_INFORMATION* pDeviceInformation = &DeviceInformation)
				return DeviceSearchEx(Session, pDeviceInformation);
		}

		public unsafe static Int32 DeviceConnectEx(SESSION Session, ref DEVICE_INFORMATION DeviceInformation)
		{
			fixed (DEVICE_INFORMATION* pDeviceInformation = &DeviceInformation)
				return DeviceConnectEx(Session, pDeviceInformation);
		}

		public unsafe static Int32 DeviceGetDateTime(SESSION Session, Int32 DeviceID, ref DEV_DT pGMT, ref DEV_DT pLocal, ref Byte pTimeZone, ref Byte pDst)
		{
			// The four fixed statements are nested, so all four variables stay pinned until the
			// inner call returns.
			fixed (DEV_DT* ppGMT = &pGMT)
			fixed (DEV_DT* ppLocal = &pLocal)
			fixed (Byte* ppTimeZone = &pTimeZone)
			fixed (Byte* ppDst = &pDst)
				return DeviceGetDateTime(Session, DeviceID, ppGMT, ppLocal, ppTimeZone, ppDst);
		}

		public unsafe static Int32 DeviceTimeCorrection(SESSION Session, Int32 DeviceID, ref CORRECTION Сorrection)
		{
			fixed (CORRECTION* pСorrection = &Сorrection)
				return DeviceTimeCorrection(Session, DeviceID, pСorrection);
		}

		public unsafe static Int32 DeviceGetInformation(SESSION Session, Int32 DeviceID, INFO_DESC[] pInfo, UInt32 Count, ptrProcessCallBack fProcessCallBack)
		{
			// fixed on an array yields a null pointer when pInfo is null or empty. Count travels
			// separately, and the wrapper passes both exactly as given.
			fixed (INFO_DESC* ppInfo = pInfo)
				return DeviceGetInformation(Session, DeviceID, ppInfo, Count, fProcessCallBack);
		}

		public unsafe static Int32 StorageExecuteDeviceInfo(Byte Action, STORAGE_DEVICE StorageDevice, ref DEVICE_INFORMATION pInfo)
		{
			fixed (DEVICE_INFORMATION* ppInfo = &pInfo)
				return StorageExecuteDeviceInfo(Action, StorageDevice, ppInfo);
		}

		public unsafe static Int32 StorageExecuteInformation(Byte Action, STORAGE_DEVICE StorageDevice, INFO_DESC[] pInfoDesc, UInt32 Count, ptrProcessCallBack fProcessCallBack)
		{
			// Same array pinning as DeviceGetInformation: a null or empty pInfoDesc becomes a null
			// pointer, and Count is passed unchanged.
			fixed (INFO_DESC* ppInfoDesc = pInfoDesc)
				return StorageExecuteInformation(Action, StorageDevice, ppInfoDesc, Count, fProcessCallBack);
		}
	}
}
