/*
 * A dialog with four firmware rows (bootloader FPGA, bootloader app, instrument FPGA, instrument
 * app), each with a path box, a browse button and a tick box, all backed by one FirmwareFilesInfo.
 * On load it reads the instrument list from Instruments.xml and fills the rows from SelectedFiles;
 * Manufacture mode then disables the rows. Choosing an instrument finds the highest version folder
 * under RootPath for each part number, builds a file name from it, and adds the resulting entries.
 * Browse buttons write a confirmed choice into SelectedFiles at once. Select overwrites entries
 * from the non-empty boxes and closes with OK; Cancel closes without that pass.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace FendaZo.AlphaFlashProgrammer
{
    public partial class SelectMultipleFlashFile : Form
    {
        /// <summary>
        /// The rows start from the caller's entries, and Select writes into the caller's
        /// FirmwareFilesInfo.
        /// </summary>
        public SelectMultipleFlashFile(FirmwareFilesInfo firmwareFiles, ApplicationMode mode)
        {
            // Only the controls are created here; the rows are filled later in Load, which runs
            // after SelectedFiles and _mode have been set.
            InitializeComponent();
            
            SelectedFiles = firmwareFiles;
            this._mode = mode;
            // It is set to true only by choosing an instrument or confirming a browse; Select
            // itself never sets it.
            this.PathsChanged = false;
        }

        /// <summary>
		/// Indicates all files have been selected.
		/// </summary>
        public FirmwareFilesInfo SelectedFiles
        {
            get;
            internal set;
        }

        /// <summary>
		/// Indicates whether the user have changed the path of the firmware files.
		/// </summary>
        public bool PathsChanged
        {
            get;
            internal set;
        }

        /// <summary>
        /// It is replaced in GetInstruments by the deserialized list. If reading fails, it keeps
        /// this empty instance.
        /// </summary>
        Instruments _instruments = new Instruments();

        private void cbInstrument_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The item is cast directly, so the combo box must hold only Instrument objects, which
            // is how GetInstruments fills it. When nothing is selected the value is null and the
            // check below skips the whole update.
            Instrument ins = (Instrument)(cbInstrument.SelectedItem);
            if ((_instruments != null) && (ins != null))
            {
                // A box gets "" when GetFirmwareFile finds no matching product or version folder,
                // yet every row is still ticked below.
                tbBootloaderApp.Text = GetFirmwareFile(_instruments.RootPath, ins.BootloaderPartNumber);
                tbBootloaderFPGA.Text = GetFirmwareFile(_instruments.RootPath, ins.BootloaderFPGAPartNumber);
                tbInstrumentApp.Text = GetFirmwareFile(_instruments.RootPath, ins.PartNumber);
                tbInstrumentFPGA.Text = GetFirmwareFile(_instruments.RootPath, ins.FPGAPartNumber);
                cbBootloaderApp.Checked = true;
                cbBootloaderFPGA.Checked = true;
                cbInstrumentApp.Checked = true;
                cbInstrumentFPGA.Checked = true;
                // This is set even when every lookup returned "", since it marks that an
                // instrument was chosen, not that files were found.
                PathsChanged = true;

                string Folder = "";
                string Filename = "";
                // An empty box gets the folder "" directly instead of going through
                // GetDirectoryName. GetFileName("") is "", so an entry with both parts empty is
                // still added.
                Folder = tbBootloaderFPGA.Text.Length == 0 ? "" : Path.GetDirectoryName(tbBootloaderFPGA.Text);
                Filename = Path.GetFileName(tbBootloaderFPGA.Text);
                SelectedFiles.AddFirmwareInfo(new FirmwareFile(Folder, Filename, FirmwareFileType.BootloaderFPGA, cbBootloaderFPGA.Checked));

                Folder = tbBootloaderApp.Text.Length == 0 ? "" : Path.GetDirectoryName(tbBootloaderApp.Text);
                Filename = Path.GetFileName(tbBootloaderApp.Text);
                SelectedFiles.AddFirmwareInfo(new FirmwareFile(Folder, Filename, FirmwareFileType.BootloaderFirmware, cbBootloaderApp.Checked));

                Folder = tbInstrumentFPGA.Text.Length == 0 ? "" : Path.GetDirectoryName(tbInstrumentFPGA.Text);
                Filename = Path.GetFileName(tbInstrumentFPGA.Text);
                SelectedFiles.AddFirmwareInfo(new FirmwareFile(Folder, Filename, FirmwareFileType.ApplicationFPGA, cbInstrumentFPGA.Checked));

                Folder = tbInstrumentApp.Text.Length == 0 ? "" : Path.GetDirectoryName(tbInstrumentApp.Text);
                Filename = Path.GetFileName(tbInstrumentApp.Text);
                SelectedFiles.AddFirmwareInfo(new FirmwareFile(Folder, Filename, FirmwareFileType.ApplicationFirmware, cbInstrumentApp.Checked));
            }
        }

        /// <summary>
        /// Returns "" when no folder directly under rootdir has a name exactly equal to productID,
        /// including case, or when that folder holds no version folder.
        /// </summary>
        private string GetFirmwareFile(string rootdir, string productID)
        {
            // GetDirectories throws when rootdir does not exist, and neither this method nor the
            // selection handler catches it.
            DirectoryInfo path = new DirectoryInfo(rootdir);
            DirectoryInfo[] dir = path.GetDirectories();
            string result = "";
            foreach (DirectoryInfo prdDir in dir)
            {
                // Because of the breaks, only the first folder with a matching name is examined.
                if (prdDir.Name == productID)
                {
                    // Reassigning dir does not disturb the foreach, which keeps walking the array
                    // it started with; both branches break straight after anyway.
                    dir = prdDir.GetDirectories();
                    if (dir.Length == 0)
                    {
                        break;
                    }
                    // Afterwards only the last slot can be relied on, which is all the single pass
                    // guarantees.
                    sortDirectories(ref dir);

                    // This picks the highest version, e.g. V1.20 over V1.3, because Version
                    // compares the minor parts 20 and 3.
                    path = dir[dir.Length - 1];
                    result = FolderSelected(path.FullName, productID);
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// A single bubble pass: it carries the greatest name to the last slot and leaves the rest
        /// unordered. Names that are "V" and a version, such as V9.00 and V10.00, compare by their
        /// version numbers; other names compare as upper-case text.
        /// </summary>
        private void sortDirectories(ref DirectoryInfo[] dir)
        {
            // The bound keeps dir[i + 1] in range; an array with 0 or 1 entries is left untouched.
            for (int i = 0; i < dir.Length - 1; i++)
            {
                Version a, b;
                // Both names must parse after their first character is dropped, and Version needs
                // at least two parts. "V9" and "V10" both fail, so they compare as text, "V10"
                // sorts before "V9", and V9 is chosen as highest.
                int order = (Version.TryParse(dir[i].Name.Substring(1), out a) && Version.TryParse(dir[i + 1].Name.Substring(1), out b))
                    ? a.CompareTo(b)
                    : dir[i].Name.ToUpper().CompareTo(dir[i+1].Name.ToUpper());
                // Only a strictly greater pair is swapped, so equal names keep their order.
                if (order > 0)
                {
                    DirectoryInfo t = dir[i];
                    dir[i] = dir[i + 1];
                    dir[i + 1] = t;
                }
            }
        }

        /// <summary>
        /// Builds "&lt;path&gt;\&lt;filename&gt;_&lt;version&gt;.atf" from the text after the last
        /// directory separator and "V" in path, matched in any case. For "...\P1\V1.20" and "P1":
        /// "1.20" becomes "01.20", then "0120", giving "...\P1\V1.20\P1_0120.atf".
        /// </summary>
        private string FolderSelected(string path, string filename)
        {
            // Only the search copy is upper-cased, so "\v" also matches while the result keeps the
            // original case; +2 skips the separator and the V. With no "\V", LastIndexOf gives -1
            // and the substring starts at index 1.
            string version = path.Substring(path.ToUpper().LastIndexOf(Path.DirectorySeparatorChar + "V")+2);

            // A dot at index 1 means a single-digit major part. "10.00" is left as is.
            if (version.IndexOf('.') == 1)
            {
                version = "0" + version;
            }

            // Every dot is removed, so a three-part "1.2.3" becomes "01.2.3" and then "0123".
            string target = filename + "_" + version.Replace(".", "");
            // A literal backslash joins the parts here, while the search above uses
            // Path.DirectorySeparatorChar.
            return path + "\\" + target + ".atf";
        }
 
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Entries already written by instrument selection or by a confirmed browse stay in
            // SelectedFiles; only the Select pass is skipped.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnProgram_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;

            string folder = "";
            string fileName = "";
            FirmwareFile fwFile;
            // An empty box leaves any existing entry for that type unchanged rather than clearing
            // it.
            if (this.tbBootloaderFPGA.Text != string.Empty)
            {
                // Text typed by hand is split into folder and name without checking that the file
                // exists.
                folder = Path.GetDirectoryName(tbBootloaderFPGA.Text);
                fileName = Path.GetFileName(tbBootloaderFPGA.Text);
                fwFile = new FirmwareFile(folder, fileName, FirmwareFileType.BootloaderFPGA, cbBootloaderFPGA.Checked);
                // The stored entry takes the tick box state, so an unticked row is stored as not
                // selected.
                SelectedFiles.OverrideFirmwareInfo(fwFile);
            }

            if (this.tbBootloaderApp.Text != string.Empty)
            {
                folder = Path.GetDirectoryName(tbBootloaderApp.Text);
                fileName = Path.GetFileName(tbBootloaderApp.Text);
                fwFile = new FirmwareFile(folder, fileName, FirmwareFileType.BootloaderFirmware, cbBootloaderApp.Checked);
                SelectedFiles.OverrideFirmwareInfo(fwFile);
            }

            if (this.tbInstrumentFPGA.Text != string.Empty)
            {
                folder = Path.GetDirectoryName(tbInstrumentFPGA.Text);
                fileName = Path.GetFileName(tbInstrumentFPGA.Text);
                fwFile = new FirmwareFile(folder, fileName, FirmwareFileType.ApplicationFPGA, cbInstrumentFPGA.Checked);
                SelectedFiles.OverrideFirmwareInfo(fwFile);
            }

            if (this.tbInstrumentApp.Text != string.Empty)
            {
                folder = Path.GetDirectoryName(tbInstrumentApp.Text);
                fileName = Path.GetFileName(tbInstrumentApp.Text);
                fwFile = new FirmwareFile(folder, fileName, FirmwareFileType.ApplicationFirmware, cbInstrumentApp.Checked);
                SelectedFiles.OverrideFirmwareInfo(fwFile);
            }

            Close();
        }

        /// <summary>
        /// Only the four file rows are disabled. The instrument list, Select and Cancel stay
        /// usable, so picking an instrument can still rewrite the disabled boxes and SelectedFiles.
        /// </summary>
        private void ReadOnly()
        {
            this.btnInstrumentApp.Enabled = false;
            this.cbInstrumentApp.Enabled = false;
            this.tbInstrumentApp.Enabled = false;

            this.btnInstrumentFPGA.Enabled = false;
            this.cbInstrumentFPGA.Enabled = false;
            this.tbInstrumentFPGA.Enabled = false;

            this.btnBootloaderFPGA.Enabled = false;
            this.cbBootloaderFPGA.Enabled = false;
            this.tbBootloaderFPGA.Enabled = false;

            this.btnBootloaderApp.Enabled = false;
            this.cbBootloaderApp.Enabled = false;
            this.tbBootloaderApp.Enabled = false;

        }

        /// <summary>
        /// The box is refreshed from SelectedFiles whether or not the browse was confirmed. After a
        /// cancel it shows the stored entry again, replacing any hand edit.
        /// </summary>
        private void btnBootloaderFPGA_Click(object sender, EventArgs e)
        {
            OpenFile(FirmwareFileType.BootloaderFPGA);
            this.tbBootloaderFPGA.Text = GetFullFirmwareName(FirmwareFileType.BootloaderFPGA);
        }

        private void btnBootloaderApp_Click(object sender, EventArgs e)
        {
            OpenFile(FirmwareFileType.BootloaderFirmware);
            this.tbBootloaderApp.Text = GetFullFirmwareName(FirmwareFileType.BootloaderFirmware);
        }

        private void btnInstrumentFPGA_Click(object sender, EventArgs e)
        {
            OpenFile(FirmwareFileType.ApplicationFPGA);
            this.tbInstrumentFPGA.Text = GetFullFirmwareName(FirmwareFileType.ApplicationFPGA);
        }

        private void btnInstrumentApp_Click(object sender, EventArgs e)
        {
            OpenFile(FirmwareFileType.ApplicationFirmware);
            this.tbInstrumentApp.Text = GetFullFirmwareName(FirmwareFileType.ApplicationFirmware);
        }

        /// <summary>
        /// On OK the chosen file replaces the stored entry, or is added where there is none, and is
        /// marked selected; on cancel SelectedFiles is left unchanged.
        /// </summary>
        private bool OpenFile(FirmwareFileType fileType)
        {
            bool result = false;
            FirmwareFile fileInfo = SelectedFiles.GetFileInfo(fileType);
            SelectFlashFile form;
            if (fileInfo != null)
            {
                form = new SelectFlashFile(fileInfo.Path, fileInfo.FileName, fileType);
            }
            else
            {
                // This fresh, unticked entry reaches SelectedFiles only if the dialog returns OK.
                fileInfo = new FirmwareFile("", "", fileType, false);
                form = new SelectFlashFile("", "", fileType);
            }

            if (form.ShowDialog() == DialogResult.OK)
            {
                fileInfo.FileName = form.Filename;
                fileInfo.Path = form.Path;
                fileInfo.Selected = true;
                SelectedFiles.OverrideFirmwareInfo(fileInfo);
                PathsChanged = true;
            }
            return result;
        }

        private void SelectMultipleFlashFile_Load(object sender, EventArgs e)
        {
            // Loads the instrument list before the rows are filled. A type with no entry in
            // SelectedFiles gives an empty, unticked row.
            GetInstruments();
            this.tbBootloaderApp.Text = GetFullFirmwareName(FirmwareFileType.BootloaderFirmware);
            this.cbBootloaderApp.Checked = SelectedFiles.GetFileInfo(FirmwareFileType.BootloaderFirmware)?.Selected == true;

            this.tbBootloaderFPGA.Text = GetFullFirmwareName(FirmwareFileType.BootloaderFPGA);
            this.cbBootloaderFPGA.Checked = SelectedFiles.GetFileInfo(FirmwareFileType.BootloaderFPGA)?.Selected == true;
            
            this.tbInstrumentApp.Text = GetFullFirmwareName(FirmwareFileType.ApplicationFirmware);
            this.cbInstrumentApp.Checked = SelectedFiles.GetFileInfo(FirmwareFileType.ApplicationFirmware)?.Selected == true;
            
            this.tbInstrumentFPGA.Text = GetFullFirmwareName(FirmwareFileType.ApplicationFPGA);
            this.cbInstrumentFPGA.Checked = SelectedFiles.GetFileInfo(FirmwareFileType.ApplicationFPGA)?.Selected == true;
            
            // The rows are disabled only after filling, so the stored paths stay visible.
            if (this._mode == ApplicationMode.Manufacture)
            {
                this.ReadOnly();
            }
        }

        /// <summary>
        /// A literal backslash joins the parts: an empty Path gives "\name", and an entry with both
        /// parts empty gives "\".
        /// </summary>
        private string GetFullFirmwareName(FirmwareFileType filetype)
        {
            FirmwareFile file = SelectedFiles.GetFileInfo(filetype);
            if (file != null)
                return file.Path + "\\" + file.FileName;
            return "";
        }

        private void GetInstruments()
        {
            try
            {
                XmlSerializer deserializer = new XmlSerializer(typeof(Instruments));
                // The relative name is resolved against the process's current directory.
                using (TextReader tr = new StreamReader("Instruments.xml"))
                {
                    _instruments = (Instruments)deserializer.Deserialize(tr);
                }

                //For list of instruments currently available
                foreach (Instrument p in _instruments.AvailableInstruments)
                {
                    // The items are the Instrument objects themselves, and the combo box displays
                    // each one's ToString().
                    cbInstrument.Items.Add(p);
                }
            }
            catch (Exception oe)
            {
                // Any read or parse error is only written to the console, and the dialog opens
                // with an empty or partly filled list.
                Console.WriteLine(oe);
            }
        }
    }
}
