using System;


namespace FendaZo.Workbench.Instruments
{
    /// <summary>
    /// Defines the communication interface used to talk to an Alpha
    /// instrument device.
    /// </summary>
    public interface IAlphaComm
    {
        /// <summary>
        /// End-of-line marker for packets; AlphaUSB throws on access.
        /// </summary>
        string Eol { get; set; }
        int ReadTimeout { get; set; }
        int WriteTimeout { get; set; }

        // Defines a PacketReceived event.
        event EventHandler<PacketReceivedArgs> PacketReceived;

        // Defines a PacketSent event.
        event EventHandler<PacketSentArgs> PacketSent;

        // Defines a BlockReceived event.
        event EventHandler<BlockReceivedArgs> BlockReceived;


        // Defines a method to establish the communication link.
        void Initialize();
        /// <summary>
        /// Connect and Disconnect should be safe to repeat, as in AlphaUSB which checks the state
        /// first.
        /// </summary>
        void Connect();
        void Disconnect();

        // Defines a method to send a packet.
        void Send(string data);

        /// <summary>
        /// Offset and count follow Stream semantics: count bytes starting at buffer[offset].
        /// </summary>
        void Write(byte[] buffer, int offset, int count);
        int Read(byte[] buffer, int offset, int count);

        void Flush();
    }
}
