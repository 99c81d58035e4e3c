using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;

namespace usb_hid
{
    /// <summary>
    /// UI language: lan 0 is Chinese, 1 English, from the system UI culture. Strings come from
    /// config\Chinese.xml or config\English.xml, one element per key.
    /// </summary>
    static class Util
    {
        public static int lan = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh" ? 0 : 1;

        static Dictionary<string, string> strings;
        static int loadedLan;

        static Dictionary<string, string> Strings
        {
            get
            {
                if (strings == null || loadedLan != lan)
                {
                    strings = new Dictionary<string, string>();
                    loadedLan = lan;
                    string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", lan == 0 ? "Chinese.xml" : "English.xml");
                    if (File.Exists(file))
                        foreach (XElement e in XDocument.Load(file).Root.Elements())
                            strings[e.Name.LocalName] = e.Value;
                }
                return strings;
            }
        }

        /// <summary>
        /// Returns "" for a key the language file lacks.
        /// </summary>
        public static string GetXmlStr(string key)
        {
            string value;
            return Strings.TryGetValue(key, out value) ? value : "";
        }

        /// <summary>
        /// Sets each control's Text, nested controls too, from the key of its Name; a control whose
        /// name the file lacks keeps its text.
        /// </summary>
        public static void LoadUiRes(Control.ControlCollection controls)
        {
            foreach (Control c in controls)
            {
                string value;
                if (Strings.TryGetValue(c.Name, out value))
                    c.Text = value;
                LoadUiRes(c.Controls);
            }
        }

        /// <summary>
        /// A setting from the environment variable of that name, else the default.
        /// </summary>
        public static string Setting(string name, string defaultValue)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }
    }
}
