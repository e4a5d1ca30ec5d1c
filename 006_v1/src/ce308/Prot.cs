using Zaltetra;

namespace ce308
{
	/// <summary>
	/// The module's protocol: the one Protocols.Protocol over the IEC protocol library.
	/// </summary>
	public class Prot
	{
		public static Protocols.Protocol dll = Protocols.Prot.Default;
	}

	/// <summary>
	/// What the module has read about the meter it talks to.
	/// </summary>
	public class MeterInfo
	{
		public CSSD Skop;
	}

	/// <summary>
	/// The meter's version fields from its SCSD_() answer: comma-separated decimal numbers V0, V1,
	/// ...; fields the answer lacks are 0.
	/// </summary>
	public class CSSD
	{
		public int V0, V1, V2, V3, V4, V5;

		public CSSD(string value)
		{
			int[] v = new int[6];
			string[] fields = value.Split(',');
			for (int i = 0; i < fields.Length && i < v.Length; i++)
			{
				v[i] = int.Parse(fields[i]);
			}
			V0 = v[0]; V1 = v[1]; V2 = v[2]; V3 = v[3]; V4 = v[4]; V5 = v[5];
		}
	}

	public class Service
	{
		public static string GetCaption(int CaptionID)
		{
			return Tools.GetCaption(CaptionID);
		}
	}
}
