/*
 * Specializes the ATC object for the Fahrsperre system, reading its settings and running data from
 * Fahrsperre-specific node UIDs.
 */
using System.Collections.Generic;
using System.Linq;

using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC
{
  public class AtcFahrsperre : AtcObject
  {
    public AtcFahrsperre()
      : base(new AtcFahrsperreSettings(), new AtcFahrsperreRunningData())
    { }

    /// <summary>
    /// Chains to the name-only base constructor, so the generic ATC UIDs are not read here; both
    /// parts are built from the nodes carrying the Fahrsperre UIDs, even when no node carries them.
    /// </summary>
    internal AtcFahrsperre(string bauart, IEnumerable<ZusiRemoteControlNode> nodes)
      : base(bauart)
    {
      _settings = new AtcFahrsperreSettings(nodes.Where(n => n[_uidFahrsperreSettings] != null).Select(n => n[_uidFahrsperreSettings]));
      _runningData = new AtcFahrsperreRunningData(nodes.Where(n => n[_uidFahrsperreRunningData] != null).Select(n => n[_uidFahrsperreRunningData]));
    }

    #region Uids

    private static readonly ZusiRemoteID _uidFahrsperreSettings = new ZusiRemoteID(2, 10, 101, 10);
    private static readonly ZusiRemoteID _uidFahrsperreRunningData = new ZusiRemoteID(2, 10, 101, 11);
    #endregion
  }
}
