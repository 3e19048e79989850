/*
 * Exercises AlphaUSB and SerialConnection against pseudo-terminal pairs: the test holds the device
 * end in a SerialPort, and the code under test opens the port name. Discovery reads a DeviceTable
 * listing the present devices. AlphaUSB must be opened with a discovered item and then connected
 * before its reads and writes reach the instrument; before Connect, writes go nowhere and Read
 * returns 0. The SerialConnection tests cover a missing port, the DataReceived event, and whether
 * read and write timeouts keep the link open.
 */
using System.IO.Ports;
using System.Text;
using System.Threading;
using FendaZo.USBConnections;
using FendaZo.Workbench.Instruments.AlphaComm;
using FendaZo.Workbench.Instruments.Connections;
using FendaZo.Workbench.Instruments.Serial;
using Xunit;

namespace FendaZoTests
{
    public class AlphaUSBTests
    {
        /// <summary>
        /// Reuses USBDiscoveryTests' device lines, so both test classes describe the same devices.
        /// </summary>
        const string PremierOnCom7 = USBDiscoveryTests.PremierOnCom7, DaldaniaPut = USBDiscoveryTests.DaldaniaPut;

        [Fact]
        public void GetConnectedDevicesListsWhatDiscoveryFinds()
        {
            using (new DeviceTable(PremierOnCom7, DaldaniaPut))
            {
                AlphaUSB alpha = new AlphaUSB();
                // Filtering by manufacturer and by device each yields exactly one of the two
                // listed devices.
                Assert.Equal("COM7", Assert.Single(alpha.GetConnectedDevices(USBManufacturerNames.FendaZo)).ConnectionName);
                Assert.Equal("SN2", Assert.Single(alpha.GetConnectedDevices(USBDevices.PUT)).SerialNumber);
            }
        }

        [Fact]
        public void OpenConnectWriteReadFlushDisconnectReachTheInstrument()
        {
            using (new DeviceTable(PremierOnCom7))
            using (new PtyPair("COM7", "DEV7"))
            using (SerialPort instrument = new SerialPort("DEV7"))
            {
                instrument.ReadTimeout = 2000;
                instrument.Open();
                AlphaUSB alpha = new AlphaUSB();
                USBConnectionItem item = Assert.Single(alpha.GetConnectedDevices(USBDevices.PremierMDR));
                alpha.Open(item);
                Connection serial = alpha.Connection;
                // A second Open with another item leaves the existing Connection object in place.
                alpha.Open(new USBConnectionItem { Type = USBConnectionType.USB, ConnectionName = "COM8" });
                Assert.Same(serial, alpha.Connection);

                byte[] buffer = new byte[16];
                alpha.Write(Encoding.ASCII.GetBytes("lost\n"), 0, 5);
                // Before Connect, the write goes nowhere and Read returns 0 instead of blocking or
                // throwing.
                Assert.Equal(0, alpha.Read(buffer, 0, buffer.Length));

                alpha.Connect();
                Assert.True(alpha.Connection.IsOpen);
                alpha.Write(Encoding.ASCII.GetBytes("*IDN?\n"), 0, 6);
                // SerialPort.ReadLine splits on "\n" by default, so the instrument reads exactly
                // "*IDN?".
                Assert.Equal("*IDN?", instrument.ReadLine());

                instrument.Write("stale");
                // The 300 ms pause gives "stale" time to arrive, so Flush discards it and the
                // reads below see only "FZ1".
                Thread.Sleep(300);
                alpha.Flush();
                instrument.Write("FZ1");
                int read = 0;
                // Bytes may come in several reads, so the loop gathers until all 3 have arrived. A
                // read of 0 fails the test instead of looping forever.
                while (read < 3)
                {
                    int n = alpha.Read(buffer, read, buffer.Length - read);
                    Assert.NotEqual(0, n);
                    read += n;
                }
                Assert.Equal("FZ1", Encoding.ASCII.GetString(buffer, 0, read));

                alpha.Disconnect();
                Assert.False(alpha.Connection.IsOpen);
            }
        }

        [Fact]
        public void SerialConnectionRaisesDataReceivedAndOpenFailsForAMissingPort()
        {
            // A port that does not exist makes Open return false rather than throw.
            Assert.False(new SerialConnection("COM_MISSING", 9600).Open());

            using (new PtyPair("COM6", "DEV6"))
            using (SerialPort instrument = new SerialPort("DEV6"))
            {
                instrument.Open();
                SerialConnection connection = new SerialConnection("COM6", 9600);
                ManualResetEvent received = new ManualResetEvent(false);
                // Starts at 0, so the assertion below sees Chars only if the event handler set it.
                DataType type = 0;
                connection.DataReceived += (sender, e) => { type = e.EventType; received.Set(); };
                Assert.True(connection.Open());
                instrument.Write("x");
                Assert.True(received.WaitOne(5000));
                Assert.Equal(DataType.Chars, type);
                connection.Close();
            }
        }

        /// <summary>
        /// A read with nothing to read keeps the link; a write to a busy instrument, one that reads
        /// nothing, times out to the caller and closes the link; opened again, each arrival is
        /// reported once.
        /// </summary>
        [Fact]
        public void SerialConnectionKeepsTheLinkOnAReadTimeoutAndPassesOnAFailedWrite()
        {
            SerialConnection connection = new SerialConnection("COM9", 9600);
            int raised = 0;
            connection.DataReceived += (sender, e) => Interlocked.Increment(ref raised);
            using (new PtyPair("COM9", "DEV9"))
            using (SerialPort instrument = new SerialPort("DEV9"))
            {
                instrument.Open();
                Assert.True(connection.Open());
                // With nothing sent, Read returns 0 and the link stays open.
                Assert.Equal(0, connection.Read(new byte[4], 0, 4));
                Assert.True(connection.IsOpen);
                // 1 << 20 is 1,048,576 bytes, sent to an end that reads nothing. The write times
                // out, the TimeoutException reaches the caller, and the link is closed.
                Assert.Throws<System.TimeoutException>(() => connection.Write(new byte[1 << 20], 0, 1 << 20));
                Assert.False(connection.IsOpen);
            }

            // A fresh pair under the same names; the same connection object reopens, with the
            // handler from before still attached.
            using (new PtyPair("COM9", "DEV9"))
            using (SerialPort instrument = new SerialPort("DEV9"))
            {
                instrument.Open();
                Assert.True(connection.Open());
                instrument.Write("x");
                Thread.Sleep(1000);
                // One byte sent and one second waited: exactly one event means it was raised once,
                // not again for the earlier open.
                Assert.Equal(1, raised);
                connection.Close();
            }
        }
    }
}
