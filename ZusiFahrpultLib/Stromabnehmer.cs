using System;
using System.Data;
using Solnetro.WPF;

namespace ZusiFahrpultLib
{
	/// <summary>
	/// Status der Stromabnehmer.
	/// </summary>
	public class Stromabnehmer : NotifyPropertyChangedBase, IUpdateable
	{
		#region Properties

		/// <summary>
		/// These names must match the property names exactly, because Update raises a change
		/// notification for each of them after replacing the raw value.
		/// </summary>
		private static readonly string[] _allProperties = new[] { "SA1", "SA1_Hebt", "SA2", "SA2_Hebt", "SA3", "SA3_Hebt", "SA4", "SA4_Hebt" };

		private uint _value;

		/// <summary>
		/// Gibt an, ob Stromabnehmer 1 oben ist.
		/// </summary>
		public bool SA1 => GetStatus(1) == StatusStromabnehmer.Oben;

		/// <summary>
		/// Gibt an, ob Stromabnehmer 1 hebt.
		/// </summary>
		public bool SA1_Hebt => GetStatus(1) == StatusStromabnehmer.Hebt;

		/// <summary>
		/// Gibt an, ob Stromabnehmer 2 oben ist.
		/// </summary>
		public bool SA2 => GetStatus(2) == StatusStromabnehmer.Oben;

		/// <summary>
		/// Gibt an, ob Stromabnehmer 2 hebt.
		/// </summary>
		public bool SA2_Hebt => GetStatus(2) == StatusStromabnehmer.Hebt;

		/// <summary>
		/// Gibt an, ob Stromabnehmer 3 oben ist.
		/// </summary>
		public bool SA3 => GetStatus(3) == StatusStromabnehmer.Oben;

		/// <summary>
		/// Gibt an, ob Stromabnehmer 3 hebt.
		/// </summary>
		public bool SA3_Hebt => GetStatus(3) == StatusStromabnehmer.Hebt;

		/// <summary>
		/// Gibt an, ob Stromabnehmer 4 oben ist.
		/// </summary>
		public bool SA4 => GetStatus(4) == StatusStromabnehmer.Oben;

		/// <summary>
		/// Gibt an, ob Stromabnehmer 4 hebt.
		/// </summary>
		public bool SA4_Hebt => GetStatus(4) == StatusStromabnehmer.Hebt;

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Initialisiert eine neue, leere Instanz der <see cref="Stromabnehmer"/>-Klasse.
		/// </summary>
		public Stromabnehmer()
		{
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="Stromabnehmer"/>-Klasse.
		/// </summary>
		/// <param name="attr"></param>
		internal Stromabnehmer(ZusiRemote.ZusiRemoteControlCommonAttribute attr)
		{
			// The received float is truncated to an unsigned integer and then read as a bit field.
			// Bits 0–3 mean "pantograph up" and bits 4–7 mean "pantograph raising".
			this._value = (uint)attr.GetValue<float>();
		}

		#endregion

		/// <summary>
		/// Gibt den Status des Stromabnehmers zurück.
		/// </summary>
		/// <param name="stromabnehmer">Nummer des Stromabnehmers;  (erlaubter Bereich: 1 bis 4)</param>
		/// <returns>Der Status des angegebenen Stromabnehmers.</returns>
		/// <exception cref="ArgumentOutOfRangeException">Für <paramref name="stromabnehmer"/> wurde ein nicht erlaubter Wert angegeben.</exception>
		public StatusStromabnehmer GetStatus(int stromabnehmer)
		{
			if (stromabnehmer < 1 || stromabnehmer > 4)
				{ throw new ArgumentOutOfRangeException(nameof(stromabnehmer)); }

			// The parameter is decremented in place, so pantograph 1..4 becomes bit index 0..3.
			// For example, pantograph 2 gives the mask 0b0010.
			uint maske = (uint)(1 << (stromabnehmer -= 1));

			// "Up" is checked first, so if both the up bit and the raising bit are set, the result
			// is Oben.
			if ((this._value & maske) != 0)
				{ return StatusStromabnehmer.Oben; }

			// Moves the mask to the matching "raising" bit. For example, with value 0x21,
			// pantograph 1 is up (bit 0), and pantograph 2 has bit 1 clear but bit 5 set, so it is
			// Hebt.
			maske <<= 4;

			// If neither bit is set, the pantograph counts as down, including for the default
			// value 0.
			if ((this._value & maske) == 0)
				{ return StatusStromabnehmer.Unten; }

			return StatusStromabnehmer.Hebt;
		}

		#region Interface

		/// <summary>
		/// Aktualisiert die Instanz mit Daten einer anderen Instanz desselben Typs.
		/// </summary>
		/// <param name="source">Instanz mit neueren Daten.</param>
		public void Update(IUpdateable source)
		{
			// Sources of any other type are ignored silently, and no notification is raised.
			if (source is Stromabnehmer s)
			{
				this._value = s._value;
				// All eight properties are notified on every update, even if no bit changed.
				this.OnPropertyChanged(_allProperties);
			}
		}

		#endregion

	}
}
