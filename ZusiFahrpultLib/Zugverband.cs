using System;
using System.Collections.ObjectModel;
using System.Linq;
using ZusiFahrpultLib.ZusiRemote;
using ZusiKlassenLib.Fahrplan;

namespace ZusiFahrpultLib
{
    /// <summary>
    /// Aggregierter Fahrzeugdatensatz.
    /// </summary>
    [Serializable]
    public sealed class Zugverband : ZusiRemoteObject
    {
        #region Konstruktoren

        /// <summary>
        /// Erzeugt eine neue, leere und direkt modifizierbare Instanz.
        /// </summary>
        public Zugverband()
            : base()
        { }

        /// <summary>
        /// Erstellt eine neue Instanz aus den gegebenen Daten.
        /// </summary>
        /// <param name="node">Protokoll-Knoten.</param>
        internal Zugverband(ZusiRemoteControlNode node)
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
            // Only a Zugverband is accepted as a source; anything else is ignored.
            if (source is Zugverband zv)
            {
                // The vehicle list is rebuilt on every update, so each message replaces the whole
                // train. The FahrzeugDaten objects are new instances each time.
                _fahrzeuge.Clear();

                foreach (IZusiRemoteControlItem item in zv._receivedData)
                {
                    if (item is ZusiRemoteControlNode node)
                    {
                        if (node.ID == 0x01) // Fahrzeugdatensatz
                        {
                            // Each vehicle node is parsed through CreateFromSource, which builds a
                            // fresh FahrzeugDaten and fills it via Update.
                            _fahrzeuge.Add(ZusiRemoteObject.CreateFromSource<FahrzeugDaten>(node));
                        }
                    }
                    else if (item is ZusiRemoteControlCommonAttribute attr)
                    {
                        if (attr.ID == 0x02) // Zugtyp
                        {
                            // If the message lacks this attribute, TrainType keeps its previous
                            // value.
                            TrainType = (TrainType)attr.GetValue<byte>();
                        }
                    }
                }
            }
        }

        #endregion Öffentliche Methoden

        #region Öffentliche Eigenschaften (zusätzlich)

        /// <summary>
        /// Effektiv wirksame Bremsstufe des Zugverbands.
        /// Für Personenzüge gilt die höchste Bremsstufe aller Fahrzeuge; sonst wird sie um eine Stufe
        /// abgesenkt, wenn weniger als ein Drittel der Fahrzeuge sie erreicht.
        /// </summary>
        public BrakeSetting EffectiveBrakeSetting => GetEffectiveBrakeSetting();

        /// <summary>
        /// Zugtyp.
        /// </summary>
        public TrainType TrainType
        {
            get => _trainType;
            private set
            {
                if (_trainType != value)
                {
                    _trainType = value;
                    OnPropertyChanged(nameof(TrainType));
                }
            }
        }

        #endregion Öffentliche Eigenschaften (zusätzlich)

        #region Öffentliche Eigenschaften (an das Protokoll gebunden)

        /// <summary>
        /// Liste mit den enthaltenen Fahrzeugen.
        /// </summary>
        public ObservableCollection<FahrzeugDaten> Fahrzeuge => _fahrzeuge;

        #endregion Öffentliche Eigenschaften (an das Protokoll gebunden)

        #region Private Methoden

        /// <summary>
        /// An empty vehicle list gives BrakeSetting.Unknown.
        /// </summary>
        BrakeSetting GetEffectiveBrakeSetting()
        {
            BrakeSetting setting;
            if (TrainType == TrainType.Passenger)
            {
                // For passenger trains, the highest setting of any vehicle applies unchanged.
                setting = _fahrzeuge.Select(f => f.HighestBrakeSetting).DefaultIfEmpty(BrakeSetting.Unknown).Max();
            }
            else
            {
                var highestBrakeSetting = _fahrzeuge.Select(f => f.HighestBrakeSetting).DefaultIfEmpty(BrakeSetting.Unknown).Max();
                // Three times the count is compared, so no integer division rounds the third down.
                // With 7 vehicles the setting drops one step when at most two reach the maximum.
                if (_fahrzeuge.Where(f => f.HighestBrakeSetting == highestBrakeSetting).Count() * 3 <
                    _fahrzeuge.Count)
                {
                    // The enum is decremented numerically; nothing here checks that the lower
                    // value is a defined setting.
                    highestBrakeSetting--;
                }

                setting = highestBrakeSetting;
            }

            return setting;
        }

        #endregion Private Methoden

        #region Private Daten

        private readonly ObservableCollection<FahrzeugDaten> _fahrzeuge =
            new ObservableCollection<FahrzeugDaten>();

        private TrainType _trainType;

        #endregion Private Daten
    }
}
