/*
 * EL orders use values 1 to 3 and 8 to 10; no member is 0, so default(ETCSELOrder) matches no
 * name.
 */
namespace ZusiFahrpultLib.ATC
{
    public enum ETCSELOrder
    {
        AdvertisingMainSwitchOff = 1,
        MainSwitchOff = 2,
        MainSwitchOn = 3,
        AdvertisingLowerPantograph = 8,
        LowerPantograph = 9,
        RaisePantograph = 10,
    }
}
