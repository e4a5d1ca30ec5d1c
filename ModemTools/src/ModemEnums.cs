namespace ModemTools
{
	/// <summary>
	/// Names the panels use for the operations of fMain.ModemOps; each is the ModemOpsIndex entry
	/// that sends the same modem command, so a value set under one name is read under the same
	/// entry.
	/// </summary>
	public enum ModemOp
	{
		StartNet = ModemOpsIndex.START_NET,
		StopNet = ModemOpsIndex.STOP_NET,
		DelNodes = ModemOpsIndex.DEL_NET,
		ReadNodes = ModemOpsIndex.READ_NET,
		ReadNetStatus = ModemOpsIndex.NET_STATUS,
		Test = ModemOpsIndex.TEST,
		Path = ModemOpsIndex.PATH
	}

	/// <summary>
	/// The network table's names for the same entries.
	/// </summary>
	public enum ModemParEn
	{
		NM_NM_Param_CE831_Id_Self = ModemOpsIndex.READ_NET,
		NM_RT_NetTable = ModemOpsIndex.FREQ,
		RT_Product_Number_ID = ModemOpsIndex.NET_ID,
		NM_RT_DelNetTable = ModemOpsIndex.DEL_NET,
		Net_CommunicationTest = ModemOpsIndex.TEST,
		Net_ReadRote = ModemOpsIndex.PATH,
		Net_Plug_And_Play = ModemOpsIndex.PNP,
		Net_Command = ModemOpsIndex.REGNODE
	}

	/// <summary>
	/// The network service's names for the same entries; MaxN is the size of the table. The two
	/// CommunicationTest entries are the operations whose result goes to the table's result
	/// column: the nodes' move to the modem's net (REGNODE, batch results) and the link test.
	/// </summary>
	public enum PARS
	{
		DataTableClear = ModemOpsIndex.READ_NET,
		CommunicationTest_TestAll = ModemOpsIndex.REGNODE,
		CommunicationTest_TestNode = ModemOpsIndex.TEST,
		Pnp = ModemOpsIndex.PNP,
		MaxN = ModemOpsIndex.N
	}

	/// <summary>
	/// Flow control codes of COM_Settings.m_FlowControl.
	/// </summary>
	public enum HAND_SHAKE : byte
	{
		NO_HAND_SHAKE = FLOW_CONTROL.FLOW_NOT,
		CTS_HAND_SHAKE = FLOW_CONTROL.FLOW_HARDWARE
	}

	public enum TableTheme
	{
		Usual
	}

	public class ComCse
	{
		/// <summary>
		/// TELTAVAN meter kinds as indexes of Cstr.MeterTypeNames: NINS answers its factory number
		/// in BCD (CE208), SKOP as text with a version description (CE308).
		/// </summary>
		public enum MeterType
		{
			NINS = Cstr.MeterType.CE208,
			SKOP = Cstr.MeterType.CE308
		}
	}

	/// <summary>
	/// A TELTAVAN meter whose type answer is not understood is taken as the basic kind, NINS.
	/// </summary>
	public enum METER_TYPE
	{
		UNDEFINED = ComCse.MeterType.NINS
	}
}
