/*
 * Tests the module layer directly through the static cSetting, cGroup and cMain calls, with no
 * window. Start must run first in each test. It points the program folder at AdminTools' build
 * output and gives the test a fresh temporary folder for settings and results. It then resets the
 * network and lists the comm and storage modules found there. The tests then load modules into a
 * slot, save and reload the network with comm settings, and save a configuration through the file
 * storage module and read it back.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using AdminTools;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The managed setting layer (cSetting) with the stand-in modules in AdminTools' own module
	/// folders, through the program's calls.
	/// </summary>
	public class SettingTests
	{
		/// <summary>
		/// Each Start replaces this folder; the storage test also builds its storage path from it.
		/// </summary>
		private static string Temp;

		// The program folder is AdminTools' output, where the stand-ins are built; settings and
		// results go to a fresh folder
		private static void Start()
		{
			// Walks up from the test's output folder until one holds an AdminTools folder. If none
			// is found, GetDirectoryName ends in null and Path.Combine throws.
			string root = AppDomain.CurrentDomain.BaseDirectory;
			while (!Directory.Exists(Path.Combine(root, "AdminTools")))
				root = Path.GetDirectoryName(root);
			cMain.PROG_FOLDER = Path.Combine(root, "AdminTools", "bin", "Debug");
			cMain.LANGUAGE_FOLDER = Path.Combine(cMain.PROG_FOLDER, "LANGUAGE") + "/";
			// The "N" form gives 32 hex digits with no dashes. The trailing "/" is needed because
			// the folders below are joined by plain string concatenation.
			Temp = Path.Combine(Path.GetTempPath(), "admintools" + Guid.NewGuid().ToString("N")) + "/";
			cMain.SETTING_FOLDER = Temp + "SETTING/";
			cMain.TMP_FOLDER = Temp + "TEMP/";
			// A new NETWORK drops any objects or channels an earlier test left in the static
			// network.
			cGroup.Network = new cGroup.NETWORK();
			cSetting.FillDllList(cGroup.COMMCHAN_TYPE);
			cSetting.FillDllList(cGroup.STORAGE_TYPE);
		}

		/// <summary>
		/// Modules are matched by the name GetDllNameFromPath takes from their path, for example
		/// "comport".
		/// </summary>
		private static string ModulePath(cSetting.DLL_DESC[] list, string name)
		{
			return Array.Find(list, d => cMain.GetDllNameFromPath(d.DllPath) == name).DllPath;
		}

		[Fact]
		public void ModulesAreListedLoadedSwitchedAndFreed()
		{
			Start();
			Assert.Contains(cSetting.CommDllList, d => d.Visible && d.DllCaption == "COM-порт (заменитель)");
			Assert.Contains(cSetting.StorageDllList, d => d.Visible && d.DllCaption == "Архив в файлах (заменитель)");

			// The comm module and then the storage module are both loaded into slot 0 of the comm
			// type. CheckFunction shows which module holds the slot: SendString after the first
			// load, ExecuteValue after the second, which replaces it.
			Assert.True(cSetting.LoadActiveDll(cGroup.COMMCHAN_TYPE, ModulePath(cSetting.CommDllList, "comport"), false));
			Assert.Equal(cError.OK, cSetting.CheckFunction(cGroup.COMMCHAN_TYPE, 0, "SendString"));
			Assert.NotEqual(cError.OK, cSetting.CheckFunction(cGroup.COMMCHAN_TYPE, 0, "ExecuteValue"));

			Assert.True(cSetting.LoadActiveDll(cGroup.COMMCHAN_TYPE, ModulePath(cSetting.StorageDllList, "filestorage"), false));
			Assert.Equal(cError.OK, cSetting.CheckFunction(cGroup.COMMCHAN_TYPE, 0, "ExecuteValue"));
			Assert.NotEqual(cError.OK, cSetting.CheckFunction(cGroup.COMMCHAN_TYPE, 0, "SendString"));

			Assert.Equal(cError.OK, cSetting.FreeDll(cGroup.COMMCHAN_TYPE, 0));
			Assert.NotEqual(cError.OK, cSetting.CheckFunction(cGroup.COMMCHAN_TYPE, 0, "ExecuteValue"));
			// The program's own executable is not a module, so loading it fails.
			Assert.False(cSetting.LoadActiveDll(cGroup.COMMCHAN_TYPE, Path.Combine(cMain.PROG_FOLDER, "AdminTools.exe"), false));
		}

		[Fact]
		public void CommSettingsSurviveARestart()
		{
			Start();
			// The simulator's folder is made the current directory. The finally restores it before
			// the using block disposes the simulator.
			using (Simulator simulator = new Simulator("ce208_sim.py", ""))
			{
				string folder = Directory.GetCurrentDirectory();
				Directory.SetCurrentDirectory(simulator.Folder);
				try
				{
					Assert.True(cSetting.LoadActiveDll(cGroup.COMMCHAN_TYPE, ModulePath(cSetting.CommDllList, "comport"), false));
					Assert.True(cSetting.SetCommChanSettings("1|19200|8|2|0|0|far end"));
					Assert.True(cSetting.GetDllSetting(cGroup.COMMCHAN_TYPE, 0, out int result));
					// The channel is stored with ID 3, the ID ChangeActiveCommChan is given after
					// the reload.
					cGroup.Network.CommChan = new[] { new cGroup.TYPE_DESC { ID = 3, Description = "comport", Setting = cMain.CommSetting.SettingStruct } };
					Assert.True(cGroup.SaveNetwork());

					// A new start: the module has other settings, the program loads its network
					Assert.True(cSetting.SetCommChanSettings("2|9600|8|0|0|0|"));
					cSetting.FreeDll(cGroup.COMMCHAN_TYPE, 0);
					Assert.True(cGroup.LoadNetwork());
					Assert.Equal(cError.OK, cMain.ChangeActiveCommChan(3, -1).Code);
					Assert.Equal("1|19200|8|2|0|0|far end", cSetting.GetCommChanSettings());

					// The connection state goes from NO_CONNECTED to 1 on ACTION_LOAD and back
					// again on ACTION_FREE.
					Assert.Equal(cGroup.NO_CONNECTED, cSetting.CheckConnection(cGroup.COMMCHAN_TYPE));
					Assert.Equal(cError.OK, cSetting.SetConnection(cGroup.ACTION_LOAD, cGroup.COMMCHAN_TYPE, false, false, IntPtr.Zero));
					Assert.Equal(1, cSetting.CheckConnection(cGroup.COMMCHAN_TYPE));
					Assert.Equal(cError.OK, cSetting.SetConnection(cGroup.ACTION_FREE, cGroup.COMMCHAN_TYPE, false, false, IntPtr.Zero));
					Assert.Equal(cGroup.NO_CONNECTED, cSetting.CheckConnection(cGroup.COMMCHAN_TYPE));
				}
				finally
				{
					Directory.SetCurrentDirectory(folder);
				}
			}
		}

		[Fact]
		public void ConfigurationSavedToStorageComesBack()
		{
			Start();
			Assert.True(cSetting.LoadActiveDll(cGroup.STORAGE_TYPE, ModulePath(cSetting.StorageDllList, "filestorage"), false));
			// The storage setting is the folder path as UTF-16 bytes, two per character, and
			// SettingSize counts those bytes.
			cMain.StorageSetting = new cMain.DLL_SETTING { SettingStruct = System.Text.Encoding.Unicode.GetBytes(Temp + "STORAGE") };
			cMain.StorageSetting.SettingSize = (uint)cMain.StorageSetting.SettingStruct.Length;
			Assert.True(cSetting.SetDllSetting(cGroup.STORAGE_TYPE, 0));

			// A device module with one device type and a configuration of one number
			cSetting.DeviceDllList = new[] { new cSetting.DEV_DLL_DESC { ModulePath = "DEVICES\\meter.dll", ModuleName = "meter", Device = new[] { new cSetting.TREE_DEVICE_DESC { ID = 7 } } } };
			cGroup.ActiveModule.ModuleIdx = 0;
			cGroup.ActiveModule.VersionIdx = 0;
			cGroup.ActiveModule.ModuleName = "meter";
			cMain.DeviceDesc.UniqueKey = "object 1 device 1";
			cMain.Editor = new[] { new cMain.EDITOR { EditorType = 5, Item = new cMain.EDITOR_ITEM_DESC[0] } };
			cMain.Config = Configuration();
			cMain.tmpConfig = Configuration();
			cMain.RequestType = (int)cConst.RequestType.SetConfigCalc;
			cSetting.SESSION session = new cSetting.SESSION { dNetAddress = 1, dAddress = 12, Identifier = Marshal.StringToBSTR("id") };

			// The two ExecuteConfiguration calls differ only in their second argument, 1 and then
			// 0. The second one runs after the value was saved as empty. It still ends with "4711"
			// and State 2 in tmpConfig, so the value must come back from storage.
			SetValue("4711");
			Assert.True(cSetting.SetStorageDeviceDll(cGroup.ACTION_LOAD));
			Assert.Equal(cError.OK, cMain.ExecuteConfiguration(session, 1, 7, 1, false));

			SetValue("");
			Assert.Equal(cError.OK, cMain.ExecuteConfiguration(session, 0, 7, 1, false));
			Assert.True(cSetting.SetStorageDeviceDll(cGroup.ACTION_FREE));
			Assert.Equal("4711", cMain.tmpConfig.Group[0].Parameter[0].Value[0].Value);
			Assert.Equal(2, cMain.tmpConfig.Group[0].Parameter[0].State);
		}

		/// <summary>
		/// One group holding one parameter with one value. Its EditorID 0 points at the single
		/// entry set in cMain.Editor.
		/// </summary>
		private static cMain.CONFIG Configuration()
		{
			return new cMain.CONFIG
			{
				ID = 1,
				ValueCount = 1,
				Group = new[]
				{
					new cMain.CONFIG_GROUP
					{
						Parameter = new[] { new cMain.CONFIG_PARAMETER { SubGroup = -1, ParamType = 2, Value = new[] { new cMain.CONFIG_VALUE { EditorID = 0 } } } },
						ValueCaptionID = new int[0]
					}
				}
			};
		}

		// The value as the window leaves it: chosen, and saved with the device's results
		private static void SetValue(string value)
		{
			// State is 1 before the save; the read from storage leaves it at 2.
			cMain.tmpConfig.Group[0].Parameter[0].State = 1;
			cMain.tmpConfig.Group[0].Parameter[0].Value[0].Value = value;
			// The value is saved under the UniqueKey set for the device, the same key for both
			// calls.
			cMain.SaveConfigToFile(1, cMain.DeviceDesc.UniqueKey);
		}
	}
}
