using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Zaltetra;

internal partial class Module1
{
    // The C runtime and Windows calls the module was written against, done with managed memory,
    // file versions and the module's captions; a library is a stand-in assembly (stubs/) whose
    // GetProcAddress hands out its functions.
    private static List<Assembly> Libraries = new List<Assembly>();

    internal unsafe static void delete(void* p0)
    {
        Marshal.FreeHGlobal((IntPtr)p0);
    }

    internal unsafe static void* memmove(void* p0, void* p1, uint p2)
    {
        Buffer.MemoryCopy(p1, p0, p2, p2);
        return p0;
    }

    /// <summary>
    /// In a block from GetFileVersionInfoW, "\\" is the four version numbers (8 bytes) and any
    /// other name the version text.
    /// </summary>
    internal unsafe static int VerQueryValueW(void* p0, char* p1, void** p2, uint* p3)
    {
        bool root = new string(p1) == "\\";
        *p2 = root ? p0 : (byte*)p0 + 8;
        *p3 = root ? 8 : (uint)new string((char*)((byte*)p0 + 8)).Length;
        return 1;
    }

    internal unsafe static int GetFileVersionInfoW(char* p0, uint p1, uint p2, void* p3)
    {
        FileVersionInfo info = FileVersionInfo.GetVersionInfo(new string(p0));
        string text = info.FileVersion ?? "";
        if (p2 < GetFileVersionInfoSizeW(p0, null))
        {
            return 0;
        }
        ushort* numbers = (ushort*)p3;
        numbers[0] = (ushort)info.FileMajorPart;
        numbers[1] = (ushort)info.FileMinorPart;
        numbers[2] = (ushort)info.FileBuildPart;
        numbers[3] = (ushort)info.FilePrivatePart;
        fixed (char* t = text)
        {
            wcscpy_s((char*)(numbers + 4), (uint)text.Length + 1, t);
        }
        return 1;
    }

    internal unsafe static void* @new(uint p0)
    {
        return (void*)Marshal.AllocHGlobal((int)p0);
    }

    internal unsafe static uint GetFileVersionInfoSizeW(char* p0, uint* p1)
    {
        if (p1 != null)
        {
            *p1 = 0;
        }
        string text = FileVersionInfo.GetVersionInfo(new string(p0)).FileVersion ?? "";
        return (uint)(8 + 2 * (text.Length + 1));
    }

    /// <summary>
    /// The file of a loaded library, or of this module for null; cut to the buffer.
    /// </summary>
    internal unsafe static uint GetModuleFileNameW(HINSTANCE__* p0, char* p1, uint p2)
    {
        string name = p0 == null ? typeof(Module1).Assembly.Location : Libraries[(int)p0 - 1].Location;
        uint n = Math.Min((uint)name.Length, p2 - 1);
        for (int i = 0; i < n; i++)
        {
            p1[i] = name[i];
        }
        p1[n] = '\0';
        return n;
    }

    internal unsafe static int wcscpy_s(char* p0, uint p1, char* p2)
    {
        uint n = (uint)new string(p2).Length + 1;
        if (n > p1)
        {
            *p0 = '\0';
            return 34;
        }
        Buffer.MemoryCopy(p2, p0, 2 * p1, 2 * n);
        return 0;
    }

    internal unsafe static int memcpy_s(void* p0, uint p1, void* p2, uint p3)
    {
        if (p3 > p1)
        {
            return 34;
        }
        Buffer.MemoryCopy(p2, p0, p1, p3);
        return 0;
    }

    /// <summary>
    /// The module's caption with that number, cut to the buffer.
    /// </summary>
    internal unsafe static int LoadStringW(HINSTANCE__* p0, uint p1, char* p2, int p3)
    {
        string text = Zaltetra.Tools.GetCaption((int)p1);
        int n = Math.Min(text.Length, p3 - 1);
        for (int i = 0; i < n; i++)
        {
            p2[i] = text[i];
        }
        p2[n] = '\0';
        return n;
    }

    internal unsafe static HINSTANCE__* LoadLibraryW(char* p0)
    {
        try
        {
            Libraries.Add(Assembly.LoadFrom(new string(p0)));
        }
        catch (Exception)
        {
            return null;
        }
        return (HINSTANCE__*)Libraries.Count;
    }

    internal unsafe static int FreeLibrary(HINSTANCE__* p0)
    {
        if (p0 == null || Libraries[(int)p0 - 1] == null)
        {
            return 0;
        }
        Libraries[(int)p0 - 1] = null;
        return 1;
    }

    /// <summary>
    /// A function of a loaded library, from its exports class's GetProcAddress; null when the
    /// library has no such function.
    /// </summary>
    internal unsafe static void* GetProcAddress(HINSTANCE__* p0, string p1)
    {
        foreach (Type type in Libraries[(int)p0 - 1].GetExportedTypes())
        {
            MethodInfo method = type.GetMethod("GetProcAddress", new[] { typeof(string) });
            if (method != null)
            {
                return (void*)(IntPtr)method.Invoke(null, new object[] { p1 });
            }
        }
        return null;
    }

    internal static void Sleep(uint p0)
    {
        Thread.Sleep((int)p0);
    }
}
