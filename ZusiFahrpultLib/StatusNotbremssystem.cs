/*
 * States implicitly numbered in declaration order, from NBUEaus 0 to NBUEdaueraktiviert 6.
 */
namespace ZusiFahrpultLib
{
    public enum StatusNotbremssystem
    {
        NBUEaus,
        NBUEbereit,
        NotbremseGezogen,
        NotbremseWirkt_NBUEbereit,
        NBUEaktiviert,
        NotbremseWirkt_NBUEaus,
        NBUEdaueraktiviert,
    }
}
