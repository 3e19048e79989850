namespace FendaZo.AlphaFlashProgrammer.Flash
{
    /// <summary>
    /// Flash Download Completed Packet
    /// </summary>
    public class FlashDownloadCompletePacket : FlashCommandPacket
    {
        /// <summary>
        /// Flash Download Complete Command
        /// </summary>
        private static char FlashDownloadCompleteCommand = '\x04';

        /// <summary>
        /// Initializes a new instance of the <see cref="FlashDownloadCompletePacket"/> class
        /// </summary>
        public FlashDownloadCompletePacket()
            : base(FlashDownloadCompleteCommand)
        {
        }
    }
}
