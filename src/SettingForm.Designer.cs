namespace usb_hid
{
    partial class SettingForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox NetCardListBox;
        private System.Windows.Forms.Label SelectNetCard;
        private System.Windows.Forms.Button SaveBtn;
        private System.Windows.Forms.ComboBox CitySelectBox;
        private System.Windows.Forms.Label CityName;
        private System.Windows.Forms.TextBox CityInputBox;
        private System.Windows.Forms.Button SearchBtn;
        private System.Windows.Forms.Label SelectCity;
        private System.Windows.Forms.Label CurrentCityBox;
        private System.Windows.Forms.CheckBox DisableUpdate;
        private System.Windows.Forms.CheckBox AutoStartCheckBox;
        private System.Windows.Forms.CheckBox MirrorModeCheckBox;
        private System.Windows.Forms.Label CpuTempSensorLable;
        private System.Windows.Forms.ComboBox CpuTempSensorSelect;
        private System.Windows.Forms.Button ReportBtn;
        private System.Windows.Forms.Label MemSensorLable;
        private System.Windows.Forms.ComboBox GpuMemSelect;
        private System.Windows.Forms.Label SelectGpuCard;
        private System.Windows.Forms.ComboBox GpuListBox;
        private System.Windows.Forms.Label PartionSelect;
        private System.Windows.Forms.ComboBox PartionBox;
        private System.Windows.Forms.Label HardDrive;
        private System.Windows.Forms.ComboBox HDDListBox;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingForm));
            this.NetCardListBox = new System.Windows.Forms.ComboBox();
            this.SelectNetCard = new System.Windows.Forms.Label();
            this.SaveBtn = new System.Windows.Forms.Button();
            this.CitySelectBox = new System.Windows.Forms.ComboBox();
            this.CityName = new System.Windows.Forms.Label();
            this.CityInputBox = new System.Windows.Forms.TextBox();
            this.SearchBtn = new System.Windows.Forms.Button();
            this.SelectCity = new System.Windows.Forms.Label();
            this.CurrentCityBox = new System.Windows.Forms.Label();
            this.DisableUpdate = new System.Windows.Forms.CheckBox();
            this.AutoStartCheckBox = new System.Windows.Forms.CheckBox();
            this.MirrorModeCheckBox = new System.Windows.Forms.CheckBox();
            this.CpuTempSensorLable = new System.Windows.Forms.Label();
            this.CpuTempSensorSelect = new System.Windows.Forms.ComboBox();
            this.ReportBtn = new System.Windows.Forms.Button();
            this.MemSensorLable = new System.Windows.Forms.Label();
            this.GpuMemSelect = new System.Windows.Forms.ComboBox();
            this.SelectGpuCard = new System.Windows.Forms.Label();
            this.GpuListBox = new System.Windows.Forms.ComboBox();
            this.PartionSelect = new System.Windows.Forms.Label();
            this.PartionBox = new System.Windows.Forms.ComboBox();
            this.HardDrive = new System.Windows.Forms.Label();
            this.HDDListBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // NetCardListBox
            // 
            this.NetCardListBox.FormattingEnabled = true;
            this.NetCardListBox.Location = new System.Drawing.Point(137, 115);
            this.NetCardListBox.Name = "NetCardListBox";
            this.NetCardListBox.Size = new System.Drawing.Size(190, 20);
            this.NetCardListBox.TabIndex = 0;
            this.NetCardListBox.SelectedIndexChanged += new System.EventHandler(this.NetCardListBox_SelectedIndexChanged);
            // 
            // SelectNetCard
            // 
            this.SelectNetCard.AutoSize = true;
            this.SelectNetCard.Location = new System.Drawing.Point(12, 118);
            this.SelectNetCard.Name = "SelectNetCard";
            this.SelectNetCard.Size = new System.Drawing.Size(113, 12);
            this.SelectNetCard.TabIndex = 1;
            this.SelectNetCard.Text = "请选择要监控的网卡";
            // 
            // SaveBtn
            // 
            this.SaveBtn.Location = new System.Drawing.Point(243, 357);
            this.SaveBtn.Name = "SaveBtn";
            this.SaveBtn.Size = new System.Drawing.Size(145, 52);
            this.SaveBtn.TabIndex = 2;
            this.SaveBtn.Text = "保存";
            this.SaveBtn.UseVisualStyleBackColor = true;
            this.SaveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
            // 
            // CitySelectBox
            // 
            this.CitySelectBox.FormattingEnabled = true;
            this.CitySelectBox.Location = new System.Drawing.Point(134, 292);
            this.CitySelectBox.Name = "CitySelectBox";
            this.CitySelectBox.Size = new System.Drawing.Size(131, 20);
            this.CitySelectBox.TabIndex = 3;
            this.CitySelectBox.SelectedIndexChanged += new System.EventHandler(this.CitySelectBox_SelectedIndexChanged);
            // 
            // CityName
            // 
            this.CityName.AutoSize = true;
            this.CityName.Location = new System.Drawing.Point(15, 255);
            this.CityName.Name = "CityName";
            this.CityName.Size = new System.Drawing.Size(65, 12);
            this.CityName.TabIndex = 4;
            this.CityName.Text = "输入城市名";
            // 
            // CityInputBox
            // 
            this.CityInputBox.Location = new System.Drawing.Point(134, 252);
            this.CityInputBox.Name = "CityInputBox";
            this.CityInputBox.Size = new System.Drawing.Size(131, 21);
            this.CityInputBox.TabIndex = 5;
            // 
            // SearchBtn
            // 
            this.SearchBtn.Location = new System.Drawing.Point(271, 252);
            this.SearchBtn.Name = "SearchBtn";
            this.SearchBtn.Size = new System.Drawing.Size(70, 60);
            this.SearchBtn.TabIndex = 6;
            this.SearchBtn.Text = "搜索";
            this.SearchBtn.UseVisualStyleBackColor = true;
            this.SearchBtn.Click += new System.EventHandler(this.SearchBtn_Click);
            // 
            // SelectCity
            // 
            this.SelectCity.AutoSize = true;
            this.SelectCity.Location = new System.Drawing.Point(15, 300);
            this.SelectCity.Name = "SelectCity";
            this.SelectCity.Size = new System.Drawing.Size(53, 12);
            this.SelectCity.TabIndex = 7;
            this.SelectCity.Text = "选择城市";
            // 
            // CurrentCityBox
            // 
            this.CurrentCityBox.AutoSize = true;
            this.CurrentCityBox.Location = new System.Drawing.Point(48, 337);
            this.CurrentCityBox.Name = "CurrentCityBox";
            this.CurrentCityBox.Size = new System.Drawing.Size(65, 12);
            this.CurrentCityBox.TabIndex = 8;
            this.CurrentCityBox.Text = "当前城市：";
            this.CurrentCityBox.Click += new System.EventHandler(this.CurrentCityBox_Click);
            // 
            // DisableUpdate
            // 
            this.DisableUpdate.AutoSize = true;
            this.DisableUpdate.Location = new System.Drawing.Point(17, 393);
            this.DisableUpdate.Name = "DisableUpdate";
            this.DisableUpdate.Size = new System.Drawing.Size(96, 16);
            this.DisableUpdate.TabIndex = 9;
            this.DisableUpdate.Text = "禁止更新软件";
            this.DisableUpdate.UseVisualStyleBackColor = true;
            this.DisableUpdate.CheckedChanged += new System.EventHandler(this.DisableUpdate_CheckedChanged);
            // 
            // AutoStartCheckBox
            // 
            this.AutoStartCheckBox.AutoSize = true;
            this.AutoStartCheckBox.Location = new System.Drawing.Point(17, 371);
            this.AutoStartCheckBox.Name = "AutoStartCheckBox";
            this.AutoStartCheckBox.Size = new System.Drawing.Size(72, 16);
            this.AutoStartCheckBox.TabIndex = 11;
            this.AutoStartCheckBox.Text = "开机自启";
            this.AutoStartCheckBox.UseVisualStyleBackColor = true;
            this.AutoStartCheckBox.CheckedChanged += new System.EventHandler(this.AutoStartCheckBox_CheckedChanged);
            // 
            // MirrorModeCheckBox
            // 
            this.MirrorModeCheckBox.AutoSize = true;
            this.MirrorModeCheckBox.Location = new System.Drawing.Point(316, 333);
            this.MirrorModeCheckBox.Name = "MirrorModeCheckBox";
            this.MirrorModeCheckBox.Size = new System.Drawing.Size(72, 16);
            this.MirrorModeCheckBox.TabIndex = 13;
            this.MirrorModeCheckBox.Text = "镜像模式";
            this.MirrorModeCheckBox.UseVisualStyleBackColor = true;
            this.MirrorModeCheckBox.Visible = false;
            this.MirrorModeCheckBox.CheckedChanged += new System.EventHandler(this.MirrorModeCheckBox_CheckedChanged);
            // 
            // CpuTempSensorLable
            // 
            this.CpuTempSensorLable.AutoSize = true;
            this.CpuTempSensorLable.Location = new System.Drawing.Point(33, 38);
            this.CpuTempSensorLable.Name = "CpuTempSensorLable";
            this.CpuTempSensorLable.Size = new System.Drawing.Size(83, 12);
            this.CpuTempSensorLable.TabIndex = 14;
            this.CpuTempSensorLable.Text = "CPU温度传感器";
            this.CpuTempSensorLable.Click += new System.EventHandler(this.CpuTempSensor);
            // 
            // CpuTempSensorSelect
            // 
            this.CpuTempSensorSelect.FormattingEnabled = true;
            this.CpuTempSensorSelect.Location = new System.Drawing.Point(137, 38);
            this.CpuTempSensorSelect.Name = "CpuTempSensorSelect";
            this.CpuTempSensorSelect.Size = new System.Drawing.Size(131, 20);
            this.CpuTempSensorSelect.TabIndex = 15;
            this.CpuTempSensorSelect.SelectedIndexChanged += new System.EventHandler(this.CpuTempSensorSelect_SelectedIndexChanged);
            // 
            // ReportBtn
            // 
            this.ReportBtn.Location = new System.Drawing.Point(151, 357);
            this.ReportBtn.Name = "ReportBtn";
            this.ReportBtn.Size = new System.Drawing.Size(86, 52);
            this.ReportBtn.TabIndex = 16;
            this.ReportBtn.Text = "生成报告";
            this.ReportBtn.UseVisualStyleBackColor = true;
            this.ReportBtn.Click += new System.EventHandler(this.ReportBtn_Click);
            // 
            // MemSensorLable
            // 
            this.MemSensorLable.AutoSize = true;
            this.MemSensorLable.Location = new System.Drawing.Point(33, 64);
            this.MemSensorLable.Name = "MemSensorLable";
            this.MemSensorLable.Size = new System.Drawing.Size(47, 12);
            this.MemSensorLable.TabIndex = 17;
            this.MemSensorLable.Text = "GPU显存";
            // 
            // GpuMemSelect
            // 
            this.GpuMemSelect.FormattingEnabled = true;
            this.GpuMemSelect.Location = new System.Drawing.Point(137, 64);
            this.GpuMemSelect.Name = "GpuMemSelect";
            this.GpuMemSelect.Size = new System.Drawing.Size(131, 20);
            this.GpuMemSelect.TabIndex = 18;
            this.GpuMemSelect.SelectedIndexChanged += new System.EventHandler(this.GpuMemSelect_SelectedIndexChanged);
            // 
            // SelectGpuCard
            // 
            this.SelectGpuCard.AutoSize = true;
            this.SelectGpuCard.Location = new System.Drawing.Point(48, 92);
            this.SelectGpuCard.Name = "SelectGpuCard";
            this.SelectGpuCard.Size = new System.Drawing.Size(23, 12);
            this.SelectGpuCard.TabIndex = 20;
            this.SelectGpuCard.Text = "GPU";
            // 
            // GpuListBox
            // 
            this.GpuListBox.FormattingEnabled = true;
            this.GpuListBox.Location = new System.Drawing.Point(137, 89);
            this.GpuListBox.Name = "GpuListBox";
            this.GpuListBox.Size = new System.Drawing.Size(190, 20);
            this.GpuListBox.TabIndex = 19;
            this.GpuListBox.SelectedIndexChanged += new System.EventHandler(this.GpuListBox_SelectedIndexChanged);
            // 
            // PartionSelect
            // 
            this.PartionSelect.AutoSize = true;
            this.PartionSelect.Location = new System.Drawing.Point(48, 149);
            this.PartionSelect.Name = "PartionSelect";
            this.PartionSelect.Size = new System.Drawing.Size(29, 12);
            this.PartionSelect.TabIndex = 24;
            this.PartionSelect.Text = "分区";
            // 
            // PartionBox
            // 
            this.PartionBox.FormattingEnabled = true;
            this.PartionBox.Location = new System.Drawing.Point(137, 146);
            this.PartionBox.Name = "PartionBox";
            this.PartionBox.Size = new System.Drawing.Size(190, 20);
            this.PartionBox.TabIndex = 23;
            this.PartionBox.SelectedIndexChanged += new System.EventHandler(this.PartionBox_SelectedIndexChanged);
            // 
            // HardDrive
            // 
            this.HardDrive.AutoSize = true;
            this.HardDrive.Location = new System.Drawing.Point(48, 180);
            this.HardDrive.Name = "HardDrive";
            this.HardDrive.Size = new System.Drawing.Size(29, 12);
            this.HardDrive.TabIndex = 22;
            this.HardDrive.Text = "硬盘";
            // 
            // HDDListBox
            // 
            this.HDDListBox.FormattingEnabled = true;
            this.HDDListBox.Location = new System.Drawing.Point(137, 172);
            this.HDDListBox.Name = "HDDListBox";
            this.HDDListBox.Size = new System.Drawing.Size(190, 20);
            this.HDDListBox.TabIndex = 21;
            this.HDDListBox.SelectedIndexChanged += new System.EventHandler(this.HDDListBox_SelectedIndexChanged);
            // 
            // SettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(397, 430);
            this.Controls.Add(this.PartionSelect);
            this.Controls.Add(this.PartionBox);
            this.Controls.Add(this.HardDrive);
            this.Controls.Add(this.HDDListBox);
            this.Controls.Add(this.SelectGpuCard);
            this.Controls.Add(this.GpuListBox);
            this.Controls.Add(this.GpuMemSelect);
            this.Controls.Add(this.MemSensorLable);
            this.Controls.Add(this.ReportBtn);
            this.Controls.Add(this.CpuTempSensorSelect);
            this.Controls.Add(this.CpuTempSensorLable);
            this.Controls.Add(this.MirrorModeCheckBox);
            this.Controls.Add(this.AutoStartCheckBox);
            this.Controls.Add(this.DisableUpdate);
            this.Controls.Add(this.CurrentCityBox);
            this.Controls.Add(this.SelectCity);
            this.Controls.Add(this.SearchBtn);
            this.Controls.Add(this.CityInputBox);
            this.Controls.Add(this.CityName);
            this.Controls.Add(this.CitySelectBox);
            this.Controls.Add(this.SaveBtn);
            this.Controls.Add(this.SelectNetCard);
            this.Controls.Add(this.NetCardListBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SettingForm";
            this.Text = "SettingForm";
            this.Load += new System.EventHandler(this.SettingForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
