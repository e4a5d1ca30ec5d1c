using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DlmsProt;
using dlms_vers_v3;
using Xunit;
using Zaltetra;

namespace DlmsModule.Tests
{
	/// <summary>
	/// What the test classes set up alike: the module's protocol layer over the protocol library
	/// stand-in with one meter (by default address 17, password "12345678") and a session of it,
	/// captions shown as "C" + their ID, and the memory a test takes, freed at its end.
	/// </summary>
	public unsafe abstract class StandInMeterTest : IDisposable
	{
		readonly List<IntPtr> memory = new List<IntPtr>();
		protected Meter meter;
		protected SESSION session;
		static readonly Tools.GetCaptionTextHandler Captions = Caption;

		static int Caption(byte type, int id, char* text, uint length, char* res, uint resLength)
		{
			Tools.StrToWchar("C" + id, text);
			return 0;
		}

		protected StandInMeterTest(uint address = 17, string password = "12345678")
		{
			fixed (char* file = typeof(Library).Assembly.Location)
			{
			Assert.Equal(0, dlms_vers.Prot.dll.LoadComm(file));
			}
			Tools.CaptionText = Captions;
			Meters.All.Clear();
			meter = Meters.Add(address, password);
			session = new SESSION { dAddress = address, UserPass = (char*)Alloc(password) };
		}

		public virtual void Dispose()
		{
			foreach (IntPtr p in memory)
				Marshal.FreeHGlobal(p);
		}

		/// <summary>
		/// Zeroed memory of the size, freed at the test's end.
		/// </summary>
		protected IntPtr Alloc(int size)
		{
			IntPtr p = Marshal.AllocHGlobal(size);
			for (int i = 0; i < size; i++)
				Marshal.WriteByte(p, i, 0);
			memory.Add(p);
			return p;
		}

		/// <summary>
		/// The text as the host hands it (UTF-16, null-terminated), freed at the test's end; none
		/// (null pointer) for null.
		/// </summary>
		protected IntPtr Alloc(string text)
		{
			IntPtr p = text == null ? IntPtr.Zero : Marshal.StringToHGlobalUni(text);
			memory.Add(p);
			return p;
		}

		/// <summary>
		/// The module's meter that the description (Module1.DeviceDescs) names, its sections built, as
		/// SupportMeters gives it under its device ID.
		/// </summary>
		internal static IMeter Device(string desc)
		{
			return SupportMeters.GetMeter(Array.IndexOf(Module1.DeviceDescs, desc));
		}

		/// <summary>
		/// Reads (write null) or writes one value of the meter's configuration page as the host does,
		/// of VType type (0 integer, 1 real, 3 text); gives the text read.
		/// </summary>
		internal string Execute(ZALTETRA_Meter m, int page, int group, int parameter, byte type, string write)
		{
			VALUE value = new VALUE { ConfigID = page, GroupID = group, ParameterID = parameter, VType = type, VSize = 64, VBuffer = (void*)Alloc(128) };
			if (write != null)
				CfgValue.SetText(&value, write);
			value.State = 0;
			m.Config.ExecuteValue(session, (byte)(write == null ? 0 : 1), &value, 1, null);
			return write == null ? CfgValue.GetText(&value) : null;
		}
	}
}
