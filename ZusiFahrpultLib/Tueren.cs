using System;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Windows.Data;
using log4net;
using Solnetro;
using ZusiFahrpultLib.ZusiRemote;
using ZusiKlassenLib.Vehicle;

namespace ZusiFahrpultLib
{
	/// <summary>
	/// Status der Türen.
	/// </summary>
	public class Tueren : ZusiRemoteObject
	{
		#region Properties

		private string _bauart;
		private DoorSystem _doorSystem;
		/// <summary>
		/// Starts as Unknown until a status arrives. StatusTuer2String shows this value as "--".
		/// </summary>
		private StatusTuer _statusLinks = StatusTuer.Unknown;
		private StatusTuer _statusRechts = StatusTuer.Unknown;
		private bool _traktionsSperre;
		private StatusSeitenwahlschalter _seitenwahlschalter;
		private bool _lmLinks;
		private bool _lmRechts;
		private StatusMelder _melderLinks;
		private StatusMelder _melderRechts;
		private bool _lmSchliessen;
		private StatusMelder _melderSchliessen;
		private bool _lmLinksRechts;
		private StatusMelder _melderLinksRechts;
		private bool _commonOpenLeft;
		private bool _commonOpenRight;
		private StatusMelder _melderCommonOpenLeft;
		private StatusMelder _melderCommonOpenRight;
		private bool _lmGreenLoop;
		private bool _doorsUnsafe;

		/// <summary>
		/// Bezeichnung des Türsystems.
		/// </summary>
		public string Bauart
		{
			get => this._bauart;
			private set
			{
				if (this._bauart != value)
				{
					this._bauart = value;
					// The door system is derived before Bauart is notified. Listeners that react
					// to Bauart therefore already see the matching DoorSystem.
					this.SetDoorSystem();
					this.OnPropertyChanged(nameof(this.Bauart));
				}
			}
		}

		/// <summary>
		/// Das Türsystem.
		/// </summary>
		public DoorSystem DoorSystem
		{
			get => this._doorSystem;
			private set
			{
				if (this._doorSystem != value)
				{
					this._doorSystem = value;
					this.OnPropertyChanged(nameof(this.DoorSystem));
				}
			}
		}

		/// <summary>
		/// Gibt den Status der Tür links an.
		/// </summary>
		public StatusTuer StatusLinks
		{
			get => this._statusLinks;
			private set
			{
				if (this._statusLinks != value)
				{
					this._statusLinks = value;
					this.OnPropertyChanged(nameof(this.StatusLinks));
				}
			}
		}

		/// <summary>
		/// Gibt den Status der Tür rechts an.
		/// </summary>
		public StatusTuer StatusRechts
		{
			get => this._statusRechts;
			private set
			{
				if (this._statusRechts != value)
				{
					this._statusRechts = value;
					this.OnPropertyChanged(nameof(this.StatusRechts));
				}
			}
		}

		/// <summary>
		/// Gibt an, ob die Traktionssperre greift.
		/// </summary>
		public bool TraktionsSperre
		{
			get => this._traktionsSperre;
			private set
			{
				if (this._traktionsSperre != value)
				{
					this._traktionsSperre = value;
					this.OnPropertyChanged(nameof(this.TraktionsSperre));
				}
			}
		}

		/// <summary>
		/// Gibt an, welche Seite der Seitenwahlschalter anbietet.
		/// </summary>
		public StatusSeitenwahlschalter Seitenwahlschalter
		{
			get => this._seitenwahlschalter;
			private set
			{
				if (this._seitenwahlschalter != value)
				{
					this._seitenwahlschalter = value;
					this.OnPropertyChanged(nameof(this.Seitenwahlschalter));
				}
			}
		}

		/// <summary>
		/// Gibt an, ob links geöffnet werden kann.
		/// </summary>
		public bool LMLinks
		{
			get => this._lmLinks;
			private set
			{
				if (this._lmLinks != value)
				{
					this._lmLinks = value;
					this.OnPropertyChanged(nameof(this.LMLinks));
				}
			}
		}

		/// <summary>
		/// Gibt an, ob rechts geöffnet werden kann.
		/// </summary>
		public bool LMRechts
		{
			get => this._lmRechts;
			private set
			{
				if (this._lmRechts != value)
				{
					this._lmRechts = value;
					this.OnPropertyChanged(nameof(this.LMRechts));
				}
			}
		}

		/// <summary>
		/// Status des Melders links.
		/// </summary>
		public StatusMelder MelderLinks
		{
			get => this._melderLinks;
			private set
			{
				if (this._melderLinks != value)
				{
					this._melderLinks = value;
					this.OnPropertyChanged(nameof(this.MelderLinks));
				}
			}
		}

		/// <summary>
		/// Status des Melders rechts.
		/// </summary>
		public StatusMelder MelderRechts
		{
			get => this._melderRechts;
			private set
			{
				if (this._melderRechts != value)
				{
					this._melderRechts = value;
					this.OnPropertyChanged(nameof(this.MelderRechts));
				}
			}
		}

