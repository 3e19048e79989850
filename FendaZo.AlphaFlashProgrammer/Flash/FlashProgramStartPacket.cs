namespace FendaZo.AlphaFlashProgrammer.Flash
{
    /// <summary>
    /// Flash Program Start Packet
    /// </summary>
    class FlashProgramStartPacket : FlashCommandPacket
    {
        /// <summary>
        /// Flash Program Start Command
        /// </summary>
        private static char FlashProgramStartCommand = '\x10';

        /// <summary>
        /// Initializes a new instance of the <see cref="FlashProgramStartPacket"/> class
        /// </summary>
        public FlashProgramStartPacket()
            : base(FlashProgramStartCommand)
        {
        }
    }
}
