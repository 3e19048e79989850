// Stand-in for the FendaZo instrument's loader, which this machine lacks: it plays the loader on
// the device side of a socat pty pair. Usage: FlashLoader <device port> <image file>
// It answers each command frame ("ATBL", big-endian length, command, subcommand, payload, XOR
// checksum) with the same command and subcommand and a status byte (0, or 1 for a bad checksum).
// After FlashProgramStart it erases and reports the erase in status frames (start, progress,
// complete); it puts the data of each FlashDownloadPacket at its offset and, on
// FlashDownloadCompletePacket, writes the image it received to the image file.
using System;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Threading;

class FlashLoader
{
    const byte Flash = 0x02, ProgramStart = 0x10, Download = 0x01, DownloadComplete = 0x04, Status = 0x05;
    const byte EraseStart = 0x01, Erasing = 0x02, EraseComplete = 0x03;

    static SerialPort port;

    static void Main(string[] args)
    {
        port = new SerialPort(args[0]);
        port.Open();
        Console.WriteLine("Loader on {0}", args[0]);
        byte[] image = new byte[0];
        while (true)
        {
            byte[] header = Read(8);
            byte[] body = Read(IPAddress.NetworkToHostOrder(BitConverter.ToInt32(header, 4)));
            byte command = body[0], subcommand = body[1];
            byte checksum = 0;
            for (int i = 0; i < body.Length - 1; i++)
            {
                checksum ^= body[i];
            }
            if (checksum != body[body.Length - 1])
            {
                Send(command, subcommand, 1);
                continue;
            }

            if (command == Flash && subcommand == ProgramStart)
            {
                Send(command, subcommand, 0);
                Send(Flash, Status, EraseStart, 0);
                image = new byte[0];
                for (byte percent = 25; percent < 100; percent += 25)
                {
                    Thread.Sleep(100);
                    Send(Flash, Status, Erasing, percent);
                }
                Send(Flash, Status, EraseComplete, 100);
                continue;
            }
            if (command == Flash && subcommand == Download)
            {
                int offset = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(body, 2));
                int length = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(body, 6));
                if (offset + length > image.Length)
                {
                    Array.Resize(ref image, offset + length);
                }
                Array.Copy(body, 10, image, offset, length);
            }
            else if (command == Flash && subcommand == DownloadComplete)
            {
                File.WriteAllBytes(args[1], image);
                Console.WriteLine("Programmed {0} bytes into {1}", image.Length, args[1]);
            }
            Send(command, subcommand, 0);
        }
    }

    static byte[] Read(int count)
    {
        byte[] buffer = new byte[count];
        for (int read = 0; read < count; )
        {
            read += port.Read(buffer, read, count - read);
        }
        return buffer;
    }

    static void Send(byte command, byte subcommand, params byte[] payload)
    {
        byte[] frame = new byte[11 + payload.Length];
        "ATBL"u8.CopyTo(frame);
        BitConverter.GetBytes(IPAddress.HostToNetworkOrder(3 + payload.Length)).CopyTo(frame, 4);
        frame[8] = command;
        frame[9] = subcommand;
        payload.CopyTo(frame, 10);
        for (int i = 8; i < frame.Length - 1; i++)
        {
            frame[frame.Length - 1] ^= frame[i];
        }
        port.Write(frame, 0, frame.Length);
    }
}
