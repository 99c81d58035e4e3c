/*
 * Main window of a program that drives a USB-attached display. The constructor checks for a single
 * instance and administrator rights, loads UI strings, app config, fonts, status-bar images and
 * the theme list, and waits for the sensor-info form. It then either centres the window for
 * editing or moves it off-screen and starts the loop for the current brand. Choosing a theme loads
 * it into TConfigCurrent, points the shared Monitor m at it and redraws previewImgBox. Run writes
 * control state back into the theme, saves it and calls Start. A close requested from the UI only
 * minimises to the tray until exitApp is set, and ExitApp then puts the screen to sleep and ends
 * the process.
 */
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows.Forms;
using Task = System.Threading.Tasks.Task;

namespace usb_hid
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Native entry points in disk.dll, declared with the cdecl calling convention. GetDiskTemp
        /// takes an integer index.
        /// </summary>
        [DllImport("disk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetDiskTemp(int index);
        /// <summary>
        /// Called from button37_Click, which logs the integer it returns.
        /// </summary>
        [DllImport("disk.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int InitDiskTemp();
        /// <summary>
        /// Set by the constructor on the autostart and brand 1–3 paths. Start minimises the window
        /// once after a successful connection and then clears this flag, so later runs leave the
        /// window alone.
        /// </summary>
        public bool miniMize = false;
        /// <summary>
        /// While false, Form1_FormClosing turns user, owner, Task Manager and application-exit
        /// closes into a minimise. exitProgram_Click sets it to true so the following Close goes
        /// through ExitApp.
        /// </summary>
        public bool exitApp = false;

        /// <summary>
        /// Shown during startup unless exactly one command-line argument is given. The constructor
        /// then blocks on WaitReadingInfo and exits the program if that returns false.
        /// </summary>
        MsgForm msgForm = new MsgForm();
        /// <summary>
        /// Static handles that let other classes reach this form, its brightness bar and its stop
        /// button. They stay null until the constructor reaches the point where it assigns them.
        /// </summary>
        public static Form1 MainForm;
        public static TrackBar MainBlkBar;
        public static Button MainStopBtn;
        /// <summary>
        /// Filled by IniteFont in the order 40, 30, 24, 18. Callers index it by position, so the
        /// order is part of its contract: presets use 0 and 1, and GetNumData takes its digit
        /// colour from 1.
        /// </summary>
        public static List<FontConfig> FontTypeList;
        /// <summary>
        /// Created in the constructor, which calls CheckFirstRun on it once.
        /// </summary>
        AutoRuner autoRuner;
        /// <summary>
        /// The Monitor behind every preview and device call. It is created by the first themeList
        /// selection, which ReadLocalConfig triggers at startup, so handlers that use m assume a
        /// theme has already been selected.
        /// </summary>
        Monitor m;
        /// <summary>
        /// Theme built in code by dark, green_full or green_noutil and written to disk by
        /// button12_Click. It is null until one of those builders has run.
        /// </summary>
        ThemeConfig TConfigSave;
        /// <summary>
        /// Theme loaded from the selected themeList entry. Control edits go into it, and
        /// SaveThemeToFlashAndStart writes it back to configPath + name + ".data".
        /// </summary>
        ThemeConfig TConfigCurrent;
        CDCDec cdc;
        /// <summary>
        /// Guards TestMode against re-entry and keeps its loop running while true.
        /// </summary>
        bool testing = false;
        /// <summary>
        /// Set by MiniRotation_SelectedIndexChanged. The Start_114 loop reads it after each delay
        /// and restarts itself with the new rotation.
        /// </summary>
        bool rotateChange = false;
        bool initHdd = false;
        public Form1()
        {
            // Any exception during startup shows the start-error text with the exception details
            // and ends the process, so every failing step below exits the program.
            try
            {
                InitializeComponent();

                // For brand 0, the height is cut to 400 unless Version.Test is set. The designer
                // places the rows of test buttons at y 398 and lower, so those rows fall outside
                // the shortened window.
                if (Version.brand == 0)
                {
                    if (!Version.Test) Height = 400;
                    Text = Util.GetXmlStr("SysFormTitle");

                }
                //2.0LCD布局
                if (Version.brand == 1 || Version.brand == 2 || Version.brand == 3)
                {
                    // Brands 1–3 place all three main panels at the same point (6, 260), where
                    // they overlap. Brand 2 also moves the LCD114Group, which holds the rotation
                    // picker, to the top of the form.
                    modifyGroup.Location = new System.Drawing.Point(6, 260);
                    previewImgBox.Location = new System.Drawing.Point(6, 260);
                    RightCtrlGroup.Location = new System.Drawing.Point(6, 260);
                    if (Version.brand == 2)
                    {
                        LCD114Group.Location = new System.Drawing.Point(10, 40); Text = "PRIDEBEX CC";
                    }
                    if (Version.brand == 3)
                    {
                        Text = "LED TEMP";
                    }
                }

                // Element 0 is the executable path, so Length 2 means exactly one user argument.
                // Any single argument suppresses msgForm, and "-auto" as that argument selects the
                // autostart path further down.
                string[] ParmForApp = Environment.GetCommandLineArgs();

                //ui内容替换
                Util.LoadUiRes(this.Controls);
                //右键菜单内容替换
                notifyMenu.Items[0].Text = Util.GetXmlStr("StrUpdate");
                // The tray menu items are relabelled by index: 0 is Update and 1 is Exit, in the
                // order the designer adds them.
                notifyMenu.Items[1].Text = Util.GetXmlStr("StrExit");


                // Must run before anything here that reads Monitor.appConfig, such as noUpdate,
                // themeIndex, rotation, blkValue, invertLcd and deviceIndex.
                Monitor.ReadAppConfig();

                // The single-instance check comes before the administrator check. Environment.Exit
                // ends the process, so nothing after it runs.
                if (AutoRuner.IsAlreadyRun())
                {
                    MessageBox.Show(Util.GetXmlStr("StrMultirunTips"));
                    Environment.Exit(0);
                    return;
                }

                // A process that is not in the Administrators role gets a message and exits here
                // (see IsAdministrator).
                if (!IsAdministrator())
                {
                    MessageBox.Show(Util.GetXmlStr("StrAdministrator"));
                    Environment.Exit(0);
                    return;
                }

                //当前运行目录配置

                Directory.SetCurrentDirectory(Application.StartupPath);

                // Runs after the working directory has been set to the executable's folder.
                M_Data.IniteDataList();


                // With no argument, or with more than one, the info form is shown while sensors
                // start up.
                if (ParmForApp.Length != 2)
                    msgForm.Show();


                // Processes pending messages so the just-shown msgForm can paint before the
                // blocking work that follows.
                Application.DoEvents();


                // Runs on the thread pool and is not awaited, so the constructor continues at
                // once. ExitApp later calls WeaHelper.Close.
                Task.Run(() =>
                {
                    WeaHelper.Inite();
                });






                // Published before ReadLocalConfig selects a theme, because that selection fires
                // change handlers on these controls.
                MainForm = this;
                MainBlkBar = BlkBar;
                MainStopBtn = StopBtn;

                // FontTypeList must exist before the theme presets or GetNumData use it.
                Monitor.LoadFont();
                IniteFont();



                // Ending the Windows session goes through ExitApp, which also terminates the
                // process.
                SystemEvents.SessionEnding +=
                    new SessionEndingEventHandler(OnSessionEnding);



                // Index 0 is "0°" and index 1 is "180°". ReadLocalConfig maps appConfig.invertLcd
                // onto these indices.
                RotateSelectBox.Items.Add("0°");
                RotateSelectBox.Items.Add("180°");

                // The selected index itself is stored as appConfig.rotation. Start_114 and
                // DispLay114 treat 2 and 3 (0° and 180°) as the Lcd_Width × Lcd_Height layout, and
                // 0 and 1 as the layout with width and height swapped.
                MiniRotation.Items.Add("90°");
                MiniRotation.Items.Add("270°");
                MiniRotation.Items.Add("0°");
                MiniRotation.Items.Add("180°");

                autoRuner = new AutoRuner();
                autoRuner.CheckFirstRun();

                // Stop stays disabled until EnableBtn runs.
                StopBtn.Enabled = false;

                // The front-bar colour picker and its swatch start hidden.
                // barFrontColorList_SelectedIndexChanged shows them when the custom-colour entry
                // is chosen.
                OpenColorBoard1.Hide();
                FrontBarColorShow.Hide();

                // Both bar lists must be filled before ReadLocalConfig selects a theme, because
                // themeList_SelectedIndexChanged assigns the theme's barFrontIndex and
                // barBackIndex to them. An index outside a list throws
                // ArgumentOutOfRangeException, which the constructor's catch turns into an exit.
                ReadStatusBar();
                ReadLocalConfig();
                // The update check is skipped when appConfig.noUpdate is set.
                if (!Monitor.appConfig.noUpdate)
                    Updater.CheckUpdate();



                // Blocks until msgForm reports. A false result shows the sensor error and calls
                // ExitApp, which ends the process.
                if (!msgForm.WaitReadingInfo())
                {
                    MessageBox.Show(Util.GetXmlStr("StrIniteSensorError"));
                    ExitApp();
                }
                msgForm.Hide();

                // This is the autostart path, taken for "-auto" or for any brand 1–3. The window
                // goes to (-500, -500) so it does not show. The brand's loop is started with a
                // discard, so the constructor returns while the loop carries on through async
                // continuations.
                if ((ParmForApp.Length == 2 && ParmForApp[1] == "-auto")
                    || (Version.brand == 1 || Version.brand == 2) || Version.brand == 3)
                {
                    DesktopLocation = new System.Drawing.Point(-500, -500);
                    this.miniMize = true;
                    if (Version.brand == 0)
                        _ = Start();
                    else if (Version.brand == 1)
                        _ = Start_2_0();
                    else if (Version.brand == 2)
                        _ = Start_114();
                    else if (Version.brand == 3)
                        _ = Start_LED_056();
                }
                else
                {
                    // The interactive path: the window is centred and nothing runs until Run is
                    // pressed.
                    CenterToScreen();

                }
            }
            catch (Exception e)
            {
                MessageBox.Show(Util.GetXmlStr("StrStartError") + e.Message + " " + e.Source + " " + e.TargetSite + " " + e.StackTrace);
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Renders the string num in the colour of FontTypeList[1] onto Resource1.back and packs
        /// the result at one bit per pixel, most significant bit first. Pixel i sets bit 7 − i % 8
        /// of byte i / 8; for example, pixel 10 sets mask 0x20 in byte 1. Any pixel value above
        /// zero counts as lit. On Mono the width of 128 becomes 128 × 72 / 96 = 96.
        /// </summary>
        byte[] GetNumData(string num)
        {
            FontConfig f = FontTypeList[1];
            int offsetX = 10;
            int offsetY = 10;
            int width = 128;
            int height = 68;
            int imgW = 90;
            int imgH = 35;
            int fontW = 52;
            // GDI+ under Mono draws points at 96 dpi, not the picture's 72, so there the size is
            // scaled to draw the glyph as large as on Windows.
            if (Type.GetType("Mono.Runtime") != null)
                width = width * 72 / 96;

            Bitmap back = Resource1.back;
            Bitmap b = BitmapHandle.Generate_McuImg(back, num, width, f.color, offsetX, offsetY, imgH, fontW, height, imgW, false, true, false);
            back.Dispose();
            // One bit per pixel of a height × imgW area: 68 × 90 = 6120 bits, or 765 bytes.
            // DispLay114 and Start_2_0 pass the same 68 and 90 as the size.
            byte[] buffer = new byte[height * imgW / 8];
            LockBitmap lb = new LockBitmap(b);
            lb.LockBits(1);
            // Logs the number of pixels read from the locked bitmap.
            Console.WriteLine(lb.Pixels.Length);
            for (int i = 0; i < lb.Pixels.Length; i++)
                if (lb.Pixels[i] > 0)
                    buffer[i / 8] |= (byte)(1 << (7 - i % 8));
            lb.UnlockBits();
            b.Dispose();
            return buffer;
        }
        /// <summary>
        /// Same packing as GetNumData, with a 48 × 66 area that gives 3168 bits, or 396 bytes. On
        /// Mono the width of 90 becomes 90 × 72 / 96 = 67.5, which integer division truncates to
        /// 67.
        /// </summary>
        byte[] GetNumDataVertical(string num)
        {
            FontConfig f = FontTypeList[1];
            int offsetX = 10;
            int offsetY = 10;
            int width = 90;  //横向高度
            int height = 48; //横向宽度
            int imgW =66; //横向地址跨度
            int imgH = 25;
            int fontW = 38;
            if (Type.GetType("Mono.Runtime") != null)
                width = width * 72 / 96;

            Bitmap back = Resource1.back;
            Bitmap b = BitmapHandle.Generate_McuImg(back, num, width, f.color, offsetX, offsetY, imgH, fontW, height, imgW, false, true, false);
            back.Dispose();
            byte[] buffer = new byte[height * imgW / 8];
            LockBitmap lb = new LockBitmap(b);
            lb.LockBits(1);
            Console.WriteLine(lb.Pixels.Length);
            for (int i = 0;i<lb.Pixels.Length;i++)
                if (lb.Pixels[i]>0)
                    buffer[i / 8] |= (byte)(1<<(7-i%8));
            lb.UnlockBits();
            b.Dispose();
            return buffer;
        }

        /// <summary>
        /// Returns true when the current process identity is in the built-in Administrators role.
        /// Under UAC, an unelevated process runs with a filtered token and gets false.
        /// </summary>
        public bool IsAdministrator()
        {
            WindowsIdentity current = WindowsIdentity.GetCurrent();
            WindowsPrincipal wp = new WindowsPrincipal(current);
            return wp.IsInRole(WindowsBuiltInRole.Administrator);
        }


        /// <summary>
        /// Rebuilds the preview. It clears the shared Virtual_Num_2_Dic cache, merges the OSD layer
        /// into m.Lcd.BackImg, and renders values onto a copy of that image, so BackImg itself is
        /// not drawn on. The copy is then shown in previewImgBox. Callers must have created m and
        /// m.Lcd first.
        /// </summary>
        private void ShowVirtualOnScreen(bool useUiWithFontBack = false)
        {
            Monitor.Virtual_Num_2_Dic.Clear();

            m.MergeOsd_BackImg(useUiWithFontBack);
            m.Lcd.VisualDisplayImg = new Bitmap(m.Lcd.BackImg);
            m.RenderVisual();
            previewImgBox.BackgroundImage = m.Lcd.VisualDisplayImg;
        }

        /// <summary>
        /// Returns the first item whose itemName contains "userDefine" in the first group named
        /// "Util". It returns null when there is no such group or no such item.
        /// </summary>
        private TItem getUserDefineFirstItem()
        {
            List<TGroup> utilGroupList = TConfigCurrent.groupList.Where(x => x.groupName == "Util").ToList();
            if (utilGroupList.Count > 0)
            {
                List<TItem> itemList = utilGroupList.First().itemList.Where(x => x.itemName.Contains("userDefine")).ToList();
                if (itemList.Count > 0)
                {
                    return itemList[0];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a list, possibly empty, when a "Util" group exists, and null when none does.
        /// GetUserTips handles both cases.
        /// </summary>
        private List<TItem> getUserDefineItem()
        {
            List<TGroup> utilGroupList = TConfigCurrent.groupList.Where(x => x.groupName == "Util").ToList();
            if (utilGroupList.Count > 0)
            {
                return utilGroupList.First().itemList.Where(x => x.itemName.Contains("userDefine")).ToList();
            }
            return null;
        }


        /// <summary>
        /// Calls only the base method, which raises FormClosing, so Form1_FormClosing still runs.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
        }


       


        /// <summary>
        /// Reloads the theme from its file on every selection, so edits not saved by Run are
        /// dropped when switching themes. The first call creates m, and later calls reuse the same
        /// Monitor with the new config. The bar lists, font-back option, preview and window size
        /// all follow the new theme.
        /// </summary>
        private void themeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            PreviewTheme item=(PreviewTheme)themeList.SelectedItem;
            TConfigCurrent = ThemeConfig.ReadConfig(item.path);
            // Runs before m exists on the first selection. GetUserTips selects index 0, which
            // fills tipsTextBox, and tipsTextBox_TextChanged skips its preview while m is null.
            GetUserTips();

            // Assigning these indices fires the bar-list handlers, which read the custom colours
            // from TConfigCurrent, so TConfigCurrent must already hold the new theme.
            barFrontColorList.SelectedIndex = TConfigCurrent.barFrontIndex;
            barBackColorList.SelectedIndex = TConfigCurrent.barBackIndex;

            if (m == null)
            {
                m = new Monitor(TConfigCurrent);
            }
            else
                m.TConfig = TConfigCurrent;


            // The font-back option is offered only when the theme has that image and enables it;
            // otherwise it is forced off. Changing Checked fires EnableHBG_CheckedChanged, which
            // redraws the preview.
            if (TConfigCurrent.osdWithFontBack == null || !TConfigCurrent.enbaleOsdWithFontBack)
            {
                EnableHBG.Checked = false;
                EnableHBG.Enabled = false;
            }
            else
            {
                EnableHBG.Checked = TConfigCurrent.useOsdWithFontBack;
                EnableHBG.Enabled = true;
            }

            // Draws with the theme's stored flag rather than the checkbox value. If Checked
            // changed just above, EnableHBG_CheckedChanged has already drawn once.
            ShowVirtualOnScreen(TConfigCurrent.useOsdWithFontBack);
            // Runs after loading because window and preview sizes depend on the theme's
            // isLanscape.
            SetSize();

            // Drops cached entries built for the previous theme so they are not reused with the
            // new one.
            if (m.Lcd != null) m.Lcd.Num_2_Dic.Clear();
        }



        /// <summary>
        /// Refills the user-defined item list from TConfigCurrent. With no items, the list stays
        /// empty and tipsTextBox keeps whatever text it had.
        /// </summary>
        private void GetUserTips()
        {
            userDefineListBox.Items.Clear();
            userDefineListBox.DisplayMember = Util.GetXmlStr("StrUserDifineName");
            List<TItem> itemList = getUserDefineItem();
            if (itemList != null && itemList.Count > 0)
            {
                foreach (TItem item in itemList)
                    userDefineListBox.Items.Add(item);
                // Selecting index 0 fires userDefineListBox_SelectedIndexChanged, which copies the
                // item's valueStr into tipsTextBox.
                userDefineListBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Copies the textbox text into valueStr of the selected item. With no selection, nothing
        /// changes.
        /// </summary>
        private void SetUserTips()
        {
            TItem item = (TItem)userDefineListBox.SelectedItem;
            if (item != null)
            {
                item.valueStr = tipsTextBox.Text;
            }
        }





        /// <summary>
        /// Returns false at once if a test loop is already running. Otherwise, every 200 ms it
        /// reopens the device and, when the connection test passes, calls ShowFlashFullImg.
        /// Exceptions from one pass are caught so the next pass still runs. The loop continues
        /// while testing is true.
        /// </summary>
        async Task<bool> TestMode()
        {
            if (testing)
                return false;
            testing = true;
            while (testing)
            {
                try
                {
                    if (m.Lcd.ReOpen())
                        if (await m.Lcd.TestConnect(1))
                        {
                            m.Lcd.ShowFlashFullImg();
                        }
                }
                catch (Exception e) { }
                await Task.Delay(200);
            }
            return true;
        }
        /// <summary>
        /// Tests the current connection first and returns true at once if that passes. Otherwise it
        /// makes up to cnt attempts to reopen and test, 1 s apart. The delay follows every failed
        /// attempt, so cnt = 5 means at least 5 s before giving up.
        /// </summary>
        async Task<bool> CheckConnect(int cnt = 5)
        {
            int saveDev = Monitor.appConfig.deviceIndex;
            if (!await m.Lcd.TestConnect(10))
            {
                for (int i = 0; i < cnt; i++)
                {
                    if (m.Lcd.ReOpen())
                        if (await m.Lcd.TestConnect(10))
                            return true;
                    await Task.Delay(1000);
                    Console.WriteLine("CheckConnect:" + i);
                }

               // Only brand 0 shows the not-connected message. The other brands fail silently and
               // their start methods do nothing.
               if(Version.brand==0)
                    MessageBox.Show(Util.GetXmlStr("StrDevNotConnect"));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Steps, in order: lock the controls, copy control state into TConfigCurrent, redraw the
        /// preview, regenerate arch data if needed, reset bar values, save the theme file and the
        /// theme index, then call Start. Any exception shows the start error and unlocks the
        /// controls. A failed connection inside Start unlocks them through EnableBtn instead.
        /// </summary>
        async Task SaveThemeToFlashAndStart()
        {
            try
            {
                DisableBtn();

                // Compares against the localized transparent label. Only that entry gives barType
                // 0; a file entry or the custom colour gives 1.
                if ((string)barBackColorList.SelectedItem == Util.GetXmlStr("StrTransparent"))
                    TConfigCurrent.barType = 0;
                else  //自定义颜色
                    TConfigCurrent.barType = 1;

                TConfigCurrent.barFrontIndex = barFrontColorList.SelectedIndex;
                TConfigCurrent.barBackIndex = barBackColorList.SelectedIndex;

                // The checkbox value is written back only when the theme has a font-back image.
                if (TConfigCurrent.osdWithFontBack != null && EnableHBG.Checked != TConfigCurrent.useOsdWithFontBack )
                {
                    TConfigCurrent.useOsdWithFontBack = EnableHBG.Checked;
                }

                Console.WriteLine("show virtual");
                ShowVirtualOnScreen(TConfigCurrent.useOsdWithFontBack);



                //弧形图自动生成
                if (TConfigCurrent.CheckNeedRereshArchData())
                {
                    // The tips form is shown without blocking while GenerateArchData is awaited.
                    // Clearing needRereshArch afterwards lets later runs skip this step until
                    // something sets the flag again.
                    TipsForm tipsForm = new TipsForm(Util.GetXmlStr("StrGeneratingData"), false);
                    tipsForm.Show();

                    await m.Lcd.GenerateArchData(TConfigCurrent.archList);
                    tipsForm.Close();
                    TConfigCurrent.needRereshArch = false;
                }
                Console.WriteLine("reset  statusBar");

                //重新载入状态条值
                if (TConfigCurrent.archList != null)
                {
                    // Arch bars and status bars are reset so the first frame after start redraws
                    // them with fresh values.
                    foreach (ArchBar item in TConfigCurrent.archList)
                        item.ResetValue();
                }
                if (TConfigCurrent.barList != null)
                {
                    // Each image path is statusBarPath followed by the list entry text. For file
                    // entries, that text is the file name ReadStatusBar stripped.
                    foreach (StatuBar item in TConfigCurrent.barList)
                        item.ResetValue(Monitor.statusBarPath + (string)barFrontColorList.SelectedItem, Monitor.statusBarPath + (string)barBackColorList.SelectedItem);
                }
                Console.WriteLine("SaveConfig");
                //保存至本地
                TConfigCurrent.SaveConfig(Monitor.configPath + TConfigCurrent.name + ".data");
                // The list position is stored so ReadLocalConfig can restore it next time. It
                // points at whatever file sorts into that position, and it falls back to 0 if it
                // is past the end of the list.
                Monitor.appConfig.themeIndex = themeList.SelectedIndex;

                Monitor.SaveAppConfig();



                Console.WriteLine("read Start");

                await Start();
            }
            catch (Exception e) {
                String msg = e.Message + " " + e.Source + " " + e.StackTrace + " " + e.TargetSite;
                Console.WriteLine(msg);
                MessageBox.Show(Util.GetXmlStr("StrStartError")+":" + e.Message);
                EnableBtn();
            }
        }

        /// <summary>
        /// Locks the edit panel, Run, Stop and the theme editor. EnableBtn unlocks the same four,
        /// Stop included.
        /// </summary>
        public void DisableBtn()
        {
            modifyGroup.Enabled = false;
            RunBtn.Enabled = false;
            StopBtn.Enabled = false;
            ThemeEditBtn.Enabled = false;
        }

        public void EnableBtn()
        {
            modifyGroup.Enabled = true;
            RunBtn.Enabled = true;
            StopBtn.Enabled = true;
            ThemeEditBtn.Enabled = true;
        }

        /// <summary>
        /// Loop for brand 2. After a successful connection it clears the display, picks the
        /// background and rotation from appConfig.rotation, and sends the background once. Every
        /// second after that it reads the sensors and draws the two temperature digits. A failed
        /// connection returns without doing anything. The loop ends when m.start is cleared, by
        /// StopBtn or ExitApp, or when the rotation changes.
        /// </summary>
        async Task Start_114()
        {
            Bitmap backImg = null;
            int startX = 0;
            if (await CheckConnect(5)) //尝试连接5次，每次间隔1s
            {

                m.Lcd.Clear(103);
                if (Monitor.appConfig.rotation >= 2)
                {
                    backImg = new Bitmap(Resource1.back114);
                    // Rotations 2 and 3 pass Lcd_Width and Lcd_Height in that order. Rotations 0
                    // and 1 swap them, use the other background image and start it at x = 12.
                    m.Lcd.SetRotation(Monitor.appConfig.rotation, LCD.Lcd_Width, LCD.Lcd_Height);
                }
                else
                {
                    startX = 12;
                    backImg = new Bitmap(Resource1.back2_114);
                    m.Lcd.SetRotation(Monitor.appConfig.rotation, LCD.Lcd_Height, LCD.Lcd_Width);
                }
                
                // The pixel buffer is only used between LockBits and UnlockBits, and it is handed
                // to DisplayImg while still locked.
                LockBitmap lockbitmap = new LockBitmap(backImg);
                lockbitmap.LockBits(2);
                m.Lcd.DisplayImg(lockbitmap.Pixels, startX, 0, backImg.Width, backImg.Height, 10); //发送背景
                lockbitmap.UnlockBits();

                // Sets m.start before entering the loop, which exits once it is false.
                m.WakeUp();
                m.start = true;

                while (true)
                {
                    if (!m.start)
                        break;
                    await m.GetSensorData();
                    m.AdaptSensorData();
                    DispLay114();
                    await Task.Delay(1000);
                    // Checked after the delay, so a rotation picked mid-loop restarts the loop in the
                    // new layout within about one cycle. The flag is cleared on the way out.
                    if (rotateChange) { rotateChange = false; _ = Start_114(); break; }
                }
                backImg = null;
                lockbitmap = null;
            }
        }

        /// <summary>
        /// Saves the picked index as the rotation and flags the Start_114 loop to restart. It also
        /// fires when ReadLocalConfig restores the index at startup, so the flag is already set
        /// when Start_114 begins and the loop restarts once after its first cycle. A stored
        /// rotation outside 0–3 makes that restore throw.
        /// </summary>
        private void MiniRotation_SelectedIndexChanged(object sender, EventArgs e)
        {
            Monitor.appConfig.rotation= MiniRotation.SelectedIndex;
            rotateChange = true;
            Monitor.SaveAppConfig();
        }

        /// <summary>
        /// Splits CpuTemp into a tens part and a ones part and draws each as its own digit image.
        /// For 47, (int)(47 / 10f) gives "4" and 47 % 10 gives "7". A value of 100 or more gives a
        /// two-character tens string, such as "10" for 105. Each call renders both digits again.
        /// </summary>
        void DispLay114()
        {
            int startX = 0;
            int startY = 0;
            if (Monitor.appConfig.rotation >= 2)
            {
                startY = 22;
                startX = 50;
                // Rotations 2 and 3 use 68 × 90 cells at y 22, with x 50 for the tens digit and x
                // 130 for the ones digit.
                m.Lcd.DisplayImg2Color(GetNumData(((int)(m.CpuTemp / 10f)).ToString()), startX, startY, 68, 90, 10);
                startX = 130;
                m.Lcd.DisplayImg2Color(GetNumData((m.CpuTemp % 10).ToString()), startX, startY, 68, 90, 10);
            }
            else
            {
                startY = 80;
                startX = 18;
                // Rotations 0 and 1 use the smaller 48 × 66 cells at y 80, with x 18 and x 76,
                // which match the vertical bitmap size.
                m.Lcd.DisplayImg2Color(GetNumDataVertical(((int)(m.CpuTemp / 10f)).ToString()), startX, startY, 48, 66, 10);
                startX = 76;
                m.Lcd.DisplayImg2Color(GetNumDataVertical((m.CpuTemp % 10).ToString()), startX, startY, 48, 66, 10);
            }
        }


        /// <summary>
        /// Loop for brand 1. It sends Resource1.back once at (0, 0), then every second draws the
        /// two CPU-temperature digits at y 190, x 50 and x 130. It does not look at the rotation
        /// setting.
        /// </summary>
        async Task Start_2_0()
        {
            int startX = 50;
            int startY = 190;
            if (await CheckConnect(5)) //尝试连接5次，每次间隔1s
            {
                Bitmap backImg = new Bitmap(Resource1.back);

                LockBitmap lockbitmap = new LockBitmap(backImg);
                lockbitmap.LockBits(2);
                m.Lcd.DisplayImg(lockbitmap.Pixels, 0, 0, backImg.Width, backImg.Height, 10); //发送背景
                lockbitmap.UnlockBits();

                m.WakeUp();
                m.start = true;

                while (m.start)
                {
                    await m.GetSensorData();
                    m.AdaptSensorData();
                    startX = 50;
                    m.Lcd.DisplayImg2Color(GetNumData(((int)(m.CpuTemp / 10f)).ToString()), startX, startY, 68, 90,10);
                    startX = 130;
                    m.Lcd.DisplayImg2Color(GetNumData((m.CpuTemp % 10).ToString()), startX, startY, 68, 90,10);
                    await Task.Delay(1000);
                }
                
            }
        }

        /// <summary>
        /// Loop for brand 3. It sends register command 242 once, then every second sends command
        /// 130 with the CPU temperature truncated to an integer.
        /// </summary>
        async Task Start_LED_056()
        {
            if (await CheckConnect(5)) //尝试连接5次，每次间隔1s
            {
                m.Lcd.SendReg(242, 0, 0, 0, 0, null, 0);
                m.WakeUp();
                m.start = true;

                while (m.start)
                {
                    await m.GetSensorData();
                    m.AdaptSensorData();
                    m.Lcd.SendReg(130, (int)m.CpuTemp, 0, 0, 0, null, 0);
                    await Task.Delay(1000);
                }

            }
        }

        /// <summary>
        /// Start path for brand 0. It locks editing and sets m.start before connecting. On success
        /// it clears buffered values, merges the OSD layer, wakes the screen, waits 100 ms and
        /// calls m.StartMonitor. On failure it clears m.start and unlocks the buttons.
        /// </summary>
        async Task Start()
        {
            modifyGroup.Enabled = false;
            RunBtn.Enabled = false;
            m.start = true;
            if (await CheckConnect(5)) //尝试连接5次，每次间隔1s
            {
                Console.WriteLine("CheckConnect OK");
                TConfigCurrent.ClearValueBuffer();
                m.MergeOsd_BackImg(TConfigCurrent.useOsdWithFontBack);
                m.WakeUp();
                await Task.Delay(100);
                m.StartMonitor();

                // Only the first successful start after an autostart minimises the window, because
                // the flag is cleared right here.
                if (miniMize)
                {

                    WindowState = FormWindowState.Minimized;
                    miniMize = false;
                }
            }
            else
            {
                m.start = false;
                EnableBtn();
            }
        }

        /// <summary>
        /// Same path as Run: save the current theme, then start.
        /// </summary>
        private async void SaveThemeConfigBtn_Click(object sender, EventArgs e)
        {
            await SaveThemeToFlashAndStart();
        }

        /// <summary>
        /// Lists theme files and then restores the saved selections. The filter is a substring test
        /// on the whole path, so any path containing ".data" qualifies unless it also contains
        /// "AppConfig". Each entry shows the file name without its extension.
        /// </summary>
        private void ReadLocalConfig()
        {

            themeList.DisplayMember = "name";
            string[] filePathArray = Directory.GetFiles(Monitor.configPath);

            foreach (string s in filePathArray)
            {
                if (File.Exists(s))
                {
                    if (s.Contains(".data")
                        && !s.Contains("AppConfig")
                        ) //过滤非配置文件
                    {
                        try
                        {
                            PreviewTheme previewTheme = new PreviewTheme(Path.GetFileNameWithoutExtension(s), s);
                            themeList.Items.Add(previewTheme);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(Util.GetXmlStr("StrConfigReadError") + ":" + s);
                        }
                    }
                }
            }
            // Setting SelectedIndex fires themeList_SelectedIndexChanged, which creates m. With no
            // theme files at all, the program shows a message and exits.
            if (themeList.Items.Count > 0)
            {
                if (Monitor.appConfig.themeIndex < themeList.Items.Count)
                    themeList.SelectedIndex = Monitor.appConfig.themeIndex;
                else
                {
                    themeList.SelectedIndex = 0;
                }
            }
            else
            {
                MessageBox.Show(Util.GetXmlStr("StrThemeLost"));
                Environment.Exit(0);
            }


            // Fires RotateSelectBox_SelectedIndexChanged, which writes the same invertLcd value
            // back.
            if (Monitor.appConfig.invertLcd)
                RotateSelectBox.SelectedIndex = 1;
            else
                RotateSelectBox.SelectedIndex = 0;


            // Setting Value in code does not raise Scroll, so no brightness command is sent here.
            // A stored value outside 0–255 throws.
            BlkBar.Value = Monitor.appConfig.blkValue;
            // Fires MiniRotation_SelectedIndexChanged, which sets rotateChange and saves the app
            // config.
            MiniRotation.SelectedIndex = Monitor.appConfig.rotation;
        }



        /// <summary>
        /// Adds each file under statusBarPath, with the folder prefix removed, to both lists. The
        /// back list then gets the transparent and custom entries, and the front list gets only the
        /// custom entry. With 3 files, custom sits at index 4 in the back list and index 3 in the
        /// front list.
        /// </summary>
        private void ReadStatusBar()
        {
            string[] filePathArray = Directory.GetFiles(Monitor.statusBarPath);
            foreach (string s in filePathArray)
            {
                Console.WriteLine(s);
                if (File.Exists(s))
                {
                    barBackColorList.Items.Add(s.Replace(Monitor.statusBarPath, ""));
                    barFrontColorList.Items.Add(s.Replace(Monitor.statusBarPath, ""));
                }
            }
            barBackColorList.Items.Add(Util.GetXmlStr("StrTransparent"));
            barBackColorList.Items.Add(Util.GetXmlStr("StrCustomColor"));
            barFrontColorList.Items.Add(Util.GetXmlStr("StrCustomColor"));
            // With no files present, index 0 is the transparent entry in the back list and the
            // custom entry in the front list. Selecting custom there shows its colour picker.
            barBackColorList.SelectedIndex = 0;
            barFrontColorList.SelectedIndex = 0;
        }




        /// <summary>
        /// Builds the dark preset in TConfigSave from code. The five status bars sit 41 px apart,
        /// at y 53, 94, 135, 176 and 217. The OSD image comes from a fixed file path, and a missing
        /// file makes the Bitmap constructor throw.
        /// </summary>
        void dark()
        {

            TConfigSave = new ThemeConfig()
            {
                name = "dark_theme",
                barType = 3,
                barFrontIndex = 2,
                barBackIndex = 1,
            };
            //显卡
            TGroup Gpu_group = new TGroup("Gpu");
            Gpu_group.itemList.Add(new TItem("显卡温度", "GpuTemp", 2, 178, 125, FontTypeList[0], 18, false, ""));
            Gpu_group.itemList.Add(new TItem("显卡使用率", "GpuLoad", 2, 178, 125 + 41, FontTypeList[0], 18, false, ""));
            TConfigSave.groupList.Add(Gpu_group);
            //CPU
            TGroup Cpu_group = new TGroup("Cpu");

            Cpu_group.itemList.Add(new TItem("CPU温度", "CpuTemp", 2, 178, 42, FontTypeList[0], 18, false, ""));
            Cpu_group.itemList.Add(new TItem("CPU使用率", "CpuLoad", 2, 178, 42 + 42, FontTypeList[0], 18, false, ""));

            TConfigSave.groupList.Add(Cpu_group);

            //内存
            TGroup Ram_group = new TGroup("Ram");
            Ram_group.itemList.Add(new TItem("已用内存", "RamValue", 5, 162, 214, FontTypeList[1], 11, false, ""));

            TConfigSave.groupList.Add(Ram_group);

            //状态条
            TConfigSave.barList.Add(new StatuBar("CpuTemp", 31, 53, 122, true));
            TConfigSave.barList.Add(new StatuBar("CpuLoad", 31, 53 + 41, 122, true));
            TConfigSave.barList.Add(new StatuBar("GpuTemp", 31, 53 + 41 * 2, 122, true));
            TConfigSave.barList.Add(new StatuBar("GpuLoad", 31, 53 + 41 * 3, 122, true));

            TConfigSave.barList.Add(new StatuBar("RamLoad", 31, 53 + 41 * 4, 122, true));

            //网络&输入法
            TGroup util_group = new TGroup("Util");

            util_group.itemList.Add(new TItem("时间", "Time", 5, 173, 259, FontTypeList[1], 11, false, "xx:xx"));
            util_group.itemList.Add(new TItem("日期", "Date", 0, 8, 259, FontTypeList[1], 0, true, ""));

            TConfigSave.groupList.Add(util_group);

            TConfigSave.osdImg = new Bitmap(@"D:\ch554\osd_black.png");
        }

        /// <summary>
        /// Builds the green_full preset in TConfigSave. button1_Click calls it, and button12_Click
        /// writes the result to disk.
        /// </summary>
        void green_full()
        {
            Console.WriteLine("母版主题");
            TConfigSave = new ThemeConfig()
            {
                name = "green_full_theme",
                barType = 0,
                barFrontIndex = 0,
                barBackIndex = 1,
            };

            //显卡
            TGroup Gpu_group = new TGroup("Gpu");
            Gpu_group.itemList.Add(new TItem("显卡温度", "GpuTemp", 2, 25, 191, FontTypeList[0], 18, false, ""));
            Gpu_group.itemList.Add(new TItem("显存占用", "GpuRam", 5, 113, 185, FontTypeList[1], 11, false, ""));
            Gpu_group.itemList.Add(new TItem("显卡使用率", "GpuLoad", 2, 189, 185, FontTypeList[1], 11, false, ""));
            TConfigSave.groupList.Add(Gpu_group);

            // Gives GpuTemp its own colour after the item has been built from FontTypeList[0].
            Gpu_group.itemList.Where(x => x.itemName == "GpuTemp").ToList()[0].fontType.color = System.Drawing.Color.FromArgb(255, 132, 153, 161);

            //CPU
            TGroup Cpu_group = new TGroup("Cpu");
            Cpu_group.itemList.Add(new TItem("CPU温度", "CpuTemp", 2, 40, 46, FontTypeList[0], 18, false, ""));
            Cpu_group.itemList.Add(new TItem("CPU使用率", "CpuLoad", 2, 189, 25, FontTypeList[1], 11, false, ""));
            Cpu_group.itemList.Add(new TItem("CPU频率", "CpuFreq", 3, 112, 25, FontTypeList[1], 9, false, "x.x"));
            TConfigSave.groupList.Add(Cpu_group);

            Cpu_group.itemList.Where(x => x.itemName == "CpuTemp").ToList()[0].fontType.color = System.Drawing.Color.FromArgb(255, 132, 153, 161);


            //内存
            TGroup Ram_group = new TGroup("Ram");
            Ram_group.itemList.Add(new TItem("已用内存", "RamValue", 5, 8, 125, FontTypeList[1], 11, false, ""));
            Ram_group.itemList.Add(new TItem("内存使用率", "RamLoad", 2, 84, 125, FontTypeList[1], 11, false, ""));
            TConfigSave.groupList.Add(Ram_group);

            //网络&输入法
            TGroup util_group = new TGroup("Util");

            util_group.itemList.Add(new TItem("上传速率", "InternetUp", 4, 171, 250, FontTypeList[1], 11, false, "xx.x"));
            util_group.itemList.Add(new TItem("下载速率", "InternetDown", 4, 171, 267, FontTypeList[1], 11, false, "xx.x"));
            util_group.itemList.Add(new TItem("时间", "Time", 5, 180, 293, FontTypeList[1], 11, false, "xx:xx"));
            // Date and Weather share the position (44, 290).
            util_group.itemList.Add(new TItem("日期", "Date", 0, 44, 290, FontTypeList[1], 0, true, ""));
            util_group.itemList.Add(new TItem("天气", "Weather", 0, 44, 290, FontTypeList[1], 0, true, ""));
            TConfigSave.groupList.Add(util_group);



            //状态条
            TConfigSave.barList.Add(new StatuBar("CpuLoad", 110, 50, 120, true));
            TConfigSave.barList.Add(new StatuBar("RamLoad", 7, 145, 110, true));
            TConfigSave.barList.Add(new StatuBar("GpuLoad", 112, 206, 120, true));
            TConfigSave.barList.Add(new StatuBar("Volume", 42, 259, 90, true));

            TConfigSave.osdImg = new Bitmap(@"D:\ch554\2.4osd\osd_full.png");
        }


        /// <summary>
        /// Same layout as green_full without the Util row. The GPU and RAM rows and their bars move
        /// down by shiftY = 77 pixels, so GpuTemp sits at y 191 + 77 = 268. The CPU rows keep their
        /// places.
        /// </summary>
        void green_noutil()
        {
            Console.WriteLine("新建空缺显示主题");
            TConfigSave = new ThemeConfig()
            {
                name = "green_noutil_theme",
                barType = 1,
                barFrontIndex = 0,
                barBackIndex = 1,
            };
            int shiftY = 77;
            //显卡
            TGroup Gpu_group = new TGroup("Gpu");
            Gpu_group.itemList.Add(new TItem("显卡温度", "GpuTemp", 2, 25, 191 + shiftY, FontTypeList[0], 18, false, ""));
            Gpu_group.itemList.Add(new TItem("显存占用", "GpuRam", 5, 113, 185 + shiftY, FontTypeList[1], 11, false, ""));
            Gpu_group.itemList.Add(new TItem("显卡使用率", "GpuLoad", 2, 189, 185 + shiftY, FontTypeList[1], 11, false, ""));
            TConfigSave.groupList.Add(Gpu_group);

            Gpu_group.itemList.Where(x => x.itemName == "GpuTemp").ToList()[0].fontType.color = System.Drawing.Color.FromArgb(255, 132, 153, 161);

            //CPU
            TGroup Cpu_group = new TGroup("Cpu");
            Cpu_group.itemList.Add(new TItem("CPU温度", "CpuTemp", 2, 40, 46, FontTypeList[0], 18, false, ""));
            Cpu_group.itemList.Add(new TItem("CPU使用率", "CpuLoad", 2, 189, 25, FontTypeList[1], 11, false, ""));
            Cpu_group.itemList.Add(new TItem("CPU频率", "CpuFreq", 3, 112, 25, FontTypeList[1], 9, false, "x.x"));
            TConfigSave.groupList.Add(Cpu_group);

            Cpu_group.itemList.Where(x => x.itemName == "CpuTemp").ToList()[0].fontType.color = System.Drawing.Color.FromArgb(255, 132, 153, 161);


            //内存
            TGroup Ram_group = new TGroup("Ram");
            Ram_group.itemList.Add(new TItem("已用内存", "RamValue", 5, 8, 125 + shiftY, FontTypeList[1], 11, false, ""));
            Ram_group.itemList.Add(new TItem("内存使用率", "RamLoad", 2, 84, 125 + shiftY, FontTypeList[1], 11, false, ""));
            TConfigSave.groupList.Add(Ram_group);

            // An empty Util group is still added, so getUserDefineItem returns an empty list for
            // this theme instead of null.
            TGroup util_group = new TGroup("Util");
            TConfigSave.groupList.Add(util_group);



            //状态条
            TConfigSave.barList.Add(new StatuBar("CpuLoad", 110, 50, 120, true));
            TConfigSave.barList.Add(new StatuBar("RamLoad", 7, 145 + shiftY, 110, true));
            TConfigSave.barList.Add(new StatuBar("GpuLoad", 112, 206 + shiftY, 120, true));

            TConfigSave.osdImg = new Bitmap(@"D:\ch554\osd_blank.png");
        }

        /// <summary>
        /// Replaces the current theme's background and marks its arch data for regeneration, so the
        /// next Run rebuilds it. It then redraws the preview and clears the display cache.
        /// </summary>
        public void SetBackImg(Bitmap bitmap)
        {
            TConfigCurrent.backImg = bitmap;
            TConfigCurrent.needRereshArch = true;
            ShowVirtualOnScreen(TConfigCurrent.useOsdWithFontBack);

            if (m.Lcd != null) m.Lcd.Num_2_Dic.Clear();
        }

        /// <summary>
        /// Only builds the preset in memory; button12_Click saves it.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            green_full();
        }

        /// <summary>
        /// Appends one more status-bar group to TConfigSave on each press, then saves it as
        /// name.data in the theme folder, where ReadLocalConfig lists it on the next start.
        /// TConfigSave must have been built first.
        /// </summary>
        private void button12_Click(object sender, EventArgs e)
        {
            TConfigSave.groupList.Add(new TGroup("状态条"));

            TConfigSave.SaveConfig(Monitor.configPath + TConfigSave.name + ".data");
        }

        /// <summary>
        /// Clears the display whether or not the connection check succeeds.
        /// </summary>
        private async void button5_Click(object sender, EventArgs e)
        {
            await CheckConnect(5);
            m.Lcd.Clear(103);
        }

        private async void RunBtn_Click(object sender, EventArgs e)
        {
            await SaveThemeToFlashAndStart();
        }

        /// <summary>
        /// The loops in this class stop at their next check of m.start.
        /// </summary>
        private void StopBtn_Click(object sender, EventArgs e)
        {
            m.start = false;
            StopBtn.Enabled = false;

        }



        /// <summary>
        /// An image not exactly LCD.Lcd_Width × LCD.Lcd_Height goes to ImgAdjustForm. An exact fit
        /// is copied and the loaded Bitmap disposed, so the file is not held open. A file that
        /// is not an image throws in the Bitmap constructor and shows the format message.
        /// </summary>
        private void BackgroundSetting_Click(object sender, EventArgs e)
        {

            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Title = Util.GetXmlStr("StrSelectBgTips");
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    Bitmap imgload = new Bitmap(openFileDialog.FileName);
                    if (imgload.Width != LCD.Lcd_Width || imgload.Height != LCD.Lcd_Height)
                    {
                        // Images of any other size are handed to ImgAdjustForm together with the
                        // loaded bitmap.
                        ImgAdjustForm imgAdjust = new ImgAdjustForm(imgload);
                        imgAdjust.Show();
                    }
                    else
                    {
                        SetBackImg(new Bitmap(imgload)); //替换背景图
                        imgload.Dispose();
                    }
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(Util.GetXmlStr("StrWrongBgFormatTips"));
            }
        }

        /// <summary>
        /// Loads and saves the dialog's custom-colour palette in the app config. Choosing a colour
        /// stores it as the front bar colour and marks arch data for regeneration. Cancelling
        /// resets the front list to index 0, and that handler then hides the picker.
        /// </summary>
        private void OpenColorBoard1_Click(object sender, EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.CustomColors = Monitor.appConfig.customColor;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                Monitor.appConfig.customColor = colorDialog.CustomColors;
                Monitor.SaveAppConfig();

                TConfigCurrent.barFrontColor = colorDialog.Color;
                TConfigCurrent.needRereshArch = true;
                FrontBarColorShow.BackColor = colorDialog.Color;
            }
            else
            {
                barFrontColorList.SelectedIndex = 0;
            }



        }

        /// <summary>
        /// Compares against the localized custom-colour label to decide whether to show the picker
        /// and the colour swatch.
        /// </summary>
        private void barFrontColorList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((string)barFrontColorList.SelectedItem == Util.GetXmlStr("StrCustomColor"))
            {
                OpenColorBoard1.Show();
                FrontBarColorShow.Show();
                FrontBarColorShow.BackColor = TConfigCurrent.barFrontColor;
            }
            else
            {
                OpenColorBoard1.Hide();
                FrontBarColorShow.Hide();
            }
        }

        /// <summary>
        /// Same pattern as the front list, for the back bar colour picker and swatch.
        /// </summary>
        private void barBackColorList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((string)barBackColorList.SelectedItem == Util.GetXmlStr("StrCustomColor"))
            {
                OpenColorBoard2.Show();
                BackBarColorShow.Show();
                BackBarColorShow.BackColor = TConfigCurrent.barBackColor;
            }
            else
            {
                OpenColorBoard2.Hide();
                BackBarColorShow.Hide();
            }
        }

        /// <summary>
        /// Sets the LCD size from the theme's orientation and saves the app config. It then lays
        /// out the form: brands 2 and 3 get a fixed 300 × 200 window. Device 0 gets a 320 × 240
        /// preview in landscape, or only a width of 240 in portrait. Other devices get 320 × 215 in
        /// landscape or 215 × 320 in portrait. In landscape the right-hand panel moves to x 720 and
        /// the window widens to 870.
        /// </summary>
        private void SetSize()
        {


            LCD.SetSize(TConfigCurrent.isLanscape);
            Monitor.SaveAppConfig();
            //根据br修改布局

            if (Version.brand==2 || Version.brand == 3)
            {
                Size = new Size(300, 200);
                return;
            }

            if (Monitor.appConfig.deviceIndex == 0)
                if (TConfigCurrent.isLanscape)
                {
                    previewImgBox.Height = 240;
                    previewImgBox.Width = 320;
                    RightCtrlGroup.Location = new Point(720, RightCtrlGroup.Location.Y);
                    Size = new Size(870, Size.Height);
                }
                else
                {
                    previewImgBox.Width = 240;
                }
            else //LCD2.8或LCD3.5
            {

                if (TConfigCurrent.isLanscape)
                {
                    previewImgBox.Height = 215; //LCD3.5 320 240
                    previewImgBox.Width = 320;
                    RightCtrlGroup.Location = new Point(720, RightCtrlGroup.Location.Y);
                    Size = new Size(870, Size.Height);
                }
                else
                {
                    previewImgBox.Width = 215;
                    previewImgBox.Height = 320;
                    Size = new Size(800, Size.Height);
                    RightCtrlGroup.Location = new Point(640, RightCtrlGroup.Location.Y);
                }
            }
        }

        /// <summary>
        /// Chooses the back bar colour and saves the dialog's custom-colour palette. Cancelling
        /// resets the back list to index 0.
        /// </summary>
        private void customBackBtn_Click(object sender, EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.CustomColors = Monitor.appConfig.customColor;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                Monitor.appConfig.customColor = colorDialog.CustomColors;
                Monitor.SaveAppConfig();
                TConfigCurrent.barBackColor = colorDialog.Color;
                BackBarColorShow.BackColor = colorDialog.Color;
            }
            else
                barBackColorList.SelectedIndex = 0;

        }

        /// <summary>
        /// Renders the digit "8" in the vertical layout and discards the result.
        /// </summary>
        private void button21_Click(object sender, EventArgs e)
        {

            GetNumDataVertical("8");
        }

        /// <summary>
        /// Restores the window from the tray, from either the minimised state or the hidden one,
        /// and always centres it.
        /// </summary>
        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Under Mono the window hidden on minimising reads Normal, so hidden counts too.
            if (this.WindowState == FormWindowState.Minimized || !this.Visible)
            {
                this.Visible = true;
                this.WindowState = FormWindowState.Normal;
                Activate(); this.ShowInTaskbar = true;
            }
            CenterToScreen();
        }

        /// <summary>
        /// Minimising hides the window and its taskbar button and leaves the tray icon as the only
        /// way back.
        /// </summary>
        private void Form1_SizeChanged(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.ShowInTaskbar = false;
                notifyIcon1.Visible = true;
                this.Visible = false;
            }
        }



        /// <summary>
        /// 系统会话结束
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSessionEnding(object sender, SessionEndingEventArgs e)
        {
            // Ending the session takes the same exit path as the tray Exit item.
            ExitApp();
        }

        /// <summary>
        /// Shuts down the program. It stops the loops, puts the screen to sleep, waits 1 s, sends
        /// sleep again, disposes the LCD and closes the weather helper. The finally block calls
        /// Environment.Exit(0) even if an earlier step throws, so this method never returns.
        /// </summary>
        private void ExitApp()
        {
            try 
            {
                this.Hide();
                m.start = false;
                if (m != null && m.Lcd != null)
                    m.Sleep();
                //必须先设置前托盘不可见，否则unload后程序不能自动释放
                notifyIcon1.Visible = false;

                //等待屏幕进入休眠模式
                System.Threading.Thread.Sleep(1000);

                // The second sleep and the Dispose run only when m and its Lcd exist.
                if (m!=null && m.Lcd != null)
                {
                    m.Sleep();
                    m.Lcd.Dispose();
                }
                WeaHelper.Close();
                this.Dispose();
                this.Close();
            }
            finally
            {
                System.Environment.Exit(0);
            }
        }

        /// <summary>
        /// A Windows shutdown exits at once. User, Task Manager, owner, MDI and application-exit
        /// closes minimise instead while exitApp is false, and go through ExitApp once it is true.
        /// Other close reasons keep the default Cancel value. Exceptions in this handler are
        /// ignored.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {

                switch (e.CloseReason)
                {
                    case CloseReason.WindowsShutDown:
                        e.Cancel = false;
                        ExitApp();
                        break;
                    case CloseReason.MdiFormClosing:
                    case CloseReason.TaskManagerClosing:
                    case CloseReason.UserClosing:
                    case CloseReason.FormOwnerClosing:
                    case CloseReason.ApplicationExitCall:
                        if (!exitApp)
                        {
                            e.Cancel = true;
                            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
                        }
                        else
                        {
                            e.Cancel = false;
                            ExitApp();
                        }
                        break;
                }
            }
            catch (Exception ee)
            {
            }

        }

        /// <summary>
        /// Builds the four font settings, from largest to smallest. The position of each entry in
        /// FontTypeList is how callers pick it.
        /// </summary>
        void IniteFont()
        {
            FontTypeList = new List<FontConfig>();
            FontConfig largeFont = new FontConfig()
            {
                name = "40",
                size = 40,
                color = Color.White,
                offsetX = 11,
                offsetY = 17,
                W = 22,
                H = 28,
                interval = 22
            };

            FontConfig mediumFont = new FontConfig()
            {
                name = "30",
                size = 30,
                color = Color.White,
                offsetX = 8,
                offsetY = 13,
                W = 16,
                H = 21,
                interval = 18
            };

            FontConfig smallFont = new FontConfig()
            {
                name = "24",
                size = 24,
                color = Color.White,
                offsetX = 7,
                offsetY = 11,
                W = 14,
                H = 18,
                interval = 14
            };

            FontConfig gpuFont = new FontConfig()
            {
                name = "18",
                size = 18,
                color = Color.White,
                offsetX = 5,
                offsetY = 8,
                W = 10,
                H = 13,
                interval = 11
            };


            FontTypeList.Add(largeFont);
            FontTypeList.Add(mediumFont);
            FontTypeList.Add(smallFont);
            FontTypeList.Add(gpuFont); //用于Gpu温度&频率和输入法
        }


        private void Form1_Load(object sender, EventArgs e)
        {

        }

        private void Form1_Shown(object sender, EventArgs e)
        {

        }

        private void autoRun_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Setting exitApp first makes the Close below take the ExitApp branch in
        /// Form1_FormClosing.
        /// </summary>
        private void exitProgram_Click(object sender, EventArgs e)
        {
            this.exitApp = true;
            Close();
        }

   
        /// <summary>
        /// Reads sensors once and adapts the values, without drawing anything.
        /// </summary>
        private async void button22_Click(object sender, EventArgs e)
        {
            await m.GetSensorData();
            m.AdaptSensorData();
        }

        /// <summary>
        /// Each click opens a new non-modal SettingForm.
        /// </summary>
        private void settingMenu_Click(object sender, EventArgs e)
        {
            SettingForm s = new SettingForm();
            s.Show();
        }

        /// <summary>
        /// Each text change writes the text into the selected user-defined item and redraws the
        /// preview with the font-back flag off. Nothing happens while m is null.
        /// </summary>
        private void tipsTextBox_TextChanged(object sender, EventArgs e)
        {
            if (m != null)
            {
                SetUserTips();
                ShowVirtualOnScreen(false);
            }
        }

        private void ThemeEditBtn_Click(object sender, EventArgs e)
        {
            ThemeEditForm t = new ThemeEditForm();
            t.Show();
        }

        /// <summary>
        /// Only sets invertLcd in memory. The value reaches disk at the next SaveAppConfig call,
        /// for example on Run.
        /// </summary>
        private void RotateSelectBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (RotateSelectBox.SelectedItem.ToString() == "0°")
                Monitor.appConfig.invertLcd = false;
            else if (RotateSelectBox.SelectedItem.ToString() == "180°")
                Monitor.appConfig.invertLcd = true;
        }

        private async void UpdateMenuToolStripMenuItem_Click(object sender, EventArgs e)
        {
            await Updater.CheckUpdateAsync(true);
        }

        /// <summary>
        /// Writes the current preview image to a fixed file path.
        /// </summary>
        private void button19_Click(object sender, EventArgs e)
        {
            previewImgBox.BackgroundImage.Save(@"C:\1.png");

        }

        private void BlkBar_Scroll(object sender, EventArgs e)
        {
            BlkScrollAction();
        }

        /// <summary>
        /// Sends the brightness only when the LCD is open. The value is kept in appConfig in memory
        /// and is not saved here. Any other case, or an exception, shows the not-connected message.
        /// </summary>
        private void BlkScrollAction()
        {
            try
            {
                if (m != null && m.Lcd != null && m.Lcd.IsOpen)
                {
                    Monitor.appConfig.blkValue = BlkBar.Value;
                    m.SetBrightness(Monitor.appConfig.blkValue);
                }
                else
                    MessageBox.Show("设备未连接，或请先运行一次副屏");
            }
            catch (Exception er)
            {
                MessageBox.Show("设备未连接，或请先运行一次副屏");
            }
        }


        /// <summary>
        /// Attempts to connect, then sends register command 201 whatever the result.
        /// </summary>
        private async void button24_Click(object sender, EventArgs e)
        {
            await CheckConnect(5);
            m.Lcd.SendReg(201, 0, 0, 0, 0, null);
        }

        /// <summary>
        /// Wired to button3 in the designer. Attempts to connect, then sends register command 212.
        /// </summary>
        private async void button9_Click(object sender, EventArgs e)
        {
            await CheckConnect(5);
            m.Lcd.SendReg(212, 0, 0, 0, 0, null);
        }

        /// <summary>
        /// Loads an image from a fixed path and sends it at (20, 20) through LCD.CommonLcd.
        /// </summary>
        private void button26_Click(object sender, EventArgs e)
        {
            Bitmap backImg = new Bitmap(@"D:\back22.png");
            LockBitmap lockbitmap = new LockBitmap(backImg);
            lockbitmap.LockBits(2);
            LCD.CommonLcd.DisplayImg(lockbitmap.Pixels, 20, 20, backImg.Width, backImg.Height, 10);
            lockbitmap.UnlockBits();


        }

        /// <summary>
        /// Collects (x, y) byte pairs, column by column, for each pixel whose R, G and B are all
        /// different from 255. For example, a black pixel at (3, 7) adds 3 then 7, while a pixel
        /// with R = 255, G = 0, B = 0 is skipped. Coordinates are stored as single bytes.
        /// </summary>
        private byte[] GetPosData(Bitmap bitmap)
        {
            List<byte> posData = new List<byte>();
            for (byte x = 0; x < bitmap.Width; x++)
            {
                for (byte y = 0; y < bitmap.Height; y++)
                {
                    Color c = bitmap.GetPixel(x, y);
                    if (c.R != 255 && c.G != 255 && c.B != 255)
                    {
                        posData.Add(x);
                        posData.Add(y);
                    }
                }
            }
            return posData.ToArray();
        }

        /// <summary>
        /// Clears the display cache, marks arch data for regeneration and redraws the preview using
        /// the checkbox value. The theme's useOsdWithFontBack is only updated later, by
        /// SaveThemeToFlashAndStart.
        /// </summary>
        private void EnableHBG_CheckedChanged(object sender, EventArgs e)
        {
            if(m!=null&m.Lcd!=null && m.Lcd.Num_2_Dic != null)
            m.Lcd.Num_2_Dic.Clear();
            TConfigCurrent.needRereshArch = true;
            ShowVirtualOnScreen(EnableHBG.Checked);
        }

        /// <summary>
        /// Sends the wake command through the Monitor. m must already exist.
        /// </summary>
        private void button32_Click(object sender, EventArgs e)
        {
            m.WakeUp();
        }

        private void NormalSetting_Click(object sender, EventArgs e)
        {
            SettingForm s = new SettingForm();
            s.Show();
        }

        /// <summary>
        /// Registers a Task Scheduler task named UsbMonitor in the root folder. It runs this
        /// executable with "-auto" at logon, at the highest run level. The constructor treats
        /// "-auto" as the autostart path.
        /// </summary>
        private void button36_Click(object sender, EventArgs e)
        {
            using (TaskService ts = new TaskService())
            {
                // Create a new task definition and assign properties
                TaskDefinition td = ts.NewTask();
                td.RegistrationInfo.Description = "UsbLcd Starter";

                td.Triggers.Add(new LogonTrigger());
                td.Principal.RunLevel = TaskRunLevel.Highest;
                // Create an action that will launch the monitor whenever the trigger fires
                td.Actions.Add(new ExecAction(Application.ExecutablePath, "-auto", null));

                // Register the task in the root folder
                ts.RootFolder.RegisterTaskDefinition(@"UsbMonitor", td);

            }
        }

        /// <summary>
        /// Calls InitDiskTemp and logs the integer result.
        /// </summary>
        private void button37_Click(object sender, EventArgs e)
        {
            int b = InitDiskTemp();
            Console.WriteLine(b);
            if (b != 0)
            {
            }
        }

        private void button38_Click_1(object sender, EventArgs e)
        {
        }

        private void button28_Click(object sender, EventArgs e)
        {

            // Queries WMI for disk drives and logs the SystemName of the first one. With no
            // drives, systemName stays null and an empty line is logged.
            System.Management.ManagementObjectSearcher query = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");
            String systemName = null;
            foreach (System.Management.ManagementObject disk in query.Get())
            {
                systemName = disk["SystemName"].ToString().Trim();
                break;
            }
            Console.WriteLine(systemName);
           

        }

        /// <summary>
        /// Writes the current theme's background image to a fixed file path.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            m.TConfig.backImg.Save(@"D:\backimg.png");
        }

        /// <summary>
        /// Copying valueStr into the textbox fires tipsTextBox_TextChanged, which writes the same
        /// text back and redraws the preview.
        /// </summary>
        private void userDefineListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            TItem item = (TItem)userDefineListBox.SelectedItem;
            if (item != null)
            {
                tipsTextBox.Text = item.valueStr;
            }
        }

        private void button3_Click_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Starts the test loop. A second press returns at once while the first loop is still
        /// running.
        /// </summary>
        private async void button4_Click(object sender, EventArgs e)
        {
            await TestMode();
        }

        /// <summary>
        /// Reads report.data from the executable's folder, decodes it from Base64, turns the bytes
        /// into a string-to-string dictionary and logs each pair. Text that is not valid Base64
        /// throws a FormatException, which this handler does not catch.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
        

            string reportText = (string)FileHelper.ReadInfo(Application.StartupPath+"\\report.data");
            byte[] reportBytes = Convert.FromBase64String(reportText);
            Dictionary<string, string> reportList = (Dictionary<string, string>)FileHelper.ChangeByteToObject(reportBytes);

            foreach (KeyValuePair<string, string> kvp in reportList)
                Console.WriteLine(kvp.Key + "  " + kvp.Value);
        }

        /// <summary>
        /// Merges a standard theme into another theme file. The first pass reads every theme file
        /// and keeps the last one whose name contains the marker text as the standard. The second
        /// pass adds the standard's missing arch bars, groups and items to a theme and saves it.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
         
                string[] filePathArray = Directory.GetFiles(Monitor.configPath);
                ThemeConfig standTheme = null;
                foreach (string s in filePathArray)
                {
                    if (File.Exists(s))
                    {
                        if (s.Contains(".data")
                            && !s.Contains("AppConfig")
                            ) //过滤非配置文件
                        {
                            try
                            {
                                ThemeConfig t= ThemeConfig.ReadConfig(s);
                                t.name= Path.GetFileNameWithoutExtension(s);
                                Console.WriteLine("themename:"+t.name +"  themedev:"+t.deviceIndex+ "  themelanscape:" + t.isLanscape);
                                // When several names match, the last file read becomes the
                                // standard.
                                if (t.name.Contains("黑白"))
                                    standTheme = t;
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(Util.GetXmlStr("StrConfigReadError")+":" + s);
                            }
                        }
                    }
                }



                // Because of the break at the end, only the first file that is read and merged
                // without an exception is rewritten on each press. Files that throw are logged and
                // skipped by the continue.
                foreach (string s in filePathArray)
                {
                    if (File.Exists(s))
                    {
                        if (s.Contains(".data")
                            && !s.Contains("AppConfig")
                            ) //过滤非配置文件
                        {
                            try
                            {
                                ThemeConfig theme = ThemeConfig.ReadConfig(s);
                                theme.name = Path.GetFileNameWithoutExtension(s);
                                // A theme with no arch list gets an empty one plus a matching
                                // group before the merge.
                                if (theme.archList==null)
                                {
                                    theme.archList = new List<ArchBar>();
                                    theme.groupList.Add(new TGroup("弧形状态条"));
                                }

                                    // If no standard theme was found, standTheme is null and this
                                    // throws. The catch below then logs it as a read error and
                                    // moves to the next file.
                                    foreach (ArchBar item in standTheme.archList)
                                {
                                    if (theme.archList.Where(x => x.itemName == item.itemName).Count()==0)
                                        theme.archList.Add(item);
                                }

                                // Standard items are switched off and moved to (0, 0) before being
                                // copied. Those same item objects are then added to the target
                                // theme.
                                foreach (TGroup standGroup in standTheme.groupList)
                                {
                                     foreach(TItem item in standGroup.itemList)
                                    {
                                        item.enabled = false;
                                        item.posX = 0;
                                        item.posY = 0;
                                    }
                                    // Groups are matched by groupName and items by itemName. A
                                    // missing group is added whole; for an existing group, only
                                    // its missing items are added.
                                    if (theme.groupList.Where(x => x.groupName == standGroup.groupName).Count() == 0)
                                        theme.groupList.Add(standGroup);
                                    else
                                    {
                                        TGroup group = theme.groupList.Where(x => x.groupName == standGroup.groupName).First();
                                        //遍历每个标准组的每个itemname
                                        foreach(TItem standItem in standGroup.itemList)
                                        {
                                            if (group.itemList.Where(x => x.itemName == standItem.itemName).Count() == 0)
                                                group.itemList.Add(standItem);
                                        }
                                    }
                                }
                                theme.SaveConfig(Monitor.configPath + theme.name + ".data");

                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(Util.GetXmlStr("StrConfigReadError")+":" + s);
                                continue;
                            }
                            break;
                        }
                    }
                }
            
        }

        /// <summary>
        /// Writes the current theme's OSD image to a fixed file path.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            m.TConfig.osdImg.Save(@"C:\osd.png");
        }

        private void button33_Click(object sender, EventArgs e)
        {

        }

        private void button4_Click_1(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only runs the connection check, retrying up to five times.
        /// </summary>
        private async void button3_Click_2(object sender, EventArgs e)
        {
         await  CheckConnect(5);
        }
    }



}
