using System;
using System.Data;
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib
{
	/// <summary>
	/// Verfügbare Bremsstellungen im Fahrzeug
	/// </summary>
	[Serializable]
	public sealed class AvailableBrakeSetting : ZusiRemoteObject
	{
		#region Properties

		private BrakeSetting _brakeSetting;
		private float _brakeWeight;
		private bool _effective;

		/// <summary>
		/// Bremsstellung
		/// </summary>
		public BrakeSetting BrakeSetting
		{
			get => this._brakeSetting;
			private set
			{
				if (this._brakeSetting != value)
				{
					this._brakeSetting = value;
					this.OnPropertyChanged(nameof(this.BrakeSetting));
				}
			}
		}

		/// <summary>
		/// Bremsmasse der Bremsstellung in t
		/// </summary>
		public float BrakeWeight
		{
			get => this._brakeWeight;
			private set
			{
				if (this._brakeWeight != value)
				{
					this._brakeWeight = value;
					this.OnPropertyChanged(nameof(this.BrakeWeight));
				}
			}
		}

		/// <summary>
		/// Bremsstellung wirksam? Nur RBL und KE haben diesen Parameter
		/// </summary>
		public bool Effective
		{
			get => this._effective;
			private set
			{
				if (this._effective != value)
				{
					this._effective = value;
					this.OnPropertyChanged(nameof(this.Effective));
				}
			}
		}

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="AvailableBrakeSetting"/>-Klasse.
		/// </summary>
		public AvailableBrakeSetting()
		{
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="AvailableBrakeSetting"/>-Klasse.
		/// </summary>
		/// <param name="node">Zu verwendender Node.</param>
		internal AvailableBrakeSetting(ZusiRemoteControlNode node)
			: base(new[] { node })
		{
		}

		#endregion

		#region Overloads

		/// <summary>
		/// Gibt die Bremseinstellung als Text zurück.
		/// </summary>
		/// <returns>Die Bremseinstellung als Text.</returns>
		public override string ToString()
		{
			// The brake weight is formatted with the current culture. The decimal separator
			// therefore depends on the system settings.
			return $"Bremsstellung: {this.BrakeSetting}, Bremsmasse: {this.BrakeWeight}, wirksam: {this.Effective}";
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
			if (source is not AvailableBrakeSetting bk)
				{ return; }

			// Only attributes contained in the update are applied. Effective therefore keeps its
			// old value or false when the data does not include ID 3.
			foreach (IZusiRemoteControlItem item in bk._receivedData)
			{
				// Werte auf erster Ebene im Common-Attribut

				if (item is not ZusiRemoteControlCommonAttribute attr)
					{ continue; }

				switch (attr.ID)
				{
				case 1:
					// The byte is cast without checking against the defined BrakeSetting members.
					this.BrakeSetting = (BrakeSetting)attr.GetValue<byte>();
					break;

				case 2:
					this.BrakeWeight = attr.GetValue<float>();
					break;

				case 3:
					this.Effective = attr.GetValue<bool>();
					break;

				default:
					break;
				}
			}
		}

		#endregion Interface
	}
}