		/// <summary>
		/// Gibt an, ob Türen geschlossen werden können.
		/// </summary>
		public bool LMSchliessen
		{
			get => this._lmSchliessen;
			private set
			{
				if (this._lmSchliessen != value)
				{
					this._lmSchliessen = value;
					this.OnPropertyChanged(nameof(this.LMSchliessen));
				}
			}
		}

		/// <summary>
		/// Status des Melders 'Schließen'.
		/// </summary>
		public StatusMelder MelderSchliessen
		{
			get => this._melderSchliessen;
			private set
			{
				if (this._melderSchliessen != value)
				{
					this._melderSchliessen = value;
					this.OnPropertyChanged(nameof(this.MelderSchliessen));
				}
			}
		}

		/// <summary>
		/// Gibt an, ob links und rechts geöffnet werden kann.
		/// </summary>
		public bool LMLinksRechts
		{
			get => this._lmLinksRechts;
			private set
			{
				if (this._lmLinksRechts != value)
				{
					this._lmLinksRechts = value;
					this.OnPropertyChanged(nameof(this.LMLinksRechts));
				}
			}
		}

		/// <summary>
		/// Status des Melders 'Links&amp;Rechts'.
		/// </summary>
		public StatusMelder MelderLinksRechts
		{
			get => this._melderLinksRechts;
			private set
			{
				if (this._melderLinksRechts != value)
				{
					this._melderLinksRechts = value;
					this.OnPropertyChanged(nameof(this.MelderLinksRechts));
				}
			}
		}

		/// <summary>
		/// Kann die Linksseitigen Türen öffnen
		/// </summary>
		public bool CommonOpenLeft
		{
			get => this._commonOpenLeft;
			private set
			{
				if (this._commonOpenLeft != value)
				{
					this._commonOpenLeft = value;
					this.OnPropertyChanged(nameof(this.CommonOpenLeft));
				}
			}
		}

		/// <summary>
		/// Kann die Rechtsseitigen Türen öffnen.
		/// </summary>
		public bool CommonOpenRight
		{
			get => this._commonOpenRight;
			private set
			{
				if (this._commonOpenRight != value)
				{
					this._commonOpenRight = value;
					this.OnPropertyChanged(nameof(this.CommonOpenRight));
				}
			}
		}

		/// <summary>
		/// Status des Melders CommonOpenLeft.
		/// </summary>
		public StatusMelder MelderCommonOpenLeft
		{
			get => this._melderCommonOpenLeft;
			private set
			{
				if (this._melderCommonOpenLeft != value)
				{
					this._melderCommonOpenLeft = value;
					this.OnPropertyChanged(nameof(this.MelderCommonOpenLeft));
				}
			}
		}

		/// <summary>
		/// Status des Melders CommonOpenRight.
		/// </summary>
		public StatusMelder MelderCommonOpenRight
		{
			get => this._melderCommonOpenRight;
			private set
			{
				if (this._melderCommonOpenRight != value)
				{
					this._melderCommonOpenRight = value;
					this.OnPropertyChanged(nameof(this.MelderCommonOpenRight));
				}
			}
		}

		/// <summary>
		/// Wird der Grüne Ring geführt
		/// </summary>
		public bool LMGreenLoop
		{
			get => this._lmGreenLoop;
			private set
			{
				if (this._lmGreenLoop != value)
				{
					this._lmGreenLoop = value;
					this.OnPropertyChanged(nameof(this.LMGreenLoop));
				}
			}
		}

		/// <summary>
		/// Gibt es unsichere Türen, die sind nicht besonders gekennzeichnet
		/// </summary>
		public bool DoorsUnsafe
		{
			get => this._doorsUnsafe;
			private set
			{
				if (this._doorsUnsafe != value)
				{
					this._doorsUnsafe = value;
					this.OnPropertyChanged(nameof(this.DoorsUnsafe));
				}
			}
		}

