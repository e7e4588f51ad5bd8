using System.Collections.ObjectModel;
using System.Data;
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib
{
	/// <summary>
	/// Status Fahrzeug-Weichen
	/// </summary>
	public class Weiche : ZusiRemoteObject
	{
		#region Properties

		private string _bezeichnung;
		private WeichenBauart _bauart;
		private WeichenTyp _typ;
		private WeichenLage _lage;
		private WeichenFahrtrichtung _fahrtrichtung;
		private WeichenUmlaufModus _umlaufModus;

		/// <summary>
		/// Weiche
		/// </summary>
		public string Bezeichnung
		{
			get => this._bezeichnung;
			private set
			{
				if (this._bezeichnung != value)
				{
					this._bezeichnung = value;
					this.OnPropertyChanged(nameof(this.Bezeichnung));
				}
			}
		}

		/// <summary>
		/// Bauart der Weiche
		/// </summary>
		public WeichenBauart Bauart
		{
			get => this._bauart;
			private set
			{
				if (this._bauart != value)
				{
					this._bauart = value;
					this.OnPropertyChanged(nameof(this.Bauart));
				}
			}
		}

		/// <summary>
		/// Weichentyp
		/// </summary>
		public WeichenTyp Typ
		{
			get => this._typ;
			private set
			{
				if (this._typ != value)
				{
					this._typ = value;
					this.OnPropertyChanged(nameof(this.Typ));
				}
			}
		}

		/// <summary>
		/// Lage der Weiche
		/// </summary>
		public WeichenLage Lage
		{
			get => this._lage;
			private set
			{
				if (this._lage != value)
				{
					this._lage = value;
					this.OnPropertyChanged(nameof(this.Lage));
				}
			}
		}

		/// <summary>
		/// Fahrtrichtung
		/// </summary>
		public WeichenFahrtrichtung Fahrtrichtung
		{
			get => this._fahrtrichtung;
			private set
			{
				if (this._fahrtrichtung != value)
				{
					this._fahrtrichtung = value;
					this.OnPropertyChanged(nameof(this.Fahrtrichtung));
				}
			}
		}

		/// <summary>
		/// UmlaufModus
		/// </summary>
		public WeichenUmlaufModus UmlaufModus
		{
			get => this._umlaufModus;
			private set
			{
				if (this._umlaufModus != value)
				{
					this._umlaufModus = value;
					this.OnPropertyChanged(nameof(this.UmlaufModus));
				}
			}
		}

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="Weiche"/>-Klasse.
		/// </summary>
		public Weiche()
		{
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="Weiche"/>-Klasse.
		/// </summary>
		/// <param name="node">Zu verwendender Node.</param>
		internal Weiche(ZusiRemoteControlNode node)
			: base(new[] { node })
		{
		}
        #endregion Constructors

		#region Interface

		/// <summary>
		/// Aktualisiert die Instanz mit Daten einer anderen Instanz desselben Typs.
		/// </summary>
		/// <param name="source">Instanz mit neueren Daten.</param>
		public override void Update(IUpdateable source)
		{
			// Wir erwarten einen Vergleich der gleichen Typen!

			if (source is Weiche w)
			{
				// Only values received in this update are applied. Missing IDs leave the earlier
				// values in place.
				foreach (IZusiRemoteControlItem item in w._receivedData)
				{
					// Werte auf erster Ebene im Common-Attribut

					switch (item)
					{
					// Nested nodes and other item types are ignored. Only first-level attributes
					// are read.
					case ZusiRemoteControlCommonAttribute attr:
						switch (attr.ID)
						{
						case 1:
							this.Bezeichnung = attr.GetValue<string>();
							break;

						case 2:
							// Bauart and Typ are read as int, while Lage, Fahrtrichtung and
							// UmlaufModus are read as byte. Each must match the type the attribute
							// actually carries.
							this.Bauart = (WeichenBauart)attr.GetValue<int>();
							break;

						case 3:
							this.Typ = (WeichenTyp)attr.GetValue<int>();
							break;

						case 4:
							this.Lage = (WeichenLage)attr.GetValue<byte>();
							break;

						case 5:
							this.Fahrtrichtung = (WeichenFahrtrichtung)attr.GetValue<byte>();
							break;

						case 6:
							this.UmlaufModus = (WeichenUmlaufModus)attr.GetValue<byte>();
							break;

						default:
							break;
						}
						break;

					default:
						break;
					}
				}
			}
		}

		#endregion Interface
	}

	/// <summary>
	/// Ableitung einer <see cref="ZusiRemoteObject"/>-Klasse für Fahrzeug-Weichen.
	/// </summary>
	public class Weichen : ZusiRemoteObject
	{
		#region Properties

		/// <summary>
		/// The collection is readonly, so bindings always see the same instance. Updates change
		/// only its contents.
		/// </summary>
		private readonly ObservableCollection<Weiche> _items = new ObservableCollection<Weiche>();

		/// <summary>
		/// Liste der Weichen.
		/// </summary>
		public ObservableCollection<Weiche> Items { get => this._items; }

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="Weichen"/>-Klasse.
		/// </summary>
		public Weichen()
		{
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="Weichen"/>-Klasse.
		/// </summary>
		/// <param name="node">Zu verwendender Node.</param>
		internal Weichen(ZusiRemoteControlNode node)
			: base(new[] { node })
		{
		}

		#endregion

		#region Interface

		/// <summary>
		/// Aktualisiert die Instanz mit Daten einer anderen Instanz desselben Typs.
		/// </summary>
		/// <param name="source">Instanz mit neueren Daten.</param>
		public override void Update(IUpdateable source)
		{
			// Wir erwarten einen Vergleich der gleichen Typen!

			if (source is Weichen wn)
			{
				// The list is rebuilt completely on every update. Existing Weiche objects are
				// discarded, and views bound to a single item lose it. An update without nodes
				// leaves the list empty.
				this._items.Clear();

				// Each node with ID 1 becomes a separate entry, in the received order. Nodes with
				// other IDs are skipped.
				foreach (IZusiRemoteControlItem item in wn._receivedData)
				{
					// Werte auf erster Ebene im Common-Attribut

					if (item is ZusiRemoteControlNode node && node.ID == 1)
						{ this._items.Add(CreateFromSource<Weiche>(node)); }
				}
			}
		}

		#endregion Interface
	}
}
