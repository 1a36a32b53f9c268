using System;

namespace SyviRen.Usb
{
    /// <summary>
    /// Describes one board found by UsbHid.Find: its serial, its name, the device file that
    /// reaches it and its firmware version.
    /// </summary>
    public class DeviceInfo
    {
        public struct Attributes
        {
            /// <summary>
            /// Firmware version as the board reports it, 0x521 for V5.21.
            /// </summary>
            public ushort VersionNumber;
        }

        public String Serial = "";
        public String DeviceName = "";
        public String Path = "";
        public Attributes DeviceAttributes;
        public bool Connected;
    }
}
