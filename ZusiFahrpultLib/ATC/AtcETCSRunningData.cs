/*
 * Holds the ETCS running data as a long-lived object whose values change only through Update,
 * which reads another AtcETCSRunningData built by the internal constructor from received items.
 * Update walks that source's _receivedData and routes each item by its kind and ID. Nodes go to
 * nested sub-objects that are refreshed in place, or to the preview-point list. Attributes go to
 * scalar properties whose private setters raise change notification only when the value really
 * differs. Values absent from a source keep their last state, except the preview points, which are
 * rebuilt on every Update.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC
{
	/// <summary>
	/// Stellt einige der Laufzeitdaten der ETCS-Aufschaltung bereit.
	/// </summary>
	public class AtcETCSRunningData : ZusiRemoteObject
	{
		#region Fields

		//Basis
		private readonly ObservableCollection<AtcETCSPreviewPoint> _previewPoints = new ObservableCollection<AtcETCSPreviewPoint>();
		/// <summary>
		/// These backing fields start at their type defaults (enum zero, 0f, false, null string)
		/// and keep them until an attribute with the matching ID arrives.
		/// </summary>
		private ETCSLevel	_level;
		private ETCSMode	_mode;
		private ETCSReasonForcedBraking	_reasonForcedBraking;
		private string		_reasonForcedBrakingString;
		/// <summary>
		/// These nested objects are created up front and Update never replaces them, so a reference
		/// taken once from the property stays valid across updates.
		/// </summary>
		private AtcSystemIndex _stmInfo = new AtcSystemIndex();
		private AtcETCSLevelAnnouncement	_levelAnnouncement = new AtcETCSLevelAnnouncement();
		private AtcETCSModeAnnouncement	_modeAnnouncement = new AtcETCSModeAnnouncement();
		private AtcETCSRadio	_radioState = new AtcETCSRadio();
		private float	_targetSpeed;
		private float	_targetDistance;
		private float	_distanceBreakpoint;
		private float	_offSpeed;
		private float	_desiredSpeed;
		private float	_warningSpeed;
		private float	_brakingSpeed;
		private float	_forcedBrakingSpeed;
		private bool	_brakingSpeedSupervision;
		private TAFState	_tafState;
		private bool	_override;
		private ETCSEmergencyCall	_emergencyCall;
		private ETCSReasonForcedBraking	_internalForcedBraking;

		//Grundaufschaltung
		private AtcETCSELOrder _elOrder = new AtcETCSELOrder();
		private AtcETCSFunctionCheck _functionCheck = new AtcETCSFunctionCheck();

		#endregion
		#region Properties

		//Basis
		public ETCSLevel Level
		{
			get => _level;
			// The setter is private, so only Update in this class writes it, and the equality
			// check keeps repeated identical values from raising PropertyChanged.
			private set
			{
				if (_level != value)
				{
					_level = value;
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

		public ETCSReasonForcedBraking ReasonForcedBraking
		{
			get => _reasonForcedBraking;
			private set
			{
				if (_reasonForcedBraking != value)
				{
					_reasonForcedBraking = value;
					OnPropertyChanged();
				}
			}
		}

		public string ReasonForcedBrakingString
		{
			get => _reasonForcedBrakingString;
			private set
			{
				if (_reasonForcedBrakingString != value)
				{
					_reasonForcedBrakingString = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Index des rangierten laufführenden STM-Systems.
		/// </summary>
		public AtcSystemIndex STMInfo
		{
			get => _stmInfo;
			private set
			{
				if (_stmInfo != value)
				{
					_stmInfo = value;
					OnPropertyChanged();
				}
			}
		}

		public AtcETCSLevelAnnouncement LevelAnnouncement
		{
			get => _levelAnnouncement;
			private set
			{
				if (_levelAnnouncement != value)
				{
					_levelAnnouncement = value;
					OnPropertyChanged();
				}
			}
		}

		public AtcETCSModeAnnouncement ModeAnnouncement
		{
			get => _modeAnnouncement;
			private set
			{
				if (_modeAnnouncement != value)
				{
					_modeAnnouncement = value;
					OnPropertyChanged();
				}
			}
		}

		public AtcETCSRadio RadioState
		{
			get => _radioState;
			private set
			{
				if (_radioState != value)
				{
					_radioState = value;
					OnPropertyChanged();
				}
			}
		}

		public float TargetSpeed
		{
			get => _targetSpeed;
			private set
			{
				if (_targetSpeed != value)
				{
					_targetSpeed = value;
					OnPropertyChanged();
				}
			}
		}

		public float TargetDistance
		{
			get => _targetDistance;
			private set
			{
				if (_targetDistance != value)
				{
					_targetDistance = value;
					OnPropertyChanged();
				}
			}
		}

		public float DistanceBreakpoint
		{
			get => _distanceBreakpoint;
			private set
			{
				if (_distanceBreakpoint != value)
				{
					_distanceBreakpoint = value;
					OnPropertyChanged();
				}
			}
		}

		public float OffSpeed
		{
			get => _offSpeed;
			private set
			{
				if (_offSpeed != value)
				{
					_offSpeed = value;
					OnPropertyChanged();
				}
			}
		}

		public float DesiredSpeed
		{
			get => _desiredSpeed;
			private set
			{
				if (_desiredSpeed != value)
				{
					_desiredSpeed = value;
					OnPropertyChanged();
				}
			}
		}

		public float WarningSpeed
		{
			get => _warningSpeed;
			private set
			{
				if (_warningSpeed != value)
				{
					_warningSpeed = value;
					OnPropertyChanged();
				}
			}
		}

		public float BrakingSpeed
		{
			get => _brakingSpeed;
			private set
			{
				if (_brakingSpeed != value)
				{
					_brakingSpeed = value;
					OnPropertyChanged();
				}
			}
		}

		public float ForcedBrakingSpeed
		{
			get => _forcedBrakingSpeed;
			private set
			{
				if (_forcedBrakingSpeed != value)
				{
					_forcedBrakingSpeed = value;
					OnPropertyChanged();
				}
			}
		}

		public bool BrakingSpeedSupervision
		{
			get => _brakingSpeedSupervision;
			private set
			{
				if (_brakingSpeedSupervision != value)
				{
					_brakingSpeedSupervision = value;
					OnPropertyChanged();
				}
			}
		}

		public TAFState TAFState
		{
			get => _tafState;
			private set
			{
				if (_tafState != value)
				{
					_tafState = value;
					OnPropertyChanged();
				}
			}
		}

		public bool Override
		{
			get => _override;
			private set
			{
				if (_override != value)
				{
					_override = value;
					OnPropertyChanged();
				}
			}
		}

		public ETCSEmergencyCall EmergencyCall
		{
			get => _emergencyCall;
			private set
			{
				if (_emergencyCall != value)
				{
					_emergencyCall = value;
					OnPropertyChanged();
				}
			}
		}

		public ETCSReasonForcedBraking InternalForcedBraking
		{
			get => _internalForcedBraking;
			private set
			{
				if (_internalForcedBraking != value)
				{
					_internalForcedBraking = value;
					OnPropertyChanged();
				}
			}
		}

		public AtcETCSELOrder ELOrder
		{
			get => _elOrder;
			private set
			{
				if (_elOrder != value)
				{
					_elOrder = value;
					OnPropertyChanged();
				}
			}
		}

		public AtcETCSFunctionCheck FunctionCheck
		{
			get => _functionCheck;
			private set
			{
				if (_functionCheck != value)
				{
					_functionCheck = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Datenliste mit Infos zu den Vorschau-Stellen.
		/// </summary>
		public ObservableCollection<AtcETCSPreviewPoint> PreviewPoints => _previewPoints;

		#endregion
		#region Constructors

		/// <summary>
		/// Creates an empty instance with default values, meant to be the target that later Update
		/// calls fill.
		/// </summary>
		public AtcETCSRunningData()
		{
		}

		/// <summary>
		/// Passes the raw items to the base class, which makes them available as _receivedData; an
		/// instance built this way serves as the source argument of Update.
		/// </summary>
		internal AtcETCSRunningData(IEnumerable<IZusiRemoteControlItem> items) : base(items)
		{
		}

		#endregion
		#region Public methods
		/// <summary>
		/// Copies state from the source's received items into this instance; items are handled in
		/// order, so if one attribute ID appears twice the later value wins.
		/// </summary>
		public override void Update(IUpdateable source)
		{
			// A source of any other type is ignored entirely, so nothing changes and no
			// notification is raised.
			if (source is AtcETCSRunningData fs)
			{
				// Cleared before the loop so the list holds exactly the ID-18 nodes of this
				// source; a source without any leaves it empty.
				_previewPoints.Clear();

				// The switch tells nodes and attributes apart by their runtime type, so the same
				// number can mean different things, for example node 5 versus no attribute 5
				// handled here. Any item whose kind and ID match no case is skipped silently.
				foreach (IZusiRemoteControlItem item in fs._receivedData)
				{
					switch (item)
					{
						case ZusiRemoteControlNode node when node.ID == 5:
							// The sub-object is updated from a temporary wrapper around the node
							// instead of being replaced, which keeps the existing instance.
							_stmInfo.Update(new AtcSystemIndex(node));
							break;
						case ZusiRemoteControlNode node when node.ID == 6:
							_levelAnnouncement.Update(new AtcETCSLevelAnnouncement(node));
							break;
						case ZusiRemoteControlNode node when node.ID == 7:
							_modeAnnouncement.Update(new AtcETCSModeAnnouncement(node));
							break;
						case ZusiRemoteControlNode node when node.ID == 8:
							_radioState.Update(new AtcETCSRadio(node));
							break;
						case ZusiRemoteControlNode node when node.ID == 18:
							// Each ID-18 node adds one new preview point, so three such nodes in
							// the source give three entries in their received order.
							_previewPoints.Add(CreateFromSource<AtcETCSPreviewPoint>(node));
							break;
						case ZusiRemoteControlNode node when node.ID == 23:
							_elOrder.Update(new AtcETCSELOrder(node));
							break;
						case ZusiRemoteControlNode node when node.ID == 24:
							_functionCheck.Update(new AtcETCSFunctionCheck(node));
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 1: //ETCSLevel
							// The ushort is cast straight to the enum without a range check, so a
							// number the enum does not define is stored as that raw value.
							Level = (ETCSLevel) attribute.GetValue<ushort>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 2: //ETCSMode
							Mode = (ETCSMode) attribute.GetValue<ushort>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 3: //ReasonForcedBraking
							ReasonForcedBraking = (ETCSReasonForcedBraking) attribute.GetValue<ushort>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 4: //ReasonForcedBrakingString
							// This is kept separately from the numeric reason in ID 3; the two are
							// set independently and may not arrive together.
							ReasonForcedBrakingString = attribute.GetValue<string>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 9: //TargetSpeed
							// Float setters compare exactly, so even a tiny difference raises a
							// notification. For example, TargetSpeed 80 followed by an item with
							// 80.0 raises nothing, but 80.1 does.
							TargetSpeed = attribute.GetValue<float>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 10: //TargetDistance
							TargetDistance = attribute.GetValue<float>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 11: //DistanceBreakpoint
							DistanceBreakpoint = attribute.GetValue<float>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 12: //OffSpeed
							OffSpeed = attribute.GetValue<float>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 13: //DesiredSpeed
							DesiredSpeed = attribute.GetValue<float>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 14: //WarningSpeed
							WarningSpeed = attribute.GetValue<float>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 15: //BrakingSpeed
							BrakingSpeed = attribute.GetValue<float>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 16: //ForcedBrakingSpeed
							ForcedBrakingSpeed = attribute.GetValue<float>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 17: //BrakingSpeedSupervision
							BrakingSpeedSupervision = attribute.GetValue<bool>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 19: //TAFState
							// TAFState and EmergencyCall are read as a byte, unlike the
							// ushort-based enums above.
							TAFState = (TAFState) attribute.GetValue<byte>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 20: //Override
							Override = attribute.GetValue<bool>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 21: //EmergencyCall
							EmergencyCall = (ETCSEmergencyCall) attribute.GetValue<byte>();
							break;
						case ZusiRemoteControlCommonAttribute attribute when attribute.ID == 22: //InternalForcedBraking
							// Uses the same enum as ReasonForcedBraking but arrives under its own
							// ID 22 and is stored separately.
							InternalForcedBraking = (ETCSReasonForcedBraking) attribute.GetValue<ushort>();
							break;
					}
				}
			}
		}
		#endregion
	}
}
