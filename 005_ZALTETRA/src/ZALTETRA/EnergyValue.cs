/*
 * Holds one energy value for a tariff and timestamp, together with a state bit mask. EnergyValues
 * keys these objects by GetKey and merges repeated readings into them with Add or AddAndSravn.
 */
using System;

namespace Zaltetra
{
	internal class EnergyValue
	{
		public EnergyValue(int tarifID, double value, DATETIME dt, DateTime currentDT)
		{
			this.value = value;
			this.dt = Tools.ToDateTime(dt);
			this.tarifID = tarifID;
			int num;
			// State starts at 0 when the timestamp is at or before currentDT, and at 6 when it is
			// later.
			if (this.dt <= currentDT)
			{
				num = 0;
			}
			else
			{
				num = 6;
			}
			this.state = num;
		}

		public EnergyValue()
		{
		}

		public static string GetKey(DATETIME dt, int tarifID)
		{
			return EnergyValue.GetKey(Tools.ToDateTime(dt), tarifID);
		}

		public static string GetKey(DateTime dt, int tarifID)
		{
			object[] array = new object[7];
			array[0] = tarifID;
			array[1] = dt.Day;
			array[2] = dt.Month;
			array[3] = dt.Year;
			array[4] = dt.Hour;
			array[5] = dt.Minute;
			array[6] = dt.Second;
			// Unlike the CDateUnited key, seconds are included and date parts are zero padded, as
			// tariff:dd.MM.yyyy HH:mm:ss.
			return string.Format("{0}:{1:D2}.{2:D2}.{3:D4} {4:D2}:{5:D2}:{6:D2}", array);
		}

		public string GetKey()
		{
			return EnergyValue.GetKey(this.dt, this.tarifID);
		}

		/// <summary>
		/// Sums the values and sets bits 4 and 8, so state 0 becomes 12 and state 6 becomes 14;
		/// AddAndSravn instead keeps the larger value and sets only bit 4.
		/// </summary>
		public void Add(double value)
		{
			this.value += value;
			this.state |= 12;
		}

		public void AddAndSravn(double value)
		{
			double num;
			if (value > this.value)
			{
				num = value;
			}
			else
			{
				num = this.value;
			}
			this.value = num;
			this.state |= 4;
		}

		public double GetValue()
		{
			return this.value;
		}

		public int GetState()
		{
			return this.state;
		}

		private double value;

		private DateTime dt;

		private int state;

		private int tarifID;
	}
}
