// Stand-in for Windows Management Instrumentation (System.Management), which this machine lacks,
// and for the USB devices it reports. Only the members that the project uses are here.
// It answers the project's WQL from a plain-text table of the Plug and Play devices present, named
// by the environment variable FENDAZO_WMI_DEVICES: one device a line, its fields separated by tabs:
// DeviceID, Name, Manufacturer, Description, HardwareID (a list separated by ';').
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace System.Management
{
    public class ManagementPath
    {
        public string ClassName { get; private set; }

        internal ManagementPath(string className)
        {
            ClassName = className;
        }
    }

    public class PropertyData
    {
        public string Name { get; private set; }
        public object Value { get; private set; }

        internal PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }
    }

    public class PropertyDataCollection : IEnumerable<PropertyData>
    {
        private readonly List<PropertyData> properties = new List<PropertyData>();

        public PropertyData this[string propertyName]
        {
            // A name that is not present throws InvalidOperationException from First here, whereas
            // System.Management throws ManagementException.
            get { return properties.First(p => string.Equals(p.Name, propertyName, StringComparison.OrdinalIgnoreCase)); }
        }

        internal void Add(string propertyName, object value)
        {
            properties.Add(new PropertyData(propertyName, value));
        }

        public IEnumerator<PropertyData> GetEnumerator()
        {
            return properties.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ManagementBaseObject
    {
        public PropertyDataCollection Properties { get; private set; }
        public ManagementPath ClassPath { get; private set; }

        public object this[string propertyName]
        {
            get { return Properties[propertyName].Value; }
        }

        internal ManagementBaseObject(string className)
        {
            ClassPath = new ManagementPath(className);
            Properties = new PropertyDataCollection();
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(string className) : base(className)
        {
        }

        /// <summary>
        /// The device's relative path, e.g. Win32_PnPEntity.DeviceID="USB\\VID_28A9&amp;PID_0201\\SN1".
        /// </summary>
        internal string RelativePath
        {
            get { return ClassPath.ClassName + ".DeviceID=\"" + ((string)this["DeviceID"]).Replace(@"\", @"\\") + "\""; }
        }

        /// <summary>
        /// Reads the table of present devices; no table, no devices.
        /// </summary>
        internal static List<ManagementObject> PresentDevices()
        {
            List<ManagementObject> devices = new List<ManagementObject>();
            string table = Environment.GetEnvironmentVariable("FENDAZO_WMI_DEVICES");
            if (string.IsNullOrEmpty(table) || !File.Exists(table))
            {
                return devices;
            }

            foreach (string line in File.ReadAllLines(table))
            {
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                string[] fields = line.Split('\t');
                ManagementObject device = new ManagementObject("Win32_PnPEntity");
                device.Properties.Add("DeviceID", fields[0]);
                device.Properties.Add("PNPDeviceID", fields[0]);
                device.Properties.Add("Name", fields.Length > 1 ? fields[1] : null);
                device.Properties.Add("Manufacturer", fields.Length > 2 ? fields[2] : null);
                device.Properties.Add("Description", fields.Length > 3 ? fields[3] : null);
                device.Properties.Add("HardwareID", fields.Length > 4 ? fields[4].Split(';') : null);
                devices.Add(device);
            }
            return devices;
        }
    }

    public class ManagementObjectCollection : List<ManagementObject>, IDisposable
    {
        /// <summary>
        /// Does nothing here, whereas System.Management releases the WMI objects the collection
        /// holds.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class ConnectionOptions
    {
        public bool EnablePrivileges { get; set; }
    }

    public class ManagementScope
    {
        public ConnectionOptions Options { get; private set; }

        /// <summary>
        /// The path is ignored here, unlike System.Management, which uses it as the WMI namespace
        /// to connect to; every query reads the same device table.
        /// </summary>
        public ManagementScope(string path)
        {
            Options = new ConnectionOptions();
        }
    }

    public class ObjectQuery
    {
        public string QueryString { get; private set; }

        public ObjectQuery(string queryString)
        {
            QueryString = queryString;
        }
    }

    /// <summary>
    /// Evaluates SELECT * FROM Win32_PnPEntity [WHERE DeviceID = '...'] and
    /// SELECT * FROM Win32_USBControllerDevice against the table.
    /// </summary>
    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string queryString;

        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
        }

        /// <summary>
        /// The scope is ignored here as well, whereas System.Management runs the query in that
        /// namespace.
        /// </summary>
        public ManagementObjectSearcher(string scope, string queryString) : this(queryString)
        {
        }

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query) : this(query.QueryString)
        {
        }

        public ManagementObjectCollection Get()
        {
            Match query = Regex.Match(queryString,
                @"^\s*SELECT\s+\*\s+FROM\s+(Win32_PnPEntity|Win32_USBControllerDevice)(\s+WHERE\s+DeviceID\s*=\s*'((?:[^'\\]|\\.)*)')?\s*$",
                RegexOptions.IgnoreCase);
            if (!query.Success)
            {
                // Any other WQL throws here, unlike System.Management, which hands the query to
                // WMI to evaluate.
                throw new NotSupportedException("Invalid query: " + queryString);
            }
            bool controllerDevices = query.Groups[1].Value.Equals("Win32_USBControllerDevice", StringComparison.OrdinalIgnoreCase);
            string deviceId = query.Groups[2].Success ? Regex.Replace(query.Groups[3].Value, @"\\(.)", "$1") : null;

            ManagementObjectCollection result = new ManagementObjectCollection();
            foreach (ManagementObject device in ManagementObject.PresentDevices())
            {
                string id = (string)device["DeviceID"];
                if (deviceId != null && !id.Equals(deviceId, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                if (!controllerDevices)
                {
                    result.Add(device);
                }
                else if (id.StartsWith(@"USB\", StringComparison.OrdinalIgnoreCase))
                {
                    // Each link carries only Dependent, with no Antecedent naming the USB
                    // controller, unlike WMI's Win32_USBControllerDevice.
                    ManagementObject link = new ManagementObject("Win32_USBControllerDevice");
                    link.Properties.Add("Dependent", @"\\" + Environment.MachineName + @"\root\cimv2:" + device.RelativePath);
                    result.Add(link);
                }
            }
            return result;
        }

        public void Dispose()
        {
        }
    }

    public class EventArrivedEventArgs : EventArgs
    {
        public ManagementBaseObject NewEvent { get; private set; }

        internal EventArrivedEventArgs(ManagementBaseObject newEvent)
        {
            NewEvent = newEvent;
        }
    }

    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    /// <summary>
    /// From Start to Stop, re-reads the table every WITHIN seconds on its own thread and raises
    /// __InstanceCreationEvent or __InstanceDeletionEvent for each device added or removed whose
    /// relative path is LIKE the query's TargetInstance.__RELPATH pattern.
    /// </summary>
    public class ManagementEventWatcher : IDisposable
    {
        private readonly string queryString;
        private ManualResetEvent stopped;
        private Thread poller;

        public event EventArrivedEventHandler EventArrived;

        public ManagementEventWatcher(string query)
        {
            queryString = query;
        }

        public void Start()
        {
            Match within = Regex.Match(queryString, @"\bWITHIN\s+([0-9.]+)", RegexOptions.IgnoreCase);
            TimeSpan interval = TimeSpan.FromSeconds(within.Success ? double.Parse(within.Groups[1].Value, Globalization.CultureInfo.InvariantCulture) : 1);
            Match like = Regex.Match(queryString, @"TargetInstance\.__RELPATH\s+LIKE\s+'([^']*)'", RegexOptions.IgnoreCase);
            Regex relativePath = new Regex("^" + Regex.Escape(like.Success ? like.Groups[1].Value : "%").Replace("%", ".*").Replace("_", ".") + "$",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);

            Func<Dictionary<string, ManagementObject>> read = () => ManagementObject.PresentDevices()
                .Where(d => relativePath.IsMatch(d.RelativePath))
                .GroupBy(d => (string)d["DeviceID"], StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);

            Dictionary<string, ManagementObject> present = read();
            stopped = new ManualResetEvent(false);
            poller = new Thread(() =>
            {
                while (!stopped.WaitOne(interval))
                {
                    Dictionary<string, ManagementObject> now = read();
                    foreach (KeyValuePair<string, ManagementObject> device in now.Where(d => !present.ContainsKey(d.Key)))
                    {
                        Raise("__InstanceCreationEvent", device.Value);
                    }
                    foreach (KeyValuePair<string, ManagementObject> device in present.Where(d => !now.ContainsKey(d.Key)))
                    {
                        Raise("__InstanceDeletionEvent", device.Value);
                    }
                    present = now;
                }
            });
            poller.IsBackground = true;
            poller.Start();
        }

        public void Stop()
        {
            if (poller != null)
            {
                stopped.Set();
                if (poller != Thread.CurrentThread)
                {
                    poller.Join();
                }
                poller = null;
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private void Raise(string eventClass, ManagementObject targetInstance)
        {
            ManagementBaseObject newEvent = new ManagementBaseObject(eventClass);
            newEvent.Properties.Add("TargetInstance", targetInstance);
            EventArrivedEventHandler handler = EventArrived;
            if (handler != null && !stopped.WaitOne(0))
            {
                handler(this, new EventArrivedEventArgs(newEvent));
            }
        }
    }
}
