/*
 * Queries SCSD, then COMPL, through the shared dll reader. isU0 ends true only when V0 exceeds 15,
 * or equals 15 with V1 ≥ 1, and COMPL has bit 256 set. isN2 always ends false.
 */
using static ce308.Prot;

namespace v2
{
	internal class CListsJkiPatameters
	{
		private static unsafe void GetJKIType(bool* isU0, bool* isN2)
		{
			*isU0 = false;
			*isN2 = false;
			dll.Read("SCSD_()");
			// The parsed SCSD value is also cached in dll.Info.Skop.
			dll.Info.Skop = new ce308.CSSD(dll.valuesArr[0]);
			ce308.CSSD skop = dll.Info.Skop;
			if ((skop.V0 == 15 && skop.V1 >= 1) || skop.V0 > 15)
			{
				*isU0 = true;
				dll.Read("COMPL()");
				if ((int.Parse(dll.valuesArr[0]) & 256) == 0)
				{
					*isU0 = false;
				}
			}
			*isN2 = false;
		}
	}
}
