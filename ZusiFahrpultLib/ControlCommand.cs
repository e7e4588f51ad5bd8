/*
 * Control commands numbered 1 to 8 and 13; there is no zero member.
 */
namespace ZusiFahrpultLib
{
    public enum ControlCommand
    {
        Pause = 1,
        Restart = 2,
        StartTrain = 3,
        Quit = 4,
        RestartTimeTable = 5,
        SelectTrain = 6,
        TimeJump = 7,
        TimeLapse = 8,
        /// <summary>
        /// 11 + 2 evaluates to the constant 13, which leaves 9 to 12 unnamed.
        /// </summary>
        ResetCabView = 11 + 2,
    }
}
