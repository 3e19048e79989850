using FendaZo;

namespace AlphaComm
{
    /// <summary>
    /// An Alpha instrument present on USB, as USBDeviceManager finds it.
    /// </summary>
    public class AlphaUSBDevice
    {
        public AlphaUSBDeviceModels DeviceModel { get; private set; }
        public AlphaUSBDeviceTypes DeviceType { get; private set; }
        /// <summary>
        /// The serial number from the DeviceID, underscores turned into spaces.
        /// </summary>
        public string Name { get; private set; }
        public int InterfaceNumber { get; private set; }
        /// <summary>
        /// The device interface path, built by USBDeviceManager.DeviceIDToPathname.
        /// </summary>
        public string DevicePath { get; private set; }
        public USBManufacturerNames DeviceManufacturer { get; private set; }

        public AlphaUSBDevice(AlphaUSBDeviceModels model, AlphaUSBDeviceTypes type, string name, int interfaceNumber, string devicePath, USBManufacturerNames manufacturer)
        {
            DeviceModel = model;
            DeviceType = type;
            Name = name;
            InterfaceNumber = interfaceNumber;
            DevicePath = devicePath;
            DeviceManufacturer = manufacturer;
        }
    }
}
