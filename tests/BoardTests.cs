/*
 * Drives the main window and its USB debug window against the StandIn fixture's boards, and checks
 * the debug window's list box and the boards' RAM, flash, config and macro state. The constructor
 * points UsbHid.Root at the fixture, selects the first board and opens the debug window. xUnit
 * builds a new instance for each test, so each test gets a fresh window, while one fixture object
 * serves the whole class. Buttons are pressed through press, which first brings their tab page
 * forward.
 */
using System.Linq;
using System.Windows.Forms;
using SyviRen;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The board selection of the main window and the USB debug window it opens, against the
    /// stand-in.
    /// </summary>
    public class BoardTests : IClassFixture<StandIn>, System.IDisposable
    {
        private StandIn standIn;
        private MainForm form;
        private UsbDebugWnd debug;

        public BoardTests(StandIn standIn)
        {
            this.standIn = standIn;
            // UsbHid.Root is static, so this setting also holds for any later code in the process
            // that reads it.
            SyviRen.Usb.UsbHid.Root = standIn.Root;
            form = new MainForm();
            form.Show();
            ((ToolStripComboBox)Gui.Item(form, "boardComboBox")).SelectedIndex = 0;
            Gui.Click(form, "usbDebugMenuItem");
            // Single throws unless exactly one owned form exists, so the constructor fails at once
            // if the menu item opened none or several.
            debug = (UsbDebugWnd)form.OwnedForms.Single();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// PerformClick raises Click only for a button that can be selected, and a button on a tab
        /// page that is not shown is not visible, so the button's tab page is selected first.
        /// </summary>
        private void press(string button)
        {
            Button pressed = (Button)debug.Controls.Find(button, true).Single();
            Control page = pressed.Parent;
            // Every button passed in must sit on a TabPage; otherwise the walk runs off the top
            // and page becomes null.
            while (!(page is TabPage))
                page = page.Parent;
            ((TabControl)page.Parent).SelectedTab = (TabPage)page;
            pressed.PerformClick();
        }

        private void enter(string textBox, string text)
        {
            debug.Controls.Find(textBox, true).Single().Text = text;
        }

        /// <summary>
        /// Returns the lines shown in the debug window's first ListBox.
        /// </summary>
        private string[] lines()
        {
            return Gui.First<ListBox>(debug).Items.Cast<string>().ToArray();
        }

        [Fact]
        public void BoardsAreListedAndTheChosenOneConnected()
        {
            ToolStripComboBox boards = (ToolStripComboBox)Gui.Item(form, "boardComboBox");
            Assert.Equal(new[] { "0000123  V5.21  Stand-in board 1", "0000456  V3.10  Stand-in board 2" }, boards.Items.Cast<string>());
            enter("textBoxWriteAddr", "0");
            enter("textBoxString", "x");
            press("buttonWriteRam");
            Assert.Equal((byte)'x', standIn.Boards[0].Ram[0]);
        }

        [Fact]
        public void RamIsWrittenReadAndKeptInFlash()
        {
            // The address boxes take hex: "10" lands at 0x10. The read shows 54 65 73 74 ("Test")
            // 16 bytes into its first line, and Ram[0x10] confirms it below.
            enter("textBoxWriteAddr", "10");
            enter("textBoxString", "Test");
            press("buttonWriteRam");
            enter("textBoxAddr", "10");
            press("buttonReadRam");
            Assert.StartsWith("0000: 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 54 65 73 74 00", lines()[0]);

            // Sector 3 stays in the box, so buttonCopyFlashToRam reads back the sector just
            // programmed and puts 'T' at 0x10 again.
            enter("textBoxSectorNo", "3");
            press("buttonProgFlash");
            press("buttonClearRam");
            Assert.Equal(0, standIn.Boards[0].Ram[0x10]);
            press("buttonCopyFlashToRam");
            Assert.Equal((byte)'T', standIn.Boards[0].Ram[0x10]);

            press("buttonBlockWriteRam");
            press("buttonBlockReadRam");
            Assert.StartsWith("0000: 00 00 00 02 00 04 00 06", lines()[0]);
            Assert.StartsWith("01E0: 01 E0 01 E2", lines()[15]);
            Assert.Equal(0xFE, standIn.Boards[0].Ram[4095]);
            // Clearing flash also zeroes sector 3, which held "Test" from above.
            press("buttonClearFlash");
            Assert.Equal(0, standIn.Boards[0].Flash[3][0x10]);
        }

        [Fact]
        public void ConfigurationBytesComeFromTheirFlashSector()
        {
            // RAM is cleared first, so the 18 'x' (0x78) bytes are followed by zeros when they are
            // programmed into sector 15.
            press("buttonClearRam");
            enter("textBoxWriteAddr", "0");
            enter("textBoxString", new string('x', 18));
            press("buttonWriteRam");
            enter("textBoxSectorNo", "15");
            press("buttonProgFlash");
            press("buttonGetConfigSize");
            Assert.Equal("18", debug.Controls.Find("textBoxConfigSize", true).Single().Text);
            press("buttonReadConfig");
            // Configuration bytes are listed 16 to a line, unlike the 32 of the RAM read: 18 bytes
            // fill one line and leave two at 0010.
            Assert.Equal(new[] { "0000:" + string.Concat(Enumerable.Repeat(" 78", 16)), "0010: 78 78" }, lines());
            press("buttonInvalidateConfig");
            press("buttonGetConfigSize");
            Assert.Equal("0", debug.Controls.Find("textBoxConfigSize", true).Single().Text);
        }

        [Fact]
        public void InputsMacrosAndAnalogValuesComeFromTheBoard()
        {
            // Each pin prints as 0 or 1 followed by a space, pin 1 first. A = 0x3 sets pins 1 and
            // 2, and B = 0x80000 sets only pin 20. The first list line is skipped.
            standIn.SetInputs("A 0x00003\nB 0x80000\nADC 0 10 20 30 40 1024\n");
            press("buttonReadInputs");
            Assert.Equal(new[] { "1 1" + string.Concat(Enumerable.Repeat(" 0", 18)) + " ", string.Concat(Enumerable.Repeat("0 ", 19)) + "1 " }, lines().Skip(1));
            press("buttonReadADC");
            // An ADC value of 1024 must fit each progress bar, because ProgressBar.Value throws
            // for a value above Maximum.
            Assert.Equal(new[] { 0, 10, 20, 30, 40, 1024 }, Enumerable.Range(0, 6).Select(i => ((ProgressBar)debug.Controls.Find("progressBarAdc" + i, true).Single()).Value));
            press("buttonStartMacros");
            Assert.True(standIn.Boards[0].MacrosRunning);
            press("buttonStopMacros");
            Assert.False(standIn.Boards[0].MacrosRunning);
        }
    }
}
