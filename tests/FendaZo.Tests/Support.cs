using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

// The WMI stand-in's table is named by one process-wide variable, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FendaZoTests
{
    /// <summary>
    /// The WMI stand-in's table of present devices, written by the test.
    /// </summary>
    sealed class DeviceTable : IDisposable
    {
        readonly string path = Path.Combine(Path.GetTempPath(), "fendazo-devices-" + Guid.NewGuid().ToString("N") + ".txt");

        public DeviceTable(params string[] devices)
        {
            Environment.SetEnvironmentVariable("FENDAZO_WMI_DEVICES", path);
            Write(devices);
        }

        /// <summary>
        /// Replaces the table in one step, so a watcher never reads it half written.
        /// </summary>
        public void Write(params string[] devices)
        {
            File.WriteAllLines(path + ".new", devices);
            File.Move(path + ".new", path, true);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("FENDAZO_WMI_DEVICES", null);
            File.Delete(path);
        }
    }

    /// <summary>
    /// The instrument's serial port: a socat pseudo-terminal pair, the program's side linked as
    /// the port name in the working directory, the instrument's side as the device name.
    /// </summary>
    sealed class PtyPair : IDisposable
    {
        readonly Process socat;

        public PtyPair(string port, string device)
        {
            File.Delete(port);
            File.Delete(device);
            socat = Process.Start("socat", "pty,raw,echo=0,link=" + port + " pty,raw,echo=0,link=" + device);
            for (int i = 0; i < 100 && !(File.Exists(port) && File.Exists(device)); i++)
            {
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            socat.Kill();
            socat.WaitForExit();
        }
    }
}
