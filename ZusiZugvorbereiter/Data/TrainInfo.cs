/*
 * Collects the three inputs a train preparation needs: a train number, a consist of vehicles and a
 * timetable. From them it builds bindable figures such as weights, lengths, axles, brake weights,
 * the brake percentage and code letter flags. Each Apply method stores its input and calls
 * ProcessTrain with its own flag. The flags are OR-ed into _processTrain, and nothing is computed
 * until all three bits are set; after that, every further Apply call recomputes everything until
 * Reset clears the flags. TrainLoaded goes false when new input arrives and true at the end of a
 * full pass, and each change is raised through TrainLoadedChanged as well as PropertyChanged.
 */
using Solnetro.WPF;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using UICWagennummerLib;
using ZusiFahrpultLib;
using ZusiKlassenLib.Buchfahrplan;
using ZusiKlassenLib.Fahrplan;
using ZusiKlassenLib.Vehicle;

namespace ZusiZugvorbereiter.Data
{
  public class TrainInfo : NotifyPropertyChangedBase
  {
    #region Constructor

    public TrainInfo()
    {
    }

    #endregion

    /// <summary>
    /// Raised with the current TrainLoaded value whenever TrainLoaded changes and also whenever one
    /// of the three location strings changes, so listeners can receive the same value several times
    /// in a row.
    /// </summary>
    public event TrainLoadedChangedEventHandler TrainLoadedChanged;

    #region Properties

    [Bindable(true, BindingDirection.OneWay)]
    public string Betriebsstelle
    {
      get => _betriebsstelle;
      set
      {
        // string.Compare treats two nulls as equal and null as different from any string, so the
        // first non-null assignment counts as a change.
        if(string.Compare(_betriebsstelle, value) != 0)
        {
          _betriebsstelle = value;
          OnPropertyChanged(nameof(Betriebsstelle));
          // Raises TrainLoadedChanged with the current, unchanged TrainLoaded value after each new
          // location; DestinationPoint and ShippingPoint do the same.
          OnTrainLoadedChanged(TrainLoaded);
        }
      }
    }

    [Bindable(true, BindingDirection.OneWay)]
    public BrakesMatrix BrakesMatrix => _brakesMatrix;

    [Bindable(true, BindingDirection.OneWay)]
    public BrakesMatrix BrakesMatrixWithoutLoco => _brakesMatrixWithoutLoco;

    [Bindable(true, BindingDirection.OneWay)]
    public int BremsH
    {
      get => _bremsH;
      private set
      {
        if(_bremsH != value)
        {
          _bremsH = value;
          // Also notifies MissingBremsH, which is computed from _bremsH.
          OnPropertyChanged(nameof(BremsH), nameof(MissingBremsH));
        }
      }
    }

    [Bindable(true, BindingDirection.OneWay)]
    public BrakeSetting BremsstellungZug
    {
      get => _bremsstellungZug;
      private set
      {
        if(_bremsstellungZug != value)
        {
          _bremsstellungZug = value;
          OnPropertyChanged(nameof(BremsstellungZug));
        }
      }
    }

    [Bindable(true, BindingDirection.OneWay)]
    public bool CodeLetterA
    {
      get => _codeLetterA;
      private set
      {
        if(_codeLetterA != value)
        {
          _codeLetterA = value;
          OnPropertyChanged(nameof(CodeLetterA));
        }
      }
    }

    [Bindable(true, BindingDirection.OneWay)]
    public bool CodeLetterHZ
    {
      get => _codeLetterHZ;
      private set
      {
        if(_codeLetterHZ != value)
        {
          _codeLetterHZ = value;
          OnPropertyChanged(nameof(CodeLetterHZ));
        }
      }
    }

    [Bindable(true, BindingDirection.OneWay)]
    public bool CodeLetterHZEE
    {
      get => _codeLetterHZEE;
      private set
      {
        if(_codeLetterHZEE != value)
        {
          _codeLetterHZEE = value;
          OnPropertyChanged(nameof(CodeLetterHZEE));
        }
      }
    }

    [Bindable(true, BindingDirection.OneWay)]
    public bool CodeLetterNY
    {
      get => _codeLetterNY;
      private set
      {
        if(_codeLetterNY != value)
        {
          _codeLetterNY = value;
          OnPropertyChanged(nameof(CodeLetterNY));
        }
      }
    }

    [Bindable(true, BindingDirection.OneWay)]
    public string Conductor
    {
      // Backed by application settings rather than a field; each change is saved at once, so the
      // value persists across runs.
      get => Properties.Settings.Default.Conductor;
      set
      {
        if(Properties.Settings.Default.Conductor != value)
        {
          Properties.Settings.Default.Conductor = value;
          Properties.Settings.Default.Save();
          OnPropertyChanged(nameof(Conductor));
        }
      }
    }

    [Bindable(true, BindingDirection.OneWay)]
    public int CountWagons
    {
      get => _nWagons;
      private set
      {
        if(_nWagons != value)
        {
          _nWagons = value;
          OnPropertyChanged(nameof(CountWagons));
        }
      }
    }

