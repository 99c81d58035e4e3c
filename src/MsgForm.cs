/*
 * Shows a waiting form whose label cycles through localized tips while WaitReadingInfo polls
 * WeaHelper.inite. The method returns true as soon as that flag is set, or false after about two
 * minutes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace usb_hid
{
    public class MsgForm : Form
    {
        private Label TipsShowBox;

        /// <summary>
        /// Resource keys shown one per second in order; once the last one is reached it stays up.
        /// </summary>
        string[] tips = { "StrWaitDevTips", "StrWaitDevGpuTips", "StrWaitDevDDRTips", "StrWaitDevoardTips", "StrWaitDevHardwareTips" };
        private System.ComponentModel.IContainer components = null;
        
        public MsgForm()
        {
            this.InitializeComponent();           
            Util.LoadUiRes(this.Controls);
            TipsShowBox.Text=Util.GetXmlStr("StrWaitDevTips");
        }

        /// <summary>
        /// Sleeps on the calling thread in 200 ms steps, so Application.DoEvents is what lets the
        /// label repaint. The first update, after about a second, shows tips[0] again; by about
        /// five seconds it reaches tips[4] and stays there.
        /// </summary>
        public bool WaitReadingInfo()
        {
            DateTime start = DateTime.Now;
            DateTime LastTime = DateTime.Now;
            int index=0;
            while ((DateTime.Now - start).TotalSeconds < 120)
            {
                System.Threading.Thread.Sleep(200);               
                if (WeaHelper.inite)
                    return true;

                if ((DateTime.Now - LastTime).TotalMilliseconds > 1000)
                {
                    TipsShowBox.Text = Util.GetXmlStr(tips[index]);
                    if (index < tips.Length-1) index++;   

                    LastTime = DateTime.Now;
                    Application.DoEvents();
                }
            }

            // The final check catches an init that completes during the last sleep before the
            // deadline.
            if (WeaHelper.inite)
                return true;
            else 
                return false;
        }

  
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MsgForm));
            this.TipsShowBox = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // TipsShowBox
            // 
            resources.ApplyResources(this.TipsShowBox, "TipsShowBox");
            this.TipsShowBox.Name = "TipsShowBox";
            // 
            // MsgForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TipsShowBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MsgForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
