/*
 * Holds the description of one vehicle as received over the remote-control protocol and exposes
 * each value as a property that raises a change notification. An instance built from a protocol
 * node through the internal constructor only stores that node's children as raw data. Update then
 * walks another instance's raw data, maps each plain attribute by its ID onto a property, and
 * turns child nodes 0x04 and 0x1B into entries of the train control system list and the available
 * brake setting list. After the walk, the highest usable brake setting is derived from the
 * collected brake settings. Property setters raise no notification when the new value equals the
 * stored one.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using ZusiFahrpultLib.ZusiRemote;
using ZusiKlassenLib.Vehicle;

using Bremsbauart = ZusiKlassenLib.Vehicle.Bremsbauart;

namespace ZusiFahrpultLib
{
    /// <summary>
    /// Datensatz mit Beschreibung des aktuell geführten Fahrzeugs.
    /// </summary>
    [Serializable]
    public sealed class FahrzeugDaten : ZusiRemoteObject
    {
        #region Konstruktoren

        /// <summary>
        /// Erzeugt eine neue, leere und direkt modifizierbare Instanz.
        /// </summary>
        public FahrzeugDaten()
            : base()
        { }

        /// <summary>
        /// Erstellt eine neue Instanz aus den gegebenen Daten.
        /// </summary>
        /// <param name="node">Protokoll-Knoten.</param>
        internal FahrzeugDaten(ZusiRemoteControlNode node)
            : base(new IZusiRemoteControlItem[] { node })
        { }

        #endregion Konstruktoren

        #region Öffentliche Methoden

        /// <summary>
        /// Nimmt Daten von der gegebenen Quelle auf.
        /// </summary>
        /// <param name="source">Quelle.</param>
        public override void Update(IUpdateable source)
        {
            // Only another FahrzeugDaten is read, and any other source type leaves this instance
            // unchanged. Data comes from fd's raw list, not from this instance's own, so the usual
            // pattern is an empty instance updated from one built by the internal constructor, as
            // CreateFromSource does.
            if (source is FahrzeugDaten fd)
            {
                // Both lists are emptied and refilled on every update, so no entry from an earlier
                // update survives. Scalar properties are not reset, so a value missing from the
                // new data keeps what an earlier update stored.
                _availableBrakeSettings.Clear();
                _trainControlSystems.Clear();

                // Items are handled in received order, so if the same attribute ID arrives twice,
                // the later value is the one left in the property.
                foreach (IZusiRemoteControlItem item in fd._receivedData)
                {
                    // Child nodes carry compound entries, one per system or brake setting, while
                    // plain attributes carry the scalar vehicle values handled in the else branch.
                    if (item is ZusiRemoteControlNode node)
                    {
                        switch (node.ID)
                        {
                            case 0x04: // ATC-Systeme
                                // The system name is looked up by its full unique ID inside the
                                // node. A lookup that yields no attribute, or a name that is null,
                                // empty or whitespace only, adds nothing. Repeated names are not
                                // filtered, so two nodes with the same name give two list entries.
                                if (node[_uidATCSystem] is ZusiRemoteControlCommonAttribute ats &&
                                    string.IsNullOrWhiteSpace(ats.GetValue<string>()) == false)
                                {
                                    _trainControlSystems.Add(ats.GetValue<string>());
                                }
                                break;

                            case 0x1B: // verfügbare Bremsstufen
                                // Each 0x1B node becomes its own AvailableBrakeSetting:
                                // CreateFromSource builds a source object from the node through
                                // the internal constructor and copies it into a fresh instance
                                // with Update.
                                _availableBrakeSettings.Add(
                                    ZusiRemoteObject.CreateFromSource<AvailableBrakeSetting>(node));

                                break;
                        }
                    }
                    else if (item is ZusiRemoteControlCommonAttribute attr)
                    {
                        // Attribute IDs without a case here fall through the switch and change
                        // nothing.
                        switch (attr.ID)
                        {
                            case 0x01:
                                VehicleFile = attr.GetValue<string>();
                                break;

                            case 0x02:
                                Description = attr.GetValue<string>();
                                break;

                            case 0x03:
                                // The 16-bit raw value is cast straight to BrakeSetting with no
                                // range check, so a number that matches no enum member is stored
                                // as it is.
                                BrakePresetting = (BrakeSetting)attr.GetValue<ushort>();
                                break;

                            case 0x05:
                                MaxSpeed = attr.GetValue<float>();
                                break;

                            case 0x06:
                                Class = attr.GetValue<string>();
                                break;

                            case 0x07:
                                Color = attr.GetValue<string>();
                                break;

                            case 0x08:
                                // The byte is cast to TractionMode without checking, so unknown
                                // codes are kept as their raw number.
                                Traction = (TractionMode)attr.GetValue<byte>();
                                break;

                            case 0x09:
                                Pantographs = attr.GetValue<byte>();
                                break;

                            case 0x0A:
                                MaxBrakeCylinderPressure = attr.GetValue<float>();
                                break;

                            case 0x0B:
                                NVRNummer = attr.GetValue<string>();
                                break;

                            case 0x0C:
                                // The 16-bit count is widened into an int property, so values
                                // range from 0 to 65535.
                                CountSeats1 = attr.GetValue<ushort>();
                                break;

                            case 0x0D:
                                CountSeats2 = attr.GetValue<ushort>();
                                break;

                            case 0x0E:
                                Reversed = attr.GetValue<bool>();
                                break;

                            case 0x0F:
                                Gattung = attr.GetValue<string>();
                                break;

                            case 0x10:
                                CabMode = (CabMode)attr.GetValue<byte>();
                                break;

                            case 0x11:
                                Length = attr.GetValue<float>();
                                break;

                            case 0x12:
                                MassTotal = attr.GetValue<float>();
                                break;

                            case 0x13:
                                Payload = attr.GetValue<float>();
                                break;

                            case 0x14:
                                // The raw byte is cast to the Bremsbauart type chosen by the using
                                // alias at the top, which pins the name to ZusiKlassenLib.Vehicle.
                                BrakeModel = (Bremsbauart)attr.GetValue<byte>();
                                break;

                            case 0x15:
                                Handbrake = attr.GetValue<bool>();
                                break;

                            case 0x16:
                                BrakeWeight = attr.GetValue<float>();
                                break;

                            case 0x17:
                                BrakeWeightTotal = attr.GetValue<float>();
                                break;

                            case 0x18:
                                CountAxels = attr.GetValue<ushort>();
                                break;

                            case 0x19:
                                // Both switch states arrive as single bytes and are cast to their
                                // enums without a range check.
                                BatteryMainSwitch = (BatteryMainSwitch)attr.GetValue<byte>();
                                break;

                            case 0x1A:
                                PantographSelectionSwitch = (PantographSelectionSwitch)attr.GetValue<byte>();
                                break;

                            case 0x1C:
                                BrakeModelLabel = attr.GetValue<string>();
                                break;

                            case 0x1E:
                                HasHll = attr.GetValue<bool>();
                                break;

                            case 0x1F: // Abhängige / Unabhängige
                                // The received flag is stored inverted. For example, a wire value
                                // of true sets Independent to false, and a wire value of false
                                // sets it to true.
                                Independent = !attr.GetValue<bool>();
                                break;

                            case 0x20: // Zustand
                                // Casts the raw byte to LocoState without a range check.
                                LocoState = (LocoState)attr.GetValue<byte>();
                                break;
                            case 0x21:
                                InternalNumber = attr.GetValue<string>();
                                break;
                        }
                    }
                }

                // Neue Bremsstufe bestimmen
                var highestBrakeSettings = _availableBrakeSettings
                    .Where(abs => abs.Effective && (byte)abs.BrakeSetting >= 1 && (byte)abs.BrakeSetting <= 5)
                    .Select(abs => abs.BrakeSetting);

                // Only effective settings whose numeric value lies between 1 and 5 inclusive are
                // counted. If none qualify, the result falls back to Unknown.
                // For example, effective settings 2 and 4 give 4.
                HighestBrakeSetting = highestBrakeSettings.Any()
                    ? highestBrakeSettings.Max()
                    : BrakeSetting.Unknown;
            }
        }

        #endregion Öffentliche Methoden

        #region Öffentliche Eigenschaften (an das Protokoll gebunden)

        /// <summary>
        /// Status der Batteriehauptschalter.
        /// </summary>
        public BatteryMainSwitch BatteryMainSwitch
        {
            get => _batteryMainSwitch;
            // The setter is private, so only Update changes this value. It compares with the
            // stored value and calls OnPropertyChanged only on an actual change, so repeated
            // updates with the same value stay silent.
            private set
            {
                if (_batteryMainSwitch != value)
                {
                    _batteryMainSwitch = value;
                    OnPropertyChanged(nameof(BatteryMainSwitch));
                }
            }
        }

        /// <summary>
        /// Aktive Bremssteuerung.
        /// </summary>
        public Bremsbauart BrakeModel
        {
            get => _brakeModel;
            private set
            {
                if (_brakeModel != value)
                {
                    _brakeModel = value;
                    OnPropertyChanged(nameof(BrakeModel));
                }
            }
        }

        /// <summary>
        /// Optionale Beschriftung des die aktiven Bremssteuerung.
        /// </summary>
        public string BrakeModelLabel
        {
            get => _brakeModelLabel;
            private set
            {
                // string.Compare here is case-sensitive, so a change only in letter case counts as
                // a change and raises a notification. A null stored value compares lower than any
                // string, so going from null to an empty string also notifies.
                if (string.Compare(_brakeModelLabel, value) != 0)
                {
                    _brakeModelLabel = value;
                    OnPropertyChanged(nameof(BrakeModelLabel));
                }
            }
        }

        /// <summary>
        /// Erwarteter Füllschlag als generische Bremsstufe.
        /// </summary>
        public BrakeSetting BrakePresetting
        {
            get => _brakePresetting;
            private set
            {
                // Enum values compare by their underlying number, so two codes that share no named
                // member but differ in value still count as a change.
                if (_brakePresetting != value)
                {
                    _brakePresetting = value;
                    OnPropertyChanged(nameof(BrakePresetting));
                }
            }
        }

        /// <summary>
        /// Gebremste Masse des geführten Fahrzeugs.
        /// </summary>
        public float BrakeWeight
        {
            get => _brakeWeight;
            private set
            {
                // Floats are compared exactly, so any difference, however small, notifies. A NaN
                // never equals itself, so a NaN value counts as a change on every update.
                if (_brakeWeight != value)
                {
                    _brakeWeight = value;
                    OnPropertyChanged(nameof(BrakeWeight));
                }
            }
        }

        /// <summary>
        /// Gebremste Masse des ganzen Zugverbands (dieses gesamten Verbands).
        /// </summary>
        public float BrakeWeightTotal
        {
            get => _brakeWeightTotal;
            private set
            {
                if (_brakeWeightTotal != value)
                {
                    _brakeWeightTotal = value;
                    OnPropertyChanged(nameof(BrakeWeightTotal));
                }
            }
        }

        /// <summary>
        /// Kabinenstellung.
        /// </summary>
        public CabMode CabMode
        {
            get => _cabMode;
            private set
            {
                if (_cabMode != value)
                {
                    _cabMode = value;
                    OnPropertyChanged(nameof(CabMode));
                }
            }
        }

        /// <summary>
        /// Fahrzeugklasse.
        /// </summary>
        public string Class
        {
            get => _class;
            // Unlike most properties, this setter is public, so outside code may set it too. The
            // next update that carries attribute 0x06 overwrites that value.
            set
            {
                // The comparison ignores case. For example, going from "abc" to "ABC" counts as no
                // change, so the old casing stays stored and no notification is raised.
                if (string.Compare(_class, value, true) != 0)
                {
                    _class = value;
                    OnPropertyChanged(nameof(Class));
                }
            }
        }

        /// <summary>
        /// Fahrzeugfarbe.
        /// </summary>
        public string Color
        {
            get => _color;
            // The setter is public as well and the comparison ignores case. A value written from
            // outside survives only until an update delivers attribute 0x07.
            set
            {
                if (string.Compare(_color, value, true) != 0)
                {
                    _color = value;
                    OnPropertyChanged(nameof(Color));
                }
            }
        }

        /// <summary>
        /// Anzahl Achsen.
        /// </summary>
        public int CountAxels
        {
            get => _nAxels;
            private set
            {
                // The count arrives as a 16-bit value but is kept in an int, so the comparison is
                // a plain integer test.
                if (_nAxels != value)
                {
                    _nAxels = value;
                    OnPropertyChanged(nameof(CountAxels));
                }
            }
        }

        /// <summary>
        /// Anzahl 1.-Klasse-Sitzplätze.
        /// </summary>
        public int CountSeats1
        {
            get => _nSeats1;
            private set
            {
                if (_nSeats1 != value)
                {
                    _nSeats1 = value;
                    OnPropertyChanged(nameof(CountSeats1));
                }
            }
        }

        /// <summary>
        /// Anzahl 2.-Klasse-Sitzplätze.
        /// </summary>
        public int CountSeats2
        {
            get => _nSeats2;
            private set
            {
                if (_nSeats2 != value)
                {
                    _nSeats2 = value;
                    OnPropertyChanged(nameof(CountSeats2));
                }
            }
        }

        /// <summary>
        /// Fahrzeugbezeichnung.
        /// </summary>
        public string Description
        {
            get => _description;
            private set
            {
                // The comparison ignores case, so a description that differs only in letter case
                // keeps the earlier spelling and raises no notification.
                if (string.Compare(_description, value, true) != 0)
                {
                    _description = value;
                    OnPropertyChanged(nameof(Description));
                }
            }
        }

        /// <summary>
        /// Fahrzeuggattung.
        /// </summary>
        public string Gattung
        {
            get => _gattung;
            private set
            {
                // This comparison is case-sensitive, unlike the one used for Description or
                // VehicleFile.
                if (string.Compare(_gattung, value) != 0)
                {
                    _gattung = value;
                    OnPropertyChanged(nameof(Gattung));
                }
            }
        }

        /// <summary>
        /// Handbremse angezogen?
        /// </summary>
        public bool Handbrake
        {
            get => _handbrake;
            private set
            {
                if (_handbrake != value)
                {
                    _handbrake = value;
                    OnPropertyChanged(nameof(Handbrake));
                }
            }
        }

        /// <summary>
        /// HLL vorhanden?
        /// </summary>
        public bool HasHll
        {
            get => _hll;
            private set
            {
                if (_hll != value)
                {
                    _hll = value;
                    OnPropertyChanged(nameof(HasHll));
                }
            }
        }

        /// <summary>
        /// Höchste mögliche Bremsstufe.
        /// </summary>
        public BrakeSetting HighestBrakeSetting
        {
            get => _highestBrakeSetting;
            // This value is set only at the end of Update and derived from the brake setting list,
            // not read from any single attribute.
            private set
            {
                if (_highestBrakeSetting != value)
                {
                    _highestBrakeSetting = value;
                    OnPropertyChanged(nameof(HighestBrakeSetting));
                }
            }
        }

        /// <summary>
        /// Ist das Fahrzeug unabhängig?
        /// </summary>
        public bool Independent
        {
            get => _independent;
            private set
            {
                // The stored value is already the inverse of the received flag, so this comparison
                // works on the inverted value.
                if (_independent != value)
                {
                    _independent = value;
                    OnPropertyChanged(nameof(Independent));
                }
            }
        }

        /// <summary>
        /// Interne Zusi-Nummer.
        /// </summary>
        public string InternalNumber
        {
            get => _internalNumber;
            private set
            {
                if (string.Compare(_internalNumber, value) != 0)
                {
                    _internalNumber = value;
                    OnPropertyChanged(nameof(InternalNumber));
                }
            }
        }

        /// <summary>
        /// Länge des Fahrzeugs.
        /// </summary>
        public float Length
        {
            get => _length;
            private set
            {
                if (_length != value)
                {
                    _length = value;
                    OnPropertyChanged(nameof(Length));
                }
            }
        }

        /// <summary>
        /// Lokstatus.
        /// </summary>
        public LocoState LocoState
        {
            get => _locoState;
            private set
            {
                if (_locoState != value)
                {
                    _locoState = value;
                    OnPropertyChanged(nameof(LocoState));
                }
            }
        }

        /// <summary>
        /// Gesamtmasse des Fahrzeugs.
        /// </summary>
        public float MassTotal
        {
            get => _massTotal;
            private set
            {
                if (_massTotal != value)
                {
                    _massTotal = value;
                    OnPropertyChanged(nameof(MassTotal));
                }
            }
        }

        /// <summary>
        /// Höchstgeschwindigkeit.
        /// </summary>
        public float MaxSpeed
        {
            get => _maxSpeed;
            // The setter is public, so outside code can change the top speed. Update overwrites it
            // whenever attribute 0x05 arrives.
            set
            {
                if (_maxSpeed != value)
                {
                    _maxSpeed = value;
                    OnPropertyChanged(nameof(MaxSpeed));
                }
            }
        }

        /// <summary>
        /// Maximaler Bremszylinderdruck.
        /// </summary>
        public float MaxBrakeCylinderPressure
        {
            get => _maxBrakeCylinderPressure;
            private set
            {
                if (_maxBrakeCylinderPressure != value)
                {
                    _maxBrakeCylinderPressure = value;
                    OnPropertyChanged(nameof(MaxBrakeCylinderPressure));
                }
            }
        }

        /// <summary>
        /// Nummer im Verkehrsrechtlichen Verzeichnis.
        /// </summary>
        public string NVRNummer
        {
            get => _nvrNumber;
            private set
            {
                if (string.Compare(_nvrNumber, value) != 0)
                {
                    _nvrNumber = value;
                    OnPropertyChanged(nameof(NVRNummer));
                }
            }
        }

        /// <summary>
        /// Anzahl Stromabnehmer.
        /// </summary>
        public byte Pantographs
        {
            get => _pantographs;
            private set
            {
                // The count is kept as a byte, matching the raw byte read in Update, so values
                // range from 0 to 255.
                if (_pantographs != value)
                {
                    _pantographs = value;
                    OnPropertyChanged(nameof(Pantographs));
                }
            }
        }

        /// <summary>
        /// Auswahlart der Stromabnehmer.
        /// </summary>
        public PantographSelectionSwitch PantographSelectionSwitch
        {
            get => _pantographSelectionSwitch;
            private set
            {
                if (_pantographSelectionSwitch != value)
                {
                    _pantographSelectionSwitch = value;
                    OnPropertyChanged(nameof(PantographSelectionSwitch));
                }
            }
        }

        /// <summary>
        /// Nutzmasse des geführten Fahrzeugs.
        /// </summary>
        public float Payload
        {
            get => _payload;
            private set
            {
                if (_payload != value)
                {
                    _payload = value;
                    OnPropertyChanged(nameof(Payload));
                }
            }
        }

        /// <summary>
        /// Fahrzeug umgespiegelt?
        /// </summary>
        public bool Reversed
        {
            get => _reversed;
            private set
            {
                if (_reversed != value)
                {
                    _reversed = value;
                    OnPropertyChanged(nameof(Reversed));
                }
            }
        }

        /// <summary>
        /// Antriebsart.
        /// </summary>
        public TractionMode Traction
        {
            get => _traction;
            private set
            {
                if (_traction != value)
                {
                    _traction = value;
                    OnPropertyChanged(nameof(Traction));
                }
            }
        }

        /// <summary>
        /// Dateiname des Fahrzeugdatensatzes.
        /// </summary>
        public string VehicleFile
        {
            get => _vehicleFile;
            private set
            {
                // File names are compared without regard to case, so a path that differs only in
                // letter case keeps the earlier spelling and does not notify.
                if (string.Compare(_vehicleFile, value, true) != 0)
                {
                    _vehicleFile = value;
                    OnPropertyChanged(nameof(VehicleFile));
                }
            }
        }

        /// <summary>
        /// Alle verfügbaren Bremsstufen.
        /// </summary>
        public ObservableCollection<AvailableBrakeSetting> AvailableBrakeSettings => _availableBrakeSettings;

        /// <summary>
        /// Alle eingebauten Zugbeeinflussungen.
        /// </summary>
        public ObservableCollection<string> TrainControlSystems => _trainControlSystems;

        #endregion Öffentliche Eigenschaften (an das Protokoll gebunden)

        #region Private Daten

        /// <summary>
        /// The collection is readonly and exposed directly through AvailableBrakeSettings. Update
        /// clears and refills it instead of replacing it, so bindings to the property keep pointing
        /// at the same object across updates.
        /// </summary>
        private readonly ObservableCollection<AvailableBrakeSetting> _availableBrakeSettings =
            new ObservableCollection<AvailableBrakeSetting>();

        /// <summary>
        /// This list is likewise created once and only cleared and refilled, so observers of
        /// TrainControlSystems keep receiving collection change events.
        /// </summary>
        private readonly ObservableCollection<string> _trainControlSystems =
            new ObservableCollection<string>();

        /// <summary>
        /// Backing fields start at their type defaults: null for strings, zero for numbers and enum
        /// value 0. They keep those defaults until an update delivers the matching attribute.
        /// </summary>
        private BatteryMainSwitch _batteryMainSwitch;
        private Bremsbauart _brakeModel;
        private string _brakeModelLabel;
        private BrakeSetting _brakePresetting;
        private float _brakeWeight;
        private float _brakeWeightTotal;
        private CabMode _cabMode;
        private string _class;
        private string _color;
        private string _gattung;
        private string _description;
        private bool _handbrake;
        private bool _hll;
        /// <summary>
        /// Holds enum value 0 until the first Update runs, and after that either the largest
        /// qualifying brake setting or BrakeSetting.Unknown.
        /// </summary>
        private BrakeSetting _highestBrakeSetting;
        /// <summary>
        /// False until an update delivers attribute 0x1F, and then the inverse of the received
        /// flag.
        /// </summary>
        private bool _independent;
        private string _internalNumber;
        private float _length;
        private LocoState _locoState;
        private float _massTotal;
        private float _maxBrakeCylinderPressure;
        private float _maxSpeed;
        private string _nvrNumber;
        /// <summary>
        /// The three counters are ints, although the wire values arrive as 16-bit unsigned numbers.
        /// </summary>
        private int _nAxels;
        private int _nSeats1;
        private int _nSeats2;
        private byte _pantographs;
        private PantographSelectionSwitch _pantographSelectionSwitch;
        private float _payload;
        private bool _reversed;
        private TractionMode _traction;
        private string _vehicleFile;

        // UIDs

        private static readonly ZusiRemoteID _uidATCSystem = new ZusiRemoteID(new int[] { 2, 10, 142, 1, 4, 1 });

        #endregion Private Daten
    }
}
