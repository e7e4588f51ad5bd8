/*
 * Kinds of battery main switch control, including having none.
 */
namespace ZusiFahrpultLib;

public enum BatteryMainSwitch {
   RotarySwitch,
   None,
   Switch,
   Button
}
