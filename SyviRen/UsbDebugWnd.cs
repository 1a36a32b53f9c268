/*
 * Runs a debug form that sends single commands to an ArcazeHid device through its Command object
 * and shows the results in listBox1. The owner must assign the device through the write-only
 * Arcaze property before the buttons are used. Of the handlers, only Read Ram and Write Ram check
 * it for null. RAM reads are first copied into the shared ram buffer and then rendered from there.
 * Config bytes, port states and ADC channels are listed directly, and the ADC channels are also
 * drawn as progress bars.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SyviRen.Usb;
using System.Globalization;

namespace SyviRen
{
    public partial class UsbDebugWnd : Form
    {
        /// <summary>
        /// Shared staging buffer, constructed with 4096. The read handlers fill it before rendering
        /// it into listBox1.
        /// </summary>
        private Buffer ram = new Buffer(4096);
        private ArcazeHid arcaze;
        public ArcazeHid Arcaze { set { arcaze = value; } }

        public UsbDebugWnd()
        {
            InitializeComponent();
        }

        private void buttonReadRam_Click(object sender, EventArgs e)
        {
            if (arcaze != null)
            {
                // The address box is parsed as plain hex digits, so the text "10" selects address
                // 16.
                int addr = int.Parse(textBoxAddr.Text, NumberStyles.HexNumber);
                ram.WriteList(addr, arcaze.Command.CmdReadRam(addr), 0);
                listBox1.Items.Clear();
                ram.WriteToListBox(listBox1, 0, 0x10, 32);
            }
        }

        private void buttonWriteRam_Click(object sender, EventArgs e)
        {
            if (arcaze != null)
            {
                int addr = int.Parse(textBoxWriteAddr.Text, NumberStyles.HexNumber);
                BufferList writeBuf = new BufferList();
                // The text is packed into one report's data bytes, all of which are sent.
                writeBuf.AddString(textBoxString.Text, ArcazeCommand.ChunkSize);
                // The whole chunk is sent, not just the length of the text.
                arcaze.Command.CmdWriteRam(addr, 0, ArcazeCommand.ChunkSize, writeBuf.DataList);
            }
        }

        private void buttonBlockWriteRam_Click(object sender, EventArgs e)
        {
            // Fills 4096 * 3 / 2 = 6144 big-endian 16-bit words holding even numbers, which is
            // 12288 bytes. For example, i = 0x81 gives temp = 0x102 and adds bytes 0x01 then 0x02.
            List<byte> writeBuf = new List<byte>(4096 * 3);
            for (int i = 0; i < 4096 * 3 / 2; i++)
            {
                int temp = i * 2;
                writeBuf.Add((byte)((temp >> 8) & 0xff));
                writeBuf.Add((byte)((temp >> 0) & 0xff));
            }
            arcaze.Command.WriteRam(0, 0, 4096, writeBuf);

        }

        private void buttonBlockReadRam_Click(object sender, EventArgs e)
        {
            // Unlike buttonReadRam_Click, this neither checks arcaze for null nor reads an address
            // box; it always starts at 0.
            ram.WriteList(0, arcaze.Command.ReadRam(0, 4096), 4096);
            listBox1.Items.Clear();
            ram.WriteToListBox(listBox1, 0, 0x10, 32);
        }

        private void buttonClearRam_Click(object sender, EventArgs e)
        {
            arcaze.Command.CmdClearRam();
        }

        private void buttonCopyFlashToRam_Click(object sender, EventArgs e)
        {
            // Sector numbers are parsed as decimal, unlike the hex RAM addresses.
            int sectorNo = int.Parse(textBoxSectorNo.Text, NumberStyles.Integer);
            arcaze.Command.CmdCopyFlashToRam(sectorNo);
        }

        private void buttonProgFlash_Click(object sender, EventArgs e)
        {
            int sectorNo = int.Parse(textBoxSectorNo.Text, NumberStyles.Integer);
            arcaze.Command.CmdProgRamToFlash(sectorNo);
        }

        private void buttonGetConfigSize_Click(object sender, EventArgs e)
        {
            int size = arcaze.Command.GetConfigSize();
            textBoxConfigSize.Text = size.ToString();
        }

        private void buttonReadConfig_Click(object sender, EventArgs e)
        {
            List<byte> configData = new List<byte>();
            // ReadConfig fills the list passed by ref. The dump is then sized to however many
            // bytes came back, 16 per row.
            arcaze.Command.ReadConfig(ref configData);
            BufferList configList = new BufferList();
            configList.Add(configData);
            listBox1.Items.Clear();
            configList.WriteToListBox(listBox1, 0, configList.DataList.Count, 16);
        }

        private void buttonValidateConfig_Click(object sender, EventArgs e)
        {
        }

        private void buttonInvalidateConfig_Click(object sender, EventArgs e)
        {
            arcaze.Command.CmdInvalidateConfig();
        }

        private void buttonStartMacros_Click(object sender, EventArgs e)
        {
            arcaze.Command.CmdStartMacros();
        }

        private void buttonStopMacros_Click(object sender, EventArgs e)
        {
            arcaze.Command.CmdStopMacros();
        }

        private void buttonReadInputs_Click(object sender, EventArgs e)
        {
            int[] dataLogic = new int[40];

            // The returned value is listed as LastChanged, and the array is filled in place.
            int lastChanged = arcaze.Command.CmdReadPort(ref dataLogic, ArcazeCommand.Logic.Logic);
            String logicString = "";
            String physicalString = "";
            listBox1.Items.Add("LastChanged: " + lastChanged.ToString());
            // The first output line shows entries 0 to 19 of the array, and the second shows
            // entries 20 to 39.
            for (int i = 0; i < 20; i++)
            {
                logicString += dataLogic[i].ToString() + " ";
                physicalString += dataLogic[i+20].ToString() + " ";
            }
            listBox1.Items.Add(logicString);
            listBox1.Items.Add(physicalString);
        }

        private void buttonPrintMacros_Click(object sender, EventArgs e)
        {
            arcaze.Command.CmdPrintMacros();
        }

        private void buttonPrintInReports_Click(object sender, EventArgs e)
        {
            arcaze.Command.CmdPrintInReports();
        }

        private void buttonPrintADC_Click(object sender, EventArgs e)
        {
            arcaze.Command.CmdPrintADC();
        }

        private void buttonReadADC_Click(object sender, EventArgs e)
        {
            // The first six entries are used as channels 0 to 5. Each must lie between 0 and the
            // bar's Maximum of 1024 set in the designer, or setting ProgressBar.Value throws.
            int[] analogInputs = arcaze.Command.CmdReadADC();
            for (int i = 0; i < 6; i++)
            {
                listBox1.Items.Add("Channel " + i.ToString() + ": " + analogInputs[i].ToString());
            }
            progressBarAdc0.Value = analogInputs[0];
            progressBarAdc1.Value = analogInputs[1];
            progressBarAdc2.Value = analogInputs[2];
            progressBarAdc3.Value = analogInputs[3];
            progressBarAdc4.Value = analogInputs[4];
            progressBarAdc5.Value = analogInputs[5];
        }

        private void buttonClearFlash_Click(object sender, EventArgs e)
        {
            arcaze.Command.CmdClearFlash();
        }

     }
}
