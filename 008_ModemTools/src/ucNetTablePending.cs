using System.Data;
using System.Windows.Forms;

namespace ModemTools
{
	/// <summary>
	/// TEMPORARY, until ucNetTable.cs and ucNetTable.Designer.cs join the build with the DevExpress
	/// stand-in: holds the members of ucNetTable that the other files call, so that fMain can host
	/// the panel on its "Сеть CE831" tab now. Delete this file when ucNetTable.cs is compiled.
	/// </summary>
	public partial class ucNetTable : UserControl
	{
		public static ServiceCE831 ServiceCE831obj = new ServiceCE831();

		public static void SetNet(DataTable netData)
		{
		}

		public void SetModemVisual()
		{
		}
	}
}
