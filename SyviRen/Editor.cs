/*
 * Declares a callback type that takes an XPathNavigator for editing XML.
 */
using System.Xml.XPath;
using System.Windows.Forms;

namespace SyviRen
{
    public delegate void EditMacro(XPathNavigator navigator);
}
