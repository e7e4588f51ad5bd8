/*
 * Holds one catalogue entry that links a station name to an abbreviation, with an optional
 * timetable name, and reads and writes it as an Abbreviation XML element. Each property setter
 * changes state only when the new value differs; it then marks the object dirty and raises a
 * change notification. Write clears the dirty flag after it emits the element, so a load, edit and
 * save cycle ends with the entry clean.
 */
using System.Xml.Linq;
using System.Xml;

using Solnetro;
using Solnetro.WPF;

using ZusiKlassenLib;
using ZusiKlassenLib.Common;

namespace ZusiDisplayLib
{
    public class Betriebsstelle : DirtyBase
    {
        public string Abbreviation
        {
            get
            {
                return _abbreviation;
            }
            set
            {
                // The comparison is ordinal string equality, so a change of letter case alone
                // counts as a change and sets the object dirty.
                if (_abbreviation != value)
                {
                    _abbreviation = value;
                    IsDirty = true;
                    OnPropertyChanged(nameof(Abbreviation));
                }
            }
        }
        public string FplName
        {
            get
            {
                return _fplName;
            }
            set
            {
                if (_fplName != value)
                {
                    _fplName = value;
                    IsDirty = true;
                    OnPropertyChanged(nameof(FplName));
                }
            }
        }
        /// <summary>
        /// True when either the name or the abbreviation is null or empty; the timetable name plays
        /// no part, so an entry with a name and an abbreviation but no timetable name is not empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return string.IsNullOrEmpty(_name) ||
                    string.IsNullOrEmpty(_abbreviation);
            }
        }
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    IsDirty = true;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }

        #region construction

        /// <summary>
        /// The abbreviation comes from the element's text, and the name and timetable name come
        /// from attributes. The fields are set directly, bypassing the setters, so a freshly loaded
        /// entry is neither dirty nor announced.
        /// </summary>
        public Betriebsstelle(XElement x)
        {
            _abbreviation = x.Value;
            _fplName = x.GetAttrValue(XName.Get("FplNameText"));
            _name = x.GetAttrValue(XName.Get("Name"));
        }

        public Betriebsstelle(string name, string abbreviation, string fplName = null)
        {
            _abbreviation = abbreviation;
            _fplName = fplName;
            _name = name;
        }

        #endregion construction

        #region methods

        public void Write(XmlWriter writer)
        {
            writer.WriteStartElement("Abbreviation");
            writer.WriteAttributeString("Name", _name);
            // FplNameText is left out when empty, so entries without a timetable name write no
            // attribute, while Name is written in every case.
            if (!string.IsNullOrEmpty(_fplName))
                writer.WriteAttributeString("FplNameText", _fplName);
            writer.WriteValue(_abbreviation);
            writer.WriteEndElement();
            IsDirty = false;
        }

        /// <summary>
        /// Example: name Nordstadt, abbreviation NS, no timetable name gives "Nordstadt -&gt; NS";
        /// with timetable name X it gives "Nordstadt (X) -&gt; NS".
        /// </summary>
        public override string ToString() => string.IsNullOrEmpty(_fplName) ?
            $"{_name} -> {_abbreviation}" : $"{_name} ({_fplName}) -> {_abbreviation}";

        #endregion methods

        #region private fields

        string _abbreviation;
        string _fplName;
        string _name;

        #endregion private fields
    }
}
