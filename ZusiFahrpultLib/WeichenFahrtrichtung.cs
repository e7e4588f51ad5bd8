/*
 * Values 0 to 2, with Undefiniert as the zero default.
 */
namespace ZusiFahrpultLib
{
    public enum WeichenFahrtrichtung
    {
        Undefiniert = 0,
        Spitz = 1,
        Stumpf = 2,
    }
}
