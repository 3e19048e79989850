using System;

namespace FendaZo.Workbench.Instruments
{
    /// <summary>
    /// An event raised whenever a packet is sent by the system.
    /// </summary>
    public class PacketSentArgs : EventArgs
    {
        private readonly DateTime timeStamp;
        private readonly string packet;

        public DateTime TimeStamp
        {
            get { return this.timeStamp; }
        }
        public string Packet
        {
            get { return this.packet; }
        }

        /// <summary>
        /// The timestamp is the moment of construction, not when the bytes left the port.
        /// </summary>
        public PacketSentArgs(string packet)
        {
            this.timeStamp = DateTime.Now;
            this.packet = packet;
        }
    }
}
