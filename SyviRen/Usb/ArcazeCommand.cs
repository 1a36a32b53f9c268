using System;
using System.Collections.Generic;

namespace SyviRen.Usb
{
    /// <summary>
    /// The commands a board takes. Each command is one report: its code in byte 0, its
    /// parameters after it; the board answers each with one report that repeats the code in
    /// byte 0. Ports are 0 (A) and 1 (B), pins 0..19, values 20 bits, one per pin.
    /// </summary>
    public class ArcazeCommand
    {
        public enum Logic
        {
            Logic
        }

        public enum PortAction
        {
            PortOn,
            PortOff,
            PortSet
        }

        /// <summary>
        /// Data bytes one RAM or config report carries.
        /// </summary>
        public const int ChunkSize = 60;

        private const byte setPinDirection = 0x01;
        private const byte setPin = 0x02;
        private const byte setPortDirection = 0x03;
        private const byte setPort = 0x04;
        private const byte readPort = 0x05;
        private const byte readAdc = 0x06;
        private const byte setConfig = 0x07;
        private const byte writeRam = 0x10;
        private const byte readRam = 0x11;
        private const byte clearRam = 0x12;
        private const byte copyFlashToRam = 0x13;
        private const byte progRamToFlash = 0x14;
        private const byte clearFlash = 0x15;
        private const byte getConfigSize = 0x20;
        private const byte readConfig = 0x21;
        private const byte invalidateConfig = 0x22;
        private const byte startMacros = 0x23;
        private const byte stopMacros = 0x24;
        private const byte printMacros = 0x25;
        private const byte printInReports = 0x26;
        private const byte printAdc = 0x27;
        private const byte invalidateFirmware = 0x30;
        private const byte invalidateFirmwareOld = 0x31;

        private UsbHid hid;

        public ArcazeCommand(UsbHid hid)
        {
            this.hid = hid;
        }

        public void CmdSetPinDirection(int port, int pin, int direction)
        {
            send(setPinDirection, port, pin, direction);
        }

        public void CmdSetPin(int port, int pin, int value)
        {
            send(setPin, port, pin, value);
        }

        public void CmdSetPortDirection(int port, int value)
        {
            send(setPortDirection, port, value >> 16, value >> 8, value);
        }

        public void CmdSetPort(int port, int value, PortAction action)
        {
            send(setPort, port, value >> 16, value >> 8, value, (int)action);
        }

        /// <summary>
        /// Input levels of one port, bit 0 = pin 1.
        /// </summary>
        public int CmdReadPort(int port)
        {
            byte[] answer = send(readPort);
            return (answer[1 + port * 3] << 16) | (answer[2 + port * 3] << 8) | answer[3 + port * 3];
        }

        /// <summary>
        /// Fills data with the level of each pin, port A in 0..19 and port B in 20..39, and returns
        /// the index of the pin that changed last (-1 while none has).
        /// </summary>
        public int CmdReadPort(ref int[] data, Logic logic)
        {
            byte[] answer = send(readPort);
            for (int port = 0; port < 2; port++)
            {
                int value = (answer[1 + port * 3] << 16) | (answer[2 + port * 3] << 8) | answer[3 + port * 3];
                for (int pin = 0; pin < 20; pin++)
                {
                    data[port * 20 + pin] = (value >> pin) & 1;
                }
            }
            return (sbyte)answer[7];
        }

        /// <summary>
        /// The six ADC values, 0..1023.
        /// </summary>
        public int[] CmdReadADC()
        {
            byte[] answer = send(readAdc);
            int[] values = new int[6];
            for (int i = 0; i < 6; i++)
            {
                values[i] = (answer[1 + i * 2] << 8) | answer[2 + i * 2];
            }
            return values;
        }

        public void CmdSetConfig(int config)
        {
            send(setConfig, config);
        }

        /// <summary>
        /// Writes count bytes of data, starting at data[offset], to the board's RAM at addr; one
        /// report carries ChunkSize bytes at most.
        /// </summary>
        public void CmdWriteRam(int addr, int offset, int count, List<byte> data)
        {
            count = Math.Min(Math.Min(count, ChunkSize), data.Count - offset);
            byte[] report = new byte[4 + count];
            report[0] = writeRam;
            report[1] = (byte)(addr >> 8);
            report[2] = (byte)addr;
            report[3] = (byte)count;
            data.CopyTo(offset, report, 4, count);
            transfer(report);
        }

        /// <summary>
        /// Writes count bytes of data, starting at data[offset], in as many reports as needed.
        /// </summary>
        public void WriteRam(int addr, int offset, int count, List<byte> data)
        {
            for (int done = 0; done < count; done += ChunkSize)
            {
                CmdWriteRam(addr + done, offset + done, Math.Min(ChunkSize, count - done), data);
            }
        }

        /// <summary>
        /// ChunkSize bytes of the board's RAM from addr.
        /// </summary>
        public List<byte> CmdReadRam(int addr)
        {
            byte[] answer = send(readRam, addr >> 8, addr);
            return new List<byte>(new ArraySegment<byte>(answer, 1, ChunkSize));
        }

        public List<byte> ReadRam(int addr, int count)
        {
            List<byte> result = new List<byte>(count);
            while (result.Count < count)
            {
                result.AddRange(CmdReadRam(addr + result.Count));
            }
            result.RemoveRange(count, result.Count - count);
            return result;
        }

        public void CmdClearRam()
        {
            send(clearRam);
        }

        public void CmdCopyFlashToRam(int sector)
        {
            send(copyFlashToRam, sector);
        }

        public void CmdProgRamToFlash(int sector)
        {
            send(progRamToFlash, sector);
        }

        public void CmdClearFlash()
        {
            send(clearFlash);
        }

        /// <summary>
        /// Size in bytes of the configuration stored on the board, 0 when it holds none.
        /// </summary>
        public int GetConfigSize()
        {
            byte[] answer = send(getConfigSize);
            return (answer[1] << 8) | answer[2];
        }

        public void ReadConfig(ref List<byte> configData)
        {
            int size = GetConfigSize();
            configData.Clear();
            while (configData.Count < size)
            {
                byte[] answer = send(readConfig, configData.Count >> 8, configData.Count);
                configData.AddRange(new ArraySegment<byte>(answer, 1, Math.Min(ChunkSize, size - configData.Count)));
            }
        }

        public void CmdInvalidateConfig()
        {
            send(invalidateConfig);
        }

        public void CmdStartMacros()
        {
            send(startMacros);
        }

        public void CmdStopMacros()
        {
            send(stopMacros);
        }

        public void CmdPrintMacros()
        {
            send(printMacros);
        }

        public void CmdPrintInReports()
        {
            send(printInReports);
        }

        public void CmdPrintADC()
        {
            send(printAdc);
        }

        /// <summary>
        /// Makes the firmware invalid, so that the board restarts in its bootloader. Firmware
        /// below V4.00 knows only the old form of the command.
        /// </summary>
        public void CmdInvalidateFirmware(bool useOldCommand)
        {
            send(useOldCommand ? invalidateFirmwareOld : invalidateFirmware);
        }

        private byte[] send(byte command, params int[] parameters)
        {
            byte[] report = new byte[1 + parameters.Length];
            report[0] = command;
            for (int i = 0; i < parameters.Length; i++)
            {
                report[i + 1] = (byte)parameters[i];
            }
            return transfer(report);
        }

        private byte[] transfer(byte[] report)
        {
            hid.WriteReport(report);
            return hid.ReadReport();
        }
    }
}
