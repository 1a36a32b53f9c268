using System;
using System.Collections.Generic;
using System.Linq;
using SyviRen.Usb;
using System.Globalization;
using static SyviRen.Usb.ArcazeCommand;

namespace ArcazeCon
{
    internal class ConsoleApp
    {
        private ArcazeHid arcazeHid = new ArcazeHid();
        private List<DeviceInfo> presentArcaze = new List<DeviceInfo>(10);
        private bool echoOff;
        private bool invertIn;

        /// <summary>
        /// Hauptprogramm
        /// </summary>
        /// <param name="args">Kommandozeilenargumente</param>
        public void Run(String[] args)
        {
            // With no arguments the help text is printed and the loop below does nothing, so no
            // device is touched.
            int numargs = args.Count();
            if (numargs == 0)
            {
                cmdHelp();
            }
                        
            // Arguments are consumed left to right, and each case advances argndx by its own
            // operand count. Order therefore matters: -echooff and -invertinputs only affect
            // commands that come after them, and -connect must come before any pin, port or ADC
            // command.
            int argndx = 0;
            try
            { 
                while (argndx < numargs)
                {
                    // A command whose operands run past the end of args throws
                    // IndexOutOfRangeException. That ends processing of all remaining arguments,
                    // and control falls through to the disconnect below.
                    switch(args[argndx])
                    {
                        case "-find": { cmdFind(); argndx++; } break;
                        case "-echooff": { echoOff = true; argndx++; } break;
                        case "-invertinputs": { invertIn = true; argndx++; } break;
                        case "-help": { cmdHelp(); argndx++; } break;
                        case "-connect":  { cmdConnect(args[argndx + 1]); argndx += 2; } break;
                        case "-pindir" :  { cmdSetPinDir(args[argndx + 1], args[argndx + 2], args[argndx + 3]); argndx += 4; } break;
                        case "-pinon":    { cmdPinOn(args[argndx + 1], args[argndx + 2]); argndx += 3; } break;
                        case "-pinoff":   { cmdPinOff(args[argndx + 1], args[argndx + 2]); argndx += 3; } break;
                        case "-pinset":   { cmdPinSet(args[argndx + 1], args[argndx + 2], args[argndx + 3]); argndx += 4; } break;
                        case "-setconfig": { cmdSetConfig(args[argndx + 1]); argndx += 2; } break;
                        case "-portdir":  { cmdPortDir(args[argndx + 1], args[argndx + 2]); argndx += 3; } break;
                        case "-porton":   { cmdPortOn(args[argndx + 1], args[argndx + 2]); argndx += 3; } break;
                        case "-portoff":  { cmdPortOff(args[argndx + 1], args[argndx + 2]); argndx += 3; } break;
                        case "-portset":  { cmdPortSet(args[argndx + 1], args[argndx + 2]); argndx += 3; } break;
                        case "-pinread":  { cmdPinRead(args[argndx + 1], args[argndx + 2]); argndx += 3; } break;
                        case "-portread": { cmdPortRead(args[argndx + 1], args[argndx + 2]); argndx += 3; } break;
                        case "-adcread" :  { cmdAdc(); argndx ++; } break;
                        // Unrecognised tokens, including surplus operands, are skipped one at a
                        // time without any message.
                        default: argndx++; break;
                    }
                }
            }
            catch (IndexOutOfRangeException)
            {
                Console.WriteLine("Index out of range");
            }
            // The disconnect runs after both normal completion and the caught index error, so the
            // board is released whenever a connection was made.
            if (arcazeHid.Info.Connected)
            {
                arcazeHid.Disconnect();
            }
        }

