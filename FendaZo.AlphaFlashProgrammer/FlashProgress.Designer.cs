namespace FendaZo.AlphaFlashProgrammer
{
    partial class FlashProgress
    {
        private void InitializeComponent()
        {
            this.lblOperation = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lblOperation
            // 
            this.lblOperation.AutoSize = true;
            this.lblOperation.Location = new System.Drawing.Point(12, 9);
            this.lblOperation.Name = "lblOperation";
            this.lblOperation.Size = new System.Drawing.Size(60, 13);
            this.lblOperation.Text = "Starting";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 30);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(360, 23);
            // 
            // FlashProgress
            // 
            this.ClientSize = new System.Drawing.Size(384, 65);
            this.Controls.Add(this.lblOperation);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FlashProgress";
            this.ShowIcon = false;
            this.Text = "Flash";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FlashProgress_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblOperation;
        private System.Windows.Forms.ProgressBar progressBar;
    }
}
