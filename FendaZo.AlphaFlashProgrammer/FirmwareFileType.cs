using System;

namespace FendaZo.AlphaFlashProgrammer
{
    /// <summary>
    /// Firmware File Type
    /// </summary>
    public enum FirmwareFileType : int
    {
        /// <summary>
        /// Any File Type
        /// </summary>
        Any = 0x0000,

        /// <summary>
        /// Bootloader FPGA
        /// </summary>
        BootloaderFPGA = 0x0001,

        /// <summary>
        /// Bootloader Firmware
        /// </summary>
        BootloaderFirmware = 0x0002,

        /// <summary>
        /// Application FPGA
        /// </summary>
        ApplicationFPGA = 0x0003,

        /// <summary>
        /// Application Firmware
        /// </summary>
        ApplicationFirmware = 0x0004,
    }
}