        /// <summary>
        /// Gefundene Arcaze Geräte anzeigen.
        /// Den Index der Liste 'presentArcaze' gefundenen Geräte neu setzen.
        /// </summary>
        private void cmdFind()
        {
            // The fresh scan replaces presentArcaze completely, so entries from any earlier scan
            // do not remain in the list.
            List<DeviceInfo> foundArcaze = new List<DeviceInfo>(5);
            arcazeHid.Find(foundArcaze);
            presentArcaze = arcazeHid.RemoveSameSerialDevices(foundArcaze);
            Console.WriteLine("");
            Console.WriteLine("   Serialnumber  Firmware    Name");
            Console.WriteLine("---------------------------------------------------------");
            
            // The list is numbered from 1 for display only. Devices are selected by serial number,
            // never by this index.
            for (int i=0; i<presentArcaze.Count; i++)
            {
                // The version number is formatted as three hex digits, then split into major and
                // minor parts. For example, 0x521 gives "521", which is shown as "V5.21".
                String firmware = presentArcaze[i].DeviceAttributes.VersionNumber.ToString("X3");
                // Only the first seven characters of the serial are shown. They are the same
                // characters that cmdConnect compares, so the displayed value can be passed
                // straight to -connect.
                Console.WriteLine((i+1).ToString() + "  " + presentArcaze[i].Serial.Substring(0, 7)+ "       V"+firmware.Substring(0, 1)+"."+firmware.Substring(1,2)+"       " + presentArcaze[i].DeviceName);
            }
            Console.WriteLine("---------------------------------------------------------");
        }

        /// <summary>
        /// Arcaze Gerät mit der angegebenen Seriennummer verbinden
        /// </summary>
        /// <param name="serialnumber">Seriennummer "0000123"</param>
        private void cmdConnect(String serialnumber)
        {
            // The device list is refreshed here so that -connect works without a preceding -find.
            arcazeHid.Find(presentArcaze);

            for (int i=0; i < presentArcaze.Count(); i++)
            {
                // The comparison is exact and case-sensitive against the first seven serial
                // characters. The first matching device is used.
                if (serialnumber == presentArcaze[i].Serial.Substring(0, 7))
                {
                    arcazeHid.Connect(presentArcaze[i].Path);
                    break;
                }
            }
            // The failure message goes through writeLine, so -echooff suppresses it.
            if (arcazeHid.Info.Connected == false)
            {
                writeLine("connect failed");
            }
        }

        /// <summary>
        /// Pin-Richtung setzen
        /// </summary>
        /// <param name="port"> A oder B</param>
        /// <param name="pin">Pin-Nummer 1..20</param>
        /// <param name="dir">in oder out</param>
        private void cmdSetPinDir(String port, String pin, String dir)
        {
            int nport = portToInt(port);
            int npin = 0;
            try
            {
                // Pins are numbered from 1 on the command line but from 0 in the board commands,
                // so pin 1 becomes index 0.
                npin = int.Parse(pin, NumberStyles.Integer) - 1;
                // Any dir other than exactly "in" or "out" sends nothing and prints nothing.
                if (dir == "in") 
                {
                    arcazeHid.Command.CmdSetPinDirection(nport, npin, 0);
                }
                else if (dir == "out")
                {
                    arcazeHid.Command.CmdSetPinDirection(nport, npin, 1);
                }
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                writeLine("Format Exception");
            }
        }

        /// <summary>
        /// Pin eines Output-Ports aktivieren
        /// </summary>
        /// <param name="port">A oder B</param>
        /// <param name="pin"> Pin-Nummer 1..20</param>
        private void cmdPinOn(String port, String pin)
        {
            try
            {
                int portident = portToInt(port);
                // The pin is converted from 1-based to 0-based. For example, "20" becomes index
                // 19.
                int ipin = int.Parse(pin, NumberStyles.Integer) - 1;
                arcazeHid.Command.CmdSetPin(portident, ipin, 1);
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                writeLine("Format Exception");
            }
        }

        /// <summary>
        /// Pin eines Output-Ports deaktivieren
        /// </summary>
        /// <param name="port">A oder B</param>
        /// <param name="pin"> Pin-Nummer 1..20</param>
        private void cmdPinOff(String port, String pin)
        {
            try
            {
                int nport = portToInt(port);
                int npin = int.Parse(pin, NumberStyles.Integer) - 1;
                arcazeHid.Command.CmdSetPin(nport, npin, 0);
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                writeLine("Format Exception");
            }
        }

