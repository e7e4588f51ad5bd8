using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Collections.Generic;
using Solnetro;

using ZusiKlassenLib;
using ZusiKlassenLib.Common;

namespace ZusiDisplayLib
{
    /// <summary>
    /// Catalogue document mapping station names to Betriebsstelle entries, stored as Abbreviation
    /// elements in an AbbreviationList under a Railway root.
    /// </summary>
    public class Betriebsstellen : ZusiDocumentBase
    {
        #region constructor
        public Betriebsstellen() : this(GetCataloguePath())
        {
        }

        public Betriebsstellen(string filename) : base(filename, WriteFlags.FileNameFromGivenPath | WriteFlags.CreateMissing | WriteFlags.Headers)
        {
        }

        #endregion constructor

        #region fields

        // dictionary zur Aufnahme der Betriebsstellendatei. Key: Name im Fehrplan(Trainguides), Value: BST in Anzeigen/Zieltabellen
        class BetriebsstellenCatalogue : Dictionary<string, Betriebsstelle>
        {
            #region properties

            public bool Dirty
            {
                get;
                set;
            }

            #endregion properties

            #region methods

            /// <summary>
            /// Does nothing if the name already exists (ignoring case) or another entry already
            /// uses the abbreviation. Dirty is set only when an entry is actually added.
            /// </summary>
            public void Add(string name, string abbr, string fplName)
            {
                if (ContainsKey(name, true) || ContainsValue(abbr))
                    return;
                Add(name, new Betriebsstelle(name, abbr, fplName));
                Dirty = true;
            }

            /// <summary>
            /// This overload makes no duplicate checks. Dictionary.Add throws on an exact-case
            /// duplicate name.
            /// </summary>
            public new void Add(string name, Betriebsstelle bst)
            {
                base.Add(name, bst);
                Dirty = true;
            }

            /// <summary>
            /// With ignoreCase the keys are scanned one by one. Otherwise the dictionary's own
            /// case-sensitive lookup is used.
            /// </summary>
            public bool ContainsKey(string key, bool ignoreCase)
            {
                if (ignoreCase)
                    return Keys.Contains(key, new CaseInsensitiveStringEqualityComparer());
                else
                    return base.ContainsKey(key);
            }

            /// <summary>
            /// The stored key that matches the given one ignoring case.
            /// </summary>
            public string KeyOf(string key) => Keys.First(k => new CaseInsensitiveStringEqualityComparer().Equals(k, key));

            /// <summary>
            /// True when any entry already uses exactly this abbreviation; case matters.
            /// </summary>
            public bool ContainsValue(string abbr)
            {
                return Values.FirstOrDefault(b => b.Abbreviation == abbr) != default;
            }

            /// <summary>
            /// Marks the catalogue dirty even when the name was not present.
            /// </summary>
            public new void Remove(string name)
            {
                base.Remove(name);
                Dirty = true;
            }

            #endregion methods

            /// <summary>
            /// Strings count as equal when their lower-cased forms have the same hash code. Null
            /// hashes to 0.
            /// </summary>
            class CaseInsensitiveStringEqualityComparer : IEqualityComparer<string>
            {
                public bool Equals(string x, string y) => GetHashCode(x) == GetHashCode(y);

                public int GetHashCode(string obj) => obj != null ? obj.ToLower().GetHashCode() : 0;
            }
        }

        // this dictionary holds a catalogue that associates abbreviations with "official" names
        // as they are used in Zusi timetables
        readonly BetriebsstellenCatalogue _catalogue = new BetriebsstellenCatalogue();

        /// <summary>
        /// Relative to the Zusi folders. GetCataloguePath tries the content folder first, then the
        /// data folder.
        /// </summary>
        const string _RelativePath = @"Timetables\Deutschland\Infrastrukturdaten\ZusiDisplay\Betriebsstellen.zda";

        /// <summary>
        /// Sorted copy of the catalogue keys. SetNames rebuilds it after parsing, adding and
        /// removing, and it stays null until then.
        /// </summary>
        List<string> _names = null;
        bool _dirty;

        #endregion fields

        #region methods

