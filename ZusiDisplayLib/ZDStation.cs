/*
 * Models a Station element inside a track: five known attributes stored by position, plus the
 * element's text as Value. Attributes are read by name on load and copied with Array.Copy in the
 * copy constructor. On save it writes the base attributes first, then the non-empty known
 * attributes, then the text content if that is not empty. Unlike train groups, stations have no
 * IsNeeded test, and their track writes every one of them.
 */
using System;
using System.Xml;
using System.Xml.Linq;

using Solnetro;

using ZusiKlassenLib;
using ZusiKlassenLib.Common;

namespace ZusiDisplayLib
{
    [Serializable]
    public class ZDStation : ZusiObject
    {
        /// <summary>
        /// Indexes follow _knownAttribs, from 0 for AnnounceExit to 4 for Name.
        /// </summary>
        readonly string[] _attribs = new string[_knownAttribs.Length];
        string            _value;

        #region properties

        public string AnnounceExit
        {
            get => _attribs[0];
            set => _attribs[0] = value;
        }

        public string AdditionalAnnounceTerminus
        {
            get => _attribs[1];
            set => _attribs[1] = value;
        }

        public string FplNameText
        {
            get => _attribs[2];
            set => _attribs[2] = value;
        }

        public string AdditionalAnnounce
        {
            get => _attribs[3];
            set => _attribs[3] = value;
        }

        public string Name
        {
            get => _attribs[4];
            set => _attribs[4] = value;
        }

        public string Value
        {
            get => _value;
            set => _value = value;
        }

        #endregion properties

        public ZDStation(IZusiObjectParent parent, XElement x) : base(parent, x)
        {
            for (int i = 0; i < _knownAttribs.Length; i++)
                _attribs[i] = x.GetAttrValue(XName.Get(_knownAttribs[i]));
            // XElement.Value joins all descendant text, so any text inside nested child elements
            // also ends up in this value.
            _value = x.Value;
        }

        public ZDStation(IZusiObjectParent parent, ZDStation source) : base(parent, source)
        {
            Array.Copy(source._attribs, _attribs, _attribs.Length);
            _value = source._value;
        }

        #region ZusiObject

        protected override void SaveAttributes(XmlWriter writer)
        {
            base.SaveAttributes(writer);
            for (int i = 0; i < _knownAttribs.Length; i++)
                writer.WriteAttributeStringIfNotEmpty(_knownAttribs[i], _attribs[i]);
        }

        protected override void SaveElements(XmlWriter writer)
        {
            base.SaveElements(writer);
            // An empty or null value writes no text, so the station element is then saved without
            // content.
            if (!string.IsNullOrEmpty(_value))
                writer.WriteValue(_value);
        }

        #endregion ZusiObject

        static readonly private string[] _knownAttribs =
            { "AnnounceExit", "AdditionalAnnounceTerminus", "FplNameText",
            "AdditionalAnnounce", "Name" };
    }

}
