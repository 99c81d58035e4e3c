/*
 * Declares an empty class whose constructor does nothing and holds no state.
 */
namespace usb_hid
{
    class InternetSpeed
    {
        public InternetSpeed()
        {

        }
    }
}
