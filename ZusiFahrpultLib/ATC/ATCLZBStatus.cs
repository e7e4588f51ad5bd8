/*
 * LZB status codes numbered 0 to 6 without gaps, with Off as the zero default.
 */
namespace ZusiFahrpultLib.ATC
{
    public enum ATCLZBStatus
    {
        Off = 0,
        Normal = 1,
        EmergencyStop = 2,
        StopOverrun = 3,
        EDPFailure = 4,
        FollowOrder = 5,
        FunctionCheck = 6,
    }
}
