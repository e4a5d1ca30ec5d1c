// Stand-in for the DLMS meters behind the protocol library (see Library.cs): each meter is an
// in-memory COSEM object model, OBIS code -> class and attributes, that a run fills from a model
// file and a test fills from its code. Reads answer from it; writes and actions change it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using dlms_vers;

namespace DlmsProt
{
	public enum Result
	{
		Ok = 0, NoAnswer = 1, AssociationRefused = 2, ObjectUndefined = 3, ReadWriteDenied = 4,
		TypeUnmatched = 5, NoAssociation = 6, NotSupported = 7
	}

	public class CosemObject
	{
		public int Ic;
		public Dictionary<int, Val> Attributes = new Dictionary<int, Val>();
		public HashSet<int> ReadOnly = new HashSet<int> { 1 };
		/// <summary>
		/// When a clock's time (attribute 2) was set: the clock runs on from it.
		/// </summary>
		public DateTime SetAt;
	}

	public partial class Meter
	{
		public uint Address;
		public string Password;
		/// <summary>
		/// The keys a security setup took by key transfer (class 64, method 2), by key number.
		/// </summary>
		public Dictionary<long, byte[]> Keys = new Dictionary<long, byte[]>();
		/// <summary>
		/// The objects by OBIS code; an object of another class under the same code (the
		/// module's tables name some codes with two classes) by "OBIS/class".
		/// </summary>
		public Dictionary<string, CosemObject> Objects = new Dictionary<string, CosemObject>();

		CosemObject Find(string obis, int ic)
		{
			CosemObject o;
			if (Objects.TryGetValue(obis, out o) && o.Ic == ic)
				return o;
			return Objects.TryGetValue(obis + "/" + ic, out o) ? o : null;
		}

		/// <summary>
		/// Sets attribute attr of the object (made with class ic if the meter lacks it) from the
		/// value's text.
		/// </summary>
		public void Set(string obis, int ic, int attr, string value, bool readOnly = false)
		{
			CosemObject o = Find(obis, ic);
			if (o == null)
				Objects[Objects.ContainsKey(obis) ? obis + "/" + ic : obis] = o = new CosemObject { Ic = ic };
			Store(o, attr, Val.Parse(value));
			if (readOnly)
				o.ReadOnly.Add(attr);
		}

		/// <summary>
		/// The attribute's value in the model file's syntax, or null when the meter lacks it.
		/// </summary>
		public string Show(string obis, int attr)
		{
			CosemObject o;
			Val v = Objects.TryGetValue(obis, out o) ? Read(o, attr) : null;
			return v == null ? null : v.ToString();
		}

		/// <summary>
		/// The same for the object of this class.
		/// </summary>
		public string Show(string obis, int ic, int attr)
		{
			CosemObject o = Find(obis, ic);
			Val v = o != null ? Read(o, attr) : null;
			return v == null ? null : v.ToString();
		}

		static void Store(CosemObject o, int attr, Val v)
		{
			o.Attributes[attr] = v;
			if (o.Ic == 8 && attr == 2)
				o.SetAt = DateTime.Now;
		}

		static Val Read(CosemObject o, int attr)
		{
			Val v;
			if (o.Ic == 7 && attr == 7 && o.Attributes.ContainsKey(2))
				return Val.Of(DLMS_TYPE.DoubleLongUnsigned, o.Attributes[2].Items.Count);
			if (!o.Attributes.TryGetValue(attr, out v))
				return null;
			if (o.Ic == 8 && attr == 2)
				return Val.DateTimeOf(v.AsDateTime() + (DateTime.Now - o.SetAt));
			return v;
		}

		/// <summary>
		/// Reads an attribute; a profile buffer (class 7 attribute 2) by the selector's range of
		/// times (its entries' first column) or of entries.
		/// </summary>
		public unsafe Result Get(string obis, int ic, int attr, ACCESS_SELECTOR* sel, out Val value)
		{
			CosemObject o = Find(obis, ic);
			value = o != null ? Read(o, attr) : null;
			if (value == null)
				return Result.ObjectUndefined;
			if (ic == 15 && attr == 7)
				return Result.ReadWriteDenied;
			if (ic == 7 && attr == 2 && sel != null && sel->Selector != 0)
			{
				List<Val> rows = value.Items;
				if (sel->Selector == 1)
				{
					DateTime from = Time(sel->From), to = Time(sel->To);
					rows = rows.Where(r => r.Items[0].AsDateTime() >= from && r.Items[0].AsDateTime() <= to).ToList();
				}
				else
				{
					int first = (int)Math.Max(sel->FromEntry, 1), last = sel->ToEntry == 0 ? rows.Count : (int)Math.Min(sel->ToEntry, (uint)rows.Count);
					rows = rows.Skip(first - 1).Take(Math.Max(0, last - first + 1)).ToList();
				}
				value = new Val { Type = DLMS_TYPE.Array, Items = rows };
			}
			return Result.Ok;
		}

		static DateTime Time(Zaltetra.DATETIME t)
		{
			return new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Min, t.Sec);
		}

