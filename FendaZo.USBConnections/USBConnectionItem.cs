/*
 * Defines the enums that classify a discovered device and the USBConnectionItem record that
 * USBDiscovery fills in for each match. Members tagged with StringValue carry display text that
 * StringEnum.GetStringValue reads. USBDevices values double as the product IDs that discovery
 * parses and casts, so adding a member makes that product ID discoverable.
 */
using System;

namespace FendaZo.USBConnections
{
    /// <summary>
    /// USBDiscovery marks a matched device as USB, then switches it to Serial when the device name
    /// contains a COM port.
    /// </summary>
    public enum USBConnectionType
    {
        Serial,
        USB,
    }

    /// <summary>
    /// SearchPID accepts a product ID only if it equals one of these values, NONE's 0x202 included;
    /// the discovered ID is then cast straight to this enum.
    /// </summary>
    public enum USBDevices
    {
        [StringValue("LMI")]
        LMI = 0x100,
        [StringValue("PUT")]
        PUT = 0xADC,
        [StringValue("Pioneer MDR")]
        PioneerMDR = 0x200,
        [StringValue("Premier MDR")]
        PremierMDR = 0x201,
        [StringValue("")]
        NONE = 0x202,
    }

    public enum USBDeviceFamilies
    {
        [StringValue("N/A")]
        NONE = 0,
        [StringValue("Pioneer")]
        Pioneer,
        [StringValue("LMI")]
        LMI,
    }

    public enum USBDeviceType
    {
        [StringValue("N/A")]
        LMI = 0,
        [StringValue("Pioneer")]
        PioneerMDR,
    }


    public enum USBManufacturerNames
    {
        [StringValue("FendaZo")]
        FendaZo,
        [StringValue("Daldania")]
        Daldania,
    }

    /// <summary>
    /// A plain mutable holder: each property just reads or writes its backing field with no checks,
    /// so the string properties stay null until they are assigned.
    /// </summary>
    public class USBConnectionItem
    {
        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public String Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Gets the name of the USB device manufacturer.
        /// </summary>
        /// <value>The name of the USB device manufacturer.</value>
        public USBManufacturerNames ManufacturerName
        {
            get { return manufacturerName; }
            set { manufacturerName = value; }
        }

        /// <summary>
        /// Gets the name of the connection.
        /// </summary>
        /// <value>The name of the connection.</value>
        public String ConnectionName
        {
            get { return connectionName; }
            set { connectionName = value; }
        }

        public USBConnectionType Type
        {
            get { return type; }
            set { type = value; }
        }

        public USBDevices Device
        {
            get { return device; }
            set { device = value; }
        }

        public String SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }

        public int Version
        {
            get { return version; }
            set { version = value; }
        }

        public USBDeviceFamilies Family
        {
            get { return family; }
            set { family = value; }
        }

        /// <summary>
        /// Builds "display text : serial" from Device's StringValue text through
        /// StringEnum.GetStringValue. For example, a Device of (USBDevices)0x999 with serial 12345
        /// has no enum member and yields "Unknown : 12345", while NONE's empty text yields " :
        /// 12345".
        /// </summary>
        public override string ToString()
        {
            switch (Device)
            {
                default:
                    return StringEnum.GetStringValue(Device) + " : " + SerialNumber;
            }
        }

        // local variables...
        private USBConnectionType type;
        private String connectionName;
        private USBManufacturerNames manufacturerName;
        private String description;
        private String serialNumber;

        private USBDevices device;      // indicates the USB device type (PRODUC_ID)
        private int version;
        private USBDeviceFamilies family;       // indicates the USB device family type, to be defined as new devices become
        // identified.

        // ---------------------------------------------------//
        private USBDeviceType DeviceType;
        
    }

}
