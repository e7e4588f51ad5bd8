using System;
using System.Xml;
using System.Xml.Linq;

namespace ZusiKlassenLib.Common
{
    /// <summary>
    /// An element of a Zusi document. Derived classes read their attributes and children in their
    /// constructors and write them back in SaveAttributes and SaveElements.
    /// </summary>
    [Serializable]
    public abstract class ZusiObject : IZusiObjectParent
    {
        public IZusiObjectParent Parent { get; }
        public string ElementName { get; }

        protected ZusiObject(IZusiObjectParent parent, XElement x)
        {
            Parent = parent;
            ElementName = x.Name.LocalName;
        }

        protected ZusiObject(IZusiObjectParent parent, ZusiObject source)
        {
            Parent = parent;
            ElementName = source.ElementName;
        }

        public void Save(XmlWriter writer)
        {
            writer.WriteStartElement(ElementName);
            SaveAttributes(writer);
            SaveElements(writer);
            writer.WriteEndElement();
        }

        protected virtual void SaveAttributes(XmlWriter writer)
        {
        }

        protected virtual void SaveElements(XmlWriter writer)
        {
        }
    }
}
