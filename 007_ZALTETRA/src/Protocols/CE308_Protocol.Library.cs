using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using Zaltetra;
using ce308;

namespace Protocols
{
    /// <summary>
    /// The IEC protocol library's calls: a request "NAME(args)", or several in a row for a group
    /// read, is answered "NAME(value)(value)..." and "NAME(ERR)" where the meter holds no answer.
    /// </summary>
    public unsafe partial class Protocol
    {
        delegate int FileHandler(string fileName);
        delegate int OpenSessionHandler(string address, string password);
        delegate int CloseSessionHandler();
        delegate string RequestHandler(string request);
        delegate string AddressHandler();
        delegate bool SettingHandler();

        FileHandler fSetCommunications;
        OpenSessionHandler fOpenSession;
        CloseSessionHandler fCloseSession;
        RequestHandler fRead;
        RequestHandler fWrite;
        AddressHandler fGetAddress;
        SettingHandler fIsGroupRead;
        SettingHandler fIsPLC;

        static readonly Regex Value = new Regex(@"\(([^)]*)\)");
        static readonly Regex Answer = new Regex(@"([^()]+)((?:\([^)]*\))+)");

        public MeterInfo Info = new MeterInfo();
        public List<string> valuesArr = new List<string>();
        public Dictionary<string, string[]> groupValues = new Dictionary<string, string[]>();

        public bool IsGroupRead
        {
            get { return fIsGroupRead(); }
        }

        public bool IsPLC
        {
            get { return fIsPLC(); }
        }

        static T Export<T>(Type module, string name) where T : class
        {
            return Delegate.CreateDelegate(typeof(T), module, name, false, false) as T;
        }

        public int LoadComm(char* pFileName)
        {
            if (hProt != null)
            {
                Module1.FreeLibrary(hProt);
            }
            hProt = Module1.LoadLibraryW(pFileName);
            if (hProt == null)
            {
                errorCaption = new string(pFileName);
                return -1;
            }
            Type module = Module1.GetLibraryModule(hProt);
            fSetCommunications = Export<FileHandler>(module, "SetCommunications");
            fOpenSession = Export<OpenSessionHandler>(module, "OpenSession");
            fCloseSession = Export<CloseSessionHandler>(module, "CloseSession");
            fRead = Export<RequestHandler>(module, "Read");
            fWrite = Export<RequestHandler>(module, "Write");
            fGetAddress = Export<AddressHandler>(module, "GetAddress");
            fIsGroupRead = Export<SettingHandler>(module, "IsGroupRead");
            fIsPLC = Export<SettingHandler>(module, "IsPLC");
            return 0;
        }

        public int SetCommDll(char* pFileName)
        {
            return fSetCommunications(new string(pFileName));
        }

        /// <summary>
        /// Identifies the meter at the session's address (the device's address in decimal; 0
        /// asks any meter) and, unless withoutPass, gives it the session's password; throws when
        /// the meter does not take the session.
        /// </summary>
        public void OpenSesWhithIdentif(SESSION Session, [MarshalAs(UnmanagedType.U1)] bool withoutPass)
        {
            string address = Session.dAddress == 0 ? "" : Session.dAddress.ToString();
            string password = withoutPass ? null : (Session.UserPass == null ? "" : new string(Session.UserPass));
            int error = fOpenSession(address, password);
            if (error != 0)
            {
                errorCaption = string.Format("{0}: {1}", address, error);
                throw new Exception(errorCaption);
            }
        }

        public void CloseSes()
        {
            fCloseSession();
        }

        string Send(RequestHandler request, string text)
        {
            string answer = request(text);
            if (answer == null)
            {
                errorCaption = text;
                throw new Exception(errorCaption);
            }
            return answer;
        }

        /// <summary>
        /// Reads one request into valuesArr, one entry for each value of the answer; an answer
        /// holding "ERR" throws.
        /// </summary>
        public void Read(string request)
        {
            ReadAllWithError(request);
            if (valuesArr.Exists(v => v.Contains("ERR")))
            {
                errorCaption = request;
                throw new Exception(errorCaption);
            }
        }

        /// <summary>
        /// Reads as Read, but an answer holding "ERR" comes back in valuesArr.
        /// </summary>
        public void ReadAllWithError(string request)
        {
            string answer = Send(fRead, request);
            valuesArr.Clear();
            foreach (Match m in Value.Matches(answer))
            {
                valuesArr.Add(m.Groups[1].Value);
            }
        }

        /// <summary>
        /// Reads several requests at once ("A()B(1)..."); each name's values go into groupValues,
        /// answers holding "ERR" included.
        /// </summary>
        public void ReadGroup(SESSION Session, string request)
        {
            foreach (Match m in Answer.Matches(Send(fRead, request)))
            {
                List<string> values = new List<string>();
                foreach (Match v in Value.Matches(m.Groups[2].Value))
                {
                    values.Add(v.Groups[1].Value);
                }
                groupValues[m.Groups[1].Value] = values.ToArray();
            }
        }

        /// <summary>
        /// Writes "NAME(value)"; an answer holding "ERR" throws.
        /// </summary>
        public void Write(string request)
        {
            if (Send(fWrite, request).Contains("ERR"))
            {
                errorCaption = request;
                throw new Exception(errorCaption);
            }
        }

        /// <summary>
        /// The value at index of the answer to "identifier(param)", as bytes; isoterwise lets an
        /// answer holding "ERR" come back instead of throwing.
        /// </summary>
        public byte[] Read(char* pIdentifier, int index, byte* param, [MarshalAs(UnmanagedType.U1)] bool isoterwise)
        {
            string request = string.Format("{0}({1})", new string(pIdentifier), param == null ? "" : Marshal.PtrToStringAnsi((IntPtr)param));
            if (isoterwise)
            {
                ReadAllWithError(request);
            }
            else
            {
                Read(request);
            }
            return Encoding.ASCII.GetBytes(valuesArr[index]);
        }

        /// <summary>
        /// The address of the meter in the open session.
        /// </summary>
        public String GetCEAddress()
        {
            return fGetAddress();
        }
    }
}
