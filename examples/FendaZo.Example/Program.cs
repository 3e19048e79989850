/*
 * Works in two phases. AlphaUSB first lists connection items by manufacturer and runs one
 * query-and-answer exchange between Open/Connect and Disconnect. Only after that does a
 * USBDeviceManager get its two handlers, open and print its devices, and it then stays open until
 * Enter.
 */
using System;
using System.Text;
using AlphaComm;
using FendaZo;
using FendaZo.USBConnections;
using FendaZo.Workbench.Instruments.Connections;

namespace Example
{
    /// <summary>
    /// Lists the FendaZo instruments, talks to the first serial one, then watches the Alpha USB
    /// devices until Enter is pressed.
    /// </summary>
    class Program
    {
        static void Main()
        {
            AlphaUSB alpha = new AlphaUSB();
            USBConnectionItem serial = null;
            foreach (USBConnectionItem item in alpha.GetConnectedDevices(FendaZo.USBConnections.USBManufacturerNames.FendaZo))
            {
                Console.WriteLine("{0} on {1} ({2})", item, item.ConnectionName, item.Type);
                // Every item is printed, but only the first one of Serial type is kept for the
                // exchange below.
                if (serial == null && item.Type == USBConnectionType.Serial)
                {
                    serial = item;
                }
            }

            if (serial != null)
            {
                alpha.Open(serial);
                alpha.Connect();
                byte[] line = Encoding.ASCII.GetBytes("*IDN?\n");
                alpha.Write(line, 0, line.Length);
                byte[] answer = new byte[64];
                int count = 0;
                // The loop ends once at least as many bytes as the 6-byte query have arrived, or
                // when a Read returns 0. A single Read may take up to the rest of the 64-byte
                // buffer, so the printed answer is at most 64 bytes.
                while (count < line.Length)
                {
                    int read = alpha.Read(answer, count, answer.Length - count);
                    if (read == 0)
                    {
                        break;
                    }
                    count += read;
                }
                // TrimEnd strips the trailing newline and any other whitespace before printing.
                Console.WriteLine("{0} answered: {1}", serial.ConnectionName, Encoding.ASCII.GetString(answer, 0, count).TrimEnd());
                alpha.Disconnect();
            }

            USBDeviceManager manager = new USBDeviceManager();
            manager.DeviceInserted += (sender, device) => Console.WriteLine("Inserted: {0} {1}", device.DeviceModel, device.Name);
            manager.DeviceRemoved += (sender, device) => Console.WriteLine("Removed: {0} {1}", device.DeviceModel, device.Name);
            manager.Open();
            foreach (AlphaUSBDevice device in manager.Devices)
            {
                Console.WriteLine("Alpha device: {0} {1} ({2}) {3}", device.DeviceModel, device.Name, device.DeviceManufacturer, device.DevicePath);
            }
            Console.WriteLine("Watching for Alpha devices; press Enter to stop.");
            Console.ReadLine();
            manager.Close();
        }
    }
}
