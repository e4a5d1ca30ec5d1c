using System;
using Zaltetra;

namespace dlms_vers
{
    /// <summary>
    /// Which entries of a profile buffer (class 7 attribute 2) a read asks for: Selector 1 by the
    /// time range From..To, 2 by the entries FromEntry..ToEntry (from 1); 0 reads all.
    /// </summary>
    public struct ACCESS_SELECTOR
    {
        public byte Selector;
        public DATETIME From;
        public DATETIME To;
        public uint FromEntry;
        public uint ToEntry;
    }

    /// <summary>
    /// The protocol library's functions, loaded by LoadComm into the slots. Each returns 0 or an
    /// error code that GetErrorDescription turns into text; an answer stays valid until the
    /// library's next answers.
    /// </summary>
    public partial class Protocol
    {
        public const int ERR_OBJECT_UNDEFINED = 3;

        private string commDll;

        /// <summary>
        /// Loads the protocol library from its file, fills the slots from its exports and hands the
        /// framework this protocol's session calls. Returns 0, or -1 when the file does not load.
        /// </summary>
        public unsafe int LoadComm(char* pFileName)
        {
            ProtClose();
            hProt = Module1.LoadLibraryW(pFileName);
            if (hProt == null)
            {
                return -1;
            }
            GetErrorDescription = fGetErrorDescription = Module1.GetProcAddress(hProt, "GetErrorDescription");
            SetCommunications = Module1.GetProcAddress(hProt, "SetCommunications");
            GetSetting = Module1.GetProcAddress(hProt, "GetSetting");
            fDLMS_OpenSession = Module1.GetProcAddress(hProt, "DLMS_OpenSession");
            fDLMS_CloseSession = Module1.GetProcAddress(hProt, "DLMS_CloseSession");
            fDLMS_SendGetData = Module1.GetProcAddress(hProt, "DLMS_SendGetData");
            fDLMS_GetData = Module1.GetProcAddress(hProt, "DLMS_GetData");
            fDLMS_SetData = Module1.GetProcAddress(hProt, "DLMS_SetData");
            fDLMS_ExecuteAction = Module1.GetProcAddress(hProt, "DLMS_ExecuteAction");
            fDLMS_SetPreEstablishedAssociation = Module1.GetProcAddress(hProt, "DLMS_SetPreEstablishedAssociation");
            fDLMS_CheckPasswordForWrite = Module1.GetProcAddress(hProt, "DLMS_CheckPasswordForWrite");
            fDLMS_GetClientId = Module1.GetProcAddress(hProt, "DLMS_GetClientId");
            fDLMS_CheckPush = Module1.GetProcAddress(hProt, "DLMS_CheckPush");
            fDLMS_ClearPush = Module1.GetProcAddress(hProt, "DLMS_ClearPush");
            fDLMS_GetLora = Module1.GetProcAddress(hProt, "DLMS_GetLora");

            ModuleSession.Open = dlms_OpenSession;
            ModuleSession.Close = dlms_CloseSession;
            ModuleSession.SetCloseByError = () => CloseByError = true;

            if (commDll != null)
            {
                fixed (char* name = commDll)
                {
                    return SetCommDll(name);
                }
            }
            return 0;
        }

        /// <summary>
        /// Names the communication module the protocol library talks through; kept until the
        /// library is loaded.
        /// </summary>
        public unsafe int SetCommDll(char* pFileName)
        {
            commDll = new string(pFileName);
            if (SetCommunications == null)
            {
                return 0;
            }
            return ((delegate* unmanaged[Cdecl]<char*, int>)SetCommunications)(pFileName);
        }

        private unsafe string ErrorText(int code)
        {
            char* text = stackalloc char[256];
            text[0] = '\0';
            if (fGetErrorDescription != null)
            {
                ((delegate* unmanaged[Cdecl]<int, char*, int, int>)fGetErrorDescription)(code, text, 256);
            }
            return string.Format("DLMS {0}: {1}", code, new string(text));
        }

        private unsafe void Check(SESSION Session, int code)
        {
            if (code != 0)
            {
                if (CloseByError)
                {
                    dlms_CloseSession(Session);
                }
                throw new Exception(ErrorText(code));
            }
        }

        /// <summary>
        /// Opens the association with the meter of the session, with its password; throws when the
        /// meter does not answer or refuses it.
        /// </summary>
        public unsafe void dlms_OpenSession(SESSION Session)
        {
            int code = ((delegate* unmanaged[Cdecl]<SESSION*, int>)fDLMS_OpenSession)(&Session);
            if (code != 0)
            {
                throw new Exception(ErrorText(code));
            }
        }

        public unsafe void dlms_CloseSession(SESSION Session)
        {
            if (fDLMS_CloseSession != null)
            {
                ((delegate* unmanaged[Cdecl]<SESSION*, int>)fDLMS_CloseSession)(&Session);
            }
        }

