/*
 * Builds the data and config items for a DLMS device. The profile item reads its channel info and
 * interval from the device through dlms_vers.Prot.dll, each of two config items exposes four
 * read-write parameters over one OBIS object, and the current-readings item picks an OBIS object
 * per channel and tariff. The profile handlers share the static flag Module1.iu: GetProfDataInfo
 * clears it, and the next GetProfMCInfo reads the capture objects once and sets it again. Opening
 * the session is lazy: handlers pass a shared open flag, and ReadTaver opens the session only
 * while that flag is false. Helpers find time bounds in a list, look up profile objects by OBIS,
 * and fold status bits into a profile state word.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using Zaltetra;
using Zaltetra.Data;
using Zaltetra.Config;

namespace dlms_vers_v3
{
	internal unsafe partial class DataPrfSpds2
	{
		/// <summary>
		/// Builds the profile item with six channels and one tariff, and attaches GetProfMCInfo to
		/// every channel and GetProfDataInfo and GetProfData to the item. It also replaces
		/// PrfDataObjectsArray with a new six-slot array, one slot per channel, which GetProfMCInfo
		/// later indexes by MCID.
		/// </summary>
		public DataItem CreateItemPrf(int id, int captID, bool visible)
		{

			DataItem dataItem = new DataItem(id, captID, visible);
			dataItem.InitDataItem(false, false, 5, 1, 60);
			dataItem.AddMC(new DataMC(4510, 3, 1, 10, true));
			dataItem.AddMC(new DataMC(4511, 3, 2, 10, true));
			dataItem.AddMC(new DataMC(4512, 3, 3, 10, true));
			dataItem.AddMC(new DataMC(4513, 3, 4, 10, true));
			dataItem.AddMC(new DataMC(4514, 0, 0, 0, true));
			dataItem.AddMC(new DataMC(4515, 0, 0, 0, true));
			dataItem.AddTarif(6002);

			// The bound 6 must equal the number of AddMC calls above: fewer channels would make
			// MCList[i] throw, and more would leave the extra channels without an info handler.
			int i = 0;
			do
			{
				dataItem.MCList[i].OnGetMCInfo += new GetMCInfoEventHandler(this.GetProfMCInfo);
				i++;
			}
			while (i < 6);
			this.PrfDataObjectsArray = new PrfObject[6];
			dataItem.OnGetDataInfo += new GetDataInfoEventHandler(this.GetProfDataInfo);
			dataItem.OnGetData += new GetDataItemEventHandler(this.GetProfData);
			return dataItem;
		}

		/// <summary>
		/// Opens the session only when the caller's flag says it is closed, then sets the flag so
		/// later handlers sharing it skip the open. The returned string is parsed as an integer and
		/// divided by 60 with truncation: "1800" gives 30 and "90" gives 1. A non-numeric string
		/// makes int.Parse throw FormatException.
		/// </summary>
		private int ReadTaver(SESSION Session, ref bool IsOpenSes)
		{
			if (!IsOpenSes)
			{
				dlms_vers.Prot.dll.dlms_OpenSession(Session);
				IsOpenSes = true;
			}
			return int.Parse(dlms_vers.Prot.dll.dlms_ReaIC1_Str(Session, "1.0.0.8.4.255")) / 60;
		}

		/// <summary>
		/// sender is the DataMC this handler was attached to. Its MCID selects the
		/// PrfDataObjectsArray entry whose Pqtype, Group and Kilo are copied into the unmanaged
		/// descriptor as ints, so MCID must lie in 0 to 5, the array's range.
		/// </summary>
		private unsafe void GetProfMCInfo(object sender, SESSION Session, bool* IsOpenSes, MC_INFO* pDesc)
		{
			DataMC dataMC = (DataMC) sender;
			// Module1.iu is static, so the capture objects are read only for the first channel
			// queried after GetProfDataInfo clears the flag; later channels skip the read.
			if (!Module1.iu)
			{
                // Dereferencing the pointer and passing it by ref lets the callee update the
                // caller's open flag directly.
                this.ReadCaptureObjects(Session, ref *IsOpenSes);
				Module1.iu = true;
			}
            pDesc->Pqtype = (int)this.PrfDataObjectsArray[dataMC.MCID].Pqtype;
            pDesc->Group = (int)this.PrfDataObjectsArray[dataMC.MCID].Group;
            pDesc->Kilo = (int)this.PrfDataObjectsArray[dataMC.MCID].Kilo;
		}

		/// <summary>
		/// Clears Module1.iu so the next round of GetProfMCInfo calls reads the capture objects
		/// again. It then fills the descriptor with ResFlags 1, DateFormat 5 and IntervalTime from
		/// ReadTaver.
		/// </summary>
		private unsafe void GetProfDataInfo(SESSION Session, DATA_INFO* pDataInfo, bool* IsOpenSes)
		{
			Module1.iu = false;
            int num = this.ReadTaver(Session, ref *IsOpenSes);
            pDataInfo->ResFlags = 1;
            // The cast to short is unchecked by default, so a value above 32767 would wrap rather
            // than throw.
            pDataInfo->IntervalTime = (short)num;
            pDataInfo->DateFormat = 5;
		}

		/// <summary>
		/// dlms_GetData returns a pointer to a native structure; only its Prof_EntriesInUse field
		/// is read, then widened to int.
		/// </summary>
		private unsafe int GetProfileEntriesInUse(SESSION Session, string obis)
		{
            return (int)dlms_vers.Prot.dll.dlms_GetData(Session, obis, 7, 7)->Prof_EntriesInUse;
		}

		/// <summary>
		/// Scans linearly for the earliest DT, starting from DateTime.MaxValue, so an empty list
		/// returns MaxValue. An entry replaces the current minimum only if it is strictly earlier,
		/// so ties keep the first one: 10:00, 09:30, 09:30 gives the 09:30 at index 1.
		/// </summary>
		private DateTime FindMinTime(List<CData> datas)
		{
			int num2 = datas.Count - 1;
			int i = 0;
			DateTime time = DateTime.MaxValue;
			// For an empty list num2 is -1, which skips the do-while; otherwise the loop would
			// read datas[0] before any test.
			if (0 <= num2)
			{
				do
				{
					DateTime dT = datas[i].DT;
					if (time > dT)
					{
						time = datas[i].DT;
					}
					i++;
				}
				while (i <= num2);
			}
			return time;
		}

		/// <summary>
		/// Mirrors FindMinTime: it starts from DateTime.MinValue, which is also what an empty list
		/// returns, and keeps the latest DT, so 08:00, 12:15, 11:00 gives 12:15.
		/// </summary>
		private DateTime FindMaxTime(List<CData> datas)
		{
			int num2 = datas.Count - 1;
			int i = 0;
			DateTime time = DateTime.MinValue;
			if (0 <= num2)
			{
				do
				{
					DateTime dT = datas[i].DT;
					if (time < dT)
					{
						time = datas[i].DT;
					}
					i++;
				}
				while (i <= num2);
			}
			return time;
		}

		/// <summary>
		/// Wraps ob and classId in a CosemObjectM and returns the first entry whose CosemObj.Obis
		/// IsEqual to that object's Obis. classId only reaches the constructor; the comparison
		/// reads Obis alone. The result is null when nothing matches or the array has zero length,
		/// as the one from GetObisFor208 does.
		/// </summary>
		private static PrfObject FindInArray(CosemConst.ObisCodeM ob, int classId, PrfObject[] arr)
		{
			CosemConst.CosemObjectM left = new CosemConst.CosemObjectM(ob, classId);
			int num2 = arr.Length - 1;
			int i = 0;
			if (0 <= num2)
			{
				do
				{
					if (arr[i].CosemObj.Obis.IsEqual(left.Obis))
					{
						return arr[i];
					}
					i++;
				}
				while (i <= num2);
			}
			return null;
		}

		/// <summary>
		/// True if any bit of bitValue is set in state; with single-bit masks such as 1 or 0x40
		/// this tests one flag.
		/// </summary>
		private bool IsStateBitSet(uint state, uint bitValue)
		{
			return ((state & bitValue) != 0);
		}

		/// <summary>
		/// Only the exact value 0x80000000 is replaced outright, here by 1; a value such as
		/// 0x80000001 takes the other branch. Otherwise existing bits are kept, 0x10 is added when
		/// bit 1 is clear, and 4 is added when 0x40 is clear. So 0 becomes 0x14, 0x40 becomes 0x50,
		/// and 0x41 stays 0x41.
		/// </summary>
		private void SetPrfStateNotData(ref uint currState)
		{
            //если данных нет
            if (currState == 0x80000000)
            {
                currState = 1;
            }
            else
            {
                if (!this.IsStateBitSet(currState, 1))
                {
                    currState |= 0x10;
                }
                if (!this.IsStateBitSet(currState, 0x40))
                {
                    currState |= 4;
                }
            }
		}

		/// <summary>
		/// The exact value 0x80000000 becomes 0. Otherwise a set 0x40 adds 4 and 8 (12), and a set
		/// bit 1 is swapped for 0x10. The two tests read bits that neither step writes, so their
		/// order does not change the result. So 0x41 becomes 0x4D and then 0x5C, 0x01 becomes 0x10,
		/// and 0 stays 0.
		/// </summary>
		private void SetPrfStateOkData(ref uint currState)
		{
            if (currState == 0x80000000)
            {
                currState = 0;
            }
            else
            {
                if (this.IsStateBitSet(currState, 0x40))
                {
                    currState |= 12;
                }
                if (this.IsStateBitSet(currState, 1))
                {
                    // The mask 0xfffffffe clears only the lowest bit before 16 is OR-ed in.
                    currState = (currState & 0xfffffffe) | 16;
                }
            }
		}

		/// <summary>
		/// The exact value 0x80000000 becomes 0x10. Otherwise bit 1 is swapped for 0x10 as in
		/// SetPrfStateOkData, and 4 is added when 0x40 is clear. So 0x01 becomes 0x14, 0x40 stays
		/// 0x40, and 0x41 becomes 0x50.
		/// </summary>
		private void SetPrfStateNotFullData(ref uint currState)
		{
            if (currState == 0x80000000)
            {
                currState = 0x10;
            }
            else
            {
                if (this.IsStateBitSet(currState, 1))
                {
                    currState = (currState & 0xfffffffe) | 16;
                }
                if (!this.IsStateBitSet(currState, 0x40))
                {
                    currState |= 4;
                }
            }
		}

		/// <summary>
		/// Returns a new zero-length array on each call, so loops over it run zero times and
		/// FindInArray on it returns null.
		/// </summary>
		private PrfObject[] GetObisFor208()
		{
            PrfObject[] all0_PrfObject = new PrfObject[0];
            return all0_PrfObject;
		}

		/// <summary>
		/// Fills all 140 slots, 0 through 0x8B, with no gaps; the indexes mix hex and decimal
		/// literals but run consecutively. The order is the six ENERGY totals, then the FREQU,
		/// VOLTA, CURRE and COS groups, then POWER_P, POWER_Q and POWER_FULL totals and phases,
		/// then per-phase ENERGY, then the FROM_EN and POWER_S entries.
		/// </summary>
		private PrfObject[] GetObisFor308()
		{
			PrfObject[] objArray = new PrfObject[140];
			objArray[0] = PrfObjects.ENERGY_P_PLUS;
            objArray[1] = PrfObjects.ENERGY_P_MINUS;
            objArray[2] = PrfObjects.ENERGY_Q_PLUS;
            objArray[3] = PrfObjects.ENERGY_Q_MINUS;
            objArray[4] = PrfObjects.ENERGY_S_PLUS;
            objArray[5] = PrfObjects.ENERGY_S_MINUS;
            objArray[6] = PrfObjects.FREQU_MIN;
            objArray[7] = PrfObjects.FREQU_MID;
            objArray[8] = PrfObjects.FREQU_MID_KV;
            objArray[9] = PrfObjects.FREQU_MAX;
            objArray[10] = PrfObjects.VOLTA_MIN_L1;
            objArray[11] = PrfObjects.VOLTA_MID_L1;
            objArray[12] = PrfObjects.VOLTA_MID_KV_L1;
            objArray[13] = PrfObjects.VOLTA_MAX_L1;
            objArray[14] = PrfObjects.VOLTA_MIN_L2;
            objArray[15] = PrfObjects.VOLTA_MID_L2;
            objArray[0x10] = PrfObjects.VOLTA_MID_KV_L2;
            objArray[0x11] = PrfObjects.VOLTA_MAX_L2;
            objArray[0x12] = PrfObjects.VOLTA_MIN_L3;
            objArray[0x13] = PrfObjects.VOLTA_MID_L3;
            objArray[20] = PrfObjects.VOLTA_MID_KV_L3;
            objArray[0x15] = PrfObjects.VOLTA_MAX_L3;
            objArray[0x16] = PrfObjects.CURRE_MIN_L1;
            objArray[0x17] = PrfObjects.CURRE_MID_L1;
            objArray[0x18] = PrfObjects.CURRE_MID_KV_L1;
            objArray[0x19] = PrfObjects.CURRE_MAX_L1;
            objArray[0x1a] = PrfObjects.CURRE_MIN_L2;
            objArray[0x1b] = PrfObjects.CURRE_MID_L2;
            objArray[0x1c] = PrfObjects.CURRE_MID_KV_L2;
            objArray[0x1d] = PrfObjects.CURRE_MAX_L2;
            objArray[30] = PrfObjects.CURRE_MIN_L3;
            objArray[0x1f] = PrfObjects.CURRE_MID_L3;
            objArray[0x20] = PrfObjects.CURRE_MID_KV_L3;
            objArray[0x21] = PrfObjects.CURRE_MAX_L3;
            objArray[0x22] = PrfObjects.COS_MIN;
            objArray[0x23] = PrfObjects.COS_MID;
            objArray[0x24] = PrfObjects.COS_MID_KV;
            objArray[0x25] = PrfObjects.COS_MAX;
            objArray[0x26] = PrfObjects.COS_MIN_L1;
            objArray[0x27] = PrfObjects.COS_MID_L1;
            objArray[40] = PrfObjects.COS_MID_KV_L1;
            objArray[0x29] = PrfObjects.COS_MAX_L1;
            objArray[0x2a] = PrfObjects.COS_MIN_L2;
            objArray[0x2b] = PrfObjects.COS_MID_L2;
            objArray[0x2c] = PrfObjects.COS_MID_KV_L2;
            objArray[0x2d] = PrfObjects.COS_MAX_L2;
            objArray[0x2e] = PrfObjects.COS_MIN_L3;
            objArray[0x2f] = PrfObjects.COS_MID_L3;
            objArray[0x30] = PrfObjects.COS_MID_KV_L3;
            objArray[0x31] = PrfObjects.COS_MAX_L3;
            // The POWER_P, POWER_Q and POWER_FULL total rows put MAX before MID_KV, while their
            // per-phase rows and the FREQU, VOLTA, CURRE and COS groups put MID_KV before MAX.
            objArray[50] = PrfObjects.POWER_P_MIN;
            objArray[0x33] = PrfObjects.POWER_P_MID;
            objArray[0x34] = PrfObjects.POWER_P_MAX;
            objArray[0x35] = PrfObjects.POWER_P_MID_KV;
            objArray[0x36] = PrfObjects.POWER_P_MIN_L1;
            objArray[0x37] = PrfObjects.POWER_P_MID_L1;
            objArray[0x38] = PrfObjects.POWER_P_MID_KV_L1;
            objArray[0x39] = PrfObjects.POWER_P_MAX_L1;
            objArray[0x3a] = PrfObjects.POWER_P_MIN_L2;
            objArray[0x3b] = PrfObjects.POWER_P_MID_L2;
            objArray[60] = PrfObjects.POWER_P_MID_KV_L2;
            objArray[0x3d] = PrfObjects.POWER_P_MAX_L2;
            objArray[0x3e] = PrfObjects.POWER_P_MIN_L3;
            objArray[0x3f] = PrfObjects.POWER_P_MID_L3;
            objArray[0x40] = PrfObjects.POWER_P_MID_KV_L3;
            objArray[0x41] = PrfObjects.POWER_P_MAX_L3;
            objArray[0x42] = PrfObjects.POWER_Q_MIN;
            objArray[0x43] = PrfObjects.POWER_Q_MID;
            objArray[0x44] = PrfObjects.POWER_Q_MID_KV;
            objArray[0x45] = PrfObjects.POWER_Q_MAX;
            objArray[70] = PrfObjects.POWER_Q_MIN_L1;
            objArray[0x47] = PrfObjects.POWER_Q_MID_L1;
            objArray[0x48] = PrfObjects.POWER_Q_MID_KV_L1;
            objArray[0x49] = PrfObjects.POWER_Q_MAX_L1;
            objArray[0x4a] = PrfObjects.POWER_Q_MIN_L2;
            objArray[0x4b] = PrfObjects.POWER_Q_MID_L2;
            objArray[0x4c] = PrfObjects.POWER_Q_MID_KV_L2;
            objArray[0x4d] = PrfObjects.POWER_Q_MAX_L2;
            objArray[0x4e] = PrfObjects.POWER_Q_MIN_L3;
            objArray[0x4f] = PrfObjects.POWER_Q_MID_L3;
            objArray[80] = PrfObjects.POWER_Q_MID_KV_L3;
            objArray[0x51] = PrfObjects.POWER_Q_MAX_L3;
            objArray[0x52] = PrfObjects.POWER_FULL_MIN;
            objArray[0x53] = PrfObjects.POWER_FULL_MID;
            objArray[0x54] = PrfObjects.POWER_FULL_MAX;
            objArray[0x55] = PrfObjects.POWER_FULL_MID_KV;
            objArray[0x56] = PrfObjects.POWER_FULL_MIN_L1;
            objArray[0x57] = PrfObjects.POWER_FULL_MID_L1;
            objArray[0x58] = PrfObjects.POWER_FULL_MID_KV_L1;
            objArray[0x59] = PrfObjects.POWER_FULL_MAX_L1;
            objArray[90] = PrfObjects.POWER_FULL_MIN_L2;
            objArray[0x5b] = PrfObjects.POWER_FULL_MID_L2;
            objArray[0x5c] = PrfObjects.POWER_FULL_MID_KV_L2;
            objArray[0x5d] = PrfObjects.POWER_FULL_MAX_L2;
            objArray[0x5e] = PrfObjects.POWER_FULL_MIN_L3;
            objArray[0x5f] = PrfObjects.POWER_FULL_MID_L3;
            objArray[0x60] = PrfObjects.POWER_FULL_MID_KV_L3;
            objArray[0x61] = PrfObjects.POWER_FULL_MAX_L3;
            objArray[0x62] = PrfObjects.ENERGY_P_PLUS_L1;
            objArray[0x63] = PrfObjects.ENERGY_P_PLUS_L2;
            objArray[100] = PrfObjects.ENERGY_P_PLUS_L3;
            objArray[0x65] = PrfObjects.ENERGY_P_MINUS_L1;
            objArray[0x66] = PrfObjects.ENERGY_P_MINUS_L2;
            objArray[0x67] = PrfObjects.ENERGY_P_MINUS_L3;
            objArray[0x68] = PrfObjects.ENERGY_Q_PLUS_L1;
            objArray[0x69] = PrfObjects.ENERGY_Q_PLUS_L2;
            objArray[0x6a] = PrfObjects.ENERGY_Q_PLUS_L3;
            objArray[0x6b] = PrfObjects.ENERGY_Q_MINUS_L1;
            objArray[0x6c] = PrfObjects.ENERGY_Q_MINUS_L2;
            objArray[0x6d] = PrfObjects.ENERGY_Q_MINUS_L3;
            objArray[110] = PrfObjects.ENERGY_S_PLUS_L1;
            objArray[0x6f] = PrfObjects.ENERGY_S_PLUS_L2;
            objArray[0x70] = PrfObjects.ENERGY_S_PLUS_L3;
            objArray[0x71] = PrfObjects.ENERGY_S_MINUS_L1;
            objArray[0x72] = PrfObjects.ENERGY_S_MINUS_L2;
            objArray[0x73] = PrfObjects.ENERGY_S_MINUS_L3;
            objArray[0x74] = PrfObjects.POWER_P_FROM_EN;
            objArray[0x75] = PrfObjects.POWER_P_MINUS_FROM_EN;
            objArray[0x76] = PrfObjects.POWER_Q_FROM_EN;
            objArray[0x77] = PrfObjects.POWER_Q_MINUS_FROM_EN;
            objArray[120] = PrfObjects.POWER_S_PLUS;
            objArray[0x79] = PrfObjects.POWER_S_MINUS;
            objArray[0x7a] = PrfObjects.POWER_P_FROM_EN_L1;
            objArray[0x7b] = PrfObjects.POWER_P_MINUS_FROM_EN_L1;
            objArray[0x7c] = PrfObjects.POWER_Q_FROM_EN_L1;
            objArray[0x7d] = PrfObjects.POWER_Q_MINUS_FROM_EN_L1;
            objArray[0x7e] = PrfObjects.POWER_S_PLUS_L1;
            objArray[0x7f] = PrfObjects.POWER_S_MINUS_L1;
            objArray[0x80] = PrfObjects.POWER_P_FROM_EN_L2;
            objArray[0x81] = PrfObjects.POWER_P_MINUS_FROM_EN_L2;
            objArray[130] = PrfObjects.POWER_Q_FROM_EN_L2;
            objArray[0x83] = PrfObjects.POWER_Q_MINUS_FROM_EN_L2;
            objArray[0x84] = PrfObjects.POWER_S_PLUS_L2;
            objArray[0x85] = PrfObjects.POWER_S_MINUS_L2;
            objArray[0x86] = PrfObjects.POWER_P_FROM_EN_L3;
            objArray[0x87] = PrfObjects.POWER_P_MINUS_FROM_EN_L3;
            objArray[0x88] = PrfObjects.POWER_Q_FROM_EN_L3;
            objArray[0x89] = PrfObjects.POWER_Q_MINUS_FROM_EN_L3;
            objArray[0x8a] = PrfObjects.POWER_S_PLUS_L3;
            objArray[0x8b] = PrfObjects.POWER_S_MINUS_L3;
			return objArray;
		}

		/// <summary>
		/// CreateItemPrf replaces this with six empty slots, and GetProfMCInfo indexes it by
		/// DataMC.MCID. It is per instance, unlike the static read-once flag Module1.iu.
		/// </summary>
		private PrfObject[] PrfDataObjectsArray;
	}
    internal unsafe partial class CItem_x07_Wrapped : ConfigItem
	{
        /// <summary>
        /// Builds one group holding four read-write parameters with ids 0x100E to 0x1011 (4110 to
        /// 4113), all sharing one OBIS string, the same handlers and one list editor.
        /// suppressRollback becomes true only after every step succeeds, so if any step throws, the
        /// finally block calls Dispose(true) on the half-built item before the exception leaves the
        /// constructor.
        /// </summary>
        public CItem_x07_Wrapped(int idItem, int captionID, bool visible)
		{
			bool suppressRollback = false;
			try
			{
				base.Init(idItem, captionID, visible);
				ConfigGroup group = new ConfigGroup(0x5A72);
				ConfigParametr parametr;
				base.AddGroup(group);
				group.AddValue(6002);
				// The editor is registered once, and the id it returns is attached to each of the
				// four parameters.
				int hLDCWRAPEDEditorID = this.CreateEditorHLDCWRAPED();
				int i = 0;
				do
				{
					parametr = new ConfigParametr(i + 0x100e, ParameterAccessType.ReadWrite, 2, "0.0.135.210.0.255");
					parametr.OnRead += new ConfigParametr.ExecuteValueHandler(HldcTcpReadValue);
					parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(HldcTcpWriteValue);
					parametr.AddEditor(hLDCWRAPEDEditorID);
					group.AddParametr(parametr);
					i++;
				}
				while (i < 4);
				suppressRollback = true;
			}
			finally
			{
				if (!suppressRollback)
				{
					base.Dispose(true);
				}
			}
		}

		/// <summary>
		/// Adds a two-entry list editor that maps the ids 0x4ED5 and 0x4ED6 to the values 0 and 1,
		/// and returns the id that base.AddEditor assigns.
		/// </summary>
		private int CreateEditorHLDCWRAPED()
		{
			ListEditor eeWrapedObis = new ListEditor();
			eeWrapedObis.AddItem(0x4ed5, 0L);
			eeWrapedObis.AddItem(0x4ed6, 1L);
			return base.AddEditor(eeWrapedObis);
		}
	}
    /// <summary>
    /// Follows the same build-and-rollback pattern as CItem_x07_Wrapped with a different OBIS
    /// string, group id and editor. It reuses the static read and write handlers of
    /// CItem_x07_Wrapped.
    /// </summary>
    internal unsafe class CItem_x07_Dstp : ConfigItem
    {
        /// <summary>
        /// Chains to the full constructor with visible set to true.
        /// </summary>
        public CItem_x07_Dstp(int idItem, int captionID) : this(idItem, captionID, true)
        {
        }

        public CItem_x07_Dstp(int idItem, int captionID, bool visible)
        {
            bool suppressRollback = false;
            try
            {
                base.Init(idItem, captionID, visible);
                ConfigGroup group = new ConfigGroup(0x51DA);
                ConfigParametr parametr;
                base.AddGroup(group);
                group.AddValue(6002);
                int hLDCWRAPEDEditorID = this.CreateEditorWriteDstp();
                int i = 0;
                do
                {
                    parametr = new ConfigParametr(i + 0x100e, ParameterAccessType.ReadWrite, 2, "0.0.164.1.0.255");
                    parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CItem_x07_Wrapped.HldcTcpReadValue);
                    parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(CItem_x07_Wrapped.HldcTcpWriteValue);
                    parametr.AddEditor(hLDCWRAPEDEditorID);
                    group.AddParametr(parametr);
                    i++;
                }
                while (i < 4);
                suppressRollback = true;
            }
            finally
            {
                if (!suppressRollback)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Two-entry list editor mapping 20955 and 20956 to the values 0 and 1; the returned editor
        /// id is shared by all four parameters.
        /// </summary>
        private int CreateEditorWriteDstp()
        {
            ListEditor switchDstpEditor = new ListEditor();
            switchDstpEditor.AddItem(20955, 0L);
            switchDstpEditor.AddItem(20956, 1L);
            return base.AddEditor(switchDstpEditor);
        }
    }
    internal unsafe partial class ReadDataCurrent_x07
    {
        /// <summary>
        /// OBIS tables for each channel, indexed by tariff position and read through GetObisCode.
        /// CreateObisesArray rebuilds them, and both Create methods call it.
        /// </summary>
        private CosemConst.CosemObjectM[] paramAPlus;
        private CosemConst.CosemObjectM[] paramAMinus;
        private CosemConst.CosemObjectM[] paramRPlus;
        private CosemConst.CosemObjectM[] paramRMinus;
        private CosemConst.CosemObjectM[] paramLep;
        private CosemConst.CosemObjectM[] paramTransf;

        public ReadDataCurrent_x07()
        {

        }

        /// <summary>
        /// Registers nine tariffs in the order 1200 to 1204, 1220, 1211 to 1213, builds the OBIS
        /// tables, and adds four channels in the same order as the cases of GetArrayForCurrent.
        /// GetCurrSummChanel is attached as the data handler.
        /// </summary>
        public DataItem CreateItem(int id, int captID, bool visible)
        {
            DataItem dataItem = new DataItem(id, captID, visible);
            dataItem.InitDataItem(true, false, 4, 6, 1);

            int i;
            for (i = 0; i < 5; i++)
            {
                dataItem.AddTarif(1200 + i);
            }
            dataItem.AddTarif(1220);
            for (i = 0; i < 3; i++)
            {
                dataItem.AddTarif(1211 + i);
            }

            this.CreateObisesArray();

            dataItem.AddMC(new DataMC(1100, 3, 1, 10, false)); //aplus
            dataItem.AddMC(new DataMC(1101, 3, 2, 10, false));
            dataItem.AddMC(new DataMC(1102, 3, 3, 10, false));
            dataItem.AddMC(new DataMC(1103, 3, 4, 10, false));
            dataItem.OnGetData += new GetDataItemEventHandler(this.GetCurrSummChanel);

            return dataItem;
        }

        /// <summary>
        /// Registers five tariffs, 1200 to 1204, matching the five entries of paramLep and
        /// paramTransf. It adds two channels in the order of GetArrayForSpec's cases, with
        /// GetCurrSpecChanel as the data handler.
        /// </summary>
        public DataItem CreateItemSpec(int id, int captID, bool visible)
        {
            DataItem dataItem = new DataItem(id, captID, visible);
            dataItem.InitDataItem(true, false, 4, 6, 1);

            int i;
            for (i = 0; i < 5; i++)
            {
                dataItem.AddTarif(1200 + i);
            }
            this.CreateObisesArray();

            dataItem.AddMC(new DataMC(20400, 3, 0, 10, false));
            dataItem.AddMC(new DataMC(20401, 3, 0, 10, false));
            dataItem.OnGetData += new GetDataItemEventHandler(this.GetCurrSpecChanel);

            return dataItem;
        }

        /// <summary>
        /// Bounds-checked lookup that returns null for a null table or when tarifID is at or past
        /// its end. For example, tarifID 5 gives the AVARIA entry of a six-entry energy table but
        /// null for paramLep, which has five entries.
        /// </summary>
        private CosemConst.CosemObjectM GetObisCode(CosemConst.CosemObjectM[] arr, int tarifID)
        {
            if (arr == null) return null;
            if (arr.Length <= tarifID) return null;
            return arr[tarifID];
        }

        /// <summary>
        /// Maps 0 to paramLep and 1 to paramTransf; any other value gives null, which GetObisCode
        /// then turns into a null result.
        /// </summary>
        private CosemConst.CosemObjectM[] GetArrayForSpec(int mcid)
        {
            switch (mcid)
            {
                case 0:
                    return this.paramLep;
                case 1:
                    return this.paramTransf;
            }
            return null;
        }

        /// <summary>
        /// Maps 0 to 3 onto paramAPlus, paramAMinus, paramRPlus and paramRMinus, the same order in
        /// which CreateItem adds its channels; any other value gives null.
        /// </summary>
        private CosemConst.CosemObjectM[] GetArrayForCurrent(int mcid)
        {
            switch (mcid)
            {
                case 0:
                    return this.paramAPlus;
                case 1:
                    return this.paramAMinus;
                case 2:
                    return this.paramRPlus;
                case 3:
                    return this.paramRMinus;
            }
            return null;
        }

        /// <summary>
        /// Rebuilds all six tables on each call, replacing the earlier arrays. The four A and R
        /// tables hold SUMM, T1 to T4 and AVARIA at indexes 0 to 5, while paramLep and paramTransf
        /// stop at T4, index 4.
        /// </summary>
        private void CreateObisesArray()
        {
            this.paramAPlus = new CosemConst.CosemObjectM[6] {
			    CeX07_Obises.CeX07.ENERGY_A_PLUS_SUMM,
			    CeX07_Obises.CeX07.ENERGY_A_PLUS_T1,
			    CeX07_Obises.CeX07.ENERGY_A_PLUS_T2,
			    CeX07_Obises.CeX07.ENERGY_A_PLUS_T3,
			    CeX07_Obises.CeX07.ENERGY_A_PLUS_T4,
			    CeX07_Obises.CeX07.ENERGY_A_PLUS_AVARIA
            };
            this.paramAMinus = new CosemConst.CosemObjectM[6] {
			    CeX07_Obises.CeX07.ENERGY_A_MINUS_SUMM,
			    CeX07_Obises.CeX07.ENERGY_A_MINUS_T1,
			    CeX07_Obises.CeX07.ENERGY_A_MINUS_T2,
			    CeX07_Obises.CeX07.ENERGY_A_MINUS_T3,
			    CeX07_Obises.CeX07.ENERGY_A_MINUS_T4,
			    CeX07_Obises.CeX07.ENERGY_A_MINUS_AVARIA
            };
            this.paramRPlus = new CosemConst.CosemObjectM[6] {
			    CeX07_Obises.CeX07.ENERGY_R_PLUS_SUMM,
			    CeX07_Obises.CeX07.ENERGY_R_PLUS_T1,
			    CeX07_Obises.CeX07.ENERGY_R_PLUS_T2,
			    CeX07_Obises.CeX07.ENERGY_R_PLUS_T3,
			    CeX07_Obises.CeX07.ENERGY_R_PLUS_T4,
			    CeX07_Obises.CeX07.ENERGY_R_PLUS_AVARIA
            };
            this.paramRMinus = new CosemConst.CosemObjectM[6] {
			    CeX07_Obises.CeX07.ENERGY_R_MINUS_SUMM,
			    CeX07_Obises.CeX07.ENERGY_R_MINUS_T1,
			    CeX07_Obises.CeX07.ENERGY_R_MINUS_T2,
			    CeX07_Obises.CeX07.ENERGY_R_MINUS_T3,
			    CeX07_Obises.CeX07.ENERGY_R_MINUS_T4,
			    CeX07_Obises.CeX07.ENERGY_R_MINUS_AVARIA
            };
            this.paramLep = new CosemConst.CosemObjectM[5] {
			    CeX07_Obises.CeX07.ENERGY_LEP_SUMM,
			    CeX07_Obises.CeX07.ENERGY_LEP_T1,
			    CeX07_Obises.CeX07.ENERGY_LEP_T2,
			    CeX07_Obises.CeX07.ENERGY_LEP_T3,
			    CeX07_Obises.CeX07.ENERGY_LEP_T4
            };
            this.paramTransf = new CosemConst.CosemObjectM[5] {
			    CeX07_Obises.CeX07.ENERGY_TRANS_SUMM,
			    CeX07_Obises.CeX07.ENERGY_TRANS_T1,
			    CeX07_Obises.CeX07.ENERGY_TRANS_T2,
			    CeX07_Obises.CeX07.ENERGY_TRANS_T3,
			    CeX07_Obises.CeX07.ENERGY_TRANS_T4
            };
        }
    }
}