    [Bindable(true, BindingDirection.OneWay)]
    public DateTime Date
    {
      get => _date;
      private set
      {
        if(_date != value)
        {
          _date = value;
          OnPropertyChanged(nameof(Date));
        }
      }
    }

    [Bindable(true, BindingDirection.OneWay)]
    public string DestinationPoint
    {
      get => _destinationPoint;
      set
      {
        if(string.Compare(_destinationPoint, value) != 0)
        {
          _destinationPoint = value;
          OnPropertyChanged(nameof(DestinationPoint));
          OnTrainLoadedChanged(TrainLoaded);
        }
      }
    }

    [Bindable(true, BindingDirection.OneWay)]
    public string Gattung
    {
      get => _gattung;
      set
      {
        if(string.Compare(_gattung, value) != 0)
        {
          _gattung = value;
          OnPropertyChanged(nameof(Gattung));
        }
      }
    }

    /// <summary>
    /// True only once MinimalSpeed is above zero; the MinimalSpeed setter notifies this property
    /// too.
    /// </summary>
    [Bindable(true, BindingDirection.OneWay)]
    public bool HasReducedSpeed => _minimalSpeed > 0;

    [Bindable(true, BindingDirection.OneWay)]
    public bool HasTB0Only
    {
      get => _tb0;
      private set
      {
        if(_tb0 != value)
        {
          _tb0 = value;
          OnPropertyChanged(nameof(HasTB0Only));
        }
      }
    }

    [Bindable(true, BindingDirection.OneWay)]
    public int MaximalSpeed
    {
      get => _maximalSpeed;
      private set
      {
        if(_maximalSpeed != value)
        {
          _maximalSpeed = value;
          OnPropertyChanged(nameof(MaximalSpeed));
        }
      }
    }

    [Bindable(true, BindingDirection.OneWay)]
    public int MinBremsH
    {
      // A stored 0 means no minimum was given, so the current BremsH is shown instead; e.g.
      // _minBremsH 0 and _bremsH 73 gives 73.
      get => _minBremsH == 0 ? _bremsH : _minBremsH;
      private set
      {
        if(_minBremsH != value)
        {
          _minBremsH = value;
          OnPropertyChanged(nameof(MinBremsH), nameof(MissingBremsH));
        }
      }
    }

    [Bindable(true, BindingDirection.OneWay)]
    public int MinimalSpeed
    {
      get => _minimalSpeed;
      private set
      {
        if(_minimalSpeed != value)
        {
          _minimalSpeed = value;
          OnPropertyChanged(nameof(MinimalSpeed), nameof(HasReducedSpeed));
        }
      }
    }

    /// <summary>
    /// Percentage points still lacking; e.g. MinBremsH 80 and BremsH 73 gives 7, and a surplus
    /// gives 0 rather than a negative value.
    /// </summary>
    [Bindable(true, BindingDirection.OneWay)]
    public int MissingBremsH => Math.Max(0, MinBremsH - _bremsH);

    [Bindable(true, BindingDirection.OneWay)]
    public bool NBUe
    {
      get => _nbue;
      private set
      {
        if(_nbue != value)
        {
          _nbue = value;
          OnPropertyChanged(nameof(NBUe));
        }
      }
    }

    [Bindable(true, BindingDirection.OneWay)]
    public bool NBUeActive
    {
      get => _nbueActive;
      private set
      {
        if(_nbueActive != value)
        {
          _nbueActive = value;
          OnPropertyChanged(nameof(NBUeActive));
        }
      }
    }

    [Bindable(true, BindingDirection.OneWay)]
    public UICWagennummer NumberOfLastVehicle
    {
      get => _numberOfLastVehicle;
      private set
      {
        // Assigns and notifies without comparing, unlike most setters here.
        _numberOfLastVehicle = value;
        OnPropertyChanged(nameof(NumberOfLastVehicle));
      }
    }

    [Bindable(true, BindingDirection.OneWay)]
    public string Remark
    {
      get => _remark;
      private set
      {
        if(string.Compare(_remark, value) != 0)
        {
          _remark = value;
          OnPropertyChanged(nameof(Remark));
        }
      }
    }

    [Bindable(true, BindingDirection.OneWay)]
    public int RequiredBrakedAxles
    {
      get => _requiredBrakedAxles;
      private set
      {
        if(_requiredBrakedAxles != value)
        {
          _requiredBrakedAxles = value;
          OnPropertyChanged(nameof(RequiredBrakedAxles));
        }
      }
    }

    [Bindable(true, BindingDirection.OneWay)]
    public string ShippingPoint
    {
      get => _shippingPoint;
      set
      {
        if(string.Compare(_shippingPoint, value) != 0)
        {
          _shippingPoint = value;
          OnPropertyChanged(nameof(ShippingPoint));
          OnTrainLoadedChanged(TrainLoaded);
        }
      }
    }

    [Bindable(true, BindingDirection.OneWay)]
    public bool TrainLoaded
    {
      get => _trainLoaded;
      set
      {
        if(_trainLoaded != value)
        {
          _trainLoaded = value;
          OnTrainLoadedChanged(value);
          OnPropertyChanged(nameof(TrainLoaded));
        }
      }
    }

