/*
 * Exports the module's entry points to the host and routes each one to the meter section chosen by
 * DeviceID. Calls that talk to the meter go through Run. Run first installs this module's open and
 * close handlers in ModuleSession, may open the session around the job, and turns any exception
 * into ERR_EXECUTE. Calls that only describe sections go straight to the meter and return 0.
 * ConnectEx tells the meter kind from its answers and records the session in ThisSession, and the
 * data requests close a session that the section reports it opened.
 */
using System;
using Zaltetra;
using Zaltetra.Information;
using static ce308.Prot;

/// <summary>
/// The host's description of one meter the module supports (SUPPORT_DEVICE_DESCRIPTION).
/// </summary>
internal unsafe struct SUPPORT_DEVICE_DESCRIPTION
{
	/// <summary>
	/// GetSupportDeviceDescription fills these: CaptionID is 11002 plus the table index, DeviceID
	/// is the index itself, and the text of DeviceDescs is written into Description.
	/// </summary>
	public int CaptionID;
	public int DeviceID;
	public char* Description;
}

/// <summary>
/// The exports the host calls on the current meter: each hands the request on to the section of
/// the meter of DeviceID (SupportMeters), over the module's protocol session. The requests that
/// read or write the meter make this module's protocol the framework's session first; a request
/// that fails gives ERR_EXECUTE.
/// </summary>
internal partial class Module1
{
	/// <summary>
	/// Returned for an index out of range, for SendCommand2, and for any exception that Run
	/// catches.
	/// </summary>
	internal const int ERR_EXECUTE = -1;

	/// <summary>
	/// The descriptions of the three meters: the meter a session finds is told by its answers
	/// (ConnectEx).
	/// </summary>
	internal static string[] DeviceDescs = new string[] { "CE308 SPODES", "CE308", "CE208" };

	/// <summary>
	/// The session of the last meter found, for the calls that come without one.
	/// </summary>
	internal static SESSION ThisSession;

	/// <summary>
	/// Points ModuleSession at this module's dll session calls, replacing the handlers the DLMS
	/// protocol's LoadComm sets. On opening, the second argument is true only when the session
	/// carries no user password. SetCloseByError does nothing here.
	/// </summary>
	internal unsafe static void TakeSession()
	{
		ModuleSession.Open = s => dll.OpenSesWhithIdentif(s, s.UserPass == null);
		ModuleSession.Close = s => dll.CloseSes();
		ModuleSession.SetCloseByError = delegate { };
	}

	/// <summary>
	/// Runs a request in the module's session; the sections that open the session themselves get
	/// open false.
	/// </summary>
	static int Run(SESSION Session, bool open, Action job)
	{
		// This is installed on every request, because ModuleSession is shared and may still hold
		// another protocol's handlers.
		TakeSession();
		try
		{
			// With open false, the section opens the session itself. The inner finally closes only
			// a session opened here, and it runs before the outer catch, so the session is closed
			// even when the job throws.
			if (open)
				ModuleSession.Open(Session);
			try
			{
				job();
			}
			finally
			{
				if (open)
					ModuleSession.Close(Session);
			}
			return 0;
		}
		catch (Exception)
		{
			// An exception from opening, from the job or from closing becomes ERR_EXECUTE, and its
			// message is dropped.
			return ERR_EXECUTE;
		}
	}

	/// <summary>
	/// DeviceID is the value GetSupportDeviceDescription hands out, i.e. the index into
	/// DeviceDescs.
	/// </summary>
	static ZALTETRA_Meter Meter(int DeviceID)
	{
		return SupportMeters.GetMeter(DeviceID).Meter;
	}

	/// <summary>
	/// Finds the meter at the session's address: its serial number (SNUMB) and its kind, the
	/// SPODES meter answering SUBSC, the CE308 giving its state words STAT_ as comma-separated
	/// fields (GetState308Iec) and the CE208 as one hexadecimal word (GetState208Iec).
	/// </summary>
	internal unsafe static int ConnectEx(SESSION Session, DEVICE_INFORMATION* Information)
	{
		// Starts at 0, the SPODES meter, and stays there when SUBSC answers without "ERR".
		int device = 0;
		string serial = "";
		int result = Run(Session, true, () =>
		{
			dll.Read("SNUMB()");
			serial = Tools.GetSnumbPart(dll.valuesArr[0]);
			// The SUBSC answer is checked for emptiness or "ERR" below, so a meter without SUBSC
			// takes the CE308/CE208 branch.
			dll.ReadAllWithError("SUBSC()");
			if (dll.valuesArr.Count == 0 || dll.valuesArr[0].Contains("ERR"))
			{
				dll.Read("STAT_()");
				// A comma in the STAT_ answer marks the CE308's comma-separated state words
				// (device 1). A single word such as "1A2B" has no comma and gives the CE208
				// (device 2).
				device = dll.valuesArr[0].Contains(",") ? 1 : 2;
			}
		});
		// The description and serial are written only after a successful identification, and only
		// then does the session become ThisSession.
		if (result == 0)
		{
			Tools.StrToWchar(DeviceDescs[device], Information->Description);
			Tools.StrToWchar(serial, Information->SerialNumber);
			ThisSession = Session;
		}
		return result;
	}

