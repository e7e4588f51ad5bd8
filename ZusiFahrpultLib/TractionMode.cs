/*
 * Values 0 to 2, with Tf as the zero default.
 */
namespace ZusiFahrpultLib
{
    public enum TractionMode
    {
        Tf = 0,
        Multiple = 1,
        Cold = 2,
    }
}
