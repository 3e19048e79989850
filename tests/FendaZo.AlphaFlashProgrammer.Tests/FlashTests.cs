/*
 * Runs Program.FlashFiles against a loader on the far end of a pseudo-terminal pair, while a
 * WinForms timer plays a user who tries to close every open FlashProgress dialog every 100 ms and
 * records its operation label each time. Ticked builds the file set and Flash runs the flash and
 * collects the labels. Each test then checks the returned flag, the labels, and what the loader
 * received or wrote. One test starts a separate loader process that writes the image to a file;
 * the other plays the loader on a thread through LoaderConnection and answers according to the
 * fault under test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using FendaZo.AlphaFlashProgrammer;
using Xunit;

namespace FendaZoTests
{
    public class FlashTests
    {
        /// <summary>
        /// A frame the test's loader sends.
        /// </summary>
        class LoaderPacket : Packet
        {
            /// <summary>
            /// Every packet built here has command 0x02. The subcommand picks the reply kind, and
            /// the params array is handed to Payload as passed.
            /// </summary>
            public LoaderPacket(char subcommand, params byte[] payload) : base('\x02', subcommand)
            {
                Payload = payload;
            }
        }

        /// <summary>
        /// ProgramStart is both the subcommand the program sends to begin and the loader's answer
        /// to it. In the replies below, a first payload byte of 0 accepts and 1 is used for the
        /// refusal case.
        /// </summary>
        const char ProgramStart = '\x10', Status = '\x05';
        /// <summary>
        /// A Status payload here is two bytes: the event code, EraseStart or EraseFailed, followed
        /// by 0.
        /// </summary>
        const byte EraseStart = 1, EraseFailed = 4;

        /// <summary>
        /// Two entries: an unticked bootloader file under "/missing", and the ticked application
        /// file at path/fileName, which is the one the tests expect to be programmed.
        /// </summary>
        static FirmwareFilesInfo Ticked(string path, string fileName)
        {
            FirmwareFilesInfo files = new FirmwareFilesInfo();
            files.AddFirmwareInfo(new FirmwareFile("/missing", "boot.atf", FirmwareFileType.BootloaderFirmware, false));
            files.AddFirmwareInfo(new FirmwareFile(path, fileName, FirmwareFileType.ApplicationFirmware, true));
            return files;
        }

        /// <summary>
        /// Runs Program.FlashFiles on COM; the user tries to close the progress dialog at every
        /// tick. Returns what FlashFiles returned and what the dialog showed at each try.
        /// </summary>
        static Tuple<bool, List<string>> Flash(string port, FirmwareFilesInfo files)
        {
            // Filled in tick order, so Last() is the label seen at the final close attempt.
            List<string> shown = new List<string>();
            // A Forms timer raises Tick on this thread's message loop, so ticks arrive only while
            // FlashFiles pumps messages, such as while it shows its progress dialog.
            using (System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 100 })
            {
                user.Tick += delegate
                {
                    // The ToList copy keeps the loop from enumerating OpenForms while Close may
                    // change it.
                    foreach (FlashProgress progress in Application.OpenForms.OfType<FlashProgress>().ToList())
                    {
                        // The label is read before Close, so it records what the dialog showed at
                        // this attempt; Find(...)[0] throws if the label is absent.
                        shown.Add(progress.Controls.Find("lblOperation", true)[0].Text);
                        progress.Close();
                    }
                };
                user.Start();
                // Blocks until the flash ends. Meanwhile every FlashProgress that FlashFiles opens
                // gets a close attempt each tick.
                bool result = Program.FlashFiles(port, files);
                // Returning disposes the timer, so no tick fires after FlashFiles has returned.
                return Tuple.Create(result, shown);
            }
        }

        /// <summary>
        /// The user's close is refused while the loader erases, so the file is still programmed.
        /// </summary>
        [Fact]
        public void EachTickedFileIsProgrammedIntoTheInstrument()
        {
            // A new GUID-named folder per run keeps runs from sharing files; it is deleted in the
            // finally block.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fendazo-" + Guid.NewGuid().ToString("N"))).FullName;
            byte[] firmware = new byte[1000];
            // Seed 5 yields the same 1000 bytes on every run, and the last assertion compares the
            // loader's image against them.
            new Random(5).NextBytes(firmware);
            File.WriteAllBytes(Path.Combine(folder, "app.atf"), firmware);
            string image = Path.Combine(folder, "image.bin");
            // Takes the most recently written FlashLoader.dll found anywhere under the stub's bin
            // folder, five levels up from the test output. Last() throws if none was built.
            string loader = Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/FlashLoader/bin"), "FlashLoader.dll", SearchOption.AllDirectories)
                .OrderBy(File.GetLastWriteTime).Last();

            using (new PtyPair("COM21", "DEV21"))
            using (Process instrument = Process.Start(new ProcessStartInfo("dotnet", "\"" + loader + "\" DEV21 \"" + image + "\"") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                try
                {
                    // Waiting for the loader's first output line means the loader has reported
                    // DEV21 before FlashFiles starts sending on COM21.
                    Assert.Equal("Loader on DEV21", instrument.StandardOutput.ReadLine());
                    Tuple<bool, List<string>> flashed = Flash("COM21", Ticked(folder, "app.atf"));
                    // A close was attempted while "Erasing" was shown. The true result and the
                    // matching image show that the flash still ran to the end.
                    Assert.Contains("Erasing", flashed.Item2);
                    Assert.True(flashed.Item1);
                    Assert.Equal(firmware, File.ReadAllBytes(image));
                }
                finally
                {
                    // Runs even when an assertion fails, so the loader process never outlives the
                    // test.
                    instrument.Kill();
                    Directory.Delete(folder, true);
                }
            }
        }

        [Fact]
        public void APacketWithNoPayloadYetTakesAddedBytes()
        {
            // Built with no payload, so the first AddToPayload starts the payload. Appends keep
            // call order: {1,2} then {3} gives {1,2,3}.
            Packet packet = new Packet('\x03', '\x01');
            packet.AddToPayload(new byte[] { 1, 2 });
            packet.AddToPayload(new byte[] { 3 });
            Assert.Equal(new byte[] { 1, 2, 3 }, packet.Payload);
        }

        /// <summary>
        /// The loader refuses the start, reports a failed erase, or stops answering after the
        /// erase started: the dialog shows Failed and the loader gets nothing more.
        /// </summary>
        [Theory]
        [InlineData("refuse start")]
        [InlineData("erase fails")]
        [InlineData("stop answering")]
        public void AFailingLoaderShowsFailed(string loaderFault)
        {
            // 300 zero bytes. Ticked gets the temp file split into its directory and file name.
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, new byte[300]);
            // Written only by the device thread and read after Join, which makes those writes
            // visible here.
            List<string> received = new List<string>();
            using (new PtyPair("COM22", "DEV22"))
            {
                // The test plays the loader on the DEV22 end, using the same LoaderConnection
                // framing.
                LoaderConnection loader = new LoaderConnection("DEV22");
                loader.Open();
                Thread device = new Thread(() =>
                {
                    try
                    {
                        // The only way out is Receive throwing TimeoutException, which happens
                        // once the program has stopped sending.
                        while (true)
                        {
                            Packet packet = loader.Receive();
                            // Logs every packet the program sends, so the final assertion can show
                            // that only the start request arrived.
                            received.Add(packet.Command + "/" + packet.Subcommand);
                            if (loaderFault == "refuse start")
                            {
                                // A payload of 1 is the refusal case; continue skips the status
                                // replies.
                                loader.Send(new LoaderPacket(ProgramStart, 1));
                                continue;
                            }
                            // The "stop answering" case ends here: it accepts the start, reports
                            // that the erase began, then says nothing more.
                            loader.Send(new LoaderPacket(ProgramStart, 0));
                            loader.Send(new LoaderPacket(Status, EraseStart, 0));
                            if (loaderFault == "erase fails")
                            {
                                loader.Send(new LoaderPacket(Status, EraseFailed, 0));
                            }
                        }
                    }
                    catch (TimeoutException)
                    {
                    }
                });
                device.Start();

                Tuple<bool, List<string>> flashed = Flash("COM22", Ticked(Path.GetDirectoryName(file), Path.GetFileName(file)));
                // The device thread ends only after its Receive times out, so it is joined after
                // FlashFiles has returned.
                device.Join();
                loader.Close();
                File.Delete(file);

                Assert.False(flashed.Item1);
                Assert.Equal("Failed", flashed.Item2.Last());
                // Exactly one packet, command 0x02 and subcommand 0x10: after the failure the
                // program sent nothing further.
                Assert.Equal(new[] { "\x02/\x10" }, received);
            }
        }
    }
}
