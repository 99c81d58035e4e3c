/*
 * Keeps a shared catalogue of monitored readings, one M_Data per reading name, in the static
 * dataTypeList. IniteDataList fills the catalogue with placeholder entries and AddData extends it
 * with entries bound to a device. Each assignment to Value pushes into a bounded history queue and
 * rebuilds ValueWithUnit, so the shown text follows the last value. SetDataIndex and
 * GetDataFromList find entries by DataName, and CheckSetCpuTempSubName picks which CPUTEMP_b
 * sensor the app config points at. IniteDataList must run, and DevIndexList must be assigned,
 * before the other static helpers are used.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace usb_hid
{
    /// <summary>
    /// DevIndex, SensorIndex and the PropertyChanged event are excluded through field-targeted
    /// NonSerialized. A deserialized item therefore has both indices at 0 and no subscribers.
    /// </summary>
    [Serializable]
    public class M_Data : ICloneable,INotifyPropertyChanged
    {
        public string content { get; set; }
        /// <summary>
        /// History of assigned values, oldest first, capped at queueLen entries by the Value
        /// setter. It is created in the constructor and shared with any Clone.
        /// </summary>
        public Queue<string> DataQueue { get; set; }
        public bool ShowUnit { get; set; }
        [field: NonSerialized]
        public int DevIndex { get; set; }
        [field: NonSerialized]
        public int SensorIndex { get; set; }
        public string DataName { get; set; }
        public string SubName { get; set; }
        public string b_DataName { get; set; }
        public string DisplayName { get; set; }
        public double Rate { get; set; }

        /// <summary>
        /// ResetValueUnit rebuilds this on every Value assignment, so anything set here directly is
        /// overwritten by the next value.
        /// </summary>
        public string ValueWithUnit { get; set; }
        private string _Value;
        public string Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                // Drops the oldest entry before adding, so after the 101st assignment the queue
                // still holds 100 values and the first one is gone.
                if (DataQueue.Count >= queueLen)
                    DataQueue.Dequeue();
                DataQueue.Enqueue(value);
                // Runs after the queue update so ValueWithUnit reflects the new value. For UPSPEED
                // or DOWNDSPEED a non-integer value throws here, after Value and the queue have
                // already changed.
                ResetValueUnit();
            }
        }


        private bool _IsEnabled;
        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set { _IsEnabled = value;
                // Only IsEnabled raises a change notification; assignments to the other properties
                // notify no one.
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("IsEnabled"));
                }
            }
        }
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Device indices recorded by AddData and SetDataIndex, each kept once. Nothing in this
        /// class assigns it, so it must exist before those calls.
        /// </summary>
        public static List<int> DevIndexList;

        [NonSerialized]
        public static ObservableCollection<M_Data> dataTypeList = null;
        public M_Data(string DataName) {
            DataQueue = new Queue<string>();
            this.DataName = DataName;
            DisplayName = Util.GetXmlStr("T_DataType_" + DataName);
            // ShowUnit is still false here, so the queue starts with "00" and the first
            // ValueWithUnit has no unit.
            Value = "00";
            ShowUnit = true;

            // StaticText entries show a localized input prompt instead of a number.
            if (this.DataName == "StaticText")
                Value = Util.GetXmlStr("SysTE_InputText");

            // SubName is still null at this point, so a TIME entry always gets "12:00:00", even if
            // AddData sets a subname afterwards.
            ResetValue();
            Rate = 0.5;
            IsEnabled = true;
        }

        /// <summary>
        /// Keeps Monitor.appConfig.CpuTempSensorSubName if it equals the SubName of an existing
        /// CPUTEMP_b entry. Otherwise it takes the first subname containing SOC or Package, else
        /// the first non-empty one. With no such entries the config is left unchanged.
        /// </summary>
        public static void CheckSetCpuTempSubName()
        {
            foreach(var m in dataTypeList)
            {
                if (m.DataName == "CPUTEMP_b" && !string.IsNullOrEmpty(m.SubName))
                {
                    if (m.SubName == Monitor.appConfig.CpuTempSensorSubName)
                        return;
                }
            }

            //自动设置
            foreach (var m in dataTypeList)
            {
                if (m.DataName == "CPUTEMP_b" && !string.IsNullOrEmpty(m.SubName))
                {
                    if (m.SubName.Contains("SOC") || m.SubName.Contains("Package"))
                    {
                        Monitor.appConfig.CpuTempSensorSubName = m.SubName;
                        return;
                    }
                }
            }

             // Fallback when no subname contains SOC or Package: the first non-empty one in list
             // order wins.
             foreach (var m in dataTypeList)
            {
                if (m.DataName == "CPUTEMP_b" && !string.IsNullOrEmpty(m.SubName))
                {                 
                        Monitor.appConfig.CpuTempSensorSubName = m.SubName;
                        return;
                }
            }
        }

        /// <summary>
        /// Always appends a new entry, even when one with the same name exists; GetDataFromList
        /// then returns the earlier one unless a subname tells them apart.
        /// </summary>
        public static void AddData(string name, int devindex, int sensorindex,string subname=null)
        {
            if (!DevIndexList.Contains(devindex))
                DevIndexList.Add(devindex);

            M_Data mdata = new M_Data(name);
            mdata.DevIndex = devindex;
            mdata.SensorIndex = sensorindex;
            if(subname!=null)
            {
                mdata.SubName = subname;
            }

            dataTypeList.Add(mdata);
        }

        /// <summary>
        /// Updates every entry with this DataName, not just the first. An empty value keeps each
        /// entry's current Value, so only the indices change.
        /// </summary>
        public static void SetDataIndex(string name, int devindex, int sensorindex, string value = "")
        {
            if (!DevIndexList.Contains(devindex))
                DevIndexList.Add(devindex);
            foreach (var m in dataTypeList)
            {
                if (m.DataName == name)
                {
                    m.DevIndex = devindex;
                    m.SensorIndex = sensorindex;
                    if (value != "")
                    {
                        m.Value = value;
                    }
                }
            }
        }

        /// <summary>
        /// With subname null, the first entry with the name matches whatever its SubName is;
        /// otherwise SubName must equal subname exactly. Returns null when nothing matches.
        /// </summary>
        public static M_Data GetDataFromList(string name,string subname=null)
        {
            foreach (var m in dataTypeList)
            {
                if (m.DataName == name)
                {
                    if (subname == null)
                        return m;
                    else if (subname == m.SubName)
                        return m;
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces the whole list, dropping any entries added earlier by AddData. Names that
        /// ResetValue has no case for, such as GPURAMTOTAL and GPUPWR, keep "00".
        /// </summary>
        public static void IniteDataList()
        {
            dataTypeList = new ObservableCollection<M_Data>();
            dataTypeList.Add(new M_Data("StaticText"));

            dataTypeList.Add(new M_Data("CPUTEMP"));
            dataTypeList.Add(new M_Data("CPUCLOCK"));
            dataTypeList.Add(new M_Data("CPULOAD"));
            dataTypeList.Add(new M_Data("CPUPWR"));
            dataTypeList.Add(new M_Data("CPUFAN"));
            dataTypeList.Add(new M_Data("CPUVOLTAGE"));
            dataTypeList.Add(new M_Data("CPUMODEL"));

            dataTypeList.Add(new M_Data("GPUTEMP"));
            dataTypeList.Add(new M_Data("GPUCLOCK"));
            dataTypeList.Add(new M_Data("GPURAMTOTAL"));
            dataTypeList.Add(new M_Data("GPURAMLOAD"));
            dataTypeList.Add(new M_Data("GPURAM"));
            dataTypeList.Add(new M_Data("GPUVALIDRAM"));
            dataTypeList.Add(new M_Data("GPULOAD"));
            dataTypeList.Add(new M_Data("GPUPWR"));
            dataTypeList.Add(new M_Data("GPUFAN"));
            dataTypeList.Add(new M_Data("GPUVOLTAGE"));
            dataTypeList.Add(new M_Data("GPUMODEL"));

            dataTypeList.Add(new M_Data("RAMVALID"));
            dataTypeList.Add(new M_Data("RAMLOAD"));
            dataTypeList.Add(new M_Data("RAM"));
            dataTypeList.Add(new M_Data("RAMMODEL"));

            dataTypeList.Add(new M_Data("DRVLOAD"));
            dataTypeList.Add(new M_Data("HDDTEMP"));

            dataTypeList.Add(new M_Data("UPSPEED"));
            dataTypeList.Add(new M_Data("DOWNDSPEED"));

            dataTypeList.Add(new M_Data("TIME"));
            dataTypeList.Add(new M_Data("DATE"));
            dataTypeList.Add(new M_Data("Volume"));
            dataTypeList.Add(new M_Data("Weather"));
        }

        /// <summary>
        /// Sets a sample figure for each DataName. Each assignment goes through the Value setter,
        /// so it also enters the history queue. Names not listed here keep their current Value.
        /// </summary>
        public void ResetValue()
        {
            if (DataName == "CPUTEMP")
                Value = "88";
            if (DataName == "CPUCLOCK")
                Value = "4800";
            if (DataName == "CPULOAD")
                Value = "100";
            if (DataName == "CPUPWR")
                Value = "200";
            if (DataName == "CPUFAN")
                Value = "1888";
            if (DataName == "CPUVOLTAGE")
                Value = "1.8";
            if (DataName == "CPUMODEL")
                Value = "I9 10900K";

            if (DataName == "GPUTEMP")
                Value = "88";
            if (DataName == "GPUCLOCK")
                Value = "8888";
            if (DataName == "GPURAM")
                Value = "8888";
            if (DataName == "GPURAMLOAD")
                Value = "100";
            if (DataName == "GPUVALIDRAM")
                Value = "8888";
            if (DataName == "GPULOAD")
                Value = "100";
            if (DataName == "GPUFAN")
                Value = "1888";
            if (DataName == "GPUVOLTAGE")
                Value = "1.8";
            if (DataName == "GPUMODEL")
                Value = "RTX3080TI";

            if (DataName == "RAMVALID")
                Value = "8888";
            if (DataName == "RAMLOAD")
                Value = "100";
            if (DataName == "RAM")
                Value = "8888";
            if (DataName == "RAMMODEL")
                Value = "DDR4-16GB";

            if (DataName == "DRVLOAD")
                Value = "100";
            if (DataName == "HDDTEMP")
                Value = "88";

            if (DataName == "UPSPEED" || DataName == "DOWNDSPEED")
                Value = "888";
            // For TIME the sample follows the SubName format; an unrecognised subname leaves Value
            // unchanged.
            if (DataName == "TIME")
                if (string.IsNullOrEmpty(this.SubName) || this.SubName == "h:m:s")
                    Value = "12:00:00";
                else if (this.SubName == "h:m")
                    Value = "12:00";
                else if (this.SubName == "s")
                    Value = "00";

            if (DataName == "DATE")
                Value = "2020-12-12";
            if (DataName == "Weather")
                Value = "晴转多云 20° 东北风";

            if (DataName == "Volume")
                Value = "100";
        }

        /// <summary>
        /// Builds ValueWithUnit from Value plus a suffix chosen by DataName. For example, CPUTEMP
        /// "88" gives "88°" and CPUFAN "1888" gives "1888RPM". With ShowUnit false the bare value
        /// is shown, except for speed entries, which always get a unit.
        /// </summary>
        public void ResetValueUnit()
        {
            string unit = "";
            string shown = Value;
            if (ShowUnit || DataName=="UPSPEED" || DataName== "DOWNDSPEED")
            {
                switch (DataName)
                {
                    case "CPUTEMP":
                    case "GPUTEMP":
                        unit = "°";
                        break;
                    case "CPUCLOCK":
                    case "GPUCLOCK":
                        unit = "MHZ";
                        break;
                    case "CPULOAD":
                    case "GPULOAD":
                    case "GPURAMLOAD":
                    case "RAMLOAD":
                    case "Volume":
                        unit = "%";
                        break;
                    case "CPUPWR":
                    case "GPUPWR":
                        unit = "W";
                        break;
                    case "CPUFAN":
                    case "GPUFAN":
                        unit = "RPM";
                        break;
                    case "CPUVOLTAGE":
                    case "GPUVOLTAGE":
                        unit = "V";
                        break;
                    case "RAM":
                    case "RAMVALID":
                    case "GPURAM":
                    case "GPUVALIDRAM":
                        unit = "M";
                        break;
                    case "UPSPEED":
                    case "DOWNDSPEED":
                        unit = "KB/s";
                        // Speed values must parse as int, or int.Parse throws. Above 1024 KB/s the
                        // shown value is scaled with integer division, e.g. 1536 shows "1MB/s";
                        // exactly 1024 stays "1024KB/s". Value and DataQueue keep the KB figure.
                        if(int.Parse(Value) > 1024)
                        {
                            shown = (int.Parse(Value) / 1024).ToString();
                            unit = "MB/s";
                        }
                        break;
                    default:
                        break;
                }

                // Checked after the switch with Contains, so any name that holds HDDTEMP or
                // DRVLOAD gets ° or %, overriding whatever the switch chose.
                if (DataName.Contains("HDDTEMP"))
                    unit = "°";
                else if (DataName.Contains("DRVLOAD"))
                    unit = "%";
            }

            ValueWithUnit = shown + unit;
        }

        object ICloneable.Clone()
        {
            return this.Clone();
        }
        /// <summary>
        /// Shallow copy: the clone shares DataQueue and the PropertyChanged subscribers with the
        /// original, so values set on either fill the same history.
        /// </summary>
        public M_Data Clone()
        {
            return (M_Data)this.MemberwiseClone();
        }

        /// <summary>
        /// Upper bound on DataQueue length, applied by the Value setter.
        /// </summary>
        static int queueLen = 100;

       }
}
