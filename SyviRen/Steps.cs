using System.Xml.XPath;

namespace SyviRen
{
    /// <summary>
    /// A key of a Button macro on a Keyboard interface, by its USB HID usage ID.
    /// </summary>
    public class KeyCode : Step
    {
        public int Key;

        public override string ToString()
        {
            return "[" + xmlKeyWords.KeyCodes.ToString(Key) + "]";
        }

        public override void WriteXml(XPathNavigator navigator)
        {
            writeStep(navigator, "Key", Key);
        }

        public override void ReadXml(XPathNavigator navigator)
        {
            Key = readData(navigator, 1);
        }
    }

    /// <summary>
    /// A button, 1..32, of a Button macro on a gamepad interface.
    /// </summary>
    public class GPKey : Step
    {
        public int Button = 1;

        public override string ToString()
        {
            return "[GP" + Button + "]";
        }

        public override void WriteXml(XPathNavigator navigator)
        {
            writeStep(navigator, "GPKey", Button);
        }

        public override void ReadXml(XPathNavigator navigator)
        {
            Button = readData(navigator, 1);
        }
    }

    /// <summary>
    /// What a rotary wheel sends on a keyboard or gamepad interface: one key or button for each
    /// direction.
    /// </summary>
    public class RotWheel : Step
    {
        public int Left;
        public int Right;

        public override string ToString()
        {
            return "RotWheel(Left: " + Left + ", Right: " + Right + ")";
        }

        public override void WriteXml(XPathNavigator navigator)
        {
            writeStep(navigator, "RotWheel", Left, Right);
        }

        public override void ReadXml(XPathNavigator navigator)
        {
            Left = readData(navigator, 1);
            Right = readData(navigator, 2);
        }
    }

    /// <summary>
    /// The gamepad axis an analog input drives.
    /// </summary>
    public class AnalogIn : Step
    {
        public int Axis;

        public override string ToString()
        {
            return "AnalogIn(Axis: " + xmlKeyWords.AnalogAxes.ToString(Axis) + ")";
        }

        public override void WriteXml(XPathNavigator navigator)
        {
            writeStep(navigator, "AnalogIn", Axis);
        }

        public override void ReadXml(XPathNavigator navigator)
        {
            Axis = readData(navigator, 1);
        }
    }

    /// <summary>
    /// Sets, clears or toggles one output pin; the command is "Set Output", "Clear Output" or
    /// "Toggle Output".
    /// </summary>
    public class Output : Step
    {
        private string command;
        public int Pin;

        public Output(string command)
        {
            this.command = command;
        }

        public override string ToString()
        {
            return command + "(" + xmlKeyWords.Pins.ToString(Pin) + ")";
        }

        public override void WriteXml(XPathNavigator navigator)
        {
            writeStep(navigator, command, Pin);
        }

        public override void ReadXml(XPathNavigator navigator)
        {
            Pin = readData(navigator, 1);
        }
    }

    /// <summary>
    /// A rotary wheel on a Mouse interface: the axis it moves and the step of each detent, which
    /// is kept to -128..127 like CommandMouseButton's.
    /// </summary>
    public class CommandMouseEncoder : Step
    {
        public int Axis;
        public int StepSize = 1;

        public override string ToString()
        {
            return "EncoderMove(Axis: " + xmlKeyWords.MouseAxes.ToString(Axis) + ", Stepsize: " + StepSize + ")";
        }

        public override void WriteXml(XPathNavigator navigator)
        {
            writeStep(navigator, "Mouse_Encoder_Move", Axis, StepSize);
        }

        public override void ReadXml(XPathNavigator navigator)
        {
            Axis = readData(navigator, 1);
            StepSize = (sbyte)(readData(navigator, 2) & 0xFF);
        }
    }
}
