/*
 * Keyboard actions stored as short and implicitly numbered from Default 0 to Absolute1000 8.
 */
namespace ZusiFahrpultLib
{
    public enum KbdAction : short
    {
        Default,
        Down,
        Up,
        Incr_Down,
        Incr_Up,
        Decr_Down,
        Decr_Up,
        Absolute,
        Absolute1000,
    }
}