	internal unsafe static int Connect(SESSION Session, int DeviceID)
	{
		// Connect reuses ConnectEx with local 256-character buffers whose texts are discarded, so
		// only the result reaches the caller.
		char* description = stackalloc char[256];
		char* serial = stackalloc char[256];
		DEVICE_INFORMATION information = new DEVICE_INFORMATION { Description = description, SerialNumber = serial };
		return ConnectEx(Session, &information);
	}

	internal unsafe static int Search(SESSION Session, int DeviceID, char* pSerialNumber, byte Length)
	{
		char* description = stackalloc char[256];
		// Search writes the serial straight into the caller's buffer, while the description goes
		// to a local buffer.
		DEVICE_INFORMATION information = new DEVICE_INFORMATION { Description = description, SerialNumber = pSerialNumber };
		return ConnectEx(Session, &information);
	}

	/// <summary>
	/// The command structure holds no command of its own: there is nothing to send, so the request
	/// gives ERR_EXECUTE.
	/// </summary>
	internal unsafe static int SendCommand2(SESSION Session, CMD_STRUCT cmdStruct, uint* CmdResult)
	{
		return ERR_EXECUTE;
	}

	/// <summary>
	/// The host's caption source, taken as a function pointer.
	/// </summary>
	internal unsafe static int SetLanguage(void* fGetCaptionText)
	{
		Tools.SetCaptionText(fGetCaptionText);
		Tools.CaptionModuleType = 2;
		return 0;
	}

	internal unsafe static int GetSupportDeviceDescription(int Index, SUPPORT_DEVICE_DESCRIPTION* Description)
	{
		// Index must lie in 0..2, the length of DeviceDescs. Any other index gives ERR_EXECUTE and
		// leaves Description untouched.
		if (Index < 0 || Index >= DeviceDescs.Length)
			return ERR_EXECUTE;
		// For example, Index 1 gives CaptionID 11003, DeviceID 1 and the text "CE308".
		Description->CaptionID = 11002 + Index;
		Description->DeviceID = Index;
		Tools.StrToWchar(DeviceDescs[Index], Description->Description);
		return 0;
	}

	internal unsafe static int GetItemsCount(int DeviceID, byte SectionType, int* pItemCount)
	{
		// The describe calls bypass Run. No session is opened, and an exception from the section
		// is not caught here, so it leaves the export instead of becoming ERR_EXECUTE.
		Meter(DeviceID).GetItemsCount(SectionType, pItemCount);
		return 0;
	}

	internal unsafe static int GetItemDescription(int DeviceID, byte SectionType, int ItemID, ITEM_DESC* pItemDesc)
	{
		Meter(DeviceID).GetItemDescription(SectionType, ItemID, pItemDesc);
		return 0;
	}

	internal unsafe static int GetItemDescription40(int DeviceID, byte SectionType, int ItemID, ITEM_DESC40* pItemDesc)
	{
		Meter(DeviceID).GetItemDescription40(SectionType, ItemID, pItemDesc);
		return 0;
	}

	// information

	internal unsafe static int GetInfoCount(int DeviceID, int* pCount)
	{
		Meter(DeviceID).Info.GetInfoCount(pCount);
		return 0;
	}

	internal unsafe static int GetInfoDesc(int DeviceID, int InfoID, int* pCaptionID)
	{
		Meter(DeviceID).Info.GetInfoDesc(InfoID, pCaptionID);
		return 0;
	}

	internal unsafe static int GetInformation(SESSION Session, int DeviceID, INFO_DESC* pInfo, uint Count, void* pProcessCallBack)
	{
		Info info = Meter(DeviceID).Info;
		// ReadValue is set before each read so the info section reads through this module's dll.
		// It sends the named request and returns the first field of the answer.
		info.ReadValue = name =>
		{
			dll.Read(name);
			return dll.valuesArr[0];
		};
		return Run(Session, true, () => info.GetInformation(Session, pInfo, Count, pProcessCallBack));
	}

