// Stand-in for AdminTools' print module (print.dll beside the program, reached through
// cSetting.Print*): writes what it is given to print.txt in the working folder, one job from
// Activate to DeActivate, values as text by their type.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Print
{
	public struct STORAGE_DEVICE
	{
		public IntPtr pIdentifier;
		public uint dNetAddress;
		public uint dAddress;
	}

	public struct DEVICE_INFORMATION
	{
		public IntPtr Description;
		public IntPtr SerialNumber;
	}

	public struct REQ_VALUE
	{
		public int ID, GroupID, ParameterID, ValueID;
		public byte VType;
		public uint VSize;
		public byte State;
		public IntPtr VBuffer;
	}

	public static unsafe class Module1
	{
		public const int OK = 0;
		public const int ERR_NOT_ACTIVE = 1;

		static StreamWriter Output;

		public static int Activate(IntPtr ParentHWND)
		{
			DeActivate();
			Output = new StreamWriter("print.txt", false, Encoding.UTF8);
			return OK;
		}

		public static int DeActivate()
		{
			if (Output != null)
				Output.Close();
			Output = null;
			return OK;
		}

		static int Write(string Line)
		{
			if (Output == null)
				return ERR_NOT_ACTIVE;
			Output.WriteLine(Line);
			return OK;
		}

		public static int LoadDevice(char* pFileName)
		{
			return Write(new string(pFileName));
		}

		public static int FreeDevice()
		{
			return Write("");
		}

		static string Text(IntPtr P)
		{
			return P == IntPtr.Zero ? "" : Marshal.PtrToStringUni(P);
		}

		public static int ExecuteDeviceInfo(byte Action, STORAGE_DEVICE Dev, DEVICE_INFORMATION* pInfo)
		{
			return Write(Text(pInfo->Description) + " " + Text(pInfo->SerialNumber) + " " + Dev.dNetAddress + ":" + Dev.dAddress + " " + Text(Dev.pIdentifier));
		}

		// Types: 0 Int64, 1 Double, 2 date and time (7 UInt16), 3 text, 4 bytes
		public static int ExecuteValue(byte Action, STORAGE_DEVICE Dev, REQ_VALUE* Value, uint Count, IntPtr fProcessCallBack)
		{
			int R = OK;
			for (uint I = 0; I < Count && R == OK; I++)
			{
				REQ_VALUE V = Value[I];
				string T;
				switch (V.VType)
				{
					case 0: T = Marshal.ReadInt64(V.VBuffer).ToString(); break;
					case 1: T = BitConverter.Int64BitsToDouble(Marshal.ReadInt64(V.VBuffer)).ToString(); break;
					case 2:
						ushort* D = (ushort*)V.VBuffer;
						T = string.Format("{0:00}.{1:00}.{2:0000} {3:00}:{4:00}:{5:00}", D[2], D[1], D[0], D[3], D[4], D[5]);
						break;
					case 3: T = new string((char*)V.VBuffer, 0, (int)V.VSize / 2).TrimEnd('\0'); break;
					default:
						byte[] B = new byte[V.VSize];
						Marshal.Copy(V.VBuffer, B, 0, B.Length);
						T = BitConverter.ToString(B);
						break;
				}
				R = Write(V.ID + "." + V.GroupID + "." + V.ParameterID + "." + V.ValueID + " = " + T);
				Value[I].State = 1;
			}
			return R;
		}
	}
}
