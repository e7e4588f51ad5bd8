/*
 * Values 0 to 2, with None as the zero default.
 */
namespace ZusiFahrpultLib
{
    public enum TrainRadioStatus
    {
        None = 0,
        Operator911 = 1,
        Supervisor911 = 2,
    }
}
