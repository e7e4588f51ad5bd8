/*
 * States numbered without gaps from Undefined 0 to Malfunction 10; the one-letter members B, X, Z
 * and R hold 6 to 9.
 */
namespace ZusiFahrpultLib.ATC
{
    public enum ZBSState
    {
        Undefined = 0,
        ColdOff = 1,
        WarmOff = 2,
        Startup = 3,
        TestRequest = 4,
        TestRunning = 5,
        B = 6,
        X = 7,
        Z = 8,
        R = 9,
        Malfunction = 10,
    }
}
