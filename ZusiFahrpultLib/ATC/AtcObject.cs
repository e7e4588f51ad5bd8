/*
 * Holds one ATC system's type name and four updatable parts (settings, running data and their ZUB
 * counterparts), built from remote-control nodes. Factory reads the type name from the nodes, maps
 * it through a fixed name list to a subclass, and passes the nodes to that subclass's constructor,
 * which fills parts from the nodes carrying each part's UID. A static index remembers the last
 * recognized type, so messages without a name still get the right subclass. Update merges a
 * freshly built object into a long-lived one, part by part.
 */
using System.Collections.Generic;
using System.Linq;
using log4net;
using Solnetro.WPF;
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC
{
  public class AtcObject : NotifyPropertyChangedBase, IAtc, IUpdateable
  {
    #region Fields

    private string _bauart;

    protected IUpdateable _settings;
    protected IUpdateable _runningData;
    protected IUpdateable _zubSettings;
    protected IUpdateable _zubRunningData;
    #endregion

    #region Public properties

    /// <inheritdoc />
    public string Bauart
    {
      get => _bauart;
      private set
      {
        // Raises the change notification only on an actual change.
        if (_bauart != value)
        {
          _bauart = value;
          OnPropertyChanged(nameof(Bauart));
        }
      }
    }

    /// <inheritdoc />
    public IUpdateable Settings => _settings;

    /// <inheritdoc />
    public IUpdateable RunningData => _runningData;

    /// <inheritdoc />
    public IUpdateable ZUBSettings => _zubSettings;

    /// <inheritdoc />
    public IUpdateable ZUBRunningData => _zubRunningData;
    #endregion

    #region Constructors

    internal static AtcObject Factory(IEnumerable<ZusiRemoteControlNode> nodes)
    {
      #region Get BAUART

      AtcObject returnValue = null;

      int index;

      string bauart = null;

      foreach (var node in nodes)
      {
        // Only a common attribute counts, and the first node carrying it wins.
        if (node[_uidBauart] is ZusiRemoteControlCommonAttribute attribute)
        {
          bauart = attribute.GetValue<string>();
          break;
        }
      }

      // A missing name falls back to the last recognized index; for example, after "ZBS" (index
      // 25), a nameless message again yields AtcZBS, but with a null name.
      index = string.IsNullOrEmpty(bauart) ? _lastSeenBauartIndex : _atcNames.IndexOf(bauart);

      #endregion

      if (index >= 0)
      {
        // Only recognized indexes reach this point, so an unknown name never overwrites the
        // remembered index.
        _lastSeenBauartIndex = index;

        // These cases rely on the positions of the last three entries in the name list.
        switch (index)
        {
          case 24:
            returnValue = new AtcFahrsperre(bauart, nodes);
            break;
          case 25:
            returnValue = new AtcZBS(bauart, nodes);
            break;
          case 26:
            returnValue = new AtcETCS(bauart, nodes);
            break;
          default:
            returnValue = new AtcObject(bauart, nodes);
            break;
        }
      }
      else if (string.IsNullOrEmpty(bauart))
      {
        _log.Warn("Unable to determine kind of atc, due to missing 'bauart'.");
      }
      else
      {
        // An unknown name yields -1 from IndexOf, so null is returned after this warning.
        _log.WarnFormat("Unknown atc system: {0}", bauart);
      }

      return returnValue;
    }

    public AtcObject()
      : this(new AtcSettings(), new AtcRunningData())
    { }

    /// <summary>
    /// The ZUB parts always start as empty defaults here.
    /// </summary>
    public AtcObject(IUpdateable settings, IUpdateable runningData)
    {
      _settings = settings;
      _runningData = runningData;
      _zubSettings = new AtcZUBSettings();
      _zubRunningData = new AtcZUBRunningData();
    }

    /// <summary>
    /// Leaves all four parts unassigned. Update dereferences every part, so a derived constructor
    /// has to set them.
    /// </summary>
    protected AtcObject(string bauart)
    {
      _bauart = bauart;
    }

    /// <summary>
    /// Each part is built only when at least one node carries its UID; otherwise the field keeps
    /// its current value.
    /// </summary>
    protected AtcObject(string bauart, IEnumerable<ZusiRemoteControlNode> nodes)
      : this(bauart)
    {
      IEnumerable<IZusiRemoteControlItem> data;

      #region Read AtcSettings

      data = nodes.Where(n => n[_uidSettings] != null).Select(n => n[_uidSettings]);

      if (data != null && data.Any())
        _settings = new AtcSettings(data);

      #endregion

      #region Read AtcRunningData

      data = nodes.Where(n => n[_uidRunningData] != null).Select(n => n[_uidRunningData]);

      if (data != null && data.Any())
        _runningData = new AtcRunningData(data);

      #endregion

      #region Read AtcZUBSettings

      data = nodes.Where(n => n[_uidZUBSettings] != null).Select(n => n[_uidZUBSettings]);

      if (data != null && data.Any())
        _zubSettings = new AtcZUBSettings(data);
      #endregion

      #region Read AtcZUBRunningData

      data = nodes.Where(n => n[_uidZUBRunningData] != null).Select(n => n[_uidZUBRunningData]);

      if (data != null && data.Any())
        _zubRunningData = new AtcZUBRunningData(data);
      #endregion
    }
    #endregion

    #region Methods

    /// <summary>
    /// Sources that are not AtcObject are ignored.
    /// </summary>
    public virtual void Update(IUpdateable source)
    {
      if (source is AtcObject atcObject)
      {
        // A source built from a nameless message has an empty name, so the current name is kept
        // instead of being cleared.
        if (!string.IsNullOrEmpty(atcObject._bauart))
          this.Bauart = atcObject._bauart;

        _settings.Update(atcObject.Settings);
        _runningData.Update(atcObject.RunningData);
        _zubSettings.Update(atcObject.ZUBSettings);
        _zubRunningData.Update(atcObject.ZUBRunningData);
      }
    }
    #endregion

    #region Uids

    private static readonly ZusiRemoteID _uidBauart = new ZusiRemoteID(2, 10, 101, 1);
    #endregion

    #region Static Fields

    /// <summary>
    /// Order matters: Factory's switch maps indexes 24, 25 and 26 to subclasses, so inserting an
    /// entry before them would shift those cases.
    /// </summary>
    private static readonly List<string> _atcNames =
      new List<string>
      {
        "Indusi I54",
        "Indusi I60",
        "Indusi I60DR",
        "Indusi I60M",
        "Indusi I60R",
        "Indusi I60R + ZUB122",
        "Indusi I60R + ZUB262",
        "PZB90/I60R - V1.5",
        "PZB90/I60R - V2.0",
        "PZB90 I60/ER24 - V2.0",
        "PZB90/I60R - V2.0 + ZUB112",
        "PZB90/I60R - V2.0 + ZUB262",
        "PZB90/I60R - V2.0 S-Bahn",
        "PZB90/I60R - V2.0 CAN-Bus",
        "EBICAB 500",
        "PZ80",
        "PZ80R",
        "PZB60",
        "LZB80/I80",
        "LZB80 CIR-ELKE PZB90 V2.0",
        "LZB80 CIR-ELKE PZB90 V2.0 + ZUB262",
        "LZB80 CIR-ELKE S-Bahn PZB90 V2.0",
        "EBICAB 2000",
        "LZB80E",
        "Fahrsperre",
        "ZBS",
        "ETCS"
      };

    private static readonly ILog _log = LogManager.GetLogger(typeof(AtcObject));
    /// <summary>
    /// Starts at -1, so a nameless message before any name has been recognized produces the warning
    /// and returns null.
    /// </summary>
    private static int _lastSeenBauartIndex = -1;
    #endregion

    protected static readonly ZusiRemoteID _uidSettings = new ZusiRemoteID(2, 10, 101, 2);
    protected static readonly ZusiRemoteID _uidRunningData = new ZusiRemoteID(2, 10, 101, 3);
    protected static readonly ZusiRemoteID _uidZUBSettings = new ZusiRemoteID(2, 10, 101, 6);
    protected static readonly ZusiRemoteID _uidZUBRunningData = new ZusiRemoteID(2, 10, 101, 7);
  }
}
