/*
 * Implicit values 0 to 3: the Grundstellung members are even (0, 2), and the Spitz forms sit below
 * the Stumpf forms.
 */
namespace ZusiFahrpultLib
{
    public enum WeichenLage
    {
        GrundstellungSpitz,
        Spitz,
        GrundstellungStumpf,
        Stumpf,
    }
}
