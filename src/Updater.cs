using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace usb_hid
{
    /// <summary>
    /// Update check. The update file, at the address of the USBMONITOR_UPDATE_URL setting, holds
    /// the latest version on its first line and its download address on the second.
    /// </summary>
    static class Updater
    {
        static string UpdateUrl = Util.Setting("USBMONITOR_UPDATE_URL", "");

        /// <summary>
        /// At start: says nothing unless a newer version exists.
        /// </summary>
        public static void CheckUpdate()
        {
            _ = CheckUpdateAsync(false);
        }

        public static async Task CheckUpdateAsync(bool manual)
        {
            string[] lines = (UpdateUrl == "" ? "" : await WebCommunicator.GetHtmlAsync(UpdateUrl)).Split('\n');
            System.Version latest;
            if (lines.Length < 2 || !System.Version.TryParse(lines[0].Trim(), out latest))
            {
                if (manual)
                    MessageBox.Show(Util.GetXmlStr("StrUpdateFailed"));
                return;
            }
            if (latest > typeof(Updater).Assembly.GetName().Version)
            {
                if (MessageBox.Show(Util.GetXmlStr("StrNewVersion") + latest, "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    try { Process.Start(lines[1].Trim()); }
                    catch (Exception e) { MessageBox.Show(lines[1].Trim() + " " + e.Message); }
                }
            }
            else if (manual)
                MessageBox.Show(Util.GetXmlStr("StrLatestVersion"));
        }
    }
}
