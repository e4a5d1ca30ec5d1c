// Stand-in for the DLMS protocol library's data values (part of the DLMS meter stand-in, see
// Library.cs): a COSEM value as the meter holds it, its text form in the model file, and its
// conversion to and from the VarValue the library hands the module.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using dlms_vers;

namespace DlmsProt
{
	/// <summary>
	/// A DLMS value: its type, a number, bytes (strings) or items (array, structure).
	/// </summary>
	public class Val
	{
		public DLMS_TYPE Type;
		public long Int;
		public double Real;
		public byte[] Bytes = new byte[0];
		public List<Val> Items = new List<Val>();

		static readonly string[] Names = { "null", "array", "struct", "bool", "bits", "i32", "u32", null, null, "oct", "str", null, "utf8", null, null, "i8", "i16", "u8", "u16", null, "i64", "u64", "enum", "f32", "f64" };

		public static Val Of(DLMS_TYPE type, long value)
		{
			return new Val { Type = type, Int = value };
		}

		public static Val DateTimeOf(DateTime t)
		{
			int dow = t.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)t.DayOfWeek;
			return new Val { Type = DLMS_TYPE.OctetString, Bytes = new byte[] { (byte)(t.Year >> 8), (byte)t.Year, (byte)t.Month, (byte)t.Day, (byte)dow, (byte)t.Hour, (byte)t.Minute, (byte)t.Second, 0xFF, 0x80, 0x00, 0x00 } };
		}

		/// <summary>
		/// The time of a 12-byte date-time octet string.
		/// </summary>
		public DateTime AsDateTime()
		{
			return new DateTime(Bytes[0] << 8 | Bytes[1], Bytes[2], Bytes[3], Bytes[5], Bytes[6], Bytes[7]);
		}

		/// <summary>
		/// Reads one value of the model file's syntax: "u16 5", "str \"CE2085\"", "hex 0A0B",
		/// "dt 2026-12-14T10:00:00", "struct(i8 -2, enum 30)", "array(u8 1, u8 2)", "null".
		/// </summary>
		public static Val Parse(string text)
		{
			int pos = 0;
			Val v = Parse(text, ref pos);
			if (text.Substring(pos).Trim() != "")
				throw new FormatException("after the value: " + text.Substring(pos));
			return v;
		}

		static Val Parse(string s, ref int pos)
		{
			while (pos < s.Length && s[pos] == ' ') pos++;
			int start = pos;
			while (pos < s.Length && char.IsLetterOrDigit(s[pos])) pos++;
			string name = s.Substring(start, pos - start);
			if (name == "struct" || name == "array")
			{
				Val list = new Val { Type = name == "struct" ? DLMS_TYPE.Structure : DLMS_TYPE.Array };
				pos = s.IndexOf('(', pos) + 1;
				while (s.Substring(pos).TrimStart()[0] != ')')
				{
					list.Items.Add(Parse(s, ref pos));
					while (s[pos] == ' ' || s[pos] == ',') pos++;
				}
				pos = s.IndexOf(')', pos) + 1;
				return list;
			}
			if (name == "null")
				return new Val();
			while (pos < s.Length && s[pos] == ' ') pos++;
			start = pos;
			if (pos < s.Length && s[pos] == '"')
				pos = s.IndexOf('"', pos + 1) + 1;
			else
				while (pos < s.Length && s[pos] != ',' && s[pos] != ')') pos++;
			string arg = s.Substring(start, pos - start).Trim().Trim('"');
			switch (name)
			{
				case "dt": return DateTimeOf(DateTime.Parse(arg, CultureInfo.InvariantCulture));
				case "oct": return new Val { Type = DLMS_TYPE.OctetString, Bytes = Encoding.ASCII.GetBytes(arg) };
				case "str": return new Val { Type = DLMS_TYPE.VisibleString, Bytes = Encoding.ASCII.GetBytes(arg) };
				case "utf8": return new Val { Type = DLMS_TYPE.Utf8String, Bytes = Encoding.UTF8.GetBytes(arg) };
				case "hex": return new Val { Type = DLMS_TYPE.OctetString, Bytes = Enumerable.Range(0, arg.Length / 2).Select(i => Convert.ToByte(arg.Substring(2 * i, 2), 16)).ToArray() };
				case "bits": return new Val { Type = DLMS_TYPE.BitString, Bytes = Enumerable.Range(0, (arg.Length + 7) / 8).Select(i => Convert.ToByte(arg.Substring(8 * i, Math.Min(8, arg.Length - 8 * i)).PadRight(8, '0'), 2)).ToArray(), Int = arg.Length };
				case "f32": return new Val { Type = DLMS_TYPE.Float32, Real = double.Parse(arg, CultureInfo.InvariantCulture) };
				case "f64": return new Val { Type = DLMS_TYPE.Float64, Real = double.Parse(arg, CultureInfo.InvariantCulture) };
			}
			int type = Array.IndexOf(Names, name);
			if (type < 0)
				throw new FormatException("unknown type " + name);
			return Of((DLMS_TYPE)type, long.Parse(arg, CultureInfo.InvariantCulture));
		}