        /// <summary>
        /// Pin eines Output-Ports setzen
        /// </summary>
        /// <param name="port">A oder B</param>
        /// <param name="pin">Pin-Nummer 1..20</param>
        /// <param name="value">0 (deaktiviert) oder 1 aktiviert</param>
        private void cmdPinSet(String port, String pin, String value)
        {
            try
            {
                int nport = portToInt(port);
                int npin = int.Parse(pin, NumberStyles.Integer) - 1;
                // The value is passed through as parsed, without checking that it is 0 or 1.
                int nvalue = int.Parse(value, NumberStyles.Integer);
                arcazeHid.Command.CmdSetPin(nport, npin, nvalue);
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                writeLine("Format Exception");
            }
        }

        /// <summary>
        /// Gerätekonfiguration setzen
        /// </summary>
        /// <param name="config">0..</param>
        private void cmdSetConfig(String config)
        {
            try
            {
                // This value is plain decimal. The 0x, 0d and 0b prefixes accepted by toInt do not
                // apply here.
                int iconfig = int.Parse(config, NumberStyles.Integer);
                arcazeHid.Command.CmdSetConfig(iconfig);
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                writeLine("Format Exception");
            }
        }

        /// <summary>
        /// Port-Richtung auf Input oder Output setzen
        /// Ein Bit == 1 entspricht einem Output-Pin
        /// Ein Bit == 0 entspricht einem Input-Pin (einschließlich Öffner)
        /// </summary>
        /// <param name="port">A oder B</param>
        /// <param name="value">Wert in hex, dec oder bin (siehe auch Hilfetext)</param>
        private void cmdPortDir(String port, String value)
        {
            int nport = portToInt(port);
            // Each set bit stands for one pin. For example, 0x3 selects pins 1 and 2.
            int? nvalue = toInt(value);
            if (nvalue.HasValue)
            {
                arcazeHid.Command.CmdSetPortDirection(nport, nvalue.Value);
            }
        }
 
        /// <summary>
        /// Alle Pins eines Output-Ports aktivieren
        /// Ein Bit == 1 = Output-Pin wird aktiviert
        /// Ein Bit == 0 = Output-Pin bleibt unverändert
        /// </summary>
        /// <param name="port">A oder B</param>
        /// <param name="value">Wert in hex, dec oder bin (siehe auch Hilfetext)</param>
        private void cmdPortOn(String port, String value)
        {
            int nport = portToInt(port);
            int? nvalue = toInt(value);
            // With PortOn, only the bits that are 1 in nvalue are switched on. Pins whose bits are
            // 0 keep their state.
            if (nvalue.HasValue)
            {
                arcazeHid.Command.CmdSetPort(nport, nvalue.Value, PortAction.PortOn);
            }
        }

        /// <summary>
        /// Alle Pins eines Output-Ports deaktivieren
        /// Ein Bit == 1 = Output-Pin wird deaktiviert
        /// Ein Bit == 0 = Output-Pin bleibt unverändert
        /// </summary>
        /// <param name="port">A oder B</param>
        /// <param name="value">Wert in hex, dec oder bin (siehe auch Hilfetext)</param>
        private void cmdPortOff(String port, String value)
        {
            int nport = portToInt(port);
            int? nvalue = toInt(value);
            // With PortOff, the bits that are 1 switch their pins off. Pins whose bits are 0 are
            // left unchanged.
            if (nvalue.HasValue)
            {
                arcazeHid.Command.CmdSetPort(nport, nvalue.Value, PortAction.PortOff);
            }
        }

        /// <summary>
        /// Die Pins eines Output-Ports auf die angegebenen Werte setzen
        /// </summary>
        /// <param name="port">A oder B</param>
        /// <param name="value">Wert in hex, dec oder bin (siehe auch Hilfetext)</param>
        private void cmdPortSet(String port, String value)
        {
            int nport = portToInt(port);
            int? nvalue = toInt(value);
            // With PortSet, the whole port takes the given pattern. Bits that are 0 switch their
            // pins off.
            if (nvalue.HasValue)
            {
                arcazeHid.Command.CmdSetPort(nport, nvalue.Value, PortAction.PortSet);
            }
        }

