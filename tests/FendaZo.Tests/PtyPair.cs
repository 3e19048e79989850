using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace FendaZoTests
{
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
