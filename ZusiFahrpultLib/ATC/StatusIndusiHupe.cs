/*
 * Implicitly numbered 0 to 2, so an unset field reads as Aus.
 */
namespace ZusiFahrpultLib.ATC
{
    public enum StatusIndusiHupe
    {
        Aus,
        Ein,
        Zwangsbremsung,
    }
}
