namespace ZusiFahrpultLib.ATC
{
    /// <summary>
    /// Train data and mission states 0 to 3, with TrainDataUndefined as the zero default.
    /// </summary>
    public enum ETCSStatus
    {
        TrainDataUndefined = 0,
        TrainDataNeeded = 1,
        TrainDataAvailable = 2,
        StartOfMissionCompleted = 3,
    }
}
