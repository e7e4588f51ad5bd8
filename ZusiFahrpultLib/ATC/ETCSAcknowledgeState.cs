/*
 * Acknowledgement states 0 to 5, with NotRequired as the zero default.
 */
namespace ZusiFahrpultLib.ATC
{
    public enum ETCSAcknowledgeState
    {
        NotRequired = 0,
        NotNeccessary = 1,
        NeccessaryMissingCondition = 2,
        Neccessary = 3,
        Acknowledged = 4,
        Effective = 5,
    }
}
