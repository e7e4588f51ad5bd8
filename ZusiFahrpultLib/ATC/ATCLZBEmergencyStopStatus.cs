/*
 * LZB emergency stop states 0 to 2; an unset field reads as Received, not as a neutral value.
 */
namespace ZusiFahrpultLib.ATC
{
    public enum ATCLZBEmergencyStopStatus
    {
        Received = 0,
        Overrun = 1,
        Cancelled = 2,
    }
}
