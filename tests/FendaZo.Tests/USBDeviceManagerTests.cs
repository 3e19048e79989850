/*
 * Checks that USBDeviceManager, once opened, lists the alpha devices from a written device table.
 * A line with another vendor ID and a HID line are skipped. The tests check each listed device's
 * name, model, type, manufacturer and device path, and lookups by name, model and manufacturer. A
 * second test rewrites the table while the manager is open and waits for the insert and remove
 * events, then checks that Close empties the list and stops further events.
 */
using System.Linq;
using System.Threading;
using AlphaComm;
using FendaZo;
using Xunit;

namespace FendaZoTests
{
    public class USBDeviceManagerTests
    {
        const string Pioneer = "USB\\VID_28A9&PID_0201\\SN_1\tPioneer MDR\tFendaZo\tAlpha device\tUSB\\VID_28A9&PID_0201";
        const string Premier = "USB\\VID_28A9&PID_0301\\SN2\tPremier MDR\tDaldania\tAlpha device\tUSB\\VID_28A9&PID_0301";
        const string Lmi = "USB\\VID_28A9&PID_0101\\SN3\tLMI\tFendaZo\tAlpha device\tUSB\\VID_28A9&PID_0101";
        const string OtherVendor = "USB\\VID_28E9&PID_0201\\SN4\tOther\tFendaZo\tOther\tUSB\\VID_28E9&PID_0201";

        [Fact]
        public void OpenListsThePresentAlphaDevicesAndFindsThem()
        {
            // The devices are listed in table order. Pioneer's serial "SN_1" shows as the name "SN
            // 1".
            using (new DeviceTable(Pioneer, OtherVendor, Premier, "HID\\VID_28A9&PID_0201\\K1\tKeyboard\tFendaZo\tHID\tHID\\VID_28A9"))
            {
                USBDeviceManager manager = new USBDeviceManager();
                Assert.True(manager.Open());
                try
                {
                    Assert.Equal(new[] { "SN 1", "SN2" }, manager.Devices.Select(d => d.Name));
                    AlphaUSBDevice pioneer = manager.Devices[0];
                    Assert.Equal(AlphaUSBDeviceModels.PIONEER_MDR, pioneer.DeviceModel);
                    Assert.Equal(AlphaUSBDeviceTypes.PIONEER_MDR, pioneer.DeviceType);
                    Assert.Equal(USBManufacturerNames.FendaZo, pioneer.DeviceManufacturer);
                    // The device path is the instance path with backslashes turned into '#',
                    // prefixed with \\?\ and ending in a fixed interface GUID.
                    Assert.Equal(@"\\?\USB#VID_28A9&PID_0201#SN_1#{d2484c7d-fbd2-428b-bd3e-ea179549a694}", pioneer.DevicePath);
                    // The second device keeps type NONE while the first has its own type.
                    Assert.Equal(AlphaUSBDeviceTypes.NONE, manager.Devices[1].DeviceType);

                    Assert.Same(pioneer, Assert.Single(manager.GetDevice("SN 1")));
                    Assert.Equal("SN2", Assert.Single(manager.GetDevices(AlphaUSBDeviceModels.PREMIER_MDR)).Name);
                    Assert.Equal("SN2", Assert.Single(manager.GetDevices(USBManufacturerNames.Daldania)).Name);
                    Assert.Same(pioneer, Assert.Single(manager.GetDevices(AlphaUSBDeviceModels.PIONEER_MDR, USBManufacturerNames.FendaZo)));
                    // Passing both model and manufacturer requires a device to match both.
                    Assert.Empty(manager.GetDevices(AlphaUSBDeviceModels.PIONEER_MDR, USBManufacturerNames.Daldania));
                }
                finally
                {
                    manager.Close();
                }
                // Close empties the list.
                Assert.Empty(manager.Devices);
            }
        }

        [Fact]
        public void DevicesInsertedAndRemovedWhileOpenAreReportedUntilClose()
        {
            using (DeviceTable table = new DeviceTable(Pioneer))
            {
                USBDeviceManager manager = new USBDeviceManager();
                // AutoResetEvent clears itself after each wait, so every WaitOne below needs a new
                // event.
                AutoResetEvent inserted = new AutoResetEvent(false), removed = new AutoResetEvent(false);
                AlphaUSBDevice insertedDevice = null, removedDevice = null;
                manager.DeviceInserted += (sender, device) => { insertedDevice = device; inserted.Set(); };
                manager.DeviceRemoved += (sender, device) => { removedDevice = device; removed.Set(); };
                manager.Open();

                // OtherVendor and Lmi are added, but only Lmi is reported as inserted.
                table.Write(Pioneer, OtherVendor, Lmi);
                Assert.True(inserted.WaitOne(10000));
                Assert.Equal(AlphaUSBDeviceModels.LMIV2, insertedDevice.DeviceModel);
                Assert.Equal(new[] { "SN 1", "SN3" }, manager.Devices.Select(d => d.Name));

                // Pioneer and OtherVendor are dropped; the removal is reported for Pioneer.
                table.Write(Lmi);
                Assert.True(removed.WaitOne(10000));
                Assert.Equal("SN 1", removedDevice.Name);
                Assert.Equal(new[] { "SN3" }, manager.Devices.Select(d => d.Name));

                manager.Close();
                Assert.Empty(manager.Devices);
                table.Write(Lmi, Premier);
                // After Close, adding Premier raises nothing, so the 2.5 s wait must time out.
                Assert.False(inserted.WaitOne(2500));
            }
        }
    }
}
