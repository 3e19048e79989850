/*
 * Keeps a list of AlphaUSBDevice objects for attached devices whose PnP IDs contain VID_28A9, and
 * raises events as they come and go. Open fills the list once through a WMI query of
 * Win32_USBControllerDevice, then starts a WMI event watcher. That watcher's creation and deletion
 * events add or remove entries and fire DeviceInserted or DeviceRemoved. Both paths build devices
 * through CreateAlphaDevice, which looks up the Win32_PnPEntity, parses vendor and product IDs
 * from its DeviceID and maps the product ID onto the model and type enums. Close stops the watcher
 * and empties the list; the GetDevice and GetDevices methods filter that list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Management;
using System.Text;
using AlphaComm;

namespace FendaZo
{
    public enum USBDeviceFamilies
    {
        [WinUSBStringValue("N/A")]
        NONE = 0,
        [WinUSBStringValue("Pioneer")]
        Pioneer = 0x0200,
        [WinUSBStringValue("Daldania")]
        Daldania = 0x0100,
        [WinUSBStringValue("Premier")]
        Premier = 0x0300
    }

    /// <summary>
    /// Member values are compared with the hexadecimal product ID parsed in CreateAlphaDevice; a
    /// PID_0201 device, for example, becomes PIONEER_MDR, and an ID with no matching member leaves
    /// NONE.
    /// </summary>
    public enum AlphaUSBDeviceModels
    {
        [WinUSBStringValue("N/A")]
        NONE = 0x0000,
        [WinUSBStringValue("Bootloader")]
        Bootloader = 0x0002,
        [WinUSBStringValue("LMI")]
        LMI = 0x0100,
        [WinUSBStringValue("LMI")]
        LMIV2 = 0x0101,
        [WinUSBStringValue("PUT")]
        PUT = 0x115C,
        [WinUSBStringValue("Pioneer MDR")]
        PIONEER_MDR = 0x0201,
        [WinUSBStringValue("Premier MDR")]
        PREMIER_MDR = 0x0301,

    }

    /// <summary>
    /// Matched against the same product ID as the models, so a PID_0101 device gets model LMIV2 and
    /// type LMIV2; IDs with no member here stay NONE.
    /// </summary>
    public enum AlphaUSBDeviceTypes
    {
        [WinUSBStringValue("N/A")]
        NONE = 0x0000,
        [WinUSBStringValue("LMI")]
        LMIV2 = 0x0101,
        [WinUSBStringValue("PUT")]
        PUT = 0x115C,
        [WinUSBStringValue("MDR2000")]
        PIONEER_MDR = 0x0201
    }

    /// <summary>
    /// Member names must equal the device's WMI Manufacturer string with its spaces removed,
    /// because CreateAlphaDevice resolves it with Enum.Parse; a string that matches no name makes
    /// that device's creation fail.
    /// </summary>
    public enum USBManufacturerNames
    {
        [WinUSBStringValue("FendaZo")]
        FendaZo = 0,
        [WinUSBStringValue("Daldania")]
        Daldania = 1
    }





    public class USBDeviceManager
    {

        /// <summary>
        /// Signature for DeviceInserted and DeviceRemoved; the second argument is the device that
        /// was just added to or taken from the list.
        /// </summary>
        public delegate void USBDeviceEventHandler(object sender, AlphaUSBDevice device);

        // Class Variables



        Guid AlphaDeviceGuid = new Guid("{d2484c7d-fbd2-428b-bd3e-ea179549a694}");
        /// <summary>
        /// Shared list filled by FindDevices and then updated by the watcher callbacks; the Devices
        /// property hands out this same list object.
        /// </summary>
        List<AlphaUSBDevice> AlphaUsbDevices = new List<AlphaUSBDevice>();
        /// <summary>
        /// Guards Open and Close so the initial scan and the watcher start happen once per open
        /// cycle.
        /// </summary>
        bool isOpen = false;
        /// <summary>
        /// Null while closed; set by StartDeviceWatcher, then stopped, disposed and cleared by
        /// StopDeviceWatcher.
        /// </summary>
        ManagementEventWatcher deviceWatcher = null;


        // Class Properties
        public List<AlphaUSBDevice> Devices
        {
            get { return AlphaUsbDevices; }
        }
        // Class Events

        public event USBDeviceEventHandler DeviceInserted;
        public event USBDeviceEventHandler DeviceRemoved;

        // Class Methods
        public USBDeviceManager()
        {
            isOpen = false;
        }

        /// <summary>
        /// Get a list of AlphaUSB devices with the specified name
        /// </summary>
        /// <param name="name">The name of the AlphaUSB device</param>
        /// <returns>A list of AlphaUSBDevices</returns>
        public List<AlphaUSBDevice> GetDevice(string name)
        {
            // Uses an exact, case-sensitive comparison with each device's Name and returns an
            // empty list when nothing matches.
            return AlphaUsbDevices.FindAll(d => { return d.Name == name; });
        }
        /// <summary>
        /// Retrieve a list of AlphaDeviceModels with the specified model type.
        /// </summary>
        /// <param name="deviceModel">The type of AlphaDevice to return</param>
        /// <returns>A List of AlphaUSBDevices</returns>
        public List<AlphaUSBDevice> GetDevices(AlphaUSBDeviceModels deviceModel)
        {
            List<AlphaUSBDevice> list = new List<AlphaUSBDevice>();

            foreach (AlphaUSBDevice device in AlphaUsbDevices)
            {
                if (device.DeviceModel == deviceModel)
                {
                    list.Add(device);
                }
            }

            return list;
        }
        public List<AlphaUSBDevice> GetDevices(AlphaUSBDeviceModels deviceModel,USBManufacturerNames manufacturer)
        {
            List<AlphaUSBDevice> list = new List<AlphaUSBDevice>();

            foreach (AlphaUSBDevice device in AlphaUsbDevices)
            {
                // A device is included only when both the model and the manufacturer match.
                if (device.DeviceModel == deviceModel && device.DeviceManufacturer == manufacturer)
                {

                    list.Add(device);

                }
            }

            return list;
        }
        public List<AlphaUSBDevice> GetDevices(USBManufacturerNames manufacturer)
        {
            List<AlphaUSBDevice> list = new List<AlphaUSBDevice>();

            foreach (AlphaUSBDevice device in AlphaUsbDevices)
            {
                if (device.DeviceManufacturer == manufacturer)
                {
                    list.Add(device);
                }
            }

            return list;
        }
        /// <summary>
        /// Open the on-line search for LanmeVex devices
        /// </summary>
        /// <returns></returns>
        public bool Open()
        {
            // A second Open while already open does nothing and still returns true. The scan runs
            // before the watcher starts, so the list already holds attached devices when change
            // events begin arriving.
            if (!isOpen)
            {
                FindDevices();
                StartDeviceWatcher();
                isOpen = true;
            }

            return true;
        }
        /// <summary>
        /// Close the searching for LanmeVex devices
        /// </summary>
        public void Close()
        {
            if (isOpen)
            {
                StopDeviceWatcher();

            }
            // The list is cleared even when the manager was not open, so a later Open starts from
            // an empty list before its scan.
            AlphaUsbDevices.Clear();
            isOpen = false;
        }
        void DeviceEvent(object sender, EventArrivedEventArgs e)
        {
            // The watcher query also reports modification events; only creation and deletion are
            // acted on, and any other class name falls through the switch.
            switch (e.NewEvent.ClassPath.ClassName)
            {
                case "__InstanceCreationEvent":
                    DeviceCreated((ManagementBaseObject)e.NewEvent["TargetInstance"]);
                    break;
                case "__InstanceDeletionEvent":
                    DeviceDeleted((ManagementBaseObject)e.NewEvent["TargetInstance"]);
                    break;
            }
        }
        void DeviceCreated(ManagementBaseObject instance)
        {
            // Only IDs on the USB bus with this vendor ID are handled. CreateAlphaDevice receives
            // the raw DeviceID, which has no '=' in it, so it is quoted and escaped there.
            if (instance.Properties["DeviceID"].Value.ToString().Contains(@"USB\VID_28A9"))
            {
                string msg = "Alpha Device: [" + instance.Properties["Name"].Value.ToString() + "] Inserted";
                AlphaUSBDevice ad = CreateAlphaDevice(instance.Properties["DeviceID"].Value.ToString());
                // A null result means the lookup or parsing failed; then nothing is added and no
                // event fires.
                if (ad != null)
                {
                    AlphaUsbDevices.Add(ad); 
                    if(DeviceInserted != null)
                    {
                        DeviceInserted(this, ad);
                    }
                }
               
                
            }
        }
        void DeviceDeleted(ManagementBaseObject instance)
        {
            string deviceID = instance.Properties["DeviceID"].Value.ToString();
            if (deviceID.Contains(@"USB\VID_28A9"))
            {
                string msg2 = "Alpha Device: [" + instance.Properties["Name"].Value.ToString() + "] Removed";

                // For an ID such as USB\VID_28A9&PID_0201\AB_12, the third segment AB_12 becomes
                // "AB 12". This is the same underscore-to-space change CreateAlphaDevice applies
                // to the serial number.
                string[] tmp = deviceID.Split('\\');
                string name = tmp[2].Replace('_', ' ');
                // Matches are captured before RemoveDevice runs, so the removed object is still
                // available to pass to DeviceRemoved.
                List<AlphaUSBDevice> devices = AlphaUsbDevices.FindAll(d => { return d.Name == name; });
                RemoveDevice(name);
                if (DeviceRemoved != null)
                {
                    // Only the first matching device is reported, in step with RemoveDevice, which
                    // removes just one entry.
                    foreach (AlphaUSBDevice dev in devices)
                    {
                        if (dev.Name == name)
                        {
                            DeviceRemoved(this, dev);
                            break;
                        }
                    }
                }
                
            }

        }
        void RemoveDevice(string name)
        {
            // Returning right after Remove ends the enumeration before the changed list would be
            // iterated again; at most one entry with the name is removed.
            foreach (AlphaUSBDevice d in AlphaUsbDevices)
            {
                if (d.Name == name)
                {
                    AlphaUsbDevices.Remove(d);
                    return;
                }
            }
        }
        void StartDeviceWatcher()
        {
            // WITHIN 1 makes WMI poll for changes every second. __InstanceOperationEvent covers
            // creation, deletion and modification, and the LIKE filter keeps only entities whose
            // relative path holds VID_28A9.
            string QueryString = "SELECT * FROM __InstanceOperationEvent WITHIN 1 WHERE TargetInstance ISA 'Win32_PnPEntity' AND TargetInstance.__RELPATH LIKE '%DeviceId=%VID_28A9%'";

            deviceWatcher = new ManagementEventWatcher(QueryString);

            // EventArrived is raised on a thread owned by the watcher, so DeviceEvent, the list
            // changes and both public events run there rather than on the thread that called Open.
            deviceWatcher.EventArrived +=
                new EventArrivedEventHandler(DeviceEvent);

            // Start listening for events
            try
            {
                // A failure to start is swallowed: Open still reports true, and deviceWatcher
                // stays assigned, so Close will still stop and dispose it.
                deviceWatcher.Start();

            }
            catch (Exception)
            { }
        }
        void StopDeviceWatcher()
        {
            if (deviceWatcher != null)
            {
                // Events stop before the handler is detached and the watcher released. Setting the
                // field to null afterwards makes a repeated call skip this block.
                deviceWatcher.Stop();
                deviceWatcher.EventArrived -= new EventArrivedEventHandler(DeviceEvent);
                deviceWatcher.Dispose();
            }
            deviceWatcher = null;

        }

        /// <summary>
        /// Search for all LanmeVex devices
        /// </summary>
        protected void FindDevices()
        {
            // Bind to local machine
            ManagementScope scope = new ManagementScope(@"root\CIMV2");
            scope.Options.EnablePrivileges = true;

            // Each Win32_USBControllerDevice instance links a controller to a device; its
            // Dependent property is the device's WMI object path, which carries the DeviceID.
            string query = @"Select * From Win32_USBControllerDevice";

            ObjectQuery _query = new ObjectQuery(query);

            // Execute the query
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, _query);

            foreach (ManagementObject devobj in searcher.Get())
            {
                string name = devobj["Dependent"].ToString();

                // The whole Dependent path is passed on; CreateAlphaDevice takes the quoted
                // DeviceID that follows its '='.
                if (devobj["Dependent"].ToString().Contains("VID_28A9"))
                {

                    AlphaUSBDevice d = CreateAlphaDevice(name);
                    if (d != null)
                    {
                        AlphaUsbDevices.Add(d);
                    }
                }
            }
        }
        AlphaUSBDevice CreateAlphaDevice(string strDeviceName)
        {
            // A Dependent path ending in DeviceID="USB\\VID_28A9&PID_0201\\AB" gives, after quote
            // replacement and splitting on '=', the already escaped literal
            // 'USB\\VID_28A9&PID_0201\\AB' in split[1].
            string singleQuoted = strDeviceName.Replace(@"""", "'");

            string[] split = singleQuoted.Split('=');

            if (split.Length == 1)
            {
                // A raw DeviceID with no '=' is turned into a WQL string literal: backslashes
                // doubled, single quotes escaped, then the whole value wrapped in single quotes.
                strDeviceName = "'" + split[0].Replace(@"\", @"\\").Replace("'", @"\'") + "'";
            }
            else
            {
                strDeviceName = split[1];
            }


            //Create the target query.
            AlphaUSBDevice d = null;
            string query = @"Select * From Win32_PnPEntity Where DeviceID =" + strDeviceName;
            // Any exception while querying or parsing, including an unmatched manufacturer name,
            // ends the loop and returns whatever d holds, which is null if no entity had been
            // fully parsed.
            try
            {

                // Create a management object searcher, with the target
                // query, which was built as explained above.
                ManagementObjectSearcher mos = new ManagementObjectSearcher(query);

                // Go through the management objects in the collection.
                foreach (ManagementObject mo in mos.Get())
                {

                    // Dumps the meta data about the properties in this management object.
                    DumpPropertyData(mo.Properties);

                    // Pickup some properties as needed.
                    string DeviceID = mo["DeviceID"].ToString();
                    // The DeviceID has three backslash-separated parts: the bus,
                    // VID_xxxx&PID_xxxx, and the instance ID that becomes the serial number.
                    string[] ary = DeviceID.Split('\\');
                    string[] usbIDParts = ary[1].Split('&');
                    string serialSegment = ary[2];
                    string serialNumber = serialSegment.Trim(new char[] { '{', '}' });

                    //Strip off the '{' '}' brackets to get our SN, and remove underscores.
                    serialNumber = serialNumber.Replace('_', ' ');

                    string devicePath = DeviceIDToPathname(DeviceID);

                    // Everything up to and including the first '_' is dropped: VID_28A9 gives 28A9
                    // and PID_0201 gives 0201. These are then parsed as hex, so pid is 0x0201
                    // (513).
                    string vendorID = usbIDParts[0].Remove(0,usbIDParts[0].IndexOf('_') +1);
                    string productID = usbIDParts[1].Remove(0,usbIDParts[1].IndexOf('_') +1);

            
                    int vid = 0;
                    int pid = 0;
                    // If a part is not valid hex, TryParse leaves 0, which matches the NONE
                    // members below.
                    int.TryParse(vendorID, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out vid);
                    int.TryParse(productID, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out pid);

                    string manName = mo["Manufacturer"].ToString().Replace(" ","");

                    USBManufacturerNames manufacturer = (USBManufacturerNames)Enum.Parse(typeof(USBManufacturerNames),manName);

                    AlphaUSBDeviceModels model = AlphaUSBDeviceModels.NONE;
                    AlphaUSBDeviceTypes type = AlphaUSBDeviceTypes.NONE;

                    // The first member whose numeric value equals pid wins; with no match, model
                    // stays NONE.
                    foreach (AlphaUSBDeviceModels m in Enum.GetValues(typeof(AlphaUSBDeviceModels)))
                    {
                        if ((int)m == pid)
                        {
                            model = m;
                            break;
                        }
                    }

                    foreach (AlphaUSBDeviceTypes t in Enum.GetValues(typeof(AlphaUSBDeviceTypes)))
                    {
                        if ((int)t == pid)
                        {
                            type = t;
                            break;
                        }
                    }

                    // If the query returns several entities, each one overwrites d and the last
                    // one is returned.
                    d = new AlphaUSBDevice(model, type, serialNumber, 1, devicePath,  manufacturer);


                }
            }
            catch(Exception)
            {}

            return d;
        }
        /// <summary>
        /// For USB\VID_28A9&amp;PID_0201\AB this returns \\?\USB#VID_28A9&amp;PID_0201#AB#{guid}.
        /// Guid.ToString() gives no braces, so they are appended here.
        /// </summary>
        string DeviceIDToPathname(string deviceId)
        {
            StringBuilder builder = new StringBuilder();

            builder.Append(@"\\?\");
            builder.Append(deviceId.Replace(@"\", @"#"));
            builder.Append("#{");
            builder.Append(AlphaDeviceGuid.ToString());
            builder.Append("}");

            return builder.ToString();
        }
        void DumpPropertyData(PropertyDataCollection coll)
        {
            foreach (PropertyData data in coll)
            {

                // Each property is read inside its own try, so one unreadable value does not stop
                // the loop over the rest.
                try
                {
                   
                    string msg = data.Name + " = ";

                    if (data.Value != null)
                    {
                        msg += data.Value.ToString();
                    }
                }
                catch
                {
            
                }
            }
        }
    }
}
