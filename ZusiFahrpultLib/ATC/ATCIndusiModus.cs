/*
 * Indusi modes; the named values are 0 and 4 to 6, so 1 to 3 have no member.
 */
namespace ZusiFahrpultLib.ATC
{
    public enum ATCIndusiModus
    {
        Undefined = 0,
        Grunddaten = 4,
        Ersatzzugdaten = 5,
        Normalbetrieb = 6,
    }
}
