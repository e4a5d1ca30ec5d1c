using System;
using dlms_vers;
using Xunit;
using Zaltetra;

namespace DlmsModule.Tests
{
	/// <summary>
	/// The module's protocol layer (dlms_vers.Prot.dll) over the protocol library stand-in, with
	/// one meter at address 17 whose password is "12345678".
	/// </summary>
	public unsafe class ProtocolTests : StandInMeterTest
	{
		public ProtocolTests()
		{
			meter.Set("0.0.96.1.2.255", 1, 2, "oct \"CE2083:6\"");
			meter.Set("1.0.1.8.0.255", 3, 2, "u32 123456");
			meter.Set("1.0.1.8.0.255", 3, 3, "struct(i8 -2, enum 30)");
			meter.Set("0.0.96.1.3.255", 1, 2, "u16 5");
			meter.Set("0.0.1.0.0.255", 8, 2, "dt 2026-01-02T03:04:05");
		}

		public override void Dispose()
		{
			Prot.dll.dlms_CloseSession(session);
			base.Dispose();
		}

		[Fact]
		public void OpensAndClosesSessionAndRefusesWrongPassword()
		{
			ModuleSession.Open(session);
			Assert.Equal("CE2083:6", Prot.dll.dlms_ReaIC1_Str(session, "0.0.96.1.2.255"));
			ModuleSession.Close(session);
			Assert.Throws<Exception>(() => Prot.dll.dlms_ReaIC1_Str(session, "0.0.96.1.2.255"));
			Exception e = Assert.Throws<Exception>(() => Prot.dll.dlms_OpenSession(new SESSION { dAddress = 17, UserPass = (char*)Alloc("87654321") }));
			Assert.Contains("password", e.Message);
		}

		[Fact]
		public void ReadsIdentityAndRegisterWithScaler()
		{
			Prot.dll.dlms_OpenSession(session);
			CSSD skop = Prot.dll.GetSkop(session);
			Assert.Equal(2083, skop.V2);
			Assert.Equal(6, skop.V4);
			Assert.Equal(1234.56, Prot.dll.dlms_ReaIC3WithScale(session, "1.0.1.8.0.255"), 6);

			// a short version and no 0.0.96.1.8.255: the short version is the scope
			meter.Set("0.0.96.1.6.255", 1, 2, "oct \"2.1\"");
			Assert.Equal("2,1,0,0,0", Prot.dll.GetSkop(session).ToString());
		}

		[Fact]
		public void WritesValueAndReadsItBack()
		{
			Prot.dll.dlms_OpenSession(session);
			DLMSClasses value = new DLMSClasses();
			value.VarValue.type = (byte)DLMS_TYPE.LongUnsigned;
			value.VarValue.llVal = 42;
			Prot.dll.dlms_Write(session, "0.0.96.1.3.255", 1, 2, &value);
			Assert.Equal("u16 42", meter.Show("0.0.96.1.3.255", 2));
			Assert.Equal("42", Prot.dll.dlms_ReaIC1_Str(session, "0.0.96.1.3.255"));
		}

		[Fact]
		public void ReadsClock()
		{
			Prot.dll.dlms_OpenSession(session);
			DateTime time = Prot.dll.dlms_ReaIC8(session, "0.0.1.0.0.255");
			Assert.InRange(time, new DateTime(2026, 1, 2, 3, 4, 5), new DateTime(2026, 1, 2, 3, 4, 35));
		}
	}
}
