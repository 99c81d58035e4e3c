using System;
using System.Collections.Generic;
using System.Drawing;

namespace usb_hid
{
    /// <summary>
    /// One text item of a theme. A reading (seq false) is drawn a character a cell, each in its
    /// fontType cell (W × H, interval apart, glyph centred at offsetX/offsetY); 'x' draws blank.
    /// A seq item (Date, Weather, user text) is drawn as one string.
    /// </summary>
    [Serializable]
    public class TItem
    {
        public string name { get; set; }
        public bool enabled { get; set; } = true;
        public string itemName { get; set; }
        public string valueStr { get; set; }
        public string lastValueStr { get; set; }
        public int strLen { get; set; }
        public int posX { get; set; }
        public int posY { get; set; }
        public FontConfig fontType { get; set; }
        public int fontSize { get; set; }
        public bool seq { get; set; }

        public TItem()
        {
        }

        public TItem(string name, string itemName, int strLen, int posX, int posY, FontConfig fontType, int fontSize, bool seq, string valueStr)
        {
            this.name = name;
            this.itemName = itemName;
            this.strLen = strLen;
            this.posX = posX;
            this.posY = posY;
            this.fontType = fontType;
            this.fontSize = fontSize;
            this.seq = seq;
            this.valueStr = valueStr;
            this.lastValueStr = "".PadLeft(strLen, 'n');
        }

        /// <summary>
        /// Date and Weather take their text now; other items keep valueStr.
        /// </summary>
        void TakeValue()
        {
            if (itemName == "Date")
                valueStr = DateTime.Now.ToString("yyyy-MM-dd");
            else if (itemName == "Weather")
                valueStr = Weather.WeatherStr;
        }

        // A seq item of size 0 takes half its cell height.
        int DrawSize
        {
            get { return fontSize > 0 ? fontSize : fontType.H / 2; }
        }

        Bitmap Glyph(string ch, int x, bool visual)
        {
            if (seq)
                return BitmapHandle.Generate_McuImg(LCD.CommonLcd.BackImg, ch, DrawSize, fontType.color, x, posY, 0, 0, 0, 0, true, visual, true);
            return BitmapHandle.Generate_McuImg(LCD.CommonLcd.BackImg, ch, DrawSize, fontType.color, x, posY,
                fontType.offsetX, fontType.offsetY, fontType.W, fontType.H, false, visual);
        }

        /// <summary>
        /// The cell of one character at x, from the cache or drawn over the LCD's BackImg.
        /// </summary>
        Bitmap CachedGlyph(Dictionary<string, Bitmap> cache, char ch, int x, bool visual)
        {
            string key = x + "," + posY + "," + ch + "," + DrawSize + "," + fontType.color.ToArgb();
            Bitmap b;
            if (!cache.TryGetValue(key, out b))
                cache[key] = b = Glyph(ch.ToString(), x, visual);
            return b;
        }

        /// <summary>
        /// Sends only the characters that differ from lastValueStr; a seq item sends its whole
        /// string when it changed.
        /// </summary>
        public void Render(int delay, int n)
        {
            TakeValue();
            if (!enabled || string.IsNullOrEmpty(valueStr) || valueStr == lastValueStr)
                return;
            LCD lcd = LCD.CommonLcd;
            if (seq)
            {
                using (Bitmap b = Glyph(valueStr, posX, false))
                    lcd.DisplayImg(BitmapHandle.BitmapToBytes(b), posX, posY, b.Width, b.Height, delay);
            }
            else
            {
                for (int i = 0; i < valueStr.Length; i++)
                {
                    if (lastValueStr != null && i < lastValueStr.Length && lastValueStr[i] == valueStr[i])
                        continue;
                    int x = posX + i * fontType.interval;
                    Bitmap b = CachedGlyph(lcd.Num_2_Dic, valueStr[i], x, false);
                    lcd.DisplayImg(BitmapHandle.BitmapToBytes(b), x, posY, b.Width, b.Height, delay);
                }
            }
            lastValueStr = valueStr;
        }

        /// <summary>
        /// Draws the whole value onto the preview, LCD.CommonLcd.VisualDisplayImg.
        /// </summary>
        public void RenderVisual()
        {
            TakeValue();
            if (!enabled || string.IsNullOrEmpty(valueStr))
                return;
            using (Graphics g = Graphics.FromImage(LCD.CommonLcd.VisualDisplayImg))
            {
                if (seq)
                {
                    using (Bitmap b = Glyph(valueStr, posX, true))
                        g.DrawImage(b, posX, posY, b.Width, b.Height);
                    return;
                }
                for (int i = 0; i < valueStr.Length; i++)
                {
                    int x = posX + i * fontType.interval;
                    Bitmap b = CachedGlyph(Monitor.Virtual_Num_2_Dic, valueStr[i], x, true);
                    g.DrawImage(b, x, posY, b.Width, b.Height);
                }
            }
        }
    }
}
