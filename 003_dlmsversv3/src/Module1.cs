/*
 * Implements a set of meter-module calls that mostly write fixed values (type, caption IDs, sizes,
 * counts) through caller-supplied pointers, or forward protocol, communication and session work to
 * dlms_vers.Prot.dll and to SendCommand2WithSession. GetValueFromString and
 * DeSerializeRequestState2 turn a bracketed text request into 12-byte page records, GetTariffIndex
 * maps MCID and tariff pairs to indices, and CreateCaptureObjects and IndexOfCaptureObject build
 * and search capture objects. The journal builders each return a JJournal that holds value columns
 * and exactly one source bound to an OBIS code, and some of those sources get a filter handler.
 * Most int-returning methods report 0 as their status, and output buffers belong to the caller and
 * must be writable at the sizes the code writes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Zaltetra;

internal partial class Module1
{
    /// <summary>
    /// Returns 0 and leaves the given session untouched; among the methods shown, Disconnect is the
    /// one that calls dlms_CloseSession.
    /// </summary>
    internal static int CloseSession2(SESSION2 session2)
    {
        return 0;
    }

    /// <summary>
    /// Writes one of three codes to releyState: 258 or 257 from the relay's output state when the
    /// read succeeds, or 259 when no data comes back. The method returns nothing, so callers can
    /// tell a failed read only by the 259 code, and the pointer must refer to writable int storage.
    /// </summary>
    internal unsafe static void ReadReleyState(SESSION session, string obis, int* releyState)
    {
        // Reads attribute 2 of interface class 70, the COSEM disconnect control object whose
        // attribute 2 is its output state, at the OBIS code given; a null result is handled below.
        DLMSClasses* dLMSClasses = dlms_vers.Prot.dll.dlms_GetDataWithoutErrOnNullData(session, obis, 70, 2);
        // A null pointer means the read produced no data, and the else branch then writes 259, a
        // code distinct from both relay states, so a failed read is never taken for on or off.
        if (dLMSClasses != null)
        {
            // The relay's output state: off gives 258, on gives 257.
            int num = ((dLMSClasses->Disconnect.OutputState == 0) ? 258 : 257);
            int num2 = num;
            *(int*)releyState = num2;
        }
        else
        {
            *(int*)releyState = 259;
        }
    }

    /// <summary>
    /// Parses a decimal or hexadecimal int. Any "0x" anywhere in the string switches to hex and
    /// every "0x" is removed, so "0x1A" becomes "1A" and gives 26, and "0xFFFFFFFF" gives -1
    /// because hex parsing to int keeps the bits as two's complement. Without "0x", "12" gives 12
    /// under the current culture. An uppercase "0X1A" goes to decimal parsing and throws
    /// FormatException, as does any non-numeric text; a decimal beyond int range throws
    /// OverflowException.
    /// </summary>
    internal unsafe static int GetValueFromString(string str)
    {
        int result = ((!str.Contains("0x")) ? int.Parse(str) : int.Parse(str.Replace("0x", ""), NumberStyles.HexNumber));
        return result;
    }

    /// <summary>
    /// Turns a request such as "(Page 1)(Group 0x10)(Type 2)(Type 3)" into 12-byte records written
    /// from ST_Req onward, each holding page, group code and type as three ints, and stores the
    /// record count in Count. Page and Group only set values that later Type entries copy, so this
    /// example yields {1, 16, 2} and {1, 16, 3} with Count 2. The buffer must have room for 12
    /// bytes per Type entry, and the method always returns 0.
    /// </summary>
    internal unsafe static int DeSerializeRequestState2(string StRequest, ST_PAGE_REQ* ST_Req, int* Count)
    {
        // Splitting on both brackets with empty entries removed turns "(Page 1)(Group 2)" into
        // "Page 1" and "Group 2"; a space between ")" and "(" becomes its own token, which is then
        // skipped because it yields no two-word pair.
        char[] separator = new char[2] { ')', '(' };
        char[] partSeparator = new char[1] { ' ' };
        string[] array = StRequest.Split(separator, StringSplitOptions.RemoveEmptyEntries);
        // page and groupCode start at 0, so a Type entry that comes before any Page or Group entry
        // is stored with page 0 and group 0; num counts records written and num2 walks the tokens.
        int groupCode = 0;
        int page = 0;
        int num = 0;
        int num2 = 0;
        // An empty or bracket-only string gives no tokens, so the loop is skipped and Count is set
        // to 0.
        if (0 < array.Length)
        {
            // ptr points at the type field, 8 bytes into the current record; the page and group
            // fields are written at ptr - 8 and ptr - 4, so the first record starts exactly at
            // ST_Req.
            ST_PAGE_REQ* ptr = (ST_PAGE_REQ*)((IntPtr)ST_Req + 8).ToPointer();
            do
            {
                // A token must split on spaces into exactly two words, key and value; "Page 1 2"
                // or a lone "Page" is passed over without error.
                string[] parts = array[num2].Split(partSeparator, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 2)
                {
                    // Keys are matched by substring in the order Page, Group, Type, so "PageType
                    // 4" counts as a Page entry and a key containing none of the three is skipped.
                    if (parts[0].Contains("Page"))
                    {
                        page = GetValueFromString(parts[1]);
                    }
                    else if (parts[0].Contains("Group"))
                    {
                        groupCode = GetValueFromString(parts[1]);
                    }
                    else if (parts[0].Contains("Type"))
                    {
                        *(int*)((IntPtr)ptr - 8).ToPointer() = page;
                        *(int*)((IntPtr)ptr - 4).ToPointer() = groupCode;
                        *(int*)ptr = GetValueFromString(parts[1]);
                        // The type value is parsed straight into the record, so a parse failure
                        // throws after page and group were written for that record and before
                        // Count is stored.
                        num++;
                        // Stepping 12 bytes moves to the type field of the next record, which
                        // fixes the record layout at three ints and matches the -8 and -4 offsets
                        // above.
                        ptr = (ST_PAGE_REQ*)((IntPtr)ptr + 12).ToPointer();
                    }
                }
                num2++;
            }
            while (num2 < array.Length);
        }

        *(int*)Count = num;
        // Count is written even when no Type entry was found, so callers always receive a defined
        // count.
        return 0;
    }

    /// <summary>
    /// Sends the command over the shared ThisSession rather than a session passed in, so it reaches
    /// whatever session that field holds at call time; both the status and CmdResult come from
    /// SendCommand2WithSession.
    /// </summary>
    internal unsafe static int SendCommand2(CMD_STRUCT cmdStruct, uint* CmdResult)
    {
        return SendCommand2WithSession(ThisSession, cmdStruct, CmdResult);
    }

    /// <summary>
    /// Reports 4096 through strStructCount without reading the request or the serial number, so the
    /// size is the same for every request.
    /// </summary>
    internal unsafe static int GetStateSize2(char* StRequest, char* SerialNumber, int* strStructCount)
    {
        *(int*)strStructCount = 4096;
        return 0;
    }

    /// <summary>
    /// Writes 2 into the single byte at DllType.
    /// </summary>
    internal unsafe static int GetDllType(byte* DllType)
    {
        *(sbyte*)DllType = 2;
        return 0;
    }

    /// <summary>
    /// Writes caption ID 101.
    /// </summary>
    internal unsafe static int GetDllDescription(int* CaptionID)
    {
        *(int*)CaptionID = 101;
        return 0;
    }

    /// <summary>
    /// Returns 0 without reading the user type, name or password.
    /// </summary>
    internal unsafe static int SetUserType(byte Type, char* pName, char* pPass)
    {
        return 0;
    }

    /// <summary>
    /// Zeroes the first byte of the parameter block before loading, then returns whatever LoadComm
    /// reports for the file name; the zero is written even when the load fails.
    /// </summary>
    internal unsafe static int SetProtocolEx(char* pFileName, SET_PROTOCOL_PARAMS* pPars)
    {
        *(sbyte*)pPars = 0;
        return dlms_vers.Prot.dll.LoadComm(pFileName);
    }

    /// <summary>
    /// Same load as SetProtocolEx but with no parameter block to clear; the status is LoadComm's
    /// own.
    /// </summary>
    internal unsafe static int SetProtocol(char* pFileName)
    {
        return dlms_vers.Prot.dll.LoadComm(pFileName);
    }

    /// <summary>
    /// Hands the file name to SetCommDll and returns its status unchanged.
    /// </summary>
    internal unsafe static int SetCommunications(char* pFileName)
    {
        return dlms_vers.Prot.dll.SetCommDll(pFileName);
    }

    /// <summary>
    /// Writes 1 as a 16-bit value.
    /// </summary>
    internal unsafe static int GetDllInfo(ushort* pConception)
    {
        *(short*)pConception = 1;
        return 0;
    }

    /// <summary>
    /// Writes 0 into the device type byte.
    /// </summary>
    internal unsafe static int GetDeviceDllInfo(byte* pDeviceType)
    {
        *(sbyte*)pDeviceType = 0;
        return 0;
    }

    /// <summary>
    /// Shows the AboutAtom dialog modally, so the call returns 0 only after the dialog closes;
    /// neither pApp nor MainHWND is handed to the dialog.
    /// </summary>
    internal unsafe static int ShowSetting(void* pApp, HWND__* MainHWND)
    {
        ce308.AboutAtom aboutAtom = new ce308.AboutAtom();
        aboutAtom.ShowDialog();
        return 0;
    }

    /// <summary>
    /// Returns true as soon as any section read for a value has a ParameterID below 3. An
    /// empty list gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HasStateBelowThree(List<nint> values)
    {
        int num = 0;
        if (0 < values.Count)
        {
            do
            {
                // GetValue turns each handle into a pointer to a state section whose ParameterID
                // is read directly; the first match ends the loop, so later entries are never
                // looked up.
                if (Zaltetra.State.StateSection.GetValue(values[num])->ParameterID < 3)
                {
                    return true;
                }
                num++;
            }
            while (num < values.Count);
        }

        return false;
    }

    /// <summary>
    /// Reports zero event sources for any device ID.
    /// </summary>
    internal unsafe static int GetSpdsEventsSourcesQuantity(uint deviceId, uint* quantity)
    {
        *(int*)quantity = 0;
        return 0;
    }

    /// <summary>
    /// Returns 0 and leaves captionId as the caller set it.
    /// </summary>
    internal unsafe static int GetSpdsEventsSourceDesc(uint deviceId, uint sourceId, uint* captionId)
    {
        return 0;
    }

    /// <summary>
    /// Returns 0 without reading anything; quantity is not written and the callback is not called.
    /// </summary>
    internal unsafe static int ReadSpdsEvents(SESSION session, uint deviceId, uint sourceId, DATETIME startDT, DATETIME endDT, uint* quantity, void* callback)
    {
        return 0;
    }

    /// <summary>
    /// Returns 0 and leaves the event record as the caller set it.
    /// </summary>
    internal unsafe static int GetSpdsEventDesc(uint deviceID, uint eventId, SPDS_EVENT* ev)
    {
        return 0;
    }

    /// <summary>
    /// Maps MCID and TariffID to an index. MCID 0 to 3 each have a fixed table for tariffs 0 to 7:
    /// MCID 0 gives 2, 3, 4, 5, 10, 11, 12, 13; MCID 1 gives 9 then 14 to 20; MCID 2 gives 7 then
    /// 21 to 27; MCID 3 gives 8 then 28 to 34. Under those four MCIDs a tariff outside 0 to 7 gives
    /// 0, and every other MCID uses the formula at the end.
    /// </summary>
    internal static int GetTariffIndex(int MCID, int TariffID)
    {
        // 0 is the result whenever a table has no entry for the tariff.
        int num = 0;
        if (MCID == 0)
        {
            switch (TariffID)
            {
                case 0:
                    num = 2;
                    break;
                case 1:
                    num = 3;
                    break;
                case 2:
                    num = 4;
                    break;
                case 3:
                    num = 5;
                    break;
                case 4:
                    num = 10;
                    break;
                case 5:
                    num = 11;
                    break;
                case 6:
                    num = 12;
                    break;
                case 7:
                    num = 13;
                    break;
            }
        }
        else if ((int)MCID == 1)
        {
            switch (TariffID)
            {
                case 0:
                    num = 9;
                    break;
                case 1:
                    num = 14;
                    break;
                case 2:
                    num = 15;
                    break;
                case 3:
                    num = 16;
                    break;
                case 4:
                    num = 17;
                    break;
                case 5:
                    num = 18;
                    break;
                case 6:
                    num = 19;
                    break;
                case 7:
                    num = 20;
                    break;
            }
        }
        else if ((int)MCID == 2)
        {
            switch (TariffID)
            {
                case 0:
                    num = 7;
                    break;
                case 1:
                    num = 21;
                    break;
                case 2:
                    num = 22;
                    break;
                case 3:
                    num = 23;
                    break;
                case 4:
                    num = 24;
                    break;
                case 6:
                    num = 26;
                    break;
                case 7:
                    num = 27;
                    break;
                // Tariff 5 under MCID 2 reaches this default branch and still gets 25, continuing
                // the 21 to 27 run; 56 and any other value leave the result at 0.
                default:
                    switch (TariffID)
                    {
                        case 5:
                            num = 25;
                            break;
                        case 56:
                            break;
                    }

                    break;
            }
        }
        else if ((int)MCID == 3)
        {
            switch (TariffID)
            {
                case 0:
                    num = 8;
                    break;
                case 1:
                    num = 28;
                    break;
                case 2:
                    num = 29;
                    break;
                case 3:
                    num = 30;
                    break;
                case 4:
                    num = 31;
                    break;
                case 5:
                    num = 32;
                    break;
                case 6:
                    num = 33;
                    break;
                case 7:
                    num = 34;
                    break;
            }
        }
        else
        {
            // Any MCID outside 0 to 3, negative ones included, uses MCID * 8 + TariffID + 8 with
            // no range check on TariffID: MCID 4 with tariff 2 gives 42, and MCID -1 with tariff 0
            // gives 0, the same value an unmatched tariff gives.
            num = MCID * 8 + TariffID + 8;
        }

        return num;
    }

    /// <summary>
    /// Builds 46 capture objects, all at attribute 2 of the CeX07 objects named, in a new array on
    /// each call. The third argument is 1 for the CURRENT_I, CURRENT_U, COS_F, CURRENT_F and
    /// CURRENT_U_LINE entries (positions 0 to 10 and 25 to 27) and 1000 for every POWER, POWEP and
    /// ENERGY entry.
    /// </summary>
    internal static CosemConst.CaptureObject[] CreateCaptureObjects()
    {
        CosemConst.CaptureObject[] array = new CosemConst.CaptureObject[46];
        array[0] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_I_L1, 2, 1);
        array[1] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_I_L2, 2, 1);
        array[2] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_I_L3, 2, 1);
        array[3] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_U_L1, 2, 1);
        array[4] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_U_L2, 2, 1);
        array[5] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_U_L3, 2, 1);
        array[6] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_COS_F, 2, 1);
        array[7] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_COS_F_L1, 2, 1);
        array[8] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_COS_F_L2, 2, 1);
        array[9] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_COS_F_L3, 2, 1);
        array[10] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_F, 2, 1);
        array[11] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_POWER_FULL, 2, 1000);
        array[12] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_POWER_FULL_L1, 2, 1000);
        array[13] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_POWER_FULL_L2, 2, 1000);
        array[14] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_POWER_FULL_L3, 2, 1000);
        array[15] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_POWER_A_PLUS, 2, 1000);
        array[16] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_POWER_A_PLUS_L1, 2, 1000);
        array[17] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_POWER_A_PLUS_L2, 2, 1000);
        array[18] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_POWER_A_PLUS_L3, 2, 1000);
        array[19] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_POWER_R_PLUS, 2, 1000);
        array[20] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_POWER_R_PLUS_L1, 2, 1000);
        array[21] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_POWER_R_PLUS_L2, 2, 1000);
        array[22] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_POWER_R_PLUS_L3, 2, 1000);
        array[23] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.ENERGY_LEP_SUMM, 2, 1000);
        array[24] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.ENERGY_TRANS_SUMM, 2, 1000);
        array[25] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_U_LINE_L1, 2, 1);
        array[26] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_U_LINE_L2, 2, 1);
        array[27] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.CURRENT_U_LINE_L3, 2, 1);
        array[28] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.POWEP_MAX_ON_DAY, 2, 1000);
        array[29] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.POWEP_MAX_ON_HIGTH, 2, 1000);
        array[30] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.ENERGY_A_PLUS_SUMM, 2, 1000);
        array[31] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.ENERGY_A_MINUS_SUMM, 2, 1000);
        array[32] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.ENERGY_R_PLUS_SUMM, 2, 1000);
        array[33] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.ENERGY_R_MINUS_SUMM, 2, 1000);
        array[34] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.ENERGY_A_PLUS_L1, 2, 1000);
        array[35] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.ENERGY_A_PLUS_L2, 2, 1000);
        array[36] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.ENERGY_A_PLUS_L3, 2, 1000);
        array[37] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.ENERGY_A_MINUS_L1, 2, 1000);
        array[38] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.ENERGY_A_MINUS_L2, 2, 1000);
        array[39] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.ENERGY_A_MINUS_L3, 2, 1000);
        array[40] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.ENERGY_R_PLUS_L1, 2, 1000);
        array[41] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.ENERGY_R_PLUS_L2, 2, 1000);
        array[42] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.ENERGY_R_PLUS_L3, 2, 1000);
        array[43] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.ENERGY_R_MINUS_L1, 2, 1000);
        array[44] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.ENERGY_R_MINUS_L2, 2, 1000);
        array[45] = new CosemConst.CaptureObject(CeX07_Obises.CeX07.ENERGY_R_MINUS_L3, 2, 1000);
        return array;
    }

    /// <summary>
    /// Returns the position of the first entry whose OBIS equals that of itemobis and whose
    /// AttrIndex matches, or -1 when itemobis is null, the list is empty or nothing matches. Both
    /// checks must hold, so an entry with the same OBIS but another attribute index is passed over;
    /// with duplicates the lowest position wins.
    /// </summary>
    internal static int IndexOfCaptureObject(List<CosemConst.CaptureObject> captureList, CosemConst.CaptureObject itemobis)
    {
        if (itemobis == null)
        {
            return -1;
        }

        int num = 0;
        if (0 < captureList.Count)
        {
            do
            {
                CosemConst.CaptureObject obj = captureList[num];
                if (obj.CosemObject.Obis.IsEqual(itemobis.CosemObject.Obis) && obj.AttrIndex == itemobis.AttrIndex)
                {
                    return num;
                }
                num++;
            }
            while (num < captureList.Count);
        }

        return -1;
    }

    /// <summary>
    /// Writes caption ID 7401 and the length of SupportMeters.DeviceIDs, so the reported count
    /// follows that array.
    /// </summary>
    internal unsafe static int GetDeviceDescription(int* pCaptionID, int* SupportDeviceCount)
    {
        *(int*)pCaptionID = 7401;
        *(int*)SupportDeviceCount = SupportMeters.DeviceIDs.Length;
        return 0;
    }

    /// <summary>
    /// Searching and connecting take the same path: both call ConnectExWithCheckDeviceID with -1
    /// and return its status.
    /// </summary>
    internal unsafe static int SearchEx(SESSION Session, DEVICE_INFORMATION* Information)
    {
        return ConnectExWithCheckDeviceID(Session, Information, -1);
    }

    /// <summary>
    /// Identical to SearchEx, so a change meant for both must be made in both.
    /// </summary>
    internal unsafe static int ConnectEx(SESSION Session, DEVICE_INFORMATION* Information)
    {
        return ConnectExWithCheckDeviceID(Session, Information, -1);
    }

    /// <summary>
    /// Closes the session through dlms_CloseSession and returns 0 whatever the close does; DeviceID
    /// is not read.
    /// </summary>
    internal static int Disconnect(SESSION Session, int DeviceID)
    {
        dlms_vers.Prot.dll.dlms_CloseSession(Session);
        return 0;
    }

    /// <summary>
    /// Each journal builder below builds a JJournal from idItem, captID and visible, adds its value
    /// columns with AddJEventValue, then adds one source with AddJSource bound to an OBIS code of
    /// the form 0.0.99.98.N.255. This one has two text columns, 10200 and 10204, and a
    /// JournalSpodes source on 0.0.99.98.1.255 whose first argument is the fixed 10001 rather than
    /// captID.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateSpodesJournal1(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJSource(new dlms_vers_v3.JournalSpodes(10001, 1, "0.0.99.98.1.255", 3, 10150, 39));
        return jJournal;
    }

    /// <summary>
    /// Same two columns; the JournalSpodesEventIndexFrom0 source on 0.0.99.98.17.255 takes captID
    /// as its first argument, so the journal's caption ID also reaches the source.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateIndexedJournal17(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJSource(new dlms_vers_v3.JournalSpodesEventIndexFrom0(captID, 1, "0.0.99.98.17.255", 4, 20951, 4));
        return jJournal;
    }

    /// <summary>
    /// Like CreateIndexedJournal17 but on 0.0.99.98.18.255, passing 0 where that one passes 1 as
    /// the second argument, with its own remaining numbers.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateIndexedJournal18(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJSource(new dlms_vers_v3.JournalSpodesEventIndexFrom0(captID, 0, "0.0.99.98.18.255", 3, 20958, 10));
        return jJournal;
    }

    /// <summary>
    /// Two text columns and an unfiltered JournalSpodes source on 0.0.99.98.2.255;
    /// CreateRelayJournal reads the same OBIS through a filtered source.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateSpodesJournal2(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        jJournal.AddJEventValue(jEventValue);
        jJournal.AddJEventValue(jEventValue2);
        jJournal.AddJSource(new dlms_vers_v3.JournalSpodes(10002, 0, "0.0.99.98.2.255", 3, 10250, 50));
        return jJournal;
    }

    /// <summary>
    /// Reads the same OBIS as CreateSpodesJournal2 but through JournalSpodesWIthFilter with
    /// ReleyFilter attached, passing 24 where that one passes 50 as the last argument. The handler
    /// is attached before AddJSource, so the source carries its filter from the moment the journal
    /// holds it.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateRelayJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        jJournal.AddJEventValue(jEventValue);
        jJournal.AddJEventValue(jEventValue2);
        dlms_vers_v3.JournalSpodesWIthFilter journalSpodesWIthFilter = new dlms_vers_v3.JournalSpodesWIthFilter(10002, 0, "0.0.99.98.2.255", 3, 10250, 24);
        journalSpodesWIthFilter.OnFilter += dlms_vers_v3.JournalSpodesWIthFilter.ReleyFilter;
        jJournal.AddJSource(journalSpodesWIthFilter);
        return jJournal;
    }

    /// <summary>
    /// Two text columns and a JournalSpodes source on 0.0.99.98.4.255.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateSpodesJournal4(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        jJournal.AddJEventValue(jEventValue);
        jJournal.AddJEventValue(jEventValue2);
        jJournal.AddJSource(new dlms_vers_v3.JournalSpodes(10002, 0, "0.0.99.98.4.255", 3, 10300, 5));
        return jJournal;
    }

    /// <summary>
    /// The first column is a list box given the three items 23457, 23114 and 23115 before it is
    /// added; the JournalSpodesEventBits source on 0.0.99.98.16.255 takes captID and only three
    /// arguments.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateEventBitsJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.ListBox);
        jEventValue.AddItem(23457);
        jEventValue.AddItem(23114);
        jEventValue.AddItem(23115);
        jJournal.AddJEventValue(jEventValue);
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJSource(new dlms_vers_v3.JournalSpodesEventBits(captID, 0, "0.0.99.98.16.255"));
        return jJournal;
    }

    /// <summary>
    /// Two text columns and a JournalSpodes source on 0.0.99.98.7.255.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateSpodesJournal7(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        jJournal.AddJEventValue(jEventValue);
        jJournal.AddJEventValue(jEventValue2);
        jJournal.AddJSource(new dlms_vers_v3.JournalSpodes(10002, 0, "0.0.99.98.7.255", 3, 10350, 19));
        return jJournal;
    }

    /// <summary>
    /// Two text columns and a JournalSpodes source on 0.0.99.98.8.255.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateSpodesJournal8(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        jJournal.AddJEventValue(jEventValue);
        jJournal.AddJEventValue(jEventValue2);
        jJournal.AddJSource(new dlms_vers_v3.JournalSpodes(10002, 0, "0.0.99.98.8.255", 3, 10320, 2));
        return jJournal;
    }

    /// <summary>
    /// Seven text columns in the order 10200, 10205, 10206, 10208, 10209, 10207, 10204, with 10207
    /// after 10209 rather than in numeric order, and an unfiltered JournalVolta source on
    /// 0.0.99.98.0.255; CreateVoltageUpJournal repeats these columns exactly.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateVoltageJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10205, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10206, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10208, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10209, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10207, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJSource(new dlms_vers_v3.JournalVolta(10000, 0, "0.0.99.98.0.255", 3, 10100, 29));
        return jJournal;
    }

    /// <summary>
    /// Reads the OBIS of CreateSpodesJournal1 through JournalSpodesWIthFilter with
    /// JournalVoltaDirection.DirectionFilter attached; the fourth argument is 500 here against 3
    /// there, and the last is 100.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateDirectionJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        dlms_vers_v3.JournalSpodesWIthFilter journalSpodesWIthFilter = new dlms_vers_v3.JournalSpodesWIthFilter(10001, 1, "0.0.99.98.1.255", 500, 10150, 100);
        journalSpodesWIthFilter.OnFilter += dlms_vers_v3.JournalVoltaDirection.DirectionFilter;
        jJournal.AddJSource(journalSpodesWIthFilter);
        return jJournal;
    }

    /// <summary>
    /// Same seven columns and OBIS as CreateVoltageJournal, but the source is a JournalVoltaUp with
    /// DirectionUpFilter attached, and 28 replaces 29 as the last argument.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateVoltageUpJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10205, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10206, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10208, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10209, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10207, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        dlms_vers_v3.JournalVoltaUp journalVoltaUp = new dlms_vers_v3.JournalVoltaUp(10000, 0, "0.0.99.98.0.255", 3, 10100, 28);
        journalVoltaUp.OnFilter += dlms_vers_v3.JournalVoltaUp.DirectionUpFilter;
        jJournal.AddJSource(journalVoltaUp);
        return jJournal;
    }

    /// <summary>
    /// A JournalOffReayCurre source on 0.0.99.98.1.255 filtered by its own Filter; like
    /// CreateIndexedJournal17 it passes captID as the first argument.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateRelayCurrentOffJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        dlms_vers_v3.JournalOffReayCurre journalOffReayCurre = new dlms_vers_v3.JournalOffReayCurre(captID, 0, "0.0.99.98.1.255", 3, 10150, 100);
        journalOffReayCurre.OnFilter += dlms_vers_v3.JournalOffReayCurre.Filter;
        jJournal.AddJSource(journalOffReayCurre);
        return jJournal;
    }

    /// <summary>
    /// A JournalVoltaPhaseErr source on 0.0.99.98.0.255, the OBIS of the voltage journals, filtered
    /// by DirectionPhaseErr.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreatePhaseErrorJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        dlms_vers_v3.JournalVoltaPhaseErr journalVoltaPhaseErr = new dlms_vers_v3.JournalVoltaPhaseErr(10000, 0, "0.0.99.98.0.255", 3, 10100, 100);
        journalVoltaPhaseErr.OnFilter += dlms_vers_v3.JournalVoltaPhaseErr.DirectionPhaseErr;
        jJournal.AddJSource(journalVoltaPhaseErr);
        return jJournal;
    }

    /// <summary>
    /// The first column is 20190 instead of 10200; the JournalTimeCorr source on 0.0.99.98.13.255
    /// takes four arguments.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateTimeCorrectionJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(20190, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        jJournal.AddJEventValue(jEventValue);
        jJournal.AddJEventValue(jEventValue2);
        jJournal.AddJSource(new dlms_vers_v3.JournalTimeCorr(20189, 1, "0.0.99.98.13.255", 3));
        return jJournal;
    }

    /// <summary>
    /// Columns 20188 and 10204; the JournalTanLimOut source on 0.0.99.98.12.255 gets -1 and 512 as
    /// its last two arguments, the same pair CreateBeginYearJournal passes.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateTanLimitJournal(int idItem, int captionID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captionID, visible);
        Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(20188, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        jJournal.AddJEventValue(jEventValue);
        jJournal.AddJEventValue(jEventValue2);
        jJournal.AddJSource(new dlms_vers_v3.JournalTanLimOut(20187, 1, "0.0.99.98.12.255", 3, -1, 512));
        return jJournal;
    }

    /// <summary>
    /// Adds 42 double columns formatted "F4", which shows four decimal places, in six runs of
    /// caption IDs: 20192 to 20196, 20201 to 20208, 20213 to 20220, 20225 to 20232, 20237 to 20244
    /// and 20249 to 20253. A 10204 text column comes last, 43 in all, before the
    /// JournalOnBeginYear207 source on 0.0.99.98.14.255.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateBeginYearJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20192, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20193, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20194, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20195, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20196, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20201, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20202, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20203, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20204, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20205, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20206, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20207, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20208, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20213, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20214, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20215, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20216, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20217, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20218, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20219, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20220, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20225, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20226, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20227, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20228, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20229, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20230, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20231, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20232, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20237, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20238, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20239, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20240, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20241, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20242, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20243, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20244, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20249, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20250, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20251, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20252, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(20253, "F4", Zaltetra.Journal.JEventValue.ViewerTypes.DoubleTextBox));
        jJournal.AddJEventValue(new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox));
        jJournal.AddJSource(new dlms_vers_v3.JournalOnBeginYear207(20191, 1, "0.0.99.98.14.255", 3, -1, 512));
        return jJournal;
    }

    /// <summary>
    /// Three text columns, 10200, 10012 and 10204, and a JournalWrite source on 0.0.99.98.3.255.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateWriteJournal(int idItem, int captId, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captId, visible);
        Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10012, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue3 = new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        jJournal.AddJEventValue(jEventValue);
        jJournal.AddJEventValue(jEventValue2);
        jJournal.AddJEventValue(jEventValue3);
        jJournal.AddJSource(new dlms_vers_v3.JournalWrite(10002, 0, "0.0.99.98.3.255", 4, 133));
        return jJournal;
    }

    /// <summary>
    /// Four text columns, 10200, 10012, 10013 and 10204, and a JournalCommEvents source on
    /// 0.0.99.98.5.255 with the fixed first argument 10002.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateCommEventsJournal5(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10012, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue3 = new Zaltetra.Journal.JEventValue(10013, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue4 = new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        jJournal.AddJEventValue(jEventValue);
        jJournal.AddJEventValue(jEventValue2);
        jJournal.AddJEventValue(jEventValue3);
        jJournal.AddJEventValue(jEventValue4);
        jJournal.AddJSource(new dlms_vers_v3.JournalCommEvents(10002, 0, "0.0.99.98.5.255", 5, 10, 10423));
        return jJournal;
    }

    /// <summary>
    /// Same columns as CreateCommEventsJournal5, but the source is on 0.0.99.98.6.255, takes captID
    /// as its first argument and 3900 where that one has 10423.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateCommEventsJournal6(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(10200, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10012, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue3 = new Zaltetra.Journal.JEventValue(10013, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        Zaltetra.Journal.JEventValue jEventValue4 = new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        jJournal.AddJEventValue(jEventValue);
        jJournal.AddJEventValue(jEventValue2);
        jJournal.AddJEventValue(jEventValue3);
        jJournal.AddJEventValue(jEventValue4);
        jJournal.AddJSource(new dlms_vers_v3.JournalCommEvents(captID, 0, "0.0.99.98.6.255", 5, 10, 3900));
        return jJournal;
    }

    /// <summary>
    /// Adds 16 list-box columns, each with the two items 10744 and 10745, then a 10204 text column,
    /// 17 in all. The four loops add caption IDs 23020 to 23023, 23028 to 23031, 23024 to 23027 and
    /// 23032 to 23035 in that order, so the 23028 run comes before the 23024 run.
    /// </summary>
    internal static Zaltetra.Journal.JJournal CreateInOutEventsJournal(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        Zaltetra.Journal.JJournal jJournal = new Zaltetra.Journal.JJournal(idItem, captID, visible);
        int num = 0;
        do
        {
            Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(num + 23020, "", Zaltetra.Journal.JEventValue.ViewerTypes.ListBox);
            jEventValue.AddItem(10744);
            jEventValue.AddItem(10745);
            jJournal.AddJEventValue(jEventValue);
            num++;
        }
        while (num < 4);
        // num is reset before each loop, so every do-while runs exactly four times.
        num = 0;
        do
        {
            Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(num + 23028, "", Zaltetra.Journal.JEventValue.ViewerTypes.ListBox);
            jEventValue.AddItem(10744);
            jEventValue.AddItem(10745);
            jJournal.AddJEventValue(jEventValue);
            num++;
        }
        while (num < 4);
        num = 0;
        do
        {
            Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(num + 23024, "", Zaltetra.Journal.JEventValue.ViewerTypes.ListBox);
            jEventValue.AddItem(10744);
            jEventValue.AddItem(10745);
            jJournal.AddJEventValue(jEventValue);
            num++;
        }
        while (num < 4);
        num = 0;
        do
        {
            Zaltetra.Journal.JEventValue jEventValue = new Zaltetra.Journal.JEventValue(num + 23032, "", Zaltetra.Journal.JEventValue.ViewerTypes.ListBox);
            jEventValue.AddItem(10744);
            jEventValue.AddItem(10745);
            jJournal.AddJEventValue(jEventValue);
            num++;
        }
        while (num < 4);
        Zaltetra.Journal.JEventValue jEventValue2 = new Zaltetra.Journal.JEventValue(10204, "", Zaltetra.Journal.JEventValue.ViewerTypes.StringTextBox);
        jJournal.AddJEventValue(jEventValue2);
        // The source is JournalInOutEvents2 on 0.0.99.98.10.255.
        jJournal.AddJSource(new dlms_vers_v3.JournalInOutEvents2(10002, 0, "0.0.99.98.10.255", 5, 2, -1));
        return jJournal;
    }

    /// <summary>
    /// Looks up the meter registered for DeviceID and returns that meter's Data section.
    /// </summary>
    internal unsafe static Zaltetra.Data.DataSection GetDataSection(int DeviceID)
    {
        return SupportMeters.GetMeter(DeviceID).Meter.Data;
    }

    /// <summary>
    /// Reports a count of 0 for any device and data ID.
    /// </summary>
    internal unsafe static int GetAPCount(int DeviceID, int DataID, int* pCount)
    {
        *(int*)pCount = 0;
        return 0;
    }

    /// <summary>
    /// Writes 100 into the first int of the descriptor and Index into the int 4 bytes in, so each
    /// descriptor echoes the index it was asked for.
    /// </summary>
    internal unsafe static int GetAPDesc(int DeviceID, int DataID, int Index, AP_DESC* pDesc)
    {
        *(int*)pDesc = 100;
        *(int*)((IntPtr)pDesc + 4).ToPointer() = Index;
        return 0;
    }

    /// <summary>
    /// Returns 0 without writing SeasonChange or any of the Count entries of SeasonChangeDT.
    /// </summary>
    internal unsafe static int GetSeasonInfo(SESSION Session, int DeviceID, byte* SeasonChange, SEASON_CHANGE_DT* SeasonChangeDT, uint Count)
    {
        return 0;
    }

    /// <summary>
    /// Returns 0 without filling pData or calling the progress callback.
    /// </summary>
    internal unsafe static int GetDataEx(SESSION Session, int DeviceID, DATA_EX* pData, uint Count, void* pProcessCallBack)
    {
        return 0;
    }
}