	// clock

	internal unsafe static int GetDateTime(SESSION Session, int DeviceID, DT* pGMT, DT* pLocal, byte* pTimeZone, byte* pDst)
	{
		// The host's pointers are passed as ref/out, so the clock section writes straight into the
		// host's structures.
		return Run(Session, true, () => Meter(DeviceID).Time.GetDateTime(Session, ref *pGMT, ref *pLocal, out *pTimeZone, out *pDst));
	}

	internal static int SetDateTime(SESSION Session, int DeviceID, DATETIME GMT, DATETIME Local)
	{
		return Run(Session, true, () => Meter(DeviceID).Time.SetDateTime(Session, GMT, Local));
	}

	internal unsafe static int TimeCorrection(SESSION Session, int DeviceID, CORRECTION* Сorrection)
	{
		// The correction section writes the meter's time and the shift into the host's CORRECTION
		// through the pointer.
		return Run(Session, true, () => Meter(DeviceID).Time.TimeCorrection(Session, ref *Сorrection));
	}

	// commands

	internal unsafe static int GetCommandEditorCount(int DeviceID, int CommandID, int* pCount)
	{
		Meter(DeviceID).Command.GetCommandEditorCount(CommandID, pCount);
		return 0;
	}

	internal unsafe static int GetCommandEditorDesc(int DeviceID, int CommandID, int EditorID, EDITOR_DESC* pDesc)
	{
		Meter(DeviceID).Command.GetCommandEditorDesc(CommandID, EditorID, pDesc);
		return 0;
	}

	internal unsafe static int GetCommandEditorItemDesc(int DeviceID, int CommandID, int EditorID, int ItemID, EDITOR_ITEM_DESC* pDesc)
	{
		Meter(DeviceID).Command.GetCommandEditorItemDesc(CommandID, EditorID, ItemID, pDesc);
		return 0;
	}

	internal unsafe static int GetCommandValueCount(int DeviceID, int CommandID, int* pCount)
	{
		Meter(DeviceID).Command.GetCommandValueCount(CommandID, pCount);
		return 0;
	}

	internal unsafe static int GetCommandValueDesc(int DeviceID, int CommandID, int ValueID, COMMAND_VALUE_DESC* pDesc)
	{
		Meter(DeviceID).Command.GetCommandValueDesc(CommandID, ValueID, pDesc);
		return 0;
	}

	internal unsafe static int ExecuteCommand(SESSION Session, int DeviceID, int CommandID, COMMAND_VALUE* pValue, uint Count)
	{
		int result = 0;
		// The lambda keeps the command's own code in result. A failing Run takes precedence;
		// otherwise the command's code is returned, so a command can report a nonzero code without
		// throwing.
		int run = Run(Session, true, () => result = Meter(DeviceID).Command.ExecuteCommand(Session, CommandID, pValue, Count));
		return run != 0 ? run : result;
	}

	// configuration

	internal unsafe static int GetEditorCount(int DeviceID, int ConfigID, int* pCount)
	{
		Meter(DeviceID).Config.GetEditorCount(ConfigID, pCount);
		return 0;
	}

	internal unsafe static int GetEditorDesc(int DeviceID, int ConfigID, int EditorID, EDITOR_DESC* pDesc)
	{
		Meter(DeviceID).Config.GetEditorDesc(ConfigID, EditorID, pDesc);
		return 0;
	}

	internal unsafe static int GetEditorItemDesc(int DeviceID, int ConfigID, int EditorID, int ItemID, EDITOR_ITEM_DESC* pDesc)
	{
		Meter(DeviceID).Config.GetEditorItemDesc(ConfigID, EditorID, ItemID, pDesc);
		return 0;
	}

	internal unsafe static int GetConfigDesc(int DeviceID, int ConfigID, CONFIG_DESC* pDesc)
	{
		Meter(DeviceID).Config.GetConfigDesc(ConfigID, pDesc);
		return 0;
	}

	internal unsafe static int GetGroupDesc(int DeviceID, int ConfigID, int GroupID, GROUP_DESC* pDesc)
	{
		Meter(DeviceID).Config.GetGroupDesc(ConfigID, GroupID, pDesc);
		return 0;
	}

