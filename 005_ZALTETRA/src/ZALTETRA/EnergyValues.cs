/*
 * Gathers energy readings in a dictionary keyed by tariff and timestamp, merging repeats by sum or
 * by maximum, and then copies them into unmanaged DATA records. A record's tariff key is the int
 * at offset 4 times 16 plus the int at offset 8, and its time is the DATETIME at offset 24. A
 * found value goes to the double at offset 16 and its state to the int at offset 12. The
 * dictionary has to be filled with AddValue or AddAndSravnValue before ApplyValue, IsApplyValue or
 * IsNotDataValue read it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Zaltetra
{
	internal class EnergyValues : IDisposable
	{
		public EnergyValues()
		{
			this.cDict = new Dictionary<string, EnergyValue>(500);
		}

		private void ClearValues()
		{
			this.cDict.Clear();
		}

		/// <summary>
		/// currentDT matters only when the key is new, because it sets the starting state; repeated
		/// keys go through EnergyValue.Add.
		/// </summary>
		public void AddValue(int tarifId, double value, DATETIME dt, DateTime currentDT)
		{
			string text = EnergyValue.GetKey(Tools.ToDateTime(dt), tarifId);
			if (this.cDict.ContainsKey(text))
			{
				text = EnergyValue.GetKey(Tools.ToDateTime(dt), tarifId);
				this.cDict[text].Add(value);
			}
			else
			{
				EnergyValue energyValue = new EnergyValue(tarifId, value, dt, currentDT);
				this.cDict.Add(energyValue.GetKey(), energyValue);
			}
		}

		public void AddAndSravnValue(int tarifId, double value, DATETIME dt, DateTime currentDT)
		{
			string text = EnergyValue.GetKey(Tools.ToDateTime(dt), tarifId);
			if (this.cDict.ContainsKey(text))
			{
				text = EnergyValue.GetKey(Tools.ToDateTime(dt), tarifId);
				this.cDict[text].AddAndSravn(value);
			}
			else
			{
				EnergyValue energyValue = new EnergyValue(tarifId, value, dt, currentDT);
				this.cDict.Add(energyValue.GetKey(), energyValue);
			}
		}

		public unsafe void ApplyValue(DATA* data, DateTime currentDT)
		{
			// Offset 4 holding 2 and offset 8 holding 3 give tariff key 35, which must equal the
			// tarifId given to AddValue. An offset-8 value of 16 or more collides with another
			// key, since 1*16+16 equals 2*16+0.
			int num = *(int*)((long)data + 4L) * 16 + *(int*)((long)data + 8L);
			DATA* ptr = (DATA*)((long)data + 24L);
			string text = EnergyValue.GetKey(Tools.ToDateTime(*(DATETIME*)ptr), num);
			if (this.cDict.ContainsKey(text))
			{
				EnergyValue energyValue = this.cDict[text];
				*(double*)((long)data + 16L) = energyValue.GetValue();
				*(int*)((long)data + 12L) = energyValue.GetState();
			}
			else
			{
				int num2;
				// With no stored value only the state is set: 1 for a time before currentDT, 3 for
				// a time at or after it. The double at offset 16 is left as it was.
				if (!(Tools.ToDateTime(*(DATETIME*)ptr) >= currentDT))
				{
					num2 = 1;
				}
				else
				{
					num2 = 3;
				}
				int num3 = num2;
				*(int*)((long)data + 12L) = num3;
			}
		}

		/// <summary>
		/// Writes to the record only when a stored value exists and then returns true; otherwise
		/// the record is untouched and false is returned. currentDT is not read.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsApplyValue(DATA* data, DateTime currentDT)
		{
			int num = *(int*)((long)data + 4L) * 16 + *(int*)((long)data + 8L);
			DATETIME dt = *(DATETIME*)((long)data + 24L);
			string text = EnergyValue.GetKey(Tools.ToDateTime(dt), num);
			if (this.cDict.ContainsKey(text))
			{
				EnergyValue energyValue = this.cDict[text];
				*(double*)((long)data + 16L) = energyValue.GetValue();
				*(int*)((long)data + 12L) = energyValue.GetState();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Inverse of IsApplyValue: only records without a stored value are changed, getting the
		/// same state 1 or 3 as ApplyValue, and true is returned for them.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsNotDataValue(DATA* data, DateTime currentDT)
		{
			int num = *(int*)((long)data + 4L) * 16 + *(int*)((long)data + 8L);
			DATA* ptr = (DATA*)((long)data + 24L);
			string text = EnergyValue.GetKey(Tools.ToDateTime(*(DATETIME*)ptr), num);
			if (!this.cDict.ContainsKey(text))
			{
				int num2;
				if (!(Tools.ToDateTime(*(DATETIME*)ptr) >= currentDT))
				{
					num2 = 1;
				}
				else
				{
					num2 = 3;
				}
				int num3 = num2;
				*(int*)((long)data + 12L) = num3;
				return true;
			}
			return false;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.cDict.Clear();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private Dictionary<string, EnergyValue> cDict;
	}
}
