/*
 * Builds the data items this reader exposes. Each item gets a fixed code, the same InitDataItem
 * settings, tariff 6002 and a fixed list of DataMC channels. Its data callbacks are wired to
 * handler methods of this class, and it is stored in items under the caller's id and also
 * returned. DoReadData works separately: it joins the queued readParams fragments into one or more
 * ReadGroup calls on the session, but only when ce308.Prot.dll reports that group reading is on.
 */
using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Data;

namespace v1
{
	internal unsafe partial class ReadDataQual
	{
		/// <summary>
		/// Set from the spodes argument by CreateItem208 and CreateItem208Spds. One field serves
		/// the whole instance, so whichever of those two ran last decides its value for every item
		/// built here.
		/// </summary>
		private bool _spodes;

		/// <summary>
		/// Fragments queued for group reading, which DoReadData joins in list order. It is created
		/// in the constructor, so the Count check in DoReadData needs no null test.
		/// </summary>
		private List<string> readParams;

		public ReadDataQual()
		{
			this.readParams = new List<string>();
		}

		/// <summary>
		/// Extended form of CreateItem: the same code 1400 and the same 29 channels in the same
		/// order, then 11 more (8650 to 8652, 2467 to 2470 and 8730 to 8733), 40 in all. It wires
		/// the _308spds handlers instead of the plain ones.
		/// </summary>
		public DataItem CreateItemCe308Spds(int id)
		{
			DataItem dataItem = new DataItem(id, 1400, true);
			dataItem.InitDataItem(true, false, 0, 6, 1);
			dataItem.AddTarif(6002);
			// As in CreateItem, the first twelve channels pass 10 as the fourth argument and all
			// later channels pass 0.
			dataItem.AddMC(new DataMC(2401, 3, 11, 10, false));
			dataItem.AddMC(new DataMC(2402, 3, 12, 10, false));
			dataItem.AddMC(new DataMC(2403, 3, 13, 10, false));
			dataItem.AddMC(new DataMC(2404, 3, 10, 10, false));
			dataItem.AddMC(new DataMC(2405, 3, 15, 10, false));
			dataItem.AddMC(new DataMC(2406, 3, 16, 10, false));
			dataItem.AddMC(new DataMC(2407, 3, 17, 10, false));
			dataItem.AddMC(new DataMC(2408, 3, 14, 10, false));
			dataItem.AddMC(new DataMC(2409, 3, 7, 10, false));
			dataItem.AddMC(new DataMC(2410, 3, 8, 10, false));
			dataItem.AddMC(new DataMC(2411, 3, 9, 10, false));
			dataItem.AddMC(new DataMC(2412, 3, 6, 10, false));
			dataItem.AddMC(new DataMC(2417, 3, 27, 0, false));
			dataItem.AddMC(new DataMC(2418, 3, 28, 0, false));
			dataItem.AddMC(new DataMC(2419, 3, 29, 0, false));
			dataItem.AddMC(new DataMC(2420, 3, 34, 0, false));
			dataItem.AddMC(new DataMC(2421, 3, 35, 0, false));
			dataItem.AddMC(new DataMC(2422, 3, 36, 0, false));
			dataItem.AddMC(new DataMC(2423, 3, 23, 0, false));
			dataItem.AddMC(new DataMC(2424, 3, 24, 0, false));
			dataItem.AddMC(new DataMC(2425, 3, 25, 0, false));
			dataItem.AddMC(new DataMC(2426, 3, 22, 0, false));
			dataItem.AddMC(new DataMC(2434, 3, 37, 0, false));
			dataItem.AddMC(new DataMC(2435, 3, 38, 0, false));
			dataItem.AddMC(new DataMC(2436, 3, 39, 0, false));
			dataItem.AddMC(new DataMC(2440, 3, 40, 0, false));
			dataItem.AddMC(new DataMC(2442, 3, 238, 0, false));
			dataItem.AddMC(new DataMC(2443, 3, 239, 0, false));
			dataItem.AddMC(new DataMC(2444, 3, 240, 0, false));
			dataItem.AddMC(new DataMC(8650, 3, 30, 0, false));
			dataItem.AddMC(new DataMC(8651, 3, 31, 0, false));
			dataItem.AddMC(new DataMC(8652, 3, 32, 0, false));
			dataItem.AddMC(new DataMC(2467, 3, 19, 0, false));
			dataItem.AddMC(new DataMC(2468, 3, 20, 0, false));
			dataItem.AddMC(new DataMC(2469, 3, 21, 0, false));
			dataItem.AddMC(new DataMC(2470, 3, 18, 0, false));
			dataItem.AddMC(new DataMC(8731, 3, 251, 0, false));
			dataItem.AddMC(new DataMC(8732, 3, 252, 0, false));
			dataItem.AddMC(new DataMC(8733, 3, 253, 0, false));
			dataItem.AddMC(new DataMC(8730, 3, 250, 0, false));
			dataItem.OnGetData += new GetDataItemEventHandler(GetQualData_308spds);
			dataItem.OnGetData40 += new GetDataItem40EventHandler(GetQualData40_308spds);
			// GetDataLastIndex is shared by the items of every builder here except
			// CreateQualityItem, so each of them reports last index 1.
			dataItem.OnGetDataLastIndex += new GetDataLastIndexEventHandler(GetDataLastIndex);
			// Stored under the caller's id; the same item is returned so the caller can keep
			// working with it.
			this.items[id] = dataItem;
			return dataItem;
		}

