/*
 * Represents one mouse step, either pressing a button or moving along an axis by a step size, and
 * converts it to and from a Step XML element. WriteXml emits a Command element naming the action,
 * then one or two Data elements. ReadXml reads the same layout back by position, so the Command
 * strings and the order of the Data elements must match between the two. ToString gives the
 * display text.
 */
using System.Xml.XPath;
using System.Xml;
using SyviRen.Xml;

namespace SyviRen
{
    public class CommandMouseButton : Step
    {
        /// <summary>
        /// Selects which fields matter: Button uses button only, Axis uses axis and stepSize, and
        /// Nothing produces no text and no Command or Data element.
        /// </summary>
        public enum Commands
        {
            Nothing,
            Button,
            Axis
        }
        private Commands            command;
        private int                 button;
        private int                 axis;
        private int                 stepSize;
        public int Axis
        {
            set { axis = value; }
            get { return axis; }
        }

        public int StepSize
        {
            set { stepSize = value; }
            get { return stepSize; }
        }

        public int Button
        {
            set { button = value; }
            get { return button; }
        }
        public Commands Command
        {
            set { command = value; }
            get { return command; }
        }

        public override string ToString() 
        {
            switch (command) 
            { 
                case Commands.Button :
                    return "ButtonDown(" + xmlKeyWords.MouseButtons.ToString(button) + ")";
                case Commands.Axis :
                    // Axis names come from the same table as button names, offset by three, so
                    // axis 0 is shown with the name stored for value 3.
                    return "ButtonMove(Axis: " + xmlKeyWords.MouseButtons.ToString(axis + 3) + ", Stepsize: " + StepSize.ToString() + ")";
                default :
                    return "";

            }

        }

        public override void WriteXml(XPathNavigator navigator)
        {
            if (navigator != null)
            {
                // Nodes written through this writer are appended as children of the navigator's
                // current node and take effect when the writer is closed below.
                XmlWriter writer = navigator.AppendChild();
                writer.WriteStartElement("Step");
                // For Nothing no case matches, so the Step element is written empty.
                switch (Command)
                {
                    case Commands.Button:
                        writer.WriteStartElement("Command");
                        writer.WriteString("Mouse_Button_ButtonDown");
                        writer.WriteEndElement();

                        writer.WriteStartElement("Data");
                        writer.WriteString(button.ToString("d"));
                        writer.WriteEndElement();
                        break;
                       
                    case Commands.Axis :
                        writer.WriteStartElement("Command");
                        writer.WriteString("Mouse_Button_Move");
                        writer.WriteEndElement();

                        writer.WriteStartElement("Data");
                        writer.WriteString(Axis.ToString("d"));
                        writer.WriteEndElement();

                        writer.WriteStartElement("Data");
                        writer.WriteString(StepSize.ToString("d"));
                        writer.WriteEndElement();
                        break;
                }

                writer.WriteEndElement();
                writer.Close();
            }
        }

        public override void ReadXml(XPathNavigator navigator)
        {
            string s;
            XPathNavigator node;

            if (navigator == null)
                return;
                
            // read command
            node = navigator.SelectSingleNode("Command");
            s = "";
            if (node != null)
                s = node.Value;

            // A missing Command node yields an empty string and, like any unknown command, leaves
            // every field unchanged.
            switch (s)
            {
                case "Mouse_Button_ButtonDown":
                    button = navigator.SelectSingleNode("child::Data[position()=1]").ValueAsInt;
                    command = Commands.Button;
                    break;
                case "Mouse_Button_Move":
                    Axis       = navigator.SelectSingleNode("child::Data[position()=1]").ValueAsInt;
                    // Only the low byte is kept and it is read as signed, so a stored 255 or -1
                    // both become -1 and 130 becomes -126. Values written in the range -128 to 127
                    // read back unchanged.
                    StepSize   = (sbyte)(navigator.SelectSingleNode("child::Data[position()=2]").ValueAsInt & 0xFF);
                    command    = Commands.Axis;
                    break;
            }                
        }
    }
}