        private unsafe int GetData(SESSION Session, string obis, byte ic, byte attr, ACCESS_SELECTOR* selector, DLMSClasses** result)
        {
            byte* code = stackalloc byte[6];
            ObisBytes(obis, code);
            return ((delegate* unmanaged[Cdecl]<SESSION*, byte*, ushort, byte, ACCESS_SELECTOR*, DLMSClasses**, int>)fDLMS_GetData)(&Session, code, ic, attr, selector, result);
        }

        private static unsafe void ObisBytes(string obis, byte* code)
        {
            string[] groups = obis.Split('.', ':', '-', ',', ' ');
            for (int i = 0; i < 6; i++)
            {
                code[i] = byte.Parse(groups[i]);
            }
        }

        /// <summary>
        /// Reads attribute attr of the object; throws on any error.
        /// </summary>
        public unsafe DLMSClasses* dlms_GetData(SESSION Session, string obis, byte ic, byte attr, ACCESS_SELECTOR* selector = null)
        {
            DLMSClasses* result = null;
            Check(Session, GetData(Session, obis, ic, attr, selector, &result));
            return result;
        }

        /// <summary>
        /// As dlms_GetData, but an object the meter does not hold, or one without data, gives
        /// null instead of an error.
        /// </summary>
        public unsafe DLMSClasses* dlms_GetDataWithoutErrOnNullData(SESSION Session, string obis, byte ic, byte attr)
        {
            DLMSClasses* result = null;
            int code = GetData(Session, obis, ic, attr, null, &result);
            if (code == ERR_OBJECT_UNDEFINED || (code == 0 && result->VarValue.type == (byte)DLMS_TYPE.NullData))
            {
                return null;
            }
            Check(Session, code);
            return result;
        }

        /// <summary>
        /// The disconnect control (class 70) form.
        /// </summary>
        public unsafe DLMSClasses* dlms_GetDataWithoutErrOnNullData(SESSION Session, string obis, byte attr)
        {
            return dlms_GetDataWithoutErrOnNullData(Session, obis, 70, attr);
        }

        /// <summary>
        /// The form for an object of the module's tables (its class and logical name).
        /// </summary>
        public unsafe DLMSClasses* dlms_GetDataWithoutErrOnNullData(SESSION Session, CosemConst.CosemObjectM obj, byte attr)
        {
            return dlms_GetDataWithoutErrOnNullData(Session, obj.Obis.ToString(), (byte)obj.Ic, attr);
        }

        /// <summary>
        /// Writes the value of dlms_un to attribute attrIndex of the object; throws when the meter
        /// refuses it.
        /// </summary>
        public unsafe void dlms_Write(SESSION Session, string obis, byte ic, byte attrIndex, byte accessSelector, DLMSClasses* dlms_un)
        {
            byte* code = stackalloc byte[6];
            ObisBytes(obis, code);
            Check(Session, ((delegate* unmanaged[Cdecl]<SESSION*, byte*, ushort, byte, byte, DLMSClasses*, int>)fDLMS_SetData)(&Session, code, ic, attrIndex, accessSelector, dlms_un));
        }

        /// <summary>
        /// Runs method number method of the object, with param (null for none); throws when the
        /// meter refuses it.
        /// </summary>
        public unsafe void dlms_ExecuteAction(SESSION Session, string obis, byte ic, byte method, VarValue* param)
        {
            byte* code = stackalloc byte[6];
            ObisBytes(obis, code);
            Check(Session, ((delegate* unmanaged[Cdecl]<SESSION*, byte*, ushort, byte, VarValue*, int>)fDLMS_ExecuteAction)(&Session, code, ic, method, param));
        }

        /// <summary>
        /// The time of a clock object (class 8 attribute 2, a 12-byte date-time).
        /// </summary>
        public unsafe DateTime dlms_ReaIC8(SESSION Session, string obis)
        {
            byte[] dt = new VARVALUE_CS(dlms_GetData(Session, obis, 8, 2)->VarValue).Bytes;
            return new DateTime(dt[0] << 8 | dt[1], dt[2], dt[3], dt[5], dt[6], dt[7]);
        }

        /// <summary>
        /// Whether the library reaches the meter over a LoRa channel.
        /// </summary>
        public unsafe bool IsLora()
        {
            return fDLMS_GetLora != null && ((delegate* unmanaged[Cdecl]<int>)fDLMS_GetLora)() != 0;
        }
    }

    public partial class Prot
    {
        /// <summary>
        /// The push message layout kept for the meter of this session, or null.
        /// </summary>
        private static unsafe PushParam GetParamFromList(SESSION Session)
        {
            string identifier = Session.Identifier == null ? "" : new string(Session.Identifier);
            return PushParamList.Find(p => p.dAddress == Session.dAddress && p.pIdentifier == identifier);
        }
    }
}
