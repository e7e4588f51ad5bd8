/*
 * Off 0 and On 1 match a bool converted to int, while Toggle uses -1.
 */
namespace ZusiFahrpultLib
{
    public enum ControlCommandValue
    {
        Toggle = -1,
        Off = 0,
        On = 1,
    }
}
