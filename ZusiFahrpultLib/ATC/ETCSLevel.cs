/*
 * Level0 has the value 2 because Undefined and STM hold 0 and 1, so (ETCSLevel)1 yields STM, not
 * Level1.
 */
namespace ZusiFahrpultLib.ATC
{
    public enum ETCSLevel
    {
        Undefined = 0,
        STM = 1,
        Level0 = 2,
        Level1 = 3,
        Level2 = 4,
        Level3 = 5,
    }
}
