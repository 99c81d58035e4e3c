using System;
using System.Drawing;
using System.Windows.Forms;

namespace usb_hid
{
    /// <summary>
    /// Fits a picture of another size to the screen (Lcd_Width × Lcd_Height) and, on OK, makes it
    /// the theme's background.
    /// </summary>
    public class ImgAdjustForm : Form
    {
        Bitmap fitted;

        public ImgAdjustForm(Bitmap img)
        {
            fitted = BitmapHandle.ResizeImage(img, LCD.Lcd_Width, LCD.Lcd_Height);
            PictureBox box = new PictureBox { Image = fitted, Size = fitted.Size, Location = new Point(10, 10) };
            Button ok = new Button { Name = "ImgAdjustOk", Text = "OK", Location = new Point(10, fitted.Height + 20) };
            ok.Click += OkClick;
            Controls.Add(box);
            Controls.Add(ok);
            Util.LoadUiRes(Controls);
            ClientSize = new Size(fitted.Width + 20, fitted.Height + 60);
            Text = Util.GetXmlStr("StrSelectBgTips");
        }

        private void OkClick(object sender, EventArgs e)
        {
            Form1.MainForm.SetBackImg(fitted);
            Close();
        }
    }
}
