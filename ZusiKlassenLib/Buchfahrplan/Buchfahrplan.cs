using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

using ZusiKlassenLib.Common;
using ZusiKlassenLib.Vehicle;

namespace ZusiKlassenLib.Buchfahrplan
{
    /// <summary>
    /// The head of a Zusi 3 timetable (element Buchfahrplan) and the start time from its rows.
    /// </summary>
    public class Buchfahrplan : ZusiObject
    {
        private readonly DateTime? _startTime;

        public string Gattung { get; }
        public string Number { get; }
        /// <summary>
        /// The stations joined by " - ".
        /// </summary>
        public string Zuglauf { get; }
        /// <summary>
        /// Maximal speed in m/s.
        /// </summary>
        public double MaxSpeed { get; }
        public int BremsH { get; }
        /// <summary>
        /// Minimum brake percentage; 0 when the timetable has none.
        /// </summary>
        public int MBrh { get; }
        public Bremsstellung BremsstellungZug { get; }

        public Buchfahrplan(IZusiObjectParent parent, XElement x) : base(parent, x)
        {
            Gattung = x.GetAttrValue("Gattung");
            Number = x.GetAttrValue("Nummer");
            Zuglauf = x.GetAttrValue("Zuglauf");
            MaxSpeed = double.Parse(x.GetAttrValue("spMax") ?? "0", CultureInfo.InvariantCulture);
            BremsH = int.Parse(x.GetAttrValue("Bremsh") ?? "0", CultureInfo.InvariantCulture);
            MBrh = int.Parse(x.GetAttrValue("MBrh") ?? "0", CultureInfo.InvariantCulture);
            BremsstellungZug = (Bremsstellung)int.Parse(x.GetAttrValue("BremsstellungZug") ?? "0", CultureInfo.InvariantCulture);
            string abf = x.Elements("FplZeile").Elements("FplAbf").Select(a => a.GetAttrValue("Abf")).FirstOrDefault(a => a != null);
            if (abf != null)
                _startTime = DateTime.ParseExact(abf, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public Buchfahrplan(IZusiObjectParent parent, Buchfahrplan source) : base(parent, source)
        {
            (Gattung, Number, Zuglauf, MaxSpeed) = (source.Gattung, source.Number, source.Zuglauf, source.MaxSpeed);
            (BremsH, MBrh, BremsstellungZug, _startTime) = (source.BremsH, source.MBrh, source.BremsstellungZug, source._startTime);
        }

        /// <summary>
        /// The first departure of the timetable; null when it has none.
        /// </summary>
        public DateTime? GetStartTime() => _startTime;
    }
}