        /// <summary>
        /// Fügt eine neue BST dem Katalog hinzu.
        /// </summary>
        /// <param name="name">(Zusi-)Name der Betriebsstelle</param>
        /// <param name="abbr">Abkürzung, die in den Anzeigen und Zieltabellen verwendet wird.</param>
        /// <param name="fplName">Name der BST im Fahrplan</param>
        /// <returns>Die neu in den Katalog aufgenommene Betriebsstelle.</returns>
        public Betriebsstelle Add(string name, string abbr, string fplName = null)
        {
            // The entry is always created and returned. It goes in through the catalogue's
            // two-argument Add, which throws when the exact-case name already exists.
            Betriebsstelle bst = new Betriebsstelle(name, abbr, fplName);
            _catalogue.Add(name, bst);
            // Copies the catalogue's flag into _dirty, which GetDirty reports. Names is re-sorted
            // only when the flag is set.
            if ((_dirty = _catalogue.Dirty) == true)
                SetNames();

            return bst;
        }


        /// <summary>
        /// Unknown names are ignored. _dirty is set here because GetDirty never looks at an entry's
        /// own IsDirty.
        /// </summary>
        public void AddFplNameForBetriebsstelle(string bst, string fplName)
        {
            if (_catalogue.ContainsKey(bst, true))
            {
                _catalogue[_catalogue.KeyOf(bst)].FplName = fplName;
                _dirty = true;
            }
        }

        /// <summary>
        /// die BST-Kurzbezeichnung für einen bestimmten BST-Namen heraussuchen.
        /// </summary>
        /// <param name="stationName">Name der Betriebsstelle</param>
        /// <param name="defaultValue">Default-Wert, falls die angegebene Betriebsstelle nicht bekannt ist. Default: '---'</param>
        /// <returns>'---' oder die angegebene BST-Kurzbezeichnung</returns>
        public string GetAbbrForStationName(string stationName, string defaultValue = "---")
        {
            // A null or empty name returns defaultValue without a lookup. Known names are matched
            // ignoring case.
            if (!string.IsNullOrEmpty(stationName))
            {
                if (_catalogue.ContainsKey(stationName, true))
                    return _catalogue[_catalogue.KeyOf(stationName)].Abbreviation;
            }

            return defaultValue;
        }

        /// <summary>
        /// Den Namen der Betriebsstelle anhand ihrer Kurzbezeichnung auslesen.
        /// </summary>
        /// <param name="abbr">Kurzbezeichnung der BST</param>
        /// <returns>Name der BST oder '(unbekannt)'</returns>
        public string GetBetriebsstelleFromAbbreviation(string abbr)
        {
            // The first entry with exactly this abbreviation wins. When none matches, First throws
            // and the catch returns Unknown instead.
            try
            {
                KeyValuePair<string, Betriebsstelle> kvp =
                    _catalogue.First(kvp => kvp.Value.Abbreviation == abbr);
                return kvp.Key;
            }
            catch
            {
                return Unknown;
            }
        }

        /// <summary>
        /// Gibt die Betriebsstelle zurück, die zum Namen im Fpl-Text passt (z. B. B.Bhf. Mörfelden-Walldorf).
        /// Diese Methode berücksichtigt dabei auch den Sonderfall angefahrener Haltepunkte, welche mit einem 'Hp' am Ende des Fpl-Namens versehen sind
        /// und bei welchen das 'Hp' entfernt werden soll.
        /// </summary>
        /// <param name="fplName">Name in Fahrplandatei (Name bzw. FplName)</param>
        /// <returns>BST oder null</returns>
        public Betriebsstelle GetBetriebsstelleFromTimeTableName(string fplName)
        {
            // Lookup order: the catalogue name ignoring case, then an exact timetable name, then
            // the name with "Hp" stripped. A null fplName throws on Trim.
            string name = fplName.Trim(), bstName;
            if (!string.IsNullOrEmpty(name))
            {
                if (_catalogue.ContainsKey(name, true))
                    return _catalogue[_catalogue.KeyOf(name)];

                try
                {
                    var b = _catalogue.FirstOrDefault(
                        kvp => kvp.Value.FplName == name);
                    // A default pair, with null key and null value, means no entry carries this
                    // timetable name.
                    if (!b.Equals(default(KeyValuePair<string, Betriebsstelle>)))
                        return b.Value;
                }
                catch { }

                bstName = name.StripPostfix("Hp");
                if (_catalogue.ContainsKey(bstName, true))
                    return _catalogue[_catalogue.KeyOf(bstName)];
            }
            return null;
        }

