using System.Xml;
using System.Xml.XPath;
using SyviRen.Xml;

namespace SyviRen
{
    /// <summary>
    /// Base of the step classes: each step is one Step element with a Command and its Data
    /// children, written and read in CommandMouseButton's form.
    /// </summary>
    public abstract class Step
    {
        protected XmlKeyWords xmlKeyWords = new XmlKeyWords();

        public abstract void WriteXml(XPathNavigator navigator);
        public abstract void ReadXml(XPathNavigator navigator);

        /// <summary>
        /// Appends one Step element under the navigator; a null navigator writes nothing.
        /// </summary>
        protected static void writeStep(XPathNavigator navigator, string command, params int[] data)
        {
            if (navigator != null)
            {
                XmlWriter writer = navigator.AppendChild();
                writer.WriteStartElement("Step");
                writer.WriteStartElement("Command");
                writer.WriteString(command);
                writer.WriteEndElement();
                foreach (int value in data)
                {
                    writer.WriteStartElement("Data");
                    writer.WriteString(value.ToString("d"));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.Close();
            }
        }

        /// <summary>
        /// The Data child at the given position, counted from 1.
        /// </summary>
        protected static int readData(XPathNavigator navigator, int position)
        {
            return navigator.SelectSingleNode("child::Data[position()=" + position + "]").ValueAsInt;
        }
    }
}
