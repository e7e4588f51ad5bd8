/*
 * LZB EL order states 0 to 2, with Undefined as the zero default.
 */
namespace ZusiFahrpultLib.ATC
{
    public enum ATCLZBELOrderStatus
    {
        Undefined = 0,
        MainSwitchOff = 1,
        PantographsDown = 2,
    }
}
