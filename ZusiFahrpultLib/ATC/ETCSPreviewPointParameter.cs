namespace ZusiFahrpultLib.ATC
{
    /// <summary>
    /// Only the even values 2 to 8 are named, so the zero default matches no member.
    /// </summary>
    public enum ETCSPreviewPointParameter
    {
        LowerPantograph = 2,
        RaisePantograph = 4,
        MainSwitchOff = 6,
        MainSwitchOn = 8,
    }
}
