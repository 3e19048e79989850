using System;

namespace FendaZo.Workbench.Instruments
{
    /// <summary>
    /// An event raised whenever a Block is received by the system.
    /// </summary>
    public class BlockReceivedArgs : EventArgs
    {
        /// <summary>
        /// Taken when the event args are built, not when the bytes reached the port.
        /// </summary>
        private readonly DateTime timeStamp;
        private readonly byte[] block;
        public DateTime TimeStamp
        {
            get { return this.timeStamp; }
        }
        public byte[] Block
        {
            get { return this.block; }
        }
        /// <summary>
        /// The array is kept as given, so later changes by the sender show through Block.
        /// </summary>
        public BlockReceivedArgs(byte[] block)
        {
            this.timeStamp = DateTime.Now;
            this.block = block;
        }
    }
}
