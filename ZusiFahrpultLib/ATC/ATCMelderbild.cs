/*
 * Indicator patterns 0 to 5; the leading underscore lets a member name start with the digits 1000.
 */
namespace ZusiFahrpultLib.ATC
{
    public enum ATCMelderbild
    {
        Normal = 0,
        _1000HzAfter700m = 1,
        Restrictive = 2,
        Restrictive_1000Hz = 3,
        Restrictive_500Hz = 4,
        CompletedAfterLZBTransmitFail = 5,
    }
}