		/// <summary>
		/// Builds the code-8708 item with 15 channels and the _208 handlers. It matches
		/// CreateItem208Spds except that it lacks channels 2471 to 2474 and wires other handlers;
		/// like that method, it overwrites _spodes.
		/// </summary>
		public DataItem CreateItem208(int id, bool spodes)
		{
			this._spodes = spodes;
			DataItem dataItem = new DataItem(id, 8708, true);
			dataItem.InitDataItem(true, false, 0, 6, 1);
			dataItem.AddTarif(6002);
			dataItem.AddMC(new DataMC(2413, 3, 11, 10, false));
			dataItem.AddMC(new DataMC(2414, 3, 12, 10, false));
			dataItem.AddMC(new DataMC(2415, 3, 15, 10, false));
			dataItem.AddMC(new DataMC(2416, 3, 16, 10, false));
			dataItem.AddMC(new DataMC(2427, 3, 7, 10, false));
			dataItem.AddMC(new DataMC(2428, 3, 8, 10, false));
			dataItem.AddMC(new DataMC(2429, 3, 27, 0, false));
			dataItem.AddMC(new DataMC(2430, 3, 28, 0, false));
			dataItem.AddMC(new DataMC(2431, 3, 34, 0, false));
			dataItem.AddMC(new DataMC(2432, 3, 477, 0, false));
			dataItem.AddMC(new DataMC(2433, 3, 23, 0, false));
			dataItem.AddMC(new DataMC(2437, 3, 24, 0, false));
			dataItem.AddMC(new DataMC(2438, 3, 37, 0, false));
			dataItem.AddMC(new DataMC(2439, 3, 38, 0, false));
			dataItem.AddMC(new DataMC(2440, 3, 40, 0, false));
			dataItem.OnGetData += new GetDataItemEventHandler(GetQualData_208);
			dataItem.OnGetData40 += new GetDataItem40EventHandler(GetQualData40_208);
			dataItem.OnGetDataLastIndex += new GetDataLastIndexEventHandler(GetDataLastIndex);
			this.items[id] = dataItem;
			return dataItem;
		}

