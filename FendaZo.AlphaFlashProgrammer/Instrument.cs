namespace FendaZo.AlphaFlashProgrammer
{
    /// <summary>
    /// One instrument of Instruments.xml: the part numbers of its four firmware files.
    /// </summary>
    public class Instrument
    {
        public string Name { get; set; }
        public string PartNumber { get; set; }
        public string FPGAPartNumber { get; set; }
        public string BootloaderPartNumber { get; set; }
        public string BootloaderFPGAPartNumber { get; set; }

        /// <summary>
        /// The text the instrument list shows.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
