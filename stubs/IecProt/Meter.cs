// Stand-in for the CE308 meter behind the IEC protocol library: a table of answers by request,
// "NAME(args)" -> "(value)(value)...", that a run fills from a text file and a test from code.
// The file is named by the environment variable IECMETER, else iecmeter.txt in the working
// folder; each line is "request=answer" (e.g. "SNUMB()=(123456789)"), or address=, password=,
// group=0|1, plc=0|1 for the meter and its link; "#" starts a comment.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace IecProt
{
	public static class Meter
	{
		public static string Address = "";
		public static string Password = "";
		public static bool GroupRead = true;
		public static bool PLC = false;
		public static Dictionary<string, string> Table = new Dictionary<string, string>();

		static readonly Regex Request = new Regex(@"([^()]+)(?:\(([^)]*)\))?");

		static Meter()
		{
			string file = Environment.GetEnvironmentVariable("IECMETER") ?? "iecmeter.txt";
			if (File.Exists(file))
				Load(file);
		}

		public static void Load(string file)
		{
			foreach (string line in File.ReadAllLines(file))
			{
				int i = line.IndexOf('=');
				if (line.StartsWith("#") || i < 0)
					continue;
				string key = line.Substring(0, i).Trim(), value = line.Substring(i + 1).Trim();
				switch (key)
				{
				case "address": Address = value; break;
				case "password": Password = value; break;
				case "group": GroupRead = value == "1"; break;
				case "plc": PLC = value == "1"; break;
				default: Table[key] = value; break;
				}
			}
		}

		/// <summary>
		/// Answers each "NAME(args)" of the request (a bare "NAME" as "NAME()") in turn: a read with
		/// the table's answer to that request, a write (with the password) by storing "(args)" as the
		/// answer to "NAME()" and an acknowledgement; "NAME(ERR)" for a request the table lacks or a
		/// write without the password.
		/// </summary>
		public static string Answer(string request, bool write, bool withPassword)
		{
			StringBuilder answer = new StringBuilder();
			foreach (Match m in Request.Matches(request))
			{
				string name = m.Groups[1].Value, value;
				if (write)
				{
					if (!withPassword)
						return name + "(ERR)";
					Table[name + "()"] = "(" + m.Groups[2].Value + ")";
					answer.Append('\u0006');
				}
				else if (Table.TryGetValue(name + "(" + m.Groups[2].Value + ")", out value))
					answer.Append(name).Append(value);
				else
					answer.Append(name).Append("(ERR)");
			}
			return answer.ToString();
		}
	}
}
