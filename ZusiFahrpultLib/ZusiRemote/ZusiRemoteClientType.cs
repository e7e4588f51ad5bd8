/*
 * Client kinds 1 and 2 only, so the zero default matches no member.
 */
namespace ZusiFahrpultLib.ZusiRemote
{
    public enum ZusiRemoteClientType
    {
        Zusi = 1,
        Fahrpult = 2,
    }
}
