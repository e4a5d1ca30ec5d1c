using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Zaltetra;

internal partial class Module1
{
	/// <summary>
	/// Loads a library module by file name: an assembly whose class Module1 holds its exports. The
	/// handle holds that class; null when the file is no such module.
	/// </summary>
	internal unsafe static HINSTANCE__* LoadLibraryW(char* p0)
	{
		try
		{
			foreach (Type type in Assembly.LoadFrom(new string(p0).Replace('\\', Path.DirectorySeparatorChar)).GetTypes())
			{
				if (type.Name == "Module1")
				{
					return (HINSTANCE__*)GCHandle.ToIntPtr(GCHandle.Alloc(type));
				}
			}
		}
		catch (Exception)
		{
		}
		return null;
	}

	internal unsafe static Type GetLibraryModule(HINSTANCE__* p0)
	{
		return (Type)GCHandle.FromIntPtr((IntPtr)p0).Target;
	}

	internal unsafe static int FreeLibrary(HINSTANCE__* p0)
	{
		GCHandle.FromIntPtr((IntPtr)p0).Free();
		return 1;
	}

	internal unsafe static void delete(void* p0)
	{
		Marshal.FreeHGlobal((IntPtr)p0);
	}
}
