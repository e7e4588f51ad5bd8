/*
 * Holds the ETCS train data entered for the train and is refreshed by Update from a temporary
 * instance that wraps one received node. Only attributes 1 to 7 are mapped onto the properties.
 * Each private setter raises change notification only when the value differs. Attributes that are
 * absent keep their previous value.
 */
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC
{
	/// <summary>
	/// Stellt die Zugdaten der ETCS-Aufschaltung bereit.
	/// </summary>
	public class AtcETCSTrainData : ZusiRemoteObject
	{
		private ushort	_bremshundertstel;
		private ushort	_trainCategory;
		private ushort	_trainLength;
		private ushort	_topSpeed;
		private ushort	_axleWeight;
		private string	_trainNumber;
		private string	_tfNumber;

		public ushort Bremshundertstel
		{
			get => _bremshundertstel;
			private set
			{
				if (_bremshundertstel != value)
				{
					_bremshundertstel = value;
					OnPropertyChanged();
				}
			}
		}

		public ushort TrainCategory
		{
			get => _trainCategory;
			private set
			{
				if (_trainCategory != value)
				{
					_trainCategory = value;
					OnPropertyChanged();
				}
			}
		}

		public ushort TrainLength
		{
			get => _trainLength;
			private set
			{
				if (_trainLength != value)
				{
					_trainLength = value;
					OnPropertyChanged();
				}
			}
		}

		public ushort TopSpeed
		{
			get => _topSpeed;
			private set
			{
				if (_topSpeed != value)
				{
					_topSpeed = value;
					OnPropertyChanged();
				}
			}
		}

		public ushort AxleWeight
		{
			get => _axleWeight;
			private set
			{
				if (_axleWeight != value)
				{
					_axleWeight = value;
					OnPropertyChanged();
				}
			}
		}

		public string TrainNumber
		{
			get => _trainNumber;
			private set
			{
				if (_trainNumber != value)
				{
					_trainNumber = value;
					OnPropertyChanged();
				}
			}
		}

		public string TfNumber
		{
			get => _tfNumber;
			private set
			{
				if (_tfNumber != value)
				{
					_tfNumber = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Creates an empty target, as AtcETCSSettings does for its TrainData field.
		/// </summary>
		public AtcETCSTrainData()
		{
		}

		/// <summary>
		/// This wraps one train data node, whose attributes become the received items, for use as an
		/// Update source.
		/// </summary>
		internal AtcETCSTrainData(ZusiRemoteControlNode node) : base(new IZusiRemoteControlItem[] {node})
		{

		}

		#region Public methods

		/// <summary>
		/// Any source that is not an AtcETCSTrainData is ignored.
		/// </summary>
		public override void Update(IUpdateable source)
		{
			if (source is AtcETCSTrainData fs)
			{
				foreach (IZusiRemoteControlItem zusiRemoteControlItem in fs._receivedData)
				{
					// Nested nodes are skipped; only attributes are read.
					if (zusiRemoteControlItem is ZusiRemoteControlCommonAttribute attribute)
					{
						// Unknown IDs fall through with no effect, and if an ID repeats, the last
						// value in order wins.
						switch (attribute.ID)
						{
							case 1: //Bremshundertstel
								// The numeric values are all read as ushort, so they range from 0
								// to 65535, and the two strings may be null.
								Bremshundertstel = attribute.GetValue<ushort>();
								break;
							case 2: //TrainCategory
								TrainCategory = attribute.GetValue<ushort>();
								break;
							case 3: //TrainLength
								TrainLength = attribute.GetValue<ushort>();
								break;
							case 4: //TopSpeed
								TopSpeed = attribute.GetValue<ushort>();
								break;
							case 5: //AxleWeight
								AxleWeight = attribute.GetValue<ushort>();
								break;
							case 6: //TrainNumber
								TrainNumber = attribute.GetValue<string>();
								break;
							case 7: //TfNumber
								TfNumber = attribute.GetValue<string>();
								break;
						}
					}
				}
			}
		}
		#endregion
	}
}
