/*
 * Immutable event data that pairs a received packet string with the local time the args were
 * constructed, not the time a handler runs.
 */
using System;

namespace FendaZo.Workbench.Instruments
{
    /// <summary>Handles the PacketReceived event.</summary>
    public class PacketReceivedArgs : EventArgs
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
        public PacketReceivedArgs(string packet)
        {
            this.timeStamp = DateTime.Now;
            this.packet = packet;
        }
    }
}
