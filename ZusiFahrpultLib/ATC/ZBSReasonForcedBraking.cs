/*
 * Forced braking reasons: None 0, then 6, 7, 10 and 21 to 23. Every other number is unnamed.
 */
namespace ZusiFahrpultLib.ATC
{
    public enum ZBSReasonForcedBraking
    {
        None = 0,
        TopSpeedSupervision = 6,
        FunctionCheck = 7,
        EDPFailure = 10,
        StopOverriden = 21,
        BaliseMalfunction = 22,
        RollingSupervision = 23,
    }
}
