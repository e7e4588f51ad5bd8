using System.Xml.Linq;

using ZusiKlassenLib.Common;

namespace ZusiKlassenLib.Buchfahrplan
{
    /// <summary>
    /// A Zusi 3 timetable document: root Zusi with one Buchfahrplan.
    /// </summary>
    public class BuchfahrplanDatei : ZusiDocument<Buchfahrplan>
    {
        /// <param name="path">the timetable file; null for a timetable parsed with ParseXml</param>
        public BuchfahrplanDatei(string path) : base(null, path, "Zusi", "Buchfahrplan", null)
        {
        }

        /// <summary>
        /// Reads a timetable from its XML text; append keeps the timetables read before.
        /// </summary>
        public void ParseXml(string xml, bool append)
        {
            if (!append)
                Items.Clear();
            ParseDocument(XDocument.Parse(xml));
        }
    }
}
