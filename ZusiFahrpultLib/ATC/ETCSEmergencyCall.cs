/*
 * Emergency call kinds 0 to 2, with None as the zero default.
 */
namespace ZusiFahrpultLib.ATC
{
    public enum ETCSEmergencyCall
    {
        None = 0,
        Bedingt = 1,
        Unbedingt = 2,
    }
}
