namespace usb_hid
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.button1 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.RunBtn = new System.Windows.Forms.Button();
            this.button12 = new System.Windows.Forms.Button();
            this.previewImgBox = new System.Windows.Forms.PictureBox();
            this.StopBtn = new System.Windows.Forms.Button();
            this.button21 = new System.Windows.Forms.Button();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.notifyMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Update = new System.Windows.Forms.ToolStripMenuItem();
            this.Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.button22 = new System.Windows.Forms.Button();
            this.ThemeEditBtn = new System.Windows.Forms.Button();
            this.button19 = new System.Windows.Forms.Button();
            this.button24 = new System.Windows.Forms.Button();
            this.button26 = new System.Windows.Forms.Button();
            this.button32 = new System.Windows.Forms.Button();
            this.RightCtrlGroup = new System.Windows.Forms.Panel();
            this.button36 = new System.Windows.Forms.Button();
            this.button37 = new System.Windows.Forms.Button();
            this.button28 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.themeList = new System.Windows.Forms.ComboBox();
            this.tipsTextBox = new System.Windows.Forms.TextBox();
            this.ThemeLabel = new System.Windows.Forms.Label();
            this.FrontStatuBarStyle = new System.Windows.Forms.Label();
            this.BackStatuBarStyle = new System.Windows.Forms.Label();
            this.barFrontColorList = new System.Windows.Forms.ComboBox();
            this.barBackColorList = new System.Windows.Forms.ComboBox();
            this.BackgroundSetting = new System.Windows.Forms.Button();
            this.OpenColorBoard1 = new System.Windows.Forms.Button();
            this.OpenColorBoard2 = new System.Windows.Forms.Button();
            this.FrontBarColorShow = new System.Windows.Forms.PictureBox();
            this.BackBarColorShow = new System.Windows.Forms.PictureBox();
            this.RotateSelectBox = new System.Windows.Forms.ComboBox();
            this.ScreenFlip = new System.Windows.Forms.Label();
            this.BlkBar = new System.Windows.Forms.TrackBar();
            this.MinBrightness = new System.Windows.Forms.Label();
            this.MaxBrightness = new System.Windows.Forms.Label();
            this.BrightnessControl = new System.Windows.Forms.Label();
            this.EnableHBG = new System.Windows.Forms.CheckBox();
            this.NormalSetting = new System.Windows.Forms.Button();
            this.userDefineListBox = new System.Windows.Forms.ComboBox();
            this.modifyGroup = new System.Windows.Forms.Panel();
            this.button4 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.MiniRotation = new System.Windows.Forms.ComboBox();
            this.LCD114Group = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.previewImgBox)).BeginInit();
            this.notifyMenu.SuspendLayout();
            this.RightCtrlGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FrontBarColorShow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BackBarColorShow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BlkBar)).BeginInit();
            this.modifyGroup.SuspendLayout();
            this.LCD114Group.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.button1.Location = new System.Drawing.Point(561, 449);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(93, 44);
            this.button1.TabIndex = 0;
            this.button1.Text = "新主题";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(35, 451);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(86, 40);
            this.button5.TabIndex = 17;
            this.button5.Text = "Clear";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // RunBtn
            // 
            this.RunBtn.Location = new System.Drawing.Point(5, 66);
            this.RunBtn.Name = "RunBtn";
            this.RunBtn.Size = new System.Drawing.Size(115, 55);
            this.RunBtn.TabIndex = 20;
            this.RunBtn.Text = "运行";
            this.RunBtn.UseVisualStyleBackColor = true;
            this.RunBtn.Click += new System.EventHandler(this.RunBtn_Click);
            // 
            // button12
            // 
            this.button12.Location = new System.Drawing.Point(561, 404);
            this.button12.Name = "button12";
            this.button12.Size = new System.Drawing.Size(93, 42);
            this.button12.TabIndex = 26;
            this.button12.Text = "保存主题";
            this.button12.UseVisualStyleBackColor = true;
            this.button12.Click += new System.EventHandler(this.button12_Click);
            // 
            // previewImgBox
            // 
            this.previewImgBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.previewImgBox.Location = new System.Drawing.Point(395, 12);
            this.previewImgBox.Name = "previewImgBox";
            this.previewImgBox.Size = new System.Drawing.Size(240, 320);
            this.previewImgBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.previewImgBox.TabIndex = 38;
            this.previewImgBox.TabStop = false;
            // 
            // StopBtn
            // 
            this.StopBtn.Location = new System.Drawing.Point(5, 127);
            this.StopBtn.Name = "StopBtn";
            this.StopBtn.Size = new System.Drawing.Size(115, 50);
            this.StopBtn.TabIndex = 39;
            this.StopBtn.Text = "停止";
            this.StopBtn.UseVisualStyleBackColor = true;
            this.StopBtn.Click += new System.EventHandler(this.StopBtn_Click);
            // 
            // button21
            // 
            this.button21.Location = new System.Drawing.Point(660, 406);
            this.button21.Name = "button21";
            this.button21.Size = new System.Drawing.Size(93, 46);
            this.button21.TabIndex = 48;
            this.button21.Text = "旋转";
            this.button21.UseVisualStyleBackColor = true;
            this.button21.Click += new System.EventHandler(this.button21_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.notifyMenu;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "USBLCD";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // notifyMenu
            // 
            this.notifyMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Update,
            this.Exit});
            this.notifyMenu.Name = "notifyMenu";
            this.notifyMenu.Size = new System.Drawing.Size(120, 48);
            // 
            // Update
            // 
            this.Update.Name = "Update";
            this.Update.Size = new System.Drawing.Size(119, 22);
            this.Update.Text = "Update";
            this.Update.Click += new System.EventHandler(this.UpdateMenuToolStripMenuItem_Click);
            // 
            // Exit
            // 
            this.Exit.Name = "Exit";
            this.Exit.Size = new System.Drawing.Size(119, 22);
            this.Exit.Text = "        ";
            this.Exit.Click += new System.EventHandler(this.exitProgram_Click);
            // 
            // button22
            // 
            this.button22.Location = new System.Drawing.Point(455, 453);
            this.button22.Name = "button22";
            this.button22.Size = new System.Drawing.Size(93, 41);
            this.button22.TabIndex = 49;
            this.button22.Text = "测试传感器";
            this.button22.UseVisualStyleBackColor = true;
            this.button22.Click += new System.EventHandler(this.button22_Click);
            // 
            // ThemeEditBtn
            // 
            this.ThemeEditBtn.Location = new System.Drawing.Point(3, 263);
            this.ThemeEditBtn.Name = "ThemeEditBtn";
            this.ThemeEditBtn.Size = new System.Drawing.Size(115, 57);
            this.ThemeEditBtn.TabIndex = 51;
            this.ThemeEditBtn.Text = "主题编辑器";
            this.ThemeEditBtn.UseVisualStyleBackColor = true;
            this.ThemeEditBtn.Click += new System.EventHandler(this.ThemeEditBtn_Click);
            // 
            // button19
            // 
            this.button19.Location = new System.Drawing.Point(35, 509);
            this.button19.Name = "button19";
            this.button19.Size = new System.Drawing.Size(86, 41);
            this.button19.TabIndex = 54;
            this.button19.Text = "保存预览";
            this.button19.UseVisualStyleBackColor = true;
            this.button19.Click += new System.EventHandler(this.button19_Click);
            // 
            // button24
            // 
            this.button24.Location = new System.Drawing.Point(354, 403);
            this.button24.Name = "button24";
            this.button24.Size = new System.Drawing.Size(86, 38);
            this.button24.TabIndex = 56;
            this.button24.Text = "休眠";
            this.button24.UseVisualStyleBackColor = true;
            this.button24.Click += new System.EventHandler(this.button24_Click);
            // 
            // button26
            // 
            this.button26.Location = new System.Drawing.Point(136, 453);
            this.button26.Name = "button26";
            this.button26.Size = new System.Drawing.Size(102, 38);
            this.button26.TabIndex = 58;
            this.button26.Text = "显示图片";
            this.button26.UseVisualStyleBackColor = true;
            this.button26.Click += new System.EventHandler(this.button26_Click);
            // 
            // button32
            // 
            this.button32.Location = new System.Drawing.Point(455, 404);
            this.button32.Name = "button32";
            this.button32.Size = new System.Drawing.Size(100, 40);
            this.button32.TabIndex = 65;
            this.button32.Text = "唤醒";
            this.button32.UseVisualStyleBackColor = true;
            this.button32.Click += new System.EventHandler(this.button32_Click);
            // 
            // RightCtrlGroup
            // 
            this.RightCtrlGroup.Controls.Add(this.RunBtn);
            this.RightCtrlGroup.Controls.Add(this.StopBtn);
            this.RightCtrlGroup.Controls.Add(this.ThemeEditBtn);
            this.RightCtrlGroup.Location = new System.Drawing.Point(641, 12);
            this.RightCtrlGroup.Name = "RightCtrlGroup";
            this.RightCtrlGroup.Size = new System.Drawing.Size(126, 339);
            this.RightCtrlGroup.TabIndex = 70;
            // 
            // button36
            // 
            this.button36.Location = new System.Drawing.Point(248, 403);
            this.button36.Name = "button36";
            this.button36.Size = new System.Drawing.Size(100, 41);
            this.button36.TabIndex = 73;
            this.button36.Text = "task";
            this.button36.UseVisualStyleBackColor = true;
            this.button36.Click += new System.EventHandler(this.button36_Click);
            // 
            // button37
            // 
            this.button37.Location = new System.Drawing.Point(29, 398);
            this.button37.Name = "button37";
            this.button37.Size = new System.Drawing.Size(97, 42);
            this.button37.TabIndex = 74;
            this.button37.Text = "disk";
            this.button37.UseVisualStyleBackColor = true;
            this.button37.Click += new System.EventHandler(this.button37_Click);
            // 
            // button28
            // 
            this.button28.Location = new System.Drawing.Point(140, 403);
            this.button28.Name = "button28";
            this.button28.Size = new System.Drawing.Size(102, 37);
            this.button28.TabIndex = 76;
            this.button28.Text = "DEV";
            this.button28.UseVisualStyleBackColor = true;
            this.button28.Click += new System.EventHandler(this.button28_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(136, 512);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(102, 38);
            this.button2.TabIndex = 77;
            this.button2.Text = "保存背景";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(455, 500);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(93, 37);
            this.button3.TabIndex = 78;
            this.button3.Text = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button9_Click);
            // 
            // themeList
            // 
            this.themeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.themeList.FormattingEnabled = true;
            this.themeList.Location = new System.Drawing.Point(109, 49);
            this.themeList.Name = "themeList";
            this.themeList.Size = new System.Drawing.Size(162, 20);
            this.themeList.TabIndex = 28;
            this.themeList.SelectedIndexChanged += new System.EventHandler(this.themeList_SelectedIndexChanged);
            // 
            // tipsTextBox
            // 
            this.tipsTextBox.Location = new System.Drawing.Point(109, 86);
            this.tipsTextBox.Name = "tipsTextBox";
            this.tipsTextBox.Size = new System.Drawing.Size(162, 21);
            this.tipsTextBox.TabIndex = 30;
            this.tipsTextBox.TextChanged += new System.EventHandler(this.tipsTextBox_TextChanged);
            // 
            // ThemeLabel
            // 
            this.ThemeLabel.AutoSize = true;
            this.ThemeLabel.Location = new System.Drawing.Point(17, 52);
            this.ThemeLabel.Name = "ThemeLabel";
            this.ThemeLabel.Size = new System.Drawing.Size(29, 12);
            this.ThemeLabel.TabIndex = 33;
            this.ThemeLabel.Text = "主题";
            // 
            // FrontStatuBarStyle
            // 
            this.FrontStatuBarStyle.AutoSize = true;
            this.FrontStatuBarStyle.Location = new System.Drawing.Point(2, 175);
            this.FrontStatuBarStyle.Name = "FrontStatuBarStyle";
            this.FrontStatuBarStyle.Size = new System.Drawing.Size(89, 12);
            this.FrontStatuBarStyle.TabIndex = 34;
            this.FrontStatuBarStyle.Text = "状态条前景样式";
            // 
            // BackStatuBarStyle
            // 
            this.BackStatuBarStyle.AutoSize = true;
            this.BackStatuBarStyle.Location = new System.Drawing.Point(2, 208);
            this.BackStatuBarStyle.Name = "BackStatuBarStyle";
            this.BackStatuBarStyle.Size = new System.Drawing.Size(89, 12);
            this.BackStatuBarStyle.TabIndex = 35;
            this.BackStatuBarStyle.Text = "状态条背景样式";
            // 
            // barFrontColorList
            // 
            this.barFrontColorList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.barFrontColorList.FormattingEnabled = true;
            this.barFrontColorList.Location = new System.Drawing.Point(114, 172);
            this.barFrontColorList.Name = "barFrontColorList";
            this.barFrontColorList.Size = new System.Drawing.Size(125, 20);
            this.barFrontColorList.TabIndex = 36;
            this.barFrontColorList.SelectedIndexChanged += new System.EventHandler(this.barFrontColorList_SelectedIndexChanged);
            // 
            // barBackColorList
            // 
            this.barBackColorList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.barBackColorList.FormattingEnabled = true;
            this.barBackColorList.Location = new System.Drawing.Point(114, 205);
            this.barBackColorList.Name = "barBackColorList";
            this.barBackColorList.Size = new System.Drawing.Size(125, 20);
            this.barBackColorList.TabIndex = 37;
            this.barBackColorList.SelectedIndexChanged += new System.EventHandler(this.barBackColorList_SelectedIndexChanged);
            // 
            // BackgroundSetting
            // 
            this.BackgroundSetting.Location = new System.Drawing.Point(36, 249);
            this.BackgroundSetting.Name = "BackgroundSetting";
            this.BackgroundSetting.Size = new System.Drawing.Size(145, 56);
            this.BackgroundSetting.TabIndex = 41;
            this.BackgroundSetting.Text = "设置背景图";
            this.BackgroundSetting.UseVisualStyleBackColor = true;
            this.BackgroundSetting.Click += new System.EventHandler(this.BackgroundSetting_Click);
            // 
            // OpenColorBoard1
            // 
            this.OpenColorBoard1.Location = new System.Drawing.Point(245, 171);
            this.OpenColorBoard1.Name = "OpenColorBoard1";
            this.OpenColorBoard1.Size = new System.Drawing.Size(97, 21);
            this.OpenColorBoard1.TabIndex = 42;
            this.OpenColorBoard1.Text = "打开颜色版";
            this.OpenColorBoard1.UseVisualStyleBackColor = true;
            this.OpenColorBoard1.Click += new System.EventHandler(this.OpenColorBoard1_Click);
            // 
            // OpenColorBoard2
            // 
            this.OpenColorBoard2.Location = new System.Drawing.Point(245, 204);
            this.OpenColorBoard2.Name = "OpenColorBoard2";
            this.OpenColorBoard2.Size = new System.Drawing.Size(97, 21);
            this.OpenColorBoard2.TabIndex = 43;
            this.OpenColorBoard2.Text = "打开颜色版";
            this.OpenColorBoard2.UseVisualStyleBackColor = true;
            this.OpenColorBoard2.Click += new System.EventHandler(this.customBackBtn_Click);
            // 
            // FrontBarColorShow
            // 
            this.FrontBarColorShow.Location = new System.Drawing.Point(343, 171);
            this.FrontBarColorShow.Name = "FrontBarColorShow";
            this.FrontBarColorShow.Size = new System.Drawing.Size(31, 21);
            this.FrontBarColorShow.TabIndex = 44;
            this.FrontBarColorShow.TabStop = false;
            // 
            // BackBarColorShow
            // 
            this.BackBarColorShow.Location = new System.Drawing.Point(343, 205);
            this.BackBarColorShow.Name = "BackBarColorShow";
            this.BackBarColorShow.Size = new System.Drawing.Size(31, 20);
            this.BackBarColorShow.TabIndex = 45;
            this.BackBarColorShow.TabStop = false;
            // 
            // RotateSelectBox
            // 
            this.RotateSelectBox.FormattingEnabled = true;
            this.RotateSelectBox.Location = new System.Drawing.Point(109, 14);
            this.RotateSelectBox.Name = "RotateSelectBox";
            this.RotateSelectBox.Size = new System.Drawing.Size(112, 20);
            this.RotateSelectBox.TabIndex = 52;
            this.RotateSelectBox.SelectedIndexChanged += new System.EventHandler(this.RotateSelectBox_SelectedIndexChanged);
            // 
            // ScreenFlip
            // 
            this.ScreenFlip.AutoSize = true;
            this.ScreenFlip.Location = new System.Drawing.Point(16, 17);
            this.ScreenFlip.Name = "ScreenFlip";
            this.ScreenFlip.Size = new System.Drawing.Size(53, 12);
            this.ScreenFlip.TabIndex = 53;
            this.ScreenFlip.Text = "屏幕翻转";
            // 
            // BlkBar
            // 
            this.BlkBar.Location = new System.Drawing.Point(103, 121);
            this.BlkBar.Maximum = 255;
            this.BlkBar.Name = "BlkBar";
            this.BlkBar.Size = new System.Drawing.Size(171, 45);
            this.BlkBar.TabIndex = 54;
            this.BlkBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.BlkBar.Scroll += new System.EventHandler(this.BlkBar_Scroll);
            // 
            // MinBrightness
            // 
            this.MinBrightness.AutoSize = true;
            this.MinBrightness.Location = new System.Drawing.Point(247, 138);
            this.MinBrightness.Name = "MinBrightness";
            this.MinBrightness.Size = new System.Drawing.Size(17, 12);
            this.MinBrightness.TabIndex = 55;
            this.MinBrightness.Text = "暗";
            // 
            // MaxBrightness
            // 
            this.MaxBrightness.AutoSize = true;
            this.MaxBrightness.Location = new System.Drawing.Point(125, 138);
            this.MaxBrightness.Name = "MaxBrightness";
            this.MaxBrightness.Size = new System.Drawing.Size(17, 12);
            this.MaxBrightness.TabIndex = 56;
            this.MaxBrightness.Text = "亮";
            // 
            // BrightnessControl
            // 
            this.BrightnessControl.AutoSize = true;
            this.BrightnessControl.Location = new System.Drawing.Point(21, 127);
            this.BrightnessControl.Name = "BrightnessControl";
            this.BrightnessControl.Size = new System.Drawing.Size(53, 12);
            this.BrightnessControl.TabIndex = 57;
            this.BrightnessControl.Text = "亮度调节";
            // 
            // EnableHBG
            // 
            this.EnableHBG.AutoSize = true;
            this.EnableHBG.Location = new System.Drawing.Point(231, 16);
            this.EnableHBG.Name = "EnableHBG";
            this.EnableHBG.Size = new System.Drawing.Size(132, 16);
            this.EnableHBG.TabIndex = 58;
            this.EnableHBG.Text = "启用半透明文字背景";
            this.EnableHBG.UseVisualStyleBackColor = true;
            this.EnableHBG.CheckedChanged += new System.EventHandler(this.EnableHBG_CheckedChanged);
            // 
            // NormalSetting
            // 
            this.NormalSetting.Location = new System.Drawing.Point(207, 249);
            this.NormalSetting.Name = "NormalSetting";
            this.NormalSetting.Size = new System.Drawing.Size(152, 56);
            this.NormalSetting.TabIndex = 70;
            this.NormalSetting.Text = "设置";
            this.NormalSetting.UseVisualStyleBackColor = true;
            this.NormalSetting.Click += new System.EventHandler(this.NormalSetting_Click);
            // 
            // userDefineListBox
            // 
            this.userDefineListBox.FormattingEnabled = true;
            this.userDefineListBox.Location = new System.Drawing.Point(8, 87);
            this.userDefineListBox.Name = "userDefineListBox";
            this.userDefineListBox.Size = new System.Drawing.Size(95, 20);
            this.userDefineListBox.TabIndex = 71;
            this.userDefineListBox.SelectedIndexChanged += new System.EventHandler(this.userDefineListBox_SelectedIndexChanged);
            // 
            // modifyGroup
            // 
            this.modifyGroup.Controls.Add(this.userDefineListBox);
            this.modifyGroup.Controls.Add(this.NormalSetting);
            this.modifyGroup.Controls.Add(this.EnableHBG);
            this.modifyGroup.Controls.Add(this.BrightnessControl);
            this.modifyGroup.Controls.Add(this.MaxBrightness);
            this.modifyGroup.Controls.Add(this.MinBrightness);
            this.modifyGroup.Controls.Add(this.BlkBar);
            this.modifyGroup.Controls.Add(this.ScreenFlip);
            this.modifyGroup.Controls.Add(this.RotateSelectBox);
            this.modifyGroup.Controls.Add(this.BackBarColorShow);
            this.modifyGroup.Controls.Add(this.FrontBarColorShow);
            this.modifyGroup.Controls.Add(this.OpenColorBoard2);
            this.modifyGroup.Controls.Add(this.OpenColorBoard1);
            this.modifyGroup.Controls.Add(this.BackgroundSetting);
            this.modifyGroup.Controls.Add(this.barBackColorList);
            this.modifyGroup.Controls.Add(this.barFrontColorList);
            this.modifyGroup.Controls.Add(this.BackStatuBarStyle);
            this.modifyGroup.Controls.Add(this.FrontStatuBarStyle);
            this.modifyGroup.Controls.Add(this.ThemeLabel);
            this.modifyGroup.Controls.Add(this.tipsTextBox);
            this.modifyGroup.Controls.Add(this.themeList);
            this.modifyGroup.Location = new System.Drawing.Point(6, 12);
            this.modifyGroup.Name = "modifyGroup";
            this.modifyGroup.Size = new System.Drawing.Size(383, 336);
            this.modifyGroup.TabIndex = 40;
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(561, 499);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(93, 68);
            this.button4.TabIndex = 79;
            this.button4.Text = "测试模式";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(660, 501);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(93, 68);
            this.button6.TabIndex = 80;
            this.button6.Text = "读报告";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(248, 459);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(99, 34);
            this.button7.TabIndex = 81;
            this.button7.Text = "同步主题";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(248, 509);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(102, 38);
            this.button8.TabIndex = 82;
            this.button8.Text = "保存UI图";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // MiniRotation
            // 
            this.MiniRotation.FormattingEnabled = true;
            this.MiniRotation.Location = new System.Drawing.Point(81, 34);
            this.MiniRotation.Name = "MiniRotation";
            this.MiniRotation.Size = new System.Drawing.Size(112, 20);
            this.MiniRotation.TabIndex = 72;
            this.MiniRotation.SelectedIndexChanged += new System.EventHandler(this.MiniRotation_SelectedIndexChanged);
            // 
            // LCD114Group
            // 
            this.LCD114Group.Controls.Add(this.label1);
            this.LCD114Group.Controls.Add(this.MiniRotation);
            this.LCD114Group.Location = new System.Drawing.Point(527, 338);
            this.LCD114Group.Name = "LCD114Group";
            this.LCD114Group.Size = new System.Drawing.Size(200, 100);
            this.LCD114Group.TabIndex = 72;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 73;
            this.label1.Text = "显示角度";
            // 
            // Form1
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(784, 581);
            this.Controls.Add(this.LCD114Group);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button28);
            this.Controls.Add(this.button37);
            this.Controls.Add(this.button36);
            this.Controls.Add(this.RightCtrlGroup);
            this.Controls.Add(this.button32);
            this.Controls.Add(this.button26);
            this.Controls.Add(this.button24);
            this.Controls.Add(this.button19);
            this.Controls.Add(this.button22);
            this.Controls.Add(this.button21);
            this.Controls.Add(this.modifyGroup);
            this.Controls.Add(this.previewImgBox);
            this.Controls.Add(this.button12);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Obbetia Smart Screen - 图灵智显";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.SizeChanged += new System.EventHandler(this.Form1_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.previewImgBox)).EndInit();
            this.notifyMenu.ResumeLayout(false);
            this.RightCtrlGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FrontBarColorShow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BackBarColorShow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BlkBar)).EndInit();
            this.modifyGroup.ResumeLayout(false);
            this.modifyGroup.PerformLayout();
            this.LCD114Group.ResumeLayout(false);
            this.LCD114Group.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button RunBtn;
        private System.Windows.Forms.Button button12;
        private System.Windows.Forms.PictureBox previewImgBox;
        private System.Windows.Forms.Button StopBtn;
        private System.Windows.Forms.Button button21;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip notifyMenu;
        private System.Windows.Forms.ToolStripMenuItem Exit;
        private System.Windows.Forms.Button button22;
        private System.Windows.Forms.Button ThemeEditBtn;
        private System.Windows.Forms.ToolStripMenuItem Update;
        private System.Windows.Forms.Button button19;
        private System.Windows.Forms.Button button24;
        private System.Windows.Forms.Button button26;
        private System.Windows.Forms.Button button32;
        private System.Windows.Forms.Panel RightCtrlGroup;
        private System.Windows.Forms.Button button36;
        private System.Windows.Forms.Button button37;
        private System.Windows.Forms.Button button28;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.ComboBox themeList;
        private System.Windows.Forms.TextBox tipsTextBox;
        private System.Windows.Forms.Label ThemeLabel;
        private System.Windows.Forms.Label FrontStatuBarStyle;
        private System.Windows.Forms.Label BackStatuBarStyle;
        private System.Windows.Forms.ComboBox barFrontColorList;
        private System.Windows.Forms.ComboBox barBackColorList;
        private System.Windows.Forms.Button BackgroundSetting;
        private System.Windows.Forms.Button OpenColorBoard1;
        private System.Windows.Forms.Button OpenColorBoard2;
        private System.Windows.Forms.PictureBox FrontBarColorShow;
        private System.Windows.Forms.PictureBox BackBarColorShow;
        private System.Windows.Forms.ComboBox RotateSelectBox;
        private System.Windows.Forms.Label ScreenFlip;
        private System.Windows.Forms.TrackBar BlkBar;
        private System.Windows.Forms.Label MinBrightness;
        private System.Windows.Forms.Label MaxBrightness;
        private System.Windows.Forms.Label BrightnessControl;
        private System.Windows.Forms.CheckBox EnableHBG;
        private System.Windows.Forms.Button NormalSetting;
        private System.Windows.Forms.ComboBox userDefineListBox;
        private System.Windows.Forms.Panel modifyGroup;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.ComboBox MiniRotation;
        private System.Windows.Forms.Panel LCD114Group;
        private System.Windows.Forms.Label label1;
    }
}
