/*
 * The PropertyGrid edits Monitor.CommonMonitor.TConfig itself, not a copy, so changes reach the
 * live theme at once. Save writes that object to its .data file and asks for a restart.
 */
using System;
using System.Windows.Forms;

namespace usb_hid
{
    /// <summary>
    /// Edits the current theme's properties and saves it to its theme file.
    /// </summary>
    public class ThemeEditForm : Form
    {
        public ThemeEditForm()
        {
            PropertyGrid grid = new PropertyGrid { Name = "ThemeGrid", Dock = DockStyle.Fill, SelectedObject = Monitor.CommonMonitor.TConfig };
            Button save = new Button { Name = "ThemeSaveBtn", Text = "Save", Dock = DockStyle.Bottom };
            save.Click += SaveClick;
            Controls.Add(grid);
            Controls.Add(save);
            Util.LoadUiRes(Controls);
            Width = 420;
            Height = 560;
            Text = Monitor.CommonMonitor.TConfig.name;
        }

        private void SaveClick(object sender, EventArgs e)
        {
            ThemeConfig t = Monitor.CommonMonitor.TConfig;
            // The name is read when Save is clicked, so a name changed in the grid saves to a new
            // file.
            t.SaveConfig(Monitor.configPath + t.name + ".data");
            MessageBox.Show(Util.GetXmlStr("SysSaveRestart"));
        }
    }
}