        /// <summary>
        /// Pin eines Input-Ports auslesen.
        /// Arcaze liest Input-Ports immer alle aus. Darüber hinaus übermittelt Arcaze
        /// immer die Werte der im letzten Daten-Packet übermittelten Input-Ports.
        /// </summary>
        /// <param name="port">A oder B</param>
        /// <param name="pin">Pin-Nummer 1..20</param>
        private void cmdPinRead(String port, String pin)
        {
            try
            {
                int nport = portToInt(port);
                int npin = int.Parse(pin, NumberStyles.Integer) - 1;
                // The whole port is read, and a single bit is picked out afterwards.
                int nrvalue = arcazeHid.Command.CmdReadPort(nport);
                if (invertIn)
                {
                    // XOR with 0xFFFFF flips exactly the low 20 bits, one per pin. For example,
                    // 0x00003 becomes 0xFFFFC.
                    nrvalue = nrvalue ^ 0xFFFFF;
                }
                // The mask for pin n is 1 << (n-1). For example, pin 3 tests bit value 4.
                writeLine(((nrvalue & (1 << npin)) != 0) ? "1" : "0");
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                writeLine("Format Exception");
            }
        }

        /// <summary>
        /// Alle Pins eines Input-Ports auslesen.
        /// Arcaze liest Input-Ports immer alle aus. Darüber hinaus übermittelt Arcaze
        /// immer die Werte der im letzten Daten-Packet übermittelten Input-Ports.
        /// </summary>
        /// <param name="port">A oder B</param>
        /// <param name="format">dec, hex oder bin</param>
        private void cmdPortRead(String port, String format)
        {
            int nrvalue = arcazeHid.Command.CmdReadPort(portToInt(port));
            if (invertIn)
            {
                // The same 20-bit inversion as in cmdPinRead is applied, so both read commands
                // report matching polarity.
                nrvalue = nrvalue ^ 0xFFFFF;
            }
            // A format other than dec, hex or bin prints nothing.
            if (format == "dec")
            {
                writeLine(nrvalue.ToString());
                return;
            }
            if (format == "hex")
            {
                // The hex output has no prefix and no leading zeros. For example, 0x00A0 is
                // printed as "A0".
                writeLine(nrvalue.ToString("X"));
                return;
            }
            if (format == "bin")
            {
                String sbin = "";
                // The output always has 20 digits, with pin 20 on the left and pin 1 on the right.
                // For example, 5 is printed as "00000000000000000101".
                for (int i = 0; i < 20; i++)
                {
                    sbin = ((nrvalue & (1 << i)) != 0) ? "1" + sbin : "0" + sbin;
                }
                writeLine(sbin);
                return;
            }
        }

        /// <summary>
        /// Wandelt die Bezeichnung des Ports 'A' oder 'B' in den entsprechenden Integer-Wert des Ports um 
        /// </summary>
        /// <param name="port">A oder B</param>
        /// <returns>0 oder 1 (bei Fehleingabe auch 0 = Port A)</returns>
        private int portToInt(String port)
        {
            if (port=="A")
            {
                return 0;
            }
            if (port =="B")
            {
                return 1;
            }
            // Any text other than exactly "A" or "B" selects port A, including lower-case "a" or
            // "b".
            return 0;
        }

        /// <summary>
        /// Umwandlung eines Strings mit 'dec', 'hex' oder 'bin' prefix in den entsprechenden Integerwert
        /// </summary>
        /// <param name="str">Strig mit 'dec', 'hex' oder 'bin' prefix</param>
        /// <returns>Integerwert, bei Fehleingabe null</returns>
        private int? toInt(String str)
        {
            int value = 0;
            int ibin;
            int nr;
            try
            {
                // Freie Eingabe von 1-stelligen Zahlen ohne Prefix
                if (str.Length < 2)
                {
                    // A single character such as "7" becomes "07". Its first two characters then
                    // match no prefix, so it is parsed as decimal 7. Without this padding,
                    // Substring(0, 2) would throw for one-character input.
                    str = "0" + str;
                }

                switch (str.Substring(0, 2))
                {
                    // Only the digits after "0x" are parsed as hex. For example, "0x1F" gives 31.
                    case "0x": { value = int.Parse(str.Substring(2, str.Length - 2), System.Globalization.NumberStyles.HexNumber); break; }
                    case "0d": { value = int.Parse(str.Substring(2, str.Length - 2), System.Globalization.NumberStyles.Integer); break; }
                    case "0b":
                        {
                            value = 0;
                            ibin = 0;
                            // Binärziffern von links nach rechts einlesen
                            for(nr=2; nr<str.Length; nr++)
                            {
                                // Each character shifts the result left by one bit, and only '1'
                                // adds a bit, so any other character counts as 0. For example,
                                // "0b101" gives 5.
                                ibin = (ibin << 1);
                                if (str[nr]=='1')
                                {
                                    ibin++;
                                }
                            }
                            value = ibin;
                            break;
                        }
                    default:
                        {
                            // Input without a prefix is parsed as decimal. For example, "12" gives
                            // 12 and "-3" gives -3.
                            value = int.Parse(str, System.Globalization.NumberStyles.Integer); break;
                        }
                }
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                // On a parse error the caller receives null and sends no port command.
                writeLine("Format Exception");
                return null;
            }
            return value;
        }

