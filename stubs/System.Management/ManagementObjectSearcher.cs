// Stand-in for WMI on machines without it. Answers the two classes the program queries:
// Win32_SerialPort, one object per link in the serial-device folder (SERIAL_BY_ID_DIR, default
// /dev/serial/by-id): DeviceID is the link's path, PNPDeviceID its name, which holds the USB
// device id; and Win32_DiskDrive, one object per disk under /sys/block, SystemName being this
// machine's name.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementObject
    {
        readonly Dictionary<string, object> properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object this[string propertyName] => properties[propertyName];
    }

    public class ManagementObjectSearcher : IDisposable
    {
        readonly string className;

        public ManagementObjectSearcher(string queryString)
        {
            className = queryString.Split(' ').Last();
        }

        public IEnumerable<ManagementObject> Get()
        {
            if (className.Equals("Win32_SerialPort", StringComparison.OrdinalIgnoreCase))
            {
                string dir = Environment.GetEnvironmentVariable("SERIAL_BY_ID_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = "/dev/serial/by-id";
                if (!Directory.Exists(dir))
                    return new ManagementObject[0];
                return Directory.GetFileSystemEntries(dir).OrderBy(p => p).Select(p => new ManagementObject(
                    new Dictionary<string, object> { { "DeviceID", p }, { "PNPDeviceID", Path.GetFileName(p) } })).ToList();
            }
            if (className.Equals("Win32_DiskDrive", StringComparison.OrdinalIgnoreCase))
            {
                var disks = Directory.Exists("/sys/block") ? Directory.GetDirectories("/sys/block")
                    .Where(d => !Path.GetFileName(d).StartsWith("loop") && !Path.GetFileName(d).StartsWith("ram")).ToArray() : new string[0];
                return disks.Select(d => new ManagementObject(new Dictionary<string, object>
                    { { "SystemName", Environment.MachineName }, { "DeviceID", Path.GetFileName(d) } })).ToList();
            }
            throw new ManagementException("Not supported here: " + className);
        }

        public void Dispose() { }
    }

    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message) { }
    }
}
