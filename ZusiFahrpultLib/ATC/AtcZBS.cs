/*
 * Creates an AtcObject for ZBS whose settings and running data are either fresh defaults or
 * collected from the matching entries across a set of remote control nodes.
 */
using System.Collections.Generic;
using System.Linq;
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC;

public class AtcZBS : AtcObject {
   private static readonly ZusiRemoteID _uidZBSSettings = new(2, 10, 101, 8);
   private static readonly ZusiRemoteID _uidZBSRunningData = new(2, 10, 101, 9);

   public AtcZBS() : base(new AtcZBSSettings(), new AtcZBSRunningData()) { }

   public AtcZBS(string bauart, IEnumerable<ZusiRemoteControlNode> nodes) : base(bauart) {
      // Each node is indexed twice with the settings ID, and nodes without that entry are skipped,
      // so an empty or non-matching node list yields empty input.
      _settings = new AtcZBSSettings(from n in nodes where n[_uidZBSSettings] != null select n[_uidZBSSettings]);
      _runningData = new AtcZBSRunningData(from n in nodes where n[_uidZBSRunningData] != null select n[_uidZBSRunningData]);
   }
}
