/*
 * Models a single Train entry made of seven known string attributes stored by position, with no
 * child elements handled here. IsNeeded is a plain flag that is neither read from nor written to
 * XML. It starts false both on load and on copy, and the parent Trains group writes the train only
 * when the flag is set. Callers must therefore mark the trains they want to keep before saving, or
 * they are dropped from the file.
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
    public class ZDTrain : ZusiObject
    {
        /// <summary>
        /// Index i matches _knownAttribs[i]; for example, index 1 is Number and index 5 is
        /// Destination.
        /// </summary>
        readonly string[] _attribs = new string[_knownAttribs.Length];
        #region properties

        public string Type
        {
            get => _attribs[0];
            set => _attribs[0] = value;
        }

        public string Number
        {
            get => _attribs[1];
            set => _attribs[1] = value;
        }

        public string TypeDisplay
        {
            get => _attribs[2];
            set => _attribs[2] = value;
        }

        public string AnnounceTrainType
        {
            get => _attribs[3];
            set => _attribs[3] = value;
        }

        public string Origin
        {
            get => _attribs[4];
            set => _attribs[4] = value;
        }

        public string Destination
        {
            get => _attribs[5];
            set => _attribs[5] = value;
        }

        public string AnnounceGreetings
        {
            get => _attribs[6];
            set => _attribs[6] = value;
        }

        /// <summary>
        ///  the property IsNeeded determines whether this train entry is needed for a track or not.
        ///  if it's not needed, it will not be saved.
        /// </summary>
        public bool IsNeeded
        { get; set; }
        #endregion properties

        public ZDTrain(IZusiObjectParent parent, XElement x) : base(parent, x)
        {
            for (int i = 0; i < _knownAttribs.Length; i++)
                _attribs[i] = x.GetAttrValue(XName.Get(_knownAttribs[i]));
        }

        public ZDTrain(IZusiObjectParent parent, ZDTrain source) : base(parent, source)
        {
            // IsNeeded is not copied, so a copied train is left out on save until it is flagged
            // again.
            Array.Copy(source._attribs, _attribs, _attribs.Length);
        }
        #region ZusiObject
        protected override void SaveAttributes(XmlWriter writer)
        {
            base.SaveAttributes(writer);
            // Empty attributes are skipped, so an attribute that was missing when read stays
            // missing when written back.
            for (int i = 0; i < _knownAttribs.Length; i++)
                writer.WriteAttributeStringIfNotEmpty(_knownAttribs[i], _attribs[i]);
        }

        #endregion ZusiObject

        static readonly private string[] _knownAttribs =
             { "Type", "Number", "TypeDisplay", "AnnounceTrainType", "Origin", "Destination",
            "AnnounceGreetings" };
    }
}
