namespace FendaZo.AlphaFlashProgrammer
{
    /// <summary>
    /// One firmware file: the folder it is in, its name, its type and whether it is to be flashed.
    /// </summary>
    public class FirmwareFile
    {
        public string Path { get; set; }
        public string FileName { get; set; }
        public FirmwareFileType FileType { get; private set; }
        public bool Selected { get; set; }

        public FirmwareFile(string path, string fileName, FirmwareFileType fileType, bool selected)
        {
            this.Path = path;
            this.FileName = fileName;
            this.FileType = fileType;
            this.Selected = selected;
        }
    }
}
