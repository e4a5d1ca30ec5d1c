// Stand-in for AdminTools' comm-channel module (COMMCHANS folder, reached through cSetting):
// a serial line over System.IO.Ports. The port is "COM" + the port number, opened from the
// working folder (where a test or a run links a pseudo-terminal as COMn). Settings are the
// fields of "port|baud|bytes|parity|stop|flow|extra" and are kept as that text.
using System;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Text;

namespace ComPort
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct ceCommChanDllSettings
	{
		public byte PortNumber;
		public uint BaudRate;
		public byte ByteSize;
		public byte StopBits;
		public byte Parity;
		public byte FlowControl;
		[MarshalAs(UnmanagedType.LPWStr)]
		public string AddParameters;
	}

	public struct COMMCHAN_SPECSETIINGS_PARAMS
	{
		public byte Use7E1;
		public byte[] Reserv;
	}

	public struct DATETIME
	{
		public ushort Year, Month, Day, Hour, Min, Sec, MSec;
	}

	public struct SESSION
	{
		public uint sNetAddress, sAddress, dNetAddress, dAddress;
		public IntPtr Identifier;
		public byte UserType;
		public IntPtr UserName, UserPass;
		public uint TimeOut;
	}

	public delegate byte MonitorCallBack(byte DllType, IntPtr DllName, uint DllNameLength, byte Action, DATETIME DT, IntPtr PackagePtr, uint PackageSize);

	public static class Module1
	{
		public const int OK = 0;
		public const int ERR_PORT = 1;
		public const int ERR_SETTING = 2;
		// Monitor actions (cConst.cMONITOR) and the module type it reports (cConst.CONNECTION)
		const byte CREATE_HANDLE = 0, CREATE_HANDLE_ERROR = 1, CLOSE_HANDLE = 2, WRITE = 5, READ = 6, CONNECTION = 4;

		static ceCommChanDllSettings Setting = new ceCommChanDllSettings { PortNumber = 1, BaudRate = 9600, ByteSize = 8, AddParameters = "" };
		static bool Use7E1;
		static SerialPort Port;
		static MonitorCallBack Monitor;

		public static int GetDllDescription(IntPtr pCaptionID)
		{
			Marshal.WriteInt32(pCaptionID, 1);
			return OK;
		}

		public static int GetSetting(ref ceCommChanDllSettings setting)
		{
			setting = Setting;
			return OK;
		}

		public static int SetSetting(ceCommChanDllSettings setting)
		{
			Setting = setting;
			if (Setting.AddParameters == null)
				Setting.AddParameters = "";
			return OK;
		}

		public static int SetSpecSettings(ref COMMCHAN_SPECSETIINGS_PARAMS pars)
		{
			Use7E1 = pars.Use7E1 == 1;
			return OK;
		}

		// Action 0: the settings into the buffer (its size in and out); 1: the settings from it
		public static int ExecuteSetting(byte Action, byte[] SettingStruct, IntPtr pSize)
		{
			uint Size = (uint)Marshal.ReadInt32(pSize);
			if (Action == 0)
			{
				byte[] Text = Encoding.Unicode.GetBytes(SettingText());
				if (SettingStruct == null || Text.Length > Size || Text.Length > SettingStruct.Length)
					return ERR_SETTING;
				Array.Copy(Text, SettingStruct, Text.Length);
				Marshal.WriteInt32(pSize, Text.Length);
				return OK;
			}
			string[] F = Encoding.Unicode.GetString(SettingStruct, 0, (int)Math.Min(Size, (uint)SettingStruct.Length)).Split(new[] { '|' }, 7);
			if (F.Length < 6)
				return ERR_SETTING;
			try
			{
				Setting.PortNumber = byte.Parse(F[0]);
				Setting.BaudRate = uint.Parse(F[1]);
				Setting.ByteSize = byte.Parse(F[2]);
				Setting.Parity = byte.Parse(F[3]);
				Setting.StopBits = byte.Parse(F[4]);
				Setting.FlowControl = byte.Parse(F[5]);
				Setting.AddParameters = F.Length > 6 ? F[6] : "";
			}
			catch (FormatException)
			{
				return ERR_SETTING;
			}
			return OK;
		}

		static string SettingText()
		{
			return Setting.PortNumber + "|" + Setting.BaudRate + "|" + Setting.ByteSize + "|" + Setting.Parity + "|"
				+ Setting.StopBits + "|" + Setting.FlowControl + "|" + Setting.AddParameters;
		}

		public static int SetExchangeMonitorCallBack(MonitorCallBack callBack)
		{
			Monitor = callBack;
			return OK;
		}

		// Stop bits as the settings give them: 0 one, 1 one and a half, 2 two
		public static int Activate(IntPtr ParentHWND)
		{
			DeActivate();
			SerialPort P = new SerialPort("COM" + Setting.PortNumber, (int)Setting.BaudRate,
				Use7E1 ? Parity.Even : (Parity)Setting.Parity, Use7E1 ? 7 : Setting.ByteSize,
				Setting.StopBits == 1 ? StopBits.OnePointFive : Setting.StopBits == 2 ? StopBits.Two : StopBits.One);
			P.Handshake = (Handshake)Setting.FlowControl;
			P.ReadTimeout = 1000;
			try
			{
				P.Open();
			}
			catch (Exception)
			{
				Report(CREATE_HANDLE_ERROR, new byte[0], 0);
				return ERR_PORT;
			}
			Port = P;
			Report(CREATE_HANDLE, new byte[0], 0);
			return OK;
		}

		public static int DeActivate()
		{
			if (Port != null)
			{
				Port.Close();
				Port = null;
				Report(CLOSE_HANDLE, new byte[0], 0);
			}
			return OK;
		}

		public static int GetConnectionState(IntPtr pState)
		{
			Marshal.WriteByte(pState, (byte)(Port != null && Port.IsOpen ? 1 : 0));
			return OK;
		}

		// A serial line needs no dialling: the device is reached once the port is open
		public static int ConnectToDevice(byte Action, SESSION Session, IntPtr ParentHWND)
		{
			return Port != null && Port.IsOpen ? OK : ERR_PORT;
		}

		public static int SendString(byte[] pBuf, uint length, IntPtr pSendCount)
		{
			if (Port == null)
				return ERR_PORT;
			Port.Write(pBuf, 0, (int)length);
			Marshal.WriteInt32(pSendCount, (int)length);
			Report(WRITE, pBuf, length);
			return OK;
		}

		// What has come, up to length bytes; waits up to the read timeout for the first byte
		public static int GetString(byte[] pBuf, uint length, IntPtr pReceiveCount)
		{
			if (Port == null)
				return ERR_PORT;
			int N = 0;
			try
			{
				N = Port.Read(pBuf, 0, (int)length);
			}
			catch (TimeoutException)
			{
			}
			Marshal.WriteInt32(pReceiveCount, N);
			Report(READ, pBuf, (uint)N);
			return OK;
		}

		static void Report(byte Action, byte[] Package, uint Size)
		{
			if (Monitor == null)
				return;
			DateTime Now = DateTime.Now;
			DATETIME DT = new DATETIME { Year = (ushort)Now.Year, Month = (ushort)Now.Month, Day = (ushort)Now.Day, Hour = (ushort)Now.Hour, Min = (ushort)Now.Minute, Sec = (ushort)Now.Second, MSec = (ushort)Now.Millisecond };
			GCHandle Name = GCHandle.Alloc("comport", GCHandleType.Pinned);
			GCHandle Data = GCHandle.Alloc(Package, GCHandleType.Pinned);
			try
			{
				Monitor(CONNECTION, Name.AddrOfPinnedObject(), 7, Action, DT, Data.AddrOfPinnedObject(), Size);
			}
			finally
			{
				Name.Free();
				Data.Free();
			}
		}
	}
}
