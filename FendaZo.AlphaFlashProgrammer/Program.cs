using System;
using System.Threading;
using System.Windows.Forms;
using FendaZo.AlphaFlashProgrammer.Flash;

namespace FendaZo.AlphaFlashProgrammer
{
    static class Program
    {
        /// <summary>
        /// The order in which the ticked files are flashed.
        /// </summary>
        static readonly FirmwareFileType[] FlashOrder =
        {
            FirmwareFileType.BootloaderFPGA,
            FirmwareFileType.BootloaderFirmware,
            FirmwareFileType.ApplicationFPGA,
            FirmwareFileType.ApplicationFirmware,
        };

        /// <summary>
        /// FendaZo.AlphaFlashProgrammer.exe &lt;port&gt; [ApplicationMode]: chooses the firmware
        /// files, then flashes each ticked one through the instrument's loader on the port.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            ApplicationMode mode = (args.Length > 1) ? (ApplicationMode)Enum.Parse(typeof(ApplicationMode), args[1], true) : ApplicationMode.Update;

            FirmwareFilesInfo files = new FirmwareFilesInfo();
            foreach (FirmwareFileType fileType in FlashOrder)
            {
                files.AddFirmwareInfo(new FirmwareFile("", "", fileType, false));
            }

            Application.EnableVisualStyles();
            SelectMultipleFlashFile select = new SelectMultipleFlashFile(files, mode);
            if (select.ShowDialog() == DialogResult.OK)
            {
                FlashFiles(args[0], select.SelectedFiles);
            }
        }

        /// <summary>
        /// Flashes each ticked file in FlashOrder; stops at the first that fails.
        /// </summary>
        internal static bool FlashFiles(string portName, FirmwareFilesInfo files)
        {
            LoaderConnection connection = new LoaderConnection(portName);
            connection.Open();
            try
            {
                foreach (FirmwareFileType fileType in FlashOrder)
                {
                    FirmwareFile file = files.GetFileInfo(fileType);
                    if (file != null && file.Selected && Flash(connection, file.Path + "\\" + file.FileName) != FlashState.FlashStatus.Completed)
                    {
                        return false;
                    }
                }
                return true;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Flashes one file, its sequence running beside the progress dialog.
        /// </summary>
        static FlashState.FlashStatus Flash(LoaderConnection connection, string fileName)
        {
            FlashProgress progress = new FlashProgress();
            progress.Connection = connection;
            progress.Text = "Flash " + fileName;
            FlashSequencer sequencer = new FlashSequencer(progress, fileName);
            FlashState.FlashStatus status = FlashState.FlashStatus.Failed;
            Thread worker = new Thread(() => status = sequencer.Run());
            progress.Shown += delegate { worker.Start(); };
            progress.ShowDialog();
            worker.Join();
            return status;
        }
    }
}