		/// <summary>
		/// Writes an attribute the meter holds, of the type it holds; a password (the association's
		/// secret, class 15 attribute 7) changes the meter's password.
		/// </summary>
		public Result Write(string obis, int ic, int attr, Val v)
		{
			CosemObject o = Find(obis, ic);
			Val old;
			if (o == null || !o.Attributes.TryGetValue(attr, out old))
				return Result.ObjectUndefined;
			if (o.ReadOnly.Contains(attr) || (ic == 7 && attr == 7))
				return Result.ReadWriteDenied;
			if (old.Type != DLMS_TYPE.NullData && old.Type != v.Type)
				return Result.TypeUnmatched;
			Store(o, attr, v);
			if (ic == 15 && attr == 7)
				Password = System.Text.Encoding.ASCII.GetString(v.Bytes);
			return Result.Ok;
		}

		/// <summary>
		/// Runs a method: disconnect/reconnect (class 70: 1, 2), reset of a register or a profile
		/// (class 3, 4: 1; class 7: 1), shift of the clock by seconds (class 8: 6), activation of
		/// the passive calendar (class 20: 1), a new password (class 15: 2), a script (class 9: 1),
		/// a key (class 64: 2), reset of an arbitrator (class 68, and the module's arbitrators of
		/// class 12: 2).
		/// </summary>
		public Result Execute(string obis, int ic, int method, Val param)
		{
			CosemObject o = Find(obis, ic);
			if (o == null)
				return Result.ObjectUndefined;
			switch (ic * 100 + method)
			{
				case 7001:
				case 7002:
					Store(o, 2, Val.Of(DLMS_TYPE.Boolean, method == 2 ? 1 : 0));
					Store(o, 3, Val.Of(DLMS_TYPE.Enum, method == 2 ? 1 : 0));
					return Result.Ok;
				case 301:
				case 401:
					Store(o, 2, Val.Of(o.Attributes[2].Type, 0));
					return Result.Ok;
				case 701:
					o.Attributes[2].Items.Clear();
					return Result.Ok;
				case 806:
					o.SetAt -= TimeSpan.FromSeconds(param.Int);
					return Result.Ok;
				case 2001:
					for (int a = 6; a <= 9; a++)
						if (o.Attributes.ContainsKey(a))
							o.Attributes[a - 4] = o.Attributes[a];
					return Result.Ok;
				case 1502:
					Password = System.Text.Encoding.ASCII.GetString(param.Bytes);
					return Result.Ok;
				case 6402:
					foreach (Val key in param.Items)
						Keys[key.Items[0].Int] = key.Items[1].Bytes;
					return Result.Ok;
				case 901:
					return RunScript(o, param.Int);
				case 1202:
				case 6802:
					o.Attributes.Remove(5);
					o.Attributes.Remove(6);
					return Result.Ok;
			}
			return Result.NotSupported;
		}
	}

	public partial class Meter
	{
		/// <summary>
		/// Runs the script with this identifier of a script table (its scripts: attribute 2, an
		/// array of structure(identifier, array of structure(service, class, logical name, index,
		/// parameter))): service 1 writes the attribute, service 2 runs the method.
		/// </summary>
		Result RunScript(CosemObject table, long id)
		{
			Val script = table.Attributes.ContainsKey(2) ? table.Attributes[2].Items.FirstOrDefault(i => i.Items[0].Int == id) : null;
			if (script == null)
				return Result.ObjectUndefined;
			foreach (Val a in script.Items[1].Items)
			{
				string obis = string.Join(".", a.Items[2].Bytes);
				Result r = a.Items[0].Int == 1 ? Write(obis, (int)a.Items[1].Int, (int)a.Items[3].Int, a.Items[4]) : Execute(obis, (int)a.Items[1].Int, (int)a.Items[3].Int, a.Items[4]);
				if (r != Result.Ok)
					return r;
			}
			return Result.Ok;
		}
	}

	/// <summary>
	/// The meters on the line, by address. A run fills them from DlmsProt.txt beside this library
	/// when it is there: "meter ADDRESS PASSWORD" starts a meter, then "OBIS CLASS ATTRIBUTE [ro]
	/// VALUE" lines (Val.Parse); '#' starts a comment.
	/// </summary>
	public static class Meters
	{
		public static Dictionary<uint, Meter> All = new Dictionary<uint, Meter>();

		static Meters()
		{
			string file = Path.Combine(Path.GetDirectoryName(typeof(Meters).Assembly.Location), "DlmsProt.txt");
			if (File.Exists(file))
				Load(file);
		}

		public static Meter Add(uint address, string password)
		{
			return All[address] = new Meter { Address = address, Password = password };
		}

		public static void Load(string fileName)
		{
			Meter meter = null;
			foreach (string line in File.ReadAllLines(fileName).Select(l => l.Split('#')[0].Trim()).Where(l => l != ""))
			{
				string[] f = line.Split(new[] { ' ' }, 5, StringSplitOptions.RemoveEmptyEntries);
				if (f[0] == "meter")
				{
					meter = Add(uint.Parse(f[1]), f.Length > 2 ? f[2] : "");
					continue;
				}
				bool ro = f[3] == "ro";
				string value = ro ? f[4] : string.Join(" ", f.Skip(3));
				meter.Set(f[0], int.Parse(f[1]), int.Parse(f[2]), value, ro);
			}
		}
	}
}
