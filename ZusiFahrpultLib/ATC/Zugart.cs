/*
 * Train kinds 0 to 5, identical in names and values to ATCZugart, so a cast between the two maps
 * each member to its namesake.
 */
namespace ZusiFahrpultLib.ATC
{
    public enum Zugart
    {
        None = 0,
        Unknown = 1,
        U = 2,
        M = 3,
        O = 4,
        S_Bahn = 5,
    }
}