		public DataItem CreateItem208Spds(int id, bool spodes)
		{
			this._spodes = spodes;
			DataItem dataItem = new DataItem(id, 8708, true);
			dataItem.InitDataItem(true, false, 0, 6, 1);
			dataItem.AddTarif(6002);
			dataItem.AddMC(new DataMC(2413, 3, 11, 10, false));
			dataItem.AddMC(new DataMC(2414, 3, 12, 10, false));
			dataItem.AddMC(new DataMC(2415, 3, 15, 10, false));
			dataItem.AddMC(new DataMC(2416, 3, 16, 10, false));
			dataItem.AddMC(new DataMC(2427, 3, 7, 10, false));
			dataItem.AddMC(new DataMC(2428, 3, 8, 10, false));
			dataItem.AddMC(new DataMC(2429, 3, 27, 0, false));
			dataItem.AddMC(new DataMC(2430, 3, 28, 0, false));
			dataItem.AddMC(new DataMC(2431, 3, 34, 0, false));
			dataItem.AddMC(new DataMC(2432, 3, 477, 0, false));
			dataItem.AddMC(new DataMC(2433, 3, 23, 0, false));
			dataItem.AddMC(new DataMC(2437, 3, 24, 0, false));
			dataItem.AddMC(new DataMC(2438, 3, 37, 0, false));
			dataItem.AddMC(new DataMC(2439, 3, 38, 0, false));
			dataItem.AddMC(new DataMC(2440, 3, 40, 0, false));
			// These four channels are the only additions to CreateItem208's list; every entry
			// above matches it one for one.
			dataItem.AddMC(new DataMC(2471, 3, 19, 0, false));
			dataItem.AddMC(new DataMC(2472, 3, 20, 0, false));
			dataItem.AddMC(new DataMC(2473, 3, 251, 0, false));
			dataItem.AddMC(new DataMC(2474, 3, 252, 0, false));
			dataItem.OnGetData += new GetDataItemEventHandler(GetQualData_208spds);
			dataItem.OnGetData40 += new GetDataItem40EventHandler(GetQualData40_208spds);
			dataItem.OnGetDataLastIndex += new GetDataLastIndexEventHandler(GetDataLastIndex);
			this.items[id] = dataItem;
			return dataItem;
		}

		/// <summary>
		/// Base code-1400 item with 29 channels and the plain GetQualData handlers;
		/// CreateItemCe308Spds starts from this same list.
		/// </summary>
		public DataItem CreateItem(int id)
		{
			DataItem dataItem = new DataItem(id, 1400, true);
			dataItem.InitDataItem(true, false, 0, 6, 1);
			dataItem.AddTarif(6002);
			dataItem.AddMC(new DataMC(2401, 3, 11, 10, false));
			dataItem.AddMC(new DataMC(2402, 3, 12, 10, false));
			dataItem.AddMC(new DataMC(2403, 3, 13, 10, false));
			dataItem.AddMC(new DataMC(2404, 3, 10, 10, false));
			dataItem.AddMC(new DataMC(2405, 3, 15, 10, false));
			dataItem.AddMC(new DataMC(2406, 3, 16, 10, false));
			dataItem.AddMC(new DataMC(2407, 3, 17, 10, false));
			dataItem.AddMC(new DataMC(2408, 3, 14, 10, false));
			dataItem.AddMC(new DataMC(2409, 3, 7, 10, false));
			dataItem.AddMC(new DataMC(2410, 3, 8, 10, false));
			dataItem.AddMC(new DataMC(2411, 3, 9, 10, false));
			dataItem.AddMC(new DataMC(2412, 3, 6, 10, false));
			dataItem.AddMC(new DataMC(2417, 3, 27, 0, false));
			dataItem.AddMC(new DataMC(2418, 3, 28, 0, false));
			dataItem.AddMC(new DataMC(2419, 3, 29, 0, false));
			dataItem.AddMC(new DataMC(2420, 3, 34, 0, false));
			dataItem.AddMC(new DataMC(2421, 3, 35, 0, false));
			dataItem.AddMC(new DataMC(2422, 3, 36, 0, false));
			dataItem.AddMC(new DataMC(2423, 3, 23, 0, false));
			dataItem.AddMC(new DataMC(2424, 3, 24, 0, false));
			dataItem.AddMC(new DataMC(2425, 3, 25, 0, false));
			dataItem.AddMC(new DataMC(2426, 3, 22, 0, false));
			dataItem.AddMC(new DataMC(2434, 3, 37, 0, false));
			dataItem.AddMC(new DataMC(2435, 3, 38, 0, false));
			dataItem.AddMC(new DataMC(2436, 3, 39, 0, false));
			dataItem.AddMC(new DataMC(2440, 3, 40, 0, false));
			dataItem.AddMC(new DataMC(2442, 3, 238, 0, false));
			dataItem.AddMC(new DataMC(2443, 3, 239, 0, false));
			dataItem.AddMC(new DataMC(2444, 3, 240, 0, false));
			dataItem.OnGetData += new GetDataItemEventHandler(GetQualData);
			dataItem.OnGetData40 += new GetDataItem40EventHandler(GetQualData40);
			dataItem.OnGetDataLastIndex += new GetDataLastIndexEventHandler(GetDataLastIndex);
			this.items[id] = dataItem;
			return dataItem;
		}

