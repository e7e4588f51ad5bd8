/*
 * Cab layouts: none, one cab (both directions or forward only), or two.
 */
namespace ZusiFahrpultLib;

public enum CabMode {
   OneCabBothDirections,
   NoCab,
   OneCabForwardOnly,
   TwoCabs
}
