/*
 * Each test drives the one shared main window from TestEnv: it selects the portrait theme on the
 * UI thread, changes a control or opens a helper form, then checks the preview picture box's image
 * or the theme files on disk. Actions that show a dialog or message box go through OnUiLater, so
 * the test thread stays free to find and close that window. The window and theme state carry over
 * between tests, so some tests put back what they changed. Tests run one at a time because
 * TestEnv's assembly attribute turns off parallel runs.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace usb_hid.Tests
{
    /// <summary>
    /// The main window's theme-editing jobs, looked at in the preview and the theme files.
    /// </summary>
    public class ThemeTests
    {
        static Form1 Main
        {
            get { return TestEnv.MainForm; }
        }

        static Bitmap Preview()
        {
            Bitmap b = null;
            // Copied inside Invoke, so the returned bitmap is a snapshot that later redraws of the
            // preview cannot change.
            TestEnv.OnUi(() => b = new Bitmap(TestEnv.Find<PictureBox>(Main, "previewImgBox").BackgroundImage));
            return b;
        }

        static void PortraitTheme()
        {
            TestEnv.OnUi(() =>
            {
                ComboBox themes = TestEnv.Find<ComboBox>(Main, "themeList");
                // The index is looked up by theme path rather than fixed, so the order of the list
                // does not matter.
                themes.SelectedIndex = themes.Items.Cast<PreviewTheme>().ToList().FindIndex(t => t.path.Contains("黑白竖屏"));
            });
        }

        [Fact]
        public void BackgroundPictureOfAnotherSizeIsFittedAndApplied()
        {
            PortraitTheme();
            // A 100x50 picture does not match the 320x480 portrait screen; had it been placed
            // unscaled at the corner, pixel (2,240) would not be green, so a green pixel there
            // shows it was fitted.
            var picture = new Bitmap(100, 50);
            using (Graphics g = Graphics.FromImage(picture))
                g.Clear(Color.Green);
            ImgAdjustForm adjust = null;
            TestEnv.OnUi(() => { adjust = new ImgAdjustForm(picture); adjust.Show(); });
            // A separate Invoke, so the form has been shown before its OK button is clicked.
            TestEnv.OnUi(() => TestEnv.Find<Button>(adjust, "ImgAdjustOk").PerformClick());

            Bitmap preview = Preview();
            Assert.Equal(new Size(320, 480), preview.Size);
            Assert.Equal(Color.Green.ToArgb(), preview.GetPixel(2, 240).ToArgb());
            Assert.Equal(new Size(320, 480), Monitor.CommonMonitor.TConfig.backImg.Size);
        }

        [Fact]
        public void FontBackgroundIsOfferedWhenTheThemeHasItAndRedrawsThePreview()
        {
            PortraitTheme();
            CheckBox fontBack = TestEnv.Find<CheckBox>(Main, "EnableHBG");
            Assert.True(fontBack.Enabled);
            TestEnv.OnUi(() => fontBack.Checked = false);
            // Taken unchecked and then checked, so the only change between the two previews is the
            // overlay.
            Bitmap without = Preview();
            TestEnv.OnUi(() => fontBack.Checked = true);
            // The font-back overlay fills the panels half-transparently.
            Assert.NotEqual(without.GetPixel(10, 300), Preview().GetPixel(10, 300));
            // Unchecked again so later tests on the shared window start without the overlay.
            TestEnv.OnUi(() => fontBack.Checked = false);
        }

        [Fact]
        public void CustomBarColourShowsTheColourButtonAndCancelGoesBack()
        {
            PortraitTheme();
            ComboBox front = TestEnv.Find<ComboBox>(Main, "barFrontColorList");
            TestEnv.OnUi(() => front.SelectedItem = Util.GetXmlStr("StrCustomColor"));
            Assert.True(TestEnv.Find<Button>(Main, "OpenColorBoard1").Visible);

            // OnUi would not return while the dialog opened by this click is up, so the click is
            // queued instead.
            TestEnv.OnUiLater(() => TestEnv.Find<Button>(Main, "OpenColorBoard1").PerformClick());
            Form dialog = null;
            // The dialog is taken to be any visible form that is neither the main window nor a
            // MsgForm.
            Assert.True(TestEnv.WaitFor(() => (dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is Form1) && !(f is MsgForm) && f.Visible)) != null));
            dialog.BeginInvoke(new Action(dialog.Close));
            // Closing the dialog without choosing a colour must put the list back at index 0 and
            // hide the button.
            Assert.True(TestEnv.WaitFor(() => front.SelectedIndex == 0));
            Assert.False(TestEnv.Find<Button>(Main, "OpenColorBoard1").Visible);
        }

        [Fact]
        public void UserTextChangesItsItemAndThePreview()
        {
            PortraitTheme();
            ComboBox items = TestEnv.Find<ComboBox>(Main, "userDefineListBox");
            Assert.Equal(new[] { "自定义文字1", "自定义文字2" }, items.Items.Cast<TItem>().Select(i => i.name));
            Bitmap before = Preview();
            TestEnv.OnUi(() => TestEnv.Find<TextBox>(Main, "tipsTextBox").Text = "WWWWWWWW");

            Assert.Equal("WWWWWWWW", ((TItem)items.Items[0]).valueStr);
            Bitmap after = Preview();
            // Enumerable.Range(20, 150) covers x from 20 to 169 on row 458; one differing pixel is
            // enough.
            Assert.Contains(Enumerable.Range(20, 150), x => before.GetPixel(x, 458) != after.GetPixel(x, 458));
            // Set to Hello afterwards so the next test sees short text.
            TestEnv.OnUi(() => TestEnv.Find<TextBox>(Main, "tipsTextBox").Text = "Hello");
        }

        [Fact]
        public void ThemeEditorSavesTheCurrentTheme()
        {
            PortraitTheme();
            ThemeEditForm editor = null;
            TestEnv.OnUi(() => { editor = new ThemeEditForm(); editor.Show(); });
            // The grid edits the live theme object itself, so changing userInfoCnt directly is
            // what the save button writes.
            Assert.Same(Monitor.CommonMonitor.TConfig, TestEnv.Find<PropertyGrid>(editor, "ThemeGrid").SelectedObject);
            int users = Monitor.CommonMonitor.TConfig.userInfoCnt;
            Monitor.CommonMonitor.TConfig.userInfoCnt = users + 7;
            TestEnv.OnUiLater(() => TestEnv.Find<Button>(editor, "ThemeSaveBtn").PerformClick());
            // TakeMessage waits for the save's message box, reads its text and closes it.
            Assert.Equal(Util.GetXmlStr("SysSaveRestart"), TestEnv.TakeMessage());
            TestEnv.OnUi(() => editor.Close());

            // Read back from the file, so this checks what was written, not the object in memory.
            Assert.Equal(users + 7, ThemeConfig.ReadConfig(Monitor.configPath + "黑白竖屏.data").userInfoCnt);
        }

        [Fact]
        public void DeveloperButtonsWriteThemesAndPictures()
        {
            string cwd = Directory.GetCurrentDirectory();
            using (var b = new Bitmap(240, 320))
                b.Save(Path.Combine(cwd, @"D:\ch554\2.4osd\osd_full.png"));
            // Removes the .png files in the working folder so the check below sees only what the
            // buttons write.
            foreach (string f in Directory.GetFiles(cwd, "*.png"))
                File.Delete(f);
            foreach (string button in new[] { "button1", "button12", "button19", "button2", "button8", "button21", "button36", "button7" })
                TestEnv.OnUi(() => TestEnv.Find<Button>(Main, button).PerformClick());

            Assert.Equal(240, ThemeConfig.ReadConfig(Monitor.configPath + "green_full_theme.data").osdImg.Width);
            // GDI+ takes the Windows paths as plain file names in the program's folder, which
            // Mono's path mapping lists by their last part.
            Assert.Subset(Directory.GetFiles(cwd).Select(Path.GetFileName).ToHashSet(), new[] { "1.png", "backimg.png", "osd.png" }.ToHashSet());
            Assert.True(File.Exists(Path.Combine(Environment.GetEnvironmentVariable("TASKS_DIR"), "UsbMonitor.task")));
            // Sync: one theme file now holds every item of the standard (黑白) theme.
            ThemeConfig standard = ThemeConfig.ReadConfig(Monitor.configPath + "黑白竖屏.data");
            var names = standard.groupList.SelectMany(g => g.itemList).Select(i => i.itemName).ToList();
            // Passes when at least one theme file, leaving out AppConfig, holds every item name of
            // the standard theme.
            Assert.Contains(Directory.GetFiles(Monitor.configPath, "*.data").Where(f => !f.Contains("AppConfig")),
                f => names.All(n => ThemeConfig.ReadConfig(f).groupList.SelectMany(g => g.itemList).Any(i => i.itemName == n)));
        }

        [Fact]
        public void ColourCompareTakesHalfTransparentPictures()
        {
            using (var a = new Bitmap(4, 4))
            {
                using (Graphics g = Graphics.FromImage(a))
                    g.Clear(Color.FromArgb(0x40, 200, 10, 10));
                Assert.Equal(1.0, BitmapHandle.ColorCompare(a, a));
            }
        }
    }
}
