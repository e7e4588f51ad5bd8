/*
 * Train control states 0 to 6, with Off as the zero default.
 */
namespace ZusiFahrpultLib.ATC
{
    public enum StatusTrainControl
    {
        Off = 0,
        Disturbed = 1,
        PressureUnderflow = 2,
        RequestData = 3,
        Regular = 4,
        Test = 5,
        TestExpectAck = 6,
    }
}
