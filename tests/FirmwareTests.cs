/*
 * Runs FirmWareUpdater with the BackgroundWorker owned by FirmwareUpdaterDlg, against boards
 * served by the StandIn class fixture. updater() builds a dialog only to take its private worker
 * by reflection, then sets the bootloader, target device and command style. connect() enumerates
 * boards and opens the one with a given serial. Tests check the Messages returned by Start and the
 * fixture's Boards state (Bootloader flag and Flash sectors). The fixture is created once for the
 * class, so board state carries over between tests.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SyviRen;
using SyviRen.Usb;
using Xunit;

namespace Tests
{
    /// <summary>
    /// FirmWareUpdater with the worker of FirmwareUpdaterDlg, against the stand-in boards.
    /// </summary>
    public class FirmwareTests : IClassFixture<StandIn>
    {
        private StandIn standIn;
        /// <summary>
        /// Firmware.xml is expected beside the test binaries.
        /// </summary>
        private string firmwareFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Firmware.xml");

        public FirmwareTests(StandIn standIn)
        {
            this.standIn = standIn;
            // UsbHid.Root is static, so it is reassigned for every test instance.
            UsbHid.Root = standIn.Root;
        }

        private FirmWareUpdater updater(string file, UsbHid device, bool useOldCommands)
        {
            FirmwareUpdaterDlg dialog = new FirmwareUpdaterDlg(file, null, null, false);
            // This depends on the private field name backgroundWorker. If the field is renamed,
            // GetField returns null and the call throws NullReferenceException.
            BackgroundWorker worker = (BackgroundWorker)typeof(FirmwareUpdaterDlg).GetField("backgroundWorker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            FirmWareUpdater firmwareUpdater = new FirmWareUpdater(worker, file);
            firmwareUpdater.Bootloader = new BootloaderHid(IntPtr.Zero);
            firmwareUpdater.DeviceToUpdate = device;
            firmwareUpdater.UseOldCommands = useOldCommands;
            return firmwareUpdater;
        }

        private ArcazeHid connect(string serial)
        {
            ArcazeHid arcazeHid = new ArcazeHid();
            System.Collections.Generic.List<DeviceInfo> boards = new System.Collections.Generic.List<DeviceInfo>();
            arcazeHid.Find(boards);
            // If no board has that serial, List.Find returns null and reading Path throws.
            arcazeHid.Connect(boards.Find(b => b.Serial == serial).Path);
            return arcazeHid;
        }

        [Fact]
        public void FirstRunInvalidatesTheFirmwareTheNextFlashesTheFile()
        {
            ArcazeHid board = connect("0000123");
            // Against a running board, the first Start only switches it into bootloader mode. The
            // second Start flashes the file and leaves bootloader mode.
            Assert.Equal(FirmWareUpdater.Messages.FirmwareInvalidated, updater(firmwareFile, board, false).Start(false));
            Assert.True(standIn.Boards[0].Bootloader);
            Assert.Equal(FirmWareUpdater.Messages.Success, updater(firmwareFile, board, false).Start(false));
            Assert.False(standIn.Boards[0].Bootloader);
            // ArraySegment limits the comparison to the first three bytes of sector 2 on board 0.
            Assert.Equal(new byte[] { 0x20, 0x21, 0x22 }, new ArraySegment<byte>(standIn.Boards[0].Flash[2], 0, 3));
            board.Disconnect();
        }

        [Fact]
        public void FirmwareBelowV4TakesOnlyTheOldCommand()
        {
            ArcazeHid board = connect("0000456");
            // Board 1 ignores the newer command, so Bootloader stays false until UseOldCommands is
            // set.
            updater(firmwareFile, board, false).Start(false);
            Assert.False(standIn.Boards[1].Bootloader);
            updater(firmwareFile, board, true).Start(false);
            Assert.True(standIn.Boards[1].Bootloader);
            Assert.Equal(FirmWareUpdater.Messages.Success, updater(firmwareFile, board, false).Start(false));
            board.Disconnect();
        }

        [Fact]
        public void MissingFileNoBootloaderAndFailingSector()
        {
            // The constructor reads the file at once, so a missing file fails before Start is ever
            // called.
            Assert.Throws<FileNotFoundException>(() => updater(firmwareFile + ".missing", null, false));
            // With no device to update, Start reports NoBootloaderFound, even though a
            // BootloaderHid is set.
            Assert.Equal(FirmWareUpdater.Messages.NoBootloaderFound, updater(firmwareFile, null, false).Start(false));

            string badFile = Path.GetTempFileName();
            File.WriteAllText(badFile, "<Firmware><Sector Number=\"99\">00</Sector></Firmware>");
            ArcazeHid board = connect("0000123");
            // This run only switches the board into bootloader mode, so its result is ignored. The
            // next run reaches sector 99 and fails with SectorRangeError.
            updater(badFile, board, false).Start(false);
            FirmWareUpdater failing = updater(badFile, board, false);
            Assert.Equal(FirmWareUpdater.Messages.Failed, failing.Start(false));
            Assert.Equal("SectorRangeError", failing.ErrorMessage);
            // A good file still flashes after the failed run, so the failure leaves the board
            // usable.
            Assert.Equal(FirmWareUpdater.Messages.Success, updater(firmwareFile, board, false).Start(false));
            board.Disconnect();
        }

        [Fact]
        public void TheDialogReportsAnUnreadableFirmwareFile()
        {
            string caption = null;
            // GetTempFileName yields an empty file, which the dialog cannot read as firmware.
            using (FirmwareUpdaterDlg dialog = new FirmwareUpdaterDlg(Path.GetTempFileName(), new BootloaderHid(IntPtr.Zero), null, false))
            using (Timer timer = new Timer { Interval = 100 })
            {
                // The message box runs its own loop; the timer reads and closes it there.
                timer.Tick += (sender, e) =>
                {
                    // The only modal form open at that point is the message box.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (box != null)
                    {
                        caption = box.Text;
                        box.Close();
                    }
                };
                timer.Start();
                dialog.Show();
                Gui.Press(dialog, "buttonStart");
                // Pumping messages lets the worker complete and the timer fire. The loop ends once
                // the dialog enables buttonStart again.
                while (!dialog.Controls.Find("buttonStart", true)[0].Enabled)
                    Application.DoEvents();
            }
            Assert.Equal("Failed", caption);
        }
    }
}