        /// <summary>
        /// ADC-Werte auslesen
        /// </summary>
        private void cmdAdc()
        {
            // The length of the array returned by the board decides how many values are printed.
            int[] adcarr = arcazeHid.Command.CmdReadADC();
            String txt = "";
            for (int i = 0; i < adcarr.Count(); i++)
            {
                // Each value is followed by a space, which leaves one trailing space on the line.
                txt = txt + adcarr[i].ToString() + " ";
            }
            writeLine(txt);
        }

        /// <summary>
        /// Kommandohilfe.
        /// </summary>
        private void cmdHelp()
        {
            // Help is written with Console.WriteLine directly, so -echooff does not suppress it.
            Console.WriteLine("");
            Console.WriteLine("******************************************");
            Console.WriteLine("* ArcazeRC - Arcaze Remote Control V5.21 *");
            Console.WriteLine("******************************************");
            Console.WriteLine("");
            Console.WriteLine("Usage: ArcazeRC.exe [command 1] [command 2] [...]");
            Console.WriteLine("");
            Console.WriteLine("Commands:");
            Console.WriteLine("  -help");
            Console.WriteLine("  -find");
            Console.WriteLine("  -echooff");
            Console.WriteLine("  -invertinputs");
            Console.WriteLine("  -connect <serial number>");
            Console.WriteLine("  -setconfig <config number>");
            Console.WriteLine("  -adcread");
            Console.WriteLine("  -pindir <port> <pin> {in|out}");
            Console.WriteLine("  -pinon <port> <pin>");
            Console.WriteLine("  -pinoff <port> <pin>");
            Console.WriteLine("  -pinset <port> <pin> {0|1}");
            Console.WriteLine("  -pinread <port> <pin>");
            Console.WriteLine("  -portdir <port> <value>");
            Console.WriteLine("  -portset <port> <value>");
            Console.WriteLine("  -porton <port> <value>");
            Console.WriteLine("  -portoff <port> <value>");
            Console.WriteLine("  -portread <port> {hex|dec|bin}");
            Console.WriteLine("");
            Console.WriteLine("Values for");
            Console.WriteLine("  <serial number>:  as displayed from '-find'");
            Console.WriteLine("  <port>:           A or B");
            Console.WriteLine("  <pin>:            1..20");
            Console.WriteLine("  <config number>:  0..");
            Console.WriteLine("  <value>:");
            Console.WriteLine("    - prefix 0x - hexadecimal");
            Console.WriteLine("    - prefix 0d - decimal");
            Console.WriteLine("    - prefix 0b - binary");
            Console.WriteLine("    - no prefix - decimal");
            Console.WriteLine("");
            Console.WriteLine("Examples:");
            Console.WriteLine("  ArcazeRC.exe -find");
            Console.WriteLine("  ArcazeRC.exe -connect 0000123 -setconfig 1");
            Console.WriteLine("  ArcazeRC.exe -connect 0000123 -pindir B 2 out");
            Console.WriteLine("");
        }

        /// <summary>
        /// Eine Zeile auf der Konsole mit WriteLine() darstellen
        /// </summary>
        /// <param name="line">Eine Zeile Text</param>
        private void writeLine(String line)
        {
            // This is the only gate on output. Command results and error messages printed through
            // here are silenced after -echooff, while -find and -help still print.
            if (echoOff) { return; }
            Console.WriteLine(line);
        }
    }
}
