/*
 * Finds connected devices that have a fixed vendor ID by querying WMI for Plug and Play entities
 * and turning each match into a USBConnectionItem. Every public FindAllDevices overload runs a
 * fresh SearchForDevices scan, then filters that list in place by device, manufacturer or both.
 * SearchForDevices parses the vendor and product IDs out of the PNPDeviceID and keeps only entries
 * whose product ID is a USBDevices value, as checked by SearchPID. For those entries it reads the
 * port name, manufacturer, revision and serial number. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

using System.IO.Ports;
using System.Globalization;


namespace FendaZo.USBConnections
{
    public class USBDiscovery
    {
        /// <summary>
        /// Only entities whose parsed hex vendor ID equals this value are reported.
        /// </summary>
        private const int VID = 0x28E9;

        // callable function
        // returns list of all connected devices of selected device type
        public List<USBConnectionItem> FindAllDevices(USBDevices device)
        {
            List<USBConnectionItem> list = new List<USBConnectionItem>();

            list.AddRange(SearchForDevices());

            // remove unselected devices...
            for (int i = 0; i < list.Count; ++i)
            {
                USBConnectionItem item = list[i];

                if ( item.Device != device)
                {
                    list.Remove(item);
                    // Remove shifts later items down one slot, so stepping back makes the loop's
                    // ++i revisit the same index. For example, with [A,B,C], removing B at i=1
                    // moves C to index 1, and i goes 0 then 1, so C is checked next.
                    --i;
                    continue;
                }
            }// for


            return list;
        }

        // callable function
        // returns list of all connected devices with selected device type & manufacturer name
        public List<USBConnectionItem> FindAllDevices(USBDevices device, USBManufacturerNames manufacturer)
        {
            List<USBConnectionItem> list = new List<USBConnectionItem>();

            list.AddRange(SearchForDevices());

            for (int i = 0; i < list.Count; ++i)
            {
                USBConnectionItem item = list[i];

                // An item survives only if both the device and the manufacturer match.
                if (item.Device != device || item.ManufacturerName != manufacturer)
                {
                    list.Remove(item);
                    --i;    // step back...
                    continue;
                }
            }// for

            return list;
        }

        // callable function
        // returns list of all connected devices with selected manufacturer name
        public List<USBConnectionItem> FindAllDevices(USBManufacturerNames manufacturer)
        {
            List<USBConnectionItem> list = new List<USBConnectionItem>();

            // search for devices...
            list.AddRange(SearchForDevices());

            for (int i = 0; i < list.Count; ++i)
            {
                USBConnectionItem item = list[i];

                // compare manufacturer name...
                if (item.ManufacturerName != manufacturer)
                {
                    list.Remove(item);
                    --i;    // step back...
                    continue;
                }
            }// for

            return list;
        }

        /// <summary>
        /// Returns an empty or partial list rather than throwing, because any exception inside the
        /// scan ends it and leaves only the entries added so far.
        /// </summary>
        private List<USBConnectionItem> SearchForDevices()
        {
            List<USBConnectionItem> connections = new List<USBConnectionItem>();

            try
            {
                // The query covers every Plug and Play entity, not just USB ones, so non-USB IDs
                // are filtered out by the parsing below.
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_PnPEntity"))
                using (ManagementObjectCollection devices = searcher.Get())
                foreach (ManagementObject device in devices)
                {
                    USBConnectionItem conn = new USBConnectionItem();
                    conn.Type = USBConnectionType.Serial;

                    // For example, "USB\VID_28E9&PID_0100\12345" splits into
                    // ["USB","VID_28E9&PID_0100","12345"], and the middle part splits into
                    // ["VID_28E9","PID_0100"].
                    string[] pnpId = device["PNPDeviceID"].ToString().Split(new char[] { '\\' });
                    string[] vendor = pnpId[1].Split(new char[] { '&' });

                    // it's a usb device
                    if (vendor.Length > 1 && pnpId.Length > 2)
                    {
                        string vendorID = vendor[0];
                        string productID = vendor[1];
                        if (vendorID.Contains("VID_"))
                        {
                            // Drops everything through the first underscore, so "VID_28E9" becomes
                            // "28E9" and "PID_0100" becomes "0100". Text that fails to parse as
                            // hex leaves the ID at 0, and such an entry is then rejected.
                            vendorID = vendorID.Remove(0, vendorID.IndexOf('_') + 1);
                            productID = productID.Remove(0, productID.IndexOf('_') +1);

                            int vid = 0;
                            int pid = 0;

                            int.TryParse(vendorID, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out vid);
                            int.TryParse(productID, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out pid);

                            if (vid == VID && SearchPID(pid))
                            {
                                conn.Type = USBConnectionType.USB;

                                conn.Description = device["Description"].ToString();

                                conn.ConnectionName = device["Name"].ToString();
                                // For example, "USB Serial Device (COM3)" is cut at "COM" to
                                // "COM3)", and trimming the closing parenthesis leaves "COM3".
                                if (conn.ConnectionName.Contains("COM"))
                                {
                                    conn.ConnectionName = conn.ConnectionName.Remove(0, conn.ConnectionName.IndexOf("COM"));
                                    conn.ConnectionName = conn.ConnectionName.TrimEnd(')');
                                    conn.Type = USBConnectionType.Serial;
                                }// if

                                // Manufacturer text must match an enum member once spaces are
                                // removed; an entry with any other text, such as a composite
                                // parent node, is skipped and the scan goes on.
                                USBManufacturerNames manufacturerName;
                                if (!Enum.TryParse(device["Manufacturer"].ToString().Replace(" ", ""), out manufacturerName))
                                {
                                    continue;
                                }
                                conn.ManufacturerName = manufacturerName;


                                string revision = "";
                                // Revision parsing is best effort: any exception here is
                                // swallowed, Version stays 0, and the device is still added.
                                try
                                {
                                    if (device["HardwareID"] == null)
                                    {
                                        revision = device["HardwareID"].ToString();
                                        if (revision.Contains("REV_"))
                                        {
                                            revision = revision.Remove(0, revision.IndexOf("REV_") + 4);
                                        }// if
                                    }
                                    else
                                    {
                                        // HardwareID holds several strings; the first one that
                                        // contains "REV_" supplies the revision.
                                        string[] strs = ((string[])device["HardwareID"]);
                                        foreach (string str in strs)
                                        {
                                            if (str.Contains("REV_"))
                                            {
                                                // Keeps the text after "REV_", e.g.
                                                // "USB\VID_28E9&PID_0100&REV_0102" gives "0102".
                                                revision = str.Remove(0, str.IndexOf("REV_") + 4);
                                                break;
                                            }// if
                                        }// foreach
                                    }// else

                                    int revisionNumber = 0;
                                    int.TryParse(revision, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out revisionNumber);
                                    // Only the low byte is kept, so revision 0x0102 gives Version
                                    // 2.
                                    conn.Version = revisionNumber & 0xFF;
                                }
                                catch (Exception) { }



                                // The cast is always to a defined member, because SearchPID
                                // already confirmed that pid is one.
                                conn.Device = (USBDevices)pid;
                                // The last segment of the PNPDeviceID is used as the serial
                                // number, e.g. "12345".
                                conn.SerialNumber = pnpId[pnpId.Length - 1];

                                connections.Add(conn);
                            }// if
                        }// if
                    }// if 
                }// foreach
            }
            catch (Exception)
            {
            	
            }

            return connections;
        }

        /// <summary>
        /// Does a linear scan over the defined USBDevices values, comparing each member's
        /// underlying int to pid.
        /// </summary>
        private bool SearchPID(int pid)
        {
            bool result = false;

            foreach(int i in Enum.GetValues(typeof(USBDevices)))
            {
                if (i == pid)
                {
                    result = true;
                    break;    
                }// if

            }// foreach

            return result;
        }

    }
}
