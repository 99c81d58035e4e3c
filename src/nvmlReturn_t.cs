namespace usb_hid
{
    /// <summary>
    /// Result code of every NVML call; only its type is used here.
    /// </summary>
    public enum nvmlReturn_t
    {
        NVML_SUCCESS = 0
    }
}
