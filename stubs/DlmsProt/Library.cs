// Stand-in for the DLMS protocol library that the DLMS device module loads by file name
// (dlms_vers.Protocol.LoadComm) and calls through function pointers: GetProcAddress hands out its
// functions by name. The meters at the far end are the in-memory COSEM models of Meter.cs, so the
// communication module named with SetCommunications is kept but not used. Structures are those of
// the module (VarValue, DLMSClasses, ACCESS_SELECTOR) and of the host (SESSION).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using dlms_vers;
using Zaltetra;

namespace DlmsProt
{
	public static unsafe class Library
	{
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int SessionCall(SESSION* s);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int GetDataCall(SESSION* s, byte* obis, ushort ic, byte attr, ACCESS_SELECTOR* sel, DLMSClasses** result);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int SetDataCall(SESSION* s, byte* obis, ushort ic, byte attr, byte accessSelector, DLMSClasses* data);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int ActionCall(SESSION* s, byte* obis, ushort ic, byte method, VarValue* param);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int TextCall(char* text);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int ErrorCall(int code, char* text, int size);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int FlagCall();

		static readonly Dictionary<string, Delegate> Exports = new Dictionary<string, Delegate>
		{
			{ "DLMS_OpenSession", new SessionCall(OpenSession) },
			{ "DLMS_CloseSession", new SessionCall(CloseSession) },
			{ "DLMS_GetData", new GetDataCall(GetData) },
			{ "DLMS_SetData", new SetDataCall(SetData) },
			{ "DLMS_ExecuteAction", new ActionCall(ExecuteAction) },
			{ "DLMS_GetLora", new FlagCall(GetLora) },
			{ "SetCommunications", new TextCall(SetCommunications) },
			{ "GetErrorDescription", new ErrorCall(GetErrorDescription) },
		};

		static readonly string[] Errors = { "", "the meter does not answer", "the meter refuses the association (password)", "the meter has no such object", "the meter denies access to the attribute", "the value is not of the attribute's type", "no association is open with the meter", "the meter does not support the request" };

		/// <summary>
		/// Open associations by meter address: true where the password was given (may write).
		/// </summary>
		static Dictionary<uint, bool> Sessions = new Dictionary<uint, bool>();
		static string CommFile = "";
		/// <summary>
		/// The memory of the last answers; each stays valid for the next seven calls.
		/// </summary>
		static Queue<List<IntPtr>> Answers = new Queue<List<IntPtr>>();

		public static IntPtr GetProcAddress(string name)
		{
			Delegate export;
			return Exports.TryGetValue(name, out export) ? Marshal.GetFunctionPointerForDelegate(export) : IntPtr.Zero;
		}

		static int OpenSession(SESSION* s)
		{
			Sessions.Remove(s->dAddress);
			Meter meter;
			if (!Meters.All.TryGetValue(s->dAddress, out meter))
				return (int)Result.NoAnswer;
			string password = s->UserPass == null ? "" : new string(s->UserPass);
			if (password != "" && password != meter.Password)
				return (int)Result.AssociationRefused;
			Sessions[s->dAddress] = password != "";
			return 0;
		}

		static int CloseSession(SESSION* s)
		{
			return Sessions.Remove(s->dAddress) ? 0 : (int)Result.NoAssociation;
		}

		static string Obis(byte* code)
		{
			return string.Format("{0}.{1}.{2}.{3}.{4}.{5}", code[0], code[1], code[2], code[3], code[4], code[5]);
		}

		static Result Session(SESSION* s, bool write)
		{
			bool withPassword;
			if (!Sessions.TryGetValue(s->dAddress, out withPassword))
				return Result.NoAssociation;
			return write && !withPassword ? Result.ReadWriteDenied : Result.Ok;
		}

		static int GetData(SESSION* s, byte* obis, ushort ic, byte attr, ACCESS_SELECTOR* sel, DLMSClasses** result)
		{
			Val value = null;
			Result r = Session(s, false);
			if (r == Result.Ok)
				r = Meters.All[s->dAddress].Get(Obis(obis), ic, attr, sel, out value);
			if (r != Result.Ok)
				return (int)r;
			List<IntPtr> owned = new List<IntPtr>();
			if (Answers.Count == 8)
				Answers.Dequeue().ForEach(Marshal.FreeHGlobal);
			Answers.Enqueue(owned);
			IntPtr answer = Marshal.AllocHGlobal(sizeof(DLMSClasses));
			owned.Add(answer);
			DLMSClasses* d = (DLMSClasses*)answer;
			*d = new DLMSClasses();
			value.To(&d->VarValue, owned);
			if (((ic == 3 || ic == 4) && attr == 3 || ic == 5 && attr == 4) && value.Items.Count == 2)
			{
				d->dlms_un.dlms_value.scalerunits.scaler = (sbyte)value.Items[0].Int;
				d->dlms_un.dlms_value.scalerunits.unit = (byte)value.Items[1].Int;
			}
			*result = d;
			return 0;
		}

		static int SetData(SESSION* s, byte* obis, ushort ic, byte attr, byte accessSelector, DLMSClasses* data)
		{
			Result r = Session(s, true);
			if (r == Result.Ok && accessSelector != 0)
				r = Result.NotSupported;
			if (r == Result.Ok)
				r = Meters.All[s->dAddress].Write(Obis(obis), ic, attr, Val.From(&data->VarValue));
			return (int)r;
		}

		static int ExecuteAction(SESSION* s, byte* obis, ushort ic, byte method, VarValue* param)
		{
			Result r = Session(s, true);
			if (r == Result.Ok)
				r = Meters.All[s->dAddress].Execute(Obis(obis), ic, method, param == null ? new Val() : Val.From(param));
			return (int)r;
		}

		static int GetLora()
		{
			return CommFile.IndexOf("lora", StringComparison.OrdinalIgnoreCase) >= 0 ? 1 : 0;
		}

		static int SetCommunications(char* text)
		{
			CommFile = new string(text);
			return 0;
		}

		static int GetErrorDescription(int code, char* text, int size)
		{
			string message = code >= 0 && code < Errors.Length ? Errors[code] : "error " + code;
			int n = Math.Min(message.Length, size - 1);
			for (int i = 0; i < n; i++)
				text[i] = message[i];
			text[n] = '\0';
			return n;
		}
	}
}
