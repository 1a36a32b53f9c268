using System;

namespace SyviRen
{
    /// <summary>
    /// The commands the bootloader takes, one report each: the code in byte 0, the parameters
    /// after it. The bootloader answers with the code and a result code (BootloaderHid's
    /// errMessages names them).
    /// </summary>
    public class BootloaderCommand
    {
        /// <summary>
        /// Bytes of sector data one report carries.
        /// </summary>
        public const int ChunkSize = 60;

        private const byte writeBuffer = 0x40;
        private const byte programSector = 0x41;
        private const byte startFirmware = 0x42;

        private BootloaderHid hid;

        public BootloaderCommand(BootloaderHid hid)
        {
            this.hid = hid;
        }

        /// <summary>
        /// Writes up to ChunkSize bytes of data, from data[offset], into the sector buffer at offset.
        /// </summary>
        public int CmdWriteBuffer(int offset, byte[] data)
        {
            int count = Math.Min(ChunkSize, data.Length - offset);
            byte[] report = new byte[4 + count];
            report[0] = writeBuffer;
            report[1] = (byte)(offset >> 8);
            report[2] = (byte)offset;
            report[3] = (byte)count;
            Array.Copy(data, offset, report, 4, count);
            return transfer(report);
        }

        /// <summary>
        /// Programs the sector buffer into the given flash sector and clears the buffer.
        /// </summary>
        public int CmdProgramSector(int sector)
        {
            return transfer(new byte[] { programSector, (byte)sector });
        }

        /// <summary>
        /// Leaves the bootloader and starts the firmware.
        /// </summary>
        public int CmdStartFirmware()
        {
            return transfer(new byte[] { startFirmware });
        }

        private int transfer(byte[] report)
        {
            hid.WriteReport(report);
            return hid.ReadReport()[1];
        }
    }
}
