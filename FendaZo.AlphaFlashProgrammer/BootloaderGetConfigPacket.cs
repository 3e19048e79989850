namespace FendaZo.AlphaFlashProgrammer
{
    /// <summary>
    /// Bootloader Get Config Packet
    /// </summary>
    internal class BootloaderGetConfigPacket : BootloaderCommandPacket
    {
        /// <summary>
        /// Bootloader Get Config Command
        /// </summary>
        private static char BootloaderGetConfigCommand = '\x01';

        /// <summary>
        /// Initializes a new instance of the <see cref="BootloaderGetConfigPacket"/> class
        /// </summary>
        public BootloaderGetConfigPacket()
            : base(BootloaderGetConfigCommand)
        {
        }
    }
}
