/*
 * Forced braking reasons with None as the zero default.
 */
namespace ZusiFahrpultLib.ATC
{
    public enum ReasonForcedBraking
    {
        None = 0,
        Wachsam = 1,
        Check1000Hz = 2,
        Check500Hz = 3,
        Check2000Hz = 4,
        NoStopAfterFree = 5,
        VMaxOverflow = 6,
        Test = 7,
        Free500Hz = 8,
        PassedLZBStop = 9,
        LZBComputerFailed = 10,
        PassedLZBEmergencyStop = 11,
        TransmitFailed = 12,
        SpeedingAfterFail = 13,
        DirectionSwitch = 14,
        /// <summary>
        /// The values jump here from 14 to 25, so 15 to 24 have no member and casting them yields
        /// unnamed values.
        /// </summary>
        LZBRollBackMonitor = 25,
        LZB200AfterCommand40 = 26,
    }
}
