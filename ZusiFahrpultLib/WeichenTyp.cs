/*
 * Values 0 to 5; from 2 on, Rechts members are even and Links members are odd.
 */
namespace ZusiFahrpultLib
{
    public enum WeichenTyp
    {
        Undefiniert = 0,
        OhneGrundstellung = 1,
        GrundstellungRechtsWeiss = 2,
        GrundstellungLinksWeiss = 3,
        GrundstellungRechtsGelb = 4,
        GrundstellungLinksGelb = 5,
    }
}
