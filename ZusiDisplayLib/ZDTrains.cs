/*
 * Models a Trains group that ties four known attributes, starting with Timetable, to a list of
 * Train entries. Attributes are stored by position, and children are wrapped with this group as
 * their parent, the same way as in the other display classes. Whether the group is needed is
 * computed, not stored: it is needed only while at least one of its trains is flagged. Saving
 * writes only the flagged trains, so the need decision passes upward from ZDTrain through ZDTrains
 * and ZDTrack to ZDLine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

using Solnetro;

using ZusiKlassenLib;
using ZusiKlassenLib.Common;

namespace ZusiDisplayLib
{
    [Serializable]
    public class ZDTrains : ZusiObject
    {
        /// <summary>
        /// Index 0 is Timetable, 1 AnnounceTrainType, 2 AnnounceGreetings and 3
        /// AnnounceNextStopFile, matching _knownAttribs.
        /// </summary>
        readonly string[]       _attribs  = new string[_knownAttribs.Length];
        readonly List<ZDTrain>  _trains   = new List<ZDTrain>();
        #region properties

        public string Timetable
        {
            get => _attribs[0];
            set => _attribs[0] = value;
        }

        public string AnnounceTrainType
        {
            get => _attribs[1];
            set => _attribs[1] = value;
        }

        public string AnnounceGreetings
        {
            get => _attribs[2];
            set => _attribs[2] = value;
        }

        public string AnnounceNextStopFile
        {
            get => _attribs[3];
            set => _attribs[3] = value;
        }


        /// <summary>
        /// Gives the result of GetIsNeeded()
        /// </summary>
        public bool IsNeeded    => GetIsNeeded();      
        public List<ZDTrain> Trains => _trains;
        #endregion properties

        public ZDTrains(IZusiObjectParent parent, XElement x) : base(parent, x)
        {
            for (int i = 0; i < _knownAttribs.Length; i++)
                _attribs[i] = x.GetAttrValue(XName.Get(_knownAttribs[i]));
            foreach (XElement xx in x.Elements(XName.Get(_knownElems[0])))
                _trains.Add(new ZDTrain(this, xx));
        }

        public ZDTrains(IZusiObjectParent parent, ZDTrains source) : base(parent, source)
        {
            Array.Copy(source._attribs, _attribs, _attribs.Length);
            // Copied trains get this group as their parent but lose their IsNeeded flags, so the
            // copied group is not needed until trains are flagged again.
            source._trains.ForEach(t => _trains.Add(new ZDTrain(this, t)));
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
            // Example: of three trains with only the second flagged, one Train element is written;
            // with none flagged, the parent track skips this group entirely.
            _trains.ForEach(t => { if (t.IsNeeded) t.Save(writer); });
        }

        /// <summary>
        /// a ZDTrains is (only) needed if any train entry in "Trains" is marked as needed
        /// as this entry is mandatory.
        /// </summary>
        private bool GetIsNeeded() => _trains.Where(t=>t.IsNeeded).Any();

        #endregion ZusiObject

        static readonly private string[] _knownAttribs = { "Timetable", "AnnounceTrainType","AnnounceGreetings","AnnounceNextStopFile" };
        static readonly private string[] _knownElems = { "Train" };
    }
}
