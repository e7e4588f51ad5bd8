/*
 * Function check states 0 to 5, with None as the zero default.
 */
namespace ZusiFahrpultLib.ATC
{
    public enum ETCSFunctionCheckStatus
    {
        None = 0,
        BrakeInfluenceETCS = 1,
        BrakeInfluenceOther = 2,
        ExpectAcknowledge = 3,
        Successful = 4,
        Failed = 5,
    }
}
