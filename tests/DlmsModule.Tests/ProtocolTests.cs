using System;
using System.Runtime.InteropServices;
using DlmsProt;
using dlms_vers;
using Xunit;
using Zaltetra;

namespace DlmsModule.Tests
{
	/// <summary>
	/// The module's protocol layer (dlms_vers.Prot.dll) over the protocol library stand-in, with
	/// one meter at address 17 whose password is "12345678".
	/// </summary>
	public unsafe class ProtocolTests : IDisposable
	{
		Meter meter;
		char* pass = (char*)Marshal.StringToHGlobalUni("12345678");
		char* wrong = (char*)Marshal.StringToHGlobalUni("87654321");

		public ProtocolTests()
		{
			fixed (char* file = typeof(Library).Assembly.Location)
			{
			Assert.Equal(0, Prot.dll.LoadComm(file));
			}
			Meters.All.Clear();
			meter = Meters.Add(17, "12345678");
			meter.Set("0.0.96.1.2.255", 1, 2, "oct \"CE2083:6\"");
			meter.Set("1.0.1.8.0.255", 3, 2, "u32 123456");
			meter.Set("1.0.1.8.0.255", 3, 3, "struct(i8 -2, enum 30)");
			meter.Set("0.0.96.1.3.255", 1, 2, "u16 5");
			meter.Set("0.0.1.0.0.255", 8, 2, "dt 2026-01-02T03:04:05");
		}

		public void Dispose()
		{
			Prot.dll.dlms_CloseSession(Session(null));
			Marshal.FreeHGlobal((IntPtr)pass);
			Marshal.FreeHGlobal((IntPtr)wrong);
		}

		SESSION Session(char* pass)
		{
			return new SESSION { dAddress = 17, UserPass = pass };
		}

		[Fact]
		public void OpensAndClosesSessionAndRefusesWrongPassword()
		{
			ModuleSession.Open(Session(pass));
			Assert.Equal("CE2083:6", Prot.dll.dlms_ReaIC1_Str(Session(pass), "0.0.96.1.2.255"));
			ModuleSession.Close(Session(pass));
			Assert.Throws<Exception>(() => Prot.dll.dlms_ReaIC1_Str(Session(pass), "0.0.96.1.2.255"));
			Exception e = Assert.Throws<Exception>(() => Prot.dll.dlms_OpenSession(Session(wrong)));
			Assert.Contains("password", e.Message);
		}

		[Fact]
		public void ReadsIdentityAndRegisterWithScaler()
		{
			Prot.dll.dlms_OpenSession(Session(pass));
			CSSD skop = Prot.dll.GetSkop(Session(pass));
			Assert.Equal(2083, skop.V2);
			Assert.Equal(6, skop.V4);
			Assert.Equal(1234.56, Prot.dll.dlms_ReaIC3WithScale(Session(pass), "1.0.1.8.0.255"), 6);
		}

		[Fact]
		public void WritesValueAndReadsItBack()
		{
			Prot.dll.dlms_OpenSession(Session(pass));
			DLMSClasses value = new DLMSClasses();
			value.VarValue.type = (byte)DLMS_TYPE.LongUnsigned;
			value.VarValue.llVal = 42;
			Prot.dll.dlms_Write(Session(pass), "0.0.96.1.3.255", 1, 2, &value);
			Assert.Equal("u16 42", meter.Show("0.0.96.1.3.255", 2));
			Assert.Equal("42", Prot.dll.dlms_ReaIC1_Str(Session(pass), "0.0.96.1.3.255"));
		}

		[Fact]
		public void ReadsClock()
		{
			Prot.dll.dlms_OpenSession(Session(pass));
			DateTime time = Prot.dll.dlms_ReaIC8(Session(pass), "0.0.1.0.0.255");
			Assert.InRange(time, new DateTime(2026, 1, 2, 3, 4, 5), new DateTime(2026, 1, 2, 3, 4, 35));
		}
	}
}
