/*
 * Fills quality-of-supply values from the meter. Each handler builds a request name per value,
 * reads them through ReadValues, and writes each parsed number into the host's DATA or DATA_EX
 * record. ReadValues queues the distinct requests in readParams for one group read. It takes each
 * name's answer from groupValues, or else asks for that name alone.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Zaltetra;
using Zaltetra.Data;

namespace v1
{
	/// <summary>
	/// Every quality page reads its channels' present values: channel c of caption ID n as
	/// "Qn()", answering one number; queued for one group read where the link reads groups, the
	/// rest read one by one. A value read gets state 0.
	/// </summary>
	internal partial class ReadDataQual
	{
		/// <summary>
		/// The items this object built, by ID, for their channels' captions.
		/// </summary>
		private Dictionary<int, DataItem> items = new Dictionary<int, DataItem>();

		/// <summary>
		/// The handlers differ only in the list type they receive: CData lists go to ReadQual, and
		/// CData40 lists go to ReadQual40.
		/// </summary>
		private unsafe void GetQualData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
		{
			ReadQual(Session, datas, IsOpenSes);
		}

		private unsafe void GetQualData40(SESSION Session, List<CData40> datas, void* pProcessCallBack, bool* IsOpenSes)
		{
			ReadQual40(Session, datas, IsOpenSes);
		}

		private unsafe void GetQualData_308spds(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
		{
			ReadQual(Session, datas, IsOpenSes);
		}

		private unsafe void GetQualData40_308spds(SESSION Session, List<CData40> datas, void* pProcessCallBack, bool* IsOpenSes)
		{
			ReadQual40(Session, datas, IsOpenSes);
		}

		private unsafe void GetQualData_208(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
		{
			ReadQual(Session, datas, IsOpenSes);
		}

		private unsafe void GetQualData40_208(SESSION Session, List<CData40> datas, void* pProcessCallBack, bool* IsOpenSes)
		{
			ReadQual40(Session, datas, IsOpenSes);
		}

		private unsafe void GetQualData_208spds(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
		{
			ReadQual(Session, datas, IsOpenSes);
		}

		private unsafe void GetQualData40_208spds(SESSION Session, List<CData40> datas, void* pProcessCallBack, bool* IsOpenSes)
		{
			ReadQual40(Session, datas, IsOpenSes);
		}

		private unsafe void GetQualDataAsymmetry(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
		{
			ReadQual(Session, datas, IsOpenSes);
		}

		private unsafe void GetQualData40Asymmetry(SESSION Session, List<CData40> datas, void* pProcessCallBack, bool* IsOpenSes)
		{
			ReadQual40(Session, datas, IsOpenSes);
		}

		private unsafe void GetQualDataQualUF(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
		{
			ReadQual(Session, datas, IsOpenSes);
		}

		private unsafe void ReadQual(SESSION Session, List<CData> datas, bool* IsOpenSes)
		{
			// names is built in the order of datas, so names[i] is the request for datas[i].
			// Values with the same caption share one answer.
			List<string> names = new List<string>();
			foreach (CData data in datas)
				names.Add(GetName(data.DataID, data.MCID));
			Dictionary<string, double> values = ReadValues(Session, names, IsOpenSes);
			for (int i = 0; i < datas.Count; i++)
			{
				// A name missing from values (no answer, ERR, or a non-number) leaves the record's
				// value and state as they were.
				if (values.ContainsKey(names[i]))
				{
					((DATA*)datas[i].pdata)->Value = values[names[i]];
					((DATA*)datas[i].pdata)->State = 0;
				}
			}
		}

		private unsafe void ReadQual40(SESSION Session, List<CData40> datas, bool* IsOpenSes)
		{
			List<string> names = new List<string>();
			foreach (CData40 data in datas)
				names.Add(GetName(data.DataID, data.MCID));
			Dictionary<string, double> values = ReadValues(Session, names, IsOpenSes);
			for (int i = 0; i < datas.Count; i++)
			{
				// Same rule as ReadQual, written through the extended record.
				if (values.ContainsKey(names[i]))
				{
					((DATA_EX*)datas[i].pdata)->Value = values[names[i]];
					((DATA_EX*)datas[i].pdata)->State = 0;
				}
			}
		}

		private string GetName(int dataID, int mcid)
		{
			// A channel with caption ID 1234 gives "Q1234". An item ID not in items makes the
			// dictionary throw KeyNotFoundException.
			return "Q" + this.items[dataID].MCList[mcid].GetCaptionID();
		}

		private unsafe Dictionary<string, double> ReadValues(SESSION Session, List<string> names, bool* IsOpenSes)
		{
			if (!*IsOpenSes)
			{
				ce308.Prot.dll.OpenSesWhithIdentif(Session, true);
				*IsOpenSes = true;
			}
			// readParams is rebuilt on each call, with duplicates dropped, so the group read asks
			// only for this call's names.
			this.readParams.Clear();
			foreach (string name in names)
			{
				if (!this.readParams.Contains(name + "()"))
					this.readParams.Add(name + "()");
			}
			// Cleared first, so an answer left over from an earlier group read is not taken for
			// this one.
			ce308.Prot.dll.groupValues.Clear();
			DoReadData(Session);
			Dictionary<string, double> values = new Dictionary<string, double>();
			foreach (string name in names)
			{
				string[] answer;
				// A name that appears twice is parsed only once, provided its first parse
				// succeeded.
				if (values.ContainsKey(name))
					continue;
				if (!ce308.Prot.dll.groupValues.TryGetValue(name, out answer))
				{
					ce308.Prot.dll.ReadAllWithError(name + "()");
					// ToArray takes a copy of the single read's answer.
					answer = ce308.Prot.dll.valuesArr.ToArray();
				}
				double value;
				// Only the first field counts, parsed with the invariant culture, so "230.5" gives
				// 230.5 whatever the host's locale.
				if (answer.Length > 0 && double.TryParse(answer[0], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
					values[name] = value;
			}
			return values;
		}
	}
}
