/*
 * Train kinds 0 to 5, with the same names and values as Zugart.
 */
namespace ZusiFahrpultLib.ATC
{
    public enum ATCZugart
    {
        None = 0,
        Unknown = 1,
        U = 2,
        M = 3,
        O = 4,
        S_Bahn = 5,
    }
}
