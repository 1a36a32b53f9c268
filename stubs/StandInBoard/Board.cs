// Stand-in board: one board's state and its answers to the commands the programs send.
using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace StandInBoard
{
    /// <summary>
    /// One stand-in board. It shows up under the root as a USB device in sysfs with a hidraw node
    /// whose device file is a pseudo-terminal, and answers each 65-byte report with 64 bytes. Input
    /// levels and ADC values come from the root's input file; what the board does is printed.
    /// </summary>
    public class Board
    {
        public const int SectorSize = 4096;
        public const int SectorCount = 16;
        /// <summary>
        /// The flash sector that holds the configuration: its bytes up to the first zero byte.
        /// </summary>
        public const int ConfigSector = 15;
        const int chunkSize = 60;

        public readonly string Serial;
        public readonly ushort Version;
        public readonly int[] Direction = new int[2];
        public readonly int[] Output = new int[2];
        public readonly byte[] Ram = new byte[SectorSize];
        public readonly byte[][] Flash = new byte[SectorCount][];
        public int Config;
        public bool MacrosRunning;
        public bool Bootloader;

        private readonly string root;
        private readonly int number;
        private readonly Pty pty = new Pty();
        private readonly TextWriter console = Console.Out;
        private int[] lastLevels;
        private int lastChanged = -1;

        public Board(string root, int number, string serial, ushort version)
        {
            this.root = root;
            this.number = number;
            Serial = serial;
            Version = version;
            for (int i = 0; i < SectorCount; i++)
                Flash[i] = new byte[SectorSize];
        }

        public static string InputFile(string root)
        {
            return Path.Combine(root, "inputs.txt");
        }

        public void Start()
        {
            Publish(0xFE11);
            Thread thread = new Thread(run);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Creates the board's sysfs entries with the given product ID and its device file.
        /// </summary>
        public void Publish(int productId)
        {
            // In Linux sysfs the entries under bus/usb/devices are symlinks into /sys/devices that
            // the kernel makes. Here they are plain folders under the root, deleted and rebuilt on
            // each call so that a new product ID replaces the old tree.
            string device = Path.Combine(root, "sys/bus/usb/devices/1-" + number);
            string hidraw = "hidraw" + number;
            if (Directory.Exists(device))
                Directory.Delete(device, true);
            Directory.CreateDirectory(Path.Combine(device, "1-" + number + ":1.0", "0003:1690:" + productId.ToString("X4") + "." + number.ToString("X4"), "hidraw", hidraw));
            File.WriteAllText(Path.Combine(device, "idVendor"), "1690\n");
            File.WriteAllText(Path.Combine(device, "idProduct"), productId.ToString("x4") + "\n");
            File.WriteAllText(Path.Combine(device, "bcdDevice"), Version.ToString("x4") + "\n");
            File.WriteAllText(Path.Combine(device, "serial"), Serial + "\n");
            File.WriteAllText(Path.Combine(device, "product"), "Stand-in board " + number + "\n");
            string dev = Path.Combine(root, "dev");
            Directory.CreateDirectory(dev);
            File.Delete(Path.Combine(dev, hidraw));
            // On Linux the hidraw device file is a character device node that the kernel creates.
            // Here it is a symlink to the slave side of a pseudo-terminal, replaced on each
            // Publish.
            Pty.symlink(pty.SlavePath, Path.Combine(dev, hidraw));
        }

        private void run()
        {
            byte[] report = new byte[65];
            // A hidraw node passes one whole report per read or write, and the first byte written
            // is the report number. A pseudo-terminal is a plain byte stream with no report
            // boundaries, so the loop collects exactly 65 bytes per request and then drops that
            // first byte.
            while (pty.Read(report, report.Length))
            {
                pty.Write(Handle(report.Skip(1).ToArray()));
            }
        }

        private void print(string text)
        {
            console.WriteLine("[" + Serial + "] " + text);
        }

        private static string port(int p)
        {
            return p == 0 ? "A" : "B";
        }

        private static string pins(int value)
        {
            return string.Join(" ", Enumerable.Range(0, 20).Where(i => (value >> i & 1) != 0).Select(i => (i + 1).ToString()));
        }

        private void printOutputs(int p)
        {
            print("port " + port(p) + " outputs on: " + pins(Output[p] & Direction[p]) + " (output pins: " + pins(Direction[p]) + ")");
        }

        /// <summary>
        /// Levels of port A and B and the six ADC values from the input file, which holds lines
        /// such as "A 0x00005", "B 0x00000" and "ADC 0 100 200 300 400 1023".
        /// </summary>
        private int[] readInputs()
        {
            int[] values = new int[8];
            foreach (string line in File.ReadAllLines(InputFile(root)))
            {
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length >= 2 && (parts[0] == "A" || parts[0] == "B"))
                    values[parts[0] == "A" ? 0 : 1] = Convert.ToInt32(parts[1], 16) & 0xFFFFF;
                if (parts.Length >= 7 && parts[0] == "ADC")
                    for (int i = 0; i < 6; i++)
                        values[2 + i] = int.Parse(parts[1 + i]);
            }
            if (lastLevels != null)
            {
                for (int i = 0; i < 40; i++)
                {
                    if (((lastLevels[i / 20] ^ values[i / 20]) >> (i % 20) & 1) != 0)
                        lastChanged = i;
                }
            }
            lastLevels = values;
            return values;
        }

        private int configSize()
        {
            int size = Array.IndexOf(Flash[ConfigSector], (byte)0);
            return size < 0 ? SectorSize : size;
        }

        /// <summary>
        /// Carries out one command report and returns the answer report.
        /// </summary>
        public byte[] Handle(byte[] data)
        {
            if (Bootloader)
                return handleBootloader(data);
            byte[] answer = new byte[64];
            answer[0] = data[0];
            int p = data[1] & 1;
            int value = data[2] << 16 | data[3] << 8 | data[4];
            int addr = data[1] << 8 | data[2];
            int sector = data[1] % SectorCount;
            switch (data[0])
            {
                case 0x01:
                    Direction[p] = data[3] != 0 ? Direction[p] | 1 << data[2] : Direction[p] & ~(1 << data[2]);
                    print("port " + port(p) + " pin " + (data[2] + 1) + " is " + (data[3] != 0 ? "output" : "input"));
                    printOutputs(p);
                    break;
                case 0x02:
                    Output[p] = data[3] != 0 ? Output[p] | 1 << data[2] : Output[p] & ~(1 << data[2]);
                    printOutputs(p);
                    break;
                case 0x03:
                    Direction[p] = value & 0xFFFFF;
                    printOutputs(p);
                    break;
                case 0x04:
                    Output[p] = data[5] == 0 ? Output[p] | value : data[5] == 1 ? Output[p] & ~value : value;
                    Output[p] &= 0xFFFFF;
                    printOutputs(p);
                    break;
                case 0x05:
                    int[] levels = readInputs();
                    for (int i = 0; i < 2; i++)
                    {
                        answer[1 + i * 3] = (byte)(levels[i] >> 16);
                        answer[2 + i * 3] = (byte)(levels[i] >> 8);
                        answer[3 + i * 3] = (byte)levels[i];
                    }
                    answer[7] = (byte)lastChanged;
                    print("inputs read: A " + levels[0].ToString("X5") + ", B " + levels[1].ToString("X5"));
                    break;
                case 0x06:
                    int[] inputs = readInputs();
                    for (int i = 0; i < 6; i++)
                    {
                        answer[1 + i * 2] = (byte)(inputs[2 + i] >> 8);
                        answer[2 + i * 2] = (byte)inputs[2 + i];
                    }
                    print("ADC read");
                    break;
                case 0x07:
                    Config = data[1];
                    print("config " + Config + " selected");
                    break;
                case 0x10:
                    int count = Math.Min(Math.Min((int)data[3], chunkSize), SectorSize - addr);
                    Array.Copy(data, 4, Ram, addr, Math.Max(count, 0));
                    print("RAM written: " + count + " bytes at " + addr.ToString("X4"));
                    break;
                case 0x11:
                    Array.Copy(Ram, Math.Min(addr, SectorSize), answer, 1, Math.Max(Math.Min(chunkSize, SectorSize - addr), 0));
                    break;
                case 0x12:
                    Array.Clear(Ram, 0, SectorSize);
                    print("RAM cleared");
                    break;
                case 0x13:
                    Array.Copy(Flash[sector], Ram, SectorSize);
                    print("flash sector " + sector + " copied to RAM");
                    break;
                case 0x14:
                    Array.Copy(Ram, Flash[sector], SectorSize);
                    print("RAM programmed to flash sector " + sector);
                    break;
                case 0x15:
                    foreach (byte[] s in Flash)
                        Array.Clear(s, 0, SectorSize);
                    print("flash cleared");
                    break;
                case 0x20:
                    answer[1] = (byte)(configSize() >> 8);
                    answer[2] = (byte)configSize();
                    break;
                case 0x21:
                    Array.Copy(Flash[ConfigSector], Math.Min(addr, SectorSize), answer, 1, Math.Max(Math.Min(chunkSize, SectorSize - addr), 0));
                    break;
                case 0x22:
                    Flash[ConfigSector][0] = 0;
                    print("configuration invalidated");
                    break;
                case 0x23:
                case 0x24:
                    MacrosRunning = data[0] == 0x23;
                    print("macros " + (MacrosRunning ? "started" : "stopped"));
                    break;
                case 0x25:
                    print("macros " + (MacrosRunning ? "running" : "stopped") + ", config " + Config + ", " + configSize() + " bytes of configuration in flash sector " + ConfigSector);
                    break;
                case 0x26:
                    int[] inReport = readInputs();
                    print("in-report: A " + inReport[0].ToString("X5") + ", B " + inReport[1].ToString("X5"));
                    break;
                case 0x27:
                    print("ADC: " + string.Join(" ", readInputs().Skip(2)));
                    break;
                case 0x30:
                case 0x31:
                    // Firmware below V4.00 knows only the old form, 0x31.
                    if (data[0] == 0x30 && Version < 0x400)
                        goto default;
                    print("firmware invalidated, restarting as bootloader");
                    Bootloader = true;
                    Publish(0xFE12);
                    break;
                default:
                    answer[0] = 0xFF;
                    print("unknown command " + data[0].ToString("X2"));
                    break;
            }
            return answer;
        }

        /// <summary>
        /// The bootloader: sector data goes into RAM, then into a flash sector; byte 1 of the
        /// answer is the result code, 0 for success.
        /// </summary>
        private byte[] handleBootloader(byte[] data)
        {
            byte[] answer = new byte[64];
            answer[0] = data[0];
            int offset = data[1] << 8 | data[2];
            switch (data[0])
            {
                case 0x40:
                    if (data[3] > chunkSize || offset + data[3] > SectorSize)
                        answer[1] = 9; // OutOfSector
                    else
                        Array.Copy(data, 4, Ram, offset, data[3]);
                    break;
                case 0x41:
                    if (data[1] >= SectorCount)
                    {
                        answer[1] = 4; // SectorRangeError
                        print("bootloader: no flash sector " + data[1]);
                        break;
                    }
                    Array.Copy(Ram, Flash[data[1]], SectorSize);
                    Array.Clear(Ram, 0, SectorSize);
                    print("bootloader: flash sector " + data[1] + " programmed");
                    break;
                case 0x42:
                    print("bootloader: starting the firmware");
                    Bootloader = false;
                    Publish(0xFE11);
                    break;
                default:
                    answer[0] = 0xFF;
                    print("bootloader: unknown command " + data[0].ToString("X2"));
                    break;
            }
            return answer;
        }
    }
}
