/*
 * In TAFMode Acknowledged is 1, while in TAFState it is 3, so casting between the two mismatches
 * names.
 */
namespace ZusiFahrpultLib.ATC
{
    public enum TAFMode
    {
        Undefined = 0,
        Acknowledged = 1,
        HomePosition = 2,
        Denied = 3,
    }
}
