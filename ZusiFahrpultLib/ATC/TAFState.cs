/*
 * States 0 to 4, with Inactive as the zero default.
 */
namespace ZusiFahrpultLib.ATC
{
    public enum TAFState
    {
        Inactive = 0,
        Necessary = 1,
        Requested = 2,
        Acknowledged = 3,
        Denied = 4,
    }
}
