/*
 * Declares P/Invoke bindings into nvml.dll, the NVIDIA Management Library, for reading GPU count,
 * name, temperature, utilization, memory and fan speed, along with the structs and enum those
 * calls fill. A caller initializes the library, gets a device handle by index, passes that IntPtr
 * to the per-device queries, and shuts the library down afterwards. Each call reports its outcome
 * through its return value.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;

namespace usb_hid
{
    public static class Nvml
    {
        public const string NVML_DLL = "nvml.dll";

        [DllImport(NVML_DLL, EntryPoint = "nvmlInit")]
        public static extern nvmlReturn_t nvmlInit();

        [DllImport(NVML_DLL, EntryPoint = "nvmlShutdown")]
        public static extern nvmlReturn_t nvmlShutdown();

        [DllImport(NVML_DLL, EntryPoint = "nvmlDeviceGetCount")]
        public static extern nvmlReturn_t nvmlDeviceGetCount(out uint deviceCount);

        [DllImport(NVML_DLL, EntryPoint = "nvmlDeviceGetName")]
        public static extern nvmlReturn_t nvmlDeviceGetName(IntPtr device, [MarshalAs(UnmanagedType.LPStr)] StringBuilder name, uint length);

        [DllImport(NVML_DLL, EntryPoint = "nvmlDeviceGetHandleByIndex")]
        public static extern nvmlReturn_t nvmlDeviceGetHandleByIndex(uint index, out IntPtr device);

        [DllImport(NVML_DLL, EntryPoint = "nvmlDeviceGetTemperature")]
        public static extern nvmlReturn_t nvmlDeviceGetTemperature(IntPtr device, nvmlTemperatureSensors_t sensorType, out uint temp);

        [DllImport(NVML_DLL, EntryPoint = "nvmlDeviceGetUtilizationRates")]
        public static extern nvmlReturn_t nvmlDeviceGetUtilizationRates(IntPtr device, out nvmlUtilization_t utilization);

        [DllImport(NVML_DLL, EntryPoint = "nvmlDeviceGetMemoryInfo")]
        public static extern nvmlReturn_t nvmlDeviceGetMemoryInfo(IntPtr device, out nvmlMemory_t memory);

        [DllImport(NVML_DLL, EntryPoint = "nvmlDeviceGetFanSpeed")]
        public static extern nvmlReturn_t nvmlDeviceGetFanSpeed(IntPtr device, out uint speed);
    }

    /// <summary>
    /// Field order must match the native struct, because the default sequential layout marshals
    /// fields in declaration order.
    /// </summary>
    public struct nvmlUtilization_t
    {
        public uint gpu;
        public uint memory;
    }

    public struct nvmlMemory_t
    {
        /// <summary>
        /// Values are in bytes.
        /// </summary>
        public ulong total;
        public ulong free;
        public ulong used;
    }

    public enum nvmlTemperatureSensors_t
    {
        NVML_TEMPERATURE_GPU = 0
    }
}
