// The DLMS protocol library stand-in as AdminTools lists it: a protocol module (an assembly of its
// PROTOCOLS folder with a class Module1) captioned by DlmsProt.lng. The DLMS device module loads
// the same file (SetProtocol) and calls it through Library.GetProcAddress.
namespace DlmsProt
{
	public static class Module1
	{
		public static unsafe int GetDllDescription(int* captionID)
		{
			*captionID = 1;
			return 0;
		}
	}
}
