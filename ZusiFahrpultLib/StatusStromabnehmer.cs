/*
 * Implicit values 0 to 2, with Unten as the zero default.
 */
namespace ZusiFahrpultLib
{
    public enum StatusStromabnehmer
    {
        Unten,
        Hebt,
        Oben,
    }
}