        /// <summary>
        /// Exact-case match on the abbreviation.
        /// </summary>
        public bool HasAbbreviation(string abbr) => _catalogue.ContainsValue(abbr);

        /// <summary>
        /// Ist dieser (Zusi-)Name der Betriebsstelle bekannt oder nicht?
        /// </summary>
        /// <param name="stationName">Name der Betriebsstelle</param>
        /// <returns>true, falls die Betriebsstelle in der Zusi- bzw. Zielanzeiger-Datenbank vorhanden ist</returns>
        public bool IsKnownStationName(string stationName) => !string.IsNullOrEmpty(stationName) && _catalogue.ContainsKey(stationName, false);

        /// <summary>
        /// Ist der angegebene Name die 'unknown'-Stationsbezeichnung.
        /// </summary>
        /// <param name="stationName">Name der Betriebsstelle</param>
        /// <returns>True, wenn die Bezeichnung leer oder die 'unknown'-Bezeichnung ist.</returns>
        public static bool IsUnknownStation(string stationName) => string.IsNullOrEmpty(stationName) || stationName == "---" || string.Compare(stationName, Unknown, true) == 0;

        /// <summary>
        /// Returns false and changes nothing when the name is unknown. Otherwise the entry is
        /// removed and Names is re-sorted.
        /// </summary>
        public bool Remove(string bst)
        {
            if (_catalogue.ContainsKey(bst, true))
            {
                _catalogue.Remove(_catalogue.KeyOf(bst));
                if ((_dirty = _catalogue.Dirty) == true)
                    SetNames();

                return true;
            }
            else
                return false;
        }

        #endregion methods
        /// <summary>
        /// Returned for unknown abbreviations. IsUnknownStation treats this value (ignoring case),
        /// "---" and empty as unknown.
        /// </summary>
        public static readonly string Unknown = "(unbekannt)";


        #region Document

        /// <summary>
        /// Expects Root/AbbreviationList and throws when it is missing. Empty entries are dropped.
        /// For a repeated exact-case name the first entry read is kept and later ones are only
        /// logged. The indexer is used, so loading does not make the catalogue dirty.
        /// </summary>
        protected override void ParseDocument(XDocument doc)
        {
            foreach (XElement x in doc.Root.Element("AbbreviationList").Elements("Abbreviation"))
            {
                Betriebsstelle bst = new Betriebsstelle(x);
                if (!bst.IsEmpty)
                {
                    if (!_catalogue.ContainsKey(bst.Name))
                        _catalogue[bst.Name] = bst;
                    else
                        _log.WarnFormat("duplicated entry in Betriebsstellen: key='{0}', old value='{1}', new value='{2}", bst.Name, _catalogue[bst.Name], bst.Abbreviation);
                }
            }

            SetNames();
        }

        /// <summary>
        /// Only _dirty counts here; an entry's own IsDirty is ignored.
        /// </summary>
        protected override bool GetDirty() => _dirty;

        /// <summary>
        /// Entries are written in the dictionary's enumeration order, not sorted. Each entry's
        /// Write also clears its own IsDirty.
        /// </summary>
        protected override void SaveDocument(XmlWriter writer)
        {
            writer.WriteStartElement("Railway");
            writer.WriteStartElement("AbbreviationList");
            foreach (KeyValuePair<string, Betriebsstelle> kvp in _catalogue)
                kvp.Value.Write(writer);
            writer.WriteEndElement();
            writer.WriteEndElement();
            _dirty = false;
        }

        /// <summary>
        /// If neither the content lookup nor the data lookup succeeds, the result of the data
        /// lookup is returned as it is.
        /// </summary>
        static string GetCataloguePath()
        {
            DataPathType type = DataPathType.Content;
            string path = Zusi.GetAbsolutePathOf(_RelativePath, ref type);
            if (string.IsNullOrEmpty(path))
            {
                type = DataPathType.Data;
                path = Zusi.GetAbsolutePathOf(_RelativePath, ref type);
            }
            return path;
        }

        /// <summary>
        /// Sorted with the default, culture-sensitive string order.
        /// </summary>
        void SetNames()
        {
            _names = _catalogue.Keys.ToList();
            _names.Sort();
        }

        /// <summary>
        /// Null until the catalogue is parsed or changed. Each SetNames call replaces the list
        /// instead of updating the one callers already hold.
        /// </summary>
        public List<string> Names => _names;

        #endregion Document
    }
}
