using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace AdminTools
{
	/// <summary>
	/// The "setting" library as managed code: the module lists of the module folders, the main and
	/// additional slot of each module type, and the calls of a loaded module's exports. A module is
	/// an assembly of a module folder that holds a class Module1; its exports are the static
	/// methods of that class. Each argument is handed on in the form the export declares: an
	/// address as a pointer or IntPtr, a string or array pinned, a callback as the export's
	/// delegate type or as a function pointer, a host structure as the module's structure of the
	/// same layout.
	/// </summary>
	public partial class cSetting
	{
		// Коды ошибок модуля настроек
		public const Int32 ERR_NO_MODULE = -20001;
		public const Int32 ERR_NO_FUNCTION = -20002;
		public const Int32 ERR_MODULE_FILE = -20003;
		public const Int32 ERR_INDEX = -20004;
		public const Int32 ERR_NO_CAPTION = -20005;

		private static Type[,] Modules = new Type[6, 2];
		private static Type PrintModule;
		private static List<String>[] ModuleFiles = new List<String>[6];

		private static String LocalPath(String FilePath)
		{
			return FilePath.Replace('\\', Path.DirectorySeparatorChar);
		}

		// Класс Module1 сборки модуля; null, если файл не является модулем
		private static Type FindModule(String FilePath)
		{
			Type[] Types;

			try
			{
				Types = Assembly.LoadFrom(LocalPath(FilePath)).GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				Types = e.Types;
			}
			catch (Exception)
			{
				return null;
			}
			foreach (Type T in Types)
			{
				if (T != null && T.Name == "Module1")
					return T;
			}
			return null;
		}

		private static MethodInfo FindExport(Type Module, String Name, Int32 ArgCount)
		{
			if (Module == null)
				return null;
			foreach (MethodInfo M in Module.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (M.Name == Name && (ArgCount < 0 || M.GetParameters().Length == ArgCount))
					return M;
			}
			return null;
		}

		private static Type Slot(Byte DllType, Byte DllKind)
		{
			return DllType < Modules.GetLength(0) && DllKind < Modules.GetLength(1) ? Modules[DllType, DllKind] : null;
		}

		private static Int32 Device(String Name, params Object[] Args)
		{
			return Call(cGroup.DEVICE_TYPE, cGroup.MAIN_DLL, Name, Args);
		}

		private static Int32 Storage(String Name, params Object[] Args)
		{
			return Call(cGroup.STORAGE_TYPE, cGroup.MAIN_DLL, Name, Args);
		}

		private static Int32 Print(String Name, params Object[] Args)
		{
			if (PrintModule == null)
				PrintModule = FindModule(Path.Combine(cMain.PROG_FOLDER, PRINT_DLL_FILE + ".dll"));
			return PrintModule == null ? ERR_NO_MODULE : CallExport(PrintModule, Name, Args);
		}

		private static Int32 Call(Byte DllType, Byte DllKind, String Name, params Object[] Args)
		{
			Type Module = Slot(DllType, DllKind);
			return Module == null ? ERR_NO_MODULE : CallExport(Module, Name, Args);
		}

		// Вызов экспортируемой функции; аргументы, которые функция принимает по ссылке,
		// возвращаются в Args
		private static Int32 CallExport(Type Module, String Name, Object[] Args)
		{
			MethodInfo M = FindExport(Module, Name, Args.Length);
			if (M == null)
				return ERR_NO_FUNCTION;

			ParameterInfo[] P = M.GetParameters();
			Object[] A = new Object[Args.Length];
			List<GCHandle> Pinned = new List<GCHandle>();
			try
			{
				for (Int32 I = 0; I < A.Length; I++)
					A[I] = Pass(Args[I], P[I].ParameterType, Pinned);

				Object R = null;
				try
				{
					R = M.Invoke(null, A);
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}

				for (Int32 I = 0; I < A.Length; I++)
				{
					if (!P[I].ParameterType.IsByRef || Args[I] == null)
						continue;
					if (Args[I] is IntPtr && !(A[I] is IntPtr))
						Marshal.StructureToPtr(A[I], (IntPtr)Args[I], false);
					else
						Args[I] = Pass(A[I], Args[I].GetType(), Pinned);
				}
				return R == null ? cError.OK : Convert.ToInt32(R);
			}
			finally
			{
				foreach (GCHandle H in Pinned)
					H.Free();
			}
		}

		private static Object Pass(Object Value, Type T, List<GCHandle> Pinned)
		{
			if (T.IsByRef)
				T = T.GetElementType();
			if (Value == null)
				return T.IsPointer ? (Object)IntPtr.Zero : null;
			if (T.IsInstanceOfType(Value))
				return Value;
			// Reflection takes an address for a pointer parameter as IntPtr
			if (T.IsPointer || T == typeof(IntPtr))
				return Address(Value, Pinned);
			if (T == typeof(String))
				return Marshal.PtrToStringUni(Address(Value, Pinned));
			if (typeof(Delegate).IsAssignableFrom(T))
			{
				Delegate D = Value as Delegate ?? Marshal.GetDelegateForFunctionPointer(Address(Value, Pinned), T);
				return T.IsInstanceOfType(D) ? D : Adapter(D, T);
			}
			if (T.IsEnum)
				return Enum.ToObject(T, Value);
			if (T.IsPrimitive)
				return Convert.ChangeType(Value, T);
			// A structure the export takes by reference where the host hands its address
			if (T.IsValueType && (Value is IntPtr || Value is Pointer))
				return Marshal.PtrToStructure(Address(Value, Pinned), T);
			if (T.IsValueType)
				return CopyStruct(Value, T, Pinned);
			return Value;
		}

		private unsafe static IntPtr Address(Object Value, List<GCHandle> Pinned)
		{
			if (Value is IntPtr)
				return (IntPtr)Value;
			if (Value is Pointer)
				return (IntPtr)Pointer.Unbox(Value);
			if (Value is Delegate)
				return Marshal.GetFunctionPointerForDelegate((Delegate)Value);
			GCHandle H = GCHandle.Alloc(Value, GCHandleType.Pinned);
			Pinned.Add(H);
			return H.AddrOfPinnedObject();
		}

		private static Boolean HasArray(Type T)
		{
			foreach (FieldInfo F in T.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (F.FieldType.IsArray)
					return true;
			}
			return false;
		}

		// Структура хоста в структуру модуля того же размещения и обратно: через память, а если
		// структура содержит массив, то поле за полем по порядку
		private static Object CopyStruct(Object Value, Type T, List<GCHandle> Pinned)
		{
			IntPtr Mem = IntPtr.Zero;
			try
			{
				if (HasArray(T) || HasArray(Value.GetType()))
					throw new NotSupportedException();
				Int32 Size = Math.Max(Marshal.SizeOf(T), Marshal.SizeOf(Value));
				Mem = Marshal.AllocHGlobal(Size);
				for (Int32 I = 0; I < Size; I++)
					Marshal.WriteByte(Mem, I, 0);
				Marshal.StructureToPtr(Value, Mem, false);
				Object R = Marshal.PtrToStructure(Mem, T);
				Marshal.DestroyStructure(Mem, Value.GetType());
				return R;
			}
			catch (Exception)
			{
				Object R = Activator.CreateInstance(T);
				FieldInfo[] From = Value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				FieldInfo[] To = T.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				for (Int32 I = 0; I < From.Length && I < To.Length; I++)
				{
					Object V = Pass(From[I].FieldType.IsPointer ? PointerField(Value, From[I], null) : From[I].GetValue(Value), To[I].FieldType, Pinned);
					if (To[I].FieldType.IsPointer)
						PointerField(R, To[I], V);
					else
						To[I].SetValue(R, V);
				}
				return R;
			}
			finally
			{
				if (Mem != IntPtr.Zero)
					Marshal.FreeHGlobal(Mem);
			}
		}

		// A callback of the module's delegate type that hands its arguments on to the host's
		private static Delegate Adapter(Delegate D, Type T)
		{
			MethodInfo Invoke = T.GetMethod("Invoke");
			List<ParameterExpression> P = new List<ParameterExpression>();
			List<Expression> Args = new List<Expression>();
			foreach (ParameterInfo I in Invoke.GetParameters())
			{
				P.Add(Expression.Parameter(I.ParameterType));
				Args.Add(Expression.Convert(P[P.Count - 1], typeof(Object)));
			}
			Expression Body = Expression.Call(typeof(cSetting).GetMethod("Forward", BindingFlags.Static | BindingFlags.NonPublic),
				Expression.Constant(D, typeof(Delegate)), Expression.NewArrayInit(typeof(Object), Args), Expression.Constant(Invoke.ReturnType, typeof(Type)));
			if (Invoke.ReturnType != typeof(void))
				Body = Expression.Convert(Body, Invoke.ReturnType);
			return Expression.Lambda(T, Body, P).Compile();
		}

		private static Object Forward(Delegate D, Object[] Args, Type Return)
		{
			ParameterInfo[] P = D.GetType().GetMethod("Invoke").GetParameters();
			List<GCHandle> Pinned = new List<GCHandle>();
			try
			{
				for (Int32 I = 0; I < Args.Length; I++)
					Args[I] = Pass(Args[I], P[I].ParameterType, Pinned);
				Object R = D.DynamicInvoke(Args);
				return Return == typeof(void) ? null : Pass(R, Return, Pinned);
			}
			finally
			{
				foreach (GCHandle H in Pinned)
					H.Free();
			}
		}

		// Reads (Value null) or writes a pointer field of a boxed structure as IntPtr: Mono's
		// FieldInfo takes the address of the boxed IntPtr for a pointer field
		private static Object PointerField(Object Box, FieldInfo F, Object Value)
		{
			DynamicMethod D = new DynamicMethod("", typeof(IntPtr), new Type[] { typeof(Object), typeof(IntPtr) }, typeof(cSetting).Module, true);
			ILGenerator G = D.GetILGenerator();
			G.Emit(OpCodes.Ldarg_0);
			G.Emit(OpCodes.Unbox, F.DeclaringType);
			if (Value == null)
				G.Emit(OpCodes.Ldfld, F);
			else
			{
				G.Emit(OpCodes.Ldarg_1);
				G.Emit(OpCodes.Stfld, F);
				G.Emit(OpCodes.Ldarg_1);
			}
			G.Emit(OpCodes.Ret);
			return D.Invoke(null, new Object[] { Box, Value ?? IntPtr.Zero });
		}

		// Строка в буфер вызывающего длиной Length символов, с нулём в конце
		private static void WriteString(IntPtr pBuffer, String Text, Int32 Length)
		{
			Int32 N = Math.Max(0, Math.Min(Text.Length, Length - 1));
			Marshal.Copy(Text.ToCharArray(0, N), 0, pBuffer, N);
			Marshal.WriteInt16(pBuffer, N * 2, 0);
		}

		// Список модулей типа: сборки папки модулей, в которых есть класс Module1
		public unsafe static Int32 GetDllCount34(Byte DllType, Int32* pCount, Byte UseCustomPath, IntPtr pLibPath)
		{
			if (DllType >= ModuleFiles.Length || DllType >= cMain.ModulesPaths.Length)
				return ERR_INDEX;

			String Folder = UseCustomPath != 0 && pLibPath != IntPtr.Zero ? Marshal.PtrToStringUni(pLibPath)
				: Path.Combine(cMain.PROG_FOLDER, cMain.ModulesPaths[DllType]);
			Folder = LocalPath(Folder);

			ModuleFiles[DllType] = new List<String>();
			if (Directory.Exists(Folder))
			{
				String[] Files = Directory.GetFiles(Folder, "*.dll");
				Array.Sort(Files, StringComparer.Ordinal);
				foreach (String F in Files)
				{
					if (FindModule(F) != null)
						ModuleFiles[DllType].Add(F);
				}
			}
			*pCount = ModuleFiles[DllType].Count;
			return cError.OK;
		}

		public unsafe static Int32 GetDllDesc(Byte DllType, Int32 Index, DESC* Desc)
		{
			if (DllType >= ModuleFiles.Length || ModuleFiles[DllType] == null || Index < 0 || Index >= ModuleFiles[DllType].Count)
				return ERR_INDEX;

			Int32 CaptionID = -1;
			CallExport(FindModule(ModuleFiles[DllType][Index]), "GetDllDescription", new Object[] { (IntPtr)(&CaptionID) });
			Desc->CaptionID = CaptionID;
			WriteString(Desc->pDllPath, ModuleFiles[DllType][Index], cConst.MAX_STRING_LENGTH);
			return cError.OK;
		}

		public static Int32 LoadDll(Byte DllType, Byte DllKind, IntPtr pDllPath)
		{
			if (DllType >= Modules.GetLength(0) || DllKind >= Modules.GetLength(1))
				return ERR_INDEX;

			String DllPath = pDllPath == IntPtr.Zero ? "" : Marshal.PtrToStringUni(pDllPath);
			Type Module = DllPath == "" ? null : FindModule(DllPath);
			if (Module == null)
				return ERR_MODULE_FILE;
			Modules[DllType, DllKind] = Module;
			// a device module has the host's captions from its loading on: its meters name their
			// pages as they are built
			if (DllType == cGroup.DEVICE_TYPE)
				CallExport(Module, "SetLanguage", new Object[] { cMain.fGetCaptionText });
			return cError.OK;
		}

		public static Int32 FreeDll(Byte DllType, Byte DllKind)
		{
			if (DllType >= Modules.GetLength(0) || DllKind >= Modules.GetLength(1))
				return ERR_INDEX;
			Modules[DllType, DllKind] = null;
			return cError.OK;
		}

		public static Int32 CheckFunction(Byte DllType, Byte DllKind, String FunctionName)
		{
			return FindExport(Slot(DllType, DllKind), FunctionName, -1) != null ? cError.OK : ERR_NO_FUNCTION;
		}

		public static Int32 CheckFunction(Byte DllType, Byte DllKind, IntPtr pFunctionName)
		{
			return CheckFunction(DllType, DllKind, Marshal.PtrToStringUni(pFunctionName));
		}

		public static Int32 GetErrorDescription(Int32 ErrorCode, IntPtr pDescription, Byte Length)
		{
			String Desc;

			switch (ErrorCode)
			{
				case ERR_NO_MODULE: Desc = "Модуль не загружен"; break;
				case ERR_NO_FUNCTION: Desc = "Модуль не поддерживает функцию"; break;
				case ERR_MODULE_FILE: Desc = "Файл не является модулем"; break;
				case ERR_INDEX: Desc = "Неверный номер модуля"; break;
				case ERR_NO_CAPTION: Desc = "Нет текста"; break;
				default: return ERR_NO_CAPTION;
			}
			WriteString(pDescription, Desc, Length);
			return cError.OK;
		}

		public static Int32 GetCaptionDescription(Byte DllType, Byte DllKind, Int32 CaptionID, IntPtr pDescription, Byte Length)
		{
			return cLanguage.GetCaptionText(DllType, CaptionID, pDescription, Length) ? cError.OK : ERR_NO_CAPTION;
		}
	}
}