	internal unsafe static int GetParameterDesc(int DeviceID, int ConfigID, int GroupID, int ParameterID, PARAMETER_DESC* pDesc)
	{
		Meter(DeviceID).Config.GetParameterDesc(ConfigID, GroupID, ParameterID, pDesc);
		return 0;
	}

	internal unsafe static int GetParameterSubGroupIndex(int DeviceID, int ConfigID, int GroupID, int ParameterID, int* SubGroupIndex)
	{
		Meter(DeviceID).Config.GetParameterSubGroupIndex(ConfigID, GroupID, ParameterID, SubGroupIndex);
		return 0;
	}

	internal unsafe static int GetValueDesc(int DeviceID, int ConfigID, int GroupID, int ValueID, int* pCaptionID)
	{
		Meter(DeviceID).Config.GetValueDesc(ConfigID, GroupID, ValueID, pCaptionID);
		return 0;
	}

	internal unsafe static int GetValueEditor(int DeviceID, int ConfigID, int GroupID, int ParameterID, int ValueID, int* pEditorID)
	{
		Meter(DeviceID).Config.GetValueEditor(ConfigID, GroupID, ParameterID, ValueID, pEditorID);
		return 0;
	}

	internal unsafe static int ExecuteValue(SESSION Session, int DeviceID, byte Action, VALUE* Value, uint Count, void* pProcessCallBack)
	{
		// The configuration section opens the session on its own, so Run gets open false.
		return Run(Session, false, () => Meter(DeviceID).Config.ExecuteValue(Session, Action, Value, Count, pProcessCallBack));
	}

	// state

	internal unsafe static int GetViewerCount(int DeviceID, int StateID, int* pCount)
	{
		Meter(DeviceID).State.GetViewerCount(StateID, pCount);
		return 0;
	}

	internal unsafe static int GetViewerDesc(int DeviceID, int StateID, int ViewerID, VIEWER_DESC* pDesc)
	{
		Meter(DeviceID).State.GetViewerDesc(StateID, ViewerID, pDesc);
		return 0;
	}

	internal unsafe static int GetViewerItemDesc(int DeviceID, int StateID, int ViewerID, int ItemID, int* pCaptionID)
	{
		Meter(DeviceID).State.GetViewerItemDesc(StateID, ViewerID, ItemID, pCaptionID);
		return 0;
	}

	internal unsafe static int GetStateGroupCount(int DeviceID, int StateID, int* pCount)
	{
		Meter(DeviceID).State.GetStateGroupCount(StateID, pCount);
		return 0;
	}

	internal unsafe static int GetStateGroupDesc(int DeviceID, int StateID, int GroupID, STATE_GROUP_DESC* pDesc)
	{
		Meter(DeviceID).State.GetStateGroupDesc(StateID, GroupID, pDesc);
		return 0;
	}

	internal unsafe static int GetStateParameterDesc(int DeviceID, int StateID, int GroupID, int ParameterID, int* pCaptionID)
	{
		Meter(DeviceID).State.GetStateParameterDesc(StateID, GroupID, ParameterID, pCaptionID);
		return 0;
	}

	internal unsafe static int GetStateParameterSubGroupIndex(int DeviceID, int StateID, int GroupID, int ParameterID, int* SubGroupIndex)
	{
		Meter(DeviceID).State.GetStateParameterSubGroupIndex(StateID, GroupID, ParameterID, SubGroupIndex);
		return 0;
	}

	internal unsafe static int GetStateValueDesc(int DeviceID, int StateID, int GroupID, int ValueID, int* pCaptionID)
	{
		Meter(DeviceID).State.GetStateValueDesc(StateID, GroupID, ValueID, pCaptionID);
		return 0;
	}

	internal unsafe static int GetStateValueViewer(int DeviceID, int StateID, int GroupID, int ParameterID, int ValueID, int* pViewerID)
	{
		Meter(DeviceID).State.GetStateValueViewer(StateID, GroupID, ParameterID, ValueID, pViewerID);
		return 0;
	}

	internal unsafe static int GetStateValue(SESSION Session, int DeviceID, VALUE* Value, uint Count, void* pProcessCallBack)
	{
		// The state handlers open the session themselves, as the quality page does with
		// StateValue.Open, so Run gets open false.
		return Run(Session, false, () => Meter(DeviceID).State.GetStateValue(Session, Value, Count, pProcessCallBack));
	}

	// data

	internal unsafe static int GetDataDesc(int DeviceID, int DataID, DATA_DESC* pDesc)
	{
		GetDataSection(DeviceID).GetDataDesc(DataID, pDesc);
		return 0;
	}

