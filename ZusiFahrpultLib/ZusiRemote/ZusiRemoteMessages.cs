/*
 * Decodes protocol nodes received from the simulator into typed message objects. Each constructor
 * looks only at the first child of the given node and, if that is a node, reads values from it.
 * The connection acknowledgements use lookups by full unique ID. The FTD data, program data and
 * operation records walk the child list and switch on each child's ID. A value that is absent
 * leaves its property at its default or adds no entry. ParserException_ carries a ParserError code
 * together with a readable message built from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using log4net;
using ZusiFahrpultLib.ATC;
using ZusiKlassenLib.Buchfahrplan;

namespace ZusiFahrpultLib.ZusiRemote
{
    /// <summary>
    /// Antwort von Zusi, wie es die Verbindung akzeptiert hat.
    /// </summary>
    sealed class AckHello
    {
        #region Öffentliche Eigenschaften

        /// <summary>
        /// Zusi-Version.
        /// </summary>
        public string ZusiVersion { get; private set; }
        /// <summary>
        /// Verbindungsinformation.
        /// </summary>
        public string ConnectionInfo { get; private set; }
        /// <summary>
        /// Wurde die Verbindung akzeptiert?
        /// </summary>
        public bool Accepted { get; private set; }
        /// <summary>
        /// Eingestellter Fahrplan-Zeitpunkt.
        /// </summary>
        public DateTime? TimeTableDate { get; private set; }
        /// <summary>
        /// Protocol version text from attribute {1, 2, 5}. It stays null when that attribute is
        /// missing.
        /// </summary>
        public string ProtocolVersion { get; private set; }

        #endregion Öffentliche Eigenschaften

        #region Konstruktoren

        /// <summary>
        /// Initialisiert eine Instanz der <see cref="AckHello"/> Klasse.
        /// </summary>
        /// <param name="node">Protokoll-Knoten.</param>
        public AckHello(ZusiRemoteControlNode node)
        {
            // Der erste Knoten wird ausgewertet.
            if (node[0] is ZusiRemoteControlNode publisherVersion)
            {
                // Each lookup goes through "as" and null-conditional calls, so an entry that is
                // not an attribute yields null instead of a value. Leading whitespace is removed
                // from the version text.
                ZusiVersion = (publisherVersion[_uidVersion] as ZusiRemoteControlCommonAttribute)?
                    .GetValue<string>()?.TrimStart();
                ConnectionInfo = (publisherVersion[_uidConnectionInfo] as ZusiRemoteControlCommonAttribute)?.
                    GetValue<string>();
                // The byte is lifted to a nullable byte, so a missing attribute compares as null
                // == 0, which is false. Only an explicit 0 counts as accepted: a value of 0 gives
                // true, while 1 or an absent value gives false.
                Accepted = (byte?)(publisherVersion[_uidAccepted] as ZusiRemoteControlCommonAttribute)?.
                    GetValue<byte>() == 0;

                #region Fahrplanzeit dekodieren

                // The value is an OLE Automation date, where the integer part counts days from
                // that format's base date and the fraction is the time of day. For example, a
                // fraction of .5 means noon.
                var v = (publisherVersion[_uidTimeTableDate] as ZusiRemoteControlCommonAttribute)?.
                    GetValue<double>();
                // A missing value, zero or a negative value leaves TimeTableDate null, so only
                // positive values are turned into a date.
                if (v != null && v > 0)
                {
                    TimeTableDate = DateTime.FromOADate((double)v);
                }

                #endregion Fahrplanzeit dekodieren

                ProtocolVersion = (publisherVersion[_uidProtocolVersion] as ZusiRemoteControlCommonAttribute)?.
                    GetValue<string>();
            }
        }

        #endregion Konstruktoren

        #region Private Daten

        // UIDs

        private static readonly ZusiRemoteID _uidVersion = new ZusiRemoteID(new int[] { 1, 2, 1 });
        private static readonly ZusiRemoteID _uidConnectionInfo = new ZusiRemoteID(new int[] { 1, 2, 2 });
        /// <summary>
        /// All five IDs share the prefix {1, 2}, so they address attributes of the same inner node.
        /// </summary>
        private static readonly ZusiRemoteID _uidAccepted = new ZusiRemoteID(new int[] { 1, 2, 3 });
        private static readonly ZusiRemoteID _uidTimeTableDate = new ZusiRemoteID(new int[] { 1, 2, 4 });
        private static readonly ZusiRemoteID _uidProtocolVersion = new ZusiRemoteID(new int[] { 1, 2, 5 });

        #endregion Private Daten
    }

    /// <summary>
    /// Datensatz für die Versionsabfrage durch Zusi.
    /// </summary>
    sealed class AckNeededData
    {
        #region Öffentliche Eigenschaften

        /// <summary>
        /// Wurde die Verbindung akzeptiert?
        /// </summary>
        public bool Accepted { get; private set; }

        #endregion Öffentliche Eigenschaften

        #region Konstruktoren

        /// <summary>
        /// Initialisiert eine Instanz der <see cref="AckNeededData"/> Klasse.
        /// </summary>
        /// <param name="node">Protokoll-Knoten.</param>
        public AckNeededData(ZusiRemoteControlNode node)
        {
            // Der erste und einzige Knoten wird ausgewertet.
            if (node[0] is ZusiRemoteControlNode versionCheck)
            {
                // The same rule as in AckHello applies: only an explicit 0 gives true, and a
                // missing attribute gives false.
                Accepted = (byte?)(versionCheck[_uidAccepted] as ZusiRemoteControlCommonAttribute)?.
                    GetValue<byte>() == 0;
            }
        }

        #endregion Konstruktoren

        #region Private Daten

        // UIDs

        private static readonly ZusiRemoteID _uidAccepted = new ZusiRemoteID(new int[] { 2, 4, 1 });

        #endregion Private Daten
    }

    /// <summary>
    /// Datensatz für Zusi-3-FTD-Daten.
    /// </summary>
    public sealed class FtdData
    {
        #region Öffentliche Eigenschaften

        /// <summary>
        /// Von Zusi empfangene Daten.
        /// </summary>
        public IEnumerable<FtdIdValuePair> Values => _values;

        #endregion Öffentliche Eigenschaften

        #region Private Felder

        /// <summary>
        /// Liste der empfangenen Daten.
        /// </summary>
        private readonly List<FtdIdValuePair> _values = new List<FtdIdValuePair>();

        // UIDs

        private static readonly ZusiRemoteID _uidATC = new ZusiRemoteID(new int[] { 2, 10, 101 });
        /// <summary>
        /// ATC and door data are found by their full unique ID, not by the child ID switch below.
        /// </summary>
        private static readonly ZusiRemoteID _uidDoors = new ZusiRemoteID(new int[] { 2, 10, 102 });

        #endregion Private Felder

        #region Konstruktor

        /// <summary>
        /// Initialisiert eine Instanz des <see cref="FtdData"/> Datensatzes.
        /// </summary>
        /// <param name="node">Protokoll-Knoten.</param>
        public FtdData(ZusiRemoteControlNode node)
        {
            // Only the first child is read. If it is not a node, no values are added and Values
            // stays empty.
            if (node[0] is ZusiRemoteControlNode nd)
            {
                // The query is deferred: Any runs it once, and AtcObject.Factory enumerates it
                // again. Every child with the ATC ID goes into one combined entry.
                var atc = from i in nd.Children where i.UniqueID == _uidATC select i as ZusiRemoteControlNode;
                if (atc != null && atc.Any())
                {
                    // ATC data always comes first in _values when present, and doors second, ahead
                    // of the children handled by the loop.
                    _values.Add(new FtdIdValuePair(ZFtdID.StatusZugbeeinflussung, AtcObject.Factory(atc)));
                }

                var doors = from i in nd.Children where i.UniqueID == _uidDoors select i as ZusiRemoteControlNode;
                if (doors != null && doors.Any())
                {
                    _values.Add(new FtdIdValuePair(ZFtdID.StatusTueren, new Tueren(doors)));
                }

                // The loop visits every child again, including the ATC and door nodes already
                // handled. Their IDs are therefore listed as empty cases so they are not added a
                // second time.
                foreach (var item in nd.Children)
                {
                    if (item is ZusiRemoteControlNode n)
                    {
                        // The child ID is narrowed to short and cast to ZFtdID. Child node IDs
                        // without a case are skipped.
                        switch ((ZFtdID)(short)n.ID)
                        {
                            case ZFtdID.StatusZugbeeinflussung:
                            case ZFtdID.StatusTueren:
                                break;

                            case ZFtdID.StatusNotbremssystem:
                                _values.Add(new FtdIdValuePair((ZFtdID)(short)item.ID, new Notbremssystem(n)));
                                break;

                            case ZFtdID.StatusSifa:
                                _values.Add(new FtdIdValuePair((ZFtdID)(short)item.ID, new Sifa(n)));
                                break;

                            case ZFtdID.StatusFahrzeug:
                                _values.Add(new FtdIdValuePair((ZFtdID)(short)item.ID, new Fahrzeug(n)));
                                break;

                            case ZFtdID.StatusZugverband:
                                _values.Add(new FtdIdValuePair((ZFtdID)(short)item.ID, new Zugverband(n)));
                                break;

                            case ZFtdID.StatusWeichen:
                                _values.Add(new FtdIdValuePair((ZFtdID)(short)item.ID, new Weichen(n)));
                                break;

                            case ZFtdID.StatusZugFahrdaten:
                                _values.Add(new FtdIdValuePair((ZFtdID)(short)item.ID, new ZugFahrdaten(n)));
                                break;
                        }
                    }
                    else if (item is ZusiRemoteControlCommonAttribute attr)
                    {
                        switch ((ZFtdID)(short)attr.ID)
                        {
                            case ZFtdID.Stromabnehmer:
                            case ZFtdID.SteuerwagenStromabnehmer:
                                // Both pantograph IDs are decoded by Stromabnehmer from the
                                // attribute and stored under the ID they arrived with.
                                _values.Add(new FtdIdValuePair((ZFtdID)(short)item.ID, new Stromabnehmer(attr)));
                                break;

                            default:
                                // Any other attribute ID is read as a float, so every attribute
                                // not listed above must carry a float payload to decode correctly.
                                _values.Add(new FtdIdValuePair((ZFtdID)(short)item.ID, attr.GetValue<float>()));
                                break;
                        }
                    }
                }
            }
        }

        #endregion Konstruktor
    }

    /// <summary>
    /// Datensatz für lokale Operationen.
    /// </summary>
    public class Operation
    {
        /// <summary>
        /// Auszuführende lokale Operationen.
        /// </summary>
        /// <remarks>
        /// Hierbei handelt es sich in der aktuellen Verssion des Protokolls ausschließlich um
        /// Fahrpultbedienbefehle.
        /// </remarks>
        public IEnumerable<IOperation> Operations => _operations;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="Operation"/>
        /// Klasse.
        /// </summary>
        /// <param name="node">Protokoll-Knoten.</param>
        public Operation(ZusiRemoteControlNode node)
        {
            // Reads only the first child node. Its children are scanned for operation nodes.
            if (node[0] is ZusiRemoteControlNode operNode)
            {
                foreach (var item in operNode.Children)
                {
                    if (item is ZusiRemoteControlNode childNode)
                    {
                        // Child nodes with IDs other than 1 and 2, and all plain attributes, are
                        // dropped without notice.
                        switch (childNode.ID)
                        {
                            case 1: // Operation → Tastaturbefehl
                                _operations.Add(new KeyboardCommand(childNode));
                                break;

                            case 2: // Operation → Kombischalter
                                _operations.Add(new CombiSwitch(childNode));
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Filled only by the constructor and exposed as an IEnumerable, so callers can read the
        /// list but not change its contents.
        /// </summary>
        private readonly List<IOperation> _operations = new List<IOperation>();
    }

    /// <summary>
    /// Fehler beim Dekodieren von Protokolldaten.
    /// </summary>
    public class ParserException_ : Exception
    {
        #region Konstruktoren

        /// <summary>
        /// Erzeugt ein neues <see cref="ParserException_"/>.
        /// </summary>
        /// <param name="error">Fehlercode.</param>
        public ParserException_(ParserError error)
            : base(FormatMessage(error))
        {
            // The code is kept so callers can branch on ErrorCode instead of parsing the message
            // text.
            _error = error;
        }

        #endregion Konstruktoren

        #region Öffentliche Eigenschaften

        /// <summary>
        /// Typisierter Fehlercode.
        /// </summary>
        public ParserError ErrorCode => _error;

        #endregion Öffentliche Eigenschaften

        #region Private Methoden

        /// <summary>
        /// Füllt den Meldungstext aus.
        /// </summary>
        /// <param name="error">Der Fehlercode.</param>
        /// <returns>Der für den Anwender geeignete Text.</returns>
        static string FormatMessage(ParserError error)
        {
            string result;

            // FormatMessage is static because it runs inside the base constructor call, before the
            // instance exists.
            switch (error)
            {
                case ParserError.NoError:
                    result = "No error occurred.";
                    break;

                case ParserError.EndOfNodeExpected:
                    result = "End of node expected";
                    break;

                case ParserError.AttributeTypeMismatch_:
                    result = "What ever";
                    break;

                default:
                    // Formatting the enum prints its member name, or its number when no member
                    // matches. For example, a code with no case here appears as its name in the
                    // message.
                    result = string.Format("No description available for parsing error #{0}.", error);
                    break;
            }

            return result;
        }

        #endregion Private Methoden

        #region Private Felder

        private readonly ParserError _error;

        #endregion Private Felder
    }

    /// <summary>
    /// Datensatz für Zusi-3-Programmdaten.
    /// </summary>
    public sealed class ProgData
    {
        #region Öffentliche Eigenschaften

        /// <summary>
        /// Von Zusi empfangene Daten.
        /// </summary>
        public IEnumerable<ProgIdValuePair> Values => _values;

        #endregion Öffentliche Eigenschaften

        #region Private Felder

        /// <summary>
        /// Liste der empfangenen Daten.
        /// </summary>
        private readonly List<ProgIdValuePair> _values = new List<ProgIdValuePair>();

        /// <summary>
        /// The logger is named after the declaring type found by reflection, which here is
        /// ProgData.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Private Felder

        #region Konstruktor

        /// <summary>
        /// Initialisiert eine Instanz des <see cref="ProgData"/> Datensatzes.
        /// </summary>
        /// <param name="node">Protokoll-Knoten.</param>
        public ProgData(ZusiRemoteControlNode node)
        {
            // Only plain attributes under the first child node are read. Nested nodes are ignored.
            if (node[0] is ZusiRemoteControlNode nd)
            {
                foreach (var item in nd.Children)
                {
                    if (item is ZusiRemoteControlCommonAttribute attr)
                    {
                        switch (attr.ID)
                        {
                            case 1:
                            case 2:
                                // IDs 1 and 2 are stored as text under the ZProgID with the same
                                // number.
                                _values.Add(new ProgIdValuePair((ZProgID)(short)attr.ID,
                                    attr.GetValue<string>()));
                                break;

                            case 3:
                            case 4:
                                // IDs 3 and 4 are both parsed as timetable XML and stored under
                                // ZProgID.Buchfahrplan, so afterwards the two cannot be told apart
                                // by ID.
                                ProcessBuchfahrplan(attr);
                                break;

                            case 5:
                                // Stored as a flag that is true only when the byte is 0.
                                _values.Add(new ProgIdValuePair((ZProgID)(short)attr.ID,
                                    attr.GetValue<byte>() == 0));
                                break;
                        }
                    }
                }
            }
        }

        #endregion Konstruktor

        #region Private Methoden

        /// <summary>
        /// Any exception while parsing is caught and only logged at debug level. In that case no
        /// timetable entry is added, while values already added remain.
        /// </summary>
        void ProcessBuchfahrplan(ZusiRemoteControlCommonAttribute attr)
        {
            try
            {
                var bfp = new BuchfahrplanDatei(null);
                // The attribute payload is read as UTF-8 text and handed to the XML parser. Only
                // the parsed root is kept.
                var s = attr.GetUtf8String();
                bfp.ParseXml(s, false);
                _values.Add(new ProgIdValuePair(ZProgID.Buchfahrplan, bfp.Root));
            }
            catch (Exception exc)
            {
                Log.DebugFormat("ParseBuchfahrplan: {0}", exc.Message);
            }
        }

        #endregion Private Methoden
    }
}
