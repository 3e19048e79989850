using System.Collections.Generic;

namespace FendaZo.AlphaFlashProgrammer
{
    /// <summary>
    /// The instruments that can be flashed, as XmlSerializer reads them from Instruments.xml.
    /// </summary>
    public class Instruments
    {
        /// <summary>
        /// Folder holding &lt;part number&gt;\V&lt;version&gt;\&lt;part number&gt;_&lt;version digits&gt;.atf.
        /// </summary>
        public string RootPath { get; set; }

        public List<Instrument> AvailableInstruments { get; set; }
    }
}