	internal unsafe static int GetMCDesc(int DeviceID, int DataID, int Index, MC_DESC* pDesc)
	{
		GetDataSection(DeviceID).GetMCDesc(DataID, Index, pDesc);
		return 0;
	}

	internal unsafe static int GetTariffDesc(int DeviceID, int DataID, int Index, TARIFF_DESC* pDesc)
	{
		GetDataSection(DeviceID).GetTariffDesc(DataID, Index, pDesc);
		return 0;
	}

	internal unsafe static int GetDataInfo(SESSION Session, int DeviceID, DATA_INFO* pDataInfo, uint Count)
	{
		// The section sets this flag when it opens the session. The export then closes the session
		// after Run, even when Run returned ERR_EXECUTE, using the handlers TakeSession installed.
		// The flag is stack-allocated so the lambda and the section share one bool through the
		// pointer.
		bool* isOpenSes = stackalloc bool[1];
		*isOpenSes = false;
		int result = Run(Session, false, () => GetDataSection(DeviceID).GetDataInfo(Session, pDataInfo, Count, isOpenSes));
		if (*isOpenSes)
			ModuleSession.Close(Session);
		return result;
	}

	internal unsafe static int GetMCInfo(SESSION Session, int DeviceID, MC_INFO* pMCInfo, uint Count, void* pProcessCallBack)
	{
		bool* isOpenSes = stackalloc bool[1];
		*isOpenSes = false;
		// The flag and the close work as in GetDataInfo: a session opened by the section is closed
		// here even after a failure.
		int result = Run(Session, false, () => GetDataSection(DeviceID).GetMCInfo(Session, pMCInfo, Count, pProcessCallBack, isOpenSes));
		if (*isOpenSes)
			ModuleSession.Close(Session);
		return result;
	}

	internal unsafe static int GetData(SESSION Session, int DeviceID, DATA* pData, uint Count, void* pProcessCallBack)
	{
		bool* isOpenSes = stackalloc bool[1];
		*isOpenSes = false;
		// The flag and the close work as in GetDataInfo, here around the data read with its
		// progress callback.
		int result = Run(Session, false, () => GetDataSection(DeviceID).GetData(Session, pData, Count, pProcessCallBack, isOpenSes));
		if (*isOpenSes)
			ModuleSession.Close(Session);
		return result;
	}

	// journals

	internal unsafe static int GetJournalSourceCount(int DeviceID, int JournalID, int* pCount)
	{
		Meter(DeviceID).Journal.GetJournalSourceCount(JournalID, pCount);
		return 0;
	}

	internal unsafe static int GetJournalSourceDesc(int DeviceID, int JournalID, int Index, JOURNAL_SOURCE_DESC* pDesc)
	{
		Meter(DeviceID).Journal.GetJournalSourceDesc(JournalID, Index, pDesc);
		return 0;
	}

	internal unsafe static int GetEventValueCount(int DeviceID, int JournalID, int* pCount)
	{
		Meter(DeviceID).Journal.GetEventValueCount(JournalID, pCount);
		return 0;
	}

	internal unsafe static int GetEventValueDesc(int DeviceID, int JournalID, int ValueID, EVENT_VALUE_DESC* pDesc)
	{
		Meter(DeviceID).Journal.GetEventValueDesc(JournalID, ValueID, pDesc);
		return 0;
	}

	internal unsafe static int GetEventValueItemDesc(int DeviceID, int JournalID, int ValueID, int ItemID, int* pCaptionID)
	{
		Meter(DeviceID).Journal.GetEventValueItemDesc(JournalID, ValueID, ItemID, pCaptionID);
		return 0;
	}

	internal unsafe static int GetJournalEvents(SESSION Session, int DeviceID, int JournalID, int SourceID, DATETIME StartDT, DATETIME EndDT, uint* pCount, void* pProcessCallBack)
	{
		// The journal section opens the session itself, so Run neither opens nor closes it.
		return Run(Session, false, () => Meter(DeviceID).Journal.GetJournalEvents(Session, JournalID, SourceID, StartDT, EndDT, pCount, pProcessCallBack));
	}

	internal unsafe static int GetJournalEventDesc(int DeviceID, int JournalID, int SourceID, int EventID, DATETIME* pEventDT, EVENT_VALUE* pValue, uint Count)
	{
		// No session is set up for this call, and an exception from the section is not caught
		// here.
		Meter(DeviceID).Journal.GetJournalEventDesc(JournalID, SourceID, EventID, pEventDT, pValue, Count);
		return 0;
	}
}
