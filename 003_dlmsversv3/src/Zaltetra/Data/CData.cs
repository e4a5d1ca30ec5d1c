using System;
using System.Collections.Generic;

namespace Zaltetra.Data
{
	/// <summary>
	/// One data value the host asks for: the host's DATA record (pdata), which the reader fills,
	/// and its fields as read from it.
	/// </summary>
	public unsafe class CData
	{
		/// <summary>
		/// Offset of the value in the host's record; the state word stands just before it.
		/// </summary>
		public const int s_CData_HEADER = 16;

		public DATA* pdata;
		public int DataID;
		public int MCID;
		public int TariffID;
		public DateTime DT;
		public DateTime DTbyEndDate;

		public CData(DATA* pData)
		{
			pdata = pData;
			DataID = pData->DataID;
			MCID = pData->MCID;
			TariffID = pData->TariffID;
			DT = Tools.ToDateTime(pData->DT);
			DTbyEndDate = DT;
		}

		/// <summary>
		/// The value in the host's record.
		/// </summary>
		public double Value
		{
			get { return pdata->Value; }
			set { pdata->Value = value; }
		}
	}

	/// <summary>
	/// One data value of the 4.0 interface: the host's DATA_EX record with its capture (DT) and
	/// period end (DTbyEndDate) dates.
	/// </summary>
	public unsafe class CData40
	{
		public void* pdata;
		public int DataID;
		public int MCID;
		public int TariffID;
		public DateTime DTbyEndDate;
		private DateTime dt;

		public CData40(DATA_EX* pData)
		{
			pdata = pData;
			DataID = pData->DataID;
			MCID = pData->MCID;
			TariffID = pData->TariffID;
			dt = ToDateTime(pData->CDT);
			DTbyEndDate = ToDateTime(pData->DDT);
		}

		/// <summary>
		/// The date the host asks for (CDT); a reader setting it dates the value in the host's
		/// record (DDT, the date the device gives).
		/// </summary>
		public DateTime DT
		{
			get { return dt; }
			set
			{
				dt = value;
				DATA_EX* p = (DATA_EX*)pdata;
				p->DDT.Year = (ushort)value.Year;
				p->DDT.Month = (ushort)value.Month;
				p->DDT.Day = (ushort)value.Day;
				p->DDT.Hour = (ushort)value.Hour;
				p->DDT.Min = (ushort)value.Minute;
				p->DDT.Sec = (ushort)value.Second;
				p->DDT.MSec = (ushort)value.Millisecond;
			}
		}

		public double Value
		{
			get { return ((DATA_EX*)pdata)->Value; }
			set { ((DATA_EX*)pdata)->Value = value; }
		}

		static DateTime ToDateTime(DATETIME_EX dt)
		{
			return new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Min, dt.Sec, dt.MSec);
		}
	}

	/// <summary>
	/// One measuring channel of a data item: its caption and the PQ description the host asks for
	/// (MC_INFO), given here or by the OnGetMCInfo handler; the item numbers it (MCID).
	/// </summary>
	public unsafe class DataMC
	{
		public int MCID;
		public event GetMCInfoEventHandler OnGetMCInfo;
		public event GetDataByMCEventHandler OnGetData;
		public event GetData40ByMCEventHandler OnGetData40;

		private int captionID;
		private int pqGroup;
		private int pqType;
		private int pqMSU;
		/// <summary>
		/// Set for the channels of a load profile.
		/// </summary>
		public bool IsProfile;

		public DataMC(int captionID, int pqGroup, int pqType, int pqMSU, bool isProfile)
		{
			this.captionID = captionID;
			this.pqGroup = pqGroup;
			this.pqType = pqType;
			this.pqMSU = pqMSU;
			IsProfile = isProfile;
		}

		public DataMC(int captionID, int pqGroup, int pqType, int pqMSU)
			: this(captionID, pqGroup, pqType, pqMSU, false)
		{
		}

		public int GetCaptionID()
		{
			return captionID;
		}

		public void GetMCInfo(SESSION Session, bool* IsOpenSes, MC_INFO* pDesc)
		{
			pDesc->PQGroup = pqGroup;
			pDesc->PQType = pqType;
			pDesc->PQMSU = pqMSU;
			if (OnGetMCInfo != null)
			{
				OnGetMCInfo(this, Session, IsOpenSes, pDesc);
			}
		}

		public void GetData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
		{
			if (OnGetData != null)
			{
				OnGetData(Session, datas, pProcessCallBack, IsOpenSes);
			}
		}

		public void GetData40(SESSION Session, List<CData40> datas, void* pProcessCallBack, bool* IsOpenSes)
		{
			if (OnGetData40 != null)
			{
				OnGetData40(Session, datas, pProcessCallBack, IsOpenSes);
			}
		}
	}
}
