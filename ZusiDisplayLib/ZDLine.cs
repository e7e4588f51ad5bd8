/*
 * Models a Line element of a display file: three known attributes stored by position in a string
 * array, plus its child Track elements. Loading reads each known attribute by name and wraps each
 * Track in a ZDTrack whose parent is this line. The copy constructor copies the attributes and
 * builds new ZDTrack objects for every source track. Saving writes the known attributes after the
 * base ones, skipping empty values, and writes only tracks whose IsNeeded is true, so a track with
 * no needed trains drops out of the output.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

using Solnetro;

using ZusiKlassenLib;
using ZusiKlassenLib.Common;

namespace ZusiDisplayLib
{
    [Serializable]
    public class ZDLine : ZusiObject
    {
        /// <summary>
        /// Index i holds the value of attribute _knownAttribs[i]; the property getters depend on
        /// this order, so reordering _knownAttribs reassigns the properties.
        /// </summary>
        private readonly string[]        _attribs  = new string[_knownAttribs.Length];
        private readonly List<ZDTrack>   _tracks   = new List<ZDTrack>();


        #region properties

        public string Folder
        {
            get => _attribs[0];
            set => _attribs[0] = value;
        }

        public string AnnounceBasicData
        {
            get => _attribs[1];
            set => _attribs[1] = value;
        }

        public string AnnounceGenericGreetingsFile
        {
            get => _attribs[2];
            set => _attribs[2] = value;
        }

        public List<ZDTrack> Tracks => _tracks;

        #endregion properties

        public ZDLine(IZusiObjectParent parent, XElement x) : base(parent, x)
        {
            for (int i = 0; i < _knownAttribs.Length; i++)
                _attribs[i] = x.GetAttrValue(XName.Get(_knownAttribs[i]));
            foreach (XElement track in x.Elements(XName.Get(_knownElems[0])))
                _tracks.Add(new ZDTrack(this, track));
        }

        public ZDLine(IZusiObjectParent parent, ZDLine source) : base(parent, source)
        {
            Array.Copy(source._attribs, _attribs, _attribs.Length);
            // Each track is rebuilt through ZDTrack's copy constructor with this line as its
            // parent, so the copy holds its own track objects.
            source._tracks.ForEach(t => _tracks.Add(new ZDTrack(this, t)));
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
            _tracks.ForEach(t => { if (t.IsNeeded) t.Save(writer); });
        }

        #endregion ZusiObject

        private static readonly string[] _knownAttribs = { "Folder", "AnnounceBasicData","AnnounceGenericGreetingsFile" };
        private static readonly string[] _knownElems = { "Track" };
    }
}
