/*
 * Unknown is -1, so the implicit values run Off 0, On 1, Flashing 2 and FlashingInvers 3.
 */
namespace ZusiFahrpultLib
{
    public enum StatusMelder
    {
        Unknown = -1,
        Off,
        On,
        Flashing,
        FlashingInvers,
    }
}
