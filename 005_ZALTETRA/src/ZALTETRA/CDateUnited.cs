/*
 * Indexes an unmanaged array of 40-byte DATA records by a text key, then writes a state value into
 * every indexed record that matches an ID filter and a time comparison. CreateDict must run first.
 * It stores raw pointers into the caller's array, so that memory has to stay alive and at the same
 * address while SetAllByDTPriznak runs. The key is built from the three ints at offsets 0, 4 and 8
 * and the five ushort date parts at offsets 24 to 32. The time that gets compared is the DATETIME
 * read from offset 24.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Zaltetra
{
	internal class CDateUnited : IDisposable
	{
		public CDateUnited()
		{
		}

		private void ClearValues()
		{
			this.cValueList.Clear();
		}

		public unsafe void CreateDict(DATA* data, int Count)
		{
			// Each call replaces the dictionary, dropping pointers into an earlier array; a Count
			// of zero or less leaves it empty.
			this.cValueList = new Dictionary<string, IntPtr>(500);
			if (Count > 0)
			{
				DATA* ptr = data;
				int num = Count;
				do
				{
					string text = CDateUnited.MakeKeyValue(ptr);
					// When two records give the same key only the first is indexed, so
					// SetAllByDTPriznak never updates the later duplicates.
					if (!this.cValueList.ContainsKey(text))
					{
						IntPtr intPtr = new IntPtr((void*)ptr);
						this.cValueList.Add(text, intPtr);
					}
					ptr = (DATA*)((long)ptr + 40L);
					num--;
				}
				while (num > 0);
			}
		}

		/// <summary>
		/// DataID must match exactly, while a negative MCID or TariffID matches any value. Priznak
		/// 0 to 4 selects &gt;, &gt;=, &lt;, &lt;= or == of the record time against dt; any other
		/// priznak matches nothing, so findCount ends at 0.
		/// </summary>
		public unsafe void SetAllByDTPriznak(int DataID, int MCID, int TariffID, DateTime dt, int statevalue, int priznak, int* findCount)
		{
			int i = 0;
			foreach (KeyValuePair<string, IntPtr> item in this.cValueList)
			{
				IntPtr value = item.Value;
				DATA* ptr = (DATA*)value.ToPointer();
				if (*(int*)ptr == DataID)
				{
					if (MCID < 0 || *(int*)((long)ptr + 4L) == MCID)
					{
						if (TariffID < 0 || *(int*)((long)ptr + 8L) == TariffID)
						{
							DateTime dateTime = Tools.ToDateTime(*(DATETIME*)((long)ptr + 24L));
							bool flag;
							switch (priznak)
							{
							case 0:
								flag = (dateTime > dt);
								break;
							case 1:
								flag = (dateTime >= dt);
								break;
							case 2:
								flag = (dateTime < dt);
								break;
							case 3:
								flag = (dateTime <= dt);
								break;
							case 4:
								flag = (dateTime == dt);
								break;
							default:
								continue;
							}
							// Each match gets statevalue written to the int at offset 12 and is
							// counted for findCount.
							if (flag)
							{
								i++;
								*(int*)((long)ptr + 12L) = statevalue;
							}
						}
					}
				}
			}
			*findCount = i;
		}

		private static string MakeKeyValue(int DataID, int MCID, int TariffID, DateTime dt)
		{
			return CDateUnited.MakeKeyValue(DataID, MCID, TariffID, (ushort)dt.Year, (ushort)dt.Month, (ushort)dt.Day, (ushort)dt.Hour, (ushort)dt.Minute);
		}

		private unsafe static string MakeKeyValue(DATA* data)
		{
			return CDateUnited.MakeKeyValue(*(int*)data, *(int*)((long)data + 4L), *(int*)((long)data + 8L), *(ushort*)((long)data + 24L), *(ushort*)((long)data + 26L), *(ushort*)((long)data + 28L), *(ushort*)((long)data + 30L), *(ushort*)((long)data + 32L));
		}

		/// <summary>
		/// Fields are joined by ", " with no padding, so hour 9 and minute 5 give "9, 5". Seconds
		/// are not part of the key, so records that differ only in seconds collide.
		/// </summary>
		private static string MakeKeyValue(int DataID, int MCID, int TariffID, ushort Year, ushort Month, ushort Day, ushort Hour, ushort Min)
		{
			object[] array = new object[8];
			array[0] = DataID;
			array[1] = MCID;
			array[2] = TariffID;
			array[3] = Year;
			array[4] = Month;
			array[5] = Day;
			array[6] = Hour;
			array[7] = Min;
			return string.Format("{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}", array);
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.cValueList.Clear();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Initialized here so ClearValues and Dispose work even before CreateDict has run.
		/// </summary>
		private Dictionary<string, IntPtr> cValueList = new Dictionary<string, IntPtr>();

		private int count;
	}
}
