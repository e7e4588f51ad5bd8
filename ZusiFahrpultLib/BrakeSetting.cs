/*
 * Brake settings a vehicle can take; Unknown is the default value.
 */
namespace ZusiFahrpultLib;

public enum BrakeSetting {
   Unknown,
   G,
   P,
   P_Mg,
   R,
   R_Mg,
   BrakeOff,
   H,
   E,
   E160
}
