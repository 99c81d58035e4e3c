/*
 * Wraps one USB serial device found by a substring of its Plug and Play ID. GetDeviceList queries
 * WMI's Win32_SerialPort class for matching port names and records the first match's PNP ID.
 * SendData writes raw bytes to the serialport property, which must be assigned and opened before
 * SendData or Dispose is called. Dispose closes and releases that port.
 */
using System;
using System.IO.Ports;
using System.Management;
using System.Linq;

namespace usb_hid
{
    class CDCDec
    {
        /// <summary>
        /// Static, so writes from all instances are serialized, not only writes to one port.
        /// </summary>
        private static object sendLock = new object();
        public string devName;
        public string pnpName;
        public static byte[] totalData;
        public static int offset;
        public SerialPort serialport { get; set; }
        public DateTime LastSendTime { get; set; }
        public CDCDec(string devName)
        {
            this.devName = devName;
            this.LastSendTime = DateTime.Now;
            // totalData is static, so each new instance replaces the shared 6400-byte buffer for
            // every instance.
            CDCDec.totalData = new byte[6400];
        }

        /// <summary>
        /// 查询该设备并打开;
        /// </summary>
        public string[] GetDeviceList()
        {
            string[] portNames = new string[] { };
            string[] pnpIds = new string[] { };
            using (var searcher = new ManagementObjectSearcher("select * from Win32_SerialPort"))
            {
                try
                {
                    // The same filter runs twice, once returning DeviceID and once PNPDeviceID;
                    // only the first PNP ID is kept.
                    portNames = searcher.Get().Cast<ManagementObject>().Where(entity => ((string)entity["PNPDeviceID"]).Contains(devName)).Select(entity => entity["DeviceID"] as string).ToArray();
                    pnpIds = searcher.Get().Cast<ManagementObject>().Where(entity => ((string)entity["PNPDeviceID"]).Contains(devName)).Select(entity => entity["PNPDeviceID"] as string).ToArray();
                    if (pnpIds != null && pnpIds.Count() > 0)
                        this.pnpName = pnpIds[0];
                    Console.WriteLine(this.pnpName);
                    // If nothing matched and pnpName was never set, this Contains call throws, and
                    // the catch returns null instead of an empty array. A match containing CHS
                    // while Util.lan is 1 raises an exception carrying the
                    // Util.GetXmlStr("StrRomLimit") text.
                    if (this.pnpName.Contains("CHS")&&Util.lan==1)
                    {
                        throw new Exception(Util.GetXmlStr("StrRomLimit"));
                    }
                    return portNames;
                }
                catch (Exception E)
                {
                    Console.WriteLine("[枚举串口出错] " + E.Message);
                    // The catch recognizes that case by its message text and rethrows it; any
                    // other failure is logged and becomes null.
                    if (E.Message == Util.GetXmlStr("StrRomLimit"))
                        throw E;
                    return null;
                }
            }
        }
        /// <summary>
        /// 发送数据;
        /// </summary>
        /// <param name="data"></param>
        public void SendData(byte[] data,bool delay = false)
        {
            lock (sendLock)
            {
                serialport.Write(data, 0, data.Length);
            }
        }
        /// <summary>
        /// 释放资源;
        /// </summary>
        public void Dispose()
        {
            this.serialport.Close();
            this.serialport.Dispose();
        }

    }
}
