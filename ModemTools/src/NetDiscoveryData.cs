/*
 * Plain data holders: NetNodeData describes one network node with text fields and flags for being
 * found in the device, the database or a file, and MeterData holds a meter's number, address and
 * protocol.
 */
namespace ModemTools
{
	/// <summary>
	/// Описание класса NetNodeData.
	/// </summary>
	public class NetNodeData
	{
		public string Number;
		public string RoutingLevel;
		public string ModuleId;
		public string MeterFucNum;
		public string MeterAddress;
		public string MeterType;
		public string Net;
		public string Frequency;
		public bool IsRetranslator;
		public int MeterId;
		public int MeterModemId;
		public bool InDeviceFl;
		public bool InDataBaseFl;
		public bool InFileFl;

		#region Конструкторы
		/// <summary>
		/// Strings start empty rather than null; MeterId and MeterModemId keep their default 0.
		/// </summary>
		public NetNodeData()
		{
			Number = "";
			RoutingLevel = "";
			ModuleId = "";
			MeterFucNum = "";
			MeterAddress = "";
			MeterType = "";
			Net = "";
			Frequency = "";
			IsRetranslator = false;
			InDeviceFl = false;
			InDataBaseFl = false;
			InFileFl = false;
		}
		#endregion
	}

	/// <summary>
	/// Описание класса MeterData.
	/// </summary>
	public class MeterData
	{
		public string FacNumber;
		public string Addr;
		public PNP_METERS_PROTOCOLS meterProt;
		public string TypeDesc;

		#region Конструкторы
		/// <summary>
		/// N lies past the real protocols, since PnpParams loops below it, so a new meter has no
		/// real protocol; TypeDesc stays null.
		/// </summary>
		public MeterData()
		{
			FacNumber = "";
			Addr = "";
			meterProt = PNP_METERS_PROTOCOLS.N;
		}
		#endregion
	}
}
