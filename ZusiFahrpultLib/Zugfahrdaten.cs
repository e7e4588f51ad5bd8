using System.Collections.ObjectModel;
using System.Data;
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib
{
	/// <summary>
	/// Fahrzeugdaten der aktuellen Fahrzeuge im Zug
	/// </summary>
	public sealed class FahrzeugFahrdaten : ZusiRemoteObject
	{
		#region Properties

		private float _brakeCylinderPressure;
		private float _mainAirPipePressure;
		private float _traction;
		private float _rotationSpeed;
		private float _maxTractionForSpeed;
		private float _maxDynBrakeForceForSpeed;

		/// <summary>
		/// Bremszylinderdruck mit Bremszylinderfüllung
		/// </summary>
		public float BrakeCylinderPressure
		{
			get => this._brakeCylinderPressure;
			private set
			{
				// Float comparison with !=: a NaN value is never equal to itself, so repeated NaN
				// values raise a notification every time. The same applies to the other float
				// properties.
				if (this._brakeCylinderPressure != value)
				{
					this._brakeCylinderPressure = value;
					this.OnPropertyChanged(nameof(this.BrakeCylinderPressure));
				}
			}
		}

		/// <summary>
		/// Hauptluftleitungsdruck
		/// </summary>
		public float MainAirPipePressure
		{
			get => this._mainAirPipePressure;
			private set
			{
				if (this._mainAirPipePressure != value)
				{
					this._mainAirPipePressure = value;
					this.OnPropertyChanged(nameof(this.MainAirPipePressure));
				}
			}
		}

		/// <summary>
		/// Zugkraft
		/// </summary>
		public float Traction
		{
			get => this._traction;
			private set
			{
				if (this._traction != value)
				{
					this._traction = value;
					this.OnPropertyChanged(nameof(this.Traction));
				}
			}
		}

		/// <summary>
		/// Drehzahl
		/// </summary>
		public float RotationSpeed
		{
			get => this._rotationSpeed;
			private set
			{
				if (this._rotationSpeed != value)
				{
					this._rotationSpeed = value;
					this.OnPropertyChanged(nameof(this.RotationSpeed));
				}
			}
		}

		/// <summary>
		/// Maximale Traktionskraft
		/// </summary>
		public float MaxTractionForSpeed
		{
			get => this._maxTractionForSpeed;
			private set
			{
				if (this._maxTractionForSpeed != value)
				{
					this._maxTractionForSpeed = value;
					this.OnPropertyChanged(nameof(this.MaxTractionForSpeed));
				}
			}
		}

		/// <summary>
		/// Maximale Dynamische Bremskraft / Drehmoment
		/// </summary>
		public float MaxDynBrakeForceForSpeed
		{
			get => this._maxDynBrakeForceForSpeed;
			private set
			{
				if (this._maxDynBrakeForceForSpeed != value)
				{
					this._maxDynBrakeForceForSpeed = value;
					this.OnPropertyChanged(nameof(this.MaxDynBrakeForceForSpeed));
				}
			}
		}

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="FahrzeugFahrdaten"/>-Klasse.
		/// </summary>
		public FahrzeugFahrdaten()
		{
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="FahrzeugFahrdaten"/>-Klasse.
		/// </summary>
		/// <param name="node">Zu verwendender Node.</param>
		internal FahrzeugFahrdaten(ZusiRemoteControlNode node)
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
			if (source is FahrzeugFahrdaten fd)
			{
				// Attributes are applied individually. Values not contained in this update stay
				// unchanged.
				foreach (IZusiRemoteControlItem item in fd._receivedData)
				{
					// Werte auf erster Ebene im Common-Attribut

					if (item is not ZusiRemoteControlCommonAttribute attr)
						{ continue; }

					// Unknown IDs are ignored, so an extended data set does not cause errors here.
					switch (attr.ID)
					{
					case 1:
						this.BrakeCylinderPressure = attr.GetValue<float>();
						break;

					case 2:
						this.MainAirPipePressure = attr.GetValue<float>();
						break;

					case 3:
						this.Traction = attr.GetValue<float>();
						break;

					case 4:
						this.RotationSpeed = attr.GetValue<float>();
						break;

					case 5:
						this.MaxTractionForSpeed = attr.GetValue<float>();
						break;

					case 6:
						this.MaxDynBrakeForceForSpeed = attr.GetValue<float>();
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
	/// Ableitung einer <see cref="ZusiRemoteObject"/>-Klasse für Fahrzeugdaten.
	/// </summary>
	public sealed class ZugFahrdaten : ZusiRemoteObject
	{
		#region Properties

		/// <summary>
		/// The collection is readonly, so bindings keep the same instance. Only its contents are
		/// replaced.
		/// </summary>
		private readonly ObservableCollection<FahrzeugFahrdaten> _fahrzeuge = new ObservableCollection<FahrzeugFahrdaten>();

		/// <summary>
		/// Liste der Fahrzeuge.
		/// </summary>
		public ObservableCollection<FahrzeugFahrdaten> Fahrzeuge { get => this._fahrzeuge; }

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="ZugFahrdaten"/>-Klasse.
		/// </summary>
		public ZugFahrdaten()
		{
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="ZugFahrdaten"/>-Klasse.
		/// </summary>
		/// <param name="node"></param>
		internal ZugFahrdaten(ZusiRemoteControlNode node)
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
			if (source is ZugFahrdaten zf)
			{
				// Clear raises a Reset notification on the collection, then each Add raises its
				// own notification. Bound views briefly see an empty list.
				this._fahrzeuge.Clear();

				// Each node with ID 1 represents one vehicle, kept in the received order. The
				// index in the list is the only link to a particular vehicle.
				foreach (IZusiRemoteControlItem item in zf._receivedData)
				{
					// Werte auf erster Ebene im Common-Attribut

					if (item is ZusiRemoteControlNode node && node.ID == 1)
					{
						// A new instance is created for each vehicle on every update. References
						// held to older FahrzeugFahrdaten objects no longer receive updates.
						this._fahrzeuge.Add(CreateFromSource<FahrzeugFahrdaten>(node));
					}
				}
			}
		}

		#endregion Interface
	}
}