    [Bindable(true, BindingDirection.OneWay)]
    public string TrainNumber
    {
      get => _trainNumber;
      private set
      {
        _trainNumber = value;
        // Any assigned train number marks the train as not loaded, whatever its value.
        TrainLoaded = false;
        OnPropertyChanged(nameof(TrainNumber));
      }
    }

    [Bindable(true, BindingDirection.OneWay)]
    public TrainType TrainType
    {
      get => _trainType;
      set
      {
        if(_trainType != value)
        {
          _trainType = value;
          OnPropertyChanged(nameof(TrainType));
        }
      }
    }

    /// <summary>
    /// The only two-way bound property; it is stored here but not read by the calculation.
    /// </summary>
    [Bindable(true, BindingDirection.TwoWay)]
    public int CurrentWagonPage
    {
      get => _currentWagonPage;
      set
      {
        if(_currentWagonPage != value)
        {
          _currentWagonPage = value;
          OnPropertyChanged(nameof(CurrentWagonPage));
        }
      }
    }

    /// <summary>
    /// Axles, BrakedAxles, BrakeWeights, Lengths and Weights each hold three entries indexed by
    /// Waggons, Loco and Train. They are created with zeros and overwritten in place by
    /// ProcessTrain, so bindings keep the same collection instances.
    /// </summary>
    public ObservableCollection<int> Axles => _axles;

    public ObservableCollection<int> BrakedAxles => _brakedAxles;

    public ObservableCollection<double> BrakeWeights => _brakeWeights;

    public ObservableCollection<int> Lengths => _lengths;

    /// <summary>
    /// After a pass, holds one info object per processed vehicle, followed by the sum row and, when
    /// a reduction applied, the reduction row.
    /// </summary>
    public ObservableCollection<IVehicleInfo> Vehicles => _vehicles;

    /// <summary>
    /// Refilled from Vehicles at the end of each pass with every entry that is not a LocoInfo.
    /// </summary>
    public ObservableCollection<IVehicleInfo> Wagons => _wagons;

    public ObservableCollection<double> Weights => _weights;

    #endregion

    #region Methods

    public void ApplyBuchfahrplan(Buchfahrplan scheduler)
    {
      _log.Debug("Buchfahplan empfangen: " + scheduler.Gattung + scheduler.Number + ", " + scheduler.Zuglauf);
      // Drops the loaded state before any timetable value changes; the same happens in ApplyTrain.
      TrainLoaded = false;
      // The timetable brake setting is kept only in _timeTableBrakeSetting, where it selects the
      // passenger reduction rules; BremsstellungZug comes from the consist instead.
      _timeTableBrakeSetting = scheduler.BremsstellungZug;
      BremsH = scheduler.BremsH;
      Gattung = scheduler.Gattung;
      // An MBrh of 0 falls back to the timetable BremsH, so MissingBremsH starts at 0 until a pass
      // recalculates BremsH.
      var mbrh = scheduler.MBrh;
      if(mbrh == 0)
        mbrh = scheduler.BremsH;
      MinBremsH = mbrh;
      // Scaled by 3.6 and rounded; e.g. 27.8 gives 100.08, stored as 100.
      MaximalSpeed = (int)Math.Round(scheduler.MaxSpeed * 3.6);
      // Falls back to the current time when the timetable gives no start time.
      Date = scheduler.GetStartTime() ?? DateTime.Now;
      if(!string.IsNullOrEmpty(scheduler.Zuglauf))
      {
        // Betriebsstelle takes the text before the first " - "; e.g. "A - B - C" gives "A".
        // ObtainPoints then parses the same text, split on a plain '-', for the shipping and
        // destination abbreviations.
        var arr = scheduler.Zuglauf.Split(new[] { " - " }, StringSplitOptions.RemoveEmptyEntries);
        Betriebsstelle = arr.Length > 0 ? arr[0] : string.Empty;
        ObtainPoints(scheduler.Zuglauf);
      }
      ProcessTrain(TrainProcessFlags.Scheduler);
    }

    public void ApplyTrain(Zugverband train)
    {
      _log.Debug($"Zugverband empfangen: {train.Fahrzeuge.Count} Fahrzeug(e)");
      TrainLoaded = false;
      // The kept _train instance is updated from the received one, and ProcessTrain reads only
      // _train.
      _train.Update(train);
      ProcessTrain(TrainProcessFlags.Train);
    }

    public void ApplyTrainNumber(string trainNumber)
    {
      _log.Debug("Zugnummer empfangen: " + trainNumber);
      // Only the part before the first underscore is used; e.g. "12345_1" gives "12345". A number
      // equal to the stored one is ignored and does not add its flag.
      var arr = trainNumber.Split('_');
      if(arr.Length > 0)
      {
        if(string.Compare(_trainNumber, arr[0]) != 0)
        {
          TrainNumber = arr[0];
          ProcessTrain(TrainProcessFlags.TrainNumber);
        }
      }
    }

    public void Reset()
    {
      // Clears all three flags, so the next pass waits until the train number, consist and
      // timetable have each been applied again.
      _processTrain = TrainProcessFlags.None;
      TrainLoaded = false;
    }