		/// <summary>
		/// A single logger is shared by all instances. It is used only for unknown door systems.
		/// </summary>
		private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		#region Constructors

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="Tueren"/>-Klasse.
		/// </summary>
		public Tueren()
		{
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="Tueren"/>-Klasse.
		/// </summary>
		/// <param name="nodes"></param>
		internal Tueren(System.Collections.Generic.IEnumerable<ZusiRemoteControlNode> nodes)
			: base(nodes)
		{
		}

		#endregion Constructors

		/// <summary>
		/// Gibt den Status der Tür als Text zurück.
		/// </summary>
		/// <param name="st">Status</param>
		/// <returns>Der Text für diesen Status.</returns>
		public static string StatusTuer2String(StatusTuer st)
		{
			// Every status without its own case, including Unknown and values outside the enum,
			// falls back to "--".
			string s;

			switch (st)
			{
			case StatusTuer.Blocked:
				s = "blockiert";
				break;

			case StatusTuer.Closed:
				s = "zu";
				break;

			case StatusTuer.Closing:
				s = "schließt";
				break;

			case StatusTuer.Malfunction:
				s = "gestört";
				break;

			case StatusTuer.Offen:
				s = "offen";
				break;

			case StatusTuer.Opening:
				s = "öffnet";
				break;

			case StatusTuer.PassExchCompleted:
				s = "Fahrgastwechsel abgeschlossen";
				break;

			default:
				s = "--";
				break;
			}

			return s;
		}

		#region Interface

		/// <summary>
		/// Aktualisiert die Instanz mit Daten einer anderen Instanz desselben Typs.
		/// </summary>
		/// <param name="source">Instanz mit neueren Daten.</param>
		public override void Update(IUpdateable source)
		{
			// Wir erwarten einen Vergleich der gleichen Typen!

			if (source is Tueren t)
			{
				// Only IDs present in the received data are applied. Properties whose ID is
				// missing keep their previous value, so each update is partial and not a reset.
				foreach (IZusiRemoteControlItem item in t._receivedData)
				{
					// Werte auf erster Ebene im Common-Attribut

					if (item is not ZusiRemoteControlCommonAttribute attr)
						{ continue; }

					// IDs without a case, such as 19 or any new ID, are skipped without a log
					// entry.
					switch (attr.ID)
					{
					case 1:
						// Setting Bauart also recomputes DoorSystem, but only when the text
						// actually changes.
						this.Bauart = attr.GetValue<string>();
						break;

					case 2:
						// The byte is cast without validation. A value with no enum member is
						// stored as is and shown as "--".
						this.StatusLinks = (StatusTuer)attr.GetValue<byte>();
						break;

					case 3:
						this.StatusRechts = (StatusTuer)attr.GetValue<byte>();
						break;

					case 4:
						this.TraktionsSperre = attr.GetValue<bool>();
						break;

					case 5:
						// Like the other enum casts, any byte is accepted here, even one with no
						// defined member.
						this.Seitenwahlschalter = (StatusSeitenwahlschalter)attr.GetValue<byte>();
						break;

					case 6:
						this.LMLinks = attr.GetValue<bool>();
						break;

					case 7:
						this.LMRechts = attr.GetValue<bool>();
						break;

					case 8:
						this.MelderLinks = (StatusMelder)attr.GetValue<byte>();
						break;

					case 9:
						this.MelderRechts = (StatusMelder)attr.GetValue<byte>();
						break;

					case 10:
						this.LMSchliessen = attr.GetValue<bool>();
						break;

					case 11:
						this.MelderSchliessen = (StatusMelder)attr.GetValue<byte>();
						break;

					case 12:
						this.LMLinksRechts = attr.GetValue<bool>();
						break;

					case 13:
						this.MelderLinksRechts = (StatusMelder)attr.GetValue<byte>();

						break;

					case 14:
						this.CommonOpenLeft = attr.GetValue<bool>();
						break;

					case 15:
						this.CommonOpenRight = attr.GetValue<bool>();
						break;

					case 16:
						this.MelderCommonOpenLeft = (StatusMelder)attr.GetValue<byte>();
						break;

					case 17:
						this.MelderCommonOpenRight = (StatusMelder)attr.GetValue<byte>();
						break;

					case 18:
						this.LMGreenLoop = attr.GetValue<bool>();
						break;

					// ID 20 directly follows ID 18, because ID 19 has no case.
					case 20:
						this.DoorsUnsafe = attr.GetValue<bool>();
						break;

					default:
						break;
					}
				}
			}
		}

		#endregion Interface

		#region Implementation

		private void SetDoorSystem()
		{
			// A null or empty Bauart gives None without writing a log entry.
			var ds = DoorSystem.None;

			if (!string.IsNullOrEmpty(this._bauart))
			{
				// The comparison below is exact and case-sensitive after trimming. Any deviation
				// in spelling maps to None.
				var bauart = this._bauart.StripPrefix("Türsystem").Trim();

				ds = bauart switch
				{
					"SAT" => DoorSystem.SAT,
					"TB0" => DoorSystem.TB0,
					"TB5" => DoorSystem.TB5,
					"SST" => DoorSystem.SST,
					"TAV" => DoorSystem.TAV,
					"UIC WTB" => DoorSystem.UIC_WTB,
					"S-Bahn" => DoorSystem.SBahn,
					_ => DoorSystem.None,
				};

				// Only a non-empty but unrecognised name is logged. Because the caller invokes
				// this only when the text changes, each new unknown name is logged once.
				if (ds == DoorSystem.None)
				{
					Log.WarnFormat("unkown door system: {0}", this._bauart);
				}
			}

			// Assigned through the property, so a notification is raised only when the resulting
			// system differs.
			this.DoorSystem = ds;
		}

		#endregion Implementation
	}

	/// <summary>
	/// Konvertiert den Status einer Tür in einen Text.
	/// </summary>
	[ValueConversion(typeof(StatusTuer), typeof(string))]
	public class StatusTuer2String : IValueConverter
	{
		/// <summary>
		/// Gibt den Status der Tür als Text zurück.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The unboxing cast throws if the binding passes null or a value of another type.
			return Tueren.StatusTuer2String((StatusTuer)value);
		}

		/// <summary>
		/// Rückkonvertierung wird nicht unterstützt.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The converter is one-way only. A TwoWay binding fails when writing back.
			throw new NotSupportedException();
		}
	}
}
