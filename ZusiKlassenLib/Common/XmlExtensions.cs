using System.Xml;
using System.Xml.Linq;

namespace ZusiKlassenLib.Common
{
    public static class XmlExtensions
    {
        /// <summary>
        /// The attribute's value, null when the attribute is absent.
        /// </summary>
        public static string GetAttrValue(this XElement x, XName name) => x.Attribute(name)?.Value;

        public static void WriteAttributeStringIfNotEmpty(this XmlWriter writer, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
                writer.WriteAttributeString(name, value);
        }
    }
}