    #endregion

    #region Private fields

    /// <summary>
    /// Indices into each vehicle's brake weight array, which is read with indices 0 to 4; slot 1
    /// has no constant here but is included wherever all slots are summed.
    /// </summary>
    private const int BrakeWeight_RMg = 0;
    private const int BrakeWeight_Rwhite = 2;
    private const int BrakeWeight_P = 3;
    private const int BrakeWeight_G = 4;
    /// <summary>
    /// Indices into the three-entry summary collections; the Train entry is always set to Waggons
    /// plus Loco.
    /// </summary>
    private const int Waggons = 0;
    private const int Loco = 1;
    private const int Train = 2;
    private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(typeof(TrainInfo));
    private int _currentWagonPage;
    private DateTime _date = DateTime.Today;
    private int _nWagons;
    /// <summary>
    /// Accumulated TrainProcessFlags; only Reset clears it.
    /// </summary>
    private TrainProcessFlags _processTrain;
    private string _betriebsstelle;
    private BrakeSetting _bremsstellungZug;
    private int _bremsH;
    private bool _codeLetterA;
    private bool _codeLetterHZ;
    private bool _codeLetterHZEE;
    private bool _codeLetterNY;
    private string _destinationPoint;
    private string _gattung;

    /// <summary>
    /// Starts as G, so the G passenger rules apply until a timetable is applied.
    /// </summary>
    private Bremsstellung _timeTableBrakeSetting = Bremsstellung.G;
    private int _minBremsH;
    private bool _nbue;
    private bool _nbueActive;
    private int _minimalSpeed;
    private int _maximalSpeed;
    private UICWagennummer _numberOfLastVehicle;
    private string _remark;
    private int _requiredBrakedAxles;
    private string _shippingPoint;
    private bool _tb0;
    private string _trainNumber;
    private TrainType _trainType;
    private bool _trainLoaded;
    private readonly Zugverband _train = new Zugverband();
    private readonly BrakesMatrix _brakesMatrix = new BrakesMatrix();
    private readonly BrakesMatrix _brakesMatrixWithoutLoco = new BrakesMatrix();
    private readonly ObservableCollection<int> _axles = new ObservableCollection<int> { 0, 0, 0 };
    private readonly ObservableCollection<int> _brakedAxles = new ObservableCollection<int> { 0, 0, 0 };
    private readonly ObservableCollection<double> _brakeWeights = new ObservableCollection<double> { 0, 0, 0 };
    private readonly ObservableCollection<int> _lengths = new ObservableCollection<int> { 0, 0, 0 };
    private readonly ObservableCollection<IVehicleInfo> _vehicles = new ObservableCollection<IVehicleInfo>();
    private readonly ObservableCollection<IVehicleInfo> _wagons = new ObservableCollection<IVehicleInfo>();
    private readonly ObservableCollection<double> _weights = new ObservableCollection<double> { 0, 0, 0 };

    #endregion

    #region Private methods

    /// <summary>
    /// Finds the shipping and destination abbreviations in a route text split on '-'. The first
    /// loop grows a prefix one piece at a time. For each prefix it looks up every space-separated
    /// word and then the whole prefix, stops at the first hit and records where the destination
    /// search begins. The second loop repeats this from that index. E.g. "A - B" splits into "A "
    /// and " B"; "A" is looked up as a word, and on a hit the destination search starts at " B".
    /// </summary>
    private void ObtainPoints(string zuglauf)
    {
      var arr = zuglauf.Split('-');
      var n = arr.Length;
      // A text without '-' yields one piece and sets neither point.
      if(n > 1)
      {
        // If no shipping point is found, the destination search still starts at the second piece.
        var desIdx = 1;
        var name = string.Empty;
        var found = false;
        // The last piece is never tried for the shipping point, which leaves at least one piece
        // for the destination.
        for(var i = 0; i < n - 1; i++)
        {
          if(i > 0)
            name += "-";
          // Pieces are rejoined with '-', so a hyphenated name can still match as a whole prefix.
          name += arr[i];
          var parts = name.Split(' ');
          foreach(var p in parts)
          {
            var stop = BetriebsstellenManager.GetBetriebsstelleFromTimeTableName(p);
            if(stop != null)
            {
              ShippingPoint = stop.Abbreviation;
              found = true;
              break;
            }
          }
          if(found)
          {
            desIdx = i + 1;
            break;
          }
          var stop1 = BetriebsstellenManager.GetBetriebsstelleFromTimeTableName(name);
          if(stop1 != null)
          {
            ShippingPoint = stop1.Abbreviation;
            desIdx = i + 1;
            break;
          }
        }
        name = string.Empty;
        found = false;
        for(var i = desIdx; i < n; i++)
        {
          if(i > desIdx)
            name += "-";
          name += arr[i];
          var parts = name.Split(' ');
          foreach(var p in parts)
          {
            var stop = BetriebsstellenManager.GetBetriebsstelleFromTimeTableName(p);
            if(stop != null)
            {
              DestinationPoint = stop.Abbreviation;
              found = true;
              break;
            }
          }
          if(found)
            break;
          var stop1 = BetriebsstellenManager.GetBetriebsstelleFromTimeTableName(name);
          if(stop1 != null)
          {
            DestinationPoint = stop1.Abbreviation;
            break;
          }
        }
      }
    }

