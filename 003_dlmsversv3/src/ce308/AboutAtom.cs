using System.Drawing;
using System.Windows.Forms;

namespace ce308
{
    /// <summary>
    /// The module's about dialog (ShowSetting): its description (caption 101, GetDllDescription)
    /// and version, closed by its OK button.
    /// </summary>
    class AboutAtom : Form
    {
        public AboutAtom()
        {
            Text = Zaltetra.Tools.GetCaption(101);
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Text = Text + "\r\n" + typeof(AboutAtom).Assembly.GetName().Version;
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
