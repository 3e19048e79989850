using System;
using System.IO.Ports;
using System.Net;

namespace FendaZo.AlphaFlashProgrammer
{
    /// <summary>
    /// The serial link to the instrument's loader. Packets go both ways in the frame that
    /// Packet.ToByteArray writes: "ATBL", a big-endian length, command, subcommand, payload and
    /// checksum.
    /// </summary>
    public class LoaderConnection
    {
        private SerialPort port;

        public LoaderConnection(string portName)
        {
            port = new SerialPort(portName, 115200, Parity.None, 8, StopBits.One);
            // A loader that does not answer within this time has stopped.
            port.ReadTimeout = 3000;
            port.WriteTimeout = 3000;
        }

        public void Open()
        {
            port.Open();
        }

        public void Close()
        {
            port.Close();
        }

        public void Send(Packet packet)
        {
            byte[] frame = packet.ToByteArray();
            port.Write(frame, 0, frame.Length);
        }

        /// <summary>
        /// Reads the next frame; throws TimeoutException when the loader does not send one in time.
        /// </summary>
        public Packet Receive()
        {
            byte[] header = Read(8);
            // The length counts command, subcommand, payload and checksum.
            int length = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(header, 4));
            byte[] body = Read(length);
            byte[] payload = new byte[length - 3];
            Array.Copy(body, 2, payload, 0, payload.Length);
            return new ReceivedPacket((char)body[0], (char)body[1], payload);
        }

        private byte[] Read(int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count; )
            {
                read += port.Read(buffer, read, count - read);
            }
            return buffer;
        }

        private class ReceivedPacket : Packet
        {
            public ReceivedPacket(char command, char subcommand, byte[] payload)
                : base(command, subcommand)
            {
                this.Payload = payload;
            }
        }
    }
}
