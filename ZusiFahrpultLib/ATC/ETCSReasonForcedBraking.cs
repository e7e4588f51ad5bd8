namespace ZusiFahrpultLib.ATC
{
    /// <summary>
    /// Forced braking reasons are sparse: None 0, then 6, 7, 10, 11 and 15 to 20. Casting any other
    /// number yields an unnamed value.
    /// </summary>
    public enum ETCSReasonForcedBraking
    {
        None = 0,
        VMaxMonitoring = 6,
        FunctionCheck = 7,
        ComputerFailure = 10,
        EmergencyStopOverride = 11,
        StopOverride = 15,
        RollBackMonitoring = 16,
        MissingAck = 17,
        RadioFailure = 18,
        BaliseMalfunction = 19,
        ManualLevelChange = 20,
    }
}
