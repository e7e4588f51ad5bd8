namespace ZusiFahrpultLib.ATC
{
    /// <summary>
    /// Preview point kinds have the sparse values 0, 1, 3, 9, 14 and 17; the numbers between them
    /// are unnamed.
    /// </summary>
    public enum ETCSPreviewPointKind
    {
        Undefined = 0,
        Route = 1,
        MainSignal = 3,
        ShuntingSignal = 9,
        ETCS = 14,
        Info = 17,
    }
}
