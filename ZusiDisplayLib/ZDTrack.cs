/*
 * Models a Track element that holds Trains groups and Station entries. Both are parsed from child
 * elements, and both are rebuilt as new objects in the copy constructor. A track counts as needed
 * when at least one Trains group is needed, and its parent line uses this to decide whether to
 * write it. When saved, a track writes only its needed Trains groups but every station.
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
    public class ZDTrack : ZusiObject
    {
        private readonly List<ZDTrains>  _trains   = new List<ZDTrains>();
        private readonly List<ZDStation> _stations = new List<ZDStation>();

        #region properties
        public bool IsNeeded => GetIsNeeded();
        public List<ZDTrains> Trains => _trains;
        public List<ZDStation> Stations => _stations;

        #endregion properties

        public ZDTrack(IZusiObjectParent parent, XElement x) : base(parent, x)
        {
            foreach (XElement xx in x.Elements(XName.Get(_knownElems[0])))
                _trains.Add(new ZDTrains(this, xx));

            foreach (XElement xx in x.Elements(XName.Get(_knownElems[1])))
                _stations.Add(new ZDStation(this, xx));
        }

        public ZDTrack(IZusiObjectParent parent, ZDTrack source) : base(parent, source)
        {
            source._trains.ForEach(t => _trains.Add(new ZDTrains(this, t)));
            source._stations.ForEach(s => _stations.Add(new ZDStation(this, s)));
        }

        #region ZusiObject

        protected override void SaveElements(XmlWriter writer)
        {
            base.SaveElements(writer);
            _trains.ForEach(t => { if (t.IsNeeded) t.Save(writer); });
            // Stations are always written after all train groups, so any interleaving of Trains
            // and Station elements in the loaded file is not kept.
            _stations.ForEach(s => s.Save(writer));
        }
        #endregion ZusiObject

        /// <summary>
        /// An empty trains list gives false, so a track that has only stations is not needed and is
        /// not saved by its line.
        /// </summary>
        private bool GetIsNeeded() => _trains.Where(t => t.IsNeeded).Any();
    
        static readonly private string[] _knownElems = { "Trains", "Station" };
    }
}
