namespace ZusiFahrpultLib.ATC
{
    /// <summary>
    /// Modes numbered without gaps from Undefined 0 to PS 18, so an unset field reads as Undefined
    /// and any cast above 18 gives an unnamed value.
    /// </summary>
    public enum ETCSMode
    {
        Undefined = 0,
        FS = 1,
        OS = 2,
        SR = 3,
        SH = 4,
        UN = 5,
        SL = 6,
        SB = 7,
        TR = 8,
        PT = 9,
        SF = 10,
        IS = 11,
        NP = 12,
        NL = 13,
        SE = 14,
        SN = 15,
        RV = 16,
        LS = 17,
        PS = 18,
    }
}
