using System;
using System.Collections.Generic;

namespace SyviRen.Usb
{
    /// <summary>
    /// A board running its firmware, found by vendor and product ID.
    /// </summary>
    public class ArcazeHid : UsbHid
    {
        public ArcazeCommand Command;
        const ushort vid = 0x1690;
        const ushort pid = 0xFE11;
        const ushort deviceNameIdx = 46;

        public ArcazeHid()
            : base(deviceNameIdx)
        {
            Command = new ArcazeCommand(this);
        }

        public bool Find(List<DeviceInfo> presentDevices)
        {
            return base.Find(vid, pid, deviceNameIdx, presentDevices);
        }

        /// <summary>
        /// A board shows one device per HID interface; this keeps the first of each serial.
        /// </summary>
        public List<DeviceInfo> RemoveSameSerialDevices(List<DeviceInfo> devices)
        {
            List<DeviceInfo> result = new List<DeviceInfo>(devices.Count);
            foreach (DeviceInfo device in devices)
            {
                if (!result.Exists(d => d.Serial == device.Serial))
                    result.Add(device);
            }
            return result;
        }
    }
}
