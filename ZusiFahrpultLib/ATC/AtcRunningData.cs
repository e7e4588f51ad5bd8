/*
 * Keeps the current train-control state built from received remote-control items and exposes it as
 * change-notifying properties. Update takes another AtcRunningData and walks that source's items
 * in order, dispatching each by ID. Nodes fill the order, stop, malfunction and EL statuses, or
 * are merged into the two nested sub-objects in place. Common attributes fill the indicator flags,
 * the StatusMelder states, the speeds and the distance. Each setter compares the new value with
 * its backing field and calls OnPropertyChanged only on a real change, so resent equal values stay
 * silent. IDs missing from a message leave earlier values in place.
 */
using log4net;

using System.Collections.Generic;

using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC
{
    /// <summary>
    /// Datenmodell, das die AKTUELLEN Variablen des ATC enthält
    /// </summary>
    public sealed class AtcRunningData : ZusiRemoteObject
    {
        /// <summary>
        /// Shared by all instances. Update logs here when handling a common attribute throws, so
        /// one bad attribute is reported without stopping the rest of the message.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(typeof(AtcRunningData));

        /// <summary>
        /// Backing fields keep their defaults (false, zero, null or the enum value 0) until the
        /// matching ID first arrives, so readers see those defaults before the first Update.
        /// </summary>
        private StatusTrainControl _status;
        private ReasonForcedBraking _reasonForcedBraking;
        private string _reasonForcedBrakingString;
        /// <summary>
        /// Boolean indicator flags, each set from one boolean common attribute. Their StatusMelder
        /// counterparts are separate fields filled from attribute IDs 47 to 63, so each is updated
        /// independently of its flag.
        /// </summary>
        private bool _lm1000Hz;
        private bool _lmU;
        private bool _lmM;
        private bool _lmO;
        private StatusIndusiHupe _hupe;
        private bool _lm500Hz;
        private bool _lmBefehl;
        /// <summary>
        /// Filled from single-byte attributes cast to StatusMelder. The cast does not check the
        /// value, so a byte with no named member is stored as it is.
        /// </summary>
        private StatusMelder _lmStatus500Hz;
        private StatusMelder _lmStatus1000Hz;
        private StatusMelder _lmStatusO;
        private StatusMelder _lmStatusM;
        private StatusMelder _lmStatusU;
        private StatusMelder _lmStatusBefehl;
        private ATCMelderbild _info;
        private bool _lmZugartLinks;
        private bool _lmZugart65;
        private bool _lmZugartRechts;
        private StatusMelder _lmStatusZugartLinks;
        private StatusMelder _lmStatusZugart65;
        private StatusMelder _lmStatusZugartRechts;
        /// <summary>
        /// These order, stop, malfunction and EL fields come from nodes through GetSimpleValue
        /// rather than from attributes. Unlike most properties here, their properties have public
        /// setters.
        /// </summary>
        private ATCLZBOrderStatus _endProcess;
        private bool _reservedOrder;
        private ATCLZBOrderStatus _wrongSideOrder;
        private ATCLZBOrderStatus _cautionOrder;
        private bool _overrideStopOnCommand;
        private ATCLZBEmergencyStopStatus _emergencyStop;
        private ATCLZBMalfunctionStatus _malfunction;
        private ATCLZBELOrderStatus _elOrder;
        private ATCLZBStatus _lzbStatus;
        private bool _lmH;
        private bool _lmE40;
        private bool _lmEnde;
        private bool _lmB;
        private bool _lmUe;
        private bool _lmG;
        private bool _lmEL;
        private bool _lmV40;
        private bool _lmS;
        private bool _lmStoer;
        private StatusMelder _lmStatusH;
        private StatusMelder _lmStatusE40;
        private StatusMelder _lmStatusEnde;
        private StatusMelder _lmStatusB;
        private StatusMelder _lmStatusUe;
        private StatusMelder _lmStatusEL;
        private StatusMelder _lmStatusV40;
        private StatusMelder _lmStatusS;
        /// <summary>
        /// Created once and never replaced. Each node 19 is merged into it through its own Update,
        /// so a reference taken from TransmissionFailure stays the same object across messages.
        /// </summary>
        private readonly AtcLZBTransmissionFailure _transmissionFailure = new AtcLZBTransmissionFailure();
        /// <summary>
        /// Filled from float attributes: 33 sets DesiredSpeed and 34 sets TargetSpeed, the reverse
        /// of the declaration order here, and 35 sets Distance.
        /// </summary>
        private float _targetSpeed;
        private float _desiredSpeed;
        private float _distance;
        /// <summary>
        /// Filled from attributes 36 and 37. Their setters also announce LMG and LMStoer
        /// respectively.
        /// </summary>
        private StatusMelder _melderG;
        private StatusMelder _melderStoer;
        private bool _cirElke;
        private bool _mfa;
        private bool _hz1000Applied;
        private bool _hz500Applied;
        private bool _hz2000Applied;
        /// <summary>
        /// Same in-place pattern as _transmissionFailure, fed by node 40.
        /// </summary>
        private readonly AtcLZBFunctionCheck _functionCheck = new AtcLZBFunctionCheck();
        /// <summary>
        /// Set from attribute 2 as a ushort cast to StatusTrainControl. The getter and setter show
        /// the pattern used throughout the class: store only when the value differs, then raise
        /// PropertyChanged under the property's name, so repeated equal values cause no
        /// notification.
        /// </summary>
        public StatusTrainControl Status
        {
            get
            {
                return _status;
            }
            private set
            {
                if (_status != value)
                {
                    // The field is assigned before OnPropertyChanged, so a listener that reads
                    // Status inside its handler already sees the new value.
                    _status = value;
                    OnPropertyChanged(nameof(Status));
                }
            }
        }
        /// <summary>
        /// Read from attribute 3 as a ushort. For example, a received 4 becomes
        /// (ReasonForcedBraking)4 whether or not the enum names that value.
        /// </summary>
        public ReasonForcedBraking ReasonForcedBraking
        {
            get
            {
                return _reasonForcedBraking;
            }
            private set
            {
                if (_reasonForcedBraking != value)
                {
                    _reasonForcedBraking = value;
                    OnPropertyChanged(nameof(ReasonForcedBraking));
                }
            }
        }
        /// <summary>
        /// Read from attribute 4. For strings, != compares contents, so an identical text received
        /// again raises nothing. The value stays null until that attribute first arrives.
        /// </summary>
        public string ReasonForcedBrakingString
        {
            get
            {
                return _reasonForcedBrakingString;
            }
            private set
            {
                if (_reasonForcedBrakingString != value)
                {
                    _reasonForcedBrakingString = value;
                    OnPropertyChanged(nameof(ReasonForcedBrakingString));
                }
            }
        }
        /// <summary>
        /// Read from attribute 5. LMU, LMM and LMO below come from attributes 6, 7 and 8, and
        /// LM500Hz and LMBefehl come from 10 and 11.
        /// </summary>
        public bool LM1000Hz
        {
            get
            {
                return _lm1000Hz;
            }
            private set
            {
                if (_lm1000Hz != value)
                {
                    _lm1000Hz = value;
                    OnPropertyChanged(nameof(LM1000Hz));
                }
            }
        }
        public bool LMU
        {
            get
            {
                return _lmU;
            }
            private set
            {
                if (_lmU != value)
                {
                    _lmU = value;
                    OnPropertyChanged(nameof(LMU));
                }
            }
        }
        public bool LMM
        {
            get
            {
                return _lmM;
            }
            private set
            {
                if (_lmM != value)
                {
                    _lmM = value;
                    OnPropertyChanged(nameof(LMM));
                }
            }
        }
        public bool LMO
        {
            get
            {
                return _lmO;
            }
            private set
            {
                if (_lmO != value)
                {
                    _lmO = value;
                    OnPropertyChanged(nameof(LMO));
                }
            }
        }
        /// <summary>
        /// Read from attribute 9 as a byte. Status, ReasonForcedBraking and LZBStatus are read as
        /// ushort instead, so each enum is read with its own width.
        /// </summary>
        public StatusIndusiHupe Hupe
        {
            get
            {
                return _hupe;
            }
            private set
            {
                if (_hupe != value)
                {
                    _hupe = value;
                    OnPropertyChanged(nameof(Hupe));
                }
            }
        }
        /// <summary>
        /// Read from attribute 10. Its StatusMelder is LmStatus500Hz, which comes from attribute
        /// 51.
        /// </summary>
        public bool LM500Hz
        {
            get
            {
                return _lm500Hz;
            }
            private set
            {
                if (_lm500Hz != value)
                {
                    _lm500Hz = value;
                    OnPropertyChanged(nameof(LM500Hz));
                }
            }
        }
        public bool LMBefehl
        {
            get
            {
                return _lmBefehl;
            }
            private set
            {
                if (_lmBefehl != value)
                {
                    _lmBefehl = value;
                    OnPropertyChanged(nameof(LMBefehl));
                }
            }
        }
        /// <summary>
        /// Read from attribute 12 as a byte and cast to ATCMelderbild.
        /// </summary>
        public ATCMelderbild Info
        {
            get
            {
                return _info;
            }
            private set
            {
                if (_info != value)
                {
                    _info = value;
                    OnPropertyChanged(nameof(Info));
                }
            }
        }
        /// <summary>
        /// Read from attribute 42, between LMZugartLinks at 41 and LMZugartRechts at 43.
        /// </summary>
        public bool LMZugart65
        {
            get
            {
                return _lmZugart65;
            }
            private set
            {
                if (_lmZugart65 != value)
                {
                    _lmZugart65 = value;
                    OnPropertyChanged(nameof(LMZugart65));
                }
            }
        }
        public bool LMZugartLinks
        {
            get
            {
                return _lmZugartLinks;
            }
            private set
            {
                if (_lmZugartLinks != value)
                {
                    _lmZugartLinks = value;
                    OnPropertyChanged(nameof(LMZugartLinks));
                }
            }
        }
        public bool LMZugartRechts
        {
            get
            {
                return _lmZugartRechts;
            }
            private set
            {
                if (_lmZugartRechts != value)
                {
                    _lmZugartRechts = value;
                    OnPropertyChanged(nameof(LMZugartRechts));
                }
            }
        }
        /// <summary>
        /// Public setter, so code outside the class can write it. A value written that way lasts
        /// until a node 14 brings a different one.
        /// </summary>
        public ATCLZBOrderStatus EndProcess
        {
            get
            {
                return _endProcess;
            }
            set
            {
                if (_endProcess != value)
                {
                    _endProcess = value;
                    OnPropertyChanged(nameof(EndProcess));
                }
            }
        }
        /// <summary>
        /// Only the presence of node 15 matters. Update assigns true without reading the node and
        /// has no path that assigns false, so once true the flag stays true for this instance.
        /// </summary>
        public bool ReservedOrder
        {
            get
            {
                return _reservedOrder;
            }
            private set
            {
                if (_reservedOrder != value)
                {
                    _reservedOrder = value;
                    OnPropertyChanged(nameof(ReservedOrder));
                }
            }
        }
        /// <summary>
        /// Public setter like EndProcess. Update sets it from node 16.
        /// </summary>
        public ATCLZBOrderStatus WrongSideOrder
        {
            get
            {
                return _wrongSideOrder;
            }
            set
            {
                if (_wrongSideOrder != value)
                {
                    _wrongSideOrder = value;
                    OnPropertyChanged(nameof(WrongSideOrder));
                }
            }
        }
        /// <summary>
        /// Set from node 17. Public setter.
        /// </summary>
        public ATCLZBOrderStatus CautionOrder
        {
            get
            {
                return _cautionOrder;
            }
            set
            {
                if (_cautionOrder != value)
                {
                    _cautionOrder = value;
                    OnPropertyChanged(nameof(CautionOrder));
                }
            }
        }
        /// <summary>
        /// Follows the same presence rule as ReservedOrder, driven by node 18: Update sets it to
        /// true and never back to false.
        /// </summary>
        public bool OverrideStopOnCommand
        {
            get
            {
                return _overrideStopOnCommand;
            }
            private set
            {
                if (_overrideStopOnCommand != value)
                {
                    _overrideStopOnCommand = value;
                    OnPropertyChanged(nameof(OverrideStopOnCommand));
                }
            }
        }
        /// <summary>
        /// Returns the one object that Update merges into. This class raises no PropertyChanged for
        /// the property itself, so changes happen on the returned object rather than through this
        /// property.
        /// </summary>
        public AtcLZBTransmissionFailure TransmissionFailure
        {
            get
            {
                return _transmissionFailure;
            }
        }
        /// <summary>
        /// Set from node 20. Public setter.
        /// </summary>
        public ATCLZBEmergencyStopStatus EmergencyStop
        {
            get
            {
                return _emergencyStop;
            }
            set
            {
                if (_emergencyStop != value)
                {
                    _emergencyStop = value;
                    OnPropertyChanged(nameof(EmergencyStop));
                }
            }
        }
        /// <summary>
        /// Set from node 21. Public setter.
        /// </summary>
        public ATCLZBMalfunctionStatus Malfunction
        {
            get
            {
                return _malfunction;
            }
            set
            {
                if (_malfunction != value)
                {
                    _malfunction = value;
                    OnPropertyChanged(nameof(Malfunction));
                }
            }
        }
        /// <summary>
        /// Set from node 22. Public setter.
        /// </summary>
        public ATCLZBELOrderStatus ELOrder
        {
            get
            {
                return _elOrder;
            }
            set
            {
                if (_elOrder != value)
                {
                    _elOrder = value;
                    OnPropertyChanged(nameof(ELOrder));
                }
            }
        }
        /// <summary>
        /// Like TransmissionFailure, a fixed object that Update merges node 40 into.
        /// </summary>
        public AtcLZBFunctionCheck FunctionCheck
        {
            get
            {
                return _functionCheck;
            }
        }

        /// <summary>
        /// Read from attribute 13 as a ushort.
        /// </summary>
        public ATCLZBStatus LZBStatus
        {
            get
            {
                return _lzbStatus;
            }
            private set
            {
                if (_lzbStatus != value)
                {
                    _lzbStatus = value;
                    OnPropertyChanged(nameof(LZBStatus));
                }
            }
        }
        /// <summary>
        /// Attributes 23 to 32 feed LMH through LMStoer in declaration order: LMH, LME40, LMEnde,
        /// LMB, LMUe, LMG, LMEL, LMV40, LMS, LMStoer.
        /// </summary>
        public bool LMH
        {
            get
            {
                return _lmH;
            }
            private set
            {
                if (_lmH != value)
                {
                    _lmH = value;
                    OnPropertyChanged(nameof(LMH));
                }
            }
        }
        public bool LME40
        {
            get
            {
                return _lmE40;
            }
            private set
            {
                if (_lmE40 != value)
                {
                    _lmE40 = value;
                    OnPropertyChanged(nameof(LME40));
                }
            }
        }
        public bool LMEnde
        {
            get
            {
                return _lmEnde;
            }
            private set
            {
                if (_lmEnde != value)
                {
                    _lmEnde = value;
                    OnPropertyChanged(nameof(LMEnde));
                }
            }
        }
        public bool LMB
        {
            get
            {
                return _lmB;
            }
            private set
            {
                if (_lmB != value)
                {
                    _lmB = value;
                    OnPropertyChanged(nameof(LMB));
                }
            }
        }
        public bool LMUe
        {
            get
            {
                return _lmUe;
            }
            private set
            {
                if (_lmUe != value)
                {
                    _lmUe = value;
                    OnPropertyChanged(nameof(LMUe));
                }
            }
        }
        /// <summary>
        /// Also reported as changed whenever MelderG changes, even though this value is not touched
        /// then. Listeners on LMG can therefore fire while LMG is unchanged.
        /// </summary>
        public bool LMG
        {
            get
            {
                return _lmG;
            }
            private set
            {
                if (_lmG != value)
                {
                    _lmG = value;
                    OnPropertyChanged(nameof(LMG));
                }
            }
        }
        public bool LMEL
        {
            get
            {
                return _lmEL;
            }
            private set
            {
                if (_lmEL != value)
                {
                    _lmEL = value;
                    OnPropertyChanged(nameof(LMEL));
                }
            }
        }
        public bool LMV40
        {
            get
            {
                return _lmV40;
            }
            private set
            {
                if (_lmV40 != value)
                {
                    _lmV40 = value;
                    OnPropertyChanged(nameof(LMV40));
                }
            }
        }
        public bool LMS
        {
            get
            {
                return _lmS;
            }
            private set
            {
                if (_lmS != value)
                {
                    _lmS = value;
                    OnPropertyChanged(nameof(LMS));
                }
            }
        }
        /// <summary>
        /// Likewise reported as changed whenever MelderStoer changes.
        /// </summary>
        public bool LMStoer
        {
            get
            {
                return _lmStoer;
            }
            private set
            {
                if (_lmStoer != value)
                {
                    _lmStoer = value;
                    OnPropertyChanged(nameof(LMStoer));
                }
            }
        }

        /// <summary>
        /// Read from attribute 33. Exact float inequality means any difference, however small,
        /// raises a change. Because NaN never equals itself, a NaN value would raise a change on
        /// every update.
        /// </summary>
        public float DesiredSpeed
        {
            get
            {
                return _desiredSpeed;
            }
            private set
            {
                if (_desiredSpeed != value)
                {
                    _desiredSpeed = value;
                    OnPropertyChanged(nameof(DesiredSpeed));
                }
            }
        }
        /// <summary>
        /// Read from attribute 34.
        /// </summary>
        public float TargetSpeed
        {
            get
            {
                return _targetSpeed;
            }
            private set
            {
                if (_targetSpeed != value)
                {
                    _targetSpeed = value;
                    OnPropertyChanged(nameof(TargetSpeed));
                }
            }
        }
        /// <summary>
        /// Read from attribute 35.
        /// </summary>
        public float Distance
        {
            get
            {
                return _distance;
            }
            private set
            {
                if (_distance != value)
                {
                    _distance = value;
                    OnPropertyChanged(nameof(Distance));
                }
            }
        }

        /// <summary>
        /// The field is set first, then LMG and MelderG are announced in that order, so a handler
        /// for either name already sees the new MelderG value.
        /// </summary>
        public StatusMelder MelderG
        {
            get
            {
                return _melderG;
            }
            private set
            {
                if (_melderG != value)
                {
                    _melderG = value;
                    OnPropertyChanged(nameof(LMG));
                    OnPropertyChanged(nameof(MelderG));
                }
            }
        }
        /// <summary>
        /// Same double notification as MelderG, here for LMStoer and MelderStoer.
        /// </summary>
        public StatusMelder MelderStoer
        {
            get
            {
                return _melderStoer;
            }
            private set
            {
                if (_melderStoer != value)
                {
                    _melderStoer = value;
                    OnPropertyChanged(nameof(LMStoer));
                    OnPropertyChanged(nameof(MelderStoer));
                }
            }
        }
        /// <summary>
        /// CirElke and MFA come from attributes 38 and 39.
        /// </summary>
        public bool CirElke
        {
            get
            {
                return _cirElke;
            }
            private set
            {
                if (_cirElke != value)
                {
                    _cirElke = value;
                    OnPropertyChanged(nameof(CirElke));
                }
            }
        }
        public bool MFA
        {
            get
            {
                return _mfa;
            }
            private set
            {
                if (_mfa != value)
                {
                    _mfa = value;
                    OnPropertyChanged(nameof(MFA));
                }
            }
        }
        /// <summary>
        /// Hz1000Applied, Hz500Applied and Hz2000Applied come from attributes 44, 45 and 46, in
        /// that order.
        /// </summary>
        public bool Hz1000Applied
        {
            get
            {
                return _hz1000Applied;
            }
            private set
            {
                if (_hz1000Applied != value)
                {
                    _hz1000Applied = value;
                    OnPropertyChanged(nameof(Hz1000Applied));
                }
            }
        }
        public bool Hz500Applied
        {
            get
            {
                return _hz500Applied;
            }
            private set
            {
                if (_hz500Applied != value)
                {
                    _hz500Applied = value;
                    OnPropertyChanged(nameof(Hz500Applied));
                }
            }
        }
        public bool Hz2000Applied
        {
            get
            {
                return _hz2000Applied;
            }
            private set
            {
                if (_hz2000Applied != value)
                {
                    _hz2000Applied = value;
                    OnPropertyChanged(nameof(Hz2000Applied));
                }
            }
        }

        /// <summary>
        /// Set from attribute 51, while LmStatus1000Hz just below comes from 47, so the declaration
        /// order here does not follow the IDs.
        /// </summary>
        public StatusMelder LmStatus500Hz
        {
            get
            {
                return _lmStatus500Hz;
            }
            private set
            {
                if (_lmStatus500Hz != value)
                {
                    _lmStatus500Hz = value;
                    OnPropertyChanged(nameof(LmStatus500Hz));
                }
            }
        }

        public StatusMelder LmStatus1000Hz
        {
            get
            {
                return _lmStatus1000Hz;
            }
            private set
            {
                if (_lmStatus1000Hz != value)
                {
                    _lmStatus1000Hz = value;
                    OnPropertyChanged(nameof(LmStatus1000Hz));
                }
            }
        }

        public StatusMelder LmStatusO
        {
            get
            {
                return _lmStatusO;
            }
            private set
            {
                if (_lmStatusO != value)
                {
                    _lmStatusO = value;
                    OnPropertyChanged(nameof(LmStatusO));
                }
            }
        }

        public StatusMelder LmStatusM
        {
            get
            {
                return _lmStatusM;
            }
            private set
            {
                if (_lmStatusM != value)
                {
                    _lmStatusM = value;
                    OnPropertyChanged(nameof(LmStatusM));
                }
            }
        }

        public StatusMelder LmStatusU
        {
            get
            {
                return _lmStatusU;
            }
            private set
            {
                if (_lmStatusU != value)
                {
                    _lmStatusU = value;
                    OnPropertyChanged(nameof(LmStatusU));
                }
            }
        }

        public StatusMelder LmStatusBefehl
        {
            get
            {
                return _lmStatusBefehl;
            }
            private set
            {
                if (_lmStatusBefehl != value)
                {
                    _lmStatusBefehl = value;
                    OnPropertyChanged(nameof(LmStatusBefehl));
                }
            }
        }

        /// <summary>
        /// Read from attribute 55. The Zugart status properties are declared Links, 65, Rechts but
        /// read from 55, 54 and 53.
        /// </summary>
        public StatusMelder LmStatusZugartLinks
        {
            get
            {
                return _lmStatusZugartLinks;
            }
            private set
            {
                if (_lmStatusZugartLinks != value)
                {
                    _lmStatusZugartLinks = value;
                    OnPropertyChanged(nameof(LmStatusZugartLinks));
                }
            }
        }

        public StatusMelder LmStatusZugart65
        {
            get
            {
                return _lmStatusZugart65;
            }
            private set
            {
                if (_lmStatusZugart65 != value)
                {
                    _lmStatusZugart65 = value;
                    OnPropertyChanged(nameof(LmStatusZugart65));
                }
            }
        }

        public StatusMelder LmStatusZugartRechts
        {
            get
            {
                return _lmStatusZugartRechts;
            }
            private set
            {
                if (_lmStatusZugartRechts != value)
                {
                    _lmStatusZugartRechts = value;
                    OnPropertyChanged(nameof(LmStatusZugartRechts));
                }
            }
        }

        /// <summary>
        /// LmStatusH through LmStatusS come from attributes 56 to 63 in declaration order. There is
        /// no LmStatus for G or Stoer; MelderG and MelderStoer are read from 36 and 37 instead.
        /// </summary>
        public StatusMelder LmStatusH
        {
            get
            {
                return _lmStatusH;
            }
            private set
            {
                if (_lmStatusH != value)
                {
                    _lmStatusH = value;
                    OnPropertyChanged(nameof(LmStatusH));
                }
            }
        }

        public StatusMelder LmStatusE40
        {
            get
            {
                return _lmStatusE40;
            }
            private set
            {
                if (_lmStatusE40 != value)
                {
                    _lmStatusE40 = value;
                    OnPropertyChanged(nameof(LmStatusE40));
                }
            }
        }

        public StatusMelder LmStatusEnde
        {
            get
            {
                return _lmStatusEnde;
            }
            private set
            {
                if (_lmStatusEnde != value)
                {
                    _lmStatusEnde = value;
                    OnPropertyChanged(nameof(LmStatusEnde));
                }
            }
        }

        public StatusMelder LmStatusB
        {
            get
            {
                return _lmStatusB;
            }
            private set
            {
                if (_lmStatusB != value)
                {
                    _lmStatusB = value;
                    OnPropertyChanged(nameof(LmStatusB));
                }
            }
        }

        public StatusMelder LmStatusUe
        {
            get
            {
                return _lmStatusUe;
            }
            private set
            {
                if (_lmStatusUe != value)
                {
                    _lmStatusUe = value;
                    OnPropertyChanged(nameof(LmStatusUe));
                }
            }
        }

        public StatusMelder LmStatusEL
        {
            get
            {
                return _lmStatusEL;
            }
            private set
            {
                if (_lmStatusEL != value)
                {
                    _lmStatusEL = value;
                    OnPropertyChanged(nameof(LmStatusEL));
                }
            }
        }

        public StatusMelder LmStatusV40
        {
            get
            {
                return _lmStatusV40;
            }
            private set
            {
                if (_lmStatusV40 != value)
                {
                    _lmStatusV40 = value;
                    OnPropertyChanged(nameof(LmStatusV40));
                }
            }
        }

        public StatusMelder LmStatusS
        {
            get
            {
                return _lmStatusS;
            }
            private set
            {
                if (_lmStatusS != value)
                {
                    _lmStatusS = value;
                    OnPropertyChanged(nameof(LmStatusS));
                }
            }
        }

        /// <summary>
        /// Leaves every field at its default. Only the two sub-objects are created, by their field
        /// initializers.
        /// </summary>
        internal AtcRunningData() { }

        /// <summary>
        /// Hands the received items to the base class and sets nothing else.
        /// </summary>
        internal AtcRunningData(IEnumerable<IZusiRemoteControlItem> items) : base(items) { }

        /// <summary>
        /// Applies the source's items to this instance without clearing anything first. A source of
        /// any other type is ignored. Items run in received order, so if one ID appears twice the
        /// later value wins for a plain property. IDs that neither switch handles are passed over.
        /// </summary>
        public override void Update(IUpdateable source)
        {
            // The type pattern also rejects a null source, in which case nothing happens.
            if (source is AtcRunningData atcData)
            {
                // Iterates the source's items, not this instance's own.
                foreach (var item in atcData._receivedData)
                {
                    // The same number means different things for nodes and for attributes, so each
                    // kind has its own switch. Node handling sits outside the try block, so an
                    // exception from GetSimpleValue, a cast or a nested Update leaves Update at
                    // once and skips the remaining items.
                    if (item is ZusiRemoteControlNode node)
                    {
                        switch (node.ID)
                        {
                            case 14:
                                // For example, a node 14 whose simple value is 2 sets EndProcess
                                // to (ATCLZBOrderStatus)2, and listeners hear of it only if the
                                // property held something else.
                                EndProcess = (ATCLZBOrderStatus)node.GetSimpleValue();
                                break;
                            case 15:
                                // The node's payload is never read; reaching this case is enough
                                // to set the flag.
                                ReservedOrder = true;
                                break;
                            case 16:
                                WrongSideOrder = (ATCLZBOrderStatus)node.GetSimpleValue();
                                break;
                            case 17:
                                CautionOrder = (ATCLZBOrderStatus)node.GetSimpleValue();
                                break;
                            case 18:
                                // Same rule for node 18.
                                OverrideStopOnCommand = true;
                                break;
                            case 19:
                                // A new object is built from the node and merged into the existing
                                // one, which keeps its identity for anyone holding
                                // TransmissionFailure.
                                _transmissionFailure.Update(new AtcLZBTransmissionFailure(node));
                                break;
                            case 20:
                                EmergencyStop = (ATCLZBEmergencyStopStatus)node.GetSimpleValue();
                                break;
                            case 21:
                                Malfunction = (ATCLZBMalfunctionStatus)node.GetSimpleValue();
                                break;
                            case 22:
                                ELOrder = (ATCLZBELOrderStatus)node.GetSimpleValue();
                                break;
                            case 40:
                                // Merged like node 19, here into the fixed _functionCheck object.
                                _functionCheck.Update(new AtcLZBFunctionCheck(node));
                                break;
                        }
                    }
                    else if (item is ZusiRemoteControlCommonAttribute attr)
                    {
                        // Each attribute gets its own try. A failing read is logged, the loop
                        // moves on to the next item, and the target property keeps its old value
                        // because the assignment never runs. An exception from a PropertyChanged
                        // listener is also caught here, but only after the field has already
                        // changed.
                        try
                        {
                            switch (attr.ID)
                            {
                                case 2:
                                    // The cast has no range check. For example, a received 7 is
                                    // stored as (StatusTrainControl)7 even if no member has that
                                    // value.
                                    Status = (StatusTrainControl)attr.GetValue<ushort>();
                                    break;
                                case 3:
                                    ReasonForcedBraking = (ReasonForcedBraking)attr.GetValue<ushort>();
                                    break;
                                case 4:
                                    // If the read yields null, the setter compares and stores it
                                    // like any other value.
                                    ReasonForcedBrakingString = attr.GetValue<string>();
                                    break;
                                case 5:
                                    LM1000Hz = attr.GetValue<bool>();
                                    break;
                                case 6:
                                    LMU = attr.GetValue<bool>();
                                    break;
                                case 7:
                                    LMM = attr.GetValue<bool>();
                                    break;
                                case 8:
                                    LMO = attr.GetValue<bool>();
                                    break;
                                case 9:
                                    // Byte-wide read, unlike the ushort reads for attributes 2, 3
                                    // and 13.
                                    Hupe = (StatusIndusiHupe)attr.GetValue<byte>();
                                    break;
                                case 10:
                                    LM500Hz = attr.GetValue<bool>();
                                    break;
                                case 11:
                                    LMBefehl = attr.GetValue<bool>();
                                    break;
                                case 12:
                                    // Also byte-wide, cast to ATCMelderbild.
                                    Info = (ATCMelderbild)attr.GetValue<byte>();
                                    break;
                                case 13:
                                    LZBStatus = (ATCLZBStatus)attr.GetValue<ushort>();
                                    break;
                                case 23: // H
                                    LMH = attr.GetValue<bool>();
                                    break;
                                case 24:
                                    LME40 = attr.GetValue<bool>();
                                    break;
                                case 25:
                                    LMEnde = attr.GetValue<bool>();
                                    break;
                                case 26:
                                    LMB = attr.GetValue<bool>();
                                    break;
                                case 27:
                                    LMUe = attr.GetValue<bool>();
                                    break;
                                case 28:
                                    // Sets only LMG; MelderG comes from attribute 36.
                                    LMG = attr.GetValue<bool>();
                                    break;
                                case 29:
                                    LMEL = attr.GetValue<bool>();
                                    break;
                                case 30:
                                    LMV40 = attr.GetValue<bool>();
                                    break;
                                case 31:
                                    LMS = attr.GetValue<bool>();
                                    break;
                                case 32:
                                    LMStoer = attr.GetValue<bool>();
                                    break;
                                case 33:
                                    DesiredSpeed = attr.GetValue<float>();
                                    break;
                                case 34:
                                    TargetSpeed = attr.GetValue<float>();
                                    break;
                                case 35:
                                    // A resent identical float raises nothing; any other
                                    // difference, however small, does.
                                    Distance = attr.GetValue<float>();
                                    break;
                                case 36:
                                    // Goes through the MelderG setter, so a change produces both
                                    // an LMG and a MelderG notification.
                                    MelderG = (StatusMelder)attr.GetValue<byte>();
                                    break;
                                case 37:
                                    // Goes through the MelderStoer setter, which also announces
                                    // LMStoer.
                                    MelderStoer = (StatusMelder)attr.GetValue<byte>();
                                    break;
                                case 38:
                                    CirElke = attr.GetValue<bool>();
                                    break;
                                case 39:
                                    MFA = attr.GetValue<bool>();
                                    break;
                                case 41: // Zugartschild links
                                    LMZugartLinks = attr.GetValue<bool>();
                                    break;
                                case 42: // Zugartschild 65
                                    LMZugart65 = attr.GetValue<bool>();
                                    break;
                                case 43: // Zugartschild rechts
                                    LMZugartRechts = attr.GetValue<bool>();
                                    break;
                                case 44:
                                    // These three are independent flags; none of them touches
                                    // LM500Hz, LM1000Hz or their StatusMelder values.
                                    Hz1000Applied = attr.GetValue<bool>();
                                    break;
                                case 45:
                                    Hz500Applied = attr.GetValue<bool>();
                                    break;
                                case 46:
                                    Hz2000Applied = attr.GetValue<bool>();
                                    break;

                                // IDs 47 to 63 carry StatusMelder states as bytes, but not in
                                // property declaration order: 51 is 500Hz, and 53 to 55 run
                                // Rechts, 65, Links.
                                case 47:
                                    LmStatus1000Hz = (StatusMelder)attr.GetValue<byte>();
                                    break;
                                case 48:
                                    LmStatusO = (StatusMelder)attr.GetValue<byte>();
                                    break;
                                case 49:
                                    LmStatusM = (StatusMelder)attr.GetValue<byte>();
                                    break;
                                case 50:
                                    LmStatusU = (StatusMelder)attr.GetValue<byte>();
                                    break;
                                case 51:
                                    LmStatus500Hz = (StatusMelder)attr.GetValue<byte>();
                                    break;
                                case 52:
                                    LmStatusBefehl = (StatusMelder)attr.GetValue<byte>();
                                    break;
                                case 53:
                                    // The Zugart order here is reversed: 53 is Rechts and 55 is
                                    // Links, while the boolean flags put Links at 41 and Rechts at
                                    // 43.
                                    LmStatusZugartRechts = (StatusMelder)attr.GetValue<byte>();
                                    break;
                                case 54:
                                    LmStatusZugart65 = (StatusMelder)attr.GetValue<byte>();
                                    break;
                                case 55:
                                    LmStatusZugartLinks = (StatusMelder)attr.GetValue<byte>();
                                    break;
                                case 56:
                                    // IDs 56 to 63 mirror attributes 23 to 31 without G, so the
                                    // gap between a flag ID and its status ID is not fixed. H is
                                    // 23 and 56, a gap of 33, but EL is 29 and 61, a gap of 32.
                                    LmStatusH = (StatusMelder)attr.GetValue<byte>();
                                    break;
                                case 57:
                                    LmStatusE40 = (StatusMelder)attr.GetValue<byte>();
                                    break;
                                case 58:
                                    LmStatusEnde = (StatusMelder)attr.GetValue<byte>();
                                    break;
                                case 59:
                                    LmStatusB = (StatusMelder)attr.GetValue<byte>();
                                    break;
                                case 60:
                                    LmStatusUe = (StatusMelder)attr.GetValue<byte>();
                                    break;
                                case 61:
                                    LmStatusEL = (StatusMelder)attr.GetValue<byte>();
                                    break;
                                case 62:
                                    LmStatusV40 = (StatusMelder)attr.GetValue<byte>();
                                    break;
                                case 63:
                                    LmStatusS = (StatusMelder)attr.GetValue<byte>();
                                    break;
                            }
                        }
                        catch (System.Exception e)
                        {
                            // Logged as two entries: the attribute's UniqueID first, then the full
                            // exception text.
                            _log.ErrorFormat("reading attr {0}:", attr.UniqueID);
                            _log.Error(e.ToString());
                        }
                    }
                }
            }
        }
    }
}
