/*
 * LZB malfunction states 0 to 2; an unset field reads as Cold.
 */
namespace ZusiFahrpultLib.ATC
{
    public enum ATCLZBMalfunctionStatus
    {
        Cold = 0,
        CommandFlashing = 1,
        CommandOn = 2,
    }
}