		/// <summary>
		/// Returns 1 on every call. The callback takes no arguments, so it cannot tell apart the
		/// items it is attached to.
		/// </summary>
		public uint GetDataLastIndex()
		{
			return (uint)1;
		}

		/// <summary>
		/// Code-8664 item with eight channels. The first three (8650 to 8652, with third arguments
		/// 30 to 32) also appear in CreateItemCe308Spds.
		/// </summary>
		public DataItem CreateItemAsymmetryVola(int id)
		{
			DataItem dataItem = new DataItem(id, 8664, true);
			dataItem.InitDataItem(true, false, 0, 6, 1);
			dataItem.AddTarif(6002);
			dataItem.AddMC(new DataMC(8650, 3, 30, 0, false));
			dataItem.AddMC(new DataMC(8651, 3, 31, 0, false));
			dataItem.AddMC(new DataMC(8652, 3, 32, 0, false));
			dataItem.AddMC(new DataMC(8653, 3, 243, 0, false));
			dataItem.AddMC(new DataMC(8654, 3, 242, 0, false));
			dataItem.AddMC(new DataMC(8655, 3, 241, 0, false));
			dataItem.AddMC(new DataMC(8656, 3, 245, 0, false));
			dataItem.AddMC(new DataMC(8657, 3, 244, 0, false));
			dataItem.OnGetData += new GetDataItemEventHandler(GetQualDataAsymmetry);
			dataItem.OnGetData40 += new GetDataItem40EventHandler(GetQualData40Asymmetry);
			dataItem.OnGetDataLastIndex += new GetDataLastIndexEventHandler(GetDataLastIndex);
			this.items[id] = dataItem;
			return dataItem;
		}

		/// <summary>
		/// Code-10816 item with seven channels, each passing 0 as both its third and fourth
		/// argument. Only OnGetData is wired here, whereas the other builders also wire OnGetData40
		/// and OnGetDataLastIndex.
		/// </summary>
		public DataItem CreateQualityItem(int id)
		{
			DataItem dataItem = new DataItem(id, 10816, true);
			dataItem.InitDataItem(true, false, 0, 6, 1);
			dataItem.AddTarif(6002);
			dataItem.AddMC(new DataMC(10817, 3, 0, 0, false));
			dataItem.AddMC(new DataMC(10818, 3, 0, 0, false));
			dataItem.AddMC(new DataMC(10819, 3, 0, 0, false));
			dataItem.AddMC(new DataMC(10820, 3, 0, 0, false));
			dataItem.AddMC(new DataMC(10837, 3, 0, 0, false));
			dataItem.AddMC(new DataMC(10838, 3, 0, 0, false));
			dataItem.AddMC(new DataMC(10839, 3, 0, 0, false));
			dataItem.OnGetData += new GetDataItemEventHandler(GetQualDataQualUF);
			this.items[id] = dataItem;
			return dataItem;
		}

		/// <summary>
		/// Returns false without any ReadGroup call when group reading is off or the joined
		/// fragments are empty. Otherwise it returns true after the final ReadGroup; chunks sent
		/// earlier in the loop do not affect the result.
		/// </summary>
		private bool DoReadData(SESSION Session)
		{
			if (!ce308.Prot.dll.IsGroupRead)
			{
				return false;
			}
			string str = "";
			if (this.readParams.Count > 0)
			{
				int num = 0;
				do
				{
					// The length check runs before appending, so the combined string can pass 120
					// by the length of one entry; once it reaches 120, it is sent to ReadGroup
					// and later entries start a new combined string.
					if (str.Length >= 120 && this.readParams[num].Length > 0)
					{
						ce308.Prot.dll.ReadGroup(Session, str);
						str = "";
					}
					str = string.Concat(str, this.readParams[num]);
					num++;
				}
				while (num < this.readParams.Count);
			}
			// This is empty only when the list is empty or every entry is empty. A flush happens
			// only right before a non-empty entry is appended, so after any flush str is
			// non-empty.
			if (str.Length == 0)
			{
				return false;
			}
			ce308.Prot.dll.ReadGroup(Session, str);
			return true;
		}
	}
}
