using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DlmsProt;
using dlms_vers;
using dlms_vers_v3;
using Xunit;
using Zaltetra;
using Zaltetra.Config;

// the test classes share the one meter stand-in and protocol
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DlmsModule.Tests
{
	/// <summary>
	/// The configuration pages of the DLMS module read and written through the framework's
	/// ConfigSection.ExecuteValue as the host calls it, against the meter stand-in (address 17,
	/// password "12345678").
	/// </summary>
	public unsafe class ConfigTests : IDisposable
	{
		readonly List<IntPtr> memory = new List<IntPtr>();
		Meter meter;

		public ConfigTests()
		{
			fixed (char* file = typeof(Library).Assembly.Location)
			{
			Assert.Equal(0, dlms_vers.Prot.dll.LoadComm(file));
			}
			Meters.All.Clear();
			meter = Meters.Add(17, "12345678");
		}

		public void Dispose()
		{
			foreach (IntPtr p in memory)
				Marshal.FreeHGlobal(p);
		}

		/// <summary>
		/// A value the host asks for: group, parameter, value, its VType (0 integer, 1 real,
		/// 2 date, 3 text, 4 flags with Size of them) and, for a write, its text.
		/// </summary>
		struct V
		{
			public int G, P, I, T, Size;
			public string W;
		}

		static V Val(int g, int p, int i = 0, int t = 0, string w = null, int size = 64)
		{
			return new V { G = g, P = p, I = i, T = t, W = w, Size = size };
		}

		IntPtr Alloc(int size)
		{
			IntPtr p = Marshal.AllocHGlobal(size);
			for (int i = 0; i < size; i++)
				Marshal.WriteByte(p, i, 0);
			memory.Add(p);
			return p;
		}

		/// <summary>
		/// Runs the host's read (action 0) or write (1) of the values on the item and gives each
		/// value's text (a date as yyyy-MM-dd HH:mm), null for a value the module did not fill.
		/// </summary>
		string[] Execute(ConfigItem item, byte action, string password, params V[] vals)
		{
			ConfigSection section = new ConfigSection();
			section.AddItem(item);
			VALUE* values = (VALUE*)Alloc(sizeof(VALUE) * vals.Length);
			for (int i = 0; i < vals.Length; i++)
			{
				values[i] = new VALUE { ConfigID = item.ItemID, GroupID = vals[i].G, ParameterID = vals[i].P, ValueID = vals[i].I, VType = (byte)vals[i].T, VSize = (uint)vals[i].Size, VBuffer = (void*)Alloc(128) };
				if (vals[i].W != null)
				{
					if (vals[i].T == 2)
						CfgValue.SetDate(&values[i], DateTime.Parse(vals[i].W));
					else
						CfgValue.SetText(&values[i], vals[i].W);
					values[i].State = 0;
				}
			}
			IntPtr pass = password == null ? IntPtr.Zero : Marshal.StringToHGlobalUni(password);
			memory.Add(pass);
			section.ExecuteValue(new SESSION { dAddress = 17, UserPass = (char*)pass }, action, values, (uint)vals.Length, null);
			string[] texts = new string[vals.Length];
			for (int i = 0; i < vals.Length; i++)
				texts[i] = values[i].State != 1 ? null : vals[i].T == 2 ? CfgValue.GetDate(&values[i]).ToString("yyyy-MM-dd HH:mm") : CfgValue.GetText(&values[i]);
			return texts;
		}

		[Fact]
		public void TimeZonePageReadsWritesAndRefusesWithoutPassword()
		{
			meter.Set("0.0.1.0.0.255", 8, 3, "i16 -180");
			ConfigItem item = new CTimeZone(1, 1, true);
			Assert.Equal(new[] { "-180" }, Execute(item, 0, null, Val(0, 0)));
			Execute(item, 1, "12345678", Val(0, 0, 0, 0, "60"));
			Assert.Equal("i16 60", meter.Show("0.0.1.0.0.255", 3));
			Assert.Equal(new[] { "60" }, Execute(item, 0, null, Val(0, 0)));

			Exception e = Assert.Throws<Exception>(() => Execute(item, 1, "87654321", Val(0, 0, 0, 0, "0")));
			Assert.Contains("password", e.Message);
			Assert.Equal("i16 60", meter.Show("0.0.1.0.0.255", 3));
		}
	}
}
