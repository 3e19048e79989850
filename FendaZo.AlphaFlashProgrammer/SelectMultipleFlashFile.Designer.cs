namespace FendaZo.AlphaFlashProgrammer
{
    partial class SelectMultipleFlashFile
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbInstrument = new System.Windows.Forms.ComboBox();
            this.lblSelectInstrument = new System.Windows.Forms.Label();
            this.gbBootloaderFPGA = new System.Windows.Forms.GroupBox();
            this.tbBootloaderFPGA = new System.Windows.Forms.TextBox();
            this.btnBootloaderFPGA = new System.Windows.Forms.Button();
            this.cbBootloaderFPGA = new System.Windows.Forms.CheckBox();
            this.btnProgram = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbBootloaderApp = new System.Windows.Forms.GroupBox();
            this.tbBootloaderApp = new System.Windows.Forms.TextBox();
            this.btnBootloaderApp = new System.Windows.Forms.Button();
            this.cbBootloaderApp = new System.Windows.Forms.CheckBox();
            this.gbInstrumentApp = new System.Windows.Forms.GroupBox();
            this.tbInstrumentApp = new System.Windows.Forms.TextBox();
            this.btnInstrumentApp = new System.Windows.Forms.Button();
            this.cbInstrumentApp = new System.Windows.Forms.CheckBox();
            this.gbInstrumentFPGA = new System.Windows.Forms.GroupBox();
            this.tbInstrumentFPGA = new System.Windows.Forms.TextBox();
            this.btnInstrumentFPGA = new System.Windows.Forms.Button();
            this.cbInstrumentFPGA = new System.Windows.Forms.CheckBox();
            this.gbBootloaderFPGA.SuspendLayout();
            this.gbBootloaderApp.SuspendLayout();
            this.gbInstrumentApp.SuspendLayout();
            this.gbInstrumentFPGA.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbInstrument
            // 
            this.cbInstrument.FormattingEnabled = true;
            this.cbInstrument.Location = new System.Drawing.Point(24, 16);
            this.cbInstrument.Name = "cbInstrument";
            this.cbInstrument.Size = new System.Drawing.Size(121, 21);
            this.cbInstrument.TabIndex = 1;
            this.cbInstrument.SelectedIndexChanged += new System.EventHandler(this.cbInstrument_SelectedIndexChanged);
            // 
            // lblSelectInstrument
            // 
            this.lblSelectInstrument.AutoSize = true;
            this.lblSelectInstrument.Location = new System.Drawing.Point(24, 3);
            this.lblSelectInstrument.Name = "lblSelectInstrument";
            this.lblSelectInstrument.Size = new System.Drawing.Size(92, 13);
            this.lblSelectInstrument.TabIndex = 4;
            this.lblSelectInstrument.Text = "Select Instrument:";
            // 
            // gbBootloaderFPGA
            // 
            this.gbBootloaderFPGA.Controls.Add(this.tbBootloaderFPGA);
            this.gbBootloaderFPGA.Controls.Add(this.btnBootloaderFPGA);
            this.gbBootloaderFPGA.Controls.Add(this.cbBootloaderFPGA);
            this.gbBootloaderFPGA.Location = new System.Drawing.Point(12, 46);
            this.gbBootloaderFPGA.Name = "gbBootloaderFPGA";
            this.gbBootloaderFPGA.Size = new System.Drawing.Size(433, 50);
            this.gbBootloaderFPGA.TabIndex = 5;
            this.gbBootloaderFPGA.TabStop = false;
            this.gbBootloaderFPGA.Text = "Bootloader FPGA:";
            // 
            // tbBootloaderFPGA
            // 
            this.tbBootloaderFPGA.Location = new System.Drawing.Point(36, 21);
            this.tbBootloaderFPGA.Name = "tbBootloaderFPGA";
            this.tbBootloaderFPGA.Size = new System.Drawing.Size(345, 20);
            this.tbBootloaderFPGA.TabIndex = 6;
            // 
            // btnBootloaderFPGA
            // 
            this.btnBootloaderFPGA.Location = new System.Drawing.Point(387, 16);
            this.btnBootloaderFPGA.Name = "btnBootloaderFPGA";
            this.btnBootloaderFPGA.Size = new System.Drawing.Size(28, 28);
            this.btnBootloaderFPGA.TabIndex = 5;
            this.btnBootloaderFPGA.Text = "...";
            this.btnBootloaderFPGA.UseVisualStyleBackColor = true;
            this.btnBootloaderFPGA.Click += new System.EventHandler(this.btnBootloaderFPGA_Click);
            // 
            // cbBootloaderFPGA
            // 
            this.cbBootloaderFPGA.AutoSize = true;
            this.cbBootloaderFPGA.Location = new System.Drawing.Point(15, 24);
            this.cbBootloaderFPGA.Name = "cbBootloaderFPGA";
            this.cbBootloaderFPGA.Size = new System.Drawing.Size(15, 14);
            this.cbBootloaderFPGA.TabIndex = 4;
            this.cbBootloaderFPGA.UseVisualStyleBackColor = true;
            // 
            // btnProgram
            // 
            this.btnProgram.Location = new System.Drawing.Point(301, 16);
            this.btnProgram.Name = "btnProgram";
            this.btnProgram.Size = new System.Drawing.Size(70, 24);
            this.btnProgram.TabIndex = 6;
            this.btnProgram.Text = "Select";
            this.btnProgram.UseVisualStyleBackColor = true;
            this.btnProgram.Click += new System.EventHandler(this.btnProgram_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(375, 16);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(70, 24);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // gbBootloaderApp
            // 
            this.gbBootloaderApp.Controls.Add(this.tbBootloaderApp);
            this.gbBootloaderApp.Controls.Add(this.btnBootloaderApp);
            this.gbBootloaderApp.Controls.Add(this.cbBootloaderApp);
            this.gbBootloaderApp.Location = new System.Drawing.Point(12, 102);
            this.gbBootloaderApp.Name = "gbBootloaderApp";
            this.gbBootloaderApp.Size = new System.Drawing.Size(433, 50);
            this.gbBootloaderApp.TabIndex = 8;
            this.gbBootloaderApp.TabStop = false;
            this.gbBootloaderApp.Text = "Bootloader App:";
            // 
            // tbBootloaderApp
            // 
            this.tbBootloaderApp.Location = new System.Drawing.Point(36, 21);
            this.tbBootloaderApp.Name = "tbBootloaderApp";
            this.tbBootloaderApp.Size = new System.Drawing.Size(345, 20);
            this.tbBootloaderApp.TabIndex = 6;
            // 
            // btnBootloaderApp
            // 
            this.btnBootloaderApp.Location = new System.Drawing.Point(387, 16);
            this.btnBootloaderApp.Name = "btnBootloaderApp";
            this.btnBootloaderApp.Size = new System.Drawing.Size(28, 28);
            this.btnBootloaderApp.TabIndex = 5;
            this.btnBootloaderApp.Text = "...";
            this.btnBootloaderApp.UseVisualStyleBackColor = true;
            this.btnBootloaderApp.Click += new System.EventHandler(this.btnBootloaderApp_Click);
            // 
            // cbBootloaderApp
            // 
            this.cbBootloaderApp.AutoSize = true;
            this.cbBootloaderApp.Location = new System.Drawing.Point(15, 24);
            this.cbBootloaderApp.Name = "cbBootloaderApp";
            this.cbBootloaderApp.Size = new System.Drawing.Size(15, 14);
            this.cbBootloaderApp.TabIndex = 4;
            this.cbBootloaderApp.UseVisualStyleBackColor = true;
            // 
            // gbInstrumentApp
            // 
            this.gbInstrumentApp.Controls.Add(this.tbInstrumentApp);
            this.gbInstrumentApp.Controls.Add(this.btnInstrumentApp);
            this.gbInstrumentApp.Controls.Add(this.cbInstrumentApp);
            this.gbInstrumentApp.Location = new System.Drawing.Point(12, 214);
            this.gbInstrumentApp.Name = "gbInstrumentApp";
            this.gbInstrumentApp.Size = new System.Drawing.Size(433, 50);
            this.gbInstrumentApp.TabIndex = 9;
            this.gbInstrumentApp.TabStop = false;
            this.gbInstrumentApp.Text = "Instrument Application:";
            // 
            // tbInstrumentApp
            // 
            this.tbInstrumentApp.Location = new System.Drawing.Point(36, 21);
            this.tbInstrumentApp.Name = "tbInstrumentApp";
            this.tbInstrumentApp.Size = new System.Drawing.Size(345, 20);
            this.tbInstrumentApp.TabIndex = 6;
            // 
            // btnInstrumentApp
            // 
            this.btnInstrumentApp.Location = new System.Drawing.Point(387, 16);
            this.btnInstrumentApp.Name = "btnInstrumentApp";
            this.btnInstrumentApp.Size = new System.Drawing.Size(28, 28);
            this.btnInstrumentApp.TabIndex = 5;
            this.btnInstrumentApp.Text = "...";
            this.btnInstrumentApp.UseVisualStyleBackColor = true;
            this.btnInstrumentApp.Click += new System.EventHandler(this.btnInstrumentApp_Click);
            // 
            // cbInstrumentApp
            // 
            this.cbInstrumentApp.AutoSize = true;
            this.cbInstrumentApp.Location = new System.Drawing.Point(15, 24);
            this.cbInstrumentApp.Name = "cbInstrumentApp";
            this.cbInstrumentApp.Size = new System.Drawing.Size(15, 14);
            this.cbInstrumentApp.TabIndex = 4;
            this.cbInstrumentApp.UseVisualStyleBackColor = true;
            // 
            // gbInstrumentFPGA
            // 
            this.gbInstrumentFPGA.Controls.Add(this.tbInstrumentFPGA);
            this.gbInstrumentFPGA.Controls.Add(this.btnInstrumentFPGA);
            this.gbInstrumentFPGA.Controls.Add(this.cbInstrumentFPGA);
            this.gbInstrumentFPGA.Location = new System.Drawing.Point(12, 158);
            this.gbInstrumentFPGA.Name = "gbInstrumentFPGA";
            this.gbInstrumentFPGA.Size = new System.Drawing.Size(433, 50);
            this.gbInstrumentFPGA.TabIndex = 10;
            this.gbInstrumentFPGA.TabStop = false;
            this.gbInstrumentFPGA.Text = "Instrument FPGA:";
            // 
            // tbInstrumentFPGA
            // 
            this.tbInstrumentFPGA.Location = new System.Drawing.Point(36, 21);
            this.tbInstrumentFPGA.Name = "tbInstrumentFPGA";
            this.tbInstrumentFPGA.Size = new System.Drawing.Size(345, 20);
            this.tbInstrumentFPGA.TabIndex = 6;
            // 
            // btnInstrumentFPGA
            // 
            this.btnInstrumentFPGA.Location = new System.Drawing.Point(387, 16);
            this.btnInstrumentFPGA.Name = "btnInstrumentFPGA";
            this.btnInstrumentFPGA.Size = new System.Drawing.Size(28, 28);
            this.btnInstrumentFPGA.TabIndex = 5;
            this.btnInstrumentFPGA.Text = "...";
            this.btnInstrumentFPGA.UseVisualStyleBackColor = true;
            this.btnInstrumentFPGA.Click += new System.EventHandler(this.btnInstrumentFPGA_Click);
            // 
            // cbInstrumentFPGA
            // 
            this.cbInstrumentFPGA.AutoSize = true;
            this.cbInstrumentFPGA.Location = new System.Drawing.Point(15, 24);
            this.cbInstrumentFPGA.Name = "cbInstrumentFPGA";
            this.cbInstrumentFPGA.Size = new System.Drawing.Size(15, 14);
            this.cbInstrumentFPGA.TabIndex = 4;
            this.cbInstrumentFPGA.UseVisualStyleBackColor = true;
            // 
            // SelectMultipleFlashFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(466, 279);
            this.Controls.Add(this.gbInstrumentFPGA);
            this.Controls.Add(this.gbInstrumentApp);
            this.Controls.Add(this.gbBootloaderApp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnProgram);
            this.Controls.Add(this.gbBootloaderFPGA);
            this.Controls.Add(this.lblSelectInstrument);
            this.Controls.Add(this.cbInstrument);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectMultipleFlashFile";
            this.ShowIcon = false;
            this.Text = "Select Flash Files";
            this.Load += new System.EventHandler(this.SelectMultipleFlashFile_Load);
            this.gbBootloaderFPGA.ResumeLayout(false);
            this.gbBootloaderFPGA.PerformLayout();
            this.gbBootloaderApp.ResumeLayout(false);
            this.gbBootloaderApp.PerformLayout();
            this.gbInstrumentApp.ResumeLayout(false);
            this.gbInstrumentApp.PerformLayout();
            this.gbInstrumentFPGA.ResumeLayout(false);
            this.gbInstrumentFPGA.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cbInstrument;
        private System.Windows.Forms.Label lblSelectInstrument;
        private System.Windows.Forms.GroupBox gbBootloaderFPGA;
        private System.Windows.Forms.TextBox tbBootloaderFPGA;
        private System.Windows.Forms.Button btnBootloaderFPGA;
        private System.Windows.Forms.CheckBox cbBootloaderFPGA;
        private System.Windows.Forms.Button btnProgram;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox gbBootloaderApp;
        private System.Windows.Forms.TextBox tbBootloaderApp;
        private System.Windows.Forms.Button btnBootloaderApp;
        private System.Windows.Forms.CheckBox cbBootloaderApp;
        private System.Windows.Forms.GroupBox gbInstrumentApp;
        private System.Windows.Forms.TextBox tbInstrumentApp;
        private System.Windows.Forms.Button btnInstrumentApp;
        private System.Windows.Forms.CheckBox cbInstrumentApp;
        private System.Windows.Forms.GroupBox gbInstrumentFPGA;
        private System.Windows.Forms.TextBox tbInstrumentFPGA;
        private System.Windows.Forms.Button btnInstrumentFPGA;
        private System.Windows.Forms.CheckBox cbInstrumentFPGA;
        private ApplicationMode _mode;

    }
}
