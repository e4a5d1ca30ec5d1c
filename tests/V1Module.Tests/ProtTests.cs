/*
 * Runs ce308.Prot's static dll object against a meter given address 123456, password 777777 and
 * three preset answers. It checks opening a session with and without a password, reading one name
 * and a group of names, and handling names the meter lacks. It also checks that the SCSD_ answer
 * is copied into dll.Info.Skop.
 */
using System;
using System.Reflection;
using IecProt;
using Xunit;
using Zaltetra;
using static ce308.Prot;

namespace V1Module.Tests
{
	/// <summary>
	/// The v1 module's ce308.Prot over the IEC protocol library stand-in and the meter behind it.
	/// </summary>
	public unsafe class ProtTests
	{
		public ProtTests()
		{
			// Open uses dAddress 123456 and compares passwords against this one.
			Meter.Address = "123456";
			Meter.Password = "777777";
			Meter.Table.Clear();
			Meter.Table["MODEL()"] = "(8)";
			Meter.Table["STAT_()"] = "(0,48)";
			Meter.Table["LENTR()"] = "(1,100)(2,200)";
			fixed (char* file = typeof(Meter).Assembly.Location)
				Assert.Equal(0, dll.LoadComm(file));
		}

		static void Open(string password, bool withoutPass)
		{
			fixed (char* pass = password)
				dll.OpenSesWhithIdentif(new SESSION { dAddress = 123456, UserPass = pass }, withoutPass);
		}

		[Fact]
		public void SessionWithAndWithoutPasswordCheck()
		{
			// A wrong password throws when checked. With the check skipped, the session opens, but
			// writes are refused until a session with the right password is open.
			Assert.Throws<Exception>(() => Open("000000", false));
			Open("000000", true);
			Assert.Throws<Exception>(() => dll.Write("TAVER(30)"));
			Open("777777", false);
			dll.Write("TAVER(30)");
			dll.Read("TAVER()");
			Assert.Equal("30", dll.valuesArr[0]);
			dll.CloseSes();
			// Once the session is closed, any read throws.
			Assert.Throws<Exception>(() => dll.Read("TAVER()"));
		}

		[Fact]
		public void ReadOneNameAndGroup()
		{
			Open(null, true);
			dll.Read("LENTR()");
			// Each parenthesised part of the answer becomes one entry of valuesArr.
			Assert.Equal(new[] { "1,100", "2,200" }, dll.valuesArr);
			// groupValues is shared state on the static dll object, so it is cleared before the
			// group read.
			dll.groupValues.Clear();
			dll.ReadGroup(new SESSION(), "MODEL()STAT_()LENTR()");
			// Group answers are keyed by the name without its "()".
			Assert.Equal(new[] { "8" }, dll.groupValues["MODEL"]);
			Assert.Equal(new[] { "0,48" }, dll.groupValues["STAT_"]);
			Assert.Equal(new[] { "1,100", "2,200" }, dll.groupValues["LENTR"]);
		}

		[Fact]
		public void NameTheMeterLacks()
		{
			Open(null, true);
			Assert.Throws<Exception>(() => dll.Read("REL_2()"));
			// Unlike Read, ReadAllWithError does not throw. It leaves the error text in valuesArr
			// instead.
			dll.ReadAllWithError("REL_2()");
			Assert.Contains("ERR", dll.valuesArr[0]);
		}

		/// <summary>
		/// Matches the private static GetJKIType, so it can be called through a delegate over
		/// pointers.
		/// </summary>
		delegate void JkiType(bool* isU0, bool* isN2);

		[Fact]
		public void ScsdIntoCssd()
		{
			Meter.Table["SCSD_()"] = "(15,1,3081,0,6,0)";
			Meter.Table["COMPL()"] = "(256)";
			Open(null, true);
			bool u0, n2;
			((JkiType)Delegate.CreateDelegate(typeof(JkiType), typeof(v2.CListsJkiPatameters)
				.GetMethod("GetJKIType", BindingFlags.NonPublic | BindingFlags.Static)))(&u0, &n2);
			Assert.True(u0);
			// From the SCSD_ answer, the first field 15 lands in V0 and the fifth field 6 in V4.
			Assert.Equal(15, dll.Info.Skop.V0);
			Assert.Equal(6, dll.Info.Skop.V4);
		}
	}
}
