/*
 * Builds an ETCS train-protection object whose settings and running data come from received node
 * trees. The constructor with bauart looks up, in each node, the descendant at a fixed unique ID
 * path, skips nodes without one, and hands the rest to the matching data object.
 */
using System.Collections.Generic;
using System.Linq;
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC
{
  public class AtcETCS : AtcObject
  {
    private static readonly ZusiRemoteID _uidETCSSettings = new ZusiRemoteID(new int[] { 2, 10, 101, 4 });
    private static readonly ZusiRemoteID _uidETCSRunningData = new ZusiRemoteID(new int[] { 2, 10, 101, 5 });

    public AtcETCS()
      : base(new AtcETCSSettings(), new AtcETCSRunningData())
    { }

    public AtcETCS(string bauart, IEnumerable<ZusiRemoteControlNode> nodes) : base(bauart)
    {
      _settings = new AtcETCSSettings(nodes.Where(n => n[_uidETCSSettings] != null).Select(n => n[_uidETCSSettings]));
      _runningData = new AtcETCSRunningData(nodes.Where(n => n[_uidETCSRunningData] != null).Select(n => n[_uidETCSRunningData]));
    }
  }
}
