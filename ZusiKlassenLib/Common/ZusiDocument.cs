using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace ZusiKlassenLib.Common
{
    /// <summary>
    /// A document whose root holds a list of items of one element name, each read as a T.
    /// </summary>
    [Serializable]
    public class ZusiDocument<T> : ZusiDocumentBase, IZusiObjectParent where T : ZusiObject
    {
        private readonly List<T> _items = new List<T>();
        private readonly string _itemElement;

        public List<T> Items => _items;
        /// <summary>
        /// The first item; null when there is none.
        /// </summary>
        public T Root => _items.FirstOrDefault();
        public IZusiObjectParent Parent { get; }

        /// <param name="parent">what the document belongs to; null for a document of its own</param>
        /// <param name="filename">the file to load; null or missing starts empty</param>
        /// <param name="startElement">the root element's name; null when the derived class sets it</param>
        /// <param name="itemElement">the element name of the items</param>
        /// <param name="encoding">the file's encoding; null for UTF-8</param>
        public ZusiDocument(IZusiObjectParent parent, string filename, string startElement, string itemElement, Encoding encoding)
            : base(null, WriteFlags.None)
        {
            Parent = parent;
            _startElement = startElement;
            _itemElement = itemElement;
            _encoding = encoding;
            Load(filename);
        }

        /// <summary>
        /// A new document without a file that holds a copy of item.
        /// </summary>
        public ZusiDocument(ZusiDocument<T> source, T item) : base(null, WriteFlags.None)
        {
            Parent = source.Parent;
            _startElement = source._startElement;
            _itemElement = source._itemElement;
            _encoding = source._encoding;
            _items.Add((T)Activator.CreateInstance(typeof(T), this, item));
        }

        protected override void ParseDocument(XDocument doc)
        {
            foreach (XElement x in doc.Root.Elements(XName.Get(_itemElement)))
                _items.Add((T)Activator.CreateInstance(typeof(T), this, x));
        }

        protected override bool GetDirty() => false;

        protected override void SaveDocument(XmlWriter writer)
        {
            writer.WriteStartElement(_startElement);
            _items.ForEach(i => i.Save(writer));
            writer.WriteEndElement();
        }
    }
}
