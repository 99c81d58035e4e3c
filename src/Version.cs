namespace usb_hid
{
    /// <summary>
    /// Product build, set at build time: -p:Brand=N (0 main product, 1 the 2.0" LCD, 2 the 1.14"
    /// LCD, 3 the LED) and -p:Test=true (developer buttons).
    /// </summary>
    static class Version
    {
#if BRAND1
        public static int brand = 1;
#elif BRAND2
        public static int brand = 2;
#elif BRAND3
        public static int brand = 3;
#else
        public static int brand = 0;
#endif
#if TEST
        public static bool Test = true;
#else
        public static bool Test = false;
#endif
    }
}
