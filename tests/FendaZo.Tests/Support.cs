using System;
using System.IO;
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
}
