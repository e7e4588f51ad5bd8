/*
 * LZB order states 0 to 2; an unset field reads as Started.
 */
namespace ZusiFahrpultLib.ATC
{
    public enum ATCLZBOrderStatus
    {
        Started = 0,
        Acknowledged = 1,
        DriveByView = 2,
    }
}
