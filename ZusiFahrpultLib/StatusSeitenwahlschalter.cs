/*
 * Both is 3, the bitwise OR of Left 1 and Right 2, and Closed is 0.
 */
namespace ZusiFahrpultLib
{
    public enum StatusSeitenwahlschalter
    {
        Closed = 0,
        Left = 1,
        Right = 2,
        Both = 3,
    }
}
