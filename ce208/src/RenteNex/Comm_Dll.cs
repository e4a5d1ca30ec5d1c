/*
 * The single shared Comm that both Frame classes send through.
 */
namespace RenteNex
{
	internal class Comm_Dll
	{
		public static Comm dll = new Comm();
	}
}
