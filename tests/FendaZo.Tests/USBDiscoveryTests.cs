/*
 * Tests for USB device discovery: each test builds a DeviceTable from tab-separated device rows,
 * disposes it after its using block, and checks which rows FindAllDevices keeps when filtering by
 * manufacturer, device or both, and which fields it reads from each row.
 */
using System.Linq;
using FendaZo.USBConnections;
using Xunit;

namespace FendaZoTests
{
    public class USBDiscoveryTests
    {
        /// <summary>
        /// Fields are tab-separated: instance path ending in the serial, friendly name with the
        /// port in parentheses, manufacturer, description, then semicolon-separated hardware IDs.
        /// </summary>
        internal const string PremierOnCom7 = "USB\\VID_28E9&PID_0201\\SN1\tPremier MDR (COM7)\tFendaZo\tUSB Serial Device\tUSB\\VID_28E9&PID_0201&REV_0103;USB\\VID_28E9&PID_0201";
        internal const string DaldaniaPut = "USB\\VID_28E9&PID_0ADC\\SN2\tPUT\tDaldania\tPUT instrument\tUSB\\VID_28E9&PID_0ADC&REV_0207";
        /// <summary>
        /// OtherVendor changes only the VID, and UnknownPid keeps the VID with a different PID; the
        /// first test expects neither to be returned.
        /// </summary>
        const string OtherVendor = "USB\\VID_1234&PID_0201\\X1\tOther (COM9)\tFendaZo\tOther\tUSB\\VID_1234&PID_0201";
        const string UnknownPid = "USB\\VID_28E9&PID_0999\\X2\tUnknown (COM8)\tFendaZo\tUnknown\tUSB\\VID_28E9&PID_0999";

        [Fact]
        public void FindAllDevicesKeepsTheFendaZoVendorsKnownProductsAndFilters()
        {
            using (new DeviceTable(PremierOnCom7, DaldaniaPut, OtherVendor, UnknownPid))
            {
                USBDiscovery discovery = new USBDiscovery();

                USBConnectionItem premier = Assert.Single(discovery.FindAllDevices(USBManufacturerNames.FendaZo));
                Assert.Equal("COM7", premier.ConnectionName);
                Assert.Equal(USBConnectionType.Serial, premier.Type);
                Assert.Equal(USBDevices.PremierMDR, premier.Device);
                Assert.Equal("SN1", premier.SerialNumber);
                // The test expects 3 from REV_0103, and 7 from REV_0207 for the PUT row.
                Assert.Equal(3, premier.Version);
                Assert.Equal("USB Serial Device", premier.Description);
                Assert.Equal("Premier MDR : SN1", premier.ToString());

                USBConnectionItem put = Assert.Single(discovery.FindAllDevices(USBDevices.PUT));
                Assert.Equal(USBConnectionType.USB, put.Type);
                Assert.Equal(USBManufacturerNames.Daldania, put.ManufacturerName);
                Assert.Equal(7, put.Version);

                Assert.Equal("SN2", Assert.Single(discovery.FindAllDevices(USBDevices.PUT, USBManufacturerNames.Daldania)).SerialNumber);
                // The PUT row's manufacturer is Daldania, so pairing PUT with FendaZo matches
                // nothing.
                Assert.Empty(discovery.FindAllDevices(USBDevices.PUT, USBManufacturerNames.FendaZo));
            }
        }

        [Fact]
        public void AnUnknownManufacturerSkipsOnlyThatEntry()
        {
            // Only the middle row has a different manufacturer; the test expects the other two
            // rows, in their original order.
            using (new DeviceTable(PremierOnCom7, PremierOnCom7.Replace("FendaZo", "(Standard USB Host Controller)"), PremierOnCom7.Replace("SN1", "SN3")))
            {
                Assert.Equal(new[] { "SN1", "SN3" }, new USBDiscovery().FindAllDevices(USBDevices.PremierMDR).Select(d => d.SerialNumber));
            }
        }

        [Fact]
        public void GetStringValueGivesTheLabelOrUnknown()
        {
            Assert.Equal("Pioneer MDR", StringEnum.GetStringValue(USBDevices.PioneerMDR));
            // NONE gives an empty label, so the text starts with " : ".
            Assert.Equal(" : S", new USBConnectionItem { Device = USBDevices.NONE, SerialNumber = "S" }.ToString());
            // 0x999 matches no enum member, so the label is "Unknown".
            Assert.Equal("Unknown", StringEnum.GetStringValue((USBDevices)0x999));
        }
    }
}
