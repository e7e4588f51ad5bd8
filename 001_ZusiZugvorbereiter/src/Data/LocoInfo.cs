using ZusiDisplayLib;
using ZusiFahrpultLib;
using ZusiKlassenLib.Fahrschalter;
using FahrzeugKlassen = ZusiKlassenLib.Fahrzeugdaten.Buch.Klassen;
using UICWagennummerLib;

using SC = System.Configuration;

namespace ZusiZugvorbereiter.Data;

public class LocoInfo : VehicleInfo
{
  /// <summary>
  /// Deaktiviert die dynamische Bremse, soweit sie Wirkung zeigt.
  /// </summary>
  public double DisableDynamic160Brakes()
  {
    return 100.0;
  }
}