    private void OnTrainLoadedChanged(bool available)
    {
      TrainLoadedChanged?.Invoke(this, new TrainLoadedChangedEventArgs(available));
    }

    /// <summary>
    /// Calculates only when all three flags are set. It builds one info object per vehicle and
    /// counts brake types into both matrices. It then fills the summary collections, the brake
    /// percentage and the code letters, appends the sum and reduction rows, and finally sets
    /// TrainLoaded.
    /// </summary>
    private void ProcessTrain(TrainProcessFlags flags)
    {
      double r;
      SumInfo reduction;

      _log.Debug($"ProcessTrain: {_processTrain} | {flags}");
      // OR-ing means a repeated input leaves the mask unchanged.
      _processTrain |= flags;
      if(_processTrain != TrainProcessFlags.All)
        return;
      TrainType = _train.TrainType;
      // The matrices and the vehicle list are cleared so each pass starts from zero; the summary
      // collections are overwritten instead.
      _brakesMatrix.Clear();
      _brakesMatrixWithoutLoco.Clear();
      _vehicles.Clear();
      _log.Debug("begin processing vehicles");
      foreach(FahrzeugDaten f in _train.Fahrzeuge)
      {
        _log.Debug($@"**'{f.Class}' '{f.Color}' '{f.Description}': {f.BrakeModel} '{f.BrakeModelLabel}'");
        foreach(var ab in f.AvailableBrakeSettings)
          _log.Debug($"{ab}");
        IVehicleInfo vi = null;
        // A vehicle marked as a locomotive counts as a loco unless its traction is cold; otherwise
        // the vehicle file decides its kind.
        if(f.LocoState == LocoState.Locomotive && f.Traction != TractionMode.Cold)
        {
          vi = new LocoInfo(f);
        }
        if( vi == null)
        {
          // vom Fahrzeugtyp her ermitteln
          if(FahrzeugDatei.ClassifyVehicle(f.VehicleFile, out var vk, out _, out _))
          {
            switch(vk & VehicleKind.KindMask)
            {
              case VehicleKind.Locomotive:
                vi = new LocoInfo(f);
                break;
              case VehicleKind.Coach:
                vi = new CoachInfo(f);
                break;
              case VehicleKind.FreightWagon:
                vi = new FreightCarInfo(f);
                break;
            }
          }
        }
        // If neither rule gives a kind, a generic VehicleInfo is tried. When its constructor
        // throws, the error is logged and the vehicle is left out of every total.
        if(vi == null)
        {
          _log.Warn("Fahrzeugtyp konnte nicht bestimmt werden (\"" + f.VehicleFile + "\" \"" + f.Class + "\" \"" + f.Color + "\" \"" + f.Description + "\")");
          try
          {
            vi = new VehicleInfo(f);
          }
          catch(Exception e)
          {
            _log.Error($"{e}");
          }
        }
        if(vi != null)
        {
          // A vehicle can count as both disc and shoe braked. BrakesMatrixWithoutLoco receives the
          // same counts except for LocoInfo entries.
          if(vi.HasDiscBrake)
          {
            _brakesMatrix.DiscBrakes++;
            if(vi is LocoInfo)
            {
            }
            else
              _brakesMatrixWithoutLoco.DiscBrakes++;
          }
          if(vi.HasShoeBrake)
          {
            _brakesMatrix.ShoeBrakes++;
            if(vi is LocoInfo)
            {
            }
            else
              _brakesMatrixWithoutLoco.ShoeBrakes++;
          }
          // The matrix row follows the vehicle's effective setting, using index 1 for
          // single-release brakes and 0 otherwise. A vehicle counts only if its brake weight for
          // that setting is above zero. P and P_Mg share the P row, and R_Mg is checked against
          // the RMg slot.
          switch(vi.EffectiveBrakeSetting)
          {
            case BrakeSetting.G:
              if(vi.BrakeWeights[BrakeWeight_G] > 0)
              {
                if(vi.HasSingleReleaseBrake)
                {
                  _brakesMatrix.G[1]++;
                  if(vi is LocoInfo)
                  {
                  }
                  else
                    _brakesMatrixWithoutLoco.G[1]++;
                }
                else
                {
                  _brakesMatrix.G[0]++;
                  if(vi is LocoInfo)
                  {
                  }
                  else
                    _brakesMatrixWithoutLoco.G[0]++;
                }
              }
              break;
            case BrakeSetting.P:
            case BrakeSetting.P_Mg:
              if(vi.BrakeWeights[BrakeWeight_P] > 0)
              {
                if(vi.HasSingleReleaseBrake)
                {
                  _brakesMatrix.P[1]++;
                  if(vi is LocoInfo)
                  {
                  }
                  else
                    _brakesMatrixWithoutLoco.P[1]++;
                }
                else
                {
                  _brakesMatrix.P[0]++;
                  if(vi is LocoInfo)
                  {
                  }
                  else
                    _brakesMatrixWithoutLoco.P[0]++;
                }
              }
              break;
            case BrakeSetting.R:
              if(vi.BrakeWeights[BrakeWeight_Rwhite] > 0)
              {
                if(vi.HasSingleReleaseBrake)
                {
                  _brakesMatrix.R[1]++;
                  if(vi is LocoInfo)
                  {
                  }
                  else
                    _brakesMatrixWithoutLoco.R[1]++;
                }
                else
                {
                  _brakesMatrix.R[0]++;
                  if(vi is LocoInfo)
                  {
                  }
                  else
                    _brakesMatrixWithoutLoco.R[0]++;
                }
              }
              break;
            case BrakeSetting.R_Mg:
              if(vi.BrakeWeights[BrakeWeight_RMg] > 0)
              {
                if(vi.HasSingleReleaseBrake)
                {
                  _brakesMatrix.RMg[1]++;
                  if(vi is LocoInfo)
                  {
                  }
                  else
                    _brakesMatrixWithoutLoco.RMg[1]++;
                }
                else
                {
                  _brakesMatrix.RMg[0]++;
                  if(vi is LocoInfo)
                  {
                  }
                  else
                    _brakesMatrixWithoutLoco.RMg[0]++;
                }
              }
              break;
          }
          _vehicles.Add(vi);
        }
      }
      // Null when no vehicle was processed.
      NumberOfLastVehicle = _vehicles.LastOrDefault()?.UICNumber;
      _log.Debug("processing vehicles completed");

      var sum = new SumInfo();
      reduction = new SumInfo();
      var reductionNeeded = false;
      BremsstellungZug = _train.EffectiveBrakeSetting;
      // wagons and locos are deferred queries over _vehicles, evaluated anew by each Sum and
      // foreach; they are all read before the sum row is appended.
      var wagons = _vehicles.Where(vi => !(vi is LocoInfo));
      var locos = _vehicles.Where(vi => vi is LocoInfo);
      // The sum row's weight covers only the wagons.
      _weights[Waggons] = sum.WeightTotal = wagons.Sum(w => w.WeightTotal);
      _weights[Loco] = locos.Sum(l => l.WeightTotal);
      _weights[Train] = _weights[Waggons] + _weights[Loco];
      _lengths[Waggons] = (int)Math.Round(wagons.Sum(w => w.LengthAbsolute));
      _lengths[Loco] = (int)Math.Round(locos.Sum(l => l.LengthAbsolute));
      _lengths[Train] = _lengths[Waggons] + _lengths[Loco];
      sum.Length = _lengths[Waggons];
      // Passenger trains get reductions chosen by the timetable brake setting and the wagon
      // length; every other train type uses the branch below.
      if(_train.TrainType == TrainType.Passenger)
      {
        if(_timeTableBrakeSetting == Bremsstellung.G)
        {
          // Up to 700 the wagons keep their full G and P brake weights, and the locos add their G
          // slot plus AdditionalBrakeWeight, with no reduction row.
          if(_lengths[Waggons] <= 700)
          {
            sum.BrakeWeights[BrakeWeight_G] = wagons.Sum(w => w.BrakeWeights[BrakeWeight_G]);
            sum.BrakeWeights[BrakeWeight_P] = wagons.Sum(w => w.BrakeWeights[BrakeWeight_P]);
            _brakeWeights[Waggons] = sum.BrakeWeights[BrakeWeight_G] + sum.BrakeWeights[BrakeWeight_P];
            _brakeWeights[Loco] = locos.Sum(l => l.BrakeWeights[BrakeWeight_G]) + locos.Sum(l => l.AdditionalBrakeWeight);
          }
          else
          {
            // Above 700 only the G slot counts for wagons, and both the wagon and loco totals lose
            // 5 percent; e.g. wagon G 400 becomes 380, with -20 in the reduction row.
            sum.BrakeWeights[BrakeWeight_G] = wagons.Sum(w => w.BrakeWeights[BrakeWeight_G]);
            _brakeWeights[Waggons] = sum.BrakeWeights[BrakeWeight_G];

            // Lok-Lvz mit Adjustment - ETr 421
            _brakeWeights[Loco] = locos.Sum(l => l.BrakeWeights[BrakeWeight_G]) + locos.Sum(l => l.AdditionalBrakeWeight);
            r = _brakeWeights[Waggons] * -5 / 100; // 5% Abzug
            reduction.BrakeWeights[BrakeWeight_G] = r;
            _brakeWeights[Waggons] += r;
            r = _brakeWeights[Loco] * -5 / 100; // 5% Abzug
            _brakeWeights[Loco] += r;
            reductionNeeded = true;
          }
        }
        else
        {
          sum.BrakeWeights[BrakeWeight_G] = wagons.Sum(w => w.BrakeWeights[BrakeWeight_G]);
          sum.BrakeWeights[BrakeWeight_P] = wagons.Sum(w => w.BrakeWeights[BrakeWeight_P]);
          var waggonsBv = sum.BrakeWeights[BrakeWeight_G] + sum.BrakeWeights[BrakeWeight_P];
          if(_lengths[Waggons] <= 700)
          {
            int n;

            // Grundlage: ETR 421
            var rph = _lengths[Waggons];
            // The P reduction depends on wagon length: up to 500 none, above 500 up to 600 5
            // percent, above 600 10 percent; e.g. length 550 with P 600 gives -30.
            if(rph > 500)
            {
              if(rph <= 600)
                n = -5;
              else
                n = -10;
            }
            else
              n = 0;
            var fac = n / 100.0;
            r = sum.BrakeWeights[BrakeWeight_P] * fac;
            reduction.BrakeWeights[BrakeWeight_P] = r;
            waggonsBv += r;

            // ETR 421
            r = sum.BrakeWeights[BrakeWeight_G] * -25 / 100; // 25% Abzug
            // The G slot loses a quarter at any length up to 700; e.g. G 200 gives -50.
            reduction.BrakeWeights[BrakeWeight_G] = r;
            waggonsBv += r;
            _brakeWeights[Waggons] = waggonsBv;

            // Lok-Lvz mit Adjustment - ETr 421
            _brakeWeights[Loco] =
              locos.Sum(l => l.BrakeWeights.Sum()) +
              locos.Sum(l => l.AdditionalBrakeWeight);
            // The loco total (all slots plus AdditionalBrakeWeight) also loses 25 percent, which
            // is not recorded in the reduction row.
            r = _brakeWeights[Loco] * -25 / 100; // 25%
            _brakeWeights[Loco] += r;
            reductionNeeded = true;
          }
          else
          {
            // Above 700 the wagons lose 19 percent of P and 28.75 percent of G; e.g. P 1000 and G
            // 400 give -190 and -115.
            r = sum.BrakeWeights[BrakeWeight_P] * -0.19;
            reduction.BrakeWeights[BrakeWeight_P] = r;
            waggonsBv += r;
            r = sum.BrakeWeights[BrakeWeight_G] * -0.2875;
            reduction.BrakeWeights[BrakeWeight_G] = r;
            waggonsBv += r;
            _brakeWeights[Waggons] = waggonsBv;

            // Only the loco G share is reduced by 28.75 percent; the other slots and
            // AdditionalBrakeWeight count in full, and the loco reduction is not in the reduction
            // row.
            var locosG = locos.Sum(l => l.BrakeWeights[BrakeWeight_G]);
            var locosOther = locos.Sum(l => l.BrakeWeights.Sum()) - locosG;
            r = locosG * -0.2875;
            _brakeWeights[Loco] = locosG + locosOther + locos.Sum(l => l.AdditionalBrakeWeight) + r;
            reductionNeeded = true;
          }
        }
      }
      else
      {
        var onePercentReduction = 0.0;
        switch(BremsstellungZug)
        {
          case BrakeSetting.R_Mg:
          case BrakeSetting.R:
          case BrakeSetting.P:
            {
              var totalLength = 0.0;
              // The length used for the reduction skips only the locomotives at the head; once a
              // non-loco appears, every later vehicle counts, later locos included.
              var firstLoco = true;
              // ZB Rangierfahrten und ETr 421
              foreach(var vi in _vehicles)
              {
                if(firstLoco && vi is LocoInfo)
                {
                }
                else
                {
                  firstLoco = false;
                  totalLength += vi.LengthAbsolute;
                }
              }
              if(totalLength > 400)
              {
                // One percent per started 10 beyond 400 for whole-number lengths; e.g. 523 gives
                // floor(132 / 10) = 13, so -0.13, while 400.5 gives 0. Settings other than R_Mg, R
                // and P keep 0.
                onePercentReduction = -(Math.Floor((totalLength - 400 + 9) / 10) * 1) / 100;
                reductionNeeded = true;
              }
            }
            break;
        }
        // Reset because the loop below adds to it.
        _brakeWeights[Waggons] = 0;
        // Every brake weight slot (0 to 4, G included) is summed. The running reduction is added
        // up per index inside the Sum lambda, so enumerating it twice would double the reduction.
        for(var i = 0; i < 5; i++)
        {
          var v = wagons.Sum(w =>
            {
              r = w.BrakeWeights[i] * onePercentReduction;
              reduction.BrakeWeights[i] += r;
              return w.BrakeWeights[i] + r;
            });
          _brakeWeights[Waggons] += v;
          sum.BrakeWeights[i] = v;
        }
        // Loco brake weights sum every slot plus AdditionalBrakeWeight, with no reduction.
        _brakeWeights[Loco] =
          locos.Sum(l => l.BrakeWeights.Sum()) +
          locos.Sum(l => l.AdditionalBrakeWeight);
      }
      _brakeWeights[Train] = _brakeWeights[Waggons] + _brakeWeights[Loco];
      // Axle counts are loaded plus empty axles, with wagons and locos kept apart.
      sum.CountLoadedAxles = _vehicles.Where(vi => !(vi is LocoInfo)).Select(vi => vi.CountLoadedAxles).Sum();
      sum.CountEmptyAxles = _vehicles.Where(vi => !(vi is LocoInfo)).Select(vi => vi.CountEmptyAxles).Sum();
      _axles[Waggons] = sum.CountLoadedAxles + sum.CountEmptyAxles;
      _axles[Loco] = _vehicles.Where(vi => vi is LocoInfo).Select(vi => vi.CountLoadedAxles + vi.CountEmptyAxles).Sum();
      _axles[Train] = _axles[Waggons] + _axles[Loco];
      // 90 percent of wagon axles in integer arithmetic, rounding down; e.g. 37 axles give 33.
      RequiredBrakedAxles = _axles[Waggons] * 9 / 10;

      // Floor of brake weight per weight, in percent; e.g. 820 over 1000 gives 82, and a zero
      // train weight gives 0.
      BremsH = _weights[Train] != 0 ? (int)Math.Floor(_brakeWeights[Train] * 100 / _weights[Train]) : 0;
      // Only for freight trains below 170 percent: Rmg wagons lose 8000 from their Rmg brake
      // weight and locos drop their dynamic share, then the percentage is recomputed. The Rmg
      // deduction changes the wagon objects, the sum rows and the wagon brake weight total used in
      // the recomputation.
      if(_train.TrainType == TrainType.Freight && BremsH < 170)
      {
        // ETr 421
        foreach(var wagon in wagons)
        {
          if(wagon.EffectiveBrakeSetting == BrakeSetting.R_Mg)
          {
            wagon.BrakeWeights[BrakeWeight_RMg] -= 8000;
            sum.BrakeWeights[BrakeWeight_RMg] -= 8000;
            _brakeWeights[Waggons] -= 8000;
            reduction.BrakeWeights[BrakeWeight_RMg] -= 8000;
            reductionNeeded = true;
          }
        }
        foreach(LocoInfo l in locos)
        {
          // Whatever DisableDynamic160Brakes returns is taken off the loco brake weight total.
          r = l.DisableDynamic160Brakes();
          _brakeWeights[Loco] -= r;
        }
        _brakeWeights[Train] = _brakeWeights[Waggons] + _brakeWeights[Loco];
        // Recomputed with the same formula from the reduced totals.
        BremsH = _weights[Train] != 0 ? (int)Math.Floor(_brakeWeights[Train] * 100 / _weights[Train]) : 0;
      }

      _brakedAxles[Waggons] = _vehicles.Where(vi => !(vi is LocoInfo)).Select(vi => vi.CountBrakedAxles).Sum();
      _brakedAxles[Loco] = _vehicles.Where(vi => vi is LocoInfo).Select(vi => vi.CountBrakedAxles).Sum();
      _brakedAxles[Train] = _brakedAxles[Waggons] + _brakedAxles[Loco];
      // True when every vehicle has NBUe, which includes an empty list; NBUe mirrors it. These
      // fields, like the HZ, HZEE, A and TB0 fields below, are written directly, so no
      // PropertyChanged is raised for them here; only CodeLetterNY goes through its setter.
      _nbueActive = _vehicles.Where(vi => vi.HasNBUe).Count() == _vehicles.Count;
      _nbue = _nbueActive;
      CodeLetterNY = _codeLetterHZ = _codeLetterHZEE = _codeLetterA = false;
      _tb0 = false;
      // Code letters and TB0 are evaluated only for freight trains and stay false otherwise; any
      // of "h", "z" or "ee" sets both HZ flags together.
      if(TrainType == TrainType.Freight)
        foreach(var vi in _vehicles)
        {
          var kbs = vi.Kennbuchstaben;
          if(kbs.Contains("h") || kbs.Contains("z") || kbs.Contains("ee"))
            _codeLetterHZ = _codeLetterHZEE = true;
          if(kbs.Contains("n") || kbs.Contains("y"))
            CodeLetterNY = true;
          if(vi.HasTB0Only)
            _tb0 = true;
          if(kbs.Contains("a"))
            _codeLetterA = true;
        }
      // Seats are summed per slot 0 and 1 over the non-loco entries, before the sum row joins the
      // list.
      for(var i = 0; i < 2; i++)
        sum.Seats[i] = _vehicles.Where(vi => !(vi is LocoInfo)).Select(vi => vi.Seats[i]).Sum();
      // The sum row follows the vehicles; the reduction row is added only when a reduction or
      // deduction applied during this pass.
      _vehicles.Add(sum);
      if(reductionNeeded)
        _vehicles.Add(reduction);
      // _wagons is refilled from the final list after both rows have been appended, and
      // CountWagons takes its count.
      _wagons.Clear();
      foreach(var w in _vehicles.Where(vi => !(vi is LocoInfo)))
        _wagons.Add(w);
      CountWagons = _wagons.Count;
      // Set last, so TrainLoadedChanged(true) is raised only once all figures are in place.
      TrainLoaded = true;
    }
    #endregion

    /// <summary>
    /// One bit per input; All is the union of the three, so ProcessTrain calculates only after each
    /// input has been applied.
    /// </summary>
    [Flags]
    private enum TrainProcessFlags
    {
      None = 0,
      TrainNumber = 1,
      Train = 2,
      Scheduler = 4,
      All = 7,
    }
  }
}
