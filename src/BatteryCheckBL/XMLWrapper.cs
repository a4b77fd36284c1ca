using System.IO;
using System.Linq;
using System.Xml;

namespace BatteryCheckBL
{
    /// <summary>
    /// Walks down an XML file one child element at a time, from the document itself.
    /// </summary>
    public class XMLWrapper
    {
        private XmlNode current = new XmlDocument();

        /// <summary>
        /// Loads the file and stands at the document; a file that can't be read or parsed leaves
        /// an empty document and returns false.
        /// </summary>
        public bool LoadXmlFile(string path)
        {
            XmlDocument document = new XmlDocument();
            try
            {
                document.Load(path);
                current = document;
                return true;
            }
            catch (XmlException)
            {
            }
            catch (IOException)
            {
            }
            current = new XmlDocument();
            return false;
        }

        /// <summary>
        /// Steps into the first child element of that name, and says whether there was one.
        /// </summary>
        public bool FindChild(string name)
        {
            XmlElement child = current[name];
            if (child == null)
            {
                return false;
            }
            current = child;
            return true;
        }

        /// <summary>
        /// The number of child elements where the wrapper stands.
        /// </summary>
        public int NumChildren
        {
            get { return current.ChildNodes.OfType<XmlElement>().Count(); }
        }
    }
}
