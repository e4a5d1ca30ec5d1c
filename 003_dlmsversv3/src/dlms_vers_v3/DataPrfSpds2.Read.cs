using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Data;
using Zaltetra.Config;
using dlms_vers;
using dlms_vers_v1;

namespace dlms_vers_v3
{
	internal unsafe partial class DataPrfSpds2
	{
		const string OBIS_PRF = "1.0.99.1.0.255";

		public DataItem CreateItemPrf(int id, int captID)
		{
			return CreateItemPrf(id, captID, true);
		}

		/// <summary>
		/// The objects of the load profile's six columns after the clock, as the meter captures
		/// them; a column the meter lacks, or whose object is not a profile object, has an empty
		/// one (no PQ type).
		/// </summary>
		private void ReadCaptureObjects(SESSION Session, ref bool IsOpenSes)
		{
			bool open = IsOpenSes;
			List<CaptureDataObject> captList = SpodesDataArchiv1_9.ReadCaptureList(Session, OBIS_PRF, &open);
			IsOpenSes = open;
			PrfObject[] all = GetObisFor308();
			for (int i = 0; i < PrfDataObjectsArray.Length; i++)
			{
				PrfObject obj = null;
				if (i + 1 < captList.Count)
					obj = FindInArray(captList[i + 1].CosemObj.Obis, captList[i + 1].CosemObj.Ic, all);
				PrfDataObjectsArray[i] = obj ?? new PrfObject();
			}
		}

		/// <summary>
		/// Each value from the profile entry stamped with its time, the column of its channel,
		/// scaled as its register and in kilo units for energies and powers; values without an
		/// entry get the state of missing data, or 3 when their interval has not ended on the
		/// meter's clock.
		/// </summary>
		private void GetProfData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
		{
			if (PrfDataObjectsArray[0] == null)
				ReadCaptureObjects(Session, ref *IsOpenSes);
			for (int i = 0; i < datas.Count; i++)
				datas[i].pdata->State = int.MinValue;

			List<CaptureDataObject> captList;
			List<VARVALUE_CS> rows = SpodesDataArchiv1_9.ReadProfile(Session, OBIS_PRF, FindMinTime(datas), FindMaxTime(datas), IsOpenSes, out captList);
			for (int r = 0; r < rows.Count; r++)
			{
				DateTime dt = SpodesDataArchiv1_9.ToDateTime(rows[r].Items[0]);
				for (int i = 0; i < datas.Count; i++)
				{
					int col = datas[i].MCID + 1;
					if (datas[i].DT == dt && col < captList.Count)
					{
						datas[i].Value = SpodesDataArchiv1_9.ColumnValue(Session, captList[col], rows[r].Items[col], PrfDataObjectsArray[datas[i].MCID].Kilo == 10 ? 3 : 0);
						uint state = (uint)datas[i].pdata->State;
						SetPrfStateOkData(ref state);
						datas[i].pdata->State = (int)state;
					}
				}
			}

			DateTime now = ReadDataTools.GetCurrentDTTime(Session);
			for (int i = 0; i < datas.Count; i++)
			{
				if (datas[i].pdata->State != int.MinValue)
					continue;
				uint state = (uint)datas[i].pdata->State;
				if (datas[i].DT >= now)
					state = 3;
				else
					SetPrfStateNotData(ref state);
				datas[i].pdata->State = (int)state;
			}
		}
	}

	internal partial class ReadDataCurrent_x07
	{
		/// <summary>
		/// Current energies of the four channels by tariff, in kWh (kvarh).
		/// </summary>
		private unsafe void GetCurrSummChanel(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
		{
			for (int i = 0; i < datas.Count; i++)
				ReadEnergy(GetObisCode(GetArrayForCurrent(datas[i].MCID), datas[i].TariffID), Session, datas[i], IsOpenSes);
		}

		/// <summary>
		/// Energies of the line and transformer losses by tariff.
		/// </summary>
		private unsafe void GetCurrSpecChanel(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
		{
			for (int i = 0; i < datas.Count; i++)
				ReadEnergy(GetObisCode(GetArrayForSpec(datas[i].MCID), datas[i].TariffID), Session, datas[i], IsOpenSes);
		}

		private static unsafe void ReadEnergy(CosemConst.CosemObjectM obj, SESSION Session, CData data, bool* IsOpenSes)
		{
			double value;
			if (obj != null && SpodesDataQual1_9.ReadRegister(Session, obj.Obis.ToString(), 3, IsOpenSes, out value))
			{
				data.Value = value;
				data.pdata->State = 0;
			}
		}
	}

	internal partial class CItem_x07_Wrapped
	{
		/// <summary>
		/// The bit of the parameter's port (its position in the group) in the word of the
		/// parameter's object (class 1, attribute 2): wrapper (1) or HDLC (0) on that port.
		/// </summary>
		internal static unsafe void HldcTcpReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
		{
			CfgValue.SetLong(configRequest.GetValue(0), CfgValue.ReadBit(Session, sender.ObisCode, 1, 2, configRequest.ParameterID));
		}

		internal static unsafe void HldcTcpWriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
		{
			CfgValue.WriteBit(Session, sender.ObisCode, 1, 2, configRequest.ParameterID, CfgValue.GetLong(configRequest.GetValue(0)));
		}
	}
}
