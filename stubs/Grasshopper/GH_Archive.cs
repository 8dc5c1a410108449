// Stand-in for Grasshopper (a part of the Rhino host that is not rebuilt here): its archive. The
// format is this stand-in's own plain one, not Grasshopper's: XML whose top-level elements are
// chunks named by their name attribute; the binary form is that XML's UTF-8 bytes.
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Grasshopper.Kernel;

namespace GH_IO.Serialization
{
    public class GH_Archive
    {
        private XElement root;

        /// <summary>
        /// False where the bytes are not an archive.
        /// </summary>
        public bool Deserialize_Binary(byte[] data)
        {
            return Deserialize_Xml(Encoding.UTF8.GetString(data));
        }

        /// <summary>
        /// False where the text is not an archive.
        /// </summary>
        public bool Deserialize_Xml(string xml)
        {
            try
            {
                root = XElement.Parse(xml);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        /// <summary>
        /// Hands the chunk of this name to the document; false where there is none.
        /// </summary>
        public bool ExtractObject(GH_Document document, string name)
        {
            var chunk = root?.Elements("chunk").FirstOrDefault(c => (string)c.Attribute("name") == name);
            if (chunk == null)
                return false;
            document.Definition = chunk;
            return true;
        }
    }
}
