/*
 * Values 0 to 2, with Undefined as the zero default.
 */
namespace ZusiFahrpultLib
{
    public enum WeichenUmlaufModus
    {
        Undefined = 0,
        Automatic = 1,
        Manual = 2,
    }
}
