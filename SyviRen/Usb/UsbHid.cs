using System;
using System.Collections.Generic;
using System.IO;

namespace SyviRen.Usb
{
    /// <summary>
    /// Finds HID boards and exchanges 64-byte reports with the connected one. Boards are found
    /// through sysfs and reached through their hidraw device file.
    /// </summary>
    public class UsbHid
    {
        public const int ReportSize = 64;

        /// <summary>
        /// Root under which sys/ and dev/ are looked up. The environment variable SYVIREN_USB_ROOT
        /// sets it; without it the real system is used.
        /// </summary>
        public static String Root = Environment.GetEnvironmentVariable("SYVIREN_USB_ROOT") ?? "/";

        /// <summary>
        /// Readable names of the result codes a board answers with.
        /// </summary>
        public Dictionary<int, String> errMessages = new Dictionary<int, String>();
        public DeviceInfo Info = new DeviceInfo();

        private ushort deviceNameIdx;
        private FileStream stream;

        public UsbHid(ushort deviceNameIdx)
        {
            this.deviceNameIdx = deviceNameIdx;
        }

        /// <summary>
        /// Replaces the content of presentDevices with the boards of the given vendor and product
        /// IDs, one entry per hidraw node. sysfs holds no indexed strings, so the name is the
        /// product string whatever nameIdx says.
        /// </summary>
        public bool Find(ushort vid, ushort pid, ushort nameIdx, List<DeviceInfo> presentDevices)
        {
            presentDevices.Clear();
            String devices = System.IO.Path.Combine(Root, "sys/bus/usb/devices");
            if (!Directory.Exists(devices))
                return false;

            foreach (String device in Directory.GetDirectories(devices))
            {
                if (readHex(device, "idVendor") != vid || readHex(device, "idProduct") != pid)
                    continue;

                // device/<interface>/<hid device>/hidraw/hidrawN
                foreach (String usbInterface in Directory.GetDirectories(device, System.IO.Path.GetFileName(device) + ":*"))
                {
                    foreach (String hidDevice in Directory.GetDirectories(usbInterface))
                    {
                        String hidraw = System.IO.Path.Combine(hidDevice, "hidraw");
                        if (!Directory.Exists(hidraw))
                            continue;
                        foreach (String node in Directory.GetDirectories(hidraw))
                        {
                            DeviceInfo info = new DeviceInfo();
                            info.Serial = readText(device, "serial");
                            info.DeviceName = readText(device, "product");
                            info.Path = System.IO.Path.Combine(Root, "dev", System.IO.Path.GetFileName(node));
                            info.DeviceAttributes.VersionNumber = (ushort)readHex(device, "bcdDevice");
                            presentDevices.Add(info);
                        }
                    }
                }
            }
            return presentDevices.Count > 0;
        }

        public bool Connect(String path)
        {
            Disconnect();
            try
            {
                stream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
            Info = new DeviceInfo();
            Info.Path = path;
            Info.Connected = true;
            return true;
        }

        public void Disconnect()
        {
            if (stream != null)
            {
                stream.Close();
                stream = null;
            }
            Info.Connected = false;
        }

        /// <summary>
        /// Sends one report (report ID 0, then data padded to 64 bytes). Without a connection, or
        /// when the board is gone, nothing is sent and the result is false.
        /// </summary>
        public bool WriteReport(byte[] data)
        {
            if (stream == null)
                return false;
            byte[] report = new byte[ReportSize + 1];
            Array.Copy(data, 0, report, 1, Math.Min(data.Length, ReportSize));
            try
            {
                stream.Write(report, 0, report.Length);
                stream.Flush();
                return true;
            }
            catch (IOException)
            {
                Disconnect();
                return false;
            }
        }

        /// <summary>
        /// Reads one 64-byte report; all zeros without a connection.
        /// </summary>
        public byte[] ReadReport()
        {
            byte[] report = new byte[ReportSize];
            int count = 0;
            try
            {
                while (stream != null && count < ReportSize)
                {
                    int read = stream.Read(report, count, ReportSize - count);
                    if (read == 0)
                        break;
                    count += read;
                }
            }
            catch (IOException)
            {
                Disconnect();
            }
            return report;
        }

        private static String readText(String dir, String name)
        {
            String file = System.IO.Path.Combine(dir, name);
            return File.Exists(file) ? File.ReadAllText(file).Trim() : "";
        }

        private static int readHex(String dir, String name)
        {
            int value;
            return int.TryParse(readText(dir, name), System.Globalization.NumberStyles.HexNumber, null, out value) ? value : -1;
        }
    }
}
