/*
 * Implicit values 0 to 2, so an unset field reads as Aus.
 */
namespace ZusiFahrpultLib
{
    public enum StatusSifaHupe
    {
        Aus,
        Warnung,
        Zwangsbremsung,
    }
}
