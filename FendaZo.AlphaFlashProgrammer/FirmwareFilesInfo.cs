using System.Collections.Generic;

namespace FendaZo.AlphaFlashProgrammer
{
    /// <summary>
    /// The firmware files chosen for each FirmwareFileType.
    /// </summary>
    public class FirmwareFilesInfo
    {
        private List<FirmwareFile> files = new List<FirmwareFile>();

        public void AddFirmwareInfo(FirmwareFile file)
        {
            files.Add(file);
        }

        /// <summary>
        /// Takes the place of the entry of the same type; added where there is none.
        /// </summary>
        public void OverrideFirmwareInfo(FirmwareFile file)
        {
            int index = files.FindIndex(f => f.FileType == file.FileType);
            if (index < 0)
            {
                files.Add(file);
            }
            else
            {
                files[index] = file;
            }
        }

        /// <summary>
        /// Returns null where there is no entry of that type.
        /// </summary>
        public FirmwareFile GetFileInfo(FirmwareFileType fileType)
        {
            return files.Find(f => f.FileType == fileType);
        }
    }
}
