/*
 * Drives the SelectMultipleFlashFile form without a modal loop: it shows the form, then finds
 * controls by name, sets them and clicks its buttons. For each test, the constructor makes a temp
 * folder holding a copy of Instruments.xml and a Firmware tree with V1.10 and V1.05 folders for
 * each of the four parts, and makes that folder the working directory. It also gives one file per
 * type under /old, with only BootloaderFPGA ticked; Dispose restores the directory and deletes the
 * folder. The tests cover the rows filled at construction, after picking an instrument, through
 * the per-row SelectFlashFile dialog, and in manufacture mode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FendaZo.AlphaFlashProgrammer;
using Xunit;

// The tests change the working directory and drive forms, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FendaZoTests
{
    /// <summary>
    /// xUnit makes a new instance for each test and calls Dispose after it, so every test gets its
    /// own folder and working directory.
    /// </summary>
    public class SelectMultipleFlashFileTests : IDisposable
    {
        /// <summary>
        /// Parts, Types and Rows line up by index: Parts[i] is the Firmware subfolder for file type
        /// Types[i], shown in the row whose tb, cb and btn controls end in Rows[i]. Reordering one
        /// array breaks the loops that pair them.
        /// </summary>
        static readonly string[] Parts = { "MDR2000-BLFPGA", "MDR2000-BL", "MDR2000-FPGA", "MDR2000-APP" };
        static readonly FirmwareFileType[] Types = { FirmwareFileType.BootloaderFPGA, FirmwareFileType.BootloaderFirmware, FirmwareFileType.ApplicationFPGA, FirmwareFileType.ApplicationFirmware };
        static readonly string[] Rows = { "BootloaderFPGA", "BootloaderApp", "InstrumentFPGA", "InstrumentApp" };

        readonly string folder = Path.Combine(Path.GetTempPath(), "fendazo-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured when the field is initialized, before the constructor body changes the working
        /// directory.
        /// </summary>
        readonly string workingDirectory = Environment.CurrentDirectory;
        readonly FirmwareFilesInfo given = new FirmwareFilesInfo();

        /// <summary>
        /// The shipped Instruments.xml, and two versions of each of its instrument's files under
        /// RootPath; the given files are /old/&lt;type&gt;.atf, only the first ticked.
        /// </summary>
        public SelectMultipleFlashFileTests()
        {
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Instruments.xml"), Path.Combine(folder, "Instruments.xml"));
            // From here on the form runs with this temp folder as its working directory.
            Environment.CurrentDirectory = folder;
            foreach (string part in Parts)
            {
                foreach (string version in new[] { "1.10", "1.05" })
                {
                    string directory = Directory.CreateDirectory(Path.Combine(folder, "Firmware", part, "V" + version)).FullName;
                    // Each file is named after its part plus "_0" and the version without dots,
                    // e.g. "1.10" gives <part>_0110.atf. Its content is just the version text.
                    File.WriteAllText(Path.Combine(directory, part + "_0" + version.Replace(".", "") + ".atf"), version);
                }
            }
            foreach (FirmwareFileType type in Types)
            {
                // File names are the type names, e.g. "BootloaderFPGA.atf". Only BootloaderFPGA is
                // ticked.
                given.AddFirmwareInfo(new FirmwareFile("/old", type + ".atf", type, type == FirmwareFileType.BootloaderFPGA));
            }
        }

        public void Dispose()
        {
            // Restored before the delete, so the process is never left in a removed directory.
            Environment.CurrentDirectory = workingDirectory;
            Directory.Delete(folder, true);
        }

        static T Control<T>(Form form, string name) where T : Control
        {
            // Searches the whole control tree. Single throws unless exactly one control has that
            // name.
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void PickingAnInstrumentFillsTheRowsWithItsNewestFilesAndSelectWritesThem()
        {
            using (SelectMultipleFlashFile form = new SelectMultipleFlashFile(given, ApplicationMode.Update))
            {
                // Show rather than ShowDialog, so the test keeps running while the form is open.
                form.Show();
                // The form joins the path and name with a backslash, so "/old" and
                // "BootloaderFPGA.atf" show as "/old\BootloaderFPGA.atf".
                Assert.Equal("/old\\BootloaderFPGA.atf", Control<TextBox>(form, "tbBootloaderFPGA").Text);
                Assert.True(Control<CheckBox>(form, "cbBootloaderFPGA").Checked);
                Assert.False(Control<CheckBox>(form, "cbInstrumentApp").Checked);

                ComboBox instruments = Control<ComboBox>(form, "cbInstrument");
                // The copied Instruments.xml yields exactly one instrument. Setting SelectedIndex
                // is what fills the rows.
                Assert.Equal("Pioneer MDR", instruments.Items.Cast<object>().Single().ToString());
                instruments.SelectedIndex = 0;
                for (int i = 0; i < Parts.Length; i++)
                {
                    string newest = Path.Combine(folder, "Firmware", Parts[i], "V1.10");
                    // V1.10 wins over V1.05, and each row is ticked once a file is found for it.
                    Assert.Equal(newest + "\\" + Parts[i] + "_0110.atf", Control<TextBox>(form, "tb" + Rows[i]).Text);
                    Assert.True(Control<CheckBox>(form, "cb" + Rows[i]).Checked);
                }

                // The program button sets DialogResult.OK and writes each row into SelectedFiles,
                // split back into folder and file name.
                Control<Button>(form, "btnProgram").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                for (int i = 0; i < Parts.Length; i++)
                {
                    FirmwareFile file = form.SelectedFiles.GetFileInfo(Types[i]);
                    Assert.Equal(Path.Combine(folder, "Firmware", Parts[i], "V1.10"), file.Path);
                    Assert.Equal(Parts[i] + "_0110.atf", file.FileName);
                    Assert.True(file.Selected);
                }
            }
        }

        /// <summary>
        /// The user types the file into the dialog and clicks OK; the second time the box is left
        /// empty, and that empty choice is stored; a row with no given file takes one too.
        /// </summary>
        [Fact]
        public void TheRowButtonChoosesOneFileThroughSelectFlashFile()
        {
            string chosen = Path.Combine(folder, "chosen.atf");
            FirmwareFilesInfo files = new FirmwareFilesInfo();
            // Only ApplicationFPGA is given, so the BootloaderFirmware row starts with no file.
            files.AddFirmwareInfo(given.GetFileInfo(FirmwareFileType.ApplicationFPGA));
            using (SelectMultipleFlashFile form = new SelectMultipleFlashFile(files, ApplicationMode.Update))
            using (Timer user = new Timer { Interval = 100 })
            {
                string offered = null;
                // One entry for each dialog opened: the first InstrumentFPGA click, the second
                // InstrumentFPGA click (empty), then the BootloaderApp click.
                Queue<string> typed = new Queue<string>(new[] { chosen, "", chosen });
                // PerformClick on a row button does not return while its SelectFlashFile dialog is
                // open, so this timer answers the dialog from the message loop.
                user.Tick += delegate
                {
                    SelectFlashFile dialog = Application.OpenForms.OfType<SelectFlashFile>().FirstOrDefault();
                    if (dialog != null && dialog.Visible)
                    {
                        // ?? keeps only what the first dialog was seeded with.
                        offered = offered ?? dialog.Path + "|" + dialog.Filename;
                        Control<TextBox>(dialog, "tbFile").Text = typed.Dequeue();
                        Control<Button>(dialog, "btnOK").PerformClick();
                    }
                };
                form.Show();
                user.Start();
                Control<Button>(form, "btnInstrumentFPGA").PerformClick();

                // The first dialog was seeded with the given file's path and name.
                Assert.Equal("/old|ApplicationFPGA.atf", offered);
                FirmwareFile file = form.SelectedFiles.GetFileInfo(FirmwareFileType.ApplicationFPGA);
                // The typed full path is stored split: the folder becomes Path and "chosen.atf"
                // becomes FileName.
                Assert.Equal(folder, file.Path);
                Assert.Equal("chosen.atf", file.FileName);
                Assert.True(file.Selected);
                Assert.Equal(folder + "\\chosen.atf", Control<TextBox>(form, "tbInstrumentFPGA").Text);

                Control<Button>(form, "btnInstrumentFPGA").PerformClick();
                file = form.SelectedFiles.GetFileInfo(FirmwareFileType.ApplicationFPGA);
                // An empty entry is stored as an empty Path and FileName rather than leaving the
                // previous choice.
                Assert.Equal("", file.Path);
                Assert.Equal("", file.FileName);

                // The row with no given file starts unticked, yet its button still stores a chosen
                // file.
                Assert.False(Control<CheckBox>(form, "cbBootloaderApp").Checked);
                Control<Button>(form, "btnBootloaderApp").PerformClick();
                Assert.Equal("chosen.atf", form.SelectedFiles.GetFileInfo(FirmwareFileType.BootloaderFirmware).FileName);
            }
        }

        /// <summary>
        /// A part with no folder, or no version folder yet, leaves its row empty; V10.00 is newer
        /// than V9.00 and V1.10.
        /// </summary>
        [Fact]
        public void PickingAnInstrumentTakesTheHighestVersionAndLeavesMissingPartsEmpty()
        {
            // Parts[0] loses its folder entirely, and Parts[1] is left as an empty folder with no
            // version subfolders.
            Directory.Delete(Path.Combine(folder, "Firmware", Parts[0]), true);
            Directory.Delete(Path.Combine(folder, "Firmware", Parts[1]), true);
            Directory.CreateDirectory(Path.Combine(folder, "Firmware", Parts[1]));
            // Empty V9.00 and V10.00 folders join V1.10 and V1.05. Ordered as text, V9.00 would
            // come first, so the expected V10.00 shows a numeric comparison.
            Directory.CreateDirectory(Path.Combine(folder, "Firmware", Parts[2], "V9.00"));
            Directory.CreateDirectory(Path.Combine(folder, "Firmware", Parts[2], "V10.00"));
            using (SelectMultipleFlashFile form = new SelectMultipleFlashFile(given, ApplicationMode.Update))
            {
                form.Show();
                Control<ComboBox>(form, "cbInstrument").SelectedIndex = 0;
                Assert.Equal("", Control<TextBox>(form, "tbBootloaderFPGA").Text);
                Assert.Equal("", Control<TextBox>(form, "tbBootloaderApp").Text);
                // The expected name is formed from V10.00 as "_1000.atf", even though that folder
                // holds no file.
                Assert.Equal(Path.Combine(folder, "Firmware", Parts[2], "V10.00") + "\\" + Parts[2] + "_1000.atf", Control<TextBox>(form, "tbInstrumentFPGA").Text);
            }
        }

        [Fact]
        public void ManufactureModeLocksTheRowsAndCancelKeepsTheGivenFiles()
        {
            using (SelectMultipleFlashFile form = new SelectMultipleFlashFile(given, ApplicationMode.Manufacture))
            {
                form.Show();
                foreach (string row in Rows)
                {
                    // In manufacture mode every row's text box, check box and button is disabled.
                    Assert.False(Control<TextBox>(form, "tb" + row).Enabled);
                    Assert.False(Control<CheckBox>(form, "cb" + row).Enabled);
                    Assert.False(Control<Button>(form, "btn" + row).Enabled);
                }
                // An instrument is picked before Cancel, so the assertions below show that Cancel
                // drops whatever the pick filled in.
                Control<ComboBox>(form, "cbInstrument").SelectedIndex = 0;

                Control<Button>(form, "btnCancel").PerformClick();
                Assert.Equal(DialogResult.Cancel, form.DialogResult);
                FirmwareFile file = form.SelectedFiles.GetFileInfo(FirmwareFileType.ApplicationFirmware);
                // After Cancel, SelectedFiles still holds the given entry unchanged: /old, the
                // type-named file, unticked.
                Assert.Equal("/old", file.Path);
                Assert.Equal("ApplicationFirmware.atf", file.FileName);
                Assert.False(file.Selected);
            }
        }
    }
}
