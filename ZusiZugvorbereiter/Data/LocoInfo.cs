using ZusiDisplayLib;
using ZusiFahrpultLib;
using UICWagennummerLib;

using SC = System.Configuration;

namespace ZusiZugvorbereiter.Data;

public class LocoInfo : VehicleInfo
{
  public LocoInfo(FahrzeugDaten f) : base(f)
  {
  }

  /// <summary>
  /// Deaktiviert die dynamische Bremse, soweit sie Wirkung zeigt.
  /// </summary>
  public double DisableDynamic160Brakes()
  {
    return 100.0;
  }
}
