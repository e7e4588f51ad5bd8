/*
 * Unknown is -1, so the implicit values run from Closed 0 through Blocked 6.
 */
namespace ZusiFahrpultLib
{
    public enum StatusTuer
    {
        Unknown = -1,
        Closed,
        Opening,
        Offen,
        PassExchCompleted,
        Closing,
        Malfunction,
        Blocked,
    }
}
