/*
 * Lets the user choose which network card, GPU, CPU temperature sensor, GPU memory counter,
 * partition, drive and weather city the monitor uses, and switches auto-start and update checks.
 * Every choice is written into the shared Monitor.appConfig object. Some handlers persist it at
 * once with Monitor.SaveAppConfig, while the others only change it in memory until a later save,
 * such as the save button. Loading fills each list from WeaHelper, M_Data or fixed values and then
 * selects the stored choice. Because the event handlers are already attached by then, those
 * selections run the handlers and can write the same values back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;
using System.Net.NetworkInformation;


namespace usb_hid
{
    [Serializable()]
    public partial class SettingForm : Form
    {

        AutoRuner autoRuner;
        /// <summary>
        /// Maps the city names shown in CitySelectBox to their weather codes; it is null until the
        /// first successful search.
        /// </summary>
        Dictionary<string, string> cityCodes;
        public SettingForm()
        {
            InitializeComponent();
            Util.LoadUiRes(this.Controls);
            // One AutoRuner serves both the load step that reads the auto-start state and the
            // checkbox handler that changes it.
            this.autoRuner = new AutoRuner();
        }


        //加载设置窗口触发的事件
        private void SettingForm_Load(object sender, EventArgs e)
        {
            // Any exception ends loading at that step, so the lists filled after it stay empty;
            // the message only goes to the console.
            try
            {
                // Assigning Checked raises DisableUpdate_CheckedChanged when the value differs,
                // which saves the config again.
                DisableUpdate.Checked = Monitor.appConfig.noUpdate;
                CurrentCityBox.Text = Util.GetXmlStr("SysCurrentCity") + ":" + Monitor.appConfig.CityName;

                //网卡名称设置
                NetworkInterface[] nis = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface ni in nis)
                    this.NetCardListBox.Items.Add(ni.Name);
                if (this.NetCardListBox.Items.Count > 0)
                {
                    // Falls back to the first card when the saved index no longer fits, for
                    // example index 3 with only two adapters; either assignment runs
                    // NetCardListBox_SelectedIndexChanged, which saves that card's name and index.
                    if (this.NetCardListBox.Items.Count > Monitor.appConfig.netcardIndex)
                        this.NetCardListBox.SelectedIndex = Monitor.appConfig.netcardIndex;
                    else
                        this.NetCardListBox.SelectedIndex = 0;
                }
                // When auto-start is already on, this raises AutoStartCheckBox_CheckedChanged,
                // which calls SetAutoStart(true) and saves autoRun.
                this.AutoStartCheckBox.Checked = this.autoRuner.IsAutoStart();
                this.MirrorModeCheckBox.Checked = Monitor.appConfig.mirrorMode;

                IniteCpuTempSelectBox();
                IniteGpuMemSelectBox();
                IniteGpuSelectBox();
                InitePartionBox();
                IniteHDDListBox();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void IniteHDDListBox()
        {
            // Each item is the whole key/value pair, and HDDIndex records the position in this
            // list, not the pair's key.
            foreach (KeyValuePair<int, string> item in WeaHelper.HddList)
                HDDListBox.Items.Add(item);

            if (HDDListBox.Items.Count > 0)
            {
                // A saved HDDIndex beyond the list, as after a drive is removed, picks the first.
                HDDListBox.SelectedIndex = HDDListBox.Items.Count > Monitor.appConfig.HDDIndex ? Monitor.appConfig.HDDIndex : 0;
            }
        }
        private void InitePartionBox()
        {
            this.PartionBox.Items.Add("C");
            this.PartionBox.Items.Add("D");
            this.PartionBox.Items.Add("E");
            this.PartionBox.Items.Add("F");
            this.PartionBox.Items.Add("G");
            this.PartionBox.Items.Add("H");
            this.PartionBox.Items.Add("I");
            this.PartionBox.Items.Add("J");

            // An unset name keeps index 0, which is C; a saved letter outside C to J gives -1 from
            // IndexOf and also falls back to C.
            int indexOfPartion = 0;
            if (!string.IsNullOrEmpty(Monitor.appConfig.PartionName))
                indexOfPartion = this.PartionBox.Items.IndexOf(Monitor.appConfig.PartionName);

            if (indexOfPartion >= 0)
                this.PartionBox.SelectedIndex= indexOfPartion;
            else
                this.PartionBox.SelectedIndex = 0;
        }


        private void IniteGpuSelectBox()
        {
            foreach (string item in WeaHelper.GpuNameList)
                this.GpuListBox.Items.Add(item);
            // If the saved GPU name is unset or not in the list, IndexOf gives -1, which leaves no
            // GPU selected.
            this.GpuListBox.SelectedIndex= this.GpuListBox.Items.IndexOf(Monitor.appConfig.GpuName ?? "");
        }

        private void IniteCpuTempSelectBox()
        {
            //添加传感器选项
            foreach (M_Data data in M_Data.dataTypeList)
            {
                // Only entries named CPUTEMP_b with a sub-name become choices, and each sub-name
                // is added once even if several entries share it.
                if (data.DataName == "CPUTEMP_b" && !string.IsNullOrEmpty(data.SubName))
                {
                    if (CpuTempSensorSelect.Items.IndexOf(data.SubName) < 0)
                    {
                        CpuTempSensorSelect.Items.Add(data.SubName);
                        Console.WriteLine(data.DataName + "   " + data.SubName);
                    }
                }
            }

            // If the saved sensor name is unset or absent, IndexOf gives -1 and no sensor is
            // selected.
            this.CpuTempSensorSelect.SelectedIndex = this.CpuTempSensorSelect.Items.IndexOf(Monitor.appConfig.CpuTempSensorSubName ?? "");
        }
        private void IniteGpuMemSelectBox()
        {
            this.GpuMemSelect.Items.Add("Gpu Usage");
            this.GpuMemSelect.Items.Add("Gpu D3D Dedicated");


            // A missing name is set to Gpu Usage in the config itself; an unknown name falls to
            // index 0, and selecting it runs GpuMemSelect_SelectedIndexChanged, which overwrites
            // the config with Gpu Usage too.
            if (Monitor.appConfig.GpuMemName == null)
                Monitor.appConfig.GpuMemName = "Gpu Usage";
            int index = GpuMemSelect.Items.IndexOf(Monitor.appConfig.GpuMemName);
            if (index < 0)
                index = 0;
            this.GpuMemSelect.SelectedIndex = index;
        }

        //保存设置按钮触发的事件
        private void SaveBtn_Click(object sender, EventArgs e)
        {
            Monitor.appConfig.netcardName = NetCardListBox.SelectedItem.ToString();
            Monitor.appConfig.mirrorMode = MirrorModeCheckBox.Checked;
            Monitor.CommonMonitor.nicIniteDone = false;
            // Saving here also writes the choices that other handlers only changed in memory, such
            // as the GPU, partition, drive, sensor and city.
            Monitor.SaveAppConfig();

            MessageBox.Show(Util.GetXmlStr("SysSaveRestart"));
        }

        //网卡选择框选中值变化时触发的事件
        private void NetCardListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Monitor.appConfig.netcardIndex = NetCardListBox.SelectedIndex;
            Monitor.appConfig.netcardName = NetCardListBox.SelectedItem.ToString();
            Monitor.SaveAppConfig();

        }

        //搜索按钮触发的事件
        private async void SearchBtn_Click(object sender, EventArgs e)
        {
            try
            {
                string keyWord = CityInputBox.Text;

                // If the search throws, cityCodes and the city list keep their previous contents.
                this.cityCodes = await Weather.SearchCity(keyWord);

                // Old results are cleared before the new ones go in; selecting the first result
                // runs CitySelectBox_SelectedIndexChanged, which stores that city and its code in
                // the config.
                this.CitySelectBox.Items.Clear();
                foreach (KeyValuePair<string, string> item in cityCodes)
                    this.CitySelectBox.Items.Add(item.Key);
                if (this.CitySelectBox.Items.Count > 0)
                    this.CitySelectBox.SelectedIndex = 0;

            }
            catch (System.Exception ex)
            {
                MessageBox.Show(Util.GetXmlStr("SysSearchFailed")+ex.Message);
            }
        }

        //城市选择框返回城市编码
        private void CitySelectBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // cityCodes stays null until a search succeeds, so selections made before then are
            // ignored.
            if (this.cityCodes != null)
            {
                string cityName = this.CitySelectBox.SelectedItem.ToString();
                // The names in the list were added from the keys of cityCodes, so the lookup finds
                // the selected one.
                string cityCode = cityCodes[cityName];

                // The city is changed in memory only and reaches disk on the next SaveAppConfig
                // call, such as the save button.
                Monitor.appConfig.CityWeatherCode = cityCode;
                Monitor.appConfig.CityName = cityName;
                System.Console.WriteLine("code:" + cityCode);
            }
        }

        private void CurrentCityBox_Click(object sender, EventArgs e)
        {

        }

        private void DisableUpdate_CheckedChanged(object sender, EventArgs e)
        {
            Monitor.appConfig.noUpdate = DisableUpdate.Checked;
            Monitor.SaveAppConfig();
        }

        private void repeatStartCheckBox_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void AutoStartCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {

                if (AutoStartCheckBox.Checked)
                {
                    this.autoRuner.SetAutoStart(true);
                }
                else
                {
                    this.autoRuner.SetAutoStart(false);
                }
                Monitor.appConfig.autoRun = AutoStartCheckBox.Checked;
                Monitor.SaveAppConfig();
            }
            catch (Exception)
            {
                // Unchecking after a failed enable raises this handler again with Checked false,
                // which calls SetAutoStart(false) and saves autoRun as false; after a failed
                // disable the box is already unchecked and no event follows.
                AutoStartCheckBox.Checked = false;
                MessageBox.Show(Util.GetXmlStr("SysSetAutoStartErr"));
            }
        }

        private void MirrorModeCheckBox_CheckedChanged(object sender, EventArgs e)
        {

        }




        private void CpuTempSensorSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            Monitor.appConfig.CpuTempSensorSubName = CpuTempSensorSelect.SelectedItem.ToString();
        }

        private void CpuTempSensor(object sender, EventArgs e)
        {

        }

        private void ReportBtn_Click(object sender, EventArgs e)
        {
            // Building the report is left entirely to WeaHelper.ExportReport; the form passes it
            // nothing.
            WeaHelper.ExportReport();
        }

        private void GpuMemSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            Monitor.appConfig.GpuMemName = GpuMemSelect.SelectedItem.ToString();
        }

        private void GpuListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Monitor.appConfig.GpuName = GpuListBox.SelectedItem.ToString();
        }

        private void PartionBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Monitor.appConfig.PartionName = PartionBox.SelectedItem.ToString();
        }

        private void HDDListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the position in the list, not the drive's key; like the GPU, partition and
            // sensor handlers, it changes the config without saving it.
            Monitor.appConfig.HDDIndex = this.HDDListBox.SelectedIndex;
        }
    };
}
