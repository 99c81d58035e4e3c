/*
 * Wraps a native hardware-monitoring library and turns its readings into values on a shared
 * monitor object. Inite reads an init code, starts the library, creates the static queues and
 * lists, and then runs IniteSensorIndex. That scan walks every device and reading index once and
 * records, through M_Data, which device and reading pair feeds each named value. ReadSensor later
 * refreshes the recorded devices, reads each recorded pair, smooths CPU clock and package power
 * through short queues, and writes the results to Monitor.CommonMonitor. ExportReport and Test
 * walk all readings on their own, and Close ends the library session. Inite must run before
 * ReadSensor, because the queues and lists stay null until then.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace usb_hid
{
    /// <summary>
    /// All members are static, so the scan results, counters and queues are shared by every caller
    /// in the process.
    /// </summary>
    class WeaHelper
    {
        #region 变量

        /// <summary>
        /// Counts core clock readings whose first word does not contain "e-core". It is the divisor
        /// for the average CPU clock in ReadSensor. Only IniteSensorIndex raises it, and nothing in
        /// this class resets it.
        /// </summary>
        private static int coresLargeCnt = 0;      /* number of number of CPU cores */
        /// <summary>
        /// Counts every core clock reading found by the scan, "e-core" ones included. ReadSensor
        /// divides the sum of the VID voltages by it.
        /// </summary>
        private static int coresAllCnt = 0;      /* number of number of CPU cores */
        static public int GpuTotalRam;
        /// <summary>
        /// Passed to HWi32_Init by Inite. It starts at 64, and CheckIniteCode replaces it with the
        /// integer stored in the file at Monitor.codePath when that file exists.
        /// </summary>
        static int initeCode = 64;
        /// <summary>
        /// Set to true by Inite only after the sensor scan has returned.
        /// </summary>
        static public bool inite = false;
        /// <summary>
        /// Set when the scan finds a "GPU Memory Usage" reading among the chosen GPU's "other"
        /// readings. ReadSensor then takes GPU memory from the GPURAM entry and skips GPURAMLOAD;
        /// when it is false the reverse applies.
        /// </summary>
        static public bool gpuMemUseValue = false;
        /// <summary>
        /// Recent per-poll average core clocks fed to GetAvgClock. Inite creates it.
        /// </summary>
        static public Queue<int> ClockQueue;
        /// <summary>
        /// Recent CPU package power readings fed to GetAvgPwr. Inite creates it.
        /// </summary>
        static public Queue<double> PwrQueue;
        /// <summary>
        /// A dequeue happens only while the count is above this bound, and it runs before the
        /// enqueue. Each queue therefore ends up holding as many as four values, not three.
        /// </summary>
        static int maxQueue = 3;
        /// <summary>
        /// Maps a disk number, starting at 1, to the name of the device that gave a drive
        /// temperature. ContainsValue is checked before Add, so each device name gets only one
        /// number.
        /// </summary>
        static public Dictionary<int, string> HddList;
        /// <summary>
        /// Names of the devices whose name contains "GPU", gathered in the scan's first pass. The
        /// list is used to pick or check appConfig.GpuName.
        /// </summary>
        static public List<string> GpuNameList;
        #endregion

        #region 底层Dll函数域

        /* the only initialization needed is:
        *  	HWi32_Init (0);
        *  or preferably
        *  	code = HWi32_Init (0);
        *  this function/API returns 0 if unsuccessfull (with non-admin rights or
        *  without an installed driver, for example).
        *
        *  As this function is the first call of the API, it takes some time to run - minute or even
        *  several minutes if there are temperature sensors in system.
        */

        [DllImport("msvcr120d.dll", EntryPoint = "#684", CallingConvention = CallingConvention.Cdecl)]
        static protected extern int HWi32_Init(int code);

        /*
        *  HWi32_DeInit() function is quite obvious:
        *  	HWi32_DeInit ();
        *  
        *  It is placed at the exit point. It returns 0 if OK. 
        */

        [DllImport("msvcr120d.dll", EntryPoint = "#458", CallingConvention = CallingConvention.Cdecl)]
        static protected extern int HWi32_DeInit();

        /*
        *   total memory size (of the main memory installed in the system) is returned by 
        *       HWi32_GetMemoryTotalSize (); 
        *   
        *   -1 if failed.
        */
        [DllImport("msvcr120d.dll", EntryPoint = "#515", CallingConvention = CallingConvention.Cdecl)]
        static protected extern int HWi32_GetMemoryTotalSize();

        /*
        *   total memory size of graphics controller #iGPU is returned by    
        *       HWi32_GetVideoMemorySize (iGPU);
        *       
        *   -1 if failed. 
        */

        /* usually GPU is #0: */
        [DllImport("msvcr120d.dll", EntryPoint = "#170", CallingConvention = CallingConvention.Cdecl)]
        static protected extern int HWi32_GetVideoMemorySize(int iGPU);

        /*
        *   Upon HWi32_Init(), the function below allows to get number of software-visible sensors within
        *   MotherBoard / SuperIO chip.
        *
        *   negative value on failure, >=0 is number of available sensors
        */

        [DllImport("msvcr120d.dll", EntryPoint = "#630", CallingConvention = CallingConvention.Cdecl)]
        static protected extern int HWi32_GetNumberOfDetectedSensors();

        /*
        *   it is required to read sensor before access.
        *   iSensor is from 0 to (HWi32_GetNumberOfDetectedSensors()-1)
        *
        */

        [DllImport("msvcr120d.dll", EntryPoint = "#216", CallingConvention = CallingConvention.Cdecl)]
        static protected extern void HWi32_ReadDataFromSensor(int iSensor);

        /*
        *   immediately after reading sensor (HWi32_ReadDataFromSensor(iSensor)) can get its name:
        *
        *   get its (device's) name: called once at all. just tells the Sensor's name
        */

        [DllImport("msvcr120d.dll", EntryPoint = "#531", CallingConvention = CallingConvention.Cdecl)]
        static protected extern void HWi32_GetSensorName(int iSensor,
                                                                    StringBuilder sensor_desc_buf, int sensor_desc_buf_sz);

        /*
        *   after the desired sensor to be read (HWi32_ReadDataFromSensor(iSensor)),
        *   and sensor name is known (HWi32_GetSensorName(iSensor, ...)) 
        *   can access to temperature/voltage/fan/current etc. sensors by
        *   their index in "iSensor" : 0,1,2,3,..., 
        *   to know how many of the sensors are available - subtract 1 from 
        *   HWi32_GetNumberOfDetectedSensors() and get in such a way:
        *         value_out   =  HWi32_GetTemperature(iSensor, sensor_index, reading_desc_buf, reading_desc_buf_sz);
        *         value_out   =  HWi32_GetVoltage(iSensor, sensor_index, reading_desc_buf, reading_desc_buf_sz);
        *         value_out   =  HWi32_GetFan(iSensor, sensor_index, reading_desc_buf, reading_desc_buf_sz);
        *         value_out   =  HWi32_GetCurrent(iSensor, sensor_index, reading_desc_buf, reading_desc_buf_sz);
        *         value_out   =  HWi32_GetPower(iSensor, sensor_index, reading_desc_buf, reading_desc_buf_sz);
        *         value_out   =  HWi32_GetClock(iSensor, sensor_index, reading_desc_buf, reading_desc_buf_sz);
        *         value_out   =  HWi32_GetUsage(iSensor, sensor_index, reading_desc_buf, reading_desc_buf_sz);
        *
        *   read description of sensor HWi32_ReadDataFromSensor(iSensor, reading_desc_buf) [reading_desc_buf - buffer for reading 
        *                                                                              description filling]
        */

        //Use "int index" to enumerate data in sensor until returned values seem reasonable 
        [DllImport("msvcr120d.dll", EntryPoint = "#566", CallingConvention = CallingConvention.Cdecl)]
        static protected extern double HWi32_GetTemperature (int iSensor, int index, StringBuilder reading_desc_buf,
                                                                        int reading_desc_buf_sz);
        /// <summary>
        /// Voltage reading for one device and reading index. The callers print it in volts.
        /// </summary>
        [DllImport("msvcr120d.dll", EntryPoint = "#215", CallingConvention = CallingConvention.Cdecl)]
        static protected extern double HWi32_GetVoltage(int iSensor, int index, StringBuilder reading_desc_buf,
                                                                        int reading_desc_buf_sz);
        /// <summary>
        /// The fan reading returns an int, unlike the other readings, which return double. The
        /// callers print it as RPM.
        /// </summary>
        [DllImport("msvcr120d.dll", EntryPoint = "#663", CallingConvention = CallingConvention.Cdecl)]
        static protected extern int    HWi32_GetFan(int iSensor, int index, StringBuilder reading_desc_buf, 
                                                                        int reading_desc_buf_sz);
        /// <summary>
        /// Current reading. Only ExportReport and Test call it; the scan never records a current
        /// entry.
        /// </summary>
        [DllImport("msvcr120d.dll", EntryPoint = "#448", CallingConvention = CallingConvention.Cdecl)]
        static protected extern double HWi32_GetCurrent (int iSensor, int index, StringBuilder reading_desc_buf,
                                                                        int reading_desc_buf_sz);
        /// <summary>
        /// Power reading, printed in watts. The scan uses its description to find package power and
        /// GPU power candidates.
        /// </summary>
        [DllImport("msvcr120d.dll", EntryPoint = "#579", CallingConvention = CallingConvention.Cdecl)]
        static protected extern double HWi32_GetPower(int iSensor, int index, StringBuilder reading_desc_buf,
                                                                        int reading_desc_buf_sz);
        /// <summary>
        /// Clock reading, printed in MHz. The scan splits its description into words to spot
        /// per-core clocks.
        /// </summary>
        [DllImport("msvcr120d.dll", EntryPoint = "#573", CallingConvention = CallingConvention.Cdecl)]
        static protected extern double HWi32_GetClock(int iSensor, int index, StringBuilder reading_desc_buf,
                                                                        int reading_desc_buf_sz);
        /// <summary>
        /// Usage reading, printed as a percentage. It is matched for CPU load, GPU load and GPU
        /// memory load.
        /// </summary>
        [DllImport("msvcr120d.dll", EntryPoint = "#730", CallingConvention = CallingConvention.Cdecl)]
        static protected extern double HWi32_GetUsage(int iSensor, int index, StringBuilder reading_desc_buf,
                                                                        int reading_desc_buf_sz);
        /// <summary>
        /// Catch-all reading type. It fills a second buffer with text that the callers print next
        /// to the value. It is the source of the memory figures.
        /// </summary>
        [DllImport("msvcr120d.dll", EntryPoint = "#139", CallingConvention = CallingConvention.Cdecl)]
        static protected extern double HWi32_GetOther(int iSensor, int index, StringBuilder reading_desc_buf,
                                                                        int reading_desc_buf_sz,
                                                                        StringBuilder reading_resol_buf, int reading_resol_buf_sz);

        #endregion

        #region 硬盘温度
        //硬盘使用率
        public static int GetHardDiskUsage(string str_HardDiskName)
        {
            // The caller passes only the letter, so "C" becomes "C:\" and can be compared with
            // DriveInfo.Name, which has that form.
            str_HardDiskName += ":\\";             //磁盘名称是C:\\,D:\\等，末尾属是反斜杠
            DriveInfo[] drives = DriveInfo.GetDrives();
            foreach (DriveInfo drive in drives)
            {
                if (drive.Name == str_HardDiskName)
                {
                    // Used share as a truncated percent, with the multiplication by 1.0 forcing
                    // floating division. For example, 500 GB total with 125 GB free gives (1 -
                    // 0.25) * 100 = 75. A drive that is not ready throws here, and ReadSensor's
                    // catch handles it.
                    return (int)((1 - ((drive.TotalFreeSpace * 1.0) / drive.TotalSize)) * 100);
                }
            }
            // No drive has that name, so the load reported is 0.
            return 0;
        }
        /// <summary>
        /// Returns the stored Value string of the first M_Data entry whose SubName matches. For
        /// CPUTEMP_b entries that string is the truncated temperature that ReadSensor writes in the
        /// same poll. It returns an empty string when nothing matches.
        /// </summary>
        public static string GetCpuTemp(string subname)
        {
            foreach (M_Data m_Data in M_Data.dataTypeList)
            {
                if (m_Data.SubName == subname)
                {
                    return m_Data.Value;
                }
            }
            return "";
        }
        /// <summary>
        /// The subname is a disk number as text, starting at "1", which matches the index string
        /// the scan stores for each HDDTEMP_b entry. The method returns 0 when there is no such
        /// entry.
        /// </summary>
        public static int GetHardDiskTemp(string subname)
        {
            int size = 256;
            StringBuilder reading_desc_buf = new StringBuilder(size);
            M_Data m_Data = M_Data.GetDataFromList("HDDTEMP_b",subname);
            if (m_Data == null) return 0;
            // The device is refreshed right here before its temperature is read, because readings
            // are only valid after HWi32_ReadDataFromSensor on that device.
            HWi32_ReadDataFromSensor(m_Data.DevIndex);
            return (int)HWi32_GetTemperature(m_Data.DevIndex, m_Data.SensorIndex, reading_desc_buf, size);
        }

        #endregion

        #region  Dll底层诸函数InteTests

        /// <summary>
        /// Runs once from Inite. A first pass over all devices gathers GPU names and settles which
        /// GPU to use. A second pass probes 512 reading indexes per device and records, through
        /// M_Data, the device and reading index behind each value that ReadSensor polls. The
        /// per-reading matches use substrings of the description text, so the values picked depend
        /// on how the library names its readings.
        /// </summary>
        public static void IniteSensorIndex() { 
            // Set once a "Total CPU Utility" reading is recorded as CPULOAD. After that, later
            // "Total CPU Usage" readings no longer replace it, but a Utility reading found after a
            // Usage reading still takes over.
            bool cpuLoadValue = false;
		    int  size = 256;

		    StringBuilder sensor_desc_buf = new StringBuilder(size);
		    StringBuilder reading_desc_buf = new StringBuilder(size);
		    StringBuilder reading_resol_buf = new StringBuilder(size);

		    double	value_out;
            // A negative result means failure. Both loops below then run zero times and nothing
            // beyond RAMMODEL is recorded.
            int numsensor = HWi32_GetNumberOfDetectedSensors();
		    int j, k = 0;
            int jCpuClock = 0;
            double jCpuVoltage = 0;
            // Next disk number to hand out. It starts at 1, which is why ReadSensor passes
            // HDDIndex + 1.
            int index = 1;
            M_Data.DevIndexList = new List<int>();
            Monitor.DDRTotalRam = HWi32_GetMemoryTotalSize();
            // The memory size divided by 1024 uses integer division, so 16384 becomes "DDR 16G"
            // and 16000 becomes "DDR 15G".
            M_Data.SetDataIndex("RAMMODEL", 0, 0, "DDR "+(Monitor.DDRTotalRam/1024).ToString()+"G");
            
            Console.WriteLine("find gpu");
            // This pass is the only place the scan refreshes each device. The second pass reads
            // names and values without refreshing again, so it relies on the data loaded here.
            for (j=0;j<numsensor;j++)
		    {
			    HWi32_ReadDataFromSensor(j); 

			    HWi32_GetSensorName(j, sensor_desc_buf, size);

                Console.WriteLine(sensor_desc_buf);
                // Devices whose name contains "ASUS EC" are skipped here and in the second pass,
                // so none of their readings are recorded.
                if (sensor_desc_buf.ToString().Contains("ASUS EC"))
                    continue;
                if (sensor_desc_buf.ToString().Contains("GPU"))
                {
                    GpuNameList.Add(sensor_desc_buf.ToString());
                }
 
            }
            AppConfig appConfig = Monitor.appConfig;
            // With no GPU device found, the name falls back to "GPU [#0]". The GPU branch of the
            // second pass only runs for a device with exactly that name.
            if (GpuNameList.Count == 0)
            {
                appConfig.GpuName = "GPU [#0]";
            }
            else {
                // A stored GPU name that no longer matches any found device is cleared, so a new
                // default gets chosen below.
                if (appConfig.GpuName != null && GpuNameList.Where(x => x ==appConfig.GpuName).Count() == 0)
                    appConfig.GpuName = null;
                if (string.IsNullOrEmpty(appConfig.GpuName))
                {
                    // The default prefers a device whose name contains "GPU [#0]" and otherwise
                    // takes the first GPU found.
                    if (GpuNameList.Where(x => x.Contains("GPU [#0]")) != null && GpuNameList.Where(x => x.Contains("GPU [#0]")).Count() > 0)
                    {
                        appConfig.GpuName = GpuNameList.Where(x => x.Contains("GPU [#0]")).First();
                        Console.WriteLine("use default GPU [#0]");
                    }
                    else {
                        appConfig.GpuName = GpuNameList.First();
                        Console.WriteLine("use default GPU ");
                    }
                }
            }
            Console.WriteLine("use  GPU :"+ appConfig.GpuName);
            // The GPU number is the single character after "[#". With "GPU [#1]: X" that character
            // is "1", which picks video memory of GPU 1.
            int indx= appConfig.GpuName.IndexOf("[#");
            var gpuIndex = appConfig.GpuName.Substring(indx+2, 1);
            Console.WriteLine("use  GPU " + gpuIndex);
            // Stored divided by 1024. ReadSensor uses this value as the total when turning GPU
            // memory readings into a load percentage.
            Monitor.GpuTotalRam = HWi32_GetVideoMemorySize(int.Parse(gpuIndex)) / 1024;

            Console.WriteLine("VIDEO_mem_SIZE:" + Monitor.GpuTotalRam / 1024);

            // Candidate power readings, each with its value at scan time. The GPU list decides the
            // GPUPWR entry after the scan.
            List<SensorDev> gpuPwrSensors = new List<SensorDev>(); 
            List<SensorDev> cpuPwrSensors = new List<SensorDev>(); 
            bool CPUPackage = false;
            // This pass matches readings in three blocks: CPU readings on devices whose name
            // contains "CPU", GPU readings on the chosen GPU only, and memory, disk temperature
            // and fan readings on every device.
            for (j=0;j<numsensor;j++)
		    {
			    HWi32_GetSensorName(j, sensor_desc_buf, size);


			    Console.WriteLine("======== "+sensor_desc_buf+" ========\n");
                if (sensor_desc_buf.ToString().Contains("ASUS EC"))
                    continue;

                // Reading indexes 0 to 511 are probed on every device. An index with nothing
                // behind it leaves the description buffer as it was, so it is emptied before each
                // call.
                for (k=0; k<512; k++)
			    {

                    // CPU block. It runs for every reading index of a device whose name contains
                    // "CPU".
                    if (sensor_desc_buf.ToString().Contains("CPU"))
                    {
                        // The model is the text after the first ':' with the two vendor words
                        // removed and the rest trimmed, so "CPU [#0]: Vendor Model 9" becomes
                        // "Model 9" once "Vendor" is one of them. It is set again on every reading
                        // index, with the same value each time.
                        if (sensor_desc_buf.ToString().Split(':').Count() > 1)
                        {
                            String cpuModel = sensor_desc_buf.ToString().Split(':')[1].Replace("AMD", "").Replace("Intel", "").Trim();
                            M_Data.SetDataIndex("CPUMODEL", -1, -1, cpuModel);

                        }
                        reading_desc_buf.Clear();
                        // A temperature reading on a CPU device whose own description contains
                        // "CPU" is recorded as a CPUTEMP_b entry. The description is kept as the
                        // subname, so it can later be chosen by CpuTempSensorSubName.
                        value_out = HWi32_GetTemperature(j, k, reading_desc_buf, size);
                        if (reading_desc_buf.ToString().Contains("CPU"))
                        {

                            M_Data.AddData("CPUTEMP_b", j, k, reading_desc_buf.ToString());
                            Console.WriteLine("{0}= {1:N2} C\n", reading_desc_buf.ToString(), value_out);
                        }

                        reading_desc_buf.Clear();
                        value_out = HWi32_GetClock(j, k, reading_desc_buf, size);
                        // Per-core clocks are found by splitting the description on spaces. "Core
                        // 0 Clock" gives ["Core","0","Clock"]: the first word contains "core" and
                        // the third is "Clock", so it matches. "E-core 3 Clock" also matches but
                        // only adds to coresAllCnt.
                        string[] words = reading_desc_buf.ToString().Split(' ');
                        if (words.Count() > 2 && words[0].ToLower().Contains("core") &&words[2]=="Clock")
                        {  
                            if (!words[0].ToLower().Contains("e-core"))
                            { 
                                // Each counted core gets a running number as its subname.
                                // ReadSensor sums these clocks and divides by coresLargeCnt.
                                M_Data.AddData("CPUCLOCK_b", j, k, jCpuClock.ToString());
                                jCpuClock++;
                                coresLargeCnt++;
                                Console.WriteLine("{0}= {1:N2} MHz\n", reading_desc_buf.ToString(), value_out);
                            }
                            coresAllCnt++;

                        }

                        reading_desc_buf.Clear();
                        value_out = HWi32_GetVoltage(j, k, reading_desc_buf, size);
                        words = reading_desc_buf.ToString().Split(' ');
                        // Core VID readings and any other named voltage on a CPU device are all
                        // stored under CPUVOLTAGE_b. ReadSensor sums only the VID readings.
                        if (words.Count() > 2 && words[0].ToLower().Contains("core") && words[2] == "VID")
                        {
                            // Every VID reading gets the same subname, "VID Average". That is how
                            // ReadSensor tells them apart from the other CPU voltages it stores.
                            M_Data.AddData("CPUVOLTAGE_b", j, k, "VID Average");

                            jCpuVoltage++;
                            Console.WriteLine("{0}= {1:N3} V\n", reading_desc_buf.ToString(), value_out);
 
                        }
                        else if (reading_desc_buf.ToString().Length>0)
                        {
                            M_Data.AddData("CPUVOLTAGE_b", j, k, reading_desc_buf.ToString());
                            Console.WriteLine("{0}= {1:N2} V\n", reading_desc_buf.ToString(), value_out);
                        }

                        reading_desc_buf.Clear();
                        value_out = HWi32_GetUsage(j, k, reading_desc_buf, size);
			            // "Total CPU Utility" is preferred for CPULOAD. The cpuLoadValue flag
			            // keeps any later "Total CPU Usage" reading from replacing it.
			            if (reading_desc_buf.ToString().Contains("Total CPU Utility")) {
                            M_Data.SetDataIndex("CPULOAD", j, k, "");
                            Console.WriteLine("{0}= {1:N2}%%\n", reading_desc_buf.ToString(), value_out);
                            cpuLoadValue = true;
			            }
			 
                        if (!cpuLoadValue && reading_desc_buf.ToString().Contains("Total CPU Usage"))
                        {
                            M_Data.SetDataIndex("CPULOAD", j, k, "");
                            Console.WriteLine("{0}= {1:N2}%%\n", reading_desc_buf.ToString(), value_out);
                        }

                        reading_desc_buf.Clear();
                        value_out = HWi32_GetPower(j, k, reading_desc_buf, size);
                        // Any reading with "Power" in its description is collected as a CPU power
                        // candidate, unless it also contains "Limit".
                        if (reading_desc_buf.ToString().Contains("Power") && !reading_desc_buf.ToString().Contains("Limit"))
                        {
                            cpuPwrSensors.Add(new SensorDev() { name = reading_desc_buf.ToString(), devindex = j, senserindex = k, value = value_out });
                            Console.WriteLine("Find power{0}= {1:N3} W\n", reading_desc_buf.ToString(), value_out);
                        }
                        // The package power reading becomes CPUPWR. ReadSensor smooths it through
                        // GetAvgPwr.
                        if (reading_desc_buf.ToString().Contains("CPU Package Power")) {
                            CPUPackage = true;
                            M_Data.SetDataIndex("CPUPWR", j, k, "");
                            Console.WriteLine("{0}= {1:N3} W\n", reading_desc_buf.ToString(), value_out);
                        }
  

                    }
                    // GPU block. It only runs for the device whose name equals the chosen GPU name
                    // exactly.
                    if (sensor_desc_buf.ToString() == appConfig.GpuName)
                    {
                        if (sensor_desc_buf.ToString().Split(':').Count() > 1)
                        {
                            // The GPU model is taken like the CPU model: the text after the first
                            // ':' with the two vendor words removed and trimmed.
                            String gpuModel = sensor_desc_buf.ToString().Split(':')[1].Replace("AMD", "").Replace("NVIDIA","").Trim();
                            M_Data.SetDataIndex("GPUMODEL", -1, -1, gpuModel);

                        }

                        reading_desc_buf.Clear();
                        value_out = HWi32_GetTemperature(j, k, reading_desc_buf, size);
                        if (reading_desc_buf.ToString().Contains("GPU"))
                        {
                            Console.WriteLine("Find Gpu Temp {0}= {1:N2} C\n", reading_desc_buf.ToString(), value_out);
                        }
 
			            // The reading becomes GPUTEMP if its description contains any of these
			            // four names.
			            if (reading_desc_buf.ToString().Contains("GPU Temperature") || reading_desc_buf.ToString().Contains("GPU Thermal Diode")|| reading_desc_buf.ToString().Contains("GPU Core Temperature")|| reading_desc_buf.ToString().Contains("GPU Global Temperature"))
                            {
                                M_Data.SetDataIndex("GPUTEMP", j, k, "");
                                Console.WriteLine("Set Gpu Temp {0}= {1:N2} C\n", reading_desc_buf.ToString(), value_out);
                            }
                        reading_desc_buf.Clear();
                        value_out = HWi32_GetClock(j, k, reading_desc_buf, size);
                        // A GPU clock description may contain "GPU Clock" anywhere, but "GPU
                        // Shader Clock" must match exactly.
                        if (reading_desc_buf.ToString().Contains("GPU Clock")  || reading_desc_buf.ToString() == "GPU Shader Clock")
			            {
                            M_Data.SetDataIndex("GPUCLOCK", j, k, "");
                            Console.WriteLine("{0}= {1:N2} MHz\n", reading_desc_buf.ToString(), value_out);
                        }

                        reading_desc_buf.Clear();
                        value_out = HWi32_GetUsage(j, k, reading_desc_buf, size);
                        // The memory usage percentage becomes GPURAMLOAD. ReadSensor uses it only
                        // when no absolute memory reading was found.
                        if (reading_desc_buf.ToString().Contains("GPU Memory Usage"))
                        {
                            M_Data.SetDataIndex("GPURAMLOAD", j, k, "");
                            Console.WriteLine("{0}= {1:N2}%%\n", reading_desc_buf.ToString(), value_out);
                        }
                        else if (reading_desc_buf.ToString().Contains("GPU Core Load")      || 
                                 reading_desc_buf.ToString().Contains("GPU Utilization")     ||
                                 reading_desc_buf.ToString().Contains("GPU Total Usage"))
                        {
                            M_Data.SetDataIndex("GPULOAD", j, k, "");
                            Console.WriteLine("set gpu load {0}= {1:N2}%% {2} {3} \n", reading_desc_buf.ToString(), value_out,j,k);
                        }
                        reading_desc_buf.Clear();
                        reading_resol_buf.Clear();
                        // These "other" readings give GPU memory as an absolute value. Finding
                        // "GPU Memory Usage" here sets gpuMemUseValue, which switches ReadSensor
                        // to GPURAM. The D3D dedicated reading is kept as GPUDedicated, a second
                        // source ReadSensor can switch to.
                        value_out = HWi32_GetOther(j, k, reading_desc_buf, size, reading_resol_buf, size);
			            if (reading_desc_buf.Length>0) {
                            if (reading_desc_buf.ToString().Contains("GPU Memory Usage"))
                            {
                                gpuMemUseValue = true;
                                M_Data.SetDataIndex("GPURAM", j, k, "");
                                Console.WriteLine("{0}= {1:N3} %s\n", reading_desc_buf.ToString(), value_out, reading_resol_buf.ToString());
                            }
                            if (reading_desc_buf.ToString().Contains("GPU D3D Memory Dedicated"))
                            {
                                M_Data.AddData("GPUDedicated", j, k, null);
                                Console.WriteLine("{0}= {1:N2}%%\n", reading_desc_buf.ToString(), value_out);
                            }
                        }
                        reading_desc_buf.Clear();
                        value_out = HWi32_GetPower(j, k, reading_desc_buf, size);
                        if (reading_desc_buf.ToString().Contains("Power") && !reading_desc_buf.ToString().Contains("Limit"))
                        {
                            // GPU power candidates carry their scan-time value, and the largest
                            // one becomes GPUPWR after the scan.
                            gpuPwrSensors.Add(new SensorDev() { name = reading_desc_buf.ToString(), devindex=j, senserindex =k,value= value_out });
                            Console.WriteLine("{0}= {1:N3} W\n", reading_desc_buf.ToString(), value_out);
                        }
 
			            reading_desc_buf.Clear();
			            value_out = HWi32_GetVoltage(j, k, reading_desc_buf, size);
                        if (reading_desc_buf.ToString().Contains("GPU Core Voltage"))
			            {
			                M_Data.SetDataIndex("GPUVOLTAGE", j, k, "");
			                Console.WriteLine("{0}= {1:N3} V\n", reading_desc_buf.ToString(), value_out);
                        }
 

			 
                    }

                    // General block, run on every device. It reads memory figures from the "other"
                    // readings.
                    reading_resol_buf.Clear();
			        reading_desc_buf.Clear();
			        value_out = HWi32_GetOther(j, k, reading_desc_buf, size, reading_resol_buf, size);
                    if (reading_desc_buf.ToString().Contains("Physical Memory Available"))
			        {
                        M_Data.SetDataIndex("RAMVALID", j, k, "");
			            Console.WriteLine("{0}= {1:N3} %s\n", reading_desc_buf.ToString(), value_out,reading_resol_buf.ToString());
                    }
                    if (reading_desc_buf.ToString().Contains("Physical Memory Used"))
			        {
                        M_Data.SetDataIndex("RAM", j, k, "");
			            Console.WriteLine("{0}= {1:N3} %s\n", reading_desc_buf.ToString(), value_out,reading_resol_buf.ToString());
			        }
                    if (reading_desc_buf.ToString().Contains("Physical Memory Load"))
                    {
                        M_Data.SetDataIndex("RAMLOAD", j, k, "");
                        Console.WriteLine("{0}= {1:N3} %s\n", reading_desc_buf.ToString(), value_out, reading_resol_buf.ToString());
                    }
                    reading_resol_buf.Clear();
                    reading_desc_buf.Clear();
                    value_out = HWi32_GetTemperature(j, k, reading_desc_buf, size);
                    // The first drive temperature of a device records that device as the next
                    // disk. With the first disk, HddList gets 1 and the HDDTEMP_b entry gets
                    // subname "1". A second device with the same name is not added.
                    if ((reading_desc_buf.ToString().Contains("Drive Temperature") || reading_desc_buf.ToString().Contains("Drive Airflow Temperature")) && !HddList.ContainsValue(sensor_desc_buf.ToString()))
                    {
                        HddList.Add(index, sensor_desc_buf.ToString());
                        M_Data.AddData("HDDTEMP_b", j, k, index.ToString());
                        Console.WriteLine("harddisk {0}= {1:N2} C\n", reading_desc_buf.ToString(), value_out);
                        index++;
                    }
                    else if (reading_desc_buf.ToString().Contains("CPU"))
                    {

                        M_Data.AddData("CPUTEMP_b", j, k, reading_desc_buf.ToString());
                        Console.WriteLine("{0}= {1:N2} C\n", reading_desc_buf.ToString(), value_out);
                    }
                    reading_desc_buf.Clear();
                    // Fan readings from any device go to GPUFAN if the description contains "GPU",
                    // and to CPUFAN if it contains "CPU".
                    value_out = HWi32_GetFan(j, k, reading_desc_buf, size);
                    if (reading_desc_buf.ToString().Contains("GPU"))
                    {
                        M_Data.SetDataIndex("GPUFAN", j, k, "");
                        Console.WriteLine("{0}= {1:N1} RPM\n",  reading_desc_buf.ToString(), value_out);
                    }
                    else if (reading_desc_buf.ToString().Contains("CPU"))
                    {
                        M_Data.SetDataIndex("CPUFAN", j, k, "");
                        Console.WriteLine("{0}= {1:N1} RPM\n", reading_desc_buf.ToString(), value_out);
                    }


                }
            }
            //计算gpu 功率库

            double maxPwr = 0;
            // GPUPWR ends on the candidate with the largest scan-time value. With candidates of
            // 15.2 and 120.5 W, it is set twice and ends on the 120.5 W one. Ties keep the earlier
            // candidate, and if no value is above 0 no GPUPWR is set.
            foreach (SensorDev sensor in gpuPwrSensors)
            {
                if (sensor.value > maxPwr)
                {
                    M_Data.SetDataIndex("GPUPWR", sensor.devindex, sensor.senserindex, "");
                    maxPwr= sensor.value;
                }
            }
            M_Data.CheckSetCpuTempSubName();

            Console.WriteLine("set cpu temp subname  "+ Monitor.appConfig.CpuTempSensorSubName);
 
        }
        /// <summary>
        /// Adds the new value and returns the integer mean of the queue. With
        /// [4400,4500,4600,4700], adding 4800 drops 4400 and returns (4500+4600+4700+4800)/4 =
        /// 4650. The enqueue comes before the loop, so numcnt is at least 1.
        /// </summary>
        public static int GetAvgClock(int curClock)
        {
            if (ClockQueue.Count > maxQueue)
                ClockQueue.Dequeue();
            ClockQueue.Enqueue(curClock);
            int sumclock = 0;
            int numcnt = 0;
            foreach (int i in ClockQueue)
            {
                sumclock += i;
                numcnt++;
            }
            return sumclock / numcnt;
        }
        /// <summary>
        /// Works like GetAvgClock but on doubles, and prints each queued value. With queued
        /// readings of 40, 44 and 48, it returns 44.
        /// </summary>
        public static double GetAvgPwr(double curPwr)
        {
            while (PwrQueue.Count > maxQueue)
                PwrQueue.Dequeue();
            PwrQueue.Enqueue(curPwr);
            double avgPwr = 0;
            int cnt = 0;
            foreach (double pwr in PwrQueue)
            {
                Console.WriteLine("PwrQueue:" + pwr.ToString());
                avgPwr += pwr;
                cnt++;
            }
            return avgPwr / cnt;
        }

        /// <summary>
        /// One poll. It refreshes the recorded devices, reads each recorded entry by its name, and
        /// then derives the CPU clock, voltage, temperature and disk values. Any exception prints
        /// its message and ends the poll, so values later in the sequence keep their previous
        /// state.
        /// </summary>
        public static async Task ReadSensor()
        {
            try
            {

                Monitor m = Monitor.CommonMonitor;
                int size = 256;

                StringBuilder sensor_desc_buf = new StringBuilder(size);
                StringBuilder reading_desc_buf = new StringBuilder(size);
                StringBuilder reading_resol_buf = new StringBuilder(size);
                Console.WriteLine("========test get ========\n");
                int totalClock = 0;
                double totalVoltage = 0;
                foreach (int i in M_Data.DevIndexList) {
                    // Negative device indexes are skipped. The model entries are recorded with -1
                    // and have no device to refresh.
                    if (i < 0) continue;
                    HWi32_ReadDataFromSensor(i);
                    // A 10 ms pause follows each refresh, so ten devices add about 100 ms to a
                    // poll.
                    await Task.Delay(10);
                }
                // Entry names not listed in the switch, such as RAMMODEL, CPUMODEL, HDDTEMP_b and
                // GPUDedicated, are passed over here.
                foreach (M_Data m_d in M_Data.dataTypeList)
                {   
                    switch (m_d.DataName)
                    {
                        case "CPUCLOCK_b":
                            // Each core clock is truncated before it is added to the sum.
                            totalClock += (int)(HWi32_GetClock(m_d.DevIndex, m_d.SensorIndex, reading_desc_buf, size));
                            break;
                        case "CPUVOLTAGE_b":
                            {
                                double voltage = HWi32_GetVoltage(m_d.DevIndex, m_d.SensorIndex, reading_desc_buf, size);
                                // Only the VID readings are summed. The other CPU voltages are
                                // read and printed but not stored.
                                if (m_d.SubName == "VID Average")
                                    totalVoltage += voltage;
                                Console.WriteLine("{0}= {1:N2} MHz\n", m_d.DataName, voltage);
                            }
                            break;
                        case "CPUTEMP_b":
                            {
                                double temperature = HWi32_GetTemperature(m_d.DevIndex, m_d.SensorIndex, reading_desc_buf, size);
                                // The truncated temperature is stored as text on the entry.
                                // GetCpuTemp reads it back below.
                                m_d.Value = ((int)temperature).ToString();
                            }

                            break;
                        case "GPUTEMP":
                            m.GpuTemp = (int)HWi32_GetTemperature(m_d.DevIndex, m_d.SensorIndex, reading_desc_buf, size);
                            Console.WriteLine("index:"+m_d.DevIndex + " " + m_d.SensorIndex);
                            break;
                        case "CPUFAN":
                            m.CpuFan = HWi32_GetFan(m_d.DevIndex, m_d.SensorIndex, reading_desc_buf, size);
                            break;
                        case "GPUFAN":
                            m.GpuFan = HWi32_GetFan(m_d.DevIndex, m_d.SensorIndex, reading_desc_buf, size);
                            break;

                        case "GPURAMLOAD":
                            // Only one of GPURAMLOAD and GPURAM is used per poll, chosen by
                            // gpuMemUseValue from the scan.
                            if (gpuMemUseValue) {
                                break;
                            }
                            double memoryLoad= HWi32_GetUsage(m_d.DevIndex, m_d.SensorIndex, reading_desc_buf, size);
                            m.GpuRamLoad = (int)memoryLoad;
                            // Absolute memory comes from the percentage. A load of 25 with a total
                            // of 8192 gives 25 * 8192 * 0.01 = 2048.
                            m.GpuRam = (int)(memoryLoad*Monitor.GpuTotalRam*0.01);
                            break;
                        case "GPURAM":
                            if (!gpuMemUseValue) {
                                break;
                            }
                            double memoryUsed;
                            if (Monitor.appConfig.GpuMemName == "Gpu D3D Dedicated")
                            {
                                // If no GPUDedicated entry exists, the GPURAM entry itself is
                                // read.
                                M_Data dedicated= M_Data.GetDataFromList("GPUDedicated", null) ?? m_d;
                                memoryUsed = HWi32_GetOther(dedicated.DevIndex, dedicated.SensorIndex, reading_desc_buf, size, reading_resol_buf, size);

                            }
                            else { 
                                memoryUsed = HWi32_GetOther(m_d.DevIndex, m_d.SensorIndex, reading_desc_buf, size, reading_resol_buf, size);
                                // A value above the total is taken as the wrong source. From the
                                // next poll on, the D3D dedicated reading is used, or this one
                                // while there is none, and the setting is kept.
                                if (memoryUsed > Monitor.GpuTotalRam) 
                                    Monitor.appConfig.GpuMemName = "Gpu D3D Dedicated";

                            }

                            m.GpuRam = (int)memoryUsed;
                            // The load is worked out from the used amount. 2048 of 8192 gives 2048
                            // / 8192 * 100 = 25.
                            m.GpuRamLoad = (int)(memoryUsed / Monitor.GpuTotalRam *100);
                            break;
                        case "GPUCLOCK":
                            m.GpuClock = (float)HWi32_GetClock(m_d.DevIndex, m_d.SensorIndex, reading_desc_buf, size);
                            break;
                        case "CPULOAD":
                            m.CpuLoad = (float)HWi32_GetUsage(m_d.DevIndex, m_d.SensorIndex, reading_desc_buf, size);
                            break;
                        case "GPULOAD":
                            m.GpuLoad = (int)HWi32_GetUsage(m_d.DevIndex, m_d.SensorIndex, reading_desc_buf, size);
                            break;
                        case "GPUPWR":
                            m.GpuWatts = (float)HWi32_GetPower(m_d.DevIndex, m_d.SensorIndex, reading_desc_buf, size);
                            break;
                        case "CPUPWR":
                            double pwr = HWi32_GetPower(m_d.DevIndex, m_d.SensorIndex, reading_desc_buf, size);
                            Console.WriteLine("***************cpu pwr:" + pwr.ToString()+ "***************cpu pwr:");
                            // The reported CPU power is the average of the last four package power
                            // readings, not the raw value.
                            m.CpuWatts = (float)GetAvgPwr(pwr);
                            break;
                        case "GPUVOLTAGE":
                            m.GpuVoltage = HWi32_GetVoltage(m_d.DevIndex, m_d.SensorIndex, reading_desc_buf, size);
                            break;
                        case "RAMVALID":
                            m.RamValid =(int)HWi32_GetOther(m_d.DevIndex, m_d.SensorIndex, reading_desc_buf, size, reading_resol_buf, size);
                            break;
                        case "RAM":
                            m.Ram= (int)HWi32_GetOther(m_d.DevIndex, m_d.SensorIndex, reading_desc_buf, size, reading_resol_buf, size);
                            break;
                        case "RAMLOAD":
                            m.RamLoad = (int)HWi32_GetOther(m_d.DevIndex, m_d.SensorIndex, reading_desc_buf, size, reading_resol_buf, size);
                            break;

                    }
                }
                // Average over non-"e-core" clocks, then smoothed. Eight cores summing to 36000
                // give 4500 before smoothing; with no core clock found it is 0.
                m.CpuClock = GetAvgClock(coresLargeCnt > 0 ? totalClock / coresLargeCnt : 0);
                // The sum of the VIDs is divided by the count of all cores, e-cores included.
                // Eight VIDs summing to 9.6 V give 1.2 V. With no core clocks found, the double
                // division gives NaN or infinity instead of throwing.
                m.CpuVoltage = totalVoltage / coresAllCnt;
                // CpuTempSensorSubName selects which CPUTEMP_b entry is used. Its value is the
                // integer text stored earlier in this poll.
                m.CpuTemp = int.Parse(GetCpuTemp(Monitor.appConfig.CpuTempSensorSubName));
                // HDDIndex counts from 0 while the disk numbers from the scan count from 1, hence
                // the + 1.
                m.DiskTemp = GetHardDiskTemp((Monitor.appConfig.HDDIndex+1).ToString());
                // PartionName is passed as a drive letter. GetHardDiskUsage appends ":\" to it
                // itself.
                m.DiskLoad = GetHardDiskUsage(Monitor.appConfig.PartionName);
                Console.WriteLine("========test get ========\n");
            } catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }

        #endregion

        #region public function

        /// <summary>
        /// The call order matters. The init code is read first, then the library starts, which its
        /// notes say can take minutes. Only then are the queues and lists created, which
        /// IniteSensorIndex fills. The return value is false on every path, so completion is shown
        /// by the inite field instead.
        /// </summary>
        public static bool Inite()
        {
            CheckIniteCode();
            WeaHelper.HWi32_Init(initeCode);
            Console.WriteLine("inite done");
            ClockQueue = new Queue<int>(maxQueue);
            PwrQueue = new Queue<double>(maxQueue);
            HddList = new Dictionary<int, string>();
            GpuNameList = new List<string>();
            WeaHelper.IniteSensorIndex();
            inite = true;
            return false;

        }
        /// <summary>
        /// Reads an integer init code from the file at Monitor.codePath. A missing file, unreadable
        /// text or failed parse leaves the previous code, 64 by default, in place, because every
        /// exception is swallowed.
        /// </summary>
        public static void CheckIniteCode()
        {

            try
            {
                if (File.Exists(Monitor.codePath))
                    initeCode = int.Parse(File.ReadAllText(Monitor.codePath));
            }
            catch
            {

            }
        }
        /// <summary>
        /// Pairs with the HWi32_Init call made by Inite. After it, the library needs a new Init
        /// before any reading.
        /// </summary>
        public static void Close()
        {
            WeaHelper.HWi32_DeInit();
        }

        /// <summary>
        /// Set when the class's statics are initialized. A call within five seconds of that moment
        /// returns without exporting.
        /// </summary>
        private static DateTime lastReportTime = DateTime.Now;
        public static void ExportReport()
        {
            try
            {
                // Reports are throttled to one per five seconds. The time is updated before the
                // work, so a failed export still starts a new five-second wait.
                if ((DateTime.Now - lastReportTime).TotalSeconds < 5)
                    return;
                lastReportTime = DateTime.Now;
                Dictionary<string, string> reports = new Dictionary<string, string>();
                int size = 256;
                // This records the memory size of GPU 0, whichever GPU the scan chose.
                reports.Add("gpu_total_ram", WeaHelper.HWi32_GetVideoMemorySize(0).ToString() ?? "");
                int numsensor = WeaHelper.HWi32_GetNumberOfDetectedSensors();

                double value_out;
                StringBuilder reading_desc_buf = new StringBuilder(size);
                StringBuilder reading_resol_buf = new StringBuilder(size);
                int j, k = 0;
                Console.Clear();
                for (j = 0; j < numsensor; j++)
                {
                    WeaHelper.HWi32_ReadDataFromSensor(j);

                    // The device name is written into the reading buffer, but the buffer is
                    // cleared before the first reading, so the name does not reach the report.
                    WeaHelper.HWi32_GetSensorName(j, reading_desc_buf, size);

                    for (k = 0; k < 512; k++)
                    {
                        reading_desc_buf.Clear();
                        value_out = WeaHelper.HWi32_GetTemperature(j, k, reading_desc_buf, size);
                        if (reading_desc_buf.Length > 0)
                        {
                            // Descriptions are the keys, and the first value wins. If two drives
                            // both report "Drive Temperature", only the first device's value is
                            // kept, and the same applies across reading types.
                            if (!reports.ContainsKey(reading_desc_buf.ToString()))
                                reports.Add(reading_desc_buf.ToString(), value_out.ToString());
                        }

                        reading_desc_buf.Clear();

                        value_out = WeaHelper.HWi32_GetVoltage(j, k, reading_desc_buf, size);
                        if (reading_desc_buf.Length > 0)
                        {
                            if (!reports.ContainsKey(reading_desc_buf.ToString()))
                                reports.Add(reading_desc_buf.ToString(), value_out.ToString());

                        }
                        reading_desc_buf.Clear();
                        value_out = WeaHelper.HWi32_GetFan(j, k, reading_desc_buf, size);
                        if (reading_desc_buf.Length > 0)
                        {
                            if (!reports.ContainsKey(reading_desc_buf.ToString()))
                                reports.Add(reading_desc_buf.ToString(), value_out.ToString());
                        }
                        reading_desc_buf.Clear();
                        value_out = WeaHelper.HWi32_GetCurrent(j, k, reading_desc_buf, size);
                        if (reading_desc_buf.Length > 0)
                        {
                            if (!reports.ContainsKey(reading_desc_buf.ToString()))
                                reports.Add(reading_desc_buf.ToString(), value_out.ToString());
                        }
                        reading_desc_buf.Clear();
                        value_out = WeaHelper.HWi32_GetPower(j, k, reading_desc_buf, size);
                        if (reading_desc_buf.Length > 0)
                        {

                            if (!reports.ContainsKey(reading_desc_buf.ToString()))
                                reports.Add(reading_desc_buf.ToString(), value_out.ToString());
                        }
                        reading_desc_buf.Clear();
                        value_out = WeaHelper.HWi32_GetClock(j, k, reading_desc_buf, size);
                        if (reading_desc_buf.Length > 0)
                        {
                            if (!reports.ContainsKey(reading_desc_buf.ToString()))
                                reports.Add(reading_desc_buf.ToString(), value_out.ToString());
                        }
                        reading_desc_buf.Clear();
                        value_out = WeaHelper.HWi32_GetUsage(j, k, reading_desc_buf, size);
                        if (reading_desc_buf.Length > 0)
                        {
                            if (!reports.ContainsKey(reading_desc_buf.ToString()))
                                reports.Add(reading_desc_buf.ToString(), value_out.ToString());
                        }
                        reading_desc_buf.Clear();
                        reading_resol_buf.Clear();
                        value_out = WeaHelper.HWi32_GetOther(j, k, reading_desc_buf, size, reading_resol_buf, size);
                        if (reading_desc_buf.Length > 0)
                        {
                            if (!reports.ContainsKey(reading_desc_buf.ToString()))
                                reports.Add(reading_desc_buf.ToString(), value_out.ToString());
                        }

                    }
                }
                // The dictionary is turned into bytes by FileHelper and encoded as Base64 text. It
                // is then written to report.data in the application's startup folder. Any
                // exception in the export is swallowed.
                byte[] bytes = FileHelper.ChangeObjectToByte(reports);
                string text = Convert.ToBase64String(bytes);

                FileHelper.WriteInfo( Application.StartupPath + "\\report.data", text);
            }
            catch
            {

            }


        }
        /// <summary>
        /// A standalone dump of every reading to the console. It starts the library with 0x40 (64,
        /// the same as the default code) and ends it with HWi32_DeInit. The library must be
        /// initialized again before any other method here reads from it.
        /// </summary>
        public static void Test() {
		    int size = 256;

		    HWi32_Init(0x40);

		    Console.WriteLine("Total Memoy Size = "+(HWi32_GetMemoryTotalSize()).ToString()+" MB");
		    int numsensor = HWi32_GetNumberOfDetectedSensors();

		    double	value_out;
		    StringBuilder sensor_desc_buf = new StringBuilder(size);
		    StringBuilder reading_desc_buf = new StringBuilder(size);
		    StringBuilder reading_resol_buf = new StringBuilder(size);
		    int j,k=0;
            int m = 0;
            Console.Clear();
		    for (j=0;j<numsensor;j++)
		    {
			    // Each device is refreshed before its name and readings are taken, as the library
			    // notes require.
			    HWi32_ReadDataFromSensor(j); 

			    HWi32_GetSensorName(j, sensor_desc_buf, size);

                Console.WriteLine("======== " + sensor_desc_buf + " ========\n");

			    // Every reading type is probed at each of the 512 indexes. Only readings that fill
			    // in a description are printed.
			    for (k=0; k<512; k++)
			    {

				    reading_desc_buf.Clear();
				    value_out = HWi32_GetTemperature(j,k,reading_desc_buf,size);
				    if (reading_desc_buf.Length>0) {
						Console.WriteLine("{0}= {1:N2} C\n", reading_desc_buf.ToString(), value_out);
					}

				    reading_desc_buf.Clear();

				    value_out = HWi32_GetVoltage(j,k,reading_desc_buf,size);
				    if (reading_desc_buf.Length>0){
						Console.WriteLine("{0}= {1:N3} V\n", reading_desc_buf.ToString(), value_out);
					}

				    reading_desc_buf.Clear();
				    value_out = HWi32_GetFan(j,k,reading_desc_buf,size);
				    if (reading_desc_buf.Length>0){
					    Console.WriteLine("{0}= {1:N1} RPM\n", reading_desc_buf.ToString(), value_out);
					}

				    reading_desc_buf.Clear();
				    value_out = HWi32_GetCurrent(j,k,reading_desc_buf,size);
				    if (reading_desc_buf.Length>0){
						Console.WriteLine("{0}= {1:N3} A\n", reading_desc_buf.ToString(), value_out);
					}

				    reading_desc_buf.Clear();
				    value_out = HWi32_GetPower(j,k,reading_desc_buf,size);
				    if (reading_desc_buf.Length>0){
						Console.WriteLine("{0}= {1:N3} W\n", reading_desc_buf.ToString(), value_out);
					}

				    reading_desc_buf.Clear();
				    value_out = HWi32_GetClock(j,k,reading_desc_buf,size);
				    if (reading_desc_buf.Length>0){
						Console.WriteLine("{0}= {1:N2} MHz\n", reading_desc_buf.ToString(), value_out);
					}

				    reading_desc_buf.Clear();
				    value_out = HWi32_GetUsage(j,k,reading_desc_buf,size);
				    if (reading_desc_buf.Length>0){
						Console.WriteLine("{0}= {1:N2}%%\n", reading_desc_buf.ToString(), value_out);
					}

				    reading_desc_buf.Clear(); 
				    reading_resol_buf.Clear();
				    value_out = HWi32_GetOther(j,k,reading_desc_buf,size, reading_resol_buf,size);
				    if (reading_desc_buf.Length>0){
						Console.WriteLine("{0}= {1:N3} %s\n", reading_desc_buf.ToString(), value_out, reading_resol_buf.ToString());
					}

			    }

		    }
            Console.WriteLine("maxj:" + m);
		    // Ends the library session that Test opened.
		    HWi32_DeInit();

		 }

        #endregion

    }
}
