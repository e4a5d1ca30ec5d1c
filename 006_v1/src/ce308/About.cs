using System.Drawing;
using System.Windows.Forms;

namespace ce308
{
	/// <summary>
	/// The module's about dialog (ShowSetting): its description and version, closed by its OK
	/// button.
	/// </summary>
	public class About : ce308_TELTAVAN.MyForm
	{
		public About()
		{
			Text = Service.GetCaption(11001);
			Label label = new Label();
			label.Dock = DockStyle.Fill;
			label.TextAlign = ContentAlignment.MiddleCenter;
			label.Text = Text + "\r\n" + typeof(About).Assembly.GetName().Version;
			Controls.Add(label);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Dock = DockStyle.Bottom;
			Controls.Add(ok);
			AcceptButton = CancelButton = ok;
		}
	}
}
