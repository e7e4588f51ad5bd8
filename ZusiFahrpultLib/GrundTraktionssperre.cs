/*
 * Implicit values 0 to 3, with Nichts as the zero default.
 */
namespace ZusiFahrpultLib
{
    public enum GrundTraktionssperre
    {
        Nichts,
        Federspeicherbremse,
        Tuersystem,
        Bremsprobe,
    }
}
