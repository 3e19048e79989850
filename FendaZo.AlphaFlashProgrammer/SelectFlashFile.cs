using System;
using System.Windows.Forms;

namespace FendaZo.AlphaFlashProgrammer
{
    /// <summary>
    /// Chooses one firmware file: typed in, or picked with "...".
    /// </summary>
    public partial class SelectFlashFile : Form
    {
        public SelectFlashFile(string path, string filename, FirmwareFileType fileType)
        {
            InitializeComponent();
            this.Text = "Select " + fileType + " File";
            this.tbFile.Text = string.IsNullOrEmpty(path) ? filename : path + "\\" + filename;
        }

        /// <summary>
        /// The chosen file's name.
        /// </summary>
        public string Filename
        {
            get { return System.IO.Path.GetFileName(tbFile.Text); }
        }

        /// <summary>
        /// The folder the chosen file is in; "" for an empty box.
        /// </summary>
        public string Path
        {
            get { return tbFile.Text.Length == 0 ? "" : System.IO.Path.GetDirectoryName(tbFile.Text); }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Firmware files (*.atf)|*.atf|All files (*.*)|*.*";
                dialog.FileName = tbFile.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    tbFile.Text = dialog.FileName;
                }
            }
        }
    }
}
