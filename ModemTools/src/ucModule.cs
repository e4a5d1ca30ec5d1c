using System;
using System.Windows.Forms;

namespace ModemTools
{
	/// <summary>
	/// Panel of the radio module's own parameters: reads them (RD, answer PARA) and shows
	/// Device.ModulePars.
	/// </summary>
	public partial class ucModule : UserControl
	{
		private const string CstrModulePars = " Параметры модуля ";
		private const string CstrFreq = "Частота, кГц:";
		private const string CstrNetId = "Идентификатор сети:";
		private const string CstrAddr = "Адрес модуля:";

		public static ucModule rfModule = null;

		public ucModule()
		{
			InitializeComponent();
			rfModule = this;
		}

		private void ucModule_Load(object sender, EventArgs e)
		{
			GrB_ModulePars.Text = CstrModulePars;
			L_Freq.Text = CstrFreq;
			L_NetId.Text = CstrNetId;
			L_Addr.Text = CstrAddr;
			B_Read.Text = Main.CstrRead;
		}

		private void B_Read_Click(object sender, EventArgs e)
		{
			try
			{
				Tb_Freq.Text = "";
				Tb_NetId.Text = "";
				Tb_Addr.Text = "";
				Device.ExecuteModuleCmd(OPER_TYPE.READ);
			}
			catch (Exception ex)
			{
				Main.ExceptionCommonProc(ex);
			}
		}

		/// <summary>
		/// Shows Device.ModulePars; called from the worker thread, so it runs on the panel's thread.
		/// </summary>
		public static void FillModuleData()
		{
			if (rfModule == null)
			{
				return;
			}
			rfModule.Invoke(new MethodInvoker(() =>
			{
				rfModule.Tb_Freq.Text = Device.ModulePars.Freq;
				rfModule.Tb_NetId.Text = Device.ModulePars.NetId;
				rfModule.Tb_Addr.Text = Device.ModulePars.Addr;
			}));
		}
	}
}