		public override string ToString()
		{
			string name = Names[(int)Type];
			switch (Type)
			{
				case DLMS_TYPE.NullData: return name;
				case DLMS_TYPE.Array:
				case DLMS_TYPE.Structure: return name + "(" + string.Join(", ", Items) + ")";
				case DLMS_TYPE.OctetString: return Bytes.Length == 12 && Bytes[9] == 0x80 && Bytes[0] != 0xFF && Bytes[2] <= 12 && Bytes[3] <= 31 && Bytes[5] < 24 ? "dt " + AsDateTime().ToString("s") : "hex " + BitConverter.ToString(Bytes).Replace("-", "");
				case DLMS_TYPE.VisibleString:
				case DLMS_TYPE.Utf8String: return name + " \"" + Encoding.UTF8.GetString(Bytes) + "\"";
				case DLMS_TYPE.BitString: return name + " " + string.Concat(Bytes.Select(b => Convert.ToString(b, 2).PadLeft(8, '0'))).Substring(0, (int)Int);
				case DLMS_TYPE.Float32:
				case DLMS_TYPE.Float64: return name + " " + Real.ToString(CultureInfo.InvariantCulture);
				default: return name + " " + Int.ToString(CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// Writes the value into a VarValue; strings and items go into memory added to owned.
		/// </summary>
		public unsafe void To(VarValue* v, List<IntPtr> owned)
		{
			*v = new VarValue();
			v->type = (byte)Type;
			switch (Type)
			{
				case DLMS_TYPE.Array:
				case DLMS_TYPE.Structure:
					v->count = (uint)Items.Count;
					v->items = (VarValue*)Alloc(Items.Count * sizeof(VarValue), owned);
					for (int i = 0; i < Items.Count; i++)
						Items[i].To(v->items + i, owned);
					break;
				case DLMS_TYPE.OctetString:
				case DLMS_TYPE.VisibleString:
				case DLMS_TYPE.Utf8String:
				case DLMS_TYPE.BitString:
					v->count = (uint)Bytes.Length;
					v->bytes = (byte*)Alloc(Bytes.Length, owned);
					Marshal.Copy(Bytes, 0, (IntPtr)v->bytes, Bytes.Length);
					break;
				case DLMS_TYPE.Float32: v->fltVal = (float)Real; break;
				case DLMS_TYPE.Float64: v->dblVal = Real; break;
				default: v->llVal = Int; break;
			}
		}

		static IntPtr Alloc(int size, List<IntPtr> owned)
		{
			IntPtr p = Marshal.AllocHGlobal(Math.Max(size, 1));
			owned.Add(p);
			return p;
		}

		public static unsafe Val From(VarValue* v)
		{
			Val r = new Val { Type = (DLMS_TYPE)v->type };
			switch (r.Type)
			{
				case DLMS_TYPE.Array:
				case DLMS_TYPE.Structure:
					for (int i = 0; i < v->count; i++)
						r.Items.Add(From(v->items + i));
					break;
				case DLMS_TYPE.OctetString:
				case DLMS_TYPE.VisibleString:
				case DLMS_TYPE.Utf8String:
				case DLMS_TYPE.BitString:
					r.Bytes = new byte[v->count];
					Marshal.Copy((IntPtr)v->bytes, r.Bytes, 0, r.Bytes.Length);
					r.Int = 8 * r.Bytes.Length;
					break;
				case DLMS_TYPE.Float32: r.Real = v->fltVal; break;
				case DLMS_TYPE.Float64: r.Real = v->dblVal; break;
				default: r.Int = v->llVal; break;
			}
			return r;
		}
	}
}
