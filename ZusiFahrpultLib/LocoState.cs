/*
 * Implicit values 0 to 2, so an unset field reads as Unknown.
 */
namespace ZusiFahrpultLib
{
    public enum LocoState
    {
        Unknown,
        Locomotive,
        NoLocomotive,
    }
}
