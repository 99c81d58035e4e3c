using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace usb_hid
{
    /// <summary>
    /// A ring that fills clockwise from the top with its reading, over the track that
    /// MergeOsd_BackImg draws. On the LCD it steps one percent a call through archData, the frames
    /// LCD.GenerateArchData made.
    /// </summary>
    [Serializable]
    public class ArchBar
    {
        public string itemName { get; set; }
        public bool enabled { get; set; } = true;
        public int curPer { get; set; }
        public byte[][] archData { get; set; }
        public Color backArchColor { get; set; }
        public int archWidth { get; set; }
        public int posX { get; set; }
        public int posY { get; set; }
        public int offsetX { get; set; }
        public int offsetY { get; set; }
        public int archR { get; set; }

        int displayPer;

        /// <summary>
        /// The ring's rectangle in MergeOsd_BackImg, grown by the pen's width.
        /// </summary>
        internal Rectangle GetBounds()
        {
            Rectangle r = new Rectangle(posX + 30 - offsetX, posY + 30 - offsetY, archR, archR);
            r.Inflate(archWidth / 2 + 1, archWidth / 2 + 1);
            return r;
        }

        internal void DrawArc(Graphics g, int per, int dx, int dy)
        {
            if (per <= 0)
                return;
            g.SmoothingMode = SmoothingMode.HighQuality;
            using (Pen pen = new Pen(Monitor.CommonMonitor.TConfig.barFrontColor, archWidth))
                g.DrawArc(pen, new Rectangle(posX + 30 - offsetX + dx, posY + 30 - offsetY + dy, archR, archR), -90, 360f * Math.Min(per, 100) / 100);
        }

        /// <summary>
        /// The screen shows the bare track after the background is sent.
        /// </summary>
        public void ResetValue()
        {
            displayPer = 0;
        }

        public void Render()
        {
            if (!enabled || archData == null || displayPer == curPer)
                return;
            displayPer += curPer > displayPer ? 1 : -1;
            Rectangle r = GetBounds();
            LCD.CommonLcd.DisplayImg(archData[Math.Max(0, Math.Min(displayPer, 100))], r.X, r.Y, r.Width, r.Height, 0);
        }

        public void RenderVisual()
        {
            if (!enabled)
                return;
            using (Graphics g = Graphics.FromImage(LCD.CommonLcd.VisualDisplayImg))
                DrawArc(g, curPer, 0, 0);
        }
    }
}
