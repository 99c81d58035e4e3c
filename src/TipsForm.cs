using System.Drawing;
using System.Windows.Forms;

namespace usb_hid
{
    /// <summary>
    /// A small window with one message, e.g. while arc data is generated.
    /// </summary>
    public class TipsForm : Form
    {
        public TipsForm(string text, bool canClose)
        {
            Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            ClientSize = new Size(260, 80);
            ControlBox = canClose;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Text = text;
        }
    }
}
