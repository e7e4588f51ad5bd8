using System;
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib
{
    /// <summary>
    /// Status Sifa.
    /// </summary>
    [Serializable]
    public sealed class Sifa : ZusiRemoteObject
    {
        #region Konstruktoren

        /// <summary>
        /// Erzeugt eine neue, leere Instanz, die über Update gefüllt wird.
        /// </summary>
        public Sifa()
            : base()
        { }

        /// <summary>
        /// Erstellt eine neue Instanz aus den gegebenen Daten.
        /// </summary>
        /// <param name="node">Protokoll-Knoten.</param>
        internal Sifa(ZusiRemoteControlNode node)
            : base(new IZusiRemoteControlItem[] { node })
        { }

        #endregion Konstruktoren

        #region Öffentliche Methoden

        /// <summary>
        /// Nimmt Daten von der gegebenen Quelle auf; Attribute 1 Bauart, 2 Leuchtmelder, 3 Hupe. Fehlende Attribute lassen den
        /// bisherigen Wert stehen.
        /// </summary>
        /// <param name="source">Quelle.</param>
        public override void Update(IUpdateable source)
        {
            if (source is Sifa src)
            {
                foreach (IZusiRemoteControlItem item in src._receivedData)
                {
                    if (item is ZusiRemoteControlCommonAttribute attr)
                    {
                        switch (attr.ID)
                        {
                        case 1:
                            Bauart = attr.GetValue<string>();
                            break;
                        case 2:
                            Leuchtmelder = attr.GetValue<bool>();
                            break;
                        case 3:
                            Hupe = (StatusSifaHupe)attr.GetValue<byte>();
                            break;
                        }
                    }
                }
            }
        }

        #endregion Öffentliche Methoden

        #region Öffentliche Eigenschaften (an das Protokoll gebunden)

        /// <summary>
        /// Bauart der Sifa.
        /// </summary>
        public string Bauart
        {
            get => _bauart;
            private set
            {
                if (_bauart != value)
                {
                    _bauart = value;
                    OnPropertyChanged(nameof(Bauart));
                }
            }
        }

        /// <summary>
        /// Leuchtmelder an.
        /// </summary>
        public bool Leuchtmelder
        {
            get => _leuchtmelder;
            private set
            {
                if (_leuchtmelder != value)
                {
                    _leuchtmelder = value;
                    OnPropertyChanged(nameof(Leuchtmelder));
                }
            }
        }

        /// <summary>
        /// Zustand der Hupe.
        /// </summary>
        public StatusSifaHupe Hupe
        {
            get => _hupe;
            private set
            {
                if (_hupe != value)
                {
                    _hupe = value;
                    OnPropertyChanged(nameof(Hupe));
                }
            }
        }

        #endregion Öffentliche Eigenschaften (an das Protokoll gebunden)

        #region Private Daten

        private string _bauart;
        private bool _leuchtmelder;
        private StatusSifaHupe _hupe;

        #endregion Private Daten
    }
}
