// Stand-in for the IEC protocol library that the v1 device module loads by file name
// (ce308.Prot.dll.LoadComm): a module assembly whose class Module1 holds the exports. The meter
// at the far end is the simulated CE308 meter of Meter.cs, so the comm channel handed over with
// SetCommunications is kept but not used.
namespace IecProt
{
	public static class Module1
	{
		public const int OK = 0;
		public const int ERR_NO_ANSWER = 1;
		public const int ERR_PASSWORD = 2;

		static string CommFile;
		static bool IsOpen;
		static bool WithPassword;

		/// <summary>
		/// The caption of the module in AdminTools' list of protocols (IecProt.lng).
		/// </summary>
		public static unsafe int GetDllDescription(int* captionID)
		{
			*captionID = 1;
			return OK;
		}

		public static int SetCommunications(string fileName)
		{
			CommFile = fileName;
			return OK;
		}

		/// <summary>
		/// Identifies the meter at the address ("" asks any meter) and, when a password is given,
		/// checks it; without a password the session reads only.
		/// </summary>
		public static int OpenSession(string address, string password)
		{
			IsOpen = false;
			if (address != "" && address != Meter.Address)
				return ERR_NO_ANSWER;
			if (password != null && password != Meter.Password)
				return ERR_PASSWORD;
			IsOpen = true;
			WithPassword = password != null;
			return OK;
		}

		public static int CloseSession()
		{
			IsOpen = false;
			return OK;
		}

		/// <summary>
		/// The meter's answer to "NAME(args)" or to several such requests in a row; null when no
		/// session is open.
		/// </summary>
		public static string Read(string request)
		{
			return IsOpen ? Meter.Answer(request, false, false) : null;
		}

		public static string Write(string request)
		{
			return IsOpen ? Meter.Answer(request, true, WithPassword) : null;
		}

		public static string GetAddress()
		{
			return IsOpen ? Meter.Address : null;
		}

		public static bool IsGroupRead()
		{
			return Meter.GroupRead;
		}

		public static bool IsPLC()
		{
			return Meter.PLC;
		}
	}
}
