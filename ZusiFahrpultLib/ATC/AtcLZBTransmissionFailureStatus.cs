/*
 * Transmission failure states numbered without gaps from Undefined 0 to 7, so an unset field reads
 * as Undefined.
 */
namespace ZusiFahrpultLib.ATC
{
    public enum AtcLZBTransmissionFailureStatus
    {
        Undefined = 0,
        Started = 1,
        UeFlashing = 2,
        FirstAcklowledged = 3,
        SecondAcklowledgePossible = 4,
        SecondAcklowledged = 5,
        AfterHiddenStart = 6,
        AfterHiddenStart_CommandFlashing = 7,
    }
}
