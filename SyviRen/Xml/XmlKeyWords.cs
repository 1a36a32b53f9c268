using System;

namespace SyviRen.Xml
{
    /// <summary>
    /// The names the configuration document uses and the numbers behind them. The order of
    /// InterfaceType is the order of InterfaceControl's type combo box, the order of MacroType that
    /// of its image list.
    /// </summary>
    public class XmlKeyWords
    {
        public BiDictionary InterfaceType = new BiDictionary();
        public BiDictionary MacroType = new BiDictionary();
        /// <summary>
        /// Mouse buttons, then the axes: axis n is entry n + 3.
        /// </summary>
        public BiDictionary MouseButtons = new BiDictionary();
        public BiDictionary MouseAxes = new BiDictionary();
        public BiDictionary GamepadButtons = new BiDictionary();
        /// <summary>
        /// Keys by their USB HID usage ID.
        /// </summary>
        public BiDictionary KeyCodes = new BiDictionary();
        public BiDictionary AnalogAxes = new BiDictionary();
        /// <summary>
        /// Input pins A01..A20 and B01..B20 as 0..39; output steps name their pin the same way.
        /// </summary>
        public BiDictionary Pins = new BiDictionary();
        public BiDictionary Encoders = new BiDictionary();
        public BiDictionary AnalogInputs = new BiDictionary();
        public BiDictionary Events = new BiDictionary();

        public XmlKeyWords()
        {
            add(InterfaceType, "Keyboard", "Digital Gamepad", "Analog Gamepad", "Mouse");
            add(MacroType, "Button", "RotaryWheel", "Analog Input", "Output");
            add(MouseButtons, "Left", "Right", "Middle", "X-Axis", "Y-Axis", "Wheel");
            add(MouseAxes, "X-Axis", "Y-Axis", "Wheel");
            add(AnalogAxes, "X", "Y", "Z", "Rx", "Ry", "Rz");
            add(AnalogInputs, "0", "1", "2", "3", "4", "5");
            add(Events, "Repeat", "RisingEdge", "FallingEdge", "Endless");
            for (int i = 0; i < 40; i++)
            {
                Pins.Add(pin(i), i);
            }
            for (int i = 1; i <= 32; i++)
            {
                GamepadButtons.Add(i.ToString(), i);
            }
            for (int i = 0; i < 20; i++)
            {
                Encoders.Add("ENC" + (i + 1).ToString("00") + " (" + pin(2 * i) + "/" + pin(2 * i + 1) + ")", i);
            }
            for (int i = 0; i < 26; i++)
            {
                KeyCodes.Add(((char)('A' + i)).ToString(), 4 + i);
            }
            for (int i = 0; i < 10; i++)
            {
                KeyCodes.Add(((i + 1) % 10).ToString(), 30 + i);
            }
            add(KeyCodes, 40, "Enter", "Escape", "Backspace", "Tab", "Space");
            for (int i = 0; i < 12; i++)
            {
                KeyCodes.Add("F" + (i + 1), 58 + i);
            }
            add(KeyCodes, 79, "Right", "Left", "Down", "Up");
            add(KeyCodes, 224, "Left Control", "Left Shift", "Left Alt");
        }

        private static String pin(int index)
        {
            return (index < 20 ? "A" : "B") + (index % 20 + 1).ToString("00");
        }

        private static void add(BiDictionary dictionary, params String[] names)
        {
            add(dictionary, 0, names);
        }

        private static void add(BiDictionary dictionary, int first, params String[] names)
        {
            for (int i = 0; i < names.Length; i++)
            {
                dictionary.Add(names[i], first + i);
            }
        }
    }
}
