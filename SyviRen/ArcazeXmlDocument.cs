using System.Xml;

namespace SyviRen
{
    /// <summary>
    /// The configuration document: ArcazeConfig with its Header/Version and its Config elements.
    /// </summary>
    public class ArcazeXmlDocument : XmlDocument
    {
    }
}
