/*
 * Runs the ArcazeCon command-line app against the boards of the shared StandIn fixture and checks
 * both what it prints and the board state it leaves behind: port and pin outputs, directions, the
 * selected config, and read-back of input levels and ADC values. Each run builds a new ConsoleApp,
 * but within a test the boards keep their state from one run to the next, so later assertions
 * build on earlier commands. xUnit shares one fixture object among all tests of this class. One
 * test checks ArcazeHid's removal of devices that share a serial.
 */
using System.Collections.Generic;
using ArcazeCon;
using SyviRen.Usb;
using Xunit;

namespace Tests
{
    public class ArcazeConTests : IClassFixture<StandIn>
    {
        private StandIn standIn;

        public ArcazeConTests(StandIn standIn)
        {
            this.standIn = standIn;
        }

        /// <summary>
        /// Returns the text that StandIn.Output gives for a fresh ConsoleApp running these
        /// arguments, so no app state carries over between calls.
        /// </summary>
        private string run(params string[] args)
        {
            return StandIn.Output(() => new ConsoleApp().Run(args));
        }

        [Fact]
        public void NoArgumentsAndHelpPrintTheHelp()
        {
            Assert.Contains("-portread <port> {hex|dec|bin}", run());
            Assert.Contains("Usage:", run("-help"));
        }

        [Fact]
        public void FindListsEachBoardWithSerialFirmwareAndName()
        {
            // Each line holds the index, serial, firmware version and product name.
            string output = run("-find");
            Assert.Contains("1  0000123       V5.21       Stand-in board 1", output);
            Assert.Contains("2  0000456       V3.10       Stand-in board 2", output);
        }

        [Fact]
        public void PortAndPinCommandsSwitchTheBoardsOutputs()
        {
            run("-connect", "0000123", "-portdir", "A", "0x3", "-porton", "A", "0b11");
            Assert.Equal(3, standIn.Boards[0].Direction[0]);
            Assert.Equal(3, standIn.Boards[0].Output[0]);
            // Pins are 1-based on the command line; each value prefix and port B.
            run("-connect", "0000123", "-portset", "B", "0d10", "-pinon", "B", "1", "-portoff", "A", "1", "-pinset", "A", "20", "1", "-pindir", "B", "20", "out", "-setconfig", "2");
            // Port A was 3: -portoff A 1 clears bit 0 to give 2, and -pinset A 20 1 sets bit 19
            // (0x80000). Port B is set to decimal 10, and -pinon B 1 sets bit 0 to give 11. Pin 20
            // of B becomes an output, which is bit 19.
            Assert.Equal(0x80000 | 2, standIn.Boards[0].Output[0]);
            Assert.Equal(11, standIn.Boards[0].Output[1]);
            Assert.Equal(0x80000, standIn.Boards[0].Direction[1]);
            Assert.Equal(2, standIn.Boards[0].Config);
            // -pinoff B 4 clears bit 3 (8) from 11 and leaves 3, and an unprefixed 7 is taken as
            // 7.
            run("-connect", "0000123", "-pinoff", "B", "4", "-portset", "A", "7");
            Assert.Equal(3, standIn.Boards[0].Output[1]);
            Assert.Equal(7, standIn.Boards[0].Output[0]);
        }

        [Fact]
        public void ReadCommandsShowTheInputFileInvertedOnRequest()
        {
            // Port A is 0b101, so pin 3 (bit 2) reads 1 and pin 2 (bit 1) reads 0. B's 0x80000
            // prints as 524288 in decimal, and the ADC line ends with a space.
            standIn.SetInputs("A 0x00005\nB 0x80000\nADC 1 2 3 4 5 1023\n");
            Assert.Equal("1\n0\n00000000000000000101\n5\n524288\n1 2 3 4 5 1023 \n",
                run("-connect", "0000123", "-pinread", "A", "3", "-pinread", "A", "2", "-portread", "A", "bin", "-portread", "A", "hex", "-portread", "B", "dec", "-adcread").Replace("\r", ""));
            // -invertinputs flips all 20 bits: 0x00005 becomes 0xFFFFA, and pin 3 now reads 0.
            Assert.Equal("0\nFFFFA\n", run("-connect", "0000123", "-invertinputs", "-pinread", "A", "3", "-portread", "A", "hex").Replace("\r", ""));
        }

        [Fact]
        public void ErrorsArePrintedUnlessEchoIsOff()
        {
            // No board has serial 9999999.
            Assert.Contains("connect failed", run("-connect", "9999999"));
            // A value that does not parse is reported and sends nothing.
            Assert.Contains("Format Exception", run("-connect", "0000123", "-portset", "B", "5", "-portset", "B", "0xZZ"));
            Assert.Equal(5, standIn.Boards[0].Output[1]);
            Assert.Contains("Format Exception", run("-connect", "0000123", "-setconfig", "x"));
            // A number too large for an int is a parse error too, not a crash.
            Assert.Contains("Format Exception", run("-connect", "0000123", "-portset", "B", "4294967295"));
            Assert.Equal(5, standIn.Boards[0].Output[1]);
            // -pinon followed by a port but no pin number is reported as an index error.
            Assert.Contains("Index out of range", run("-connect", "0000123", "-pinon", "A"));
            // -echooff silences everything, even the failed connect and the read that follows it.
            Assert.Equal("", run("-echooff", "-connect", "9999999", "-portread", "A", "dec"));
        }

        [Fact]
        public void RemoveSameSerialDevicesKeepsTheFirstOfEachSerial()
        {
            List<DeviceInfo> devices = new List<DeviceInfo>
            {
                new DeviceInfo { Serial = "1", Path = "a" },
                new DeviceInfo { Serial = "2", Path = "b" },
                new DeviceInfo { Serial = "1", Path = "c" }
            };
            // Two devices share serial 1, at paths a and c. Only the first one, a, stays, and the
            // order of first appearance is kept.
            List<DeviceInfo> result = new ArcazeHid().RemoveSameSerialDevices(devices);
            Assert.Equal(new[] { "a", "b" }, result.ConvertAll(d => d.Path));
        }
    }
}
