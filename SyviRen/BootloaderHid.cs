/*
 * Identifies one bootloader USB HID device by fixed vendor and product IDs, gives it a
 * BootloaderCommand bound to this instance, and maps numeric bootloader status codes to text in
 * the inherited errMessages table.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using SyviRen.Usb;
namespace SyviRen
{
    public class BootloaderHid : UsbHid
    {
        public BootloaderCommand Command;
        const ushort vid = 0x1690;
        const ushort pid = 0xFE12;
        const ushort deviceNameIdx = 46;

        public BootloaderHid(IntPtr formHandle)
            : base(deviceNameIdx)
        {
           
            Command = new BootloaderCommand(this);
            errMessages.Add(0, "Success");
            errMessages.Add(1, "HashFailure");
            errMessages.Add(2, "FlashFailure");
            errMessages.Add(3, "CompareFailure");
            errMessages.Add(4, "SectorRangeError");
            errMessages.Add(5, "FlashUpdateNotAllowed");
            errMessages.Add(6, "SectornumError");
            errMessages.Add(7, "RamNotCleared");
            errMessages.Add(9, "OutOfSector");
            errMessages.Add(10, "KeyAlreadySet");
            errMessages.Add(11, "KeyNotSet");
            errMessages.Add(12, "FirmwareStillValid");
        }
        public bool Find(List<DeviceInfo> presentDevices)
        {
            // Hands the fixed IDs and name index to the base search, together with the caller's
            // list of present devices.
            return base.Find(vid, pid, deviceNameIdx, presentDevices);
        }
    }
}
