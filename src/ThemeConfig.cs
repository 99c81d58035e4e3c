/*
 * Holds a serializable display theme made of item groups, tips, bars, images and bar styling. Each
 * TGroup forwards Render and RenderVisual to its items in list order. ThemeConfig saves itself
 * through FileHelper after resetting every item's cached value string, and loads back by casting
 * whatever FileHelper reads. It also answers whether a weather item is active and whether arch bar
 * data must be rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace usb_hid
{
    [Serializable]
    public class TGroup
    {
        public bool enabled { get; set; }
        public string groupName { get; set; }

        public Bitmap backImg { get; set; }
        public int baseX { get; set; }
        public int baseY { get; set; }



        public List<TItem> itemList { get; set; }

        /// <summary>
        /// Starts enabled with an empty item list; the background image and base position keep
        /// their defaults until set.
        /// </summary>
        public TGroup(string name)
        {

            enabled = true;
            this.groupName = name;
            this.itemList = new List<TItem>();
        }

        /// <summary>
        /// Each item gets the same delay and a fixed 0 as its second argument; the group's enabled
        /// flag is not checked here.
        /// </summary>
        public void Render(int delay)
        {
            foreach (TItem item in itemList)
            {
                item.Render(delay, 0);
            }
        }
        public void RenderVisual()
        {
            foreach (TItem item in itemList)
            {
                item.RenderVisual();
            }
        }

    }


    [Serializable]
    public class ThemeConfig
    {
        public bool isLanscape { get; set; }
        public int deviceIndex { get; set; }
        //提示
        public List<ScreenTip> tipList { get; set; }



        //各个分组
        public List<TGroup> groupList { get; set; }

        //电池条
        public List<StatuBar> barList { get; set; }
        public List<ArchBar> archList { get; set; }

        //OSD图片
        public Bitmap osdImg { get; set; }
        //背景区域
        public Bitmap backImg { get; set; }

        public Bitmap osdWithFontBack { get; set; }
        public bool enbaleOsdWithFontBack { get; set; }
        public bool useOsdWithFontBack { get; set; }
        public bool needRereshArch { get; set; }


        public string name { get; set; }
        public int userInfoCnt { get; set; }

        //状态电池类型
        public int barType { get; set; }
        //前景状态图形
        public int barFrontIndex { get; set; }
        public int barBackIndex { get; set; }
        public Color barFrontColor { get; set; }
        public Color barBackColor { get; set; }

        /// <summary>
        /// archList is not created here and stays null until assigned, which
        /// CheckNeedRereshArchData tolerates; the other lists are iterated without null checks.
        /// </summary>
        public ThemeConfig()
        {
            this.tipList = new List<ScreenTip>();
            this.groupList = new List<TGroup>();
            this.barList = new List<StatuBar>();
        }

        /// <summary>
        /// Fills each item's lastValueStr with strLen copies of 'n', so strLen 4 gives "nnnn"; a
        /// negative strLen makes PadLeft throw.
        /// </summary>
        public void ClearValueBuffer()
        {
            foreach (TGroup g in groupList)
            {
                foreach (TItem it in g.itemList)
                {
                    it.lastValueStr = "".PadLeft(it.strLen, 'n');
                }
            }
        }

        /// <summary>
        /// Case-sensitive match: true only when a group named "Util" holds an enabled item named
        /// "Weather"; the group's own enabled flag is ignored.
        /// </summary>
        public bool HasWeather()
        {
            foreach (TGroup g in groupList)
            {
                if (g.groupName == "Util")
                {
                    foreach (TItem it in g.itemList)
                    {
                        if (it.itemName == "Weather")
                        {
                            if (it.enabled)
                                return true;
                        }
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// The reset runs first, so the written file carries the padded placeholders rather than
        /// the last shown values.
        /// </summary>
        public void SaveConfig(string path)
        {
            ClearValueBuffer();
            FileHelper.WriteInfo(path, this);
        }

        /// <summary>
        /// Throws InvalidCastException if the stored object is not a ThemeConfig.
        /// </summary>
        public static ThemeConfig ReadConfig(string path)
        {
            return (ThemeConfig)FileHelper.ReadInfo(path);
        }


        /// <summary>
        /// True when the flag is set or any enabled arch bar still lacks archData; a null archList
        /// counts as nothing missing.
        /// </summary>
        public bool CheckNeedRereshArchData()
        {
            if (needRereshArch)
                return true;

            if (archList != null)
            {
                foreach (ArchBar ar in archList)
                {
                    if (ar.enabled && ar.archData == null)
                        return true;
                }
            }

            return false;
        }
    }


}
