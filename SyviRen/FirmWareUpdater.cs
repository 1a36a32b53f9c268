using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using SyviRen.Usb;

namespace SyviRen
{
    /// <summary>
    /// Updates a board's firmware from a firmware file, which holds
    /// &lt;Firmware&gt;&lt;Sector Number="n"&gt;hex bytes&lt;/Sector&gt;...&lt;/Firmware&gt;.
    /// A board that runs its firmware is first told to invalidate it, so that it restarts in its
    /// bootloader; the next run finds the bootloader and flashes the file.
    /// </summary>
    public class FirmWareUpdater
    {
        public enum Messages
        {
            Success,
            Failed,
            FirmwareInvalidated,
            NoBootloaderFound
        }

        public BootloaderHid Bootloader;
        public UsbHid DeviceToUpdate;
        /// <summary>
        /// Firmware below V4.00 takes the old form of the invalidate command.
        /// </summary>
        public bool UseOldCommands;
        /// <summary>
        /// The name of the result code that made the last run fail.
        /// </summary>
        public String ErrorMessage = "";

        private BackgroundWorker worker;
        private List<KeyValuePair<int, byte[]>> sectors = new List<KeyValuePair<int, byte[]>>();

        /// <summary>
        /// Reads the firmware file; a missing file throws FileNotFoundException.
        /// </summary>
        public FirmWareUpdater(BackgroundWorker worker, string xmlFile)
        {
            this.worker = worker;
            XmlDocument firmware = new XmlDocument();
            firmware.Load(xmlFile);
            foreach (XmlElement sector in firmware.SelectNodes("Firmware/Sector"))
            {
                String hex = sector.InnerText.Trim();
                byte[] data = new byte[hex.Length / 2];
                for (int i = 0; i < data.Length; i++)
                {
                    data[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
                }
                sectors.Add(new KeyValuePair<int, byte[]>(int.Parse(sector.GetAttribute("Number")), data));
            }
        }

        /// <summary>
        /// One step of the update, as the class comment says. waitForBootloader is not used: the
        /// user starts the second run himself, as the dialog asks.
        /// </summary>
        public Messages Start(bool waitForBootloader)
        {
            List<DeviceInfo> bootloaders = new List<DeviceInfo>();
            if (!Bootloader.Find(bootloaders) || !Bootloader.Connect(bootloaders[0].Path))
            {
                if (DeviceToUpdate == null || !DeviceToUpdate.Info.Connected)
                    return Messages.NoBootloaderFound;
                new ArcazeCommand(DeviceToUpdate).CmdInvalidateFirmware(UseOldCommands);
                return Messages.FirmwareInvalidated;
            }

            try
            {
                for (int i = 0; i < sectors.Count; i++)
                {
                    int result = 0;
                    for (int offset = 0; offset < sectors[i].Value.Length && result == 0; offset += BootloaderCommand.ChunkSize)
                    {
                        result = Bootloader.Command.CmdWriteBuffer(offset, sectors[i].Value);
                    }
                    if (result == 0)
                        result = Bootloader.Command.CmdProgramSector(sectors[i].Key);
                    if (result != 0)
                    {
                        ErrorMessage = Bootloader.errMessages.ContainsKey(result) ? Bootloader.errMessages[result] : result.ToString();
                        return Messages.Failed;
                    }
                    worker.ReportProgress((i + 1) * 100 / sectors.Count);
                }
                Bootloader.Command.CmdStartFirmware();
                return Messages.Success;
            }
            finally
            {
                Bootloader.Disconnect();
            }
        }
    }
}
