using System.Drawing;
using System.Windows.Forms;

namespace ce308
{
    /// <summary>
    /// The module's about dialog (ShowSetting): its description (caption 101, GetDllDescription)
    /// and version.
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
        }
    }
}
