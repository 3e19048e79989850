using System;
using System.Windows.Forms;

namespace FendaZo.AlphaFlashProgrammer
{
    /// <summary>
    /// Shows what the flash sequence is doing. Its methods may be called from the thread the
    /// sequence runs on. It closes itself when the sequence has completed; Failed stays shown until
    /// the user closes it, and until then the user's close is refused.
    /// </summary>
    public partial class FlashProgress : Form
    {
        public enum Operation
        {
            Erasing,
            Programming,
            Completed,
            Failed
        }

        /// <summary>
        /// The loader the sequence talks to.
        /// </summary>
        public LoaderConnection Connection { get; set; }

        /// <summary>
        /// The operation shown last; Erasing until one is shown.
        /// </summary>
        private Operation shown;

        public FlashProgress()
        {
            InitializeComponent();
        }

        public void SetOperation(Operation operation)
        {
            // Failed may be reported twice, and the user may close the dialog after the first.
            if (shown == Operation.Failed)
            {
                return;
            }
            if (InvokeRequired)
            {
                Invoke(new Action<Operation>(SetOperation), operation);
                return;
            }
            shown = operation;
            lblOperation.Text = operation.ToString();
            if (operation == Operation.Completed)
            {
                Close();
            }
        }

        public void UpdateProgress(int value, int maximum)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<int, int>(UpdateProgress), value, maximum);
                return;
            }
            progressBar.Maximum = maximum;
            progressBar.Value = value;
        }

        private void FlashProgress_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = shown != Operation.Failed && shown != Operation.Completed;
        }
    }
}
