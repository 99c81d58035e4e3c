namespace usb_hid
{
    /// <summary>
    /// A theme file in the theme list: the name shown and the file it is read from.
    /// </summary>
    class PreviewTheme
    {
        public string name { get; set; }
        public string path { get; set; }

        public PreviewTheme(string name, string path)
        {
            this.name = name;
            this.path = path;
        }
    }
}
