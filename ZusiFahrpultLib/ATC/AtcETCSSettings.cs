/*
 * Holds the ETCS system settings, refreshed by Update from an AtcETCSSettings built by the
 * internal constructor from received items. Update clears the STM list and then routes each
 * received item by kind and ID. Nodes fill the STM list, refresh the embedded train data in place,
 * or set the friction flag from a child byte. Attributes go to properties whose private setters
 * notify only on a real change. Settings absent from a source keep their previous value.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC
{
	/// <summary>
	/// Stellt ETCS-Systemeinstellungen der Zielaufschaltung bereit.
	/// </summary>
	public class AtcETCSSettings : ZusiRemoteObject
	{
		/// <summary>
		/// Rebuilt from scratch on each Update; readonly, so any binding to this collection
		/// instance stays attached.
		/// </summary>
		private readonly ObservableCollection<AtcSystemIndex> _stmSystems = new ObservableCollection<AtcSystemIndex>();
		/// <summary>
		/// Null until the first node 4 carrying 1 or 2 arrives; after that Update has no path that
		/// resets it to null.
		/// </summary>
		private bool?	_frictionReduced;
		private ETCSStatus	_status;
		private bool?	_stoerschalter;
		private bool?	_hauptschalter;
		private bool?	_luftabsperrhahn;
		private bool?	_quittierschalter;
		private bool?	_overrideRequest;
		private bool?	_start;
		private ETCSLevel	_level;
		private ushort	_stmIndex;
		private ETCSMode	_mode;
		private TAFMode	_tafMode;
		private bool	_restart;
		private bool	_infoSound;
		/// <summary>
		/// Created once and only refreshed in place by Update, so TrainData always returns the same
		/// instance.
		/// </summary>
		private readonly AtcETCSTrainData _trainData = new AtcETCSTrainData();

		public AtcETCSTrainData TrainData => _trainData;

		public bool? FrictionReduced
		{
			get => _frictionReduced;
			private set
			{
				if (_frictionReduced != value)
				{
					_frictionReduced = value;
					OnPropertyChanged();
				}
			}
		}

		public ETCSStatus Status
		{
			get => _status;
			private set
			{
				if (_status != value)
				{
					_status = value;
					OnPropertyChanged("");
				}
			}
		}

		public bool? Stoerschalter
		{
			get => _stoerschalter;
			private set
			{
				if (_stoerschalter != value)
				{
					_stoerschalter = value;
					OnPropertyChanged();
				}
			}
		}

		public bool? Hauptschalter
		{
			get => _hauptschalter;
			private set
			{
				if (_hauptschalter != value)
				{
					_hauptschalter = value;
					OnPropertyChanged();
				}
			}
		}

		public bool? Luftabsperrhahn
		{
			get => _luftabsperrhahn;
			private set
			{
				if (_luftabsperrhahn != value)
				{
					_luftabsperrhahn = value;
					OnPropertyChanged();
				}
			}
		}

		public bool? Quittierschalter
		{
			get => _quittierschalter;
			private set
			{
				if (_quittierschalter != value)
				{
					_quittierschalter = value;
					OnPropertyChanged();
				}
			}
		}

		public bool? OverrideRequest
		{
			get => _overrideRequest;
			private set
			{
				if (_overrideRequest != value)
				{
					_overrideRequest = value;
					OnPropertyChanged();
				}
			}
		}

		public bool? Start
		{
			get => _start;
			private set
			{
				if (_start != value)
				{
					_start = value;
					OnPropertyChanged();
				}
			}
		}

		public ETCSLevel Level
		{
			get => _level;
			private set
			{
				if (_level != value)
				{
					_level = value;
					OnPropertyChanged();
				}
			}
		}

		public ushort STMIndex
		{
			get => _stmIndex;
			private set
			{
				if (_stmIndex != value)
				{
					_stmIndex = value;
					OnPropertyChanged();
				}
			}
		}

		public ETCSMode Mode
		{
			get => _mode;
			private set
			{
				if (_mode != value)
				{
					_mode = value;
					OnPropertyChanged();
				}
			}
		}

		public TAFMode TAFMode
		{
			get => _tafMode;
			private set
			{
				if (_tafMode != value)
				{
					_tafMode = value;
					OnPropertyChanged();
				}
			}
		}

		public bool Restart
		{
			get => _restart;
			private set
			{
				if (_restart != value)
				{
					_restart = value;
					OnPropertyChanged();
				}
			}
		}

		public bool InfoSound
		{
			get => _infoSound;
			private set
			{
				if (_infoSound != value)
				{
					_infoSound = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Stellt die physikalisch vorhandenen STMs des Fahrzeugs dar.
		/// </summary>
		public ObservableCollection<AtcSystemIndex> STMSystems => _stmSystems;

		/// <summary>
		/// Empty target instance that later Update calls fill.
		/// </summary>
		public AtcETCSSettings()
		{
		}

		/// <summary>
		/// Gives the items to the base class so this instance can act as an Update source.
		/// </summary>
		internal AtcETCSSettings(IEnumerable<IZusiRemoteControlItem> items) : base(items)
		{
		}

		#region Public methods

		public override void Update(IUpdateable source)
		{
			if (source is AtcETCSSettings fs)
			{
				// Cleared first, so after Update the list holds exactly the ID-2 nodes of the
				// current source, or none.
				_stmSystems.Clear();

				foreach (IZusiRemoteControlItem zusiRemoteControlItem in fs._receivedData)
				{
					switch (zusiRemoteControlItem)
					{
						case ZusiRemoteControlNode controlNode when controlNode.ID == 2: //STMSystems
							// Each ID-2 node adds one STM entry, so the list keeps the order and
							// count of the received nodes.
							_stmSystems.Add(CreateFromSource<AtcSystemIndex>(controlNode));
							break;
						case ZusiRemoteControlNode controlNode when controlNode.ID == 3: //TrainData
							// Wraps the node in a temporary AtcETCSTrainData and lets the kept
							// instance copy its attributes.
							_trainData.Update(new AtcETCSTrainData(controlNode));
							break;
						case ZusiRemoteControlNode node when node.ID == 4: //FrictionReduced
							// A node without children carries no value, so FrictionReduced keeps
							// its last value.
							if (!node.HasChildren)
								break;
							// Only the first child is read, as a byte: 1 maps to false, 2 maps to
							// true, and any other byte leaves the property as it was.
							switch ((node[0] as ZusiRemoteControlCommonAttribute).GetValue<byte>())
							{
								case 1:
									FrictionReduced = false;
									break;

								case 2:
									FrictionReduced = true;
									break;
							}
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 1: //Status
							// The byte is cast to ETCSStatus without checking that the value is
							// defined.
							Status = (ETCSStatus) attribute.GetValue<byte>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 5: //Stoerschalter
							// The switch flags from ID 5 to ID 10 are read as nullable bool, so a
							// value may also be null.
							Stoerschalter = attribute.GetValue<bool?>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 6: //Hauptschalter
							Hauptschalter = attribute.GetValue<bool?>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 7: //Luftabsperrhahn
							Luftabsperrhahn = attribute.GetValue<bool?>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 8: //Quittierschalter
							Quittierschalter = attribute.GetValue<bool?>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 9: //OverrideRequest
							OverrideRequest = attribute.GetValue<bool?>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 10: //Start
							Start = attribute.GetValue<bool?>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 11: //Level
							// Level and Mode are read as ushort here, the same way as in the
							// running data.
							Level = (ETCSLevel) attribute.GetValue<ushort>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 12: //STMIndex
							STMIndex = attribute.GetValue<ushort>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 13: //Mode
							Mode = (ETCSMode) attribute.GetValue<ushort>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 14: //TAFMode
							TAFMode = (TAFMode) attribute.GetValue<byte>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 15: //Restart
							// Restart and InfoSound are plain bools, so unlike the switch flags
							// they cannot be null.
							Restart = attribute.GetValue<bool>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 16: //InfoSound
							InfoSound = attribute.GetValue<bool>();
							break;
					}
				}
			}
		}
		#endregion
	}
}
